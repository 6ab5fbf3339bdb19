/*
 * Fills a detail popup for one item with its icon, name, count, texts, time remaining until expiry
 * and expiry date, and lays out the Use and Drop buttons. The owning panel fills it with
 * SetDescription, records which icon opened it, and supplies use and drop callbacks. The buttons
 * only forward clicks to those callbacks. Hiding the popup forgets the owner icon. Awake loads the
 * fixed labels from Wars_Values.stringsDic and hooks up the buttons; OnDestroy unhooks them.
 */
using UnityEngine;
using UnityEngine.UI;
using NorneDor;
using System;

public class ItemDescription : BaseUIClass
{
    public const int UseMsg = 2017;
    public const int DropMsg = 2018;
    public const int DetailMsg = 2217;
    public const int LeftMsg = 2114;
    public const int DayMsg = 2115;
    public const int HourMsg = 2218;
    public const int ExpireMsg = 2219;
    public const int LessThanMsg = 2220;
    public const int ExpiredMsg = 2230;
    public Text TitleText = null;
    public Text Description = null;
    public Text StoryDesc = null;
    public Text UseText = null;
    public Text DropText = null;
    public Text ItemName = null;
    public Text ItemCount = null;
    public Text TimeLeft = null;
    public Text TimeExpired = null;
    public GameObject TimeLeftObj = null;
    public RawImage Icon = null;
    public GameObject UseButton = null;
    public GameObject DropButton = null;

    private GameObject OwnerIcon = null;
    /// <summary>
    /// Last showUse passed to SetDescription, reapplied whenever the popup is shown again.
    /// </summary>
    private bool _showUse = true;

    /// <summary>
    /// X position of the Drop button when it shares the row with Use; with Use hidden it is centred
    /// at 0.
    /// </summary>
    private float _twoButtonPosX = -162f;
    private Vector2 _tmpVec2 = new Vector2(0, 0);
    private UseItemDelegate _useItemHandler = null;
    private DropItemDelegate _dropItemHandler = null;

    public delegate void UseItemDelegate();
    public delegate void DropItemDelegate();
    public void SetUseDel(UseItemDelegate func)
    {
        _useItemHandler = func;
    }
    public void SetDropDel(DropItemDelegate func)
    {
        _dropItemHandler = func;
    }
    /// <summary>
    /// Hiding clears OwnerIcon, so a caller must call SetDescriptionOwner again after reopening.
    /// </summary>
    public override void SetVisible(bool visible)
    {
        this.gameObject.SetActive(visible);
        if (visible)
        {
            UseButton.SetActive(_showUse);
        }
        else
        {
            OwnerIcon = null;
        }
    }

    public void SetDescription(string iconID, string itemName, int itemCount, string des, string story, bool showUse, double expireTime)
    {
        // When no icon is found, the image is hidden rather than left showing the previous item's
        // texture.
        var Icon_obj = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, iconID);
        if (Icon_obj != null)
        {
            Icon.texture = Icon_obj as Texture;
            Icon.gameObject.SetActive(true);
        }
        else
        {
            Icon.gameObject.SetActive(false);
        }
        ItemName.text = itemName;

        // An expire time of 0 or less marks an item without expiry, and the time row is hidden.
        if (expireTime > 0)
        {
            string temp = null;
            // Remaining time is measured against server time, not the local clock, in seconds.
            double _time = MonoSingleton<TimeSystem>.Instance.GetServerTime();
            double _timeDiff = expireTime - _time;
            TimeLeftObj.SetActive(true);
            RectTransform expireRect = TimeExpired.gameObject.transform as RectTransform;
            if (_timeDiff <= 0)
            {
                Wars_Values.stringsDic.TryGetValue(ExpiredMsg, out temp);
                TimeLeft.text = "<color=#FF0000FF>" + temp + "</color>";
                
            }
            else
            {
                // Whole days are chosen first, then whole hours; e.g. 200000 s gives 2 days, 7200
                // s gives 0 days and 2 hours, and 1800 s gives 0 hours and falls to the "less than
                // 1 hour" text.
                int _days = (int)(_timeDiff / 86400);
                int _hour = (int)(_timeDiff / 3600);
                if (_days > 0)
                {
                    Wars_Values.stringsDic.TryGetValue(LeftMsg, out temp);
                    TimeLeft.text = temp;
                    TimeLeft.text += _days.ToString();
                    Wars_Values.stringsDic.TryGetValue(DayMsg, out temp);
                    TimeLeft.text += temp;
                }
                else if (_hour > 0)
                {
                    Wars_Values.stringsDic.TryGetValue(LeftMsg, out temp);
                    TimeLeft.text = temp;
                    TimeLeft.text += _hour.ToString();
                    Wars_Values.stringsDic.TryGetValue(HourMsg, out temp);
                    TimeLeft.text += temp;
                }
                else if (_timeDiff > 0)
                {
                    Wars_Values.stringsDic.TryGetValue(LessThanMsg, out temp);
                    TimeLeft.text = temp;
                    TimeLeft.text += "1";
                    Wars_Values.stringsDic.TryGetValue(HourMsg, out temp);
                    TimeLeft.text += temp;
                }
            }

            Wars_Values.stringsDic.TryGetValue(ExpireMsg, out temp);
            // The absolute expiry date is always written, even for an expired item, followed by
            // the ExpireMsg text.
            DateTime dt = GamePlayUtility.UnixTimeStampToLocalDateTimeWithOffset(expireTime);
            TimeExpired.text = dt.ToString("yyyy-MM-dd HH:mm:ss") + temp;
        }
        else
        {
            TimeLeftObj.SetActive(false);
            TimeLeft.text = string.Empty;
            TimeExpired.text = string.Empty;
        }

        if (itemCount <= 0)
            ItemCount.text = string.Empty;
        else
            ItemCount.text = itemCount.ToString();
        Description.text = des;
        StoryDesc.text = story;
        _showUse = showUse;

        // Only the x of the Drop button changes; y is read back so the vertical layout stays as
        // authored.
        var rect = DropButton.gameObject.transform as RectTransform;
        //Adjust Danger Button Position
        if (_showUse == true)
        {
            _tmpVec2.x = _twoButtonPosX;
            _tmpVec2.y = rect.anchoredPosition.y;
            rect.anchoredPosition = _tmpVec2;
        }
        else
        {
            _tmpVec2.x = 0;
            _tmpVec2.y = rect.anchoredPosition.y;
            rect.anchoredPosition = _tmpVec2;
        }

        UseButton.SetActive(_showUse);
    }

    /// <summary>
    /// Counts of 1 or less are left blank here, whereas SetDescription prints a count of 1.
    /// </summary>
    public void UpdateCount(int itemCount)
    {
        if(itemCount <= 1)
            ItemCount.text = string.Empty;
        else
            ItemCount.text = itemCount.ToString();
    }

    public void SetDescriptionOwner(GameObject obj)
    {
        OwnerIcon = obj;
    }

    public GameObject GetOwnerIcon()
    {
        return OwnerIcon;
    }

    void _addEvent()
    {
        UGUIListener.Get(UseButton).onClick = _useButtonClick;
        UGUIListener.Get(DropButton).onClick = _dropButtonClick;
    }

    void _removeEvent()
    {
        UGUIListener.Get(UseButton).onClick = null;
        UGUIListener.Get(DropButton).onClick = null;
    }

    /// <summary>
    /// With no handler set, for example after the panel's _clearSelect, the click does nothing.
    /// </summary>
    void _useButtonClick(GameObject obj)
    {
        if (_useItemHandler != null)
        {
            _useItemHandler();
        }
    }

    void _dropButtonClick(GameObject obj)
    {
        if (_dropItemHandler != null)
        {
            _dropItemHandler();
        }
    }

    // Use this for initialization
    void Awake()
    {
        string detail;
        Wars_Values.stringsDic.TryGetValue(DetailMsg, out detail);
        TitleText.text = detail;
        Wars_Values.stringsDic.TryGetValue(UseMsg, out detail);
        UseText.text = detail;
        Wars_Values.stringsDic.TryGetValue(DropMsg, out detail);
        DropText.text = detail;
        _addEvent();
    }

    /// <summary>
    /// Drops both callbacks so no panel method is called after destruction, then detaches the
    /// listeners.
    /// </summary>
    void OnDestroy()
    {
        _useItemHandler = null;
        _dropItemHandler = null;
        _removeEvent();
    }
}
