/*
 * Drives the battle HUD for capture-point modes, showing the point widgets, team scores, team seat
 * icons, a supply progress slider and the markers placed over each point. Start runs InitData,
 * which sizes and places every part from the battle type and scene data. After that the panel is
 * driven only by server events registered in Awake and by TimeSystem alarm clocks. Point updates
 * pass from _receiveCPInfoUpdate to the matching widget, then to the sight, shore-gun and
 * score-clock logic. Both score labels double as the running totals, because the clock callbacks
 * parse them back into ints before adding to them.
 */
using MsgClass;
using NorneDor;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class CapturePointStatePanel : BaseUIClass
{
    /// <summary>
    /// Id of the supply alarm clock returned by AddAlarmClock, or -1 when none is registered;
    /// _removeClockCallBack sets it back to -1.
    /// </summary>
    private int _clockID = -1;
    /// <summary>
    /// Container for the point widgets; it is shown only when the scene has both capture points and
    /// contented points.
    /// </summary>
    public GameObject AddPoints;
    public Transform OnePointParent;
    public Transform TwoPointParent;
    public Transform ThreePointParent;
    public Transform FourPointParent;
    public Transform FivePointParent;
    public Transform SixPointParent;
    public Transform SevenPointParent;
    /// <summary>
    /// The one parent among the seven above whose child count matches the number of contented
    /// points. It stays null until InitContentedPoints picks one, so ShowCapturePanel checks it for
    /// null.
    /// </summary>
    private Transform curPointTransParent;
    public GameObject Score;
    public Text FriendScoreText;
    /// <summary>
    /// Backing value for FriendScore; assign through the property so the music check runs.
    /// </summary>
    private int friendScore;
    public Slider FriendScoreProgress;
    public Text EnemyScoreText;
    private int enemyScore;
    public Slider EnemyScoreProgress;
    public Text FriendAddScore;
    public Text EnemyAddScore;
    /// <summary>
    /// Score needed to win, parsed from the Param0 of the win condition with ConditionType 3. It
    /// stays 0 when there is no score condition, and 0 turns off both progress bars and the music
    /// check.
    /// </summary>
    private int GoalScore;
    [HideInInspector]
    public Dictionary<int, ScenePointStateCtrl> PointMarkerDic = new Dictionary<int, ScenePointStateCtrl>();
    /// <summary>
    /// One reusable alarm clock per PointID for timed score gains. Entries are never taken out;
    /// RemovePointAddScoreClock only unregisters the clock from TimeSystem.
    /// </summary>
    public Dictionary<int, TimeSystem.AlarmClock> PointClockDic = new Dictionary<int, TimeSystem.AlarmClock>();
    /// <summary>
    /// Widget controllers in the child order of curPointTransParent; entry i is paired with
    /// contentedPointInfoList[i] during setup.
    /// </summary>
    private List<CapturePointStateCtrl> capturePointUIObj = new List<CapturePointStateCtrl>();
    /// <summary>
    /// True while the supply slider is idle. The first tick of a new supply clock sets it to false,
    /// and Update animates the slider only while it is false.
    /// </summary>
    private bool isInit = true;
    private TimeSystem.AlarmClock clock;
    public Slider ReplemtSlider;
    /// <summary>
    /// Seconds left on the supply clock at its first tick, used as the full length of the slider.
    /// </summary>
    private double goalTime;
    public Transform scenePointMarkerParent;
    public GameObject PointMarkerPrefab;
    public GameObject TimeBg;
    public GameObject ScoreBg;
    public Text TotalScore;
    public GameObject TeamsParent;
    /// <summary>
    /// Seat icons for the local team. Each slot records its seat id through UIContext.Attach, and
    /// slot 0 is reserved for the local player.
    /// </summary>
    public Image[] m_OwnTeamImages;
    public Image[] m_OtherTeamImages;
    /// <summary>
    /// True until the first Ans_PlayerBattleInfo has been handled; that first message is expected
    /// to describe the local player.
    /// </summary>
    private bool m_IsFirstReceive = true;
    private int m_OwnTeamId;
    /// <summary>
    /// Seconds of frame time since the supply slider started filling.
    /// </summary>
    private float timer;
    private int everyAddScore;
    private int everyTime;
    public Color Blue = Color.blue;
    public Color Red = Color.red;
    public Color Grey = Color.grey;

    /// <summary>
    /// Setting either score also runs SwitchBgMusicEvent with the new value.
    /// </summary>
    public int FriendScore
    {
        get
        {
            return this.friendScore;
        }
        set
        {
            this.friendScore = value;
            this.SwitchBgMusicEvent(this.friendScore);
        }
    }

    public int EnemyScore
    {
        get
        {
            return this.enemyScore;
        }
        set
        {
            this.enemyScore = value;
            this.SwitchBgMusicEvent(this.enemyScore);
        }
    }

    /// <summary>
    /// Does nothing; the parts of this panel are faded in and out through ShowCapturePanel instead.
    /// </summary>
    public override void SetVisible(bool isVisible)
    {
    }

    /// <summary>
    /// Plays the "willwin" music once a score reaches 85% of GoalScore. For example, with GoalScore
    /// 1000 the threshold is 850. It runs on every score assignment, so each update at or above the
    /// threshold calls PlayMusicSound2 again. It never plays when GoalScore is 0.
    /// </summary>
    private void SwitchBgMusicEvent(int score)
    {
        if ((this.GoalScore > 0) && ((float) score >= (0.85f * this.GoalScore)))
        {
            if (SourceManager2.ins != null)
            {
                SourceManager2.ins.PlayMusicSound2("willwin");
            }
        }
    }

    /// <summary>
    /// Registers the five server-event handlers that OnDestroy removes. Assigning
    /// onReplenishmentTimeEvent replaces any handler set before, rather than adding to it.
    /// </summary>
    private void Awake()
    {
        EventClass.AddListener(SToCEventCode.Ans_CPInfoUpdate, new DelegateSessionData(this._receiveCPInfoUpdate));
        EventClass.AddListener(SToCEventCode.Ans_RefreshTeamScore, new DelegateSessionData(this._receiveRefreshTeamScore));
        EventClass.AddListener(SToCEventCode.Ans_ReplenishmentStatus, new DelegateSessionData(this._receiveReplenishmentStatusInfo));
        EventClass.AddListener(SToCEventCode.Ans_PlayerBattleInfo, new DelegateSessionData(this._receivePlayerBattleInfo));
        EventClass.AddListener(SToCEventCode.Ans_Wreck, new DelegateSessionData(this._receiveWreck));
        Wars_Values.p_data.onReplenishmentTimeEvent = new PlayerData.ReplenishmentEndTimeChangeEvent(this.OnReplenishmentTimeChangeEvent);
        if ((this._clockID > -1) && (MonoSingleton<TimeSystem>.Instance != null))
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(this._clockID);
        }
    }

    private void Start()
    {
        this.InitData();
    }

    /// <summary>
    /// Order matters here. InitAllCapturePointsData fills the point lists that every later step
    /// reads. InitUpScoreAndTimeContent sets isHaveScoreCon and GoalScore before InitScore reads
    /// them.
    /// </summary>
    private void InitData()
    {
        if (Wars_SceneManage._ins != null)
        {
            Wars_SceneManage._ins.InitAllCapturePointsData(Wars_Values.CombatData.battleType);
        }
        this.InitUpScoreAndTimeContent(Wars_Values.CombatData.battleType);
        this.InitTeamParent(Wars_Values.CombatData.battleType);
        this.InitContentedPoints(Wars_Values.CombatData.battleType);
        this.InitScore(Wars_Values.CombatData.battleType);
        this.InitScenePointMarkers(Wars_Values.CombatData.battleType);
        this.ReplemtSlider.gameObject.SetActive(false);
    }

    /// <summary>
    /// Unhooks the same handlers that Awake registered and unregisters the supply clock and every
    /// per-point score clock. RemovePointAddScoreClock does not change PointClockDic, so looping
    /// over its keys here is allowed.
    /// </summary>
    private void OnDestroy()
    {
        EventClass.RemoveListener(SToCEventCode.Ans_CPInfoUpdate, new DelegateSessionData(this._receiveCPInfoUpdate));
        EventClass.RemoveListener(SToCEventCode.Ans_RefreshTeamScore, new DelegateSessionData(this._receiveRefreshTeamScore));
        EventClass.RemoveListener(SToCEventCode.Ans_ReplenishmentStatus, new DelegateSessionData(this._receiveReplenishmentStatusInfo));
        EventClass.RemoveListener(SToCEventCode.Ans_PlayerBattleInfo, new DelegateSessionData(this._receivePlayerBattleInfo));
        EventClass.RemoveListener(SToCEventCode.Ans_Wreck, new DelegateSessionData(this._receiveWreck));
        if ((this._clockID > -1) && (MonoSingleton<TimeSystem>.Instance != null))
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(this._clockID);
        }
        foreach (int pointID in this.PointClockDic.Keys)
        {
            this.RemovePointAddScoreClock(pointID);
        }
        base.StopAllCoroutines();
    }

    /// <summary>
    /// Hides every layout first so that only one parent can end up visible. Battle type 1, or a
    /// scene with no capture points or no contented points, leaves the whole widget area hidden.
    /// </summary>
    private void InitContentedPoints(int battleType)
    {
        this.AddPoints.SetActive(false);
        this.OnePointParent.gameObject.SetActive(false);
        this.TwoPointParent.gameObject.SetActive(false);
        this.ThreePointParent.gameObject.SetActive(false);
        this.FourPointParent.gameObject.SetActive(false);
        this.FivePointParent.gameObject.SetActive(false);
        this.SixPointParent.gameObject.SetActive(false);
        this.SevenPointParent.gameObject.SetActive(false);
        if (battleType != 1)
        {
            if (Wars_SceneManage._ins != null)
            {
                if (Wars_SceneManage._ins.capturePointInfoList.Count == 0)
                {
                    return;
                }
                if (Wars_SceneManage._ins.contentedPointInfoList.Count == 0)
                {
                    return;
                }
                this.AddPoints.SetActive(true);
                RectTransform component = this.AddPoints.GetComponent<RectTransform>();
                // Battle type 2 also shows the team icon row, and here the widget block sits 37
                // units lower.
                if (battleType == 2)
                {
                    component.anchoredPosition = new Vector2(0f, -37f);
                }
                else
                {
                    component.anchoredPosition = new Vector2(0f, 0f);
                }
                // Picks the layout prefab by the number of contented points; counts from one to
                // seven each have their own parent.
                switch (Wars_SceneManage._ins.contentedPointInfoList.Count)
                {
                    case 1:
                        this.curPointTransParent = this.OnePointParent;
                        break;

                    case 2:
                        this.curPointTransParent = this.TwoPointParent;
                        break;

                    case 3:
                        this.curPointTransParent = this.ThreePointParent;
                        break;

                    case 4:
                        this.curPointTransParent = this.FourPointParent;
                        break;

                    case 5:
                        this.curPointTransParent = this.FivePointParent;
                        break;

                    case 6:
                        this.curPointTransParent = this.SixPointParent;
                        break;

                    case 7:
                        this.curPointTransParent = this.SevenPointParent;
                        break;
                }
                this.curPointTransParent.gameObject.SetActive(true);
                // Enumerating a Transform yields all of its direct children, including inactive
                // ones. Each child is activated and its CapturePointStateCtrl is kept in order.
                foreach (Transform transform2 in this.curPointTransParent)
                {
                    if (transform2 != null)
                    {
                        this.capturePointUIObj.Add(transform2.GetComponent<CapturePointStateCtrl>());
                        transform2.gameObject.SetActive(true);
                    }
                }
                // Pairs point i with child i, so the chosen parent must have at least as many
                // children carrying CapturePointStateCtrl as there are contented points.
                for (int i = 0; i < Wars_SceneManage._ins.contentedPointInfoList.Count; i++)
                {
                    WarsCapturePointInfo curCapturepoint = Wars_SceneManage._ins.contentedPointInfoList[i];
                    this.capturePointUIObj[i].InitCapturePoint(ref curCapturepoint);
                }
            }
        }
    }

    /// <summary>
    /// Creates one marker for every capture point, not only the contented ones, and skips battle
    /// type 1 and empty point lists.
    /// </summary>
    private void InitScenePointMarkers(int battleType)
    {
        if ((battleType != 1) && (Wars_SceneManage._ins.capturePointInfoList.Count != 0))
        {
            int index = 0;
            this.PointMarkerDic.Clear();
            while (index < Wars_SceneManage._ins.capturePointInfoList.Count)
            {
                GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.PointMarkerPrefab);
                gameObject.transform.SetParent(this.scenePointMarkerParent);
                gameObject.SetActive(true);
                // Markers get a local scale of 35 under scenePointMarkerParent.
                gameObject.transform.localScale = new Vector3(35f, 35f, 35f);
                WarsCapturePointInfo curCapturepoint = Wars_SceneManage._ins.capturePointInfoList[index];
                gameObject.GetComponent<ScenePointStateCtrl>().InitScenePointMarker(ref curCapturepoint);
                // A repeated PointID replaces the dictionary entry, but the earlier marker object
                // stays in the scene.
                if (this.PointMarkerDic.ContainsKey(curCapturepoint.capturePointCfg.PointID))
                {
                    this.PointMarkerDic[curCapturepoint.capturePointCfg.PointID] = gameObject.GetComponent<ScenePointStateCtrl>();
                }
                else
                {
                    this.PointMarkerDic.Add(curCapturepoint.capturePointCfg.PointID, gameObject.GetComponent<ScenePointStateCtrl>());
                }
                index++;
            }
        }
    }

    /// <summary>
    /// The score block is shown only when a score win condition exists. Its y position depends on
    /// the battle type and on whether point widgets sit above it. Battle type 2 uses -459 without
    /// widgets and -548 with them; other types use -425 and -515.
    /// </summary>
    private void InitScore(int battleType)
    {
        this.Score.SetActive(false);
        RectTransform component = this.Score.GetComponent<RectTransform>();
        if (battleType != 1)
        {
            if (Wars_SceneManage._ins.isHaveScoreCon)
            {
                this.Score.SetActive(true);
                if (battleType == 2)
                {
                    if (Wars_SceneManage._ins.contentedPointInfoList.Count == 0)
                    {
                        component.anchoredPosition = new Vector2(-12.5f, -459f);
                    }
                    else
                    {
                        component.anchoredPosition = new Vector2(-12.5f, -548f);
                    }
                }
                else if (Wars_SceneManage._ins.contentedPointInfoList.Count == 0)
                {
                    component.anchoredPosition = new Vector2(-12.5f, -425f);
                }
                else
                {
                    component.anchoredPosition = new Vector2(-12.5f, -515f);
                }
            }
            // Resets both totals to 0. The label text must start as a number because later
            // handlers parse it back with int.Parse. A score of 0 stays below any positive
            // threshold, so no music starts here.
            if (this.Score.activeSelf)
            {
                this.FriendScore = 0;
                this.FriendScoreText.text = this.FriendScore.ToString();
                this.FriendAddScore.gameObject.SetActive(false);
                this.FriendScoreProgress.value = 0f;
                this.EnemyScore = 0;
                this.EnemyScoreText.text = this.EnemyScore.ToString();
                this.EnemyAddScore.gameObject.SetActive(false);
                this.EnemyScoreProgress.value = 0f;
            }
        }
    }

    /// <summary>
    /// Only battle type 2 shows the team row. All slots start hidden, and each one appears as its
    /// player's battle info arrives.
    /// </summary>
    public void InitTeamParent(int battleType)
    {
        if (battleType == 2)
        {
            this.TeamsParent.SetActive(true);
            for (int i = 0; i < this.m_OwnTeamImages.Length; i++)
            {
                this.m_OwnTeamImages[i].gameObject.SetActive(false);
            }
            for (int j = 0; j < this.m_OtherTeamImages.Length; j++)
            {
                this.m_OtherTeamImages[j].gameObject.SetActive(false);
            }
        }
        else
        {
            this.TeamsParent.SetActive(false);
        }
    }

    /// <summary>
    /// Places the shared BattleRemainTime widget at y -26 when a score goal is shown and at y -44
    /// otherwise. It also decides whether the total-score label is visible.
    /// </summary>
    public void InitUpScoreAndTimeContent(int battleType)
    {
        RectTransform component = UIManager.ins.GetCompByName<BattleRemainTime>("BattleRemainTime").GetComponent<RectTransform>();
        this.TimeBg.SetActive(true);
        if (battleType == 1)
        {
            this.ScoreBg.SetActive(false);
            component.anchoredPosition = new Vector2(22f, -44f);
            this.TotalScore.gameObject.SetActive(false);
        }
        else
        {
            this.ScoreBg.SetActive(true);
            WarsMultiPvpCfg warsMultiPvpCfg = Singleton<CfgMgr>.Instance.GetFromUniqueDic<NorneDor.WarsMultiPvpCfg>(CfgType.WarsMultiPvp, Wars_Values.CombatData.BattleSceneID);
            WarsWinConditionCfg unit = null;
            // Stops at the first win condition with ConditionType 3. unit then holds that
            // condition, and its Param0 is the goal.
            for (int i = 0; i < warsMultiPvpCfg.WinCondition.Count; i++)
            {
                unit = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsWinConditionCfg>(CfgType.WarsWinCondition, warsMultiPvpCfg.WinCondition[i]);
                if (unit.ConditionType == 3)
                {
                    Wars_SceneManage._ins.isHaveScoreCon = true;
                    break;
                }
            }
            if (Wars_SceneManage._ins.isHaveScoreCon)
            {
                component.anchoredPosition = new Vector2(22f, -26f);
                this.TotalScore.gameObject.SetActive(true);
                // Example: Param0 "1500" shows the label from stringsDic followed by ":1500", and
                // GoalScore becomes 1500. int.Parse throws if Param0 is not an integer.
                this.TotalScore.text = Wars_Values.stringsDic[0x8d1] + ":" + unit.Param0;
                this.GoalScore = int.Parse(unit.Param0);
            }
            else
            {
                component.anchoredPosition = new Vector2(22f, -44f);
                this.TotalScore.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Fills the team seat icons. A message with bit 7 of status set changes nothing. Bit 6 set
    /// marks the seat's icon as sunk.
    /// </summary>
    private void _receivePlayerBattleInfo(SessionData sd)
    {
        Ans_PlayerBattleInfo data = sd.getData<Ans_PlayerBattleInfo>();
        GamePlayUtility.BitFlagObject status = new GamePlayUtility.BitFlagObject(data.status);
        bool bitStatus = status.GetBitStatus(6);
        if (!status.GetBitStatus(7))
        {
            // The flag is cleared before the player id is checked. If the first message belongs to
            // someone else, an error is logged and m_OwnTeamId keeps its default 0 for every later
            // message.
            if (this.m_IsFirstReceive)
            {
                this.m_IsFirstReceive = false;
                if (sd.getData<Ans_PlayerBattleInfo>().playerID != Wars_Values.p_data.id)
                {
                    DebugHandler.LogError("错误:首个推送的战斗准备信息不是本玩家!");
                }
                else
                {
                    this.m_OwnTeamId = data.team;
                    this.m_OwnTeamImages[0].gameObject.SetActive(true);
                    UIContext.Attach(this.m_OwnTeamImages[0].gameObject, data.seatID);
                    // When the local player is already sunk, the settings panel is told through
                    // _receiveWreck as well. The armor display is then refreshed either way.
                    if (bitStatus)
                    {
                        this.UpdateShipSunk(true, 0);
                        BattleSettingPanel compByName = UIManager.ins.GetCompByName<BattleSettingPanel>("BattleSettingPanel");
                        if (compByName != null)
                        {
                            compByName._receiveWreck();
                        }
                    }
                    ArmorSystem system = UIManager.ins.GetCompByName<ArmorSystem>("ArmorSystem");
                    system.RefreshAromr();
                }
            }
            else if (this.m_OwnTeamId == data.team)
            {
                int index = this.GetIndexInGroup(ref this.m_OwnTeamImages, data.seatID);
                this.m_OwnTeamImages[index].gameObject.SetActive(true);
                UIContext.Attach(this.m_OwnTeamImages[index].gameObject, data.seatID);
                if (bitStatus)
                {
                    this.UpdateShipSunk(true, index);
                }
            }
            else
            {
                int num2 = this.GetIndexInGroup(ref this.m_OtherTeamImages, data.seatID);
                this.m_OtherTeamImages[num2].gameObject.SetActive(true);
                UIContext.Attach(this.m_OtherTeamImages[num2].gameObject, data.seatID);
                if (bitStatus)
                {
                    this.UpdateShipSunk(false, num2);
                }
            }
        }
    }

    /// <summary>
    /// Marks a seat as sunk by hiding the icon's child named "FrontBg". Nothing in this class shows
    /// it again.
    /// </summary>
    private void UpdateShipSunk(bool isOwnTeam, int index)
    {
        Image[] imageArray = isOwnTeam ? this.m_OwnTeamImages : this.m_OtherTeamImages;
        imageArray[index].transform.FindChild("FrontBg").gameObject.SetActive(false);
    }

    /// <summary>
    /// Finds the slot for a seat in two passes. The first returns the slot already attached to
    /// beFindSeatID; the second returns the first slot with no attached seat. Example: slots
    /// holding seats [5, none, none] give 0 for seat 5 and 1 for seat 9. When every slot holds
    /// another seat, it logs an error and returns -1000.
    /// </summary>
    private int GetIndexInGroup(ref Image[] teamImages, int beFindSeatID)
    {
        for (int i = 0; i < teamImages.Length; i++)
        {
            bool success = true;
            int seatID = UIContext.Get<int>(teamImages[i].gameObject, ref success);
            if (success && (seatID == beFindSeatID))
            {
                return i;
            }
        }
        int num2 = -1000;
        for (int j = 0; j < teamImages.Length; j++)
        {
            bool flag2 = true;
            UIContext.Get<int>(teamImages[j].gameObject, ref flag2);
            if (!flag2)
            {
                num2 = j;
                break;
            }
        }
        if (num2 == -1000)
        {
            Debug.LogError("错误:在TeamImages的Length不够");
        }
        return num2;
    }

    /// <summary>
    /// Only battle type 2 tracks wrecks. Local-team slots are searched before enemy slots, and the
    /// first slot whose seat id matches is marked sunk.
    /// </summary>
    private void _receiveWreck(SessionData sd)
    {
        if (Wars_Values.CombatData.battleType == 2)
        {
            Ans_Wreck wreck = sd.getData(typeof(Ans_Wreck)) as Ans_Wreck;
            for (int i = 0; i < this.m_OwnTeamImages.Length; i++)
            {
                bool success = true;
                int seatID = UIContext.Get<int>(this.m_OwnTeamImages[i].gameObject, ref success);
                if (success && (seatID == wreck.wreckSeatID))
                {
                    this.UpdateShipSunk(true, i);
                    return;
                }
            }
            for (int j = 0; j < this.m_OtherTeamImages.Length; j++)
            {
                bool flag2 = true;
                int otherSeatID = UIContext.Get<int>(this.m_OtherTeamImages[j].gameObject, ref flag2);
                if (flag2 && (otherSeatID == wreck.wreckSeatID))
                {
                    this.UpdateShipSunk(false, j);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Handles a point update without reading the session data. The point id comes from
    /// p_data.curPointID, with its current and previous states from occupyPvpInfoDic and
    /// lastOccupyPvpInfoDic. The previous-state dictionary must also contain that id, because it is
    /// read with the indexer.
    /// </summary>
    private void _receiveCPInfoUpdate(SessionData sd)
    {
        Ans_CPInfoUpdate curOccupyInfo = null;
        Ans_CPInfoUpdate lastOccupyInfo = null;
        if (Wars_Values.p_data.occupyPvpInfoDic.ContainsKey(Wars_Values.p_data.curPointID))
        {
            curOccupyInfo = Wars_Values.p_data.occupyPvpInfoDic[Wars_Values.p_data.curPointID];
            lastOccupyInfo = Wars_Values.p_data.lastOccupyPvpInfoDic[Wars_Values.p_data.curPointID];
        }
        if (curOccupyInfo != null)
        {
            // A sound plays only on the change into status 1: the success sound if the local team
            // holds the point, otherwise the occupied sound.
            if ((lastOccupyInfo.status != 1) && (curOccupyInfo.status == 1))
            {
                if (curOccupyInfo.holdTeam == Wars_Values.CombatData.teamID)
                {
                    SourceManager2.ins.PlayAudioSound("UI_SiteSuccess");
                }
                else
                {
                    SourceManager2.ins.PlayAudioSound("UI_OccupiedPoint");
                }
            }
            // Only points that have a widget, meaning the contented points, go on to the widget,
            // sight, shore-gun and score logic below.
            if (this.capturePointUIObj.Count != 0)
            {
                CapturePointStateCtrl curCapturepointCtrl = null;
                WarsCapturePointInfo pointInfo = null;
                for (int i = 0; i < this.capturePointUIObj.Count; i++)
                {
                    if (this.capturePointUIObj[i].pointInfo.capturePointCfg.PointID == Wars_Values.p_data.curPointID)
                    {
                        curCapturepointCtrl = this.capturePointUIObj[i];
                        pointInfo = this.capturePointUIObj[i].pointInfo;
                        break;
                    }
                }
                if (curCapturepointCtrl != null)
                {
                    curCapturepointCtrl.UpdateShow(curOccupyInfo);
                    if (pointInfo.capturePointCfg.Type == 2)
                    {
                        // For type 2 points, otherArr[0] is read as a percentage. For example,
                        // "150" becomes a sight value of 1.5.
                        int num = int.Parse(pointInfo.capturePointCfg.otherArr[0]);
                        float num2 = ((float) num) / 100f;
                        this.DealLightPointDifInfoAboutHoldList(lastOccupyInfo, curOccupyInfo, num2);
                    }
                    if (pointInfo.capturePointCfg.Type == 5)
                    {
                        this.DealShoreGunPointDifInfo(lastOccupyInfo, curOccupyInfo);
                    }
                    // The score clock is updated before ComputeAddScoreSpeed recomputes the "+n"
                    // labels for all points.
                    this.DealAddScoreEvent(pointInfo, curOccupyInfo);
                    this.ComputeAddScoreSpeed();
                }
            }
        }
    }

    /// <summary>
    /// Treats the two hold lists as sets that also have the same length, so order does not matter.
    /// For example, [1,1,2] and [1,2,2] count as the same. Every scalar field must also match.
    /// </summary>
    private bool CompareLastAndCurOccupyInfo(Ans_CPInfoUpdate lastOccupyInfo, Ans_CPInfoUpdate curOccupyInfo)
    {
        bool isSame = false;
        if ((lastOccupyInfo.pointID == curOccupyInfo.pointID)
            && (lastOccupyInfo.holdTeam == curOccupyInfo.holdTeam)
            && (lastOccupyInfo.holdTime == curOccupyInfo.holdTime)
            && (lastOccupyInfo.status == curOccupyInfo.status)
            && (lastOccupyInfo.timeFlag == curOccupyInfo.timeFlag)
            && (lastOccupyInfo.holdList.Count == curOccupyInfo.holdList.Count)
            && lastOccupyInfo.holdList.TrueForAll(t => curOccupyInfo.holdList.Contains(t))
            && curOccupyInfo.holdList.TrueForAll(t => lastOccupyInfo.holdList.Contains(t)))
        {
            isSame = true;
        }
        return isSame;
    }

    /// <summary>
    /// Ignores pushes with more than two teams. An entry with the local team id sets the friendly
    /// score; an entry with any other id sets the enemy score. Example: a score of 400 with a goal
    /// of 1000 puts that progress bar at 0.4.
    /// </summary>
    private void _receiveRefreshTeamScore(SessionData data)
    {
        Ans_RefreshTeamScore score = data.getData<Ans_RefreshTeamScore>();
        int teamID = Wars_Values.CombatData.teamID;
        if (score.battleTeamInfo.Count > 2)
        {
            DebugHandler.LogError("错误:2418 PvpScorePanel._receiveRefreshTeamScore pvp积分推送的队伍组数大于2");
        }
        else
        {
            int num2 = int.Parse(this.FriendScoreText.text);
            int num3 = int.Parse(this.EnemyScoreText.text);
            for (int i = 0; i < score.battleTeamInfo.Count; i++)
            {
                if (score.battleTeamInfo[i].battleTeamID == teamID)
                {
                    num2 = score.battleTeamInfo[i].battleScore;
                    this.FriendScore = num2;
                    this.FriendScoreText.text = this.FriendScore.ToString();
                    if (this.GoalScore != 0)
                    {
                        this.FriendScoreProgress.value = ((float) num2) / ((float) this.GoalScore);
                    }
                }
                else
                {
                    num3 = score.battleTeamInfo[i].battleScore;
                    this.EnemyScore = num3;
                    this.EnemyScoreText.text = this.EnemyScore.ToString();
                    if (this.GoalScore != 0)
                    {
                        this.EnemyScoreProgress.value = ((float) num3) / ((float) this.GoalScore);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sends sight and detection messages for ships entering, staying at or leaving a type 2 point.
    /// value is the sight amount granted to ships of the holding team. Seats missing from playerObj
    /// are skipped.
    /// </summary>
    private void DealLightPointDifInfoAboutHoldList(Ans_CPInfoUpdate lastOccupyInfo, Ans_CPInfoUpdate curOccupyInfo, float value)
    {
        List<int> list = new List<int>();
        List<int> list2 = new List<int>();
        List<int> list3 = new List<int>();
        List<int> list4 = new List<int>();
        // Builds list4 as the union of both hold lists without repeats; the result of
        // GetPlayerSeatID is treated as whether the seat is already in that list.
        for (int i = 0; i < lastOccupyInfo.holdList.Count; i++)
        {
            if (!Wars_SceneManage._ins.GetPlayerSeatID(list4, lastOccupyInfo.holdList[i]))
            {
                list4.Add(lastOccupyInfo.holdList[i]);
            }
        }
        for (int j = 0; j < curOccupyInfo.holdList.Count; j++)
        {
            if (!Wars_SceneManage._ins.GetPlayerSeatID(list4, curOccupyInfo.holdList[j]))
            {
                list4.Add(curOccupyInfo.holdList[j]);
            }
        }
        // Sorts each seat into list3 (in both lists), list (only in the new one) or list2 (only in
        // the old one). Example: last [3,4] and current [4,5] put 4 in list3, 5 in list and 3 in
        // list2.
        for (int k = 0; k < list4.Count; k++)
        {
            bool playerSeatID = Wars_SceneManage._ins.GetPlayerSeatID(lastOccupyInfo.holdList, list4[k]);
            bool flag2 = Wars_SceneManage._ins.GetPlayerSeatID(curOccupyInfo.holdList, list4[k]);
            if (flag2 && playerSeatID)
            {
                list3.Add(list4[k]);
            }
            if (flag2 && !playerSeatID)
            {
                list.Add(list4[k]);
            }
            if (!flag2 && playerSeatID)
            {
                list2.Add(list4[k]);
            }
        }
        // Arrivals at a held point: ships of the holding team get sight, and other ships get
        // detection set to true. At an unheld point, both effects are cleared.
        for (int num2 = 0; num2 < list.Count; num2++)
        {
            Wars_ShipLocalValue shipLocal;
            if (Wars_SceneManage._ins.playerObj.TryGetValue(list[num2], out shipLocal))
            {
                if (curOccupyInfo.status == 1)
                {
                    if (shipLocal.playerTeam == curOccupyInfo.holdTeam)
                    {
                        MesgerEvent.SendMessageEvt<int, float>(MesgerEvent.EventEnum.AddStrongpointSight, shipLocal.seatID, value);
                    }
                    else
                    {
                        MesgerEvent.SendMessageEvt<Wars_ShipLocalValue, bool>(MesgerEvent.EventEnum.StrongpointDistancedetection, shipLocal, true);
                    }
                }
                else
                {
                    MesgerEvent.SendMessageEvt<int, float>(MesgerEvent.EventEnum.AddStrongpointSight, shipLocal.seatID, 0f);
                    MesgerEvent.SendMessageEvt<Wars_ShipLocalValue, bool>(MesgerEvent.EventEnum.StrongpointDistancedetection, shipLocal, false);
                }
            }
        }
        // Ships that stayed are updated only when the point status changed; otherwise their
        // effects are already correct.
        if (lastOccupyInfo.status != curOccupyInfo.status)
        {
            for (int m = 0; m < list3.Count; m++)
            {
                Wars_ShipLocalValue value4;
                if (Wars_SceneManage._ins.playerObj.TryGetValue(list3[m], out value4))
                {
                    if (curOccupyInfo.status == 1)
                    {
                        if (value4.playerTeam == curOccupyInfo.holdTeam)
                        {
                            MesgerEvent.SendMessageEvt<int, float>(MesgerEvent.EventEnum.AddStrongpointSight, value4.seatID, value);
                            MesgerEvent.SendMessageEvt<Wars_ShipLocalValue, bool>(MesgerEvent.EventEnum.StrongpointDistancedetection, value4, false);
                        }
                        else
                        {
                            MesgerEvent.SendMessageEvt<int, float>(MesgerEvent.EventEnum.AddStrongpointSight, value4.seatID, 0f);
                            MesgerEvent.SendMessageEvt<Wars_ShipLocalValue, bool>(MesgerEvent.EventEnum.StrongpointDistancedetection, value4, true);
                        }
                    }
                    else
                    {
                        MesgerEvent.SendMessageEvt<int, float>(MesgerEvent.EventEnum.AddStrongpointSight, value4.seatID, 0f);
                        MesgerEvent.SendMessageEvt<Wars_ShipLocalValue, bool>(MesgerEvent.EventEnum.StrongpointDistancedetection, value4, false);
                    }
                }
            }
        }
        // Ships that left a held point have their own effect removed: sight for the holding team
        // and detection for others. At an unheld point, both are cleared.
        for (int n = 0; n < list2.Count; n++)
        {
            Wars_ShipLocalValue value5;
            if (Wars_SceneManage._ins.playerObj.TryGetValue(list2[n], out value5))
            {
                if (curOccupyInfo.status == 1)
                {
                    if (value5.playerTeam == curOccupyInfo.holdTeam)
                    {
                        MesgerEvent.SendMessageEvt<int, float>(MesgerEvent.EventEnum.AddStrongpointSight, value5.seatID, 0f);
                    }
                    else
                    {
                        MesgerEvent.SendMessageEvt<Wars_ShipLocalValue, bool>(MesgerEvent.EventEnum.StrongpointDistancedetection, value5, false);
                    }
                }
                else
                {
                    MesgerEvent.SendMessageEvt<int, float>(MesgerEvent.EventEnum.AddStrongpointSight, value5.seatID, 0f);
                    MesgerEvent.SendMessageEvt<Wars_ShipLocalValue, bool>(MesgerEvent.EventEnum.StrongpointDistancedetection, value5, false);
                }
            }
        }
    }

    /// <summary>
    /// Returns every ship whose playerTeam differs from curShip's, so a ship with team value 2 is
    /// included too.
    /// </summary>
    public List<Wars_ShipLocalValue> GetEnemyShipLocalValue(Wars_ShipLocalValue curShip)
    {
        List<Wars_ShipLocalValue> list = new List<Wars_ShipLocalValue>();
        for (int i = 0; i < Wars_SceneManage._ins.m_AllShipsList.Count; i++)
        {
            if (Wars_SceneManage._ins.m_AllShipsList[i].playerTeam != curShip.playerTeam)
            {
                list.Add(Wars_SceneManage._ins.m_AllShipsList[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// Acts only when a shore-gun point changes status. It changes the team of that point's AI
    /// ship, found through the seat id of the contented point with the same PointID. If no point
    /// matches, seat 0 is looked up.
    /// </summary>
    private void DealShoreGunPointDifInfo(Ans_CPInfoUpdate lastOccupyInfo, Ans_CPInfoUpdate curOccupyInfo)
    {
        if (lastOccupyInfo.status != curOccupyInfo.status)
        {
            int seatId = 0;
            for (int i = 0; i < Wars_SceneManage._ins.contentedPointInfoList.Count; i++)
            {
                if (Wars_SceneManage._ins.contentedPointInfoList[i].capturePointCfg.PointID == curOccupyInfo.pointID)
                {
                    seatId = Wars_SceneManage._ins.contentedPointInfoList[i].seatID;
                }
            }
            Wars_ShipLocalValue valueAI = null;
            if (curOccupyInfo.status == 1)
            {
                if (Wars_SceneManage._ins.playerObj.TryGetValue(seatId, out valueAI))
                {
                    if (curOccupyInfo.holdTeam == NFLSceneManager.player.playerTeam)
                    {
                        valueAI.playerTeam = NFLSceneManager.player.playerTeam;
                    }
                    else
                    {
                        // When the other side holds the point, the ship takes the other of teams 0
                        // and 1. A local team value outside 0 and 1 gives 0.
                        int num3 = 0;
                        if (NFLSceneManager.player.playerTeam == 0)
                        {
                            num3 = 1;
                        }
                        else if (NFLSceneManager.player.playerTeam == 1)
                        {
                            num3 = 0;
                        }
                        valueAI.playerTeam = num3;
                    }
                    if (valueAI.isOwner)
                    {
                        Wars_SceneManage._ins.ChangeShoreGunShipAIEnemys(valueAI, false);
                    }
                }
            }
            else
            {
                // An unheld shore gun gets team 2. Only the instance that owns the AI ship updates
                // its enemy targets.
                if (Wars_SceneManage._ins.playerObj.TryGetValue(seatId, out valueAI))
                {
                    valueAI.playerTeam = 2;
                    if (valueAI.isOwner)
                    {
                        Wars_SceneManage._ins.ChangeShoreGunShipAIEnemys(valueAI, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sums scoreArr[0] over points whose status is 1 and whose scoreArr has exactly two entries.
    /// The sum is split by the config's TeamID rather than by holdTeam. Example: two friendly
    /// points worth 10 and 5 show "+15", and a side with a total of 0 has its label hidden.
    /// </summary>
    private void ComputeAddScoreSpeed()
    {
        int num = 0;
        int num2 = 0;
        for (int i = 0; i < Wars_SceneManage._ins.capturePointInfoList.Count; i++)
        {
            if ((Wars_SceneManage._ins.capturePointInfoList[i].capturePointCfg.scoreArr.Count == 2) && (Wars_SceneManage._ins.capturePointInfoList[i].Status == 1))
            {
                if (Wars_SceneManage._ins.capturePointInfoList[i].capturePointCfg.TeamID == Wars_Values.CombatData.teamID)
                {
                    num += Wars_SceneManage._ins.capturePointInfoList[i].capturePointCfg.scoreArr[0];
                }
                else
                {
                    num2 += Wars_SceneManage._ins.capturePointInfoList[i].capturePointCfg.scoreArr[0];
                }
            }
        }
        if (num != 0)
        {
            if (!this.FriendAddScore.gameObject.activeSelf)
            {
                this.FriendAddScore.gameObject.SetActive(true);
            }
            this.FriendAddScore.text = "+" + num.ToString();
        }
        else
        {
            this.FriendAddScore.gameObject.SetActive(false);
        }
        if (num2 != 0)
        {
            if (!this.EnemyAddScore.gameObject.activeSelf)
            {
                this.EnemyAddScore.gameObject.SetActive(true);
            }
            this.EnemyAddScore.text = "+" + num2.ToString();
        }
        else
        {
            this.EnemyAddScore.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Points without score data are ignored. A status 1 with nextAddScoreTime at or after the
    /// current server time arms the point's clock at that time, and status 0 cancels it. A past
    /// time, or any other status, leaves the clock unchanged.
    /// </summary>
    private void DealAddScoreEvent(WarsCapturePointInfo curCapturePointInfo, Ans_CPInfoUpdate curOuccupyInfo)
    {
        if (curCapturePointInfo.capturePointCfg.scoreArr.Count != 0)
        {
            double ticks = MonoSingleton<TimeSystem>.Instance.GetServerTime();
            if (curOuccupyInfo.status == 1)
            {
                if (curOuccupyInfo.nextAddScoreTime >= ticks)
                {
                    this.SetPointAddScoreClock(curCapturePointInfo, curOuccupyInfo.nextAddScoreTime, true);
                }
            }
            else if (curOuccupyInfo.status == 0)
            {
                this.RemovePointAddScoreClock(curCapturePointInfo.capturePointCfg.PointID);
            }
        }
    }

    /// <summary>
    /// Reuses the point's clock from PointClockDic, creating it the first time. isTimeStamp chooses
    /// whether timeValue is an absolute AlarmTime or a CountSeconds delay. The clock is then
    /// registered with TimeSystem again.
    /// </summary>
    private void SetPointAddScoreClock(WarsCapturePointInfo curCapturePointInfo, int timeValue, bool isTimeStamp)
    {
        TimeSystem.AlarmClock clock = null;
        if (!this.PointClockDic.TryGetValue(curCapturePointInfo.capturePointCfg.PointID, out clock))
        {
            TimeSystem.AlarmClock item = new TimeSystem.AlarmClock();
            this.PointClockDic.Add(curCapturePointInfo.capturePointCfg.PointID, item);
            clock = item;
        }
        if (isTimeStamp)
        {
            clock.AlarmTime = timeValue;
        }
        else
        {
            clock.CountSeconds = timeValue;
        }
        clock.TickType = TimeSystem.AlarmClock.AlarmTickType.ByEnd;
        clock.TimeUpCallback = new TimeSystem.TimerDelegate(this._timeUpCallBack2);
        clock.TimeUpArg = curCapturePointInfo;
        clock.RemoveAlarmCallback = new TimeSystem.RemoveTimerDelegate(this._removeClockCallBack2);
        MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref clock);
    }

    /// <summary>
    /// Adds scoreArr[0] to the side chosen by the config's TeamID, starting from the number shown
    /// in that side's label. It then rearms the clock with scoreArr[1] seconds. Example: scoreArr
    /// [10, 5] adds 10 at the server time and then 10 every 5 seconds, until status 0 removes the
    /// clock.
    /// </summary>
    private void _timeUpCallBack2(double timeLeft, object extraArg)
    {
        WarsCapturePointInfo info = extraArg as WarsCapturePointInfo;
        int num = int.Parse(this.FriendScoreText.text);
        int num2 = int.Parse(this.EnemyScoreText.text);
        if (info.capturePointCfg.TeamID == Wars_Values.CombatData.teamID)
        {
            int num3 = num + info.capturePointCfg.scoreArr[0];
            this.FriendScore = num3;
            if (this.FriendScoreText != null)
            {
                this.FriendScoreText.text = this.FriendScore.ToString();
            }
            if (this.GoalScore != 0)
            {
                this.FriendScoreProgress.value = ((float) num3) / ((float) this.GoalScore);
            }
        }
        else
        {
            int num4 = num2 + info.capturePointCfg.scoreArr[0];
            this.EnemyScore = num4;
            if (this.EnemyScoreText != null)
            {
                this.EnemyScoreText.text = this.EnemyScore.ToString();
            }
            if (this.GoalScore != 0)
            {
                this.EnemyScoreProgress.value = ((float) num4) / ((float) this.GoalScore);
            }
        }
        this.SetPointAddScoreClock(info, info.capturePointCfg.scoreArr[1], false);
    }

    private void _removeClockCallBack2(int id)
    {
    }

    /// <summary>
    /// Unregisters the point's clock only if it has a valid id; the dictionary entry stays so
    /// SetPointAddScoreClock can reuse it.
    /// </summary>
    private void RemovePointAddScoreClock(int pointID)
    {
        TimeSystem.AlarmClock clock = null;
        if (this.PointClockDic.TryGetValue(pointID, out clock) && ((clock.ID > -1) && (MonoSingleton<TimeSystem>.Instance != null)))
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(clock.ID);
        }
    }

    /// <summary>
    /// Works on a deep copy of the message and reacts only to the local player's seat. Status 0
    /// stores the supply end time in player data. Status 1 hides the slider and refills the ship's
    /// ammunition. Other statuses are ignored.
    /// </summary>
    private void _receiveReplenishmentStatusInfo(SessionData sd)
    {
        Ans_ReplenishmentStatus status = Singleton<CommonFunc>.Instance.DeepClone<Ans_ReplenishmentStatus>(sd.getData<Ans_ReplenishmentStatus>());
        if (status.seatID == NFLSceneManager.player.seatID)
        {
            if (status.replenishmentStatus == 0)
            {
                Wars_Values.p_data.PlayerReplenishmentEndTime = status.replenishmentEndTime;
            }
            else if (status.replenishmentStatus == 1)
            {
                this.ReplemtSlider.gameObject.SetActive(false);
                if (Wars_SceneManage._ins != null)
                {
                    Wars_SceneManage._ins.ResetShipBulletCounts(NFLSceneManager.player);
                }
            }
        }
    }

    /// <summary>
    /// Removes any running supply clock first, so at most one is registered. -1 or an end time
    /// already past hides the slider. A future end time starts a clock that ticks each second. Any
    /// other value of 0 or below only removes the old clock.
    /// </summary>
    private void OnReplenishmentTimeChangeEvent(int value)
    {
        if (this._clockID > -1)
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(this._clockID);
        }
        if (value == -1)
        {
            this.ReplemtSlider.gameObject.SetActive(false);
            this.isInit = true;
        }
        else if (value > 0)
        {
            double serverTime = MonoSingleton<TimeSystem>.Instance.GetServerTime();
            if (value < serverTime)
            {
                this.ReplemtSlider.gameObject.SetActive(false);
                this.isInit = true;
            }
            else
            {
                this.isInit = true;
                this.clock = new TimeSystem.AlarmClock();
                this.clock.AlarmTime = value;
                this.clock.TickCallback = new TimeSystem.TimerDelegate(this._timeTickCallBack);
                this.clock.TickType = TimeSystem.AlarmClock.AlarmTickType.BySec;
                this.clock.TimeUpCallback = new TimeSystem.TimerDelegate(this._timeUpCallBack);
                this.clock.RemoveAlarmCallback = new TimeSystem.RemoveTimerDelegate(this._removeClockCallBack);
                this._clockID = MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref this.clock);
            }
        }
    }

    /// <summary>
    /// Only the first tick after a restart matters. It records the seconds left as the slider's
    /// length and resets progress to 0, so the slider is then driven by frame time in Update.
    /// </summary>
    private void _timeTickCallBack(double timeLeft, object extraArg)
    {
        if (this.isInit)
        {
            this.goalTime = timeLeft;
            this.isInit = false;
            this.ReplemtSlider.value = 0f;
            this.timer = 0f;
        }
    }

    /// <summary>
    /// While a supply clock runs, the slider is shown and filled as timer / goalTime. Example: with
    /// 30 seconds left at the first tick, it reaches 1 after 30 seconds of frames and then stops
    /// changing. When goalTime is 0, the check fails and no division happens.
    /// </summary>
    private void Update()
    {
        if (!this.isInit)
        {
            if (!this.ReplemtSlider.gameObject.activeSelf)
            {
                this.ReplemtSlider.gameObject.SetActive(true);
            }
            this.timer += Time.deltaTime;
            if (this.timer <= this.goalTime)
            {
                this.ReplemtSlider.value = this.timer / ((float) this.goalTime);
            }
        }
    }

    private void _timeUpCallBack(double timeLeft, object extraArg)
    {
        this.ReplemtSlider.gameObject.SetActive(false);
        this.isInit = true;
    }

    /// <summary>
    /// Clears _clockID only if it names the removed clock, so removing an older clock cannot lose
    /// the id of a newer one.
    /// </summary>
    private void _removeClockCallBack(int id)
    {
        if (this._clockID == id)
        {
            this._clockID = -1;
        }
    }

    /// <summary>
    /// Fades the score block, the active point layout and the team row: alpha 0 to 1 to show them,
    /// 1 to 0 to hide them. Parts that are inactive are left as they are.
    /// </summary>
    public void ShowCapturePanel(bool isTrue)
    {
        if (isTrue)
        {
            if (this.Score.activeSelf)
            {
                UITween.ins.ChangeObjAlpha(this.Score, 0f, 1f, 0.0001f);
            }
            if ((this.curPointTransParent != null) && this.curPointTransParent.gameObject.activeSelf)
            {
                UITween.ins.ChangeObjAlpha(this.curPointTransParent.gameObject, 0f, 1f, 0.0001f);
            }
            if (this.TeamsParent.gameObject.activeSelf)
            {
                UITween.ins.ChangeObjAlpha(this.TeamsParent.gameObject, 0f, 1f, 0.0001f);
            }
        }
        else
        {
            if (this.Score.activeSelf)
            {
                UITween.ins.ChangeObjAlpha(this.Score, 1f, 0f, 0.0001f);
            }
            if ((this.curPointTransParent != null) && this.curPointTransParent.gameObject.activeSelf)
            {
                UITween.ins.ChangeObjAlpha(this.curPointTransParent.gameObject, 1f, 0f, 0.0001f);
            }
            if (this.TeamsParent.gameObject.activeSelf)
            {
                UITween.ins.ChangeObjAlpha(this.TeamsParent.gameObject, 1f, 0f, 0.0001f);
            }
        }
    }
}
