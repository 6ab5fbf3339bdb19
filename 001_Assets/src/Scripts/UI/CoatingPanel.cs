/*
 * Runs the ship appearance screen. It pairs config rows from CfgMgr with the player's server
 * records into coating and flag entries, shows them as pooled CoatingSlectItem buttons, filters
 * them, and previews the picked entry on the ship model. On the ship-view path,
 * CallSendOpenCoating requests the player's appearance list and GetPlayerAppearenceInfoList stores
 * the answer and moves the camera; SetCoatingVisible relies on that stored answer to fill
 * CoatingDateList and FlagDateList and show the panel. The ship unlock screen calls
 * SetShipUnlockCoatingPanel instead, which uses config data only and the Local preview methods.
 * Server messages for appearance changes, expiry checks and update notices patch the per-panel
 * dictionaries and the static AllCoatingDateList cache, then rebuild the item list. NowPanelType
 * guards tab switches and drives the filter, and ReturnBack resets it to None so the next open
 * rebuilds the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using MsgClass;
using NorneDor;
public class CoatingPanel : BaseUIClass {
    public enum State
    {
        Lock,
        RealUseing,
        Preview,
        Unlock,
        TimeLimitUnLock,
        Local,
    }
    /// <summary>
    /// Coating and Flag carry config AppearanceType values. SetShipUnlockCoatingPanel and
    /// SetCoatingVisible send AppearanceType 14 to the coating list and every other type to the
    /// flag list.
    /// </summary>
    public enum CoatingType
    {
        None,
        Coating = 14,
        Flag=15,
    }

    /// <summary>
    /// Coatings of the ship now on screen, keyed by AppearanceID. SetShipUnlockCoatingPanel and
    /// SetCoatingVisible clear and refill it, and server callbacks patch entries in place.
    /// Dictionary.Add throws on a repeated key, so config AppearanceIDs must be unique within one
    /// ship class.
    /// </summary>
    [HideInInspector]
    public Dictionary<int, CoatingorFlagDate> CoatingDateList = new Dictionary<int, CoatingorFlagDate>();

    /// <summary>
    /// Counterpart of CoatingDateList that holds every entry whose AppearanceType is not 14.
    /// </summary>
    [HideInInspector]
    public Dictionary<int, CoatingorFlagDate> FlagDateList = new Dictionary<int, CoatingorFlagDate>();
    /// <summary>
    /// One selectable appearance: the config row plus the player's server record. The record stays
    /// null when the server sent nothing for that ID, and CheckIsOverTime sets it back to null when
    /// it expires. FlashCoatingPanel's filters branch on whether it is null.
    /// </summary>
    public class CoatingorFlagDate
    {
        public PlayerAppearanceInfo AppearenceInfoServer;
        public WarsAppearanceCfg AppearanceCfgInfo;
        public CoatingType _CoatingType=CoatingType.Coating;
    }
    /// <summary>
    /// 所有喷涂数据
    /// </summary>
    public static Dictionary<int, Dictionary<int, CoatingorFlagDate>> AllCoatingDateList = new Dictionary<int, Dictionary<int, CoatingorFlagDate>>();
    /// <summary>
    /// Gate for GetPlayerAppearenceInfoList: while it is false, every appearance-list answer is
    /// dropped before any other check. This class only reads it.
    /// </summary>
    public static bool IsReceieve = false;


    public ScrollRect m_ScrollView;

    public GameObject m_CoatingPanel;
    public MidCoatingPanel mid_CoatingPanel;
    public MidSelectPanel mid_SlectPanel;
    public ShipViewPanel m_ShipViewPanel;
    /// <summary>
    /// 喷涂按钮
    /// </summary>
    public Button Coatingbtn;

    /// <summary>
    /// 式样按钮
    /// </summary>
    public Button FlagBtn;
    /// <summary>
    /// 隐藏显示按钮
    /// </summary>
    public Button HideAndShowBtn;
    /// <summary>
    /// 筛选按钮
    /// </summary>
    public Button Slectbtn;
    /// <summary>
    /// 隐藏自身和界面按钮
    /// </summary>
    public Button HideAllBtn;
   
    /// <summary>
    /// Holds one of two looks. ClickHideAllBtn switches between the HideAllBtnBgShow look (faded,
    /// raised) and the HideAllBtnBgHide look, and ReturnBack restores the HideAllBtnBgHide look.
    /// </summary>
    public Image HideAllBtnBg;
    /// <summary>
    /// 筛选状态文字
    /// </summary>
    public Text SlectStateTex;
    public Sprite HideAllBtnBgHide;
    public Sprite HideAllBtnBgShow;
    /// <summary>
    /// Sliding bottom strip. Its anchored y is 0 when shown and PosClose when tucked away by the
    /// two slide coroutines.
    /// </summary>
    public RectTransform Down;
    #region 逻辑
    //变量
    private CoatingType NowPanelType = CoatingType.None;
    /// <summary>
    /// Must equal the -175 literal used as the Lerp target in FromUptoDownpos. If it differs, that
    /// loop either stops short of the target or never meets its exit test.
    /// </summary>
    private int PosClose = -175;
    /// <summary>
    /// Appearance ID being previewed or equipped. -1 stands for the default look: an item with
    /// IsDefault set, or the unlock screen's starting state.
    /// </summary>
    private int ShipCoatingID;
    /// <summary>
    /// Flag ID of the selected ship. It is passed to the model preview and to flag items as the
    /// equipped one.
    /// </summary>
    private int ShipFlagID;
    /// <summary>
    /// True while Down sits at PosClose. ClickHideAndShow flips it after starting the matching
    /// slide, and ReturnBack sets it back to false.
    /// </summary>
    private bool IsHide = false;
    /// <summary>
    /// Last value from the SendRealShipID event. CheckIsOverTime copies it into ShipCoatingID
    /// before rebuilding the coating list.
    /// </summary>
    private int RealShipID;
    /// <summary>
    /// TimeSystem alarm IDs. ReturnBack removes each alarm and empties the list, so any alarm
    /// recorded here lasts only while the panel is open.
    /// </summary>
    public List<int> ClickIDList = new List<int>();
    /// <summary>
    /// Set by the OverCoatingMainPanel event. While true, the next expiry answer updates only the
    /// static cache and the main panel, then clears this flag, so it acts once.
    /// </summary>
    private bool IsOverCoatingMainPanel = false;
    #endregion

    #region 筛选
    public CoatingSlectItem SelectItemPrefab;
    /// <summary>
    /// Last clicked item. WaitScrollRect centres the scroll view on it.
    /// </summary>
    private RectTransform CurrentSlectItem;
    #endregion
    /// <summary>
    /// Chooses the branch in GetPlayerAppearenceInfoList. When true, the next list answer rebuilds
    /// AllCoatingDateList and the flag is cleared right away; when false, the answer is stored for
    /// SetCoatingVisible.
    /// </summary>
    static public bool IsOpenFormMainUI = false;
    /// <summary>
    /// Last appearance-list answer received in panel mode. It persists across opens and is the only
    /// server data SetCoatingVisible reads.
    /// </summary>
    private MsgClass.Ans_GetPlayerAppearanceInfo m_Ans_GetPlayerAppearenceInfo;
    /// <summary>
    /// Selection highlight. It is reparented under whichever item was clicked.
    /// </summary>
    public Image SlectStateBg;
    public Image SlectPanelBg;
    /// <summary>
    /// Pool of every item cloned from SelectItemPrefab. Rebuilds reuse pooled items by index and
    /// deactivate the surplus, and no item is destroyed here.
    /// </summary>
    List<CoatingSlectItem> ItemList = new List<CoatingSlectItem>();
    /// <summary>
    /// Items that InitCoating bound to the current coatings. FlashCoatingPanel only shows or hides
    /// members of this list, and WaitScrollRect sizes the grid from its count.
    /// </summary>
    List<CoatingSlectItem> ShoworHideItemList = new List<CoatingSlectItem>();
    /// <summary>
    /// Shows or hides the coating content and the hide-all button. Only when showing, it also
    /// registers ReturnBack with ReturnPanel as the back action and restarts the scroll-centring
    /// coroutine. Hiding does not call ReturnBack, so selection and tab state survive a plain hide.
    /// </summary>
    public override void SetVisible(bool isVisible)
    {
        #region 设置按钮归位
        // ReturnPanel's sibling index anchors this panel's draw order. ClickSlect uses the index
        // one higher while the filter overlay is open, and CloseSelectPanel returns to this same
        // slot.
        int RetrunID = UIManager.ins.GetCompByName<ReturnPanel>(UIPanel.ReturnPanel.ToString()).transform.GetSiblingIndex();
        transform.SetSiblingIndex(RetrunID);
        if (isVisible)
        {
            UIManager.ins.GetCompByName<ReturnPanel>(UIPanel.ReturnPanel.ToString()).SetOpenTypeAndOpen(ReturnPanel.OpenPanelType.Coating, UIManager.ins.GetCompByName<CoatingPanel>(UIPanel.CoatingPanel.ToString()), ReturnBack);
            // Restarted on every show because the item count may have changed, and the centring
            // has to wait for the grid to reach its new width.
            StopCoroutine(WaitScrollRect());
            StartCoroutine(WaitScrollRect());
        }
        #endregion
        HideAllBtn.gameObject.SetActive(isVisible);
        m_CoatingPanel.SetActive(isVisible);
    }
    /// <summary>
    /// Back action registered with ReturnPanel. It restores the hide-all button, returns the camera
    /// to NormalViewChange, unmarks all items, removes pending alarms and resets the slide and tab
    /// state for the next open.
    /// </summary>
    public void ReturnBack()
    {
        IsOpenFormMainUI = false;
        IsHideAll = false;
        HideAllBtnBg.sprite = HideAllBtnBgHide;
        HideAllBtnBg.color = new Color(1, 1, 1, 1);
        // Same sprite, colour and position as the un-hidden branch of ClickHideAllBtn, so a later
        // toggle starts from a consistent state.
        HideAllBtnBg.rectTransform.anchoredPosition3D = new Vector3(-15, -150, 0);
        m_ShipViewPanel.ViewCamComp.SetViewState(ShipViewCamera.CameraViewState.NormalViewChange);
        #region 取消所有点击状态
        for (int i = 0; i < ItemList.Count; i++)
        {
            ItemList[i].m_ClickStae = CoatingSlectItem.ClickState.NotClick;
        }
        #endregion
        // TimeSystem is checked per ID because it may already be gone, for example during
        // teardown. The list is cleared either way.
        for (int i = 0; i < ClickIDList.Count; i++)
        {
            if (MonoSingleton<TimeSystem>.Instance != null)
                MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(ClickIDList[i]);
        }
        ClickIDList.Clear();

        #region 重新设置位置
        IsHide = false;
        StopCoroutine(FromDowntoUppos());
        StopCoroutine(FromUptoDownpos());
        #endregion

        // Back to None so that the guard in ClickCoating or ClickCoatingLocal does not skip the
        // rebuild on the next open.
        NowPanelType = CoatingType.None;
    }

    #region Unity回调
    /// <summary>
    /// Wires every button, message-bus event and network handler once and starts with all
    /// sub-panels hidden. OnDestroy undoes the same registrations, so each one added here needs its
    /// removal there.
    /// </summary>
    void Awake()
    {
        #region 点击筛选框关闭筛选界面
        UGUIListener.Get(SlectPanelBg.gameObject).onClick = CloseSelectPanel;
        #endregion
        // Button captions come from the localized string table and are wrapped in size-32 rich
        // text.
        Coatingbtn.GetComponentInChildren<Text>().text = "<size=32>" + Wars_Values.stringsDic[2208] + "</size>";
        FlagBtn.GetComponentInChildren<Text>().text = "<size=32>" + Wars_Values.stringsDic[15008] + "</size>";

        SlectPanelBg.gameObject.SetActive(false);
        m_CoatingPanel.SetActive(false);
        HideAllBtn.gameObject.SetActive(false);
        mid_CoatingPanel.gameObject.SetActive(false);
        mid_SlectPanel.gameObject.SetActive(false);
        // The prefab instance stays inactive as a template. Clones are activated one by one in the
        // Init methods, so the template never shows up as an item.
        SelectItemPrefab.gameObject.SetActive(false);

        // Item clicks, filter toggles and camera state arrive as message-bus events from other
        // components rather than as direct calls.
        MesgerEvent.AddEvent<int>(MesgerEvent.EventEnum.SendRealShipID, ReciveRealShipid);
        MesgerEvent.AddEvent<CoatingSlectItem>(MesgerEvent.EventEnum.ClickSlectItem, ClickCoatingItemcalback);
        MesgerEvent.AddEvent<CoatingSlectItem>(MesgerEvent.EventEnum.ClickSlectItemLocal, ClickCoatingItemLocalcalback);

        MesgerEvent.AddEvent<int, bool>(MesgerEvent.EventEnum.ClickSelectPanelLeft, ChangeSelectPanelLeft);
        MesgerEvent.AddEvent<int, bool>(MesgerEvent.EventEnum.ClickSelectPanelRight, ChangeSelectPanelRight);
        MesgerEvent.AddEvent<int, bool>(MesgerEvent.EventEnum.ClickSelectClearID, ClickSelectClearID);
        MesgerEvent.AddEvent<CoatingSlectItem>(MesgerEvent.EventEnum.ClickSlectItemFlash, ClickCoatingItemFlash);
        MesgerEvent.AddEvent<CoatingSlectItem>(MesgerEvent.EventEnum.InstallCoating, InstallCoatingLocalcalback);
        MesgerEvent.AddEvent<bool>(MesgerEvent.EventEnum.OverCoatingMainPanel, OnOverCoatingMainPanel);
        MesgerEvent.AddEvent<ShipViewCamera.CameraViewState>(MesgerEvent.EventEnum.SendOpenCoating, CallSendOpenCoating);
        UGUIListener.Get(Coatingbtn.gameObject).onClick = ClickCoating;
        UGUIListener.Get(FlagBtn.gameObject).onClick = ClickFlag;
        UGUIListener.Get(HideAndShowBtn.gameObject).onClick = ClickHideAndShow;
        UGUIListener.Get(Slectbtn.gameObject).onClick = ClickSlect;
        UGUIListener.Get(HideAllBtn.gameObject).onClick = ClickHideAllBtn;

        // Server responses for the appearance list, purchases, changes, expiry checks and update
        // notices. A failed purchase goes to a separate error handler.
        NetManager.AddListener(SToCEventCode.GetPlayerAppearanceInfoList_2351, GetPlayerAppearenceInfoList);
        NetManager.AddListener(SToCEventCode.BuyAppearance_2352, BuyAppearence);
        NetManager.AddErrorListener(SToCEventCode.BuyAppearance_2352, ErrorBuyAppearence);
        NetManager.AddListener(SToCEventCode.ChangeAppearance_2353, ChangeAppearence);
        NetManager.AddListener(SToCEventCode.CheckAppearanceExpire_2354, CheckIsOverTime);
        NetManager.AddListener(SToCEventCode.NotifyAppearanceInfoUpdate_2355, FlashCoatinginfo);


    }
    /// <summary>
    /// Unregisters everything Awake added. It also clears the static AllCoatingDateList, so that
    /// cache lives no longer than this panel.
    /// </summary>
    void OnDestroy()
    {
        IsOpenFormMainUI = false;
        UGUIListener.Get(Coatingbtn.gameObject).onClick = null;
        UGUIListener.Get(HideAndShowBtn.gameObject).onClick = null;
        UGUIListener.Get(Slectbtn.gameObject).onClick = null;
        UGUIListener.Get(SlectPanelBg.gameObject).onClick = null;
        UGUIListener.Get(FlagBtn.gameObject).onClick = null;
        UGUIListener.Get(HideAllBtn.gameObject).onClick = null;

        MesgerEvent.RemoveEvent<int>(MesgerEvent.EventEnum.SendRealShipID, ReciveRealShipid);
        MesgerEvent.RemoveEvent<CoatingSlectItem>(MesgerEvent.EventEnum.ClickSlectItem, ClickCoatingItemcalback);
        MesgerEvent.RemoveEvent<CoatingSlectItem>(MesgerEvent.EventEnum.ClickSlectItemLocal, ClickCoatingItemLocalcalback);
        MesgerEvent.RemoveEvent<CoatingSlectItem>(MesgerEvent.EventEnum.InstallCoating, InstallCoatingLocalcalback);
        MesgerEvent.RemoveEvent<int, bool>(MesgerEvent.EventEnum.ClickSelectPanelLeft, ChangeSelectPanelLeft);
        MesgerEvent.RemoveEvent<int, bool>(MesgerEvent.EventEnum.ClickSelectClearID, ClickSelectClearID);
        MesgerEvent.RemoveEvent<int, bool>(MesgerEvent.EventEnum.ClickSelectPanelRight, ChangeSelectPanelRight);
        NetManager.RemoveListener(SToCEventCode.GetPlayerAppearanceInfoList_2351, GetPlayerAppearenceInfoList);
        MesgerEvent.RemoveEvent<bool>(MesgerEvent.EventEnum.OverCoatingMainPanel, OnOverCoatingMainPanel);
        MesgerEvent.RemoveEvent<ShipViewCamera.CameraViewState>(MesgerEvent.EventEnum.SendOpenCoating, CallSendOpenCoating);
        MesgerEvent.RemoveEvent<CoatingSlectItem>(MesgerEvent.EventEnum.ClickSlectItemFlash, ClickCoatingItemFlash);
        NetManager.RemoveListener(SToCEventCode.BuyAppearance_2352, BuyAppearence);
        NetManager.RemoveListener(SToCEventCode.ChangeAppearance_2353, ChangeAppearence);
        NetManager.RemoveListener(SToCEventCode.CheckAppearanceExpire_2354, CheckIsOverTime);
        NetManager.RemoveErrorListener(SToCEventCode.BuyAppearance_2352, ErrorBuyAppearence);
        NetManager.RemoveListener(SToCEventCode.NotifyAppearanceInfoUpdate_2355, FlashCoatinginfo);
        ItemList.Clear();
        ClickIDList.Clear();
        AllCoatingDateList.Clear();

    }
    #endregion

    /// <summary>
    /// 收到唯一ID
    /// </summary>
    void ReciveRealShipid(int m_RealShip)
    {
        RealShipID = m_RealShip;
    }
    /// <summary>
    /// 点击item回调
    /// </summary>
    void ClickCoatingItemcalback(CoatingSlectItem ClickItem)
    {
        // Panel-mode item click. Opens the detail panel for the item and keeps its RectTransform
        // for WaitScrollRect.
        mid_CoatingPanel.gameObject.SetActive(true);
        InitMidPanel(ClickItem);
        CurrentSlectItem = ClickItem.GetComponent<RectTransform>();
    }
    /// <summary>
    /// 点击item回调（预览）
    /// </summary>
    void ClickCoatingItemLocalcalback(CoatingSlectItem ClickItem)
    {
        // Preview-mode item click from the unlock screen. It is the same as above but uses the
        // Local init path.
        mid_CoatingPanel.gameObject.SetActive(true);
        InitMidPanelLocal(ClickItem);
        CurrentSlectItem = ClickItem.GetComponent<RectTransform>();
    }
    void ClickCoatingItemFlash(CoatingSlectItem ClickItem)
    {
        // Refreshes the detail panel only if it is open and showing the same AppearanceID as the
        // refreshed item. A closed panel, or one showing another entry, is left alone.
        if (mid_CoatingPanel.gameObject.activeSelf)
        {
            if (mid_CoatingPanel.CoatingInfo.CoatingInfo.AppearanceCfgInfo.AppearanceID == ClickItem.CoatingInfo.AppearanceCfgInfo.AppearanceID)
            {
                mid_CoatingPanel.Init(ClickItem);
            }
        }
    }
    /// <summary>
    /// 初始化mid（预览）
    /// </summary>
    void InitMidPanelLocal(CoatingSlectItem ClickItem)
    {
        // Every pooled item is unmarked first, so exactly one item ends up in the Click state.
        for (int i = 0; i < ItemList.Count; i++)
        {
            ItemList[i].m_ClickStae = CoatingSlectItem.ClickState.NotClick;
        }
        // A default item has no appearance ID of its own, so -1 is sent to request the base look.
        if (!ClickItem.IsDefault)
        {
            ShipCoatingID = ClickItem.CoatingInfo.AppearanceCfgInfo.AppearanceID;

        }
        else
        {
            ShipCoatingID = -1;
        }
        // The preview draws the ship class held by ShipUnlockPanel, not the docked ship, and
        // passes no flag ID.
        UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").ShowTheShipModelByID(UIManager.ins.GetCompByName<ShipUnlockPanel>(UIPanel.ShipUnlockPanel.ToString()).Get_m_ShipClass, ShipCoatingID);
        ClickItem.m_ClickStae = CoatingSlectItem.ClickState.Click;
        // Parenting the highlight under the item and zeroing its local transform makes it overlay
        // the item exactly, whatever the item's position in the grid.
        SlectStateBg.transform.SetParent(ClickItem.transform);
        SlectStateBg.transform.localPosition = Vector3.zero;
        SlectStateBg.transform.localScale = Vector3.one;
        SlectStateBg.transform.localEulerAngles = Vector3.zero;
        mid_CoatingPanel.InitLocal(ClickItem);
    }
    #region 按钮回调方法



    /// <summary>
    /// 初始化mid
    /// </summary>
    void InitMidPanel(CoatingSlectItem ClickItem)
    {
        // Panel-mode version of InitMidPanelLocal. It previews the chosen coating together with
        // the ship's current flag on the docked ship's model.
        for (int i = 0; i < ItemList.Count; i++)
        {
            ItemList[i].m_ClickStae = CoatingSlectItem.ClickState.NotClick;
        }
        if (!ClickItem.IsDefault)
        {
            ShipCoatingID = ClickItem.CoatingInfo.AppearanceCfgInfo.AppearanceID;
          
        }
        else
        {
            ShipCoatingID = -1;
        }
        UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").ShowTheShipModel(ShipCoatingID, ShipFlagID);
        ClickItem.m_ClickStae = CoatingSlectItem.ClickState.Click;
        SlectStateBg.transform.SetParent(ClickItem.transform);
        SlectStateBg.transform.localPosition = Vector3.zero;
        SlectStateBg.transform.localScale = Vector3.one;
        SlectStateBg.transform.localEulerAngles = Vector3.zero;
        mid_CoatingPanel.Init(ClickItem);
    }
    /// <summary>
    /// 上升到下位置
    /// </summary>
    IEnumerator FromUptoDownpos()
    {
        // Slides Down to the closed position and turns the toggle arrow 180 degrees. The opposite
        // slide is stopped first so the two do not fight over the position.
        StopCoroutine(FromDowntoUppos());
        float Timedel = 0;
        float Posy = Down.anchoredPosition.y;
        HideAndShowBtn.transform.localEulerAngles = new Vector3(0, 0, 180);
        while (Posy > PosClose)
        {
            // Lerps from the current y rather than the start y, and t grows to 1 over 0.5 s, so
            // the motion eases out. Example from y 0 with 0.1 s frames: the first pass (t 0) stays
            // at 0, then t 0.2 gives -35 and t 0.4 gives -91. Once t reaches 1 the result is
            // exactly -175, which ends the loop.
            Posy = Mathf.Lerp(Posy, -175, Timedel / .5f);
            Down.anchoredPosition = new Vector2(0, Posy);
            Timedel += Time.deltaTime;
            yield return 1;
        }
        // Snaps to the exact end value after the eased approach.
        Down.anchoredPosition = new Vector2(0, PosClose);
    }
    /// <summary>
    /// 下降到上位置
    /// </summary>
    IEnumerator FromDowntoUppos()
    {
        // Mirror of FromUptoDownpos. It slides Down back to y 0 and resets the arrow rotation.
        StopCoroutine(FromUptoDownpos());
        float Timedel = 0;
        float Posy = Down.anchoredPosition.y;
        HideAndShowBtn.transform.localEulerAngles = new Vector3(0, 0, 0);
        while (Posy < 0)
        {
            // Same easing as the closing slide, toward 0. The loop ends when t reaches 1 and the
            // Lerp returns exactly 0.
            Posy = Mathf.Lerp(Posy, 0, Timedel / .5f);
            Down.anchoredPosition = new Vector2(0, Posy);
            Timedel += Time.deltaTime;
            yield return 1;
        }
        Down.anchoredPosition = new Vector2(0, 0);
    }
    #endregion
    #region 服务器回调
    /// <summary>
    /// Handles the server's expiry check for one appearance. In main-panel mode it updates the
    /// static cache for the selected dock's ship class. Otherwise it updates the dictionary of the
    /// open tab and rebuilds that list with IsFlash set.
    /// </summary>
    void CheckIsOverTime(SessionData sd)
    {
        if (sd == null) return;
        var Ans = sd.getData<MsgClass.Ans_CheckAppearanceExpire>();
        if (Ans == null) return;
        if (IsOverCoatingMainPanel)
        {
            // Main-panel mode has no per-panel dictionaries, so the ship class is taken from the
            // selected dock.
            int Selecteddoick = Wars_Values.p_data.GetDockSelected();
            int ShipCalss = Wars_Values.p_data.p_ships[Selecteddoick].shipClass;
            if (Ans.isExpire == 0)
            {
                if (AllCoatingDateList.ContainsKey(ShipCalss))
                {
                    // The new absolute expiry is server time plus the remaining time. Adding 0.5
                    // before the int cast rounds a fractional sum to the nearest second: 1000 +
                    // 59.6 + 0.5 = 1060.1 gives 1060.
                    AllCoatingDateList[ShipCalss][Ans.appearanceID].AppearenceInfoServer.expireTime = (int)(MonoSingleton<TimeSystem>.Instance.GetServerTime() + Ans.remainTime + 0.5);
                }
            }
            else
            {
                if (AllCoatingDateList.ContainsKey(ShipCalss))
                {
                    // In this branch any non-zero isExpire counts as expired and clears the server
                    // record.
                    AllCoatingDateList[ShipCalss][Ans.appearanceID].AppearenceInfoServer = null;
                }
            }
            // Refreshes the main panel's coating display, then clears the one-shot flag so later
            // answers go to the panel branch.
            UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").ShowOnMainPanelFlashCoating(0, 0);
            IsOverCoatingMainPanel = false;
        }
        else
        {
            if (Ans.isExpire == 0)
            {
                // Panel branch. Only the tab in NowPanelType is touched. With NowPanelType None,
                // nothing happens.
                switch (NowPanelType)
                {
                    case CoatingType.Coating:
                        if (CoatingDateList.ContainsKey(Ans.appearanceID))
                        {
                            if (CoatingDateList[Ans.appearanceID].AppearenceInfoServer != null)
                            {
                                CoatingDateList[Ans.appearanceID].AppearenceInfoServer.expireTime = (int)(MonoSingleton<TimeSystem>.Instance.GetServerTime() + Ans.remainTime + 0.5);
                                // The coating selection is reset to RealShipID before the rebuild,
                                // so items are initialised against that ID.
                                ShipCoatingID = RealShipID;
                                InitCoating(true);
                            }
                        }
                        break;
                    case CoatingType.Flag:
                        if (FlagDateList.ContainsKey(Ans.appearanceID))
                        {
                            if (FlagDateList[Ans.appearanceID].AppearenceInfoServer != null)
                            {
                                FlagDateList[Ans.appearanceID].AppearenceInfoServer.expireTime =
                                    CoatingDateList[Ans.appearanceID].AppearenceInfoServer.expireTime = (int)(MonoSingleton<TimeSystem>.Instance.GetServerTime() + Ans.remainTime + 0.5);
                                InitFlag(true);
                            }
                        }
                        break;
                }
            }
            else if (Ans.isExpire == 1)
            {
                // Only isExpire 1 counts as expired here. Other non-zero values fall through with
                // no effect.
                switch (NowPanelType)
                {
                    case CoatingType.Coating:
                        if (CoatingDateList.ContainsKey(Ans.appearanceID))
                        {
                            // Clearing the record makes the filters treat the entry like one the
                            // server never sent.
                            CoatingDateList[Ans.appearanceID].AppearenceInfoServer = null;
                        }
                        ShipCoatingID = RealShipID;
                        InitCoating(true);
                        break;
                    case CoatingType.Flag:
                        if (FlagDateList.ContainsKey(Ans.appearanceID))
                        {
                            FlagDateList[Ans.appearanceID].AppearenceInfoServer = null;
                        }
                        InitFlag(true);

                        break;
                }
            }
        }
    }
    void OnOverCoatingMainPanel(bool Istrue)
    {
        IsOverCoatingMainPanel = Istrue;

    }
    /// <summary>
    /// Reacts to camera state changes and only handles NormalViewChange. If the unlock screen is
    /// open, the camera moves on to GoingShipView at once, since preview mode needs no server data.
    /// Otherwise the player's appearance list is requested first.
    /// </summary>
    void CallSendOpenCoating(ShipViewCamera.CameraViewState _NowViewState)
    {
        switch (_NowViewState)
        {
            case ShipViewCamera.CameraViewState.NormalViewChange:
                if (UIManager.ins.GetCompByName<ShipUnlockPanel>(UIPanel.ShipUnlockPanel.ToString()).gameObject.activeSelf)
                {
                    UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").ShipViewCamera.SetViewState(ShipViewCamera.CameraViewState.GoingShipView);
                }
                else
                {
                    try
                    {
                        // Asks for the appearances of the selected dock and shows a waiting box.
                        // GetPlayerAppearenceInfoList closes that box when the answer arrives in
                        // panel mode.
                        Req_GetPlayerAppearanceInfo Req = new Req_GetPlayerAppearanceInfo();
                        Req.dockID = Wars_Values.p_data.GetDockSelected();

                        NetManager.Send(Req, CToSEventCode.GetPlayerAppearanceInfoList_2351, null);
                        Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.RequestDetailWaiting);
                    }
                    catch (System.Exception ex)
                    {

                        throw ex;
                    }
                }

                break;
        }
    }
    /// <summary>
    /// Server confirmation of an equip. It writes the new coating and flag into the player's ship
    /// data for that dock, mirrors them into ShipCoatingID and ShipFlagID, and rebuilds the open
    /// tab so the equipped marks move.
    /// </summary>
    void ChangeAppearence(SessionData sd)
    {
        if (sd == null) return;
        var MsgObj = sd.getData<MsgClass.Ans_ChangeAppearance>();
        if (MsgObj == null) return;
        Wars_Values.p_data.p_ships[MsgObj.dockID].camouflage = MsgObj.camouflage;
        Wars_Values.p_data.p_ships[MsgObj.dockID].flagID = MsgObj.flagID;
        ShipFlagID = MsgObj.flagID;
        ShipCoatingID = MsgObj.camouflage;
        switch (NowPanelType)
        {
            case CoatingType.Coating:
                InitCoating(true);
                break;
            case CoatingType.Flag:
                InitFlag(true);
                break;
        }

    }
    void BuyAppearence(SessionData sd)
    {

    }
    /// <summary>
    /// A failed purchase only shows the server error in the shared message box.
    /// </summary>
    void ErrorBuyAppearence(SessionData sd)
    {
        Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd);
    }
    /// <summary>
    /// Server push for one changed appearance. An answer without appearanceInfo is ignored.
    /// </summary>
    void FlashCoatinginfo(SessionData sd)
    {
        if (sd == null) return;
        var MsgObj = sd.getData<MsgClass.Ans_NotifyAppearanceInfoUpdate>();
        if (MsgObj.appearanceInfo == null) return;
        FlashData(MsgObj.appearanceInfo);
    }
    /// <summary>
    /// 刷新数据
    /// </summary>
    void FlashData(MsgClass.PlayerAppearanceInfo info)
    {
        // The static cache is updated only for a class and ID it already holds. Unknown entries
        // are not added.
        if (AllCoatingDateList.ContainsKey(info.shipClass))
        {
            if (AllCoatingDateList[info.shipClass].ContainsKey(info.appearanceID))
            {
                AllCoatingDateList[info.shipClass][info.appearanceID].AppearenceInfoServer = info;
            }
        }
        // Coatings are checked first and only one dictionary is updated. The matching list is
        // rebuilt even if that tab is not the one on screen.
        if (CoatingDateList.ContainsKey(info.appearanceID))
        {
            CoatingDateList[info.appearanceID].AppearenceInfoServer = info;
            InitCoating(true);
        }
        else if (FlagDateList.ContainsKey(info.appearanceID))
        {
            FlagDateList[info.appearanceID].AppearenceInfoServer = info;
            InitFlag(true);
        }
        else
        {
            // Reached when the ID is in neither dictionary of the ship now on screen.
            Debug.LogError("没有相关数据");
        }
    }
    /// <summary>
    /// Binds pooled items to the flag entries. Entries are taken in the dictionary's enumeration
    /// order, so item i shows entry i. Unlike InitCoating, it does not touch ShoworHideItemList and
    /// applies no filter.
    /// </summary>
    void InitFlag(bool IsFlash = false)
    {
        List<CoatingorFlagDate> _List = new List<CoatingorFlagDate>();
        int Count = ItemList.Count;
        foreach (var item in FlagDateList.Keys)
        {
            _List.Add(FlagDateList[item]);
        }
        // Pool sizing. With 2 pooled items and 5 flags, both are re-initialised and 3 clones are
        // added. With 5 pooled and 3 flags, the first 3 are re-initialised and the last 2 are
        // deactivated.
        if (Count <= _List.Count)
        {
            for (int i = 0; i < ItemList.Count; i++)
            {
                ItemList[i].gameObject.SetActive(true);
                ItemList[i].Init(_List[i], ShipFlagID, IsFlash);

            }
            for (int i = Count; i < _List.Count; i++)
            {
                // Clones are parented next to the template so they join the same layout group,
                // with rotation and scale reset.
                GameObject Item = GameObject.Instantiate(SelectItemPrefab.gameObject);
                Item.gameObject.SetActive(true);
                Item.transform.localEulerAngles = Vector3.zero;
                Item.transform.localScale = Vector3.one;
                Item.transform.SetParent(SelectItemPrefab.transform.parent);

                CoatingSlectItem Compcoating = Item.GetComponent<CoatingSlectItem>();
                if (Compcoating != null)
                {
                    Compcoating.Init(_List[i], ShipFlagID, IsFlash);
                    ItemList.Add(Compcoating);
                }
            }

        }
        else
        {
            for (int i = 0; i < _List.Count; i++)
            {
                ItemList[i].gameObject.SetActive(true);
                ItemList[i].Init(_List[i], ShipFlagID, IsFlash);
            }
            for (int i = _List.Count; i < Count; i++)
            {
                ItemList[i].gameObject.SetActive(false);

            }
        }



        _List.Clear();
    }

    /// <summary>
    /// 收到喷涂消息
    /// </summary>
    /// <param name="sd"></param>
    void GetPlayerAppearenceInfoList(SessionData sd)
    {
        // Handles the appearance-list answer in one of two modes, chosen by IsOpenFormMainUI. In
        // main-UI mode it rebuilds the static per-class cache from config and overlays the server
        // records. In panel mode it stores the answer, closes the waiting box and sends the camera
        // to the ship view.
        if (!IsReceieve) return;
        if (IsOpenFormMainUI)
        {
            // Cleared first, so only one answer is handled in main-UI mode.
            IsOpenFormMainUI = false;
            var MsgObj_1050 = sd.getData<MsgClass.Ans_GetPlayerAppearanceInfo>();
            var _Dic = Singleton<CfgMgr>.Instance.GetMultipleDic<WarsAppearanceCfg>(CfgType.WarsAppearance);

            // Covers every ship class in config, not only the docked one, so the main panel can
            // read any class from the cache.
            foreach (var item in _Dic.Keys)
            {
                if (AllCoatingDateList.ContainsKey(item))
                {
                    for (int i = 0; i < _Dic[item].Count; i++)
                    {
                        if (AllCoatingDateList[item].ContainsKey(_Dic[item][i].AppearanceID))
                        {
                            // An existing entry is replaced by a fresh record with no server info.
                            // Records from an earlier answer are dropped before this answer's
                            // records are applied below.
                            CoatingorFlagDate Date = new CoatingorFlagDate();
                            Date.AppearanceCfgInfo = _Dic[item][i];
                            AllCoatingDateList[item][_Dic[item][i].AppearanceID] = Date;
                        }
                        else
                        {
                            CoatingorFlagDate Date = new CoatingorFlagDate();
                            Date.AppearanceCfgInfo = _Dic[item][i];
                            AllCoatingDateList[item].Add(_Dic[item][i].AppearanceID, Date);
                        }
                    }

                }
                else
                {
                    Dictionary<int, CoatingorFlagDate> NewDic = new Dictionary<int, CoatingorFlagDate>();
                    for (int i = 0; i < _Dic[item].Count; i++)
                    {
                        CoatingorFlagDate Date = new CoatingorFlagDate();
                        Date.AppearanceCfgInfo = _Dic[item][i];
                        NewDic.Add(Date.AppearanceCfgInfo.AppearanceID, Date);
                    }
                    AllCoatingDateList.Add(item, NewDic);
                }
            }
            // Server records are attached by ship class and AppearanceID. A record whose class or
            // ID is not in config is only logged.
            if (MsgObj_1050 != null)
            {
                if (MsgObj_1050.appearanceInfos != null)
                {
                    int Count = MsgObj_1050.appearanceInfos.Count;
                    for (int i = 0; i < Count; i++)
                    {
                        var Tem = MsgObj_1050.appearanceInfos[i];
                        int ShipClass = Tem.shipClass;
                        int AppearanceID = Tem.appearanceID;
                        if (AllCoatingDateList.ContainsKey(ShipClass))
                        {
                            if (AllCoatingDateList[ShipClass].ContainsKey(AppearanceID))
                            {

                                AllCoatingDateList[ShipClass][AppearanceID].AppearenceInfoServer = Tem;
                            }
                            else
                            {
                                Debug.Log("this is not containing the appearanceID          " + AppearanceID);
                            }
                        }
                        else
                        {
                            Debug.Log("this is not containing the shipclass        " + ShipClass);
                        }

                    }
                }
            }
            UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").ShowOnMainPanelFlashCoating(0, 0);
        }
        else
        {
            if (sd == null) return;
            m_Ans_GetPlayerAppearenceInfo = sd.getData<MsgClass.Ans_GetPlayerAppearanceInfo>();
            // Closes the waiting box opened by CallSendOpenCoating.
            MessageBox.GotoNext(MessageBoxType.RequestDetailWaiting);
            int DockSelectd = Wars_Values.p_data.GetDockSelected();
            int m_ShipClass = Wars_Values.p_data.p_ships[DockSelectd].shipClass;
            // A negative ship class on the selected dock is treated as invalid. An error is shown
            // and the camera stays put.
            if (m_ShipClass < 0)
            {
                MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Wars_Values.stringsDic[503]);
                return;
            }
            // Moving the camera into the ship view is the step that follows a valid answer in
            // panel mode.
            UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").ShipViewCamera.SetViewState(ShipViewCamera.CameraViewState.GoingShipView);
        }
    }
    /// <summary>
    /// 设置船只解锁界面
    /// </summary>
    /// <param name="m_ShipClass"></param>
    public void SetShipUnlockCoatingPanel(int m_ShipClass)
    {
        // Prepares the unlock-screen preview for a given ship class. The filter button is hidden,
        // both IDs start at -1 (default look), and the lists are built from config alone, with no
        // server records.
        Slectbtn.gameObject.SetActive(false);
        ShipCoatingID = -1;
        ShipFlagID = -1;
        List<WarsAppearanceCfg> listApperarnce = null;
        int ShipClass = m_ShipClass;
        if (ShipClass < 0)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Wars_Values.stringsDic[503]);
            return;
        }
        listApperarnce = Singleton<CfgMgr>.Instance.GetFromMultipleDic<WarsAppearanceCfg>(CfgType.WarsAppearance, ShipClass);
        if (listApperarnce == null)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Wars_Values.stringsDic[15010]);
            return;
        }
        UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").ClearClock();
        CoatingDateList.Clear();
        FlagDateList.Clear();
        for (int i = 0; i < listApperarnce.Count; i++)
        {
            CoatingorFlagDate _Date = new CoatingorFlagDate();
            _Date.AppearanceCfgInfo = listApperarnce[i];
            // Only AppearanceType 14 counts as a coating. Every other type goes to the flag list.
            if (listApperarnce[i].AppearanceType == 14)
            {
                _Date._CoatingType = CoatingType.Coating;
                CoatingDateList.Add(_Date.AppearanceCfgInfo.AppearanceID, _Date);
            }
            else
            {
                _Date._CoatingType = CoatingType.Flag;
                FlagDateList.Add(_Date.AppearanceCfgInfo.AppearanceID, _Date);
            }

        }
        // Rebuilds only when NowPanelType is not already Coating. ReturnBack resets it to None
        // between opens.
        ClickCoatingLocal(null);
        SetVisible(true);
    }
    /// <summary>
    /// 设置船只界面按钮
    /// </summary>
    public void SetCoatingVisible()
    {
        // Builds the panel-mode lists for the selected dock's ship. It reads equipped coating,
        // flag and class from player data, pairs config rows with the stored server answer, resets
        // the filters to their first options, opens the coating tab, hides the main menu and shows
        // this panel.
        Slectbtn.gameObject.SetActive(true);
        ShipCoatingID = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].camouflage;
        ShipFlagID = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].flagID;
        List<WarsAppearanceCfg> listApperarnce = null;
        int ShipClass = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].shipClass;
        if (ShipClass < 0)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Wars_Values.stringsDic[503]);
            return;
        }
        // If the stored answer holds records and its first record belongs to another ship class,
        // the method returns without changing anything, so data from another ship is never
        // applied.
        if (m_Ans_GetPlayerAppearenceInfo != null && m_Ans_GetPlayerAppearenceInfo.appearanceInfos.Count > 0)
        {
            int Class = m_Ans_GetPlayerAppearenceInfo.appearanceInfos[0].shipClass;
            if (Class != ShipClass) return;
            listApperarnce = Singleton<CfgMgr>.Instance.GetFromMultipleDic<WarsAppearanceCfg>(CfgType.WarsAppearance, Class);

        }
        else
        {
            listApperarnce = Singleton<CfgMgr>.Instance.GetFromMultipleDic<WarsAppearanceCfg>(CfgType.WarsAppearance, ShipClass);
        }
        if (listApperarnce == null)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Wars_Values.stringsDic[15010]);
            return;
        }
        UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").ClearClock();
        // Initial filter label matches the first-option state set below.
        SlectStateTex.text = string.Format("<color=#c1c4cc>{0}{1}</color>", Wars_Values.stringsDic[15002], "\n" + Wars_Values.stringsDic[15002]);
        CoatingDateList.Clear();
        FlagDateList.Clear();
        for (int i = 0; i < listApperarnce.Count; i++)
        {

            CoatingorFlagDate _Date = new CoatingorFlagDate();
            _Date.AppearanceCfgInfo = listApperarnce[i];
            // Server records are matched by AppearanceID. If several records share the ID, the
            // last one in the answer wins.
            if (m_Ans_GetPlayerAppearenceInfo != null)
            {
                for (int j = 0; j < m_Ans_GetPlayerAppearenceInfo.appearanceInfos.Count; j++)
                {
                    MsgClass.PlayerAppearanceInfo temp = m_Ans_GetPlayerAppearenceInfo.appearanceInfos[j];
                    if (listApperarnce[i].AppearanceID == temp.appearanceID)
                    {
                        _Date.AppearenceInfoServer = temp;
                    }

                }

            }
            if (listApperarnce[i].AppearanceType == 14)
            {
                _Date._CoatingType = CoatingType.Coating;
                CoatingDateList.Add(_Date.AppearanceCfgInfo.AppearanceID, _Date);
            }
            else
            {
                _Date._CoatingType = CoatingType.Flag;
                FlagDateList.Add(_Date.AppearanceCfgInfo.AppearanceID, _Date);
            }

        }
        // Only the first toggle on each side is switched on, to match the filter lists reset just
        // below.
        for (int i = 0; i < mid_SlectPanel.ListToggleLeft.Count; i++)
        {
            if (i == 0)
            {
                mid_SlectPanel.ListToggleLeft[0].isOn = true;
            }
            else
            {
                mid_SlectPanel.ListToggleLeft[i].isOn = false;
            }
        }
        for (int i = 0; i < mid_SlectPanel.ListToggleRight.Count; i++)
        {
            if (i == 0)
            {
                mid_SlectPanel.ListToggleRight[0].isOn = true;
            }
            else
            {
                mid_SlectPanel.ListToggleRight[i].isOn = false;
            }
        }
        // ID 1 on each side is the first option: left 1 keeps every ownership state and right 1
        // every UseTime. With both set, FlashCoatingPanel shows all items.
        SelectLeft.Clear();
        SelectRight.Clear();
        SelectLeft.Add(1);
        SelectRight.Add(1);
        // Must come after the filter reset, because InitCoating ends in FlashCoatingPanel and
        // filters with the current lists.
        ClickCoating(null);
        UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").SetVisible(false);
        SetVisible(true);
    }
    /// <summary>
    /// Panel-mode list build. Pooling is the same as in InitFlag, and ShoworHideItemList is
    /// refilled with exactly the items bound to coatings. FlashCoatingPanel then hides the ones the
    /// filters exclude, so items can end up hidden even right after a rebuild.
    /// </summary>
    void InitCoating(bool IsFlash = false)
    {
        List<CoatingorFlagDate> _List = new List<CoatingorFlagDate>();
        int Count = ItemList.Count;
        // Emptied first because the bound set can shrink, and stale members would be shown or
        // hidden by the filter.
        ShoworHideItemList.Clear();
        foreach (var item in CoatingDateList.Keys)
        {
            _List.Add(CoatingDateList[item]);
        }
        if (Count <= _List.Count)
        {
            for (int i = 0; i < ItemList.Count; i++)
            {
                ItemList[i].gameObject.SetActive(true);
                ItemList[i].Init(_List[i], ShipCoatingID, IsFlash);
                ShoworHideItemList.Add(ItemList[i]);
            }
            for (int i = Count; i < _List.Count; i++)
            {
                GameObject Item = GameObject.Instantiate(SelectItemPrefab.gameObject);
                Item.transform.SetParent(SelectItemPrefab.transform.parent);
                Item.transform.localEulerAngles = Vector3.zero;
                Item.transform.localScale = Vector3.one;
                Item.SetActive(true);
                CoatingSlectItem Compcoating = Item.GetComponent<CoatingSlectItem>();
                if (Compcoating != null)
                {
                    Compcoating.Init(_List[i], ShipCoatingID, IsFlash);
                    ItemList.Add(Compcoating);
                    ShoworHideItemList.Add(Compcoating);
                }
            }

        }
        else
        {
            for (int i = 0; i < _List.Count; i++)
            {
                ItemList[i].gameObject.SetActive(true);
                ItemList[i].Init(_List[i], ShipCoatingID, IsFlash);
                ShoworHideItemList.Add(ItemList[i]);
            }
            for (int i = _List.Count; i < Count; i++)
            {
                ItemList[i].gameObject.SetActive(false);
            }
        }

        // The filter has to run after binding, since it reads each item's CoatingInfo.
        FlashCoatingPanel();
        _List.Clear();
    }
    /// <summary>
    /// Preview-mode list build. It binds items through InitLocal with ShipCoatingID and applies no
    /// filter, because the unlock screen hides the filter button.
    /// </summary>
    void InitCoatingLocal()
    {
        List<CoatingorFlagDate> _List = new List<CoatingorFlagDate>();
        int Count = ItemList.Count;

        foreach (var item in CoatingDateList.Keys)
        {
            _List.Add(CoatingDateList[item]);
        }
        if (Count <= _List.Count)
        {
            for (int i = 0; i < ItemList.Count; i++)
            {
                ItemList[i].gameObject.SetActive(true);
                ItemList[i].InitLocal(_List[i], ShipCoatingID);
            }
            for (int i = Count; i < _List.Count; i++)
            {
                GameObject Item = GameObject.Instantiate(SelectItemPrefab.gameObject);
                Item.transform.SetParent(SelectItemPrefab.transform.parent);
                Item.transform.localEulerAngles = Vector3.zero;
                Item.transform.localScale = Vector3.one;
                Item.SetActive(true);
                CoatingSlectItem Compcoating = Item.GetComponent<CoatingSlectItem>();
                if (Compcoating != null)
                {
                    Compcoating.InitLocal(_List[i], ShipCoatingID);
                    ItemList.Add(Compcoating);
                }
            }

        }
        else
        {
            for (int i = 0; i < _List.Count; i++)
            {
                ItemList[i].gameObject.SetActive(true);
                ItemList[i].InitLocal(_List[i], ShipCoatingID);
            }
            for (int i = _List.Count; i < Count; i++)
            {
                ItemList[i].gameObject.SetActive(false);

            }
        }


        _List.Clear();
    }



    /// <summary>
    /// 点击喷涂
    /// </summary>
    void ClickCoating(GameObject Obj)
    {
        // Clicking the tab that is already open does nothing. Otherwise the tab is marked Coating
        // and the list is rebuilt.
        if (NowPanelType == CoatingType.Coating) return;
        Button AnBtn = Coatingbtn.GetComponent<Button>();
        AnBtn.interactable = true;
        AnBtn = FlagBtn.GetComponent<Button>();
        AnBtn.interactable = false;
        NowPanelType = CoatingType.Coating;
        InitCoating();
    }
    /// <summary>
    /// 船只解锁界面点击喷涂
    /// </summary>
    void ClickCoatingLocal(GameObject Obj)
    {
        if (NowPanelType == CoatingType.Coating) return;
        Button AnBtn = Coatingbtn.GetComponent<Button>();
        AnBtn.interactable = true;
        AnBtn = FlagBtn.GetComponent<Button>();
        AnBtn.interactable = false;
        NowPanelType = CoatingType.Coating;
        InitCoatingLocal();
    }
    /// <summary>
    /// 点击式样
    /// </summary>
    void ClickFlag(GameObject Obj)
    {
        // Only shows message 55 from the string table. This button does not open the flag list.
        MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Wars_Values.stringsDic[55]);
    }
    /// <summary>
    /// 点击隐藏显示
    /// </summary>
    void ClickHideAndShow(GameObject Obj)
    {
        // Starts the slide that matches the current state, then flips the state. Rapid clicks
        // start a new slide from wherever Down is at that moment.
        if (!IsHide)
        {
            StartCoroutine(FromUptoDownpos());
        }
        else
        {
            StartCoroutine(FromDowntoUppos());
        }
        IsHide = !IsHide;
    }
    /// <summary>
    /// 点击筛选
    /// </summary>
    void ClickSlect(GameObject Obj)
    {
  
        // Moves this panel one slot past ReturnPanel's sibling index while the filter overlay is
        // open. CloseSelectPanel puts it back.
        int RetrunID = UIManager.ins.GetCompByName<ReturnPanel>(UIPanel.ReturnPanel.ToString()).transform.GetSiblingIndex();
        transform.SetSiblingIndex(RetrunID + 1);
        SlectPanelBg.gameObject.SetActive(true);
        mid_SlectPanel.Init();
    }
    /// <summary>
    /// 隐藏全部按钮
    /// </summary>
    /// <param name="Obj"></param>
    bool IsHideAll = false;
    void ClickHideAllBtn(GameObject Obj)
    {
        // Hides or restores ReturnPanel together with the coating content. The hide-all button
        // itself stays, faded to 25% alpha and raised from y -150 to -20 while everything else is
        // hidden.
        IsHideAll = !IsHideAll;
        if (IsHideAll)
        {
            UIManager.ins.GetCompByName<ReturnPanel>(UIPanel.ReturnPanel.ToString()).gameObject.SetActive(false);
            UIManager.ins.GetCompByName<CoatingPanel>(UIPanel.CoatingPanel.ToString()).m_CoatingPanel.SetActive(false);
            HideAllBtnBg.sprite = HideAllBtnBgShow;
            HideAllBtnBg.color = new Color(1, 1, 1, 0.25F);
            HideAllBtnBg.rectTransform.anchoredPosition3D = new Vector3(-15, -20, 0);
        }
        else
        {
            UIManager.ins.GetCompByName<ReturnPanel>(UIPanel.ReturnPanel.ToString()).gameObject.SetActive(true);
            UIManager.ins.GetCompByName<CoatingPanel>(UIPanel.CoatingPanel.ToString()).m_CoatingPanel.SetActive(true);
            HideAllBtnBg.sprite = HideAllBtnBgHide;
            HideAllBtnBg.color = new Color(1, 1, 1, 1);
            HideAllBtnBg.rectTransform.anchoredPosition3D = new Vector3(-15, -150, 0);
        }
    }
    void CloseSelectPanel(GameObject Obj)
    {
        // Undoes ClickSlect: the sibling slot goes back to ReturnPanel's index and the overlay and
        // its background close.
        int RetrunID = UIManager.ins.GetCompByName<ReturnPanel>(UIPanel.ReturnPanel.ToString()).transform.GetSiblingIndex();
        transform.SetSiblingIndex(RetrunID);

        SlectPanelBg.gameObject.SetActive(false);
        mid_SlectPanel.gameObject.SetActive(false);
    }

    #endregion

    #region 筛选
    /// <summary>
    /// Adds or removes a left filter ID without duplicates, then re-runs the filter at once.
    /// </summary>
    void ChangeSelectPanelLeft(int ID, bool Ison)
    {
        if (Ison)
        {
            if (!SelectLeft.Contains(ID))
            {
                SelectLeft.Add(ID);
            }

        }
        else
        {
            if (SelectLeft.Contains(ID))
            {
                SelectLeft.Remove(ID);
            }
        }
        FlashCoatingPanel();

    }
    /// <summary>
    /// ID 1 on a side clears that whole side, and any other ID is removed alone. The filter is not
    /// re-run here, so the visible items only change on the next FlashCoatingPanel call.
    /// </summary>
    void ClickSelectClearID(int ID, bool Isleft)
    {
        if (Isleft)
        {
            if (ID == 1)
            {
                SelectLeft.Clear();
            }
            else
            {
                if (SelectLeft.Contains(ID))
                {
                    SelectLeft.Remove(ID);

                }
            }
        }
        else
        {
            if (ID == 1)
            {
                SelectRight.Clear();
            }
            else
            {
                if (SelectRight.Contains(ID))
                {
                    SelectRight.Remove(ID);

                }
            }
        }
    }

    void InstallCoatingLocalcalback(CoatingSlectItem Obj)
    {
    }
    /// <summary>
    /// 左侧筛选条件
    /// </summary>
    List<int> SelectLeft = new List<int>();

    /// <summary>
    /// 右侧筛选条件
    /// </summary>
    List<int> SelectRight = new List<int>();
    /// <summary>
    /// Right-side counterpart of ChangeSelectPanelLeft.
    /// </summary>
    void ChangeSelectPanelRight(int ID, bool Ison)
    {
        if (Ison)
        {
            if (!SelectRight.Contains(ID))
            {
                SelectRight.Add(ID);
            }

        }
        else
        {
            if (SelectRight.Contains(ID))
            {
                SelectRight.Remove(ID);
            }
        }
        FlashCoatingPanel();

    }
    /// <summary>
    /// 设置筛选Text
    /// </summary>
    void SetSelectTex(int LeftCount, int RightCount, Text tex)
    {
        if (SelectLeft.Count > 1 && SelectRight.Count > 1)
        {
            SlectStateTex.text = string.Format("<color=#c1c4cc>{0}{1}</color>", Wars_Values.stringsDic[15002] + "...", "\n" + Wars_Values.stringsDic[15002] + "...");
        }
        else if (SelectLeft.Count > 1 && SelectRight.Count <= 1)
        {
            SlectStateTex.text = string.Format("<color=#c1c4cc>{0}{1}</color>", Wars_Values.stringsDic[15002] + "...", "\n" + Wars_Values.stringsDic[15002]);
        }
    }
    /// <summary>
    /// 展示List
    /// </summary>
    List<CoatingSlectItem> ShowList = new List<CoatingSlectItem>();
    /// <summary>
    /// 刷新筛选
    /// </summary>
    void FlashCoatingPanel()
    {
        // Applies SelectLeft × SelectRight to ShoworHideItemList. Left 1, 2 and 3 split items by
        // server record and BitFlag. Right 1, 2 and 3 split them by UseTime: any value, -1, or not
        // -1. Matches are unioned into ShowList, and the label is set by each combination checked,
        // so the last one wins.
        SlectStateTex.text = string.Empty;
        ShowList.Clear();
        // Only the coating tab is filtered. For any other NowPanelType, ShowList stays empty and
        // the final loop hides every item in ShoworHideItemList.
        CoatingType TheType = NowPanelType;
        switch (TheType)
        {
            case CoatingType.Coating:
                for (int i = 0; i < SelectLeft.Count; i++)
                {
                    switch (SelectLeft[i])
                    {
                        case 1:
                            for (int j = 0; j < SelectRight.Count; j++)
                            {
                                switch (SelectRight[j])
                                {
                                    // Left 1 with right 1 shows every item and returns at once, so
                                    // no later combination and no final loop runs. Any other
                                    // combination that happens to be listed is ignored.
                                    case 1:
                                        SlectStateTex.text = string.Format("<color=#c1c4cc>{0}{1}</color>", Wars_Values.stringsDic[15002], "\n" + Wars_Values.stringsDic[15002]);
                                        for (int k = 0; k < ShoworHideItemList.Count; k++)
                                        {
                                            ShoworHideItemList[k].gameObject.SetActive(true);
                                        }
                                        return;
                                    case 2:
                                        SlectStateTex.text = string.Format("<color=#c1c4cc>{0}{1}</color>", Wars_Values.stringsDic[15002], "\n" + Wars_Values.stringsDic[15000]);
                                        for (int k = 0; k < ShoworHideItemList.Count; k++)
                                        {
                                            // The Contains guard keeps an item from being added
                                            // twice when several combinations match it.
                                            if (ShowList.Contains(ShoworHideItemList[k])) continue;
                                            if (ShoworHideItemList[k].CoatingInfo.AppearanceCfgInfo.UseTime == -1)
                                            {
                                                ShowList.Add(ShoworHideItemList[k]);
                                            }
                                        }
                                        break;
                                    case 3:
                                        SlectStateTex.text = string.Format("<color=#c1c4cc>{0}{1}</color>", Wars_Values.stringsDic[15002], "\n" + Wars_Values.stringsDic[15005]);
                                        for (int k = 0; k < ShoworHideItemList.Count; k++)
                                        {
                                            if (ShowList.Contains(ShoworHideItemList[k])) continue;
                                            if (ShoworHideItemList[k].CoatingInfo.AppearanceCfgInfo.UseTime != -1)
                                            {
                                                ShowList.Add(ShoworHideItemList[k]);
                                            }
                                        }
                                        break;
                                }
                            }
                            break;
                        // Left 2 keeps items with a server record, plus items whose config BitFlag
                        // is 1.
                        case 2:
                            for (int j = 0; j < SelectRight.Count; j++)
                            {
                                switch (SelectRight[j])
                                {
                                    case 1:
                                        SlectStateTex.text = string.Format("<color=#c1c4cc>{0}{1}</color>", Wars_Values.stringsDic[15003], "\n" + Wars_Values.stringsDic[15002]);
                                        for (int k = 0; k < ShoworHideItemList.Count; k++)
                                        {
                                            // Items with a server record are added without the
                                            // duplicate check. The final loop only tests
                                            // membership, so a repeat has no visible effect.
                                            if (ShoworHideItemList[k].CoatingInfo.AppearenceInfoServer == null)
                                            {
                                                if (ShowList.Contains(ShoworHideItemList[k])) continue;
                                                if (ShoworHideItemList[k].CoatingInfo.AppearanceCfgInfo.BitFlag == 1)
                                                {
                                                    ShowList.Add(ShoworHideItemList[k]);
                                                }
                                            }
                                            else
                                            {
                                                ShowList.Add(ShoworHideItemList[k]);
                                            }
                                        }
                                        break;
                                    case 2:
                                        SlectStateTex.text = string.Format("<color=#c1c4cc>{0}{1}</color>", Wars_Values.stringsDic[15003], "\n" + Wars_Values.stringsDic[15000]);
                                        for (int k = 0; k < ShoworHideItemList.Count; k++)
                                        {
                                            if (ShowList.Contains(ShoworHideItemList[k])) continue;
                                            if (ShoworHideItemList[k].CoatingInfo.AppearenceInfoServer != null && ShoworHideItemList[k].CoatingInfo.AppearanceCfgInfo.UseTime == -1)
                                            {
                                                ShowList.Add(ShoworHideItemList[k]);
                                            }
                                            else if (ShoworHideItemList[k].CoatingInfo.AppearanceCfgInfo.BitFlag == 1)
                                            {
                                                ShowList.Add(ShoworHideItemList[k]);
                                            }
                                        }
                                        break;
                                    case 3:
                                        SlectStateTex.text = string.Format("<color=#c1c4cc>{0}{1}</color>", Wars_Values.stringsDic[15003], "\n" + Wars_Values.stringsDic[15005]);
                                        for (int k = 0; k < ShoworHideItemList.Count; k++)
                                        {
                                            if (ShowList.Contains(ShoworHideItemList[k])) continue;
                                            if (ShoworHideItemList[k].CoatingInfo.AppearenceInfoServer != null && ShoworHideItemList[k].CoatingInfo.AppearanceCfgInfo.UseTime != -1)
                                            {
                                                ShowList.Add(ShoworHideItemList[k]);
                                            }
                                        }
                                        break;
                                }
                            }
                            break;
                        // Left 3 is the complement of left 2: no server record and BitFlag not 1.
                        case 3:
                            for (int j = 0; j < SelectRight.Count; j++)
                            {
                                switch (SelectRight[j])
                                {
                                    case 1:
                                        SlectStateTex.text = string.Format("<color=#c1c4cc>{0}{1}</color>", Wars_Values.stringsDic[15004], "\n" + Wars_Values.stringsDic[15002]);
                                        for (int k = 0; k < ShoworHideItemList.Count; k++)
                                        {
                                            if (ShowList.Contains(ShoworHideItemList[k])) continue;
                                            if (ShoworHideItemList[k].CoatingInfo.AppearenceInfoServer == null && ShoworHideItemList[k].CoatingInfo.AppearanceCfgInfo.BitFlag != 1)
                                            {
                                                ShowList.Add(ShoworHideItemList[k]);
                                            }
                                        }
                                        break;
                                    case 2:
                                        SlectStateTex.text = string.Format("<color=#c1c4cc>{0}{1}</color>", Wars_Values.stringsDic[15004], "\n" + Wars_Values.stringsDic[15000]);
                                        for (int k = 0; k < ShoworHideItemList.Count; k++)
                                        {
                                            if (ShowList.Contains(ShoworHideItemList[k])) continue;
                                            if (ShoworHideItemList[k].CoatingInfo.AppearenceInfoServer == null && ShoworHideItemList[k].CoatingInfo.AppearanceCfgInfo.UseTime == -1 && ShoworHideItemList[k].CoatingInfo.AppearanceCfgInfo.BitFlag != 1)
                                            {
                                                ShowList.Add(ShoworHideItemList[k]);
                                            }
                                        }
                                        break;
                                    case 3:
                                        SlectStateTex.text = string.Format("<color=#c1c4cc>{0}{1}</color>", Wars_Values.stringsDic[15004], "\n" + Wars_Values.stringsDic[15005]);
                                        for (int k = 0; k < ShoworHideItemList.Count; k++)
                                        {
                                            if (ShowList.Contains(ShoworHideItemList[k])) continue;
                                            if (ShoworHideItemList[k].CoatingInfo.AppearenceInfoServer == null && ShoworHideItemList[k].CoatingInfo.AppearanceCfgInfo.UseTime != -1 && ShoworHideItemList[k].CoatingInfo.AppearanceCfgInfo.BitFlag != 1)
                                            {
                                                ShowList.Add(ShoworHideItemList[k]);
                                            }
                                        }
                                        break;
                                }
                            }
                            break;
                    }
                }
                break;
        }
        // Toggles only the items whose state must change. Example: with left {2} and right {2, 3},
        // the items shown are every item with a server record plus every BitFlag 1 item. An empty
        // SelectLeft hides them all.
        for (int i = 0; i < ShoworHideItemList.Count; i++)
        {
            if (ShowList.Contains(ShoworHideItemList[i]))
            {
                if (!ShoworHideItemList[i].gameObject.activeSelf)
                {
                    ShoworHideItemList[i].gameObject.SetActive(true);
                }
            }
            else
            {
                if (ShoworHideItemList[i].gameObject.activeSelf)
                {
                    ShoworHideItemList[i].gameObject.SetActive(false);
                }
            }
        }
    }

    #endregion


    /// <summary>
    /// Waits until the content's width has grown to fit the whole grid, then asks MainMenuPanel to
    /// centre the view on CurrentSlectItem. Centring earlier would use a layout that has not been
    /// rebuilt yet.
    /// </summary>
    IEnumerator WaitScrollRect()
    {
        GridLayoutGroup m_hor = m_ScrollView.content.GetComponent<GridLayoutGroup>();
        float sizex = m_hor.cellSize.x;
        int count = ShoworHideItemList.Count;
        // Expected width is cells plus gaps plus left padding. With cell width 200, spacing 10, 6
        // items and padding 20: 200 × 6 + 10 × 5 + 20 = 1270. Hidden items are counted too, and
        // with 0 items the value is negative, so the wait ends at once.
        float GridLength = sizex * count + m_hor.spacing.x * (count - 1) + m_hor.padding.left;
        // Checked every frame. If the content never reaches this width, the coroutine keeps
        // waiting until it is stopped or this object is disabled.
        while (m_ScrollView.content.sizeDelta.x < GridLength)
        {
            yield return null;
        }
        UIManager.ins.GetCompByName<MainMenuPanel>(UIPanel.MainMenuPanel.ToString()).CenterOnItem(m_ScrollView, m_ScrollView.viewport, CurrentSlectItem);
    }
}
