/*
 * Drives a paged inventory grid in which each page of Wars_Values.p_data.ItemList fills the twelve
 * IconBody cells, and slot ID maps to page = ID / 12 and cell = ID % 12. Awake subscribes to
 * server events and button clicks, and OnDestroy removes them. Showing the panel resets it to page
 * 0, redraws the cells and writes a used/total slot count into the ReturnPanel title. The selected
 * cell is the one that SelectEffect is parented under, and the shared ItemDescription shows that
 * item's details. Item updates from the server refresh only the touched cells. A successful
 * arrange starts a 5-second cooldown kept by a TimeSystem alarm.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using NorneDor;
using MsgClass;

public class InventoryPanel : BaseUIClass
{
    /// <summary>
    /// Key into Wars_Values.stringsDic for the title label that precedes the "(used/total)" slot
    /// count.
    /// </summary>
    public const int InventoryMsg = 2210;
    /// <summary>
    /// Error message ID shown when the arrange button is pressed during the cooldown.
    /// </summary>
    public const int ArrangeCDMsg = 2222;
    public GameObject UIBody = null;
    public List<IconBody> InventoryList = null;
    public Text PageNum = null;
    public GameObject PackagePart = null;
    public GameObject SelectEffect = null;
    public GameObject PreviousPage = null;
    public GameObject NextPage = null;
    public GameObject RefreshBtn = null;
    public GameObject InvisBlockBtn = null;
    public GameObject BuySlotBtn = null;
    public ItemDescription DescriptionUI = null;
    public Button PreviousButton = null;
    public Button NextButton = null;
    public float MoveTime = 0.3f;
    public float MoveOffset = 603.85f;

    /// <summary>
    /// Set when the arrange reply arrives and cleared by the alarm callback, so at most one arrange
    /// request is sent per cooldown.
    /// </summary>
    private bool _isRefreshCoolDown;
    private int _refreshTimeInterval = 5;
    private TimeSystem.AlarmClock _refreshClock = new TimeSystem.AlarmClock();
    /// <summary>
    /// ID of the pending cooldown alarm, or -1 when none is registered.
    /// </summary>
    private int _clockID = -1;
    /// <summary>
    /// WarsStore config key looked up when the buy-slot button is pressed.
    /// </summary>
    private int _addInventorySlotGoodsID = 1302;
    private int _nowPage;

    /// <summary>
    /// Hides the description and the selection on every call; when showing, it puts ReturnPanel
    /// into Inventory mode before Init, so that _updateSlotCount sees that mode and writes the
    /// title.
    /// </summary>
    public override void SetVisible(bool isVisible)
    {
        UIBody.SetActive(isVisible);
        DescriptionUI.SetVisible(false);
        SelectEffect.SetActive(false);
        if (isVisible)
        {
            UIManager.ins.GetCompByName<ReturnPanel>("ReturnPanel").SetOpenTypeAndOpen(ReturnPanel.OpenPanelType.Inventory, this);
            Init();
        }
    }

    public bool GetVisible()
    {
        return UIBody.activeSelf;
    }

    /// <summary>
    /// Returns the cell index (0 to 11) whose transform is SelectEffect's parent, or -1 after
    /// _clearSelect has reparented the effect to the panel.
    /// </summary>
    public int GetSelectedSlotID()
    {
        for (var i = 0; i < InventoryList.Count; ++i)
        {
            if (InventoryList[i].gameObject.transform == SelectEffect.transform.parent)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Same search as GetSelectedSlotID but returns the cell's inventory slot ID, which
    /// _receiveUpdateGoods compares against changed slots.
    /// </summary>
    public int GetSelectedInventorySlotID()
    {
        for (var i = 0; i < InventoryList.Count; ++i)
        {
            if (InventoryList[i].gameObject.transform == SelectEffect.transform.parent)
            {
                return InventoryList[i].GetSlotID();
            }
        }

        return -1;
    }

    public void SetDescriptionVisible(bool isVisible)
    {
        DescriptionUI.SetVisible(isVisible);
    }

    public ItemDescription GetDescriptionUI()
    {
        return DescriptionUI;
    }

    /// <summary>
    /// Must stay paired with _removeNetworkEvent, which OnDestroy calls.
    /// </summary>
    void _addNetworkEvent()
    {
        EventClass.AddListener(SToCEventCode.PlayerWarsInfoChg, _receivePlayerWarsInfoChg);
        EventClass.AddListener(SToCEventCode.PlayerInventory, _receivePlayerInventory);
        EventClass.AddListener(SToCEventCode.UpdateGoods, _receiveUpdateGoods);
        EventClass.AddListener(SToCEventCode.ArrangeInventory, _receiveArrangeInventory);
        NetManager.AddErrorListener(SToCEventCode.UseGoods, _receiveUseGoodsError);
    }

    void _removeNetworkEvent()
    {
        EventClass.RemoveListener(SToCEventCode.PlayerWarsInfoChg, _receivePlayerWarsInfoChg);
        EventClass.RemoveListener(SToCEventCode.PlayerInventory, _receivePlayerInventory);
        EventClass.RemoveListener(SToCEventCode.UpdateGoods, _receiveUpdateGoods);
        EventClass.RemoveListener(SToCEventCode.ArrangeInventory, _receiveArrangeInventory);
        NetManager.RemoveErrorListener(SToCEventCode.UseGoods, _receiveUseGoodsError);
    }

    void _addDelegate()
    {
        UGUIListener.Get(PreviousPage).onClick = _onPreviousPage;
        UGUIListener.Get(NextPage).onClick = _onNextPage;
        UGUIListener.Get(RefreshBtn).onClick = _onRefresh;
        UGUIListener.Get(BuySlotBtn).onClick = _onBuySlot;

    }

    void _removeDelegate()
    {
        UGUIListener.Get(PreviousPage).onClick = null;
        UGUIListener.Get(NextPage).onClick = null;
        UGUIListener.Get(RefreshBtn).onClick = null;
        UGUIListener.Get(BuySlotBtn).onClick = null;
    }

    /// <summary>
    /// Asks the server to arrange only ITEM goods; the reply arrives through
    /// _receiveArrangeInventory.
    /// </summary>
    void _requestArrangeInventory()
    {
        try
        {
            Req_ArrangeInventory arrangeReqMsg = new Req_ArrangeInventory();
            arrangeReqMsg.goodsType = (int)GoodsType.ITEM;
            NetManager.Send(arrangeReqMsg, CToSEventCode.ArrangeInventory);
        }
        catch (System.Exception exp)
        {
            throw exp;
        }
    }

    /// <summary>
    /// Returns to the first page, then redraws buttons, label, cells and title count.
    /// </summary>
    public void Init()
    {
        _nowPage = 0;
        _processPageAndPageButton();
        _updateSlotCount();
    }

    void _onPreviousPage(GameObject obj)
    {
        // The button may be disabled while its click listener still fires, so the interactable
        // flag is checked here.
        if (PreviousButton.interactable == false)
        {
            return;
        }
        _clearSelect();
        if (_nowPage > 0)
        {
            --_nowPage;
            _updateSelectedPageInventoryUI();
        }
        _processPageAndPageButton();
    }

    void _onNextPage(GameObject obj)
    {
        if (NextButton.interactable == false)
        {
            return;
        }
        _clearSelect();
        // Stays within the last page index; with one page, Count - 1 is 0 and the page does not
        // change.
        if (_nowPage < Wars_Values.p_data.ItemList.Count - 1)
        {
            ++_nowPage;
            _updateSelectedPageInventoryUI();
        }
        _processPageAndPageButton();
    }

    void _onRefresh(GameObject obj)
    {
        if (_isRefreshCoolDown == true)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(InventoryPanel.ArrangeCDMsg);
            return;
        }
        // When every slot is empty there is nothing to arrange, e.g. 3 pages × 12 = 36 equal to 36
        // empty slots, so no request is sent.
        if (Wars_Values.p_data.ItemList.Count * 12 == Wars_Values.p_data.GetEmptySlotByType(GoodsType.ITEM))
        {
            return;
        }
        // Opens the waiting message box, which the reply handler advances with
        // MessageBox.GotoNext.
        Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.ArrangeInventory);
        _requestArrangeInventory();
    }

    void _onBuySlot(GameObject obj)
    {
        var cfg = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsStoreCfg>(CfgType.WarsStore, _addInventorySlotGoodsID);
        if (cfg != null)
        {
            UIManager.ins.GetCompByName<ConfirmBuyPanel>("ConfirmBuyPanel").Init(cfg);
        }

    }

    void _onBuyConfirm(int count)
    {
        
    }

    /// <summary>
    /// Page 0 is tested first, so with a single page Previous is disabled and Next is left enabled;
    /// _onNextPage's bound check keeps the page at 0.
    /// </summary>
    void _processPageAndPageButton()
    {
        if (_nowPage == 0)
        {
            PreviousButton.interactable = false;
            NextButton.interactable = true;
        }
        else if (_nowPage == Wars_Values.p_data.ItemList.Count - 1)
        {
            PreviousButton.interactable = true;
            NextButton.interactable = false;
        }
        else
        {
            PreviousButton.interactable = true;
            NextButton.interactable = true;
        }

        // Shows a one-based page, e.g. _nowPage 1 of 3 pages gives "2/3".
        PageNum.text = (_nowPage + 1).ToString() + "/" + Wars_Values.p_data.ItemList.Count.ToString();

        _updateSelectedPageInventoryUI();
    }

    /// <summary>
    /// Reparenting with worldPositionStays false moves SelectEffect off every cell, so both
    /// GetSelected methods return -1 until a cell takes it again.
    /// </summary>
    void _clearSelect()
    {
        SelectEffect.transform.SetParent(this.gameObject.transform, false);
        SelectEffect.SetActive(false);
        DescriptionUI.SetVisible(false);
        // Passing 0 as the expire time hides the time row, and a count of 0 blanks the count text.
        DescriptionUI.SetDescription(string.Empty, string.Empty, 0, string.Empty, string.Empty, false, 0);
        DescriptionUI.SetDescriptionOwner(null);
        DescriptionUI.SetUseDel(null);
        DescriptionUI.SetDropDel(null);
    }

    void _receivePlayerWarsInfoChg(SessionData sd)
    {
        var data = sd.getData<MsgClass.Ans_PlayerWarsInfoChg>();
        if (data == null)
        {
            Debug.LogWarning("The _receivePlayerInventory data is null!!");
            return;
        }
        // Only a change of GoodsType.INVENTORY re-evaluates paging, because the page count comes
        // from ItemList.Count.
        if (data.goodsType == (int)NorneDor.GoodsType.INVENTORY)
        {
            _processPageAndPageButton();
        }
    }

    void _receivePlayerInventory(SessionData sd)
    {
        var data = sd.getData<MsgClass.Ans_PlayerInventory>();
        if (data == null)
        {
            Debug.LogWarning("The _receivePlayerInventory data is null!!");
            return;
        }
        _clearSelect();
        _updateSlotCount();
        _processPageAndPageButton();
    }

    void _receiveUpdateGoods(SessionData sd)
    {
        // Advances the use-item message box before the null check, so the box moves on even when
        // the payload is missing.
        MessageBox.GotoNext(MessageBoxType.UseItem);
        var data = sd.getData<MsgClass.Ans_UpdateGoods>();
        if (data == null)
        {
            Debug.LogWarning("The _receiveUpdateGoods data is null!!");
            return;
        }
        
        var goodslist = data.playerGoodsInfo;
        for (var i = 0; i < goodslist.Count; ++i )
        {
            //Update Selected Slot information.
            switch ((NorneDor.GoodsType)goodslist[i].goodsType)
            {
                case NorneDor.GoodsType.ITEM:
                    // The open description is refreshed only when the changed slot is the selected
                    // one; an item whose count drops to 0 or below hides it.
                    if (GetSelectedInventorySlotID() == goodslist[i].slotID)
                    {
                        var Item = Wars_Values.p_data.GetItemByID(goodslist[i].slotID);
                        if (Item != null)
                        {
                            if (Item.Count <= 0)
                            {
                                DescriptionUI.SetVisible(false);
                            }
                            else
                            {
                                DescriptionUI.SetVisible(true);
                                DescriptionUI.SetDescription(Item.IconID,
                                                             Item.ItemName,
                                                             Item.Count,
                                                             Item.Description,
                                                             Item.StoryDesc,
                                                             Item.Usable,
                                                             Item.ExpireTimestamp);
                            }
                        }
                    }
                    //Update Inventory UI
                    _updateInventoryUI(goodslist[i].slotID);
                    break;
                // Officer goods are not shown in this panel.
                case NorneDor.GoodsType.OFFICER:
                    break;
            }
        }

        _updateSlotCount();
    }

    void _receiveArrangeInventory(SessionData sd)
    {
        MessageBox.GotoNext(MessageBoxType.ArrangeInventory);
        // Configures the shared alarm for _refreshTimeInterval seconds; the TimeSystem returns an
        // ID that OnDestroy uses to cancel it.
        _refreshClock.TickType = TimeSystem.AlarmClock.AlarmTickType.ByEnd;
        _refreshClock.CountSeconds = _refreshTimeInterval;
        _refreshClock.TimeUpCallback = _alarmCallBack;
        _refreshClock.RemoveAlarmCallback = _removeClockCallBack;
        _clockID = MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref _refreshClock);
        _isRefreshCoolDown = true;
        // Arranging moves items between slots, so the selection is cleared and the current page is
        // redrawn from the new data.
        _clearSelect();
        _updateSelectedPageInventoryUI();
    }

    void _receiveUseGoodsError(SessionData sd)
    {
        MessageBox.GotoNext(MessageBoxType.UseItem);
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd) == true) return;
    }

    //Event.
    void _alarmCallBack(double timeleft, object ExtraArg)
    {
        _isRefreshCoolDown = false;
    }

    /// <summary>
    /// Called when TimeSystem drops a clock; resetting the ID keeps OnDestroy from removing an ID
    /// that is no longer registered.
    /// </summary>
    void _removeClockCallBack(int id)
    {
        if (_clockID == id)
        {
            _clockID = -1; //Clock is removed.
        }
    }

    void _updateInventoryUI(int slotID)
    {
        // Example: slot 27 gives page 2 and cell 3, so it is drawn only while page 2 is shown.
        var pageIdx = slotID / 12;
        if (pageIdx == _nowPage)
        {
            var Item = Wars_Values.p_data.GetItemByID(slotID);

            var uiIdx = slotID % 12;
            if (uiIdx < InventoryList.Count)
            {
                InventoryList[uiIdx].SetItem(slotID, Item);
            }
        }
    }

    /// <summary>
    /// Requires each page to hold 12 entries and InventoryList to have at least 12 cells; the slot
    /// ID for cell i is _nowPage × 12 + i.
    /// </summary>
    void _updateSelectedPageInventoryUI()
    {
        if (_nowPage < Wars_Values.p_data.ItemList.Count)
        {
            for (var i = 0; i < 12; ++i)
            {
                var Item = Wars_Values.p_data.ItemList[_nowPage][i];
                InventoryList[i].SetItem(_nowPage * 12 + i, Item);
            }
        }
    }

    /// <summary>
    /// Title shows used/total, e.g. 3 pages with 30 empty slots gives "(6/36)"; it is written only
    /// while ReturnPanel is in Inventory mode. A missing string key leaves msg null, which
    /// concatenates as empty text.
    /// </summary>
    void _updateSlotCount()
    {
        int allSlotCount = Wars_Values.p_data.ItemList.Count * 12;
        int emptyCount = Wars_Values.p_data.GetEmptySlotByType(GoodsType.ITEM);
        if (UIManager.ins.GetCompByName<ReturnPanel>("ReturnPanel").GetNowType() == ReturnPanel.OpenPanelType.Inventory)
        {
            string msg;
            Wars_Values.stringsDic.TryGetValue(InventoryMsg, out msg);
            UIManager.ins.GetCompByName<ReturnPanel>("ReturnPanel").SetTitle(msg + "(" + (allSlotCount - emptyCount).ToString() + "/" + allSlotCount.ToString() + ")");
        }
    }
    void Awake()
    {
        _addNetworkEvent();
        _addDelegate();
    }

    // Use this for initialization
    void Start()
    {
        _nowPage = 0;
    }

    void Update()
    {
    }

    void OnDestroy()
    {
        // The TimeSystem instance is checked first because it may already be gone during shutdown.
        if (_clockID >= 0 && MonoSingleton<TimeSystem>.Instance != null)
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockID);
            _clockID = -1;
        }
        _removeDelegate();
        _removeNetworkEvent();
    }
}
