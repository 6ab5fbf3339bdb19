/*
 * Shows one mail reward as an icon with its count, level and extra text, and reports taps and long
 * presses on it. Each SetItemInfo overload first calls Init, which blanks the cached data and
 * hides the object, then fills the name, description and icon ID and shows the object again. A
 * MailAwardInfo is turned into goods ID, type and count for the typed overload. Awake attaches the
 * tap and long-press handlers through UGUIListener. A tap passes the cached data and the
 * registered parameter to the callback; a long press opens TipPanel with the same data, and
 * releasing hides it.
 */
using NorneDor;
using UnityEngine;
using UnityEngine.UI;

public class AttachmentIcon : MonoBehaviour
{
    /// <summary>
    /// Tap callback signature: it receives the cached item name, description and icon ID, plus
    /// whatever object was registered with the handler.
    /// </summary>
    public delegate void OnIconClickDel(string name, string desc, string icon, object param);

    public Text Level;
    public Text Count;
    public Text ExtraText;
    public RawImage IconPic;
    public GameObject CountBG;
    public GameObject ExtraMark;
    public OfficerIcon OfficerComponent;

    private string _itemName;
    private string _description;
    private string _iconID;
    private GoodsType _goodsType;
    private OnIconClickDel _iconClickHandler;
    private int _serverID;
    /// <summary>
    /// Handed back unchanged to the tap callback; only the two-argument RegistIconClickCallback
    /// sets it to something other than null.
    /// </summary>
    private object _parameter;

    /// <summary>
    /// Every SetItemInfo overload calls this first, so the object stays hidden unless that overload
    /// reaches its own SetActive(true). _serverID also returns to -1 here, so SetServerID has to be
    /// called after SetItemInfo, not before it.
    /// </summary>
    public void Init()
    {
        _itemName = string.Empty;
        _description = string.Empty;
        _iconID = string.Empty;
        _serverID = -1;

        gameObject.SetActive(false);
        if (ExtraMark != null)
        {
            ExtraMark.SetActive(false);
        }

        if (Count != null)
        {
            Count.text = string.Empty;
        }

        if (IconPic != null)
        {
            IconPic.gameObject.SetActive(false);
        }

        if (Level != null)
        {
            Level.text = string.Empty;
        }

        if (OfficerComponent != null)
        {
            OfficerComponent.Init();
            OfficerComponent.SetColorFrame(false);
        }
    }

    /// <summary>
    /// Replaces any earlier handler and clears the parameter to null.
    /// </summary>
    public void RegistIconClickCallback(OnIconClickDel func)
    {
        _iconClickHandler = func;
        _parameter = null;
    }

    public void RegistIconClickCallback(OnIconClickDel func, object param)
    {
        _iconClickHandler = func;
        _parameter = param;
    }

    /// <summary>
    /// Drops only the handler; the parameter from the last registration stays stored.
    /// </summary>
    public void RemoveIconClickCallback()
    {
        _iconClickHandler = null;
    }

    public void SetItemInfo(MsgClass.MailAwardInfo info)
    {
        if (info == null)
        {
            Init();
            return;
        }

        Init();
        gameObject.SetActive(true);
        if (Count != null && CountBG != null)
        {
            CountBG.SetActive(true);
        }

        // The typed overload runs Init again and hides the object, undoing the SetActive above, so
        // final visibility depends on that overload reaching its end.
        SetItemInfo(info.goodsID, (GoodsType)info.goodsType, info.goodsNum.ToString());
    }

    /// <summary>
    /// ITEM takes its name, description and icon from ItemInfo. Currency-like types use a fixed
    /// icon name with an empty name and description. OFFICER hands drawing to OfficerComponent. Any
    /// type not listed returns early, so the icon stays hidden from Init.
    /// </summary>
    public void SetItemInfo(int itemID, GoodsType type, string count)
    {
        Init();
        if (Count != null && CountBG != null)
        {
            CountBG.SetActive(true);
        }

        switch (type)
        {
            case GoodsType.ITEM:
                ItemInfo item = new ItemInfo();
                item.SetItem(itemID, 1, 0.0);
                // If ItemInfo leaves ItemID at zero or below, all fields stay empty. The object is
                // still shown below, but with no picture, because Init hid IconPic.
                if (item.ItemID > 0)
                {
                    _goodsType = type;
                    _itemName = item.ItemName;
                    Count.text = count;
                    _description = item.Description;
                    _iconID = item.IconID;
                    _setIcon(item.IconID);
                }
                break;
            case GoodsType.GOLD_MONEY:
                _goodsType = type;
                // With an empty description, a long press shows no tip for these rewards. Taps
                // still fire because _iconID is set.
                _itemName = string.Empty;
                Count.text = count;
                _description = string.Empty;
                _iconID = "Reward_Gold";
                _setIcon(_iconID);
                break;
            case GoodsType.NORMAL_MONEY:
                _goodsType = type;
                _itemName = string.Empty;
                Count.text = count;
                _description = string.Empty;
                _iconID = "Reward_Silver";
                _setIcon(_iconID);
                break;
            case GoodsType.MEDAL:
                _goodsType = type;
                _itemName = string.Empty;
                Count.text = count;
                _description = string.Empty;
                _iconID = "Reward_Medal";
                _setIcon(_iconID);
                break;
            // Officer rewards skip _setIcon and leave _iconID empty, so _onButtonPress ignores
            // taps on them; the count badge is hidden as well.
            case GoodsType.OFFICER:
                _goodsType = type;
                WarsOfficerInfo info = new WarsOfficerInfo();
                info.SetItem(itemID, -1, 1, 0, 10, -1, -1, 0, -1);
                if (CountBG != null)
                {
                    CountBG.SetActive(false);
                }

                OfficerComponent.SetItem(info);
                break;
            case GoodsType.VIP:
                _goodsType = type;
                _itemName = string.Empty;
                Count.text = string.Empty;
                _description = string.Empty;
                _iconID = "Reward_VIP";
                _setIcon(_iconID);
                break;
            case GoodsType.FUEL:
                _goodsType = type;
                _itemName = string.Empty;
                Count.text = count;
                _description = string.Empty;
                _iconID = "Reward_rangyou";
                _setIcon(_iconID);
                break;
            case GoodsType.SPEAKER:
                _goodsType = type;
                _itemName = string.Empty;
                Count.text = count;
                _description = string.Empty;
                _iconID = "Reward_laba";
                _setIcon(_iconID);
                break;
            case GoodsType.MONTHCARD:
                _goodsType = type;
                _itemName = string.Empty;
                Count.text = count;
                _description = string.Empty;
                _iconID = "Reward_yueka";
                _setIcon(_iconID);
                break;
            case GoodsType.Recruit:
                _goodsType = type;
                _itemName = string.Empty;
                Count.text = count;
                _description = string.Empty;
                // Only IDs 1 and 2 pick an icon; any other ID keeps the empty _iconID from Init,
                // and taps are then ignored.
                if (itemID == 1)
                {
                    _iconID = "putongzhaomuling_xiao";
                }
                else if (itemID == 2)
                {
                    _iconID = "gaojizhaomuling_xiao";
                }
                _setIcon(_iconID);
                break;
            default:
                return;
        }

        gameObject.SetActive(true);
    }

    /// <summary>
    /// For callers that already have the display data; the icon loads with the given LoadIconType
    /// instead of the Item default.
    /// </summary>
    public void SetItemInfo(string itemName, string iconID, string description, string count, GamePlayUtility.LoadIconType type)
    {
        Init();
        if (Count != null && CountBG != null)
        {
            CountBG.SetActive(true);
        }
        _itemName = itemName;
        _iconID = iconID;
        _description = description;
        Count.text = count;

        _setIcon(_iconID, type);
        gameObject.SetActive(true);
    }

    public void SetExtraMarkShow(bool visible)
    {
        if (ExtraMark != null)
        {
            ExtraMark.SetActive(visible);
        }
    }

    public void SetExtraText(string msg)
    {
        if (ExtraText != null)
        {
            ExtraText.text = msg;
        }
    }

    public void SetServerID(int id)
    {
        _serverID = id;
    }

    public void SetLevel(string lv)
    {
        if(Level != null)
        {
            Level.text = lv;
        }
    }

    public int GetServerID()
    {
        return _serverID;
    }

    /// <summary>
    /// Each handler is assigned with '=', so it replaces whatever handler the listener held before.
    /// </summary>
    private void _addDelegate()
    {
        UGUIListener.Get(this.gameObject).onClick = _onButtonPress;
        UGUIListener.Get(this.gameObject).onLongPress = _longPressIcon;
        UGUIListener.Get(this.gameObject).onLongPressUp = _longPressUpIcon;
    }

    private void _removeDelegate()
    {
        UGUIListener.Get(this.gameObject).onClick = null;
        UGUIListener.Get(this.gameObject).onLongPress = null;
        UGUIListener.Get(this.gameObject).onLongPressUp = null;
    }

    /// <summary>
    /// Taps with no icon ID are dropped before the callback. This covers a reset icon, an officer
    /// reward and an unresolved item.
    /// </summary>
    private void _onButtonPress(GameObject obj)
    {
        if (string.IsNullOrEmpty(_iconID))
        {
            return;
        }
        if (_iconClickHandler != null)
        {
            _iconClickHandler(_itemName, _description, _iconID, _parameter);
        }
    }

    /// <summary>
    /// TipPanel is placed using this icon's RectTransform. An empty description, as for currency
    /// rewards, shows nothing.
    /// </summary>
    private void _longPressIcon(GameObject obj)
    {
        if (!string.IsNullOrEmpty(_description))
        {
            RectTransform rect = gameObject.transform as RectTransform;
            TipPanel.Instance.SetItemInfo(_itemName, _description, _iconID, rect);
        }
    }

    /// <summary>
    /// Hides TipPanel on release even when the long press opened no tip.
    /// </summary>
    private void _longPressUpIcon(GameObject obj)
    {
        TipPanel.Instance.SetVisible(false);
    }

    private void _setIcon(string file)
    {
        _setIcon(file, GamePlayUtility.LoadIconType.Item);
    }

    /// <summary>
    /// On a failed load the error log names IconPic and the picture is hidden, so an earlier
    /// texture is not left on screen.
    /// </summary>
    private void _setIcon(string file, GamePlayUtility.LoadIconType type)
    {
        Texture texture = GamePlayUtility.LoadIcon(type, file) as Texture;
        if (texture != null)
        {
            if (IconPic != null)
            {
                IconPic.texture = texture;
                IconPic.gameObject.SetActive(true);
            }
        }
        else
        {
            DebugHandler.LogError("Set mail attachment icon error!! the error object: " + (IconPic != null ? IconPic.name : "null"));
            if (IconPic != null)
            {
                IconPic.gameObject.SetActive(false);
            }
        }
    }

    // Use this for initialization
    void Awake()
    {
        _addDelegate();
    }

    /// <summary>
    /// Clears the listeners and the callback, so the destroyed icon holds no reference to its
    /// caller.
    /// </summary>
    void OnDestroy()
    {
        _removeDelegate();
        _iconClickHandler = null;
    }
}
