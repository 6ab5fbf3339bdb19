/************************************************************
 * 
 * 描述：主菜单界面
 *************************************************************/
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using NorneDor;


/// <summary>
/// Runs the main menu screen: player info and currency, a scrolling row of dock buttons, the 3D
/// model of the selected ship with its coating, the first officer's avatar, and buttons that open
/// other panels. Awake hooks up button and server listeners and fills labels from
/// Wars_Values.stringsDic. Start registers the panel, starts the VIP timer, checks naming and
/// nation progress, builds the ship filter menu and asks the server for ship info. Server replies
/// write into Wars_Values.p_data and then call the _update methods, most of which return early
/// while the GameObject is inactive, so SetVisible(true) runs them again. The selected dock lives
/// in p_data, and the coating and VIP alarm ids must be removed from TimeSystem, which ClearClock
/// and OnDestroy do.
/// </summary>
public class MainMenuPanel : BaseUIClass
{
    // MainMenu 船型等级后面加的-1 是为了让它减于制造界面搜索条件相同
    public const int ShipClassOffset = -1;
    /// <summary>
    /// The Msg constants are keys into Wars_Values.stringsDic. Awake and Start read them with
    /// TryGetValue, so a missing key leaves that label's text as it is. SetBattleBtnText indexes
    /// the dictionary directly instead.
    /// </summary>
    public const int ClassTypeMsg = 677;//船型
    public const int OfficerMsg = 695;
    public const int NationMsg = 700;
    public const int PVEMsg = 2006;
    public const int PVPMsg = 2006;
    public const int NameExistMsg = 1018;
    public const int ServerIllegalNameMsg = 1019;
    public const int CreateNameMsg = 1325;
    public const int NameIsEmptyMsg = 2130;
    public const int NotOpenMsg = 2156;
    public const int IllegalNameMsg = 2158;
    public const int ModifyNameFailMsg = 2159;
    public const int WebWrongMsg = 2160;
    /// <summary>
    /// Shown in a filter label when IsChooseAll is set for that filter group, see _setFilterText.
    /// </summary>
    public const int TheAllMsg = 15002;
    public const int GoldCoinMsg = 2195;
    public const int SilverCoinMsg = 2196;
    public const int EventMsg = 2197;
    public const int MailMsg = 2198;
    public const int MissionMsg = 2199;
    public const int RankMsg = 2200;
    public const int HelpMsg = 2201;
    public const int FleetMsg = 2202;
    public const int FriendMsg = 2203;
    public const int TeamMsg = 2204;
    public const int WeaponMsg = 2205;
    public const int ArmorMsg = 2206;
    public const int ScienceTreeMsg = 2207;
    public const int ReformMsg = 2208;
    public const int PartMsg = 2209;
    public const int InventoryMsg = 2210;
    public const int BattleEventMsg = 2233;
    public const int AirplaneMsg = 2263;
    public const int AboardShipMsg = 2264;
    public const int NoAirplaneMsg = 2265;
    /// <summary>
    /// Passed to L2DObject.CreateModel in _updateOfficerAvatar, and switched on only when a Live2D
    /// model has loaded.
    /// </summary>
    public Camera Live2DCamera;
    /// <summary>
    /// player's name text
    /// </summary>
	public Text PlayerNameText;
    /// <summary>
    /// player's ID text
    /// </summary>
	public Text PlayerIDText;
    /// <summary>
    /// player's level text
    /// </summary>
	public Text PlayerLevelText;

    // After text
    public Text GoldCoinLabel;
    public Text SilverCoinLabel;
    /// <summary>
    /// GoldCoinText and SilverCoinText are rewritten by _updateInfoUI from p_moneyG and p_moneyN.
    /// The two Label fields above them are set once in Awake.
    /// </summary>
    public Text GoldCoinText;
    public Text SilverCoinText;
    /// <summary>
    /// Label on the battle button. SetBattleBtnText picks its text from the team state, and
    /// _updateShipSettingAndFight greys or restores its color together with the button's
    /// interactable flag.
    /// </summary>
    public Text PVEText;
    /// <summary>
    /// Labels for the ship tool buttons, set once in Awake from stringsDic.
    /// </summary>
    public Text WeaponText, ArmorText, AirplaneText, ReformText, PartText, AboardShipText, ScienceTreeText;
    /// <summary>
    /// Written by _setFilterText with one of three things: the all string, a single nation name, or
    /// the first chosen nation followed by "..." when more than one is chosen.
    /// </summary>
    public Text FilterCountryText;
    public Text FilterShipClassText;
	/// <summary>
	/// player's select ship button pointer
	/// </summary>
	public GameObject SelectUI;
    /// <summary>
    /// Its Button.interactable flag gates OnEnterMission. Start turns it off, and
    /// _updateShipSettingAndFight turns it on only when a built ship is selected and progress is at
    /// least 2.
    /// </summary>
    public GameObject BattleButtonObj;
    /// <summary>
    /// _updateShipSettingAndFight resets this view to the selected ship's info.
    /// EnableWaitingBattleMode hides its OnEnterCoating objects.
    /// </summary>
    public ShipViewCamera ShipViewCamera;
    public FuelSystem FuelSystemComp;

    // btn here
    public GameObject SettingBtn;
    public GameObject EnergyBtn;
    public GameObject GoldBtn;
    public GameObject SilverBtn;
    public GameObject ShopBtn;
    /// <summary>
    /// VIP badge. It is shown while VIP time remains, and the alarm whose id is held in _vipClockID
    /// hides it when that time runs out.
    /// </summary>
    public GameObject PlayerVIP;
    public GameObject OfficerAvatar;
    public GameObject Live2DParent;
    public RawImage OfficerIcon;
    /// <summary>
    /// Template for every dock button. Clones are parented next to it and copy its local scale.
    /// Awake finds the ScrollRect above it, so it has to sit inside one.
    /// </summary>
    public ShipButton ShipButtonPrototype;
    /// <summary>
    /// Indexed by dock id, and entries stay null until cloned from the prototype. The loops index
    /// it from 0 up to p_dockOwned, so it must hold at least that many slots. Slot p_dockOwned,
    /// when it exists, becomes the buy-dock button.
    /// </summary>
    public List<ShipButton> ShipButtons;
    public GameObject ChatBtn;
    public GameObject WeaponBtn;
    public GameObject ArmorBtn;
    public GameObject AirplaneBtn;
    public GameObject ReformBtn;
    public GameObject PartBtn;
    public GameObject AboardShipBtn;
    public GameObject ShipDetailBtn;
    public GameObject SciencetreeBtn;
    /// <summary>
    /// Clicking this toggles RightBarTop on and off.
    /// </summary>
    public GameObject RightBarTopBtn;
    public GameObject RightBarTop;

    public GameObject OpenActivity_Bn;
    public GameObject OpenTask_Bn;
    public GameObject OpenOfficer;
    public GameObject InventoryBtn;
    public GameObject OpenMail_Bn;
    public GameObject OpenBattleEvent_Bn;
    public GameObject OpenTeam_Bn;
    /// <summary>
    /// Highlight on the battle event button. It is cleared when the event is read and when the
    /// button is hidden.
    /// </summary>
    public GameObject BattleEventEffect;

    public Text ActivityLabel;
    public Text TaskLabel;
    public Text OfficerText;
    public Text InventoryText;
    public Text MailLabel;
    public Text BattleEventLabel;
    public Text RankingLabel, FleetLabel, TeamLabel;

    /// <summary>
    /// The event and task dots are switched by SetEventPrompt and SetTaskPrompt, which skip them if
    /// they are not assigned. MailNotify follows UnreadMailCount.
    /// </summary>
    public GameObject EventNotify;
    public GameObject MailNotify;
    public GameObject TaskNotify;

    /// <summary>
    /// Signature for ship-selection listeners. They receive the dock id that SelectShip has just
    /// stored as selected.
    /// </summary>
    public delegate void OnShipSelectDel(int dockID);

    public int PlayerExpMax;
    public int ServerNum;
    public int Progress;

    /// <summary>
    /// show server time
    /// </summary>
    public Text ServerTimeText;

    /// <summary>
    /// ScrollRect that holds the dock buttons. viewPointTransform is its own RectTransform and
    /// serves as the viewport when centring a button.
    /// </summary>
    ScrollRect m_ScrollRect;
    RectTransform viewPointTransform;

    /// <summary>
    /// The Live2D officer model currently shown. _updateOfficerAvatar destroys it before creating a
    /// new one.
    /// </summary>
    private L2DObject _live2DObj;
    [SerializeField]
    private GameObject _bottomBar;
    [SerializeField]
    private GameObject _rightBar;
    /// <summary>
    /// Owns the 3D ship and gun models shown behind the menu. Every model call in this class goes
    /// through it.
    /// </summary>
    private ManageMenuShipModels _shipModelMgr = new ManageMenuShipModels();
    /// <summary>
    /// Multicast list of selection listeners, invoked by SelectShip only when the chosen dock holds
    /// a built ship.
    /// </summary>
    private OnShipSelectDel _onShipSelectHandler;
    /// <summary>
    /// Id of the VIP expiry alarm, or -1 when no alarm is running.
    /// </summary>
    private int _vipClockID = -1;
    /// <summary>
    /// The value returned by the most recent DisplayDockShip call in ShowTheShipModel.
    /// </summary>
    public Wars_ShipLocalValue NowShipLocalValue { get { return _nowShipLocalValue; } }
    private Wars_ShipLocalValue _nowShipLocalValue;

    public GameObject UserInfoClickObj;

    /// <summary>
    /// Id of the coating expiry alarm, or -1 when none is running. Only ClearClock removes it and
    /// resets it.
    /// </summary>
    private int m_Clockid = -1;

    /// <summary>
    /// Camera target saved by ShowFromLookWeapon for the tween back to the menu view.
    /// </summary>
    private Transform m_CamTrans;
    private Vector3 m_CamInitPos = Vector3.zero;
    private Vector3 m_CamInitAngles = Vector3.zero;
    private float m_MinFloat = 0;

    /// <summary>
    /// Registers this panel with MenuManager under MainMenu. Start calls it first, and OnDestroy
    /// undoes it through UnRegistComp.
    /// </summary>
    public void RegistComp()
    {
        MenuManager.ComponentRegister(MenuManager.SystemType.MainMenu, this);
    }

    public void UnRegistComp()
    {
        MenuManager.ComponentUnRegister(MenuManager.SystemType.MainMenu, this);
    }

    /// <summary>
    /// When hiding, stops the coating alarm and closes the filter panel. When showing with battle
    /// results queued, it opens the result panel instead and leaves this GameObject and the SMS
    /// panel untouched. Otherwise it sets the GameObject active before refreshing, because each
    /// _update method returns early while the object is inactive.
    /// </summary>
    public override void SetVisible(bool isVisible)
    {
        if (!isVisible)
        {
            ClearClock();
            UIManager.ins.SetUIVisible<FilterMenu>("ShipFilterPanel", isVisible);
        }

        if (isVisible && ReceiveDataHandler.battleResultQueue.Count > 0)
        {
            UIManager.ins.SetUIVisible<BattleResultPanel>("BattleResultPanel", true);
        }
        else
        {
            gameObject.SetActive(isVisible);
            if (isVisible)
            {
                SetBattleBtnText();
                _updateInfoUI();
                _updateDocksUI();
                _updateOfficerAvatar();
                _updateShipSettingAndFight();
                _updateMailNotify();
            }
            // The SMS panel follows this panel's visibility, but only on the path that does not
            // redirect to battle results.
            UIManager.ins.SetUIVisible<SMSPanel>("SMSPanelForMenu", isVisible);
        }
    }

    /// <summary>
    /// Updates the clock label once a second, starting at once, for as long as the component is
    /// enabled. OnDisable cancels it by method name.
    /// </summary>
    private void OnEnable()
    {
        InvokeRepeating("ShowServerTime", 0, 1f);
    }

    /// <summary>
    /// Converts server time, in Unix seconds, to a DateTime and shows it as year/month/day with a
    /// 24-hour time.
    /// </summary>
    private void ShowServerTime()
    {
        double curServerTime = TimeSystem.Instance.GetServerTime();
        DateTime dateTime = GamePlayUtility.UnixTimeStampToSpecificDateTime(curServerTime);
        ServerTimeText.text = dateTime.ToString("yyyy/MM/dd HH:mm:ss");
    }

    private void OnDisable()
    {
        CancelInvoke("ShowServerTime");
    }

    /// <summary>
    /// regist a delegate to dock selecting 
    /// </summary>
    public void RegistSelectShipCallback(OnShipSelectDel func)
    {
        // Uses +=, so several listeners can be registered. Adding the same method twice makes it
        // run twice per selection.
        _onShipSelectHandler += func;
    }

    public void RemoveSelectShipCallback(OnShipSelectDel func)
    {
        _onShipSelectHandler -= func;
    }

    public void SelectShip(ShipButton button)
    {
        int tempNowDock = button.GetDockID();
        SelectShip(tempNowDock);
    }

    /// <summary>
    /// Accepts dock ids from 0 to p_dockOwned inclusive, where p_dockOwned itself is the buy slot.
    /// For example, with 3 docks owned, 0 to 2 are docks, 3 opens the store on the Dock group and
    /// hides the menu, and 4 or -1 is logged and ignored. An empty dock opens the tech tree, and a
    /// built ship notifies the listeners. The selection is stored before branching, and the
    /// refreshes afterwards run in every accepted case.
    /// </summary>
    public void SelectShip(int nowDock)
    {
        if (nowDock > Wars_Values.p_data.p_dockOwned || nowDock < 0)
        {
            Debug.LogError("try select the unavailable dock!!");
            return;
        }
        Wars_Values.p_data.SetDockSelected(nowDock);
        if (nowDock == Wars_Values.p_data.p_dockOwned)
        {
            // player click the BUY DOCK button
            UIManager.ins.GetCompByName<GameStorePanel>("GameStorePanel").Init(StoreGroup.Dock);
            UIManager.ins.SetUIVisible<MainMenuPanel>("MainMenuPanel", false);
        }
        else if (Wars_Values.p_data.p_ships[nowDock] == null || Wars_Values.p_data.p_ships[nowDock].shipClass < 0)
        {
            ShowScienceTree();
        }
        else if (Wars_Values.p_data.p_ships[nowDock] != null && Wars_Values.p_data.p_ships[nowDock].shipClass >= 0)
        {
            if (_onShipSelectHandler != null)
            {
                // This is the same id as nowDock, because SetDockSelected has already stored it.
                _onShipSelectHandler(Wars_Values.p_data.GetDockSelected());
            }
        }
        // Each of these returns at once if the panel's GameObject is inactive.
        _updateInfoUI();
        _updateDocksUI();
        _updateOfficerAvatar();
    }

    //btn
    public void OnMoreClick()
    {
        GameAnalysticsHandler._ins.SetEventMainUIClick(GameAnalysticsHandler.MainUIClickEnum.Setting);
        UIManager.ins.SetUIVisible<SettingPanel>("SettingPanel", true);
    }

    /// <summary>
    /// Shows the ship in the selected dock through _shipModelMgr and keeps the returned local
    /// value. Nothing happens while no dock is selected, meaning the selection is negative.
    /// ShowOnMainPanelFlashCoating passes -1 when the ship carries no camouflage.
    /// </summary>
    public void ShowTheShipModel(int ShipCoatingID = 0, int ShipFlagID = 0)
    {
        int tempDockID = Wars_Values.p_data.GetDockSelected();
        if (tempDockID >= 0)
        {
            _nowShipLocalValue = this._shipModelMgr.DisplayDockShip(tempDockID, Vector3.zero, ShipCoatingID, ShipFlagID);
        }
    }
    /// <summary>
    /// 用于再主界面显示航母的涂装，如果有限时的就加时间限制（加时间限制函数SendOverTime）
    /// </summary>
    /// <param name="ShipCoatingID">涂装ID，默认显示当前船只正在使用涂装</param>
    public void ShowOnMainPanelFlashCoating(int ShipCoatingID = 0, int ShipFlagID = 0)
    {
        if (CoatingPanel.AllCoatingDateList != null)
        {
            if (CoatingPanel.AllCoatingDateList.Count > 0)
            {
                // Removes any earlier coating alarm first, so this panel tracks at most one.
                ClearClock();
                int TempShipID = Wars_Values.p_data.GetDockSelected();
                // Returns when no dock is selected, before p_ships is read at that index.
                if (Wars_Values.p_data.p_ships.Length < TempShipID || TempShipID < 0)
                {
                    return;
                }
                int TempShipClass = Wars_Values.p_data.p_ships[TempShipID].shipClass;
                // AllCoatingDateList is keyed by ship class, then by coating id. If the selected
                // ship's class is missing, neither the model nor the alarm is changed.
                if (CoatingPanel.AllCoatingDateList.ContainsKey(TempShipClass))
                {
                    if (ShipCoatingID == 0) //显示的时当前的船只携带的涂装
                    {
                        // A camouflage of -1 means the ship uses its base look, which is shown
                        // with coating -1 below.
                        if (Wars_Values.p_data.p_ships[TempShipID].camouflage != -1)
                        {
                            //上次向服务器请求所有的船只涂装的时候里面有此船只携带的引用涂装的数据
                            if (CoatingPanel.AllCoatingDateList[TempShipClass].ContainsKey(Wars_Values.p_data.p_ships[TempShipID].camouflage))
                            {
                                //限时的涂装ID 数据来源：CoatingPanel.AllCoatingDateList[TempShipID][Wars_Values.p_data.p_ships[TempShipID].camouflage]
                                MsgClass.PlayerAppearanceInfo TempInfo = CoatingPanel.AllCoatingDateList[TempShipClass][Wars_Values.p_data.p_ships[TempShipID].camouflage].AppearenceInfoServer;
                                if (TempInfo != null)
                                {
                                    //为永久涂装
                                    if (TempInfo.expireTime < 0)
                                    {
                                        ShowTheShipModel(0, 0);
                                    }
                                    //限时涂装
                                    else if (TempInfo.expireTime >= 0)
                                    {
                                        // Rounds the expiry to the nearest whole second. For
                                        // example, 1000.6 becomes 1001 and 1000.4 becomes 1000.
                                        // LifeTime is the seconds left against server time. At 0
                                        // or more an alarm is scheduled, and when negative
                                        // SendOverTime asks the server to check the coating.
                                        int LifeEnd = (int)(TempInfo.expireTime+0.5f);
                                        int LifeTime = (int)(LifeEnd - TimeSystem.Instance.GetServerTime());
                                        if (LifeTime >= 0)
                                        {
                                            // The per-second alarm calls CacuLateLiftTime on each
                                            // tick and RemoveClock at time-up, with SendOverTime
                                            // as its removal callback. Its id goes to m_Clockid so
                                            // ClearClock can cancel it.
                                            TimeSystem.AlarmClock TempClock = new TimeSystem.AlarmClock();
                                            TempClock.TickType = TimeSystem.AlarmClock.AlarmTickType.BySec;
                                            TempClock.AlarmTime = LifeEnd;
                                            TempClock.TickCallback = this.CacuLateLiftTime;
                                            TempClock.TimeUpCallback = this.RemoveClock;
                                            TempClock.RemoveAlarmCallback = this.SendOverTime;
                                            m_Clockid = TimeSystem.Instance.AddAlarmClock(ref TempClock);
                                        }
                                        else
                                        {
                                            SendOverTime(0);
                                        }
                                    }
                                }
                                else
                                {
                                    // There is no server appearance info for this coating, so the
                                    // ship's own camouflage and flag are shown.
                                    ShowTheShipModel(Wars_Values.p_data.p_ships[TempShipID].camouflage, Wars_Values.p_data.p_ships[TempShipID].flagID);
                                }
                            }
                            else//这种情况出现在：船只经过战斗引用了新的涂装
                            {
                                // The ship's camouflage is not in the cached list, so it is shown
                                // straight from the ship's data.
                                ShowTheShipModel(Wars_Values.p_data.p_ships[TempShipID].camouflage, Wars_Values.p_data.p_ships[TempShipID].flagID);
                            }
                        }
                        else//是原版
                        {
                            ShowTheShipModel(-1, 0);
                        }
                    }
                    else//显示的是指定展示的涂装
                    {
                        // An id that is not listed for this class leaves the display unchanged.
                        if (CoatingPanel.AllCoatingDateList[TempShipClass].ContainsKey(ShipCoatingID))
                        {
                            MsgClass.PlayerAppearanceInfo TempInfo = CoatingPanel.AllCoatingDateList[TempShipClass][ShipCoatingID].AppearenceInfoServer;
                            if (TempInfo != null)
                            {
                                if (TempInfo.expireTime >= 0)
                                {
                                    // Same rounding as above. In this branch an expired coating
                                    // falls back to the base look, -1, and a live one is displayed
                                    // right after its alarm is added.
                                    int LifeEnd = (int)(TempInfo.expireTime + 0.5f);
                                    int LifeTime = (int)(LifeEnd - TimeSystem.Instance.GetServerTime());
                                    if (LifeTime >= 0)
                                    {
                                        TimeSystem.AlarmClock TempClock = new TimeSystem.AlarmClock();
                                        TempClock.TickType = TimeSystem.AlarmClock.AlarmTickType.BySec;
                                        TempClock.AlarmTime = LifeEnd;
                                        TempClock.TickCallback = this.CacuLateLiftTime;
                                        TempClock.TimeUpCallback = this.RemoveClock;
                                        TempClock.RemoveAlarmCallback = this.SendOverTime;
                                        m_Clockid = TimeSystem.Instance.AddAlarmClock(ref TempClock);
                                        ShowTheShipModel(ShipCoatingID, 0);
                                    }
                                    else
                                    {
                                        ShowTheShipModel(-1, 0);
                                    }
                                }
                                else
                                {
                                    ShowTheShipModel(ShipCoatingID, 0);
                                }
                            }
                            else
                            {
                                ShowTheShipModel(ShipCoatingID, 0);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tick handler for the coating alarm. It stops the alarm once more than a day or more than 6
    /// whole hours remain, so only the last stretch keeps ticking. For example, timeleft 90000
    /// gives 1 day and clears. 25000 gives 0 days and 6 hours and keeps running. 25200 gives 7
    /// hours and clears.
    /// </summary>
    void CacuLateLiftTime(double timeleft, object extraArg)
    {
        //大于1 天就不计时了
        int ContainDays = (int)timeleft/86400;
        if (ContainDays > 0)
        {
            ClearClock();
        }
        else
        {
            //小于1 天大于 6  小时
            int ContainHour = (int)timeleft/3600;
            if (ContainHour > 6)
            {
                ClearClock();
            }
        }
    }

    private void RemoveClock(double id, object extraArg)
    {

    }

    /// <summary>
    /// Builds an expiry check for the selected ship's current camouflage, raises
    /// OverCoatingMainPanel with true for local listeners, and then sends the check to the server.
    /// </summary>
    private void SendOverTime(int timeleft)
    {
        try
        {
            MsgClass.Req_CheckAppearanceExpire TempCheck = new MsgClass.Req_CheckAppearanceExpire();
            TempCheck.appearanceID = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].camouflage;
            MesgerEvent.SendMessageEvt<bool>(MesgerEvent.EventEnum.OverCoatingMainPanel, true);
            NetManager.Send(TempCheck, CToSEventCode.WarsAppearanceExpireCheck);
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    /// <summary>
    /// Does nothing when m_Clockid is -1. The id is reset even when TimeSystem.Instance is gone, so
    /// later calls do not try again.
    /// </summary>
    public void ClearClock()
    {
        if (m_Clockid != -1)
        {
            if (TimeSystem.Instance != null)
            {
                TimeSystem.Instance.RemoveAlarmClock(m_Clockid);
            }
            m_Clockid = -1;
        }
    }

    /// <summary>
    /// 根据船只的配置ID 显示对于涂装的船只
    /// </summary>
    /// <param name="shipClass"></param>
    /// <param name="ShipCoatingID"></param>
    public void ShowTheShipModelByID(int shipClass, int ShipCoatingID)
    {
        this._shipModelMgr.DisplayShipClass(shipClass, ShipCoatingID);
    }

    public void DestroyTechtreeShipClass()
    {
        this._shipModelMgr.DestroyShipClass();
    }


    /// <summary>
    /// Puts one gun model onto the dock's ship. _receivePlayerShipDetail calls it once for each gun
    /// entry.
    /// </summary>
    public void ShowWeaponModel(int dockID, int gunID, int setID)
    {
        this._shipModelMgr.LoadGunModelOnShip(dockID, gunID, setID);
    }

    public bool CheckShipModelDisplaying()
    {
        return this._shipModelMgr.AnyShipDisplaying();
    }

    public void SetEventPrompt(bool isVisable)
    {
        if (EventNotify != null)
        {
            EventNotify.SetActive(isVisable);
        }
    }

    public void SetTaskPrompt(bool isVisable)
    {
        if (TaskNotify != null)
        {
            TaskNotify.SetActive(isVisable);
        }
    }

    /// <summary>
    /// Hiding also closes the battle event panel and clears its highlight. Showing only reveals the
    /// button and leaves the highlight as it was.
    /// </summary>
    public void SetBattleEventButton(bool isVisable)
    {
        OpenBattleEvent_Bn.SetActive(isVisable);
        if (!isVisable)
        {
            UIManager.ins.SetUIVisible<WarsBattleEventPanel>("WarsBattleEventPanel", false);
        }
        if (!isVisable)//1.9.0需求更改需求为不在做置灰显示
        {
            SetBattleEventEffect(false);
        }
    }

    public void SetBattleEventEffect(bool isVisable)
    {
        BattleEventEffect.SetActive(isVisable);
    }

    /// <summary>
    /// Runs before Start. It finds the dock ScrollRect above the prototype, hooks button and
    /// network listeners, and copies localized strings into the labels. DynamicGI.UpdateEnvironment
    /// then refreshes the scene's ambient lighting.
    /// </summary>
    void Awake()
    {
        m_ScrollRect = ShipButtonPrototype.transform.GetComponentInParent<ScrollRect>();
        viewPointTransform = m_ScrollRect.GetComponent<RectTransform>();
        AddDelegate();
        AddNetworkEvent();
        
        string text;
        // PVE
        if (Wars_Values.stringsDic.TryGetValue(PVEMsg, out text))
        {
            PVEText.text = text;
        }
        if (Wars_Values.stringsDic.TryGetValue(GoldCoinMsg, out text))
        {
            GoldCoinLabel.text = text;
        }
        if (Wars_Values.stringsDic.TryGetValue(SilverCoinMsg, out text))
        {
            SilverCoinLabel.text = text;
        }
        if (Wars_Values.stringsDic.TryGetValue(WeaponMsg, out text))
        {
            WeaponText.text = text;
        }
        if (Wars_Values.stringsDic.TryGetValue(ArmorMsg, out text))
        {
            ArmorText.text = text;
        }
        if (Wars_Values.stringsDic.TryGetValue(AirplaneMsg, out text))
        {
            AirplaneText.text = text;
        }
        if (Wars_Values.stringsDic.TryGetValue(ReformMsg, out text))
        {
            ReformText.text = text;
        }
        if (Wars_Values.stringsDic.TryGetValue(PartMsg, out text))
        {
            PartText.text = text;
        }
        if (Wars_Values.stringsDic.TryGetValue(AboardShipMsg, out text))
        {
            AboardShipText.text = text;
        }
        if (Wars_Values.stringsDic.TryGetValue(ScienceTreeMsg, out text))
        {
            ScienceTreeText.text = text;
        }
        if (Wars_Values.stringsDic.TryGetValue(EventMsg, out text))
        {
            ActivityLabel.text = text;
        }
        if (Wars_Values.stringsDic.TryGetValue(MissionMsg, out text))
        {
            TaskLabel.text = text;
        }
        if (Wars_Values.stringsDic.TryGetValue(OfficerMsg, out text))
        {
            OfficerText.text = text;
        }
        if (Wars_Values.stringsDic.TryGetValue(InventoryMsg, out text))
        {
            InventoryText.text = text;
        }
        if (Wars_Values.stringsDic.TryGetValue(MailMsg, out text))
        {
            MailLabel.text = text;
        }
        if (Wars_Values.stringsDic.TryGetValue(BattleEventMsg, out text))
        {
            BattleEventLabel.text = text;
        }
        if(Wars_Values.stringsDic.TryGetValue(RankMsg,out text))
        {
            RankingLabel.text = text;
        }
        if (Wars_Values.stringsDic.TryGetValue(FleetMsg, out text))
        {
            FleetLabel.text = text;
        }
        if (Wars_Values.stringsDic.TryGetValue(TeamMsg, out text))
        {
            TeamLabel.text = text;
        }
        DynamicGI.UpdateEnvironment();
    }

    /// <summary>
    /// Each onClick is assigned with =, so a handler replaces any earlier one on that object rather
    /// than stacking. It also asks NetManager to call _requestBasicInfoFromServer when the signal
    /// recovers.
    /// </summary>
    private void AddDelegate()
    {
        UGUIListener.Get(this.SettingBtn).onClick = this._onOpenSetting;
        UGUIListener.Get(this.EnergyBtn).onClick = this._onClickEnergy;
        UGUIListener.Get(this.GoldBtn).onClick = this._onClickGold;
        UGUIListener.Get(this.SilverBtn).onClick = this._onClickSilver;
        UGUIListener.Get(this.ShopBtn).onClick = this._onOpenStore;

        UGUIListener.Get(this.BattleButtonObj).onClick = this.OnEnterMission;
        UGUIListener.Get(this.ChatBtn).onClick = this._onOpenChatClick;
        UGUIListener.Get(this.WeaponBtn).onClick = this._onOpenWeapon;
        UGUIListener.Get(this.ArmorBtn).onClick = this._onOpenArmor;
        UGUIListener.Get(this.AirplaneBtn).onClick = this._onOpenAirplane;
        UGUIListener.Get(this.ReformBtn).onClick = this._onOpenReform;
        UGUIListener.Get(this.PartBtn).onClick = this._onOpenPart;
        UGUIListener.Get(this.AboardShipBtn).onClick = this._onOpenAboardShip;
        UGUIListener.Get(this.ShipDetailBtn).onClick = this._onOpenShipDetail;
        UGUIListener.Get(this.SciencetreeBtn).onClick = this._onOpenSciencetree;
        UGUIListener.Get(this.UserInfoClickObj).onClick = this.OnUserInfoClickEvent;
        UGUIListener.Get(this.RightBarTopBtn).onClick = this._onOpenRightBarTop;
        UGUIListener.Get(this.OpenActivity_Bn).onClick = this.OpenAct;
        UGUIListener.Get(this.OpenTask_Bn).onClick = this.OpenTask;
        UGUIListener.Get(this.OpenOfficer).onClick = this._onOpenOfficerClick;
        UGUIListener.Get(this.InventoryBtn).onClick = this._onOpenInventory;
        UGUIListener.Get(this.OpenMail_Bn).onClick = this.OpenMail;
        UGUIListener.Get(this.OpenBattleEvent_Bn).onClick = this._onOpenBattleEvent;
        UGUIListener.Get(this.OpenTeam_Bn).onClick = this.OnOpenTeam;
        NetManager.AddSignalRecoverCallback(_requestBasicInfoFromServer);
    }

    /// <summary>
    /// Mirrors AddDelegate and is called from OnDestroy, so the listener objects stop pointing at
    /// this panel.
    /// </summary>
    private void RemoveDelegate()
    {
        UGUIListener.Get(this.SettingBtn).onClick = null;
        UGUIListener.Get(this.EnergyBtn).onClick = null;
        UGUIListener.Get(this.GoldBtn).onClick = null;
        UGUIListener.Get(this.SilverBtn).onClick = null;
        UGUIListener.Get(this.ShopBtn).onClick = null;

        UGUIListener.Get(this.BattleButtonObj).onClick = null;
        UGUIListener.Get(this.ChatBtn).onClick = null;
        UGUIListener.Get(this.WeaponBtn).onClick = null;
        UGUIListener.Get(this.ArmorBtn).onClick = null;
        UGUIListener.Get(this.AirplaneBtn).onClick = null;
        UGUIListener.Get(this.ReformBtn).onClick = null;
        UGUIListener.Get(this.PartBtn).onClick = null;
        UGUIListener.Get(this.AboardShipBtn).onClick = null;
        UGUIListener.Get(this.ShipDetailBtn).onClick = null;
        UGUIListener.Get(this.SciencetreeBtn).onClick = null;
        UGUIListener.Get(this.UserInfoClickObj).onClick = null;
        UGUIListener.Get(this.RightBarTopBtn).onClick = null;
        UGUIListener.Get(this.OpenActivity_Bn).onClick = null;
        UGUIListener.Get(this.OpenTask_Bn).onClick = null;
        UGUIListener.Get(this.OpenOfficer).onClick = null;
        UGUIListener.Get(this.InventoryBtn).onClick = null;
        UGUIListener.Get(this.OpenMail_Bn).onClick = null;
        UGUIListener.Get(this.OpenBattleEvent_Bn).onClick = null;
        UGUIListener.Get(this.OpenTeam_Bn).onClick = null;

        NetManager.RemoveSignalRecoverCallback(_requestBasicInfoFromServer);
    }

    /// <summary>
    /// Logs the click and opens the player info panel.
    /// </summary>
    void OnUserInfoClickEvent(GameObject ob)
    {
        GameAnalysticsHandler._ins.SetEventMainUIClick(GameAnalysticsHandler.MainUIClickEnum.PlayerInfo);
        UIManager.ins.GetCompByName<UserInfoPanel>("UserInfoPanel").SetVisible(true);
    }

    void _onOpenRightBarTop(GameObject ob)
    {
        // is showing right bar top
        RightBarTop.SetActive(!RightBarTop.activeSelf);
    }

    void OpenAct(GameObject ob)
    {
        UIManager.ins.SetUIVisible<ActivityPanel>("ActivityPanel", true);
        GameAnalysticsHandler._ins.SetEventMainUIClick(GameAnalysticsHandler.MainUIClickEnum.Activity);
    }

    /// <summary>
    /// Does nothing until the player's level reaches the Mission limit checked by LvLimitPanel.
    /// </summary>
    void OpenTask(GameObject ob)
    {
        if (!LvLimitPanel.IsLevelEnough(NorneDor.WarsLvLimitType.Mission)) return;
        UIManager.ins.SetUIVisible<TasksPanel>("TasksPanel", true);
        GameAnalysticsHandler._ins.SetEventMainUIClick(GameAnalysticsHandler.MainUIClickEnum.Task);
    }

    /// <summary>
    /// Hides this panel first, and sets the open type to Normal before showing the officer
    /// inventory.
    /// </summary>
    private void _onOpenOfficerClick(GameObject obj)
    {
        SetVisible(false);
        OfficerInventoryPanel compByName = UIManager.ins.GetCompByName<OfficerInventoryPanel>("OfficerInventoryPanel");
        compByName.SetType(OfficerInventoryPanel.OpenFromType.Normal);
        UIManager.ins.SetUIVisible(compByName, true);
    }

    /// <summary>
    /// Toggles the inventory panel, using its GetVisible state to decide.
    /// </summary>
    void _onOpenInventory(GameObject obj)
    {
        bool isShow = UIManager.ins.GetCompByName<InventoryPanel>("InventoryPanel").GetVisible();
        GameAnalysticsHandler._ins.SetEventMainUIClick(GameAnalysticsHandler.MainUIClickEnum.ShipBag);
        UIManager.ins.SetUIVisible<InventoryPanel>("InventoryPanel", !isShow);
    }

    void OpenMail(GameObject ob)
    {
        UIManager.ins.SetUIVisible<MailBoxPanel>("MailBoxPanel", true);
        GameAnalysticsHandler._ins.SetEventMainUIClick(GameAnalysticsHandler.MainUIClickEnum.Mail);
    }

    void OnOpenRanking(GameObject ob)
    {
    }

    void OnOpenFleet(GameObject ob)
    {
    }

    /// <summary>
    /// Gated by the MakeTeam level limit.
    /// </summary>
    void OnOpenTeam(GameObject ob)
    {
        if (!LvLimitPanel.IsLevelEnough(NorneDor.WarsLvLimitType.MakeTeam)) return;
        UIManager.ins.SetUIVisible<NewTeamPanel>("NewTeamPanel", true);
        GameAnalysticsHandler._ins.SetEventMainUIClick(GameAnalysticsHandler.MainUIClickEnum.Team);
    }

    /// <summary>
    /// The first open after an unread event marks it as read and removes the highlight. Later opens
    /// go straight to the panel.
    /// </summary>
    void _onOpenBattleEvent(GameObject ob)
    {
        if (Wars_Values.p_data.EventStatus == WarsBattleEventPanel.BattleEventStatus.UnRead)
        {
            SetBattleEventEffect(false);
            Wars_Values.p_data.EventStatus = WarsBattleEventPanel.BattleEventStatus.Readed;
        }
        UIManager.ins.SetUIVisible<WarsBattleEventPanel>("WarsBattleEventPanel", true);
        GameAnalysticsHandler._ins.SetEventMainUIClick(GameAnalysticsHandler.MainUIClickEnum.BattleEvent);
    }

    void _onOpenSetting(GameObject ob)
    {
        OnMoreClick();
    }

    /// <summary>
    /// Fast energy purchase, skipped while the PVP wait time is being shown.
    /// </summary>
    void _onClickEnergy(GameObject ob)
    {
        if (!Wars_Values.p_data.IsShowingPvpWaitTime)
        Singleton<CommonFunc>.Instance.FastBuyEnergy();
    }

    void _onClickGold(GameObject ob)
    {
        UIManager.ins.GetCompByName<GameStorePanel>("GameStorePanel").FastBuyGold(this, false);
    }

    void _onClickSilver(GameObject ob)
    {
    }

    void _onOpenStore(GameObject ob)
    {
        ShowGameStore();
    }

    /// <summary>
    /// Acts only when the battle button is interactable. Alone, or in a team of one, it hides the
    /// menu and opens BattleModeSelectPanel. In a team of two or more it first tells the server
    /// which dock this player uses, then checks the member whose memberID is 0. If that member is
    /// someone else and is Ready, it sends a status change (bit 0, option 1) instead of opening
    /// mode select. Otherwise mode select opens. SetBattleBtnText uses the same test to pick the
    /// button label.
    /// </summary>
    void OnEnterMission(GameObject ob)
    {
        GameAnalysticsHandler._ins.SetEventMainUIClick(GameAnalysticsHandler.MainUIClickEnum.Battle);
        if (this.BattleButtonObj.GetComponent<Button>().interactable)
        {
            bool HideTool = true;
            if ((Wars_Values.p_data.teamInfo != null) && (Wars_Values.p_data.teamInfo.members.Count > 1))
            {
                MsgClass.Req_ChangeShip TempChange = new MsgClass.Req_ChangeShip();
                TempChange.dockID = Wars_Values.p_data.GetDockSelected();
                NetManager.Send(TempChange, CToSEventCode.TeamChangeShip);
                int TempStatu = Wars_Values.p_data.teamInfo.members.Find(t => t.memberID == 0).status;
                if (Wars_Values.p_data.teamInfo.members.Find(t => t.memberID == 0).playerID != Wars_Values.p_data.id)
                {
                    HideTool = (NorneDor.WarsTeamMemberState.Ready == (NorneDor.WarsTeamMemberState)TempStatu) ? false : true;
                }
                else
                {
                    HideTool = true;
                }
            }
            if (HideTool)
            {
                SetVisible(false);
                UIManager.ins.GetCompByName<BattleModeSelectPanel>("BattleModeSelectPanel").SetVisible(true);
            }
            else
            {
                NetManager.Send(new MsgClass.Req_TeamMemberChangeStatus() { bit = 0, option = 1 }, CToSEventCode.TeamMemberChangeStatus);
            }
        }
    }

    /// <summary>
    /// Only the VIP goods type does any work here, and then data.num is the VIP end time in server
    /// seconds. The info refresh at the end runs for every type.
    /// </summary>
    void _receivePlayerWarsInfoChg(SessionData sd)
    {
        MsgClass.Ans_PlayerWarsInfoChg data = sd.getData<MsgClass.Ans_PlayerWarsInfoChg>();
        if (data == null) return;
        NorneDor.GoodsType tempType = (NorneDor.GoodsType)data.goodsType;
        switch (tempType)
        {
            case NorneDor.GoodsType.Money:
                break;
            case NorneDor.GoodsType.Coin:
                break;
            case NorneDor.GoodsType.Cube:
                break;
            case NorneDor.GoodsType.Exp:
                break;
            case NorneDor.GoodsType.VIP:
                // Treats anything more than 0.0001 seconds in the future as active VIP time.
                double diff = data.num - TimeSystem.Instance.GetServerTime();
                if (diff > 0.0001f)
                {
                    PlayerVIP.SetActive(true);
                    // Removes the old alarm before adding a new one, so only one VIP alarm is
                    // tracked.
                    if (_vipClockID >= 0)
                    {
                        if (TimeSystem.Instance != null)
                        {
                            TimeSystem.Instance.RemoveAlarmClock(_vipClockID);
                            _vipClockID = -1;
                        }
                    }
                    TimeSystem.AlarmClock clock = new TimeSystem.AlarmClock();
                    // Uses ByEnd ticking, unlike the coating alarm, which uses BySec.
                    // _vipTimeAlarmCallback hides the badge when it fires.
                    clock.TickType = TimeSystem.AlarmClock.AlarmTickType.ByEnd;
                    clock.AlarmTime = data.num;
                    clock.TimeUpCallback = _vipTimeAlarmCallback;
                    clock.RemoveAlarmCallback = _vipTimeRemoveAlarmCallback;
                    _vipClockID = TimeSystem.Instance.AddAlarmClock(ref clock);
                }
                break;
            default:
                break;
        }
        _updateInfoUI();
    }

    /// <summary>
    /// A sale changes the selected dock, so that one button and the battle button state are
    /// refreshed.
    /// </summary>
    void _receiveSellShipSuccess(SessionData sd)
    {
        _updateDocksUI(Wars_Values.p_data.GetDockSelected());
        _updateShipSettingAndFight();
    }

    public void _receiveBattleOver(SessionData sd)
    {
        _updateInfoUI();
    }

    /// <summary>
    /// The three mail handlers all just re-evaluate the unread dot from p_data.
    /// </summary>
    void _receiveMailsCount(SessionData sd)
    {
        _updateMailNotify();
    }

    void _receivePlayerMails(SessionData sd)
    {
        _updateMailNotify();
    }

    void _receiveNotifyNewMail(SessionData sd)
    {
        _updateMailNotify();
    }

    void OnEnterBattleError(SessionData sd)
    {
        Debug.Log("OnEnterBattleError");
        MsgClass.ErrorMes errCode = sd.getData<MsgClass.ErrorMes>();
    }

    /// <summary>
    /// check whether the player has name and owned any ship
    /// iff no name, skip to name-creating panel,
    /// iff no ships, skip to choosing nations.
    /// </summary>
    private void _checkNameAndShip()
    {
        if (Wars_Values.p_data.progress <= 0)
        {
            ShowCreateNameBox();
        }

        bool hasOwnedShip = false;
        // Stops at the first owned dock whose shipClass is not -1.
        for (int i = 0; i < Wars_Values.p_data.p_dockOwned; i++)
        {
            if (Wars_Values.p_data.p_ships[i].shipClass != -1)
            {
                hasOwnedShip = true;
                break;
            }
        }
        if (Wars_Values.p_data.progress == 1 && !hasOwnedShip)
        {
            // go to nation select ui panel
            UIManager.ins.SetUIVisible<FirstNationPanel>("FirstNationPanel", true);
        }
    }

    /// <summary>
    /// Opens an input-only message box with a random-name button and a 16-character limit. Typing
    /// goes through _createNameValidateCallback and the OK button through OnClickNewNameOK. It
    /// always returns true.
    /// </summary>
    private bool ShowCreateNameBox()
    {
        MessageBoxInfo tempInfo = new MessageBoxInfo()
        {
            isShowContent = false,
            isShowInput = true,
            inputTipsStrId=CreateNameMsg,
            validateInputCallback = this._createNameValidateCallback,
            okDelegate = this.OnClickNewNameOK,
            inputLengthLimit = 16,
            isShowRandomBtn = true
        };
        MessageBox.Show(tempInfo);
        return true;
    }

    /// <summary>
    /// Some codes are registered with NetManager and others with EventClass. RemoveNetworkEvent has
    /// to remove each one from the same system it was added to.
    /// </summary>
    private void AddNetworkEvent()
    {
        NetManager.AddListener(SToCEventCode.PlayerNameUpdated, _receiveCreateNameSuccess);
        EventClass.AddListener(SToCEventCode.WarsPlayerWarsInfo, _receivePlayerWarsInfo);
        NetManager.AddListener(SToCEventCode.WarsPlayerShipInfoList, _receivePlayerShipInfoList);
        EventClass.AddListener(SToCEventCode.WarsPlayerShipInfo, _receivePlayerShipInfo);
        EventClass.AddListener(SToCEventCode.WarsPlayerShipDetail, _receivePlayerShipDetail);
        NetManager.AddListener(SToCEventCode.WarsProgressUpdated, _receivePlayerProgress);
        EventClass.AddListener(SToCEventCode.WarsPlayerWarsInfoChg, _receivePlayerWarsInfoChg);
        EventClass.AddListener(SToCEventCode.WarsDockSellShip, _receiveSellShipSuccess);
        EventClass.AddListener(SToCEventCode.WarsBattleOver, _receiveBattleOver);
        EventClass.AddListener(SToCEventCode.MailCount, _receiveMailsCount);
        EventClass.AddListener(SToCEventCode.MailListAck, _receivePlayerMails);
        EventClass.AddListener(SToCEventCode.NotifyNewMail, _receiveNotifyNewMail);

        // Name update failures go to _receiveCreateNameError, which reopens the name box.
        NetManager.AddErrorListener(SToCEventCode.PlayerNameUpdated, _receiveCreateNameError);

        EventClass.OnTeamShipChanged += _receiveTeamShipChanged;
        EventClass.OnTeamChanged += _receiveTeamChanged;
    }

    private void RemoveNetworkEvent()
    {
        NetManager.RemoveListener(SToCEventCode.PlayerNameUpdated, _receiveCreateNameSuccess);
        EventClass.RemoveListener(SToCEventCode.WarsPlayerWarsInfo, _receivePlayerWarsInfo);
        NetManager.RemoveListener(SToCEventCode.WarsPlayerShipInfoList, _receivePlayerShipInfoList);
        EventClass.RemoveListener(SToCEventCode.WarsPlayerShipInfo, _receivePlayerShipInfo);
        EventClass.RemoveListener(SToCEventCode.WarsPlayerShipDetail, _receivePlayerShipDetail);
        NetManager.RemoveListener(SToCEventCode.WarsProgressUpdated, _receivePlayerProgress);
        EventClass.RemoveListener(SToCEventCode.WarsPlayerWarsInfoChg, _receivePlayerWarsInfoChg);
        EventClass.RemoveListener(SToCEventCode.WarsDockSellShip, _receiveSellShipSuccess);
        EventClass.RemoveListener(SToCEventCode.WarsBattleOver, _receiveBattleOver);
        EventClass.RemoveListener(SToCEventCode.MailCount, _receiveMailsCount);
        EventClass.RemoveListener(SToCEventCode.MailListAck, _receivePlayerMails);
        EventClass.RemoveListener(SToCEventCode.NotifyNewMail, _receiveNotifyNewMail);

        NetManager.RemoveErrorListener(SToCEventCode.PlayerNameUpdated, _receiveCreateNameError);

        EventClass.OnTeamShipChanged -= _receiveTeamShipChanged;
        EventClass.OnTeamChanged -= _receiveTeamChanged;
    }

    /// <summary>
    /// Order matters here. RegistComp runs first so MenuManager can find this panel, and VIP time
    /// comes from the saved VipTime. The battle button is disabled after the progress check so that
    /// the _updateDocksUI call below can enable it again once a built ship is selected.
    /// </summary>
    void Start()
    {
        RegistComp();
        ShipButtonPrototype.Init();
        double diff = Wars_Values.p_data.VipTime - TimeSystem.Instance.GetServerTime();
        if (diff > 0.0001f)
        {
            PlayerVIP.SetActive(true);
            if (_vipClockID >= 0)
            {
                if (TimeSystem.Instance != null)
                {
                    TimeSystem.Instance.RemoveAlarmClock(_vipClockID);
                    _vipClockID = -1;
                }
            }
            TimeSystem.AlarmClock clock = new TimeSystem.AlarmClock();
            clock.TickType = TimeSystem.AlarmClock.AlarmTickType.ByEnd;
            clock.AlarmTime = Wars_Values.p_data.VipTime;
            clock.TimeUpCallback = _vipTimeAlarmCallback;
            clock.RemoveAlarmCallback = _vipTimeRemoveAlarmCallback;
            _vipClockID = TimeSystem.Instance.AddAlarmClock(ref clock);
        }
        _checkNameAndShip();
        // Battle results take priority over the pop notice, and either is shown only while this
        // panel is active.
        if (this.gameObject.activeSelf)
        {
            if (ReceiveDataHandler.battleResultQueue.Count > 0)
            {
                UIManager.ins.SetUIVisible<BattleResultPanel>("BattleResultPanel", true);
            }
            else if (Wars_Values.p_data.isGotDataFromServer)
            {
                ShowPopNoticePanel();
            }
        }
        this.BattleButtonObj.GetComponent<Button>().interactable = false;
        PVEText.color = GamePlayUtility.GetDisableColor(PVEText.color);
        SelectUI.SetActive(false);
        // On a cold start the data is not ready yet. The refresh then comes later from
        // _receivePlayerWarsInfo and _receivePlayerShipInfoList.
        if (Wars_Values.p_data.isGotDataFromServer)
        {
            _updateInfoUI();
            _updateDocksUI();
            _updateOfficerAvatar();
        }

        //filter menu panel
        FilterMenu menu = UIManager.ins.GetCompByName<FilterMenu>("ShipFilterPanel");
        // Builds the filter menu's data from two title groups, nation and ship class, and seeds it
        // with the player's saved ShipBarFInfo. Changing the filter calls _updateDocksUI.
        if (menu != null)
        {
            string textInfo = string.Empty;
            FilterMenu.FilterData TempData = new FilterMenu.FilterData();

            List<string> TempNation = new List<string>();
            List<string> TempShipType = new List<string>();
            TempData.FilterBitFlag = Wars_Values.p_data.ShipBarFInfo;

            if (Wars_Values.stringsDic.TryGetValue(NationMsg, out textInfo))
            {
                TempData.TitleType.Add(textInfo);
            }
            if (Wars_Values.stringsDic.TryGetValue(ClassTypeMsg, out textInfo))
            {
                TempData.TitleType.Add(textInfo);
            }

            // 国家
            NorneDor.NationCfg tempNa;
            // Nation ids 0 to 9 are read from config. Their positions match the bits tested
            // against OptionBitFlag[0].
            for (int i = 0; i < 10; i++)
            {
                tempNa = Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.NationCfg>(NorneDor.CfgType.Nation, i);
                TempNation.Add(tempNa.Name);
            }
            TempData.OptionNames.Add(TempNation);

            // 船型
            for (int i = 1; i < 6; i++)
            {
                // Ship classes 1 to 5 are added only when a name exists. Bit k of the class filter
                // stands for class k+1 through ShipClassOffset.
                if (Wars_Values.ClassShipNameDic.ContainsKey(i))
                {
                    TempShipType.Add(Wars_Values.ClassShipNameDic[i]);
                }
            }
            TempData.OptionNames.Add(TempShipType);

            // _updateDocksUI is passed as the callback the menu runs when the filter changes.
            menu.SetFilterPanel(TempData, this._updateDocksUI);
        }

        this._setFilterText();
        this._requestBasicInfoFromServer();
    }

    /// <summary>
    /// Does nothing below player level 4 or while LvLimitPanel reports a guide in progress.
    /// </summary>
    private void ShowPopNoticePanel()
    {
        if (Wars_Values.p_data.p_level < 4)
        {
            return;
        }

        LvLimitPanel lvLimitPanel = UIManager.ins.GetCompByName<LvLimitPanel>("LvLimitPanel");
        if(lvLimitPanel != null && lvLimitPanel.IsNowInGuide())
        {
            return;
        }

        PopNoticePanel pelNoticePanel = UIManager.ins.GetCompByName<PopNoticePanel>("PopNoticePanel");
        if (pelNoticePanel != null)
        {
            pelNoticePanel.ShowPopNotice(true);
        }
    }

    /// <summary>
    /// Runs only when OnChangeScene has a subscriber. It hides this panel, and the message box if
    /// it is open, by setting alpha to 0, then fires the scene change. DelayShowThisPanel fades
    /// both back in after 1.5 seconds.
    /// </summary>
    private void HideChangeSceneTexture()
    {
        if (EventClass.OnChangeScene != null)
        {
            GetComponent<CanvasGroup>().alpha = 0;
            // The message box counts as shown when its first child is active.
            if (MessageBox.ins.transform.GetChild(0).gameObject.activeSelf)
            {
                Debug.Log("MessageBox is Show");
                MessageBox.ins.GetComponent<CanvasGroup>().alpha = 0;
            }
            EventClass.OnChangeScene();
            Invoke("DelayShowThisPanel", 1.5f);
            Debug.Log("OnChangeScene");
        }
    }

    void DelayShowThisPanel()
    {
        UITween.ins.ShowA(gameObject, 1f, 1f, null);
        UITween.ins.ShowA(MessageBox.ins.gameObject, 1f, 1f, null);
    }

    /// <summary>
    /// Gated by the TechTree level limit. SelectShip also calls this for empty docks.
    /// </summary>
    public void ShowScienceTree()
    {
        if (!LvLimitPanel.IsLevelEnough(NorneDor.WarsLvLimitType.TechTree)) return;
        UIManager.ins.SetUIVisible<TechTreePanel>("TechTreePanel", true);
    }

    /// <summary>
    /// Show game store panel.
    /// </summary>
    public void ShowGameStore()
    {
        GameAnalysticsHandler._ins.SetEventMainUIClick(GameAnalysticsHandler.MainUIClickEnum.Store);
        UIManager.ins.SetUIVisible<MainMenuPanel>("MainMenuPanel", false);
        UIManager.ins.SetUIVisible<GameStorePanel>("GameStorePanel", true);
    }

    /// <summary>
    /// Passing true hides the bottom bar, the right bar and the camera's coating entry objects, and
    /// false shows them again. The right bar is only switched when the bottom bar is assigned.
    /// </summary>
    public void EnableWaitingBattleMode(bool enable)
    {
        if (this._bottomBar != null)
        {
            this._bottomBar.SetActive(!enable);
            this._rightBar.SetActive(!enable);
        }
        for (int i = 0;i<this.ShipViewCamera.OnEnterCoating.Length;i++)
        {
            this.ShipViewCamera.OnEnterCoating[i].SetActive(!enable);
        }
    }

    /// <summary>
    /// Sends requests only until the ship list has arrived, since _receivePlayerShipInfoList sets
    /// isGotShipInfoFromServer. After that, Start and signal recovery send nothing.
    /// </summary>
    private void _requestBasicInfoFromServer()
    {
        if (!Wars_Values.p_data.isGotShipInfoFromServer)
        {
            this._requestShipInfo();
            this._requestMailsCount();
        }
    }

    /// <summary>
    /// Returns false to reject the name and true once it has been sent. It rejects an empty name
    /// and a name with leading or trailing blanks: " Bob" has length 4 but trims to 3. It also
    /// rejects names that fail the bad-word filter, clearing the input in that case. The server
    /// reply goes to _receiveCreateNameSuccess or _receiveCreateNameError.
    /// </summary>
    private bool OnClickNewNameOK()
    {
        string name = MessageBox.ins.m_InputField.text;
        if (name.Equals(string.Empty))
        {
            ErrorMessage.Instance.SetErrorMsg(NameIsEmptyMsg);
            return false;
        }
        else
        {
            if (name.Trim().Length != name.Length)
            {
                // The text comes from the NameStartWithBlank config entry. If that entry is
                // missing, the name is still rejected but no message is shown.
                NorneDor.CommonErrCodeCfg errCodeCfg = Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.CommonErrCodeCfg>(NorneDor.CfgType.CommonErrCode, (int)NorneDor.NFLServerError.NameStartWithBlank);
                if (errCodeCfg != null)
                {
                    ErrorMessage.Instance.SetErrorMsg(errCodeCfg.Value);
                }
                return false;
            }
            string worldFilterWorld;
            if (!GamePlayUtility.BadWorldsFilter(name, out worldFilterWorld))
            {
                MessageBox.ins.m_InputField.text = string.Empty;
                ErrorMessage.Instance.SetErrorMsg(IllegalNameMsg);
                return false;
            }

            _updatePlayerName(MessageBox.ins.m_InputField.text);
        }
        return true;
    }

    /// <summary>
    /// Toggles chat based on whether the chat GameObject is active.
    /// </summary>
    private void _onOpenChatClick(GameObject obj)
    {
        bool isShow = UIManager.ins.GetCompByName<ChatPanel>("ChatPanel").gameObject.activeSelf;
        GameAnalysticsHandler._ins.SetEventMainUIClick(GameAnalysticsHandler.MainUIClickEnum.Chat);
        UIManager.ins.SetUIVisible<ChatPanel>("ChatPanel", !isShow);
    }
    /// <summary>
    /// Needs a selected ship and the Weapon level limit. The armor and part handlers check the same
    /// two things in the other order.
    /// </summary>
    private void _onOpenWeapon(GameObject obj)
    {
        if (Singleton<CommonFunc>.Instance.IsNotSelectAShip()) return;
        if (!LvLimitPanel.IsLevelEnough(NorneDor.WarsLvLimitType.Weapon)) return;

        GameAnalysticsHandler._ins.SetEventMainUIClick(GameAnalysticsHandler.MainUIClickEnum.Weapon);
        UIManager.ins.SetUIVisible<LookWeaponPanel>("LookWeaponPanel", true);
    }

    private void _onOpenArmor(GameObject obj)
    {
        if (!LvLimitPanel.IsLevelEnough(NorneDor.WarsLvLimitType.Armor)) return;
        if (Singleton<CommonFunc>.Instance.IsNotSelectAShip()) return;
        GameAnalysticsHandler._ins.SetEventMainUIClick(GameAnalysticsHandler.MainUIClickEnum.Armor);
        UIManager.ins.SetUIVisible<ArmorPanel>("ArmorPanel", true);
    }

    /// <summary>
    /// Blocks the aircraft panel when the selected class has no plane data, or an empty list, and
    /// shows error id 10336.
    /// </summary>
    private void _onOpenAirplane(GameObject obj)
    {
        if (Singleton<CommonFunc>.Instance.IsNotSelectAShip()) return;

        int nowClass = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].shipClass;
        if (Wars_Values.ShipInfo(nowClass).planeData == null || Wars_Values.ShipInfo(nowClass).planeData.Length == 0)
        {
            ErrorMessage.Instance.SetErrorMsg(10336);
            return;
        }

        UIManager.ins.SetUIVisible<AircraftPanel>("AircraftPanel", true);
    }

    /// <summary>
    /// Requests appearance info for the selected dock and shows a waiting box. No panel is opened
    /// directly by this handler.
    /// </summary>
    private void _onOpenReform(GameObject obj)
    {
        if (Singleton<CommonFunc>.Instance.IsNotSelectAShip()) return;

        GameAnalysticsHandler._ins.SetEventMainUIClick(GameAnalysticsHandler.MainUIClickEnum.coating);
        try
        {
            MsgClass.Req_GetPlayerAppearanceInfo tempReq = new MsgClass.Req_GetPlayerAppearanceInfo();
            tempReq.dockID = Wars_Values.p_data.GetDockSelected();
            NetManager.Send(tempReq, CToSEventCode.WarsGetPlayerAppearanceInfo);
            Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.RequestDetailWaiting);
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    /// <summary>
    /// Hides the menu before showing the part panel.
    /// </summary>
    private void _onOpenPart(GameObject obj)
    {
        if (!LvLimitPanel.IsLevelEnough(NorneDor.WarsLvLimitType.Part)) return;
        if (Singleton<CommonFunc>.Instance.IsNotSelectAShip()) return;

        GameAnalysticsHandler._ins.SetEventMainUIClick(GameAnalysticsHandler.MainUIClickEnum.ShipPart);
        SetVisible(false);
        UIManager.ins.GetCompByName<ShipPartPanel>("ShipPartPanel").SetVisible(true);
    }

    private void _onOpenAboardShip(GameObject obj)
    {
        if (Singleton<CommonFunc>.Instance.IsNotSelectAShip()) return;
        SetVisible(false);
        UIManager.ins.SetUIVisible<ShipOfficerPanel>("ShipOfficerPanel", true);
    }

    private void _onOpenShipDetail(GameObject obj)
    {
        if (Singleton<CommonFunc>.Instance.IsNotSelectAShip()) return;
        UIManager.ins.SetUIVisible<DetailShipInfoPanel>("DetailShipInfoPanel", true);
    }

    private void _onOpenSciencetree(GameObject obj)
    {
        GameAnalysticsHandler._ins.SetEventMainUIClick(GameAnalysticsHandler.MainUIClickEnum.TechTree);
        ShowScienceTree();
    }

    /// <summary>
    /// Applies the nation filter, then the class filter. With all nations chosen, every owned
    /// button is shown at a sibling index equal to its dock id. Otherwise a button stays only if
    /// its NationID bit is set, and kept buttons are packed to indexes 0, 1, 2 and so on in dock
    /// order. Buttons with a negative NationID, which are empty docks, are hidden whenever a filter
    /// is active.
    /// </summary>
    public void FilterShipAndShow()
    {
        // change the priority for the last order
        int tempFlagOrder = 0;

        if (Wars_Values.p_data.ShipBarFInfo.IsChooseAll[0])
        {
            for (int tempI = 0; tempI < Wars_Values.p_data.p_dockOwned; tempI++)
            {
                if (ShipButtons[tempI] != null)
                {
                    ShipButtons[tempI].gameObject.SetActive(true);
                    RectTransform tempC = ShipButtons[tempI].transform as RectTransform;
                    tempC.SetSiblingIndex(ShipButtons[tempI].GetDockID());
                }
            }
        }
        else
        {
            for (int tempI = 0; tempI < Wars_Values.p_data.p_dockOwned; tempI++)
            {
                if (ShipButtons[tempI] != null)
                {
                    if (ShipButtons[tempI].NationID >= 0)
                    {
                        // The shift binds tighter than &. For example, NationID 2 with flag 5
                        // (binary 101) gives 4 & 5 = 4, so the button is shown. NationID 1 gives 2
                        // & 5 = 0, so it is hidden.
                        if ((1 << ShipButtons[tempI].NationID & Wars_Values.p_data.ShipBarFInfo.OptionBitFlag[0].BitFlagValue) != 0)
                        {
                            ShipButtons[tempI].gameObject.SetActive(true);
                            RectTransform tempC = ShipButtons[tempI].transform as RectTransform;
                            tempC.SetSiblingIndex(tempFlagOrder);
                            tempFlagOrder++;
                        }
                        else
                        {
                            ShipButtons[tempI].gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        ShipButtons[tempI].gameObject.SetActive(false);
                    }
                }
            }
        }
        // The class pass only hides buttons. It never re-shows one that the nation pass removed.
        if (!Wars_Values.p_data.ShipBarFInfo.IsChooseAll[1])
        {
            for (int tempI = 0; tempI < Wars_Values.p_data.p_dockOwned; tempI++)
            {
                if (ShipButtons[tempI] != null)
                {
                    if (ShipButtons[tempI].NationID >= 0)
                    {
                        // + binds tighter than <<, so the bit is BasicClassType minus 1. For
                        // example, type 3 tests 1 << 2 = 4, so flag 6 (binary 110) keeps it and
                        // flag 3 hides it.
                        if ((1 << (int)ShipButtons[tempI].BasicClassType + ShipClassOffset & Wars_Values.p_data.ShipBarFInfo.OptionBitFlag[1].BitFlagValue) == 0)
                        {
                            ShipButtons[tempI].gameObject.SetActive(false);
                            RectTransform tempC = ShipButtons[tempI].transform as RectTransform;
                            tempC.SetSiblingIndex(tempFlagOrder);
                            tempFlagOrder++;
                        }
                    }
                    else
                    {
                        ShipButtons[tempI].gameObject.SetActive(false);
                    }
                }
            }
        }

        this._setFilterText();
    }

    /// <summary>
    /// For each group, shows the all string when IsChooseAll is set. Otherwise it finds the lowest
    /// set bit and shows that name, adding "..." when other bits are also set. For example, a
    /// nation flag of 0b0100 shows nation 2, and 0b0110 shows nation 1 followed by "...". With no
    /// bit set, the label keeps its old text.
    /// </summary>
    private void _setFilterText()
    {
        if (Wars_Values.p_data.ShipBarFInfo == null)
        {
            Debug.LogError("The filter info is null!!");
            return;
        }

        NorneDor.NationCfg tempNc;
        int tempI;
        string chooiceText = string.Empty;

        // Country part
        if (Wars_Values.p_data.ShipBarFInfo.IsChooseAll[0])
        {
            if (Wars_Values.stringsDic.TryGetValue(TheAllMsg, out chooiceText))
            {
                FilterCountryText.text = chooiceText;
            }
        }
        else
        {
            for (tempI = 0; tempI < 10; tempI++)
            {
                bool enable = Wars_Values.p_data.ShipBarFInfo.OptionBitFlag[0].GetBitStatus(tempI);
                if (enable)
                {
                    tempNc = Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.NationCfg>(NorneDor.CfgType.Nation, tempI);
                    if (tempNc != null)
                    {
                        if (Wars_Values.p_data.ShipBarFInfo.OptionBitFlag[0].BitFlagValue != 1 << tempI)
                        {
                            chooiceText = tempNc.Name + "...";
                        }
                        else
                        {
                            chooiceText = tempNc.Name;
                        }
                        FilterCountryText.text = chooiceText;
                    }
                    break;
                }
            }
        }
        // Reset so that a failed lookup for ship type does not reuse the nation text.
        chooiceText = string.Empty;

        // ship type
        if (Wars_Values.p_data.ShipBarFInfo.IsChooseAll[1])
        {
            if (Wars_Values.stringsDic.TryGetValue(TheAllMsg, out chooiceText))
            {
                FilterShipClassText.text = chooiceText;
            }
        }
        else
        {
            for (tempI = 0; tempI < 5; tempI++)
            {
                bool enable = Wars_Values.p_data.ShipBarFInfo.OptionBitFlag[1].GetBitStatus(tempI);
                if (enable)
                {
                    // Subtracting the -1 offset adds one, so bit 0 maps to class 1 in
                    // ClassShipNameDic.
                    if (Wars_Values.ClassShipNameDic.ContainsKey(tempI - ShipClassOffset))
                    {
                        if (Wars_Values.p_data.ShipBarFInfo.OptionBitFlag[1].BitFlagValue != 1 << tempI)
                        {
                            chooiceText = Wars_Values.ClassShipNameDic[tempI - ShipClassOffset] + "...";
                        }
                        else
                        {
                            chooiceText = Wars_Values.ClassShipNameDic[tempI - ShipClassOffset];
                        }
                        FilterShipClassText.text = chooiceText;
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Sends the new name. The server answers with PlayerNameUpdated or an error.
    /// </summary>
    private void _updatePlayerName(string name)
    {
        try
        {
            var reqData = new MsgClass.Req_UpdatePlayerName { playerName = name};
            NetManager.Send(reqData, CToSEventCode.WarsUpdatePlayerName);
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    /// <summary>
    /// Sends the locally stored progress as the target progress.
    /// </summary>
    private void _updateServerProgress()
    {
        try
        {
            var reqData = new MsgClass.Req_UpdatePlayerProgress { targetProgress = Wars_Values.p_data.progress };
            NetManager.Send(reqData, CToSEventCode.WarsUpdatePlayerProgress);
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    /// <summary>
    /// The answer arrives as WarsPlayerShipInfoList and is handled by _receivePlayerShipInfoList.
    /// </summary>
    private void _requestShipInfo()
    {
        try
        {
            object reqData = new MsgClass.Req_GetPlayerShipInfo();
            NetManager.Send(reqData, CToSEventCode.WarsGetPlayerShipInfo);
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    private void _requestMailsCount()
    {
        try
        { 
            object reqData = new MsgClass.Req_MailsCount();
            NetManager.Send(reqData, CToSEventCode.MailCountReq);          
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    /// <summary>
    /// A success with ChangeNamePanel open is a rename. It takes the name from
    /// ChangeNamePanel.curPlayerName, reopens user info, closes the rename panel and shows message
    /// 5620. Otherwise it is first-time naming. It advances the waiting box, takes the name from
    /// the input field and opens FirstNationPanel.
    /// </summary>
    private void _receiveCreateNameSuccess(SessionData sd)
    {
        if (UIManager.ins.GetCompByName<ChangeNamePanel>("ChangeNamePanel").gameObject.activeSelf)
        {
            Wars_Values.p_data.playerName = ChangeNamePanel.curPlayerName;
            UIManager.ins.GetCompByName<UserInfoPanel>("UserInfoPanel").SetVisible(true);
            UIManager.ins.GetCompByName<ChangeNamePanel>("ChangeNamePanel").SetVisible(false);
            ErrorMessage.Instance.SetErrorMsg(5620);
        }
        else
        {
            MessageBox.GotoNext(MessageBoxType.CreateNameWaiting);
            Wars_Values.p_data.playerName = MessageBox.ins.m_InputField.text;
           UIManager.ins.SetUIVisible<FirstNationPanel>("FirstNationPanel", true);
            _updateInfoUI();
        }
    }

    /// <summary>
    /// data.premium is the VIP end time, handled the same way as VipTime in Start. The pop notice
    /// is shown only while the menu is visible.
    /// </summary>
    private void _receivePlayerWarsInfo(SessionData sd)
    {
        MsgClass.Ans_GetPlayerWarsInfo data = sd.getData(typeof(MsgClass.Ans_GetPlayerWarsInfo)) as MsgClass.Ans_GetPlayerWarsInfo;
        if (data == null) return;

        double diff;
        diff = data.premium - TimeSystem.Instance.GetServerTime();
        if (diff > 0.0001f)
        {
            PlayerVIP.SetActive(true);
            if (_vipClockID >= 0)
            {
                if (TimeSystem.Instance != null)
                {
                    TimeSystem.Instance.RemoveAlarmClock(_vipClockID);
                    _vipClockID = -1;
                }
            }
            TimeSystem.AlarmClock clock = new TimeSystem.AlarmClock();
            clock.TickType = TimeSystem.AlarmClock.AlarmTickType.ByEnd;
            clock.AlarmTime = data.premium;
            clock.TimeUpCallback = _vipTimeAlarmCallback;
            clock.RemoveAlarmCallback = _vipTimeRemoveAlarmCallback;
            _vipClockID = TimeSystem.Instance.AddAlarmClock(ref clock);
        }
        _updateInfoUI();
        _updateDocksUI();
        if (this.gameObject.activeSelf)
        {
            ShowPopNoticePanel();
        }
    }

    /// <summary>
    /// Copies each entry into p_ships at its dock index, creating entries that are missing. Status
    /// above 0 marks the ship as in repair, and the build date is stored as a local year/month/day
    /// string. It then refreshes, selects a ship automatically, and marks the ship info as
    /// received. That mark stops later basic-info requests.
    /// </summary>
    private void _receivePlayerShipInfoList(SessionData sd)
    {
        MsgClass.Ans_GetPlayerShipInfo data = sd.getData(typeof(MsgClass.Ans_GetPlayerShipInfo)) as MsgClass.Ans_GetPlayerShipInfo;
        if (data == null) return;

        for (int i = 0; i < data.playerShipInfos.Count; i++)
        {
            MsgClass.PlayerShipInfo dataInfo = data.playerShipInfos[i];
            // The dock index comes from the server and must fall within p_ships.
            if (Wars_Values.p_data.p_ships[dataInfo.dock] == null)
            {
                Wars_Values.p_data.p_ships[dataInfo.dock] = new PlayerData.PLAYERSHIP();
            }
            Wars_Values.p_data.p_ships[dataInfo.dock].shipName = dataInfo.shipName;
            Wars_Values.p_data.p_ships[dataInfo.dock].shipClass = dataInfo.shipClass;
            Wars_Values.p_data.p_ships[dataInfo.dock].armor.beltArmorF = dataInfo.beltArmorF;
            Wars_Values.p_data.p_ships[dataInfo.dock].armor.beltArmorM = dataInfo.beltArmorM;
            Wars_Values.p_data.p_ships[dataInfo.dock].armor.beltArmorR = dataInfo.beltArmorR;
            Wars_Values.p_data.p_ships[dataInfo.dock].armor.deckArmorF = dataInfo.deckArmorF;
            Wars_Values.p_data.p_ships[dataInfo.dock].armor.deckArmorM = dataInfo.deckArmorM;
            Wars_Values.p_data.p_ships[dataInfo.dock].armor.deckArmorR = dataInfo.deckArmorR;
            Wars_Values.p_data.p_ships[dataInfo.dock].camouflage = dataInfo.camouflage;
            Wars_Values.p_data.p_ships[dataInfo.dock].repairTime = dataInfo.repairTime;
            Wars_Values.p_data.p_ships[dataInfo.dock].displacement = dataInfo.displacement;
            Wars_Values.p_data.p_ships[dataInfo.dock].repair = dataInfo.status > 0 ? true : false;
            DateTime dateTime = GamePlayUtility.UnixTimeStampToLocalDateTimeWithOffset(dataInfo.buildDate);
            Wars_Values.p_data.p_ships[dataInfo.dock].buildDate = dateTime.Date.ToString("yyyy/MM/dd");
            Wars_Values.p_data.p_ships[dataInfo.dock].shipInfo = Wars_Values.ShipInfo(dataInfo.shipClass);

            // if it is a selected ship, update the ship data
            if (dataInfo.dock == Wars_Values.p_data.GetDockSelected())
            {
                // Refreshes the coating and battle button while the loop reaches the selected
                // dock.
                _updateShipSettingAndFight();
            }
        }
        _updateDocksUI();
        _updateOfficerAvatar();

        if (data.playerShipInfos.Count > 0)
        {
            // auto select ship
            if (Wars_Values.p_data.GetDockSelected() >= 0 && Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].shipClass >= 0)
            {
                // Keeps the current selection when it holds a built ship. Otherwise the first
                // owned dock with a built ship is selected.
                SelectShip(Wars_Values.p_data.GetDockSelected());
            }
            else
            {
                for (int i = 0; i < Wars_Values.p_data.p_dockOwned; i++)
                {
                    if (Wars_Values.p_data.p_ships[i].shipClass >= 0)
                    {
                        Wars_Values.p_data.SetDockSelected(i);
                        this.SelectShip(i);
                        break;
                    }
                }
            }
        }
        Wars_Values.p_data.isGotShipInfoFromServer = true;

        //向服务器请求所有船只涂装数据初始化情至始化数据
        MsgClass.Req_GetPlayerAppearanceInfo TempReq = new MsgClass.Req_GetPlayerAppearanceInfo();
        // A dockID of -1 asks the server for the appearance data of every ship at once.
        TempReq.dockID = -1;
        
        CoatingPanel.IsOpenFormMainUI = true;
        CoatingPanel.IsReceieve = true;

        NetManager.Send(TempReq, CToSEventCode.WarsGetPlayerAppearanceInfo);

        if (gameObject.activeSelf)
        {
            StopCoroutine(WaitScrollRect());
            // Coroutines cannot start on an inactive GameObject, so centring is only attempted
            // while the panel is shown.
            StartCoroutine(WaitScrollRect());
        }
    }
    private void _receivePlayerShipInfo(SessionData sd)
    {
        MsgClass.PlayerShipInfo data = sd.getData(typeof(MsgClass.PlayerShipInfo)) as MsgClass.PlayerShipInfo;
        if (data == null) return;

        _updateDocksUI(data.dock);
        _updateShipSettingAndFight();
    }

    /// <summary>
    /// Ignores details for any dock other than the selected one. For the selected dock it reloads
    /// each gun model and refreshes the button, the battle state and the avatar.
    /// </summary>
    private void _receivePlayerShipDetail(SessionData sd)
    {
        MsgClass.Ans_GetPlayerShipDetail data = sd.getData(typeof(MsgClass.Ans_GetPlayerShipDetail)) as MsgClass.Ans_GetPlayerShipDetail;
        if (data == null || data.dock != Wars_Values.p_data.GetDockSelected()) return;

        _updateDocksUI(data.dock);
        for(int i = 0; i < data.shipGunInfos.Count; i++)
        {
            this.ShowWeaponModel(data.dock, data.shipGunInfos[i].gunNum, data.shipGunInfos[i].setsID);
        }
        _updateShipSettingAndFight();
        _updateOfficerAvatar();
    }

    private void _receivePlayerProgress(SessionData sd)
    {
        MsgClass.Ans_UpdatePlayerProgress data = sd.getData(typeof(MsgClass.Ans_UpdatePlayerProgress)) as MsgClass.Ans_UpdatePlayerProgress;
        // Compares the old progress before it is overwritten below. The guide starts only on the
        // step from 1 to 2 at player level 1.
        if (Wars_Values.p_data.p_level == 1 && Wars_Values.p_data.progress == 1 && data.progress == 2)
        {
            UIManager.ins.GetCompByName<LvLimitPanel>("LvLimitPanel").StartGuide();
        }

        switch ((WarsProgress)data.progress)
        {
            case WarsProgress.NameSet:
                GameAnalysticsHandler._ins.SetEventGameProgress(GameAnalysticsHandler.GameProgressEnum.CreateName);
                break;
            case WarsProgress.NationSelected:
                GameAnalysticsHandler._ins.SetEventGameProgress(GameAnalysticsHandler.GameProgressEnum.SelectNation);
                break;
            default:
                break;
        }

        // Stored only after the checks above, which depend on the previous value.
        Wars_Values.p_data.progress = data.progress;
        DebugHandler.Log("MainMenuPanel._receivePlayerProgress:" + Wars_Values.p_data.progress);
        _updateInfoUI();
    }

    /// <summary>
    /// With the rename panel open, it only keeps that panel visible. Otherwise it reopens the name
    /// box, shows the server's error when there is one, and advances past the waiting box.
    /// </summary>
    private void _receiveCreateNameError(SessionData sd)
    {
        if (UIManager.ins.GetCompByName<ChangeNamePanel>("ChangeNamePanel").gameObject.activeSelf)
        {
            UIManager.ins.GetCompByName<ChangeNamePanel>("ChangeNamePanel").SetVisible(true);
        }
        else
        {
            MsgClass.ErrorMes data = sd.getData(typeof(MsgClass.ErrorMes)) as MsgClass.ErrorMes;
            if (data == null)
            {
                Debug.LogError("CreateNameError error data is null!!");
            }
            ShowCreateNameBox();
            if (data != null)
            {
                ErrorMessage.Instance.SetErrorMsgByServerCode(data.errorCode);
            }
            MessageBox.GotoNext(MessageBoxType.CreateNameWaiting);
        }
    }

    /// <summary>
    /// Returning '\0' from a Unity InputField validator drops the typed character, so spaces cannot
    /// be entered at all.
    /// </summary>
    private char _createNameValidateCallback(string text, int charIndex, char addedChar)
    {
        if (addedChar == ' ')
        {
            return '\0';
        }
        return addedChar;
    }

    /// <summary>
    /// Shows the selected ship's first officer. It hides the avatar first and shows it again only
    /// after a model or icon has loaded. A Live2DObjID equal to the literal text "null" means there
    /// is no Live2D model, and the static MaxIconID texture is used instead.
    /// </summary>
    private void _updateOfficerAvatar()
    {
        if (!this.gameObject.activeSelf) return;
        this.OfficerAvatar.SetActive(false);
        if (Wars_Values.p_data.isGotDataFromServer && Wars_Values.p_data.GetDockSelected() >= 0 && Wars_Values.p_data.GetDockSelected() < Wars_Values.p_data.p_dockOwned)
        {
            PlayerData.PLAYERSHIP tempShip = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()];
            if (tempShip != null && tempShip.officers[0] != null)
            {
                if (String.Compare(tempShip.officers[0].Live2DObjID, "null") != 0)
                {
                    this.OfficerIcon.gameObject.SetActive(false);
                    // load live2d model
                    if (this._live2DObj != null)
                    {
                        this._live2DObj.DestroyModel();
                        Destroy(this._live2DObj.gameObject);
                    }
                    // Loads the prefab from the icons bundle, instantiates it, and takes its
                    // L2DObject component, which is null when the prefab lacks one.
                    this._live2DObj = (Instantiate(Wars_Values.ab_handler.LoadObject(LoadAssetType.icons, tempShip.officers[0].Live2DObjID) as GameObject) as GameObject).GetComponent<L2DObject>();
                    if (_live2DObj != null)
                    {
                        this.Live2DParent.gameObject.SetActive(true);
                        this.Live2DCamera.gameObject.SetActive(true);
                        this._live2DObj.transform.SetParent(this.Live2DParent.transform, false);
                        this._live2DObj.CreateModel(this.Live2DCamera);
                        this.OfficerAvatar.SetActive(true);
                    }
                }
                else
                {
                    this.Live2DParent.gameObject.SetActive(false);
                    object iconObj = Wars_Values.ab_handler.LoadObject(LoadAssetType.icons, tempShip.officers[0].MaxIconID);
                    if (iconObj != null)
                    {
                        this.OfficerIcon.gameObject.SetActive(true);
                        this.OfficerIcon.texture = iconObj as Texture;
                        this.OfficerAvatar.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Refreshes money, energy, ID and level. The name appears only once progress is above 0. It
    /// also makes sure a button exists for every owned dock, cloned from the prototype.
    /// </summary>
    private void _updateInfoUI()
    {
        if (!this.gameObject.activeSelf) return;
        GoldCoinText.text = Wars_Values.p_data.p_moneyG.ToString();
        SilverCoinText.text = Wars_Values.p_data.p_moneyN.ToString();
        FuelSystemComp.UpdateEnergyUI();
        if (Wars_Values.p_data.progress > 0)
        {
            PlayerNameText.text = Wars_Values.p_data.playerName;
        }
        else
        {
            PlayerNameText.text = string.Empty;
        }
        PlayerIDText.text = "ID:" + Wars_Values.p_data.id;
        PlayerLevelText.text = "Lv." + Wars_Values.p_data.p_level.ToString();
        for (int i = 0; i < Wars_Values.p_data.p_dockOwned; ++i)
        {
            if (ShipButtons[i] == null)
            {
                ShipButtons[i] = Instantiate(ShipButtonPrototype).GetComponent<ShipButton>();
                ShipButtons[i].gameObject.SetActive(true);
                ShipButtons[i].gameObject.transform.SetParent(ShipButtonPrototype.transform.parent, false);
                ShipButtons[i].gameObject.transform.localScale = ShipButtonPrototype.transform.localScale;
            }
        }
    }

    public void RefreshPlayerNameText()
    {
        PlayerNameText.text = Wars_Values.p_data.playerName;
    }

    /// <summary>
    /// Full rebuild of the dock row: the model, one button per owned dock, and the buy button in
    /// the slot after them. It then applies the filter and refreshes the selection marker and the
    /// battle button.
    /// </summary>
    private void _updateDocksUI()
    {
        if (!this.gameObject.activeSelf) return;
        if (Wars_Values.p_data.isGotDataFromServer)
        {
            this.ShowTheShipModel(0, 0);
        }
        for (int i = 0; i < Wars_Values.p_data.p_dockOwned; ++i)
        {
            if (ShipButtons[i] == null)
            {
                ShipButtons[i] = Instantiate(ShipButtonPrototype).GetComponent<ShipButton>();
                ShipButtons[i].gameObject.SetActive(true);
                ShipButtons[i].gameObject.transform.SetParent(ShipButtonPrototype.transform.parent, false);
                ShipButtons[i].gameObject.transform.localScale = ShipButtonPrototype.transform.localScale;
            }
            if (Wars_Values.p_data.p_ships[i].shipClass >= 0)
            {
                Texture icon =
                    GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Ship,
                        Wars_Values.ShipInfo(Wars_Values.p_data.p_ships[i].shipClass).objectIcon) as Texture;

                // premium effect needed
                bool showPremiumEffect =
                    Wars_Values.p_data.p_ships[i].shipInfo.commonType == Wars_ObjectData.CommonType.Premium;
                ShipButtons[i].SetShipPic(icon, showPremiumEffect, (int)Wars_Values.p_data.p_ships[i].shipInfo.type, Wars_Values.p_data.p_ships[i].shipInfo.nationID, i);
                ShipButtons[i].SetName(Wars_Values.p_data.p_ships[i].shipName);
                ShipButtons[i].SetLevelNum(Wars_Values.p_data.p_ships[i].shipInfo.year);
            }
            else
            {
                ShipButtons[i].Init();
                ShipButtons[i].SetDockID(i);
            }
        }
        // The buy button exists only when ShipButtons has a slot past the owned docks. It is moved
        // to the end of the row.
        if (Wars_Values.p_data.p_dockOwned < ShipButtons.Count && Wars_Values.p_data.p_dockOwned >= 0)
        {
            if (ShipButtons[Wars_Values.p_data.p_dockOwned] == null)
            {
                ShipButtons[Wars_Values.p_data.p_dockOwned] = Instantiate(ShipButtonPrototype).GetComponent<ShipButton>();
                ShipButtons[Wars_Values.p_data.p_dockOwned].gameObject.SetActive(true);
                ShipButtons[Wars_Values.p_data.p_dockOwned].gameObject.transform.SetParent(ShipButtonPrototype.transform.parent, false);
                ShipButtons[Wars_Values.p_data.p_dockOwned].gameObject.transform.localScale = ShipButtonPrototype.transform.localScale;
            }
            ShipButtons[Wars_Values.p_data.p_dockOwned].InitBuy();

            RectTransform trans = ShipButtons[Wars_Values.p_data.p_dockOwned].transform as RectTransform;
            trans.SetAsLastSibling();
        }
        this.FilterShipAndShow();
        this._updateSelectUI();
        this._updateShipSettingAndFight();
    }

    /// <summary>
    /// Refreshes one dock's button, plus the marker and model, and then reapplies the filter.
    /// dockID must be a valid index into ShipButtons.
    /// </summary>
    private void _updateDocksUI(int dockID)
    {
        if (!this.gameObject.activeSelf) return;
        this._updateSelectUI();
        if (Wars_Values.p_data.isGotDataFromServer)
        {
            this.ShowTheShipModel(0, 0);
        }
        if (ShipButtons[dockID] != null)
        {
            if (Wars_Values.p_data.p_ships[dockID].shipClass >= 0)
            {
                Texture icon =
                    GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Ship,
                        Wars_Values.ShipInfo(Wars_Values.p_data.p_ships[dockID].shipClass).objectIcon) as Texture;
                bool showPremiumEffect =
                    Wars_Values.p_data.p_ships[dockID].shipInfo.commonType == Wars_ObjectData.CommonType.Premium;
                ShipButtons[dockID].SetShipPic(icon,showPremiumEffect, (int)Wars_Values.p_data.p_ships[dockID].shipInfo.type, Wars_Values.p_data.p_ships[dockID].shipInfo.nationID, dockID);
                ShipButtons[dockID].SetName(Wars_Values.p_data.p_ships[dockID].shipName);
                ShipButtons[dockID].SetLevelNum(Wars_Values.p_data.p_ships[dockID].shipInfo.year);
            }
            else
            {
                ShipButtons[dockID].Init();
            }
        }
        this.FilterShipAndShow();
    }

    /// <summary>
    /// Runs only from progress 2 onward. It moves the SelectUI marker under the selected button and
    /// makes it the first child, so uGUI draws it behind the button's other children.
    /// </summary>
    private void _updateSelectUI()
    {
        if (Wars_Values.p_data.progress < 2 || !this.gameObject.activeSelf) return;
        if (Wars_Values.p_data.isGotDataFromServer && Wars_Values.p_data.GetDockSelected() >= 0 && Wars_Values.p_data.GetDockSelected() < ShipButtons.Count)
        {
            ShipButton button = ShipButtons[Wars_Values.p_data.GetDockSelected()];
            SelectUI.SetActive(true);
            SelectUI.transform.SetParent(button.gameObject.transform);
            SelectUI.transform.localPosition = Vector3.zero;

            RectTransform trans = SelectUI.transform as RectTransform;
            trans.SetAsFirstSibling();
        }
    }

    /// <summary>
    /// The coating refresh runs even while the panel is hidden. The battle button is disabled when
    /// no dock is selected or the buy slot is selected, and enabled for a built ship once progress
    /// reaches 2. Any valid dock also resets the ship view camera.
    /// </summary>
    private void _updateShipSettingAndFight()
    {
        ShowOnMainPanelFlashCoating(0,0);
        if (this.gameObject.activeSelf)
        {
            if (Wars_Values.p_data.GetDockSelected() < 0 || Wars_Values.p_data.GetDockSelected() == Wars_Values.p_data.p_dockOwned)
            {
                this.BattleButtonObj.GetComponent<Button>().interactable = false;
                PVEText.color = GamePlayUtility.GetDisableColor(PVEText.color);
                return;
            }
        }
        if (this.gameObject.activeSelf && Wars_Values.p_data.GetDockSelected() >= 0 && Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()] != null)
        {
            if (Wars_Values.p_data.progress >= 2)
            {
                if (Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].shipClass < 0)
                {
                    this.BattleButtonObj.GetComponent<Button>().interactable = false;
                    PVEText.color = GamePlayUtility.GetDisableColor(PVEText.color);
                }
                else
                {
                    this.BattleButtonObj.GetComponent<Button>().interactable = true;
                    PVEText.color = GamePlayUtility.GetNormalColor(PVEText.color);
                }
            }
            UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").ShipViewCamera.SetShipViewRestart(Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].shipInfo);
        }
    }

    private void _updateMailNotify()
    {
        if (Wars_Values.p_data.UnreadMailCount > 0)
            MailNotify.SetActive(true);
        else
            MailNotify.SetActive(false);
    }

    /// <summary>
    /// Blocks input with UIMask, shows the menu and tweens the camera back over changeTime.
    /// CamChangeOver lifts the mask and turns ship browsing back on.
    /// </summary>
    public void ShowFromLookWeapon(Transform camTrans, Vector3 camInitPos, Vector3 camInitAngles, float minFloat,float changeTime)
    {
        UIMask.ins.SetEnable(true);
        UIManager.ins.SetUIVisible<MainMenuPanel>("MainMenuPanel", true);
        m_CamTrans = camTrans;
        m_CamInitPos = camInitPos;
        m_CamInitAngles = camInitAngles;
        m_MinFloat = minFloat;
        UITween.ins.MoveToTargetTrans(m_CamTrans, m_CamInitPos, m_CamInitAngles, 100, CamChangeOver, changeTime);
    }

    private void CamChangeOver(int changeID)
    {
        UIMask.ins.SetEnable(false);
        this.ShipViewCamera.SetShipViewEnable(true);
        DebugHandler.Log("启用主界面浏览船只的功能");
    }

    /// <summary>
    /// Undoes everything Awake and Start hooked up, and stops both alarms.
    /// </summary>
    void OnDestroy()
    {
        this.RemoveNetworkEvent();
        this.UnRegistComp();
        this.RemoveDelegate();
        ClearClock();
        if (_vipClockID >= 0)
        {
            if (TimeSystem.Instance != null)
            {
                TimeSystem.Instance.RemoveAlarmClock(_vipClockID);
                _vipClockID = -1;
            }
        }
        _onShipSelectHandler = null;
    }

    void _receiveTeamShipChanged()
    {
    }

    void _receiveTeamChanged()
    {
        if (this.gameObject.activeSelf)
        {
            SetBattleBtnText();
        }
    }

    /// <summary>
    /// Uses the same leader test as OnEnterMission. String 10080 replaces the battle label only
    /// when another member leads the team and that member is Ready.
    /// </summary>
    void SetBattleBtnText()
    {
        bool HideTool = true;
        if ((Wars_Values.p_data.teamInfo != null) && (Wars_Values.p_data.teamInfo.members.Count > 1))//是多人
        {
            int TempStatu = Wars_Values.p_data.teamInfo.members.Find(t => t.memberID == 0).status;
            if (Wars_Values.p_data.teamInfo.members.Find(t => t.memberID == 0).playerID != Wars_Values.p_data.id)
            {
                HideTool = (NorneDor.WarsTeamMemberState.Ready == (NorneDor.WarsTeamMemberState)TempStatu) ? false : true;
            }
            else
            {
                HideTool = true;
            }
            PVEText.text = HideTool ? Wars_Values.stringsDic[PVEMsg] : Wars_Values.stringsDic[10080];
        }
        else
        {
            PVEText.text = Wars_Values.stringsDic[PVEMsg];
        }
    }

    private void _vipTimeAlarmCallback(double timeleft, object extraArg)
    {
        PlayerVIP.SetActive(false);
    }

    /// <summary>
    /// Clears the id only if it matches, so removing an old alarm does not reset a newer one.
    /// </summary>
    private void _vipTimeRemoveAlarmCallback(int id)
    {
        if (id == _vipClockID)
        {
            _vipClockID = -1;
        }
    }

    /// <summary>
    /// Converts both centres into the ScrollRect's space and scrolls by their gap as a fraction of
    /// the scrollable length. For example, content 1000 wide in a 400-wide viewport leaves 600 to
    /// scroll. A target 150 units right of the viewport centre gives an offset of -0.25, so
    /// normalized x grows by 0.25, clamped to 0..1.
    /// </summary>
    public void CenterOnItem(ScrollRect scrollRect, RectTransform ViewPoint, RectTransform target)
    {
        Vector3 cpos = this.GetWorldPointInWidget(scrollRect.GetComponent<RectTransform>(), this.GetWidgetWorldPoint(target));
        Vector3 viewportCenter = this.GetWorldPointInWidget(scrollRect.GetComponent<RectTransform>(), this.GetWidgetWorldPoint(ViewPoint));
        Vector3 diff = viewportCenter - cpos;
        diff.z = 0f;
        Vector2 offset = new Vector2(diff.x / (scrollRect.content.rect.width - ViewPoint.rect.width), diff.y / (scrollRect.content.rect.height - ViewPoint.rect.height));
        Vector2 normalizedPosition = scrollRect.normalizedPosition - offset;
        normalizedPosition.x = Mathf.Clamp01(normalizedPosition.x);
        normalizedPosition.y = Mathf.Clamp01(normalizedPosition.y);
        scrollRect.normalizedPosition = normalizedPosition;
    }

    /// <summary>
    /// Moves from the pivot to the rect's centre. For example, pivot x of 0 and width 200 adds 100.
    /// The result is then converted to world space through the parent.
    /// </summary>
    private Vector3 GetWidgetWorldPoint(RectTransform target)
    {
        var pivotDerivedOffset = new Vector3((0.5f - target.pivot.x) * target.rect.size.x, (0.5f - target.pivot.y) * target.rect.size.y, 0f);
        var localPos = target.localPosition + pivotDerivedOffset;
        return target.parent.TransformPoint(localPos);
    }

    private Vector3 GetWorldPointInWidget(RectTransform target, Vector3 worldPoint)
    {
        return target.InverseTransformPoint(worldPoint);
    }

    /// <summary>
    /// Waits frame by frame until the content is as wide as the expected row before centring, since
    /// the layout group resizes it later. For example, 4 buttons 200 wide with 10 spacing need
    /// 4*200 + 3*10 = 830.
    /// </summary>
    private IEnumerator WaitScrollRect()
    {
        HorizontalLayoutGroup m_hor = m_ScrollRect.content.GetComponent<HorizontalLayoutGroup>();
        float sizex = ShipButtonPrototype.GetComponent<RectTransform>().sizeDelta.x;
        int count = 0;
        for (int i = 0; i < ShipButtons.Count; i++)
        {
            if (ShipButtons[i] != null)
            {
                count++;
            }
        }

        float GridLength = sizex * (count) + m_hor.spacing * (count - 1);
        while (m_ScrollRect.content.sizeDelta.x < GridLength)
        {
            yield return null;
        }

        SetSrollRectCenter();
    }


    /// <summary>
    /// Centres the selected dock's button in the scroll view. The selected dock id is used directly
    /// as an index into ShipButtons.
    /// </summary>
    private void SetSrollRectCenter()
    {
        int tempSelect = Wars_Values.p_data.GetDockSelected();
        if(ShipButtons[tempSelect] != null && m_ScrollRect != null)
        {
            this.CenterOnItem(m_ScrollRect, this.viewPointTransform, ShipButtons[tempSelect].GetComponent<RectTransform>());
        }
    }
}
