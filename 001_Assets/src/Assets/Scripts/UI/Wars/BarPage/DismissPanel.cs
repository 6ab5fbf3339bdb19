/*
 * Dialog for confirming a dismissal: it shows the resulting items and money as a row of icons. Its
 * confirm button runs a registered callback and then closes; cancel, close and the background only
 * close. Hiding deactivates every cached icon, and icons are kept and reused across showings.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using NorneDor;

public class DismissPanel : MonoBehaviour
{
    public const int ConfirmMsg = 34;
    public const int CancelMsg = 2023;
    public const int TitleMsg = 2093;

    /// <summary>
    /// Callback run on confirm. Only one is held, because RegistDismissCallback replaces it.
    /// </summary>
    public delegate void DismissConfirmDel();
    public AttachmentIcon ItemIconProtype;
    public GameObject ConfirmBtn;
    public GameObject CancelBtn;
    public GameObject BlackBG;
    public GameObject CloseBtn;

    public Text Title;
    public Text ConfirmText;
    public Text CancelText;

    private DismissConfirmDel _confirmHandler = null;
    private List<AttachmentIcon> _itemList = new List<AttachmentIcon>();

    public void Init()
    {
    }

    public void SetVisible(bool isVisible)
    {
        this.gameObject.SetActive(isVisible);
        if (isVisible)
        {
            Init();
        }
        else
        {
            Reset();
        }
    }

    public void Reset()
    {
        for (int i = 0; i < _itemList.Count; i++)
        {
            _itemList[i].gameObject.SetActive(false);
        }
    }

    public void RegistDismissCallback(DismissConfirmDel func)
    {
        _confirmHandler = func;
    }

    public void RemoveDismissCallback(DismissConfirmDel func)
    {
        if (_confirmHandler != null)
        {
            _confirmHandler -= func;
        }
    }

    /// <summary>
    /// Slots 0..count-1 take the items and slot count takes the money, so the pool must reach count
    /// + 1. Example: 2 items with 1 cached icon creates icons for indexes 1 and 2, fills 0 and 1
    /// with items and 2 with money. Slots past that are not touched.
    /// </summary>
    public void SetDismissResultInfo(List<ItemInfo> itemList, int money)
    {
        if (_itemList.Count <= itemList.Count)
        {
            // The inclusive bound adds the extra money slot.
            for (int i = _itemList.Count; i <= itemList.Count; i++)
            {
                var iconInstance = GameObject.Instantiate(ItemIconProtype).GetComponent<AttachmentIcon>();
                iconInstance.gameObject.SetActive(true);
                iconInstance.gameObject.transform.SetParent(ItemIconProtype.transform.parent, false);
                iconInstance.gameObject.transform.localScale = ItemIconProtype.transform.localScale;
                _itemList.Add(iconInstance);
            }
        }

        for (int i = 0; i < itemList.Count; i++)
        {
            _itemList[i].SetItemInfo(itemList[i].ItemID, GoodsType.ITEM, itemList[i].Count.ToString());
        }
        _itemList[itemList.Count].SetItemInfo(-1, GoodsType.NORMAL_MONEY, money.ToString());
    }

    #region init
    private void _addNetworkEvent()
    {
    }

    private void _removeNetworkEvent()
    {
    }

    private void _addDelegate()
    {
        UGUIListener.Get(ConfirmBtn).onClick = _onConfirm;
        UGUIListener.Get(CancelBtn).onClick = _onClose;
        UGUIListener.Get(CloseBtn).onClick = _onClose;
        UGUIListener.Get(BlackBG).onClick = _onClose;
    }

    private void _removeDelegate()
    {
        UGUIListener.Get(ConfirmBtn).onClick = null;
        UGUIListener.Get(CancelBtn).onClick = null;
        UGUIListener.Get(CloseBtn).onClick = null;
        UGUIListener.Get(BlackBG).onClick = null;
    }

    /// <summary>
    /// The callback runs before hiding, so it sees the panel still active.
    /// </summary>
    private void _onConfirm(GameObject obj)
    {
        if (_confirmHandler != null)
        {
            _confirmHandler();
        }
        SetVisible(false);
    }

    private void _onClose(GameObject obj)
    {
        SetVisible(false);
    }
    #endregion

    #region unity start func
    /// <summary>
    /// Localizes the title and button labels from the string table, then hooks the buttons.
    /// </summary>
    void Awake()
    {
        string text = string.Empty;
        Wars_Values.stringsDic.TryGetValue(TitleMsg, out text);
        Title.text = text;
        Wars_Values.stringsDic.TryGetValue(ConfirmMsg, out text);
        ConfirmText.text = text;
        Wars_Values.stringsDic.TryGetValue(CancelMsg, out text);
        CancelText.text = text;
        _addNetworkEvent();
        _addDelegate();
    }

    void OnDestroy()
    {
        _removeDelegate();
        _removeNetworkEvent();
    }
    #endregion
}
