/*
 * Drives the pre-battle screen for either a mission or a PVP map. It reads mission and battle
 * configs, lists the selectable maps and the player's docked ships, and shows costs, win
 * conditions and rewards. It also sends enter, gather, ready, kick, invite and sweep requests to
 * the server. m_MapInfo is the shared selection that nearly every step reads and rewrites:
 * SetWhichBattle must fill it before SetVisible(true) runs Init, which calls InitData, then the
 * map buttons, then InitShow and Show. Team changes pushed by the server rerun Init with the
 * current selection kept. Sweep results come back through a coroutine that reveals one result row
 * per sweep interval.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NorneDor;
using UnityEngine;
using UnityEngine.UI;

public class BattleStartPanel : BaseUIClass
{
    /// <summary>
    /// Name of the mission or PVP battle currently on screen; Show sets it from the selected config
    /// each time it runs.
    /// </summary>
    public string CurSelectBattleName { get; set; }
    /// <summary>
    /// Current selection shared by every method here. missionIdOrPvpBattleType holds a mission ID
    /// when type is Mission and a battle type when type is PVP. Reset sets it to null on hide, so
    /// SetWhichBattle must run before the panel is shown again.
    /// </summary>
    private BattleModeSelectPanel.BattleMapInfo m_MapInfo;
    /// <summary>
    /// True when the player's team info exists and lists at least one member; worked out again on
    /// every InitData.
    /// </summary>
    private bool m_IsHasTeam;
    /// <summary>
    /// True when the team member whose memberID is 0 has this player's ID. InitData only writes it
    /// when a team exists.
    /// </summary>
    private bool m_IsLeader;

    public Text m_OilAmountText;
    public Text m_SilverAmountText;
    public GameObject m_ReturnBtn;

    public Text m_TitleText;
    public GameObject m_PuTongSelectObj;
    public GameObject m_EMengSelectObj;
    public GameObject m_BattleMaskObj;
    public GameObject m_MissionPart;
    public GameObject m_PuTongBtn;
    public GameObject m_EMengBtn;
    public RectTransform m_MissionSelectTrans;
    public Transform[] m_MissionBtnsTransList;
    public GameObject m_PvpPart;
    public RectTransform m_PvpSelectTrans;
    public Transform[] m_PvpBtnsTransList;

    public RectTransform m_ShipStateListTrans;
    public Transform m_ShipStateItem;
    public Transform m_ShipStateGridTrans;
    public RectTransform m_ShipSelectListTrans;
    public GameObject m_ShipItemPrefab;
    public RectTransform m_ShipItemParent;
    public RectTransform m_ShipSelectTrans;

    public Text m_TongGuanText;
    public Text m_MaxNumText;
    public Text[] m_FinishConTextList;
    public Text m_BattleDesc;
    public Transform m_MissionGetParent;
    public Transform m_PvpGetParent;
    public Text m_SilverCostText;
    public Text m_OilCostText;
    public GameObject m_StartBattleBtn;
    public GameObject m_GatherBtn;
    public GameObject m_PrepareBtn;
    public GameObject m_CancelBtn;

    /// <summary>
    /// Set once the leader has sent a gather request. TeamLeaderChangeBattle only tells the server
    /// about a map change after this; Reset clears it on hide.
    /// </summary>
    private bool m_IsLeaderClickedGatherBtn = false;
    /// <summary>
    /// Number of drop entries in the selected mission's package, set by Show. Gather, ready, start
    /// and sweep compare it with the free item slots and ask for confirmation when there are fewer
    /// slots.
    /// </summary>
    private int m_MayGetPropAmount = 0;

    /// <summary>
    /// Fuel cost of the selected mission, copied from its TipFuel in Show.
    /// </summary>
    private int m_CostOilAmount = 0;
    /// <summary>
    /// Silver cost of the selected mission or PVP battle, copied in Show.
    /// </summary>
    private int m_CostSilverAmount = 0;

    /// <summary>
    /// Text colour of the selected difficulty tab; the other tab gets MissionTypeBtnNormalColor.
    /// </summary>
    private Color MissionTypeBtnSelectColor = Color.white;
    private Color MissionTypeBtnNormalColor = new Color(0.784f, 0.843f, 0.871f);

    /// <summary>
    /// Member slots of the team view; UpdateShowTeamShips fills one slot per team member, in the
    /// order of the team's member list.
    /// </summary>
    public RectTransform[] m_ShipStateItemList;

    /// <summary>
    /// False only for a real team battle. InitData sets it true for a solo player, for a leader
    /// with fewer than two members, and for a member who did not open the panel from a gather.
    /// </summary>
    private bool m_IsSingleBattle = true;

    /// <summary>
    /// Missions with DifficultyID 1, sorted by ID; the index in this list matches the index of the
    /// mission button.
    /// </summary>
    private List<WarsMissionCfg> m_PuTongCfgList = new List<WarsMissionCfg>();

    /// <summary>
    /// Missions with DifficultyID 2, sorted by ID, used when the second difficulty tab is shown.
    /// </summary>
    private List<WarsMissionCfg> m_EMengCfgList = new List<WarsMissionCfg>();

    /// <summary>
    /// Battle configs whose GameType is PVP, sorted by Order; the index matches the PVP button
    /// index.
    /// </summary>
    private List<WarsBattleCfg> m_PvpCfgList = new List<WarsBattleCfg>();

    /// <summary>
    /// Chooses which difficulty list ShowMissionBtns draws from.
    /// </summary>
    private bool m_isShowPuTong = true;

    /// <summary>
    /// Mission button that currently holds the selection marker; SetMissionSelectTrans uses it to
    /// restore the old button's Num colour and to skip reselecting the same button.
    /// </summary>
    private Transform m_LastSelectMissionTrans;

    public GameObject m_TopMaskObj;

    /// <summary>
    /// Dock index last chosen in this panel; -1 means none. It is sent as dockID when entering a
    /// battle, and SetVisible(false) clears it.
    /// </summary>
    private int m_LastSelectDockId = -1;
    /// <summary>
    /// The down and up anchored positions that the ship state list and ship select list tween
    /// between.
    /// </summary>
    private Vector2 m_ShipStateListDownPos = new Vector2(0, -21.7f);
    private Vector2 m_ShipStateListUpPos = new Vector2(0, -21.7f);
    private Vector2 m_ShipSelectListDownPos = new Vector2(312.4f, 199.8f);
    private Vector2 m_ShipSelectListUpPos = new Vector2(312.4f, 398.72f);
    public float m_TweenPosTime = 0.4f;
    /// <summary>
    /// The Over flags are false while a tween runs; the AtDown flags record which end each list
    /// last reached. Clicks on ships and on the state item are ignored until both tweens are over.
    /// </summary>
    private bool m_IsTweenShipStateListOver = true;
    private bool m_IsTweenShipSelectListOver = true;
    private bool m_IsTweenShipStateListAtDown = true;
    private bool m_IsTweenShipSelectListAtDown = true;

    /// <summary>
    /// memberID picked from the kick button's context, held until the confirm box calls
    /// KickMemberConfirm.
    /// </summary>
    private int m_WillKickMemID = 0;

    public RectTransform m_CurPlayerFlagBK;
    public GameObject m_InviteMemberUI;
    public InputField m_InviteMemberID;
    public GameObject m_InviteMemCancel;
    public GameObject m_InviteMemClose;
    public GameObject m_InviteMemConfirm;

    public GameObject m_WipeBtn1;
    public GameObject m_WipeObj;
    public Text m_WipeTitle;
    public GameObject m_WipeCloseBtn;
    public GameObject m_WipeOutGetItemPrefab;
    public Transform m_WipeGetListGrid;
    public GameObject m_WipeMinusBtn;
    public Text m_WipeTimesText;
    public GameObject m_WipePlusBtn;
    public Text m_WipeNowHaveJuan;
    public Text m_WipeNowHaveOil;
    public Text m_WipeCostJuan;
    public Text m_WipeCostOil;
    public Text m_WipeWaitTime;
    public GameObject m_WipeBtn2;
    public GameObject m_WipeOtherObj;

    /// <summary>
    /// Result rows cloned into the sweep result grid; they are destroyed when the window closes or
    /// a new sweep result arrives.
    /// </summary>
    private List<GameObject> m_CloneItemList = new List<GameObject>();
    /// <summary>
    /// Number of sweeps requested, kept between MWipeAmountMin and MWipeAmountMax by the minus and
    /// plus buttons.
    /// </summary>
    private int m_WipeTimes;
    private const int MInitWipeAmout = 1;
    private const int MWipeAmountMin = 1;
    private const int MWipeAmountMax = 10;
    /// <summary>
    /// Config ID of the item whose count GetItemCount reports as the sweep ticket stock; the sweep
    /// cost is checked against that count.
    /// </summary>
    private const int MWipeJuanCfgId = 33901;
    /// <summary>
    /// Ticket count cached by InitShowWipeWindow; OnClickWipeBtn2 checks the cost against this
    /// value.
    /// </summary>
    private int m_WipeJuanAmount;
    /// <summary>
    /// Config of the mission being swept. It is set when the sweep window opens and cleared when it
    /// closes, so the cost, wait-time and sweep-result code only works while the window is open.
    /// </summary>
    private WarsMissionCfg m_MissionCfg;

    public GameObject m_FastOilBtn;
    public GameObject m_FastSilverBtn;

    void Awake()
    {
        // Button and network listeners are attached once for the object's lifetime and removed in
        // OnDestroy, so they stay attached while the panel is hidden.
        AddDelegate();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Stores the caller's map info as the selection; it must run before SetVisible(true) because
    /// Init reads m_MapInfo.type at once.
    /// </summary>
    public void SetWhichBattle(BattleModeSelectPanel.BattleMapInfo mapInfo)
    {
        m_MapInfo = mapInfo;
    }

    /// <summary>
    /// Builds a new selection of the given mode; InitData then fills in the first config of that
    /// mode as the default entry.
    /// </summary>
    public void SetWhichBattle(BattleMode type)
    {
        m_MapInfo = new BattleModeSelectPanel.BattleMapInfo();
        m_MapInfo.type = type;
    }

    /// <summary>
    /// Showing hides the return panel and the cancel-ready button, then runs a full Init that picks
    /// default selections. Hiding puts the ship marker back, clears the selection and lists, then
    /// deactivates the panel.
    /// </summary>
    public override void SetVisible(bool isVisible)
    {
        if (isVisible)
        {
            gameObject.SetActive(true);
            UIManager.ins.GetCompByName<ReturnPanel>("ReturnPanel").SetVisible(false);
            m_CancelBtn.SetActive(false);
            Init(false);
        }
        else
        {
            // Clearing the last dock makes the next ShowAtFirst treat the stored dock as a fresh
            // choice.
            m_LastSelectDockId = -1;
            ResetShipSelectIconPos();
            Reset();
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Moves both ship lists straight to their down positions without tweening and marks them as
    /// down, so the next open starts in the collapsed layout.
    /// </summary>
    private void Reset()
    {
        m_MapInfo = null;
        m_isShowPuTong = true;

        m_ShipStateListTrans.anchoredPosition = m_ShipStateListDownPos;
        m_ShipSelectListTrans.anchoredPosition = m_ShipSelectListDownPos;
        m_IsTweenShipStateListAtDown = true;
        m_IsTweenShipSelectListAtDown = true;

        m_IsLeaderClickedGatherBtn = false;
    }

    /// <summary>
    /// 只是还原，而不是弹到SetActive(false)时去
    /// </summary>
    private void ResetShipSelectIconPos()
    {
        // 将这个物体设置为选择物体的子物体
        m_ShipSelectTrans.SetParent(m_ShipSelectListTrans);

        // The marker may have been parented to a ship item with other transforms, so the rotation
        // and scale are reset after reparenting.
        m_ShipSelectTrans.localEulerAngles = Vector3.zero;
        m_ShipSelectTrans.localScale = Vector3.one;

        // Hidden until SetShipSelectParent places it on a ship again.
        m_ShipSelectTrans.gameObject.SetActive(false);
    }

    /// <summary>
    /// isFromServerEventMgr is true when a server team update triggers the rebuild. In that case
    /// the existing selection is kept and only the view is redrawn; from SetVisible the default map
    /// is chosen again.
    /// </summary>
    private void Init(bool isFromServerEventMgr)
    {
        InitData(isFromServerEventMgr);

        // Only the part that matches the battle mode is visible.
        m_MissionPart.SetActive(m_MapInfo.type == BattleMode.Mission);
        m_PvpPart.SetActive(m_MapInfo.type == BattleMode.PVP);
        if (m_MapInfo.type == BattleMode.Mission)
        {
            // The returned index is the last opened mission in the list, or -1 when none is open.
            // In that case button 0 gets the marker.
            int defaultSelectIndex = ShowMissionBtns(isFromServerEventMgr);
            // A rebuild from the server or a gather keeps the marker that InitData already placed
            // on the gathered mission.
            if (!isFromServerEventMgr && !m_MapInfo.isFromGather)
            {
                SetMissionSelectTrans(m_MissionBtnsTransList[defaultSelectIndex == -1 ? 0 : defaultSelectIndex]);
            }
        }
        else
        {
            ShowPvpBtns();
        }

        InitShow();
    }

    private void InitData(bool isFromServerEventMgr)
    {
        // Starts as single; the team branch below can turn it into a team battle.
        m_IsSingleBattle = true;
        m_IsHasTeam = Wars_Values.p_data.teamInfo != null && Wars_Values.p_data.teamInfo.members.Count > 0;
        if (m_IsHasTeam)
        {
            for (int i = 0; i < Wars_Values.p_data.teamInfo.members.Count; i++)
            {
                // memberID 0 marks the leader's entry; only that entry decides the leader flag and
                // the single or team state.
                if (Wars_Values.p_data.teamInfo.members[i].memberID == 0)
                {
                    m_IsLeader = Wars_Values.p_data.teamInfo.members[i].playerID == Wars_Values.p_data.id;
                    if (m_IsLeader)
                    {
                        // Example: a leader with 3 members gives Count 3, so this is false and the
                        // screen works as a team battle.
                        m_IsSingleBattle = Wars_Values.p_data.teamInfo.members.Count < 2;
                    }
                    else
                    {
                        m_IsSingleBattle = !m_MapInfo.isFromGather;
                    }
                    break;
                }
            }
        }

        // The mask covers the selection only for a member who came from a gather, so they cannot
        // change the leader's chosen map.
        m_BattleMaskObj.SetActive(!m_IsLeader && m_MapInfo.isFromGather);


        if (m_MapInfo.type == BattleMode.Mission)
        {
            // Copies all mission configs into a list so they can be split by difficulty and sorted
            // by ID.
            Dictionary<int, WarsMissionCfg> dic = Singleton<CfgMgr>.Instance.GetUniqueDic<WarsMissionCfg>(CfgType.WarsMission);

            List<WarsMissionCfg> tempCfgList = new List<WarsMissionCfg>();
            foreach (KeyValuePair<int, WarsMissionCfg> c in dic)
            {
                tempCfgList.Add(c.Value);
            }

            m_PuTongCfgList = tempCfgList.FindAll(t => t.DifficultyID == 1);
            m_EMengCfgList = tempCfgList.FindAll(t => t.DifficultyID == 2);
            tempCfgList = null;

            m_PuTongCfgList.Sort((WarsMissionCfg x, WarsMissionCfg y) => { return x.ID.CompareTo(y.ID); });
            m_EMengCfgList.Sort((WarsMissionCfg x, WarsMissionCfg y) => { return x.ID.CompareTo(y.ID); });

            // Without a gather, the first normal mission becomes the starting selection;
            // ShowMissionBtns later moves it to the last opened one.
            if (!m_MapInfo.isFromGather)
            {
                // A server-triggered rebuild skips this so that the player's current choice
                // survives.
                if (!isFromServerEventMgr)
                {
                    m_MapInfo.missionIdOrPvpBattleType = m_PuTongCfgList[0].ID;
                    m_MapInfo.desc = m_PuTongCfgList[0].Desc;
                    m_MapInfo.iconPath = m_PuTongCfgList[0].IconPath;
                    m_MapInfo.name = m_PuTongCfgList[0].Name;
                    m_MapInfo.nationID = m_PuTongCfgList[0].NationID;
                    m_PuTongSelectObj.SetActive(true);
                    m_EMengSelectObj.SetActive(false);
                    m_PuTongSelectObj.transform.parent.Find("Text").GetComponent<Text>().color = MissionTypeBtnSelectColor;
                    m_EMengSelectObj.transform.parent.Find("Text").GetComponent<Text>().color = MissionTypeBtnNormalColor;

                    SetMissionSelectTrans(m_MissionBtnsTransList[0]);
                }
            }
            else
            {
                // With a gather, the leader's mission ID decides the tab and the button. Its index
                // in the matching difficulty list gives the button that receives the marker.
                WarsMissionCfg missionCfg = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsMissionCfg>(CfgType.WarsMission, m_MapInfo.missionIdOrPvpBattleType);
                if (missionCfg.DifficultyID == 1)
                {
                    m_isShowPuTong = true;
                    m_PuTongSelectObj.SetActive(true);
                    m_EMengSelectObj.SetActive(false);
                    m_PuTongSelectObj.transform.parent.Find("Text").GetComponent<Text>().color = MissionTypeBtnSelectColor;
                    m_EMengSelectObj.transform.parent.Find("Text").GetComponent<Text>().color = MissionTypeBtnNormalColor;
                    int index = m_PuTongCfgList.FindIndex(t => t.ID == missionCfg.ID);
                    SetMissionSelectTrans(m_MissionBtnsTransList[index]);
                }
                else
                {
                    m_isShowPuTong = false;
                    m_PuTongSelectObj.SetActive(false);
                    m_EMengSelectObj.SetActive(true);
                    m_PuTongSelectObj.transform.parent.Find("Text").GetComponent<Text>().color = MissionTypeBtnNormalColor;
                    m_EMengSelectObj.transform.parent.Find("Text").GetComponent<Text>().color = MissionTypeBtnSelectColor;
                    int index = m_EMengCfgList.FindIndex(t => t.ID == missionCfg.ID);
                    SetMissionSelectTrans(m_MissionBtnsTransList[index]);
                }
            }
        }
        else if (m_MapInfo.type == BattleMode.PVP)
        {
            Dictionary<int, WarsBattleCfg> dic = Singleton<CfgMgr>.Instance.GetUniqueDic<WarsBattleCfg>(CfgType.WarsBattle);

            // Rebuilt on every InitData because the PVP list is an instance field that would
            // otherwise keep entries from the last visit.
            m_PvpCfgList.Clear();
            foreach (KeyValuePair<int, WarsBattleCfg> c in dic)
            {
                if (c.Value.GameType == BattleMode.PVP)
                {
                    m_PvpCfgList.Add(c.Value);
                }
            }
            // Sorted by Order, so button i shows the i-th PVP battle in that order.
            m_PvpCfgList.Sort((WarsBattleCfg x, WarsBattleCfg y) => { return x.Order.CompareTo(y.Order); });

            if (!m_MapInfo.isFromGather)
            {
                if (!isFromServerEventMgr)
                {
                    // For PVP the battle type, not an ID, is stored as the selection, and no
                    // nation applies, so nationID is 0.
                    m_MapInfo.missionIdOrPvpBattleType = m_PvpCfgList[0].BattleType;
                    m_MapInfo.nationID = 0;
                    m_MapInfo.iconPath = m_PvpCfgList[0].Icon;
                    m_MapInfo.name = m_PvpCfgList[0].Name;
                    m_MapInfo.desc = m_PvpCfgList[0].Desc;

                    SetPvpSelectTrans(m_PvpBtnsTransList[0]);
                }
            }
            else
            {
                // Finds the button index of the battle type the leader gathered for.
                int index = m_PvpCfgList.FindIndex(t => t.BattleType == m_MapInfo.missionIdOrPvpBattleType);
                SetPvpSelectTrans(m_PvpBtnsTransList[index]);
            }
        }
    }

    /// <summary>
    /// Chooses which action buttons are visible, then redraws everything through Show. A solo
    /// player gets start and sweep. A single team battle gives them to the leader only. A team
    /// battle gives the leader gather or start, gives a gathered member ready or cancel, and gives
    /// other members nothing.
    /// </summary>
    private void InitShow()
    {
        // Hides every member slot first; UpdateShowTeamShips turns the needed ones back on for
        // team battles.
        ResetShipStateList();

        if (!m_IsHasTeam)
        {
            m_GatherBtn.SetActive(false);
            m_PrepareBtn.SetActive(false);

            m_StartBattleBtn.SetActive(true);

            m_WipeBtn1.SetActive(true);
        }
        else
        {
            if (m_IsSingleBattle)
            {
                m_GatherBtn.SetActive(false);
                m_PrepareBtn.SetActive(false);

                m_StartBattleBtn.SetActive(m_IsLeader);

                m_WipeBtn1.SetActive(m_IsLeader);
            }
            else
            {
                m_WipeBtn1.SetActive(false);

                if (m_IsLeader)
                {
                    // The leader's own status decides the button: status 1 shows start instead of
                    // gather.
                    bool canEnterBattle = Wars_Values.p_data.teamInfo.members.Find(t => t.memberID == 0).status == 1;
                    m_GatherBtn.SetActive(!canEnterBattle);
                    m_StartBattleBtn.SetActive(canEnterBattle);

                    m_PrepareBtn.SetActive(false);
                    m_CancelBtn.SetActive(false);
                }
                else if (m_MapInfo.isFromGather)
                {
                    m_GatherBtn.SetActive(false);
                    // A member whose own status is already 3 sees cancel instead of ready.
                    if (Wars_Values.p_data.teamInfo.members.Find(t => t.playerID == Wars_Values.p_data.id).status == 3)
                    {
                        m_PrepareBtn.SetActive(false);
                        m_CancelBtn.SetActive(true);
                    }
                    else
                    {
                        m_PrepareBtn.SetActive(true);
                        m_CancelBtn.SetActive(false);
                    }

                    m_StartBattleBtn.SetActive(false);
                }
                else
                {
                    m_GatherBtn.SetActive(false);
                    m_PrepareBtn.SetActive(false);

                    m_StartBattleBtn.SetActive(false);
                }
            }
        }


        // Sweeping only applies to missions, so PVP always hides the sweep button after the checks
        // above.
        if (m_MapInfo.type == BattleMode.PVP)
        {
            m_WipeBtn1.SetActive(false);
        }

        Show();
    }

    /// <summary>
    /// Fills each mission button from the current difficulty list and locks the ones not yet
    /// opened. Buttons past the end of the list show the placeholder text with a -1 ID, which
    /// OnClickMissionBtn ignores. When the selection is free to change, it takes the data of each
    /// opened mission in turn, so it ends on the last opened one. Example: with missions 0 to 2
    /// open and 3 locked, it returns 2.
    /// </summary>
    private int ShowMissionBtns(bool isFromServerEventMgr)
    {
        int defaultSelectIndex = -1;

        for (int i = 0; i < m_MissionBtnsTransList.Length; i++)
        {
            if (m_isShowPuTong)
            {
                if (i < m_PuTongCfgList.Count)
                {
                    m_MissionBtnsTransList[i].Find("Name").GetComponent<Text>().text = m_PuTongCfgList[i].Name;
                    // The mission ID stored on the click area is what OnClickMissionBtn reads
                    // back.
                    UIContext.Attach(m_MissionBtnsTransList[i].Find("ClickBK").gameObject, m_PuTongCfgList[i].ID);
                    bool isOpened = IsMissionOpened(m_MapInfo.type, m_PuTongCfgList[i].ID);
                    m_MissionBtnsTransList[i].Find("Lock").gameObject.SetActive(!isOpened);
                    m_MissionBtnsTransList[i].Find("Num").gameObject.SetActive(isOpened);

                    if (!m_MapInfo.isFromGather && !isFromServerEventMgr && isOpened)
                    {
                        m_MapInfo.missionIdOrPvpBattleType = m_PuTongCfgList[i].ID;
                        m_MapInfo.desc = m_PuTongCfgList[i].Desc;
                        m_MapInfo.iconPath = m_PuTongCfgList[i].IconPath;
                        m_MapInfo.name = m_PuTongCfgList[i].Name;
                        m_MapInfo.nationID = m_PuTongCfgList[i].NationID;

                        defaultSelectIndex = i;
                    }
                }
                else
                {
                    m_MissionBtnsTransList[i].Find("Name").GetComponent<Text>().text = Wars_Values.stringsDic[2156]; //待开启...
                    UIContext.Attach(m_MissionBtnsTransList[i].Find("ClickBK").gameObject, -1);

                }
            }
            else
            {
                if (i < m_EMengCfgList.Count)
                {
                    m_MissionBtnsTransList[i].Find("Name").GetComponent<Text>().text = m_EMengCfgList[i].Name;
                    UIContext.Attach(m_MissionBtnsTransList[i].Find("ClickBK").gameObject, m_EMengCfgList[i].ID);
                    bool isOpened = IsMissionOpened(m_MapInfo.type, m_EMengCfgList[i].ID);
                    m_MissionBtnsTransList[i].Find("Lock").gameObject.SetActive(!isOpened);
                    m_MissionBtnsTransList[i].Find("Num").gameObject.SetActive(isOpened);
                    if (!m_MapInfo.isFromGather && !isFromServerEventMgr && isOpened)
                    {
                        m_MapInfo.missionIdOrPvpBattleType = m_EMengCfgList[i].ID;
                        m_MapInfo.desc = m_EMengCfgList[i].Desc;
                        m_MapInfo.iconPath = m_EMengCfgList[i].IconPath;
                        m_MapInfo.name = m_EMengCfgList[i].Name;
                        m_MapInfo.nationID = m_EMengCfgList[i].NationID;

                        defaultSelectIndex = i;
                    }
                }
                else
                {
                    m_MissionBtnsTransList[i].Find("Name").GetComponent<Text>().text = Wars_Values.stringsDic[2156]; //待开启...
                    UIContext.Attach(m_MissionBtnsTransList[i].Find("ClickBK").gameObject, -1);
                }
            }
        }
        return defaultSelectIndex;
    }

    /// <summary>
    /// Non-mission modes always count as opened. A mission is open only when every prerequisite
    /// mission ID is in the completed list and the player level reaches RequiredPlayerLv.
    /// isShowTips adds an error message for the first failed check.
    /// </summary>
    private bool IsMissionOpened(BattleMode battleType, int missionID, bool isShowTips = false)
    {
        if (battleType == BattleMode.Mission)
        {
            WarsMissionCfg missionCfg = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsMissionCfg>(CfgType.WarsMission, missionID);
            List<int> preMissionIDList = missionCfg.PreMissionIDList;
            for (int j = 0; j < preMissionIDList.Count; j++)
            {
                // Each prerequisite is checked in order, and the first missing one returns false
                // before the level check runs.
                if (!Wars_Values.p_data.CompletedMissionList.Exists(t => t == preMissionIDList[j]))
                {
                    if (isShowTips)
                    {
                        string msg = Wars_Values.stringsDic[655];
                        MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(msg);
                    }
                    return false;
                }
            }

            if (Wars_Values.p_data.p_level < missionCfg.RequiredPlayerLv)
            {
                if (isShowTips)
                {
                    // The required level is placed into string 656 by StringReplaceDigit.
                    string msg = GamePlayUtility.StringReplaceDigit(656, missionCfg.RequiredPlayerLv.ToString());
                    MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(msg);
                }
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Fills PVP buttons in the sorted order and attaches each battle type; spare buttons get the
    /// placeholder text and -1.
    /// </summary>
    private void ShowPvpBtns()
    {
        for (int i = 0; i < m_PvpBtnsTransList.Length; i++)
        {
            if (i < m_PvpCfgList.Count)
            {
                m_PvpBtnsTransList[i].Find("Name").GetComponent<Text>().text = m_PvpCfgList[i].Name;
                UIContext.Attach(m_PvpBtnsTransList[i].Find("ClickBK").gameObject, m_PvpCfgList[i].BattleType);
            }
            else
            {
                m_PvpBtnsTransList[i].Find("Name").GetComponent<Text>().text = Wars_Values.stringsDic[2156]; //待开启...
                UIContext.Attach(m_PvpBtnsTransList[i].Find("ClickBK").gameObject, -1);
            }
        }
    }

    private void ResetShipStateList()
    {
        for (int i = 0; i < m_ShipStateItemList.Length; i++)
        {
            m_ShipStateItemList[i].gameObject.SetActive(false);
        }
    }

    private void AddDelegate()
    {
        // The return button uses onClickNoSound because OnClickReturnBtn plays its own click
        // sound.
        UGUIListener.Get(m_ReturnBtn).onClickNoSound = OnClickReturnBtn;

        UGUIListener.Get(m_PuTongBtn).onClick = OnClickPuTongBtn;
        UGUIListener.Get(m_EMengBtn).onClick = OnClickEMengBtn;
        for (int i = 0; i < m_MissionBtnsTransList.Length; i++)
        {
            // Every mission and PVP button shares one handler, which tells the buttons apart by
            // the ID attached to their ClickBK object.
            UGUIListener.Get(m_MissionBtnsTransList[i].Find("ClickBK").gameObject).onClick = OnClickMissionBtn;
        }

        for (int i = 0; i < m_PvpBtnsTransList.Length; i++)
        {
            UGUIListener.Get(m_PvpBtnsTransList[i].Find("ClickBK").gameObject).onClick = OnClickPvpBtn;
        }

        UGUIListener.Get(m_ShipStateItem.gameObject).onClick = OnClickShipStateItem;

        UGUIListener.Get(m_GatherBtn).onClick = OnClickGatherBtn;
        UGUIListener.Get(m_PrepareBtn).onClick = OnClickPrepareBtn;
        // Start is added with += to any handler already on the button, unlike the other buttons,
        // which replace theirs.
        UGUIListener.Get(m_StartBattleBtn).onClick += OnClickStartBattleBtn;
        UGUIListener.Get(m_CancelBtn).onClick = OnClickCancelPrepareBtn;
        UGUIListener.Get(m_CurPlayerFlagBK.gameObject).onClick = OnClickShipStateItem;

        UGUIListener.Get(m_InviteMemConfirm).onClick = OnClickInviteMembConfirm;
        UGUIListener.Get(m_InviteMemCancel).onClick = OnClickInviteMembCancel;
        UGUIListener.Get(m_InviteMemClose).onClick = OnClickInviteMembCancel;

        UGUIListener.Get(m_WipeBtn1).onClick = OnClickWipeBtn1;
        UGUIListener.Get(m_WipeCloseBtn).onClick = OnClickWipeCloseBtn;
        UGUIListener.Get(m_WipeMinusBtn).onClick = OnClickWipeMinusBtn;
        UGUIListener.Get(m_WipePlusBtn).onClick = OnClickWipePlusBtn;
        UGUIListener.Get(m_WipeBtn2).onClick = OnClickWipeBtn2;

        AddNetworkEvent();

        UGUIListener.Get(m_FastOilBtn).onClick = OnClickFastOilBtn;
        UGUIListener.Get(m_FastSilverBtn).onClick = OnClickFastSilverBtn;


        // Long press on one of the three reward icons shows the item tip; releasing hides it.
        for (int i = 0; i < 3; i++)
        {
            string itemName = "Item" + i.ToString();
            GameObject itemObj = m_MissionGetParent.Find(itemName).gameObject;
            Transform icon = itemObj.transform.Find("Icon");
            UGUIListener.Get(icon.gameObject).onLongPress = _longPressMissionGetIcon;
            UGUIListener.Get(icon.gameObject).onLongPressUp = _longPressMissionGetIconUp;
        }
    }

    /// <summary>
    /// Undoes AddDelegate when the object is destroyed, including the network events.
    /// </summary>
    private void RemoveDelegate()
    {
        UGUIListener.Get(m_ReturnBtn).onClickNoSound = null;

        UGUIListener.Get(m_PuTongBtn).onClick = null;
        UGUIListener.Get(m_EMengBtn).onClick = null;
        for (int i = 0; i < m_MissionBtnsTransList.Length; i++)
        {
            UGUIListener.Get(m_MissionBtnsTransList[i].Find("ClickBK").gameObject).onClick = null;
        }

        for (int i = 0; i < m_PvpBtnsTransList.Length; i++)
        {
            UGUIListener.Get(m_PvpBtnsTransList[i].Find("ClickBK").gameObject).onClick = null;
        }

        UGUIListener.Get(m_GatherBtn).onClick = null;
        UGUIListener.Get(m_PrepareBtn).onClick = null;
        UGUIListener.Get(m_StartBattleBtn).onClick = null;
        UGUIListener.Get(m_CancelBtn).onClick = null;
        UGUIListener.Get(m_CurPlayerFlagBK.gameObject).onClick = null;


        UGUIListener.Get(m_InviteMemConfirm).onClick = null;
        UGUIListener.Get(m_InviteMemCancel).onClick = null;
        UGUIListener.Get(m_InviteMemClose).onClick = null;

        UGUIListener.Get(m_WipeBtn1).onClick = null;
        UGUIListener.Get(m_WipeCloseBtn).onClick = null;
        UGUIListener.Get(m_WipeMinusBtn).onClick = null;
        UGUIListener.Get(m_WipePlusBtn).onClick = null;
        UGUIListener.Get(m_WipeBtn2).onClick = null;


        RemoveNetworkEvent();


        UGUIListener.Get(m_FastOilBtn).onClick = null;
        UGUIListener.Get(m_FastSilverBtn).onClick = null;

        for (int i = 0; i < 3; i++)
        {
            string itemName = "Item" + i.ToString();
            GameObject itemObj = m_MissionGetParent.Find(itemName).gameObject;
            Transform icon = itemObj.transform.Find("Icon");
            UGUIListener.Get(icon.gameObject).onLongPress = null;
            UGUIListener.Get(icon.gameObject).onLongPressUp = null;
        }
    }


    /// <summary>
    /// Server events for team ship changes, player info changes and sweep results and errors.
    /// </summary>
    private void AddNetworkEvent()
    {
        EventClass.OnTeamShipChanged += _receiveTeamShipChanged;
        EventClass.AddListener(SToCEventCode._2015PlayerWarsInfoChg, _receivePlayerWarsInfoChg);

        EventClass.AddListener(SToCEventCode._2424SweepMission, _receiveSweepMission);
        EventClass.AddErrorListener(SToCEventCode._2424SweepMission, _receiveSweepMissionError);
    }

    private void RemoveNetworkEvent()
    {
        EventClass.OnTeamShipChanged -= _receiveTeamShipChanged;
        EventClass.RemoveListener(SToCEventCode._2015PlayerWarsInfoChg, _receivePlayerWarsInfoChg);

        EventClass.RemoveListener(SToCEventCode._2424SweepMission, _receiveSweepMission);
        EventClass.RemoveErrorListener(SToCEventCode._2424SweepMission, _receiveSweepMissionError);
    }

    void OnDestroy()
    {
        RemoveDelegate();
    }


    /// <summary>
    /// A leader with a team only sends a status change to the server, with bit and option both 0,
    /// and the panel itself stays open. A solo or single-battle player goes back to the mode
    /// selection. A team member sends the same request only while their status is 1.
    /// </summary>
    private void OnClickReturnBtn(GameObject obj)
    {
        DebugHandler.Log("OnClickReturnBtn");
        if (m_IsHasTeam && m_IsLeader)
        {
            //通知给其它队伍成员
            NetManager.Send(new MsgClass.Req_TeamMemberChangeStatus() { bit = 0, option = 0 }, CToSEventCode._2013TeamMemberChangeStatus, null);
            DebugHandler.Log("战斗开始界面中,队长点了返回按钮,已通知给其它成员");
        }
        else
        {
            if (m_IsSingleBattle)
            {
                SetVisible(false);
                UIManager.ins.GetCompByName<BattleModeSelectPanel>("BattleModeSelectPanel").SetVisible(true);
            }
            else
            {
                if (Wars_Values.p_data.teamInfo.members.Find(t => t.playerID == Wars_Values.p_data.id).status == 1)
                {
                    NetManager.Send(new MsgClass.Req_TeamMemberChangeStatus() { bit = 0, option = 0 }, CToSEventCode._2013TeamMemberChangeStatus, null);
                }
            }
        }

        SourceManager2.ins.PlayAudioSound("Click2");
    }

    private void OnClickGatherBtn(GameObject obj)
    {
        DebugHandler.Log("OnClickGatherBtn");

        // Gathering is blocked when BattleConditionCheck fails; the true argument lets it show its
        // own message.
        if (!Singleton<CommonFunc>.Instance.BattleConditionCheck(m_MapInfo, true))
        {
            return;
        }

        if (m_MapInfo.type == BattleMode.Mission)
        {
            // Missions can drop items, so fewer free item slots than drop entries asks for
            // confirmation first; PVP sends without this check.
            int count = Wars_Values.p_data.GetEmptySlotByType(GoodsType.ITEM);
            if (count < m_MayGetPropAmount)
            {
                MessageBox.Show(new MessageBoxInfo()
                {
                    contentStr = Wars_Values.stringsDic[628],
                    isShowCancel = true,
                    okDelegate = TeamLeaderSendGather
                });
            }
            else
            {
                TeamLeaderSendGather();
            }
        }
        else if (m_MapInfo.type == BattleMode.PVP)
        {
            TeamLeaderSendGather();
        }
    }

    /// <summary>
    /// Encodes the battle for the server. A mission sends the mode as battleType plus the mission
    /// ID; PVP sends the stored battle type as battleType and -1 as missionID. Returns true so the
    /// message box can treat it as an ok handler.
    /// </summary>
    private bool TeamLeaderSendGather()
    {
        MsgClass.Req_GatherAllTeamMember req = new MsgClass.Req_GatherAllTeamMember();
        if (m_MapInfo.type == BattleMode.Mission)
        {
            req.battleType = (int)m_MapInfo.type;
            req.missionID = m_MapInfo.missionIdOrPvpBattleType;
        }
        else if (m_MapInfo.type == BattleMode.PVP)
        {
            req.battleType = m_MapInfo.missionIdOrPvpBattleType;//这里是战斗类型，BattleType
            req.missionID = -1;
        }
        req.nationID = m_MapInfo.nationID;

        NetManager.Send(req, CToSEventCode._2042GatherAllTeamMember, null);
        DebugHandler.Log("队长已发出集合通知");
        // From now on, map changes by the leader are sent through TeamLeaderChangeBattle.
        m_IsLeaderClickedGatherBtn = true;

        return true;
    }

    /// <summary>
    /// A member without a weapon cannot ready up. Otherwise the same bag-space confirmation as for
    /// gathering applies before the ready request.
    /// </summary>
    private void OnClickPrepareBtn(GameObject obj)
    {
        if (Singleton<CommonFunc>.Instance.IsNotHasAWeapon())
        {
            return;
        }

        if (m_MapInfo.type == BattleMode.Mission)
        {
            int count = Wars_Values.p_data.GetEmptySlotByType(GoodsType.ITEM);
            if (count < m_MayGetPropAmount)
            {
                MessageBox.Show(new MessageBoxInfo()
                {
                    contentStr = Wars_Values.stringsDic[628],
                    isShowCancel = true,
                    okDelegate = TeamMemberSendPrepare
                });
            }
            else
            {
                TeamMemberSendPrepare();
            }
        }
        else if (m_MapInfo.type == BattleMode.PVP)
        {
            TeamMemberSendPrepare();
        }
    }

    private bool TeamMemberSendPrepare()
    {
        DebugHandler.Log("OnClickPrepareBtn");
        // Bit 1 with option 1 asks to set ready; the cancel handler sends option 0.
        NetManager.Send(new MsgClass.Req_TeamMemberChangeStatus() { bit = 1, option = 1 }, CToSEventCode._2013TeamMemberChangeStatus, null);
        DebugHandler.Log("战斗开始界面中,队员已发送准备通知");

        // Swaps the buttons at once, without waiting for the server reply.
        m_PrepareBtn.SetActive(false);
        m_CancelBtn.SetActive(true);

        return true;
    }

    private void OnClickCancelPrepareBtn(GameObject obj)
    {
        DebugHandler.Log("OnClickPrepareBtn");
        NetManager.Send(new MsgClass.Req_TeamMemberChangeStatus() { bit = 1, option = 0 }, CToSEventCode._2013TeamMemberChangeStatus, null);
        DebugHandler.Log("战斗开始界面中,队员已发送取消准备通知");

        m_PrepareBtn.SetActive(true);
        m_CancelBtn.SetActive(false);
    }

    /// <summary>
    /// In a team battle, every member other than the leader must have status 3, otherwise an error
    /// is shown and nothing is sent. In a single battle the general battle condition check applies
    /// instead. Then missions go through StartMission, with a bag-space confirmation in single
    /// battles, and PVP goes through StartPVP.
    /// </summary>
    private void OnClickStartBattleBtn(GameObject obj)
    {
        DebugHandler.Log("OnClickStartBattleBtn");
        if (!m_IsSingleBattle)
        {
            bool canEnterBattle = true;
            for (int i = 0; i < Wars_Values.p_data.teamInfo.members.Count; i++)
            {
                // The leader, with memberID 0, is not checked here.
                if (Wars_Values.p_data.teamInfo.members[i].memberID != 0)
                {
                    if (Wars_Values.p_data.teamInfo.members[i].status != 3)
                    {
                        canEnterBattle = false;
                        break;
                    }
                }
            }
            if (!canEnterBattle)
            {
                string needAllPrepareStr = Wars_Values.stringsDic[648];
                MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(needAllPrepareStr);
                return;
            }
        }
        else
        {
            if (!Singleton<CommonFunc>.Instance.BattleConditionCheck(m_MapInfo, true))
            {
                return;
            }
        }

        if (m_MapInfo.type == BattleMode.Mission)
        {


            if (m_IsSingleBattle)
            {
                int count = Wars_Values.p_data.GetEmptySlotByType(GoodsType.ITEM);
                if (count < m_MayGetPropAmount)
                {
                    MessageBox.Show(new MessageBoxInfo()
                    {
                        contentStr = Wars_Values.stringsDic[628],
                        isShowCancel = true,
                        okDelegate = ConfirmGotoMission,
                        cancelDelegate = CancelGotoMission,
                    });
                }
                else
                {
                    StartMission();
                }

            }
            else
            {
                StartMission();
            }

        }
        else if (m_MapInfo.type == BattleMode.PVP)
        {
            StartPVP();
        }
    }

    /// <summary>
    /// OK handler of the bag-space box; returning true lets the box close.
    /// </summary>
    private bool ConfirmGotoMission()
    {
        StartMission();
        return true;
    }

    private bool CancelGotoMission()
    {
        return true;
    }

    /// <summary>
    /// Sends the mode, the dock chosen here, the mission's nation and the mission ID.
    /// </summary>
    private void StartMission()
    {
        OnReqEnterBattle((int)m_MapInfo.type, m_LastSelectDockId, m_MapInfo.nationID, m_MapInfo.missionIdOrPvpBattleType);
    }

    private void StartPVP()
    {
        // PVP sends its battle type as battleType and -1 for both nation and mission.
        OnReqEnterBattle(m_MapInfo.missionIdOrPvpBattleType, m_LastSelectDockId, -1, -1);
    }

    private void OnReqEnterBattle(int battleType, int dockID, int nationID, int missionID)
    {
        // After sending, a waiting box of type EnterBattle is shown.
        NetManager.Send(new MsgClass.Req_EnterBattle() { battleType = battleType, dockID = dockID, nationID = nationID, missionID = missionID }, CToSEventCode._2400EnterBattle, null);
        DebugHandler.Log("已发送EnterBattle请求到服务器");
        Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.EnterBattle);
    }

    //*******************************Show*******************************

    private void Show()
    {
        m_MissionPart.SetActive(m_MapInfo.type == BattleMode.Mission);
        m_PvpPart.SetActive(m_MapInfo.type == BattleMode.PVP);

        // Fuel and silver totals are refreshed on every Show.
        m_OilAmountText.text = Wars_Values.p_data.p_fuel.ToString();
        m_SilverAmountText.text = Wars_Values.p_data.p_moneyN.ToString();

        if (m_MapInfo.type == BattleMode.Mission)
        {
            // The maximum team size comes from the mission config or from the matching PVP config.
            m_MaxNumText.text = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsMissionCfg>(CfgType.WarsMission, m_MapInfo.missionIdOrPvpBattleType).MaxTeamMember.ToString();
        }
        else
        {
            WarsBattleCfg cfg = m_PvpCfgList.Find(t => t.BattleType == m_MapInfo.missionIdOrPvpBattleType);
            if (cfg != null)
            {
                m_MaxNumText.text = cfg.TeamPlayerMaxNum.ToString();
            }
            else
            {
                Debug.LogError("错误:WarsBattleCfg中找不到ServerID为" + Wars_Values.p_data.serverID + "且battleType为" + m_MapInfo.missionIdOrPvpBattleType + "的配置信息");
            }
        }

        if (m_MapInfo.type == BattleMode.Mission)
        {
            m_TitleText.text = Wars_Values.stringsDic[669];
            m_BattleDesc.text = m_MapInfo.desc;

            WarsMissionCfg misCfg = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsMissionCfg>(CfgType.WarsMission, m_MapInfo.missionIdOrPvpBattleType);
            CurSelectBattleName = misCfg.Name;

            m_TongGuanText.text = Wars_Values.stringsDic[622];
            string winNecText = string.Empty;
            // Only three win condition rows exist; any condition past the third is logged and not
            // shown.
            if (misCfg.WinConIDList.Count > 3)
            {
                DebugHandler.LogError("Error:WinCondition Amount is more than 3");
            }
            for (int j = 0; j < 3; j++)
            {
                if (j < misCfg.WinConIDList.Count)
                {
                    int winConID = misCfg.WinConIDList[j];
                    // The condition config is looked up by ID, and CommonFunc turns it into the
                    // row text.
                    WarsWinConditionCfg winConCfg = Singleton<CfgMgr>.Instance.GetUniqueDic<WarsWinConditionCfg>(CfgType.WarsWinCondition)[winConID];

                    m_FinishConTextList[j].text = Singleton<CommonFunc>.Instance.GetWinConditionStr(winConCfg);
                    m_FinishConTextList[j].transform.parent.gameObject.SetActive(true);
                }
                else
                {
                    m_FinishConTextList[j].transform.parent.gameObject.SetActive(false);
                }
            }

            // The first three entries of the mission's drop package are shown as icons; unused
            // slots are hidden, and the whole group is hidden when the package is empty.
            int dropPackageID = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsMissionCfg>(CfgType.WarsMission, m_MapInfo.missionIdOrPvpBattleType).DropPackageID;
            List<WarsPackageGoodsCfg> packageGoodsList = Singleton<CfgMgr>.Instance.GetFromMultipleDic<WarsPackageGoodsCfg>(CfgType.WarsPackageGoods, dropPackageID);
            for (int i = 0; i < 3; i++)
            {
                string itemName = "Item" + i.ToString();
                GameObject itemObj = m_MissionGetParent.Find(itemName).gameObject;

                if (i < packageGoodsList.Count)
                {
                    string iconName = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsItemCfg>(CfgType.WarsItem, packageGoodsList[i].GoodsID).ItemData.IconID;

                    itemObj.SetActive(true);
                    itemObj.transform.Find("Icon").GetComponent<RawImage>().texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, iconName) as Texture;
                }
                else
                {
                    itemObj.SetActive(false);
                }
            }

            m_MissionGetParent.gameObject.SetActive(packageGoodsList.Count > 0);
            m_PvpGetParent.gameObject.SetActive(false);

            // Drop entry count, not total item count, is what the bag-space checks compare with.
            m_MayGetPropAmount = packageGoodsList.Count;

            // A cost row appears only when that cost is above 0.
            m_SilverCostText.transform.parent.gameObject.SetActive(misCfg.CostSilver > 0);
            if (misCfg.CostSilver > 0)
            {
                m_SilverCostText.text = misCfg.CostSilver.ToString();
            }
            m_CostSilverAmount = misCfg.CostSilver;

            m_OilCostText.transform.parent.gameObject.SetActive(misCfg.TipFuel > 0);
            if (misCfg.TipFuel > 0)
            {
                m_OilCostText.text = misCfg.TipFuel.ToString();
            }
            m_CostOilAmount = misCfg.TipFuel;
        }
        else
        {
            m_TitleText.text = Wars_Values.stringsDic[670];
            m_BattleDesc.text = m_MapInfo.desc;

            WarsBattleCfg cfg = m_PvpCfgList.Find(t => t.BattleType == m_MapInfo.missionIdOrPvpBattleType);

            CurSelectBattleName = cfg.Name;

            m_TongGuanText.text = Wars_Values.stringsDic[623];

            // Only battle types 2 and 4 set win condition text here, with two rows each and the
            // third hidden.
            if (m_MapInfo.missionIdOrPvpBattleType == 2)
            {
                m_FinishConTextList[0].text = Wars_Values.stringsDic[665];
                m_FinishConTextList[0].transform.parent.gameObject.SetActive(true);
                m_FinishConTextList[1].text = Wars_Values.stringsDic[666];
                m_FinishConTextList[1].transform.parent.gameObject.SetActive(true);
                m_FinishConTextList[2].transform.parent.gameObject.SetActive(false);
            }
            else if (m_MapInfo.missionIdOrPvpBattleType == 4)
            {
                m_FinishConTextList[0].text = Wars_Values.stringsDic[667];
                m_FinishConTextList[0].transform.parent.gameObject.SetActive(true);
                m_FinishConTextList[1].text = Wars_Values.stringsDic[668];
                m_FinishConTextList[1].transform.parent.gameObject.SetActive(true);
                m_FinishConTextList[2].transform.parent.gameObject.SetActive(false);
            }

            m_MissionGetParent.gameObject.SetActive(false);
            m_PvpGetParent.gameObject.SetActive(true);
            // The two PVP reward icons follow the config's silver and medal flags.
            m_PvpGetParent.Find("Item0").gameObject.SetActive(cfg.IsGetSilver);
            m_PvpGetParent.Find("Item1").gameObject.SetActive(cfg.IsGetMedal);

            m_SilverCostText.transform.parent.gameObject.SetActive(cfg.TipNormalMoney > 0);
            if (cfg.TipNormalMoney > 0)
            {
                m_SilverCostText.text = cfg.TipNormalMoney.ToString();
            }
            m_CostSilverAmount = cfg.TipNormalMoney;

            // PVP shows no fuel cost row.
            m_OilCostText.transform.parent.gameObject.SetActive(false);
        }

        // The ship list is rebuilt on every Show; team slots are drawn only for team battles.
        ShowCanUsedShipIndexs();

        if (!m_IsSingleBattle)
        {
            UpdateShowTeamShips();
        }
    }

    /// <summary>
    /// Draws one slot per team member. Leaders can kick, invite and see member states; each
    /// member's slot shows a level tag, the short name, and a ship icon once the ship is known.
    /// </summary>
    private void UpdateShowTeamShips()
    {
        // In a team battle the single-player ship item is replaced by the member slots.
        m_ShipStateItem.gameObject.SetActive(false);
        for (int i = 0; i < m_ShipStateItemList.Length; i++)
        {
            if (i < Wars_Values.p_data.teamInfo.members.Count)
            {
                // The current player's slot gets the flag background moved into it, drawn on top
                // of the slot's children.
                if (Wars_Values.p_data.teamInfo.members[i].playerID == Wars_Values.p_data.id)
                {
                    m_CurPlayerFlagBK.SetParent(m_ShipStateItemList[i]);
                    m_CurPlayerFlagBK.anchoredPosition = Vector2.zero;
                    Singleton<CommonFunc>.Instance.NormalizeTrans(m_CurPlayerFlagBK);
                    m_CurPlayerFlagBK.SetAsLastSibling();
                }

                m_ShipStateItemList[i].gameObject.SetActive(true);
                m_ShipStateItemList[i].Find("MemberInfo").gameObject.SetActive(true);
                m_ShipStateItemList[i].Find("InviteMember").gameObject.SetActive(false);

                string shortName = Singleton<CommonFunc>.Instance.GetShortName2(Wars_Values.p_data.teamInfo.members[i].playerName);
                // Example: level 12 gives "[Lv12]" followed by the short name.
                string playerName = "[Lv" + Wars_Values.p_data.teamInfo.members[i].playerLv + "]" + shortName;
                m_ShipStateItemList[i].Find("MemberInfo/PlayerName").GetComponent<Text>().text = playerName;
                // The leader's slot moves to the first position and always shows its ship icon,
                // without kick button or state text.
                if (Wars_Values.p_data.teamInfo.members[i].memberID == 0)
                {
                    //是队长
                    m_ShipStateItemList[i].SetAsFirstSibling();
                    m_ShipStateItemList[i].Find("MemberInfo/Leader").gameObject.SetActive(true);
                    m_ShipStateItemList[i].Find("MemberInfo/Leader/LeaderIcon").gameObject.SetActive(true);
                    m_ShipStateItemList[i].Find("MemberInfo/Leader/DeleteBtn").gameObject.SetActive(false);
                    m_ShipStateItemList[i].Find("MemberInfo/StateLine").gameObject.SetActive(false);
                    m_ShipStateItemList[i].Find("MemberInfo/State").gameObject.SetActive(false);
                    Wars_ObjectData data = Wars_Values.ShipInfo(Wars_Values.p_data.teamInfo.members[i].shipClass);
                    Texture iconTexture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Ship, data.objectIcon) as Texture;
                    m_ShipStateItemList[i].Find("MemberInfo/Icon").GetComponent<RawImage>().texture = iconTexture;
                }
                else
                {
                    //非队长
                    m_ShipStateItemList[i].Find("MemberInfo/Leader").gameObject.SetActive(m_IsLeader);
                    m_ShipStateItemList[i].Find("MemberInfo/Leader/LeaderIcon").gameObject.SetActive(false);
                    if (m_IsLeader)
                    {
                        m_ShipStateItemList[i].Find("MemberInfo/Leader/DeleteBtn").gameObject.SetActive(true);
                        // The member's memberID is attached to the kick button, so
                        // OnKickMemberSmallBtn knows whom to kick.
                        UGUIListener.Get(m_ShipStateItemList[i].Find("MemberInfo/Leader/DeleteBtn").gameObject).onClick = OnKickMemberSmallBtn;
                        UIContext.Attach(m_ShipStateItemList[i].Find("MemberInfo/Leader/DeleteBtn").gameObject, Wars_Values.p_data.teamInfo.members[i].memberID);
                    }

                    m_ShipStateItemList[i].Find("MemberInfo/StateLine").gameObject.SetActive(true);
                    m_ShipStateItemList[i].Find("MemberInfo/State").gameObject.SetActive(true);
                    m_ShipStateItemList[i].Find("MemberInfo/Leader/LeaderIcon").gameObject.SetActive(false);
                    string state = string.Empty;

                    // Status -1, 0 and 4 hide the ship icon. Status 1 and 3 show it and load the
                    // icon only when shipClass is above 0. Each status uses its own state text.
                    if (Wars_Values.p_data.teamInfo.members[i].status == -1)
                    {
                        m_ShipStateItemList[i].Find("MemberInfo/Icon").gameObject.SetActive(false);
                        //等待队员确认
                        state = Wars_Values.stringsDic[649];
                    }
                    else if (Wars_Values.p_data.teamInfo.members[i].status == 0)
                    {
                        m_ShipStateItemList[i].Find("MemberInfo/Icon").gameObject.SetActive(false);
                        //准备
                        state = Wars_Values.stringsDic[650];
                    }
                    else if(Wars_Values.p_data.teamInfo.members[i].status == 1)
                    {
                        //集合
                        m_ShipStateItemList[i].Find("MemberInfo/Icon").gameObject.SetActive(true);
                        if (Wars_Values.p_data.teamInfo.members[i].shipClass > 0)
                        {
                            Wars_ObjectData data = Wars_Values.ShipInfo(Wars_Values.p_data.teamInfo.members[i].shipClass);
                            Texture iconTexture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Ship, data.objectIcon) as Texture;
                            m_ShipStateItemList[i].Find("MemberInfo/Icon").GetComponent<RawImage>().texture = iconTexture;
                        }
                        state = Wars_Values.stringsDic[651];
                    }
                    else if (Wars_Values.p_data.teamInfo.members[i].status == 3)
                    {
                        //已确认
                        m_ShipStateItemList[i].Find("MemberInfo/Icon").gameObject.SetActive(true);
                        if (Wars_Values.p_data.teamInfo.members[i].shipClass > 0)
                        {
                            Wars_ObjectData data = Wars_Values.ShipInfo(Wars_Values.p_data.teamInfo.members[i].shipClass);
                            Texture iconTexture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Ship, data.objectIcon) as Texture;
                            m_ShipStateItemList[i].Find("MemberInfo/Icon").GetComponent<RawImage>().texture = iconTexture;
                        }
                        state = Wars_Values.stringsDic[652];
                    }
                    else if (Wars_Values.p_data.teamInfo.members[i].status == 4)
                    {
                        m_ShipStateItemList[i].Find("MemberInfo/Icon").gameObject.SetActive(false);
                        //未确认改地图
                        state = Wars_Values.stringsDic[653];
                    }

                    m_ShipStateItemList[i].Find("MemberInfo/State").GetComponent<Text>().text = state;
                }
            }
            else
            {
                // Slots with no member offer invitation to a leader and are hidden for everyone
                // else.
                if (m_IsLeader)
                {
                    //可邀请他人
                    m_ShipStateItemList[i].gameObject.SetActive(true);
                    m_ShipStateItemList[i].Find("MemberInfo").gameObject.SetActive(false);
                    m_ShipStateItemList[i].Find("InviteMember").gameObject.SetActive(true);
                    UGUIListener.Get(m_ShipStateItemList[i].Find("InviteMember/AddBK").gameObject).onClick = OnClickInviteMemberBtn;
                }
                else
                {
                    m_ShipStateItemList[i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Shows the player's own ship icon and "[Lv" level "]" name on the single-player state item;
    /// only single battles call it.
    /// </summary>
    private void ShowCurPlayerSelectShip(int curDockId)
    {
        Texture t = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Ship, Wars_Values.p_data.p_ships[curDockId].shipInfo.objectIcon) as Texture;
        m_ShipStateItem.Find("Icon").GetComponent<RawImage>().texture = t;
        int shipClass = Wars_Values.p_data.p_ships[curDockId].shipClass;

        string shortName = Singleton<CommonFunc>.Instance.GetShortName2(Wars_Values.p_data.playerName);
        string playerName = "[Lv" + Wars_Values.p_data.p_level + "]" + shortName;
        m_ShipStateItem.Find("PlayerName").GetComponent<Text>().text = playerName;

        m_ShipStateItem.gameObject.SetActive(true);
    }

    /// <summary>
    /// Rebuilds one ship item per dock whose shipClass is not -1 and picks the item to select
    /// first. If the stored dock is below 0 or empty, the first filled dock becomes selected and
    /// its nation is recorded; otherwise the stored dock's item is used. ShowAtFirst then applies
    /// that choice.
    /// </summary>
    private void ShowCanUsedShipIndexs()
    {
        // The marker is parented to a ship item, so it is taken back to the list before the items
        // are destroyed; otherwise it would be destroyed with them.
        ResetShipSelectIconPos();

        int childCount = m_ShipItemParent.childCount;
        // Children are removed from the last index down because DestroyImmediate removes each
        // child at once and would shift the indexes ahead of a forward loop.
        for (int i = childCount - 1; i >= 0; i--)
        {
            UGUIListener.Get(m_ShipItemParent.GetChild(i).Find("ClickBK").gameObject).onClick = null;
            UIContext.Dettach(m_ShipItemParent.GetChild(i).Find("ClickBK").gameObject);

            DestroyImmediate(m_ShipItemParent.GetChild(i).gameObject);

        }

        GameObject defaultClickObj = null;
        PlayerData.PLAYERSHIP[] p_ships = Wars_Values.p_data.p_ships;
        for (int i = 0; i < p_ships.Length; i++)
        {
            if (p_ships[i].shipClass != -1)
            {
                GameObject item = Instantiate(m_ShipItemPrefab);
                item.transform.SetParent(m_ShipItemParent);
                item.transform.localEulerAngles = Vector3.zero;
                item.transform.localScale = Vector3.one;
                item.SetActive(true);

                //标记型号
                string shipClassName = Wars_Values.typesShipNameDic[p_ships[i].shipClass];
                item.transform.Find("ClassName").GetComponent<Text>().text = shipClassName;

                Texture icon = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Ship, p_ships[i].shipInfo.objectIcon) as Texture;
                GameObject iconObj = item.transform.Find("Icon").gameObject;
                iconObj.GetComponent<RawImage>().texture = icon;
                GameObject clickObj = item.transform.Find("ClickBK").gameObject;
                if (Wars_Values.p_data.GetDockSelected() < 0 || p_ships[Wars_Values.p_data.GetDockSelected()].shipClass == -1)
                {
                    if (defaultClickObj == null)
                    {
                        defaultClickObj = clickObj;
                        Wars_Values.p_data.SetDockSelected(i);
                        GetSelectShipNationID(i);
                    }
                }
                else
                {
                    if (i == Wars_Values.p_data.GetDockSelected())
                    {
                        defaultClickObj = clickObj;
                    }
                }
                // The dock index attached here is what OnClickShip and ShowAtFirst read back.
                UIContext.Attach(clickObj, i);
                UGUIListener.Get(clickObj).onClick = OnClickShip;
            }
        }

        ShowAtFirst(defaultClickObj);
    }

    /// <summary>
    /// Nation of the selected ship's dock. It is static, so the value persists across instances;
    /// _SendWipeRequest passes it on as the mission nation.
    /// </summary>
    public static int CurSelectShipNationID = 0;

    /// <summary>
    /// Reads the nation from the ship info of the given dock.
    /// </summary>
    private void GetSelectShipNationID(int dockID)
    {
        CurSelectShipNationID = Wars_Values.p_data.p_ships[dockID].shipInfo.nationID;
    }

    /// <summary>
    /// Acts only after both tweens have finished and both lists are up. It moves the marker, shows
    /// the ship for single battles and records a new dock choice, which is sent to the server in
    /// team battles. Then both lists tween back down.
    /// </summary>
    private void OnClickShip(GameObject obj)
    {
        if (!m_IsTweenShipStateListOver || !m_IsTweenShipSelectListOver || m_IsTweenShipStateListAtDown || m_IsTweenShipSelectListAtDown)
        {
            return;
        }

        int dockID = UIContext.Get<int>(obj);

        Transform lastShipSelectTransParent = m_ShipSelectTrans.parent;
        SetShipSelectParent(obj.transform.parent);

        if (m_IsSingleBattle)
        {
            ShowCurPlayerSelectShip(dockID);
        }

        if (dockID != m_LastSelectDockId)
        {
            // A member who is already ready (status 3) may not switch ships; the marker goes back
            // to its old item.
            if (!m_IsSingleBattle && !m_IsLeader)
            {
                if (Wars_Values.p_data.teamInfo.members.Find(t => t.playerID == Wars_Values.p_data.id).status == 3)
                {
                    string needUnReady = Wars_Values.stringsDic[10077]; //请先取消准备后再切换飞机
                    MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(needUnReady);
                    SetShipSelectParent(lastShipSelectTransParent);
                    return;
                }
            }
            // The choice is stored both here and in the player data, so the next rebuild selects
            // the same dock.
            m_LastSelectDockId = dockID;
            Wars_Values.p_data.SetDockSelected(m_LastSelectDockId);
            GetSelectShipNationID(m_LastSelectDockId);
            if (!m_IsSingleBattle)
            {
                NetManager.Send(new MsgClass.Req_ChangeShip() { dockID = m_LastSelectDockId }, CToSEventCode._2006ChangeShip, null);
            }
        }


        if (m_IsTweenShipStateListOver && m_IsTweenShipSelectListOver)
        {
            m_TopMaskObj.SetActive(true);
            m_IsTweenShipStateListOver = false;
            m_IsTweenShipSelectListOver = false;
            // The final argument 0 is passed back to the finish callbacks and marks the lists as
            // down.
            UITween.ins.TweenPos(m_ShipStateListTrans, m_ShipStateListUpPos, m_ShipStateListDownPos, m_TweenPosTime, TweenShipStateListOver, 0);
            UITween.ins.TweenPos(m_ShipSelectListTrans, m_ShipSelectListUpPos, m_ShipSelectListDownPos, m_TweenPosTime, TweenShipSelectListOver, 0);
        }
    }

    /// <summary>
    /// Applies the start selection from ShowCanUsedShipIndexs the same way OnClickShip applies a
    /// click, but without the tween guard and without moving the lists.
    /// </summary>
    private void ShowAtFirst(GameObject obj)
    {
        int dockID = UIContext.Get<int>(obj);

        Transform lastShipSelectTransParent = m_ShipSelectTrans.parent;
        SetShipSelectParent(obj.transform.parent);

        if (m_IsSingleBattle)
        {
            ShowCurPlayerSelectShip(dockID);
        }

        if (dockID != m_LastSelectDockId)
        {
            if (!m_IsSingleBattle && !m_IsLeader)
            {
                if (Wars_Values.p_data.teamInfo.members.Find(t => t.playerID == Wars_Values.p_data.id).status == 3)
                {
                    string needUnReady = Wars_Values.stringsDic[10081]; //请先取消准备后再切换飞机
                    MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(needUnReady);
                    SetShipSelectParent(lastShipSelectTransParent);
                    return;
                }
            }
            m_LastSelectDockId = dockID;
            Wars_Values.p_data.SetDockSelected(m_LastSelectDockId);
            GetSelectShipNationID(m_LastSelectDockId);
            if (!m_IsSingleBattle)
            {
                NetManager.Send(new MsgClass.Req_ChangeShip() { dockID = m_LastSelectDockId }, CToSEventCode._2006ChangeShip, null);
            }
        }

    }

    /// <summary>
    /// Moves the marker into the given ship item at a fixed offset, one index after the item's
    /// Icon, so that it draws over the icon.
    /// </summary>
    private void SetShipSelectParent(Transform itemTrans)
    {
        m_ShipSelectTrans.SetParent(itemTrans);
        m_ShipSelectTrans.gameObject.SetActive(true);
        m_ShipSelectTrans.localEulerAngles = Vector3.zero;
        m_ShipSelectTrans.anchoredPosition = new Vector2(2.8999f, 0.1000f);
        m_ShipSelectTrans.localScale = Vector3.one;
        m_ShipSelectTrans.SetSiblingIndex(itemTrans.Find("Icon").GetSiblingIndex() + 1);
    }


    /// <summary>
    /// Ignores placeholder buttons (-1), the mission already selected, and locked missions, which
    /// show a tip. It then stores the new mission, tells the server if the leader has gathered,
    /// moves the marker and redraws the buttons and details.
    /// </summary>
    private void OnClickMissionBtn(GameObject obj)
    {
        int missionID = UIContext.Get<int>(obj);
        if (missionID == -1) return;

        if (m_MapInfo.missionIdOrPvpBattleType == missionID)
        {
            return;
        }

        if (!IsMissionOpened(m_MapInfo.type, missionID, true))
        {
            return;
        }

        WarsMissionCfg cfg = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsMissionCfg>(CfgType.WarsMission, missionID);

        m_MapInfo.missionIdOrPvpBattleType = cfg.ID;
        m_MapInfo.desc = cfg.Desc;
        m_MapInfo.iconPath = cfg.IconPath;
        m_MapInfo.name = cfg.Name;
        m_MapInfo.nationID = cfg.NationID;

        TeamLeaderChangeBattle();

        SetMissionSelectTrans(obj.transform.parent);

        InitShow();
    }

    /// <summary>
    /// Sends a change request only for a leader in a team battle after a gather. A mission sends
    /// mode, nation and mission ID; PVP sends the battle type with nation 0.
    /// </summary>
    private void TeamLeaderChangeBattle()
    {
        if (m_IsLeader && !m_IsSingleBattle && m_IsLeaderClickedGatherBtn)
        {
            MsgClass.Req_ChangeBattle req = new MsgClass.Req_ChangeBattle();
            if (m_MapInfo.type == BattleMode.Mission)
            {
                req.battleType = (int)m_MapInfo.type;
                req.nationID = m_MapInfo.nationID;
                req.missionID = m_MapInfo.missionIdOrPvpBattleType;
            }
            else if (m_MapInfo.type == BattleMode.PVP)
            {
                req.battleType = m_MapInfo.missionIdOrPvpBattleType; //battleType
                req.nationID = 0;
            }
            NetManager.Send(req, CToSEventCode._2046ChangeBattle, null);
            DebugHandler.Log("队长已发送更换战斗请求" + m_MapInfo.missionIdOrPvpBattleType);
        }
    }

    /// <summary>
    /// Switches to the first difficulty tab unless its first mission is already selected. The first
    /// mission is stored first, then ShowMissionBtns moves the selection to the last opened one.
    /// Clearing isFromGather lets ShowMissionBtns change it.
    /// </summary>
    private void OnClickPuTongBtn(GameObject obj)
    {
        if (m_MapInfo.missionIdOrPvpBattleType == m_PuTongCfgList[0].ID)
        {
            return;
        }

        m_isShowPuTong = true;
        m_PuTongSelectObj.SetActive(true);
        m_EMengSelectObj.SetActive(false);
        m_PuTongSelectObj.transform.parent.Find("Text").GetComponent<Text>().color = MissionTypeBtnSelectColor;
        m_EMengSelectObj.transform.parent.Find("Text").GetComponent<Text>().color = MissionTypeBtnNormalColor;

        m_MapInfo.missionIdOrPvpBattleType = m_PuTongCfgList[0].ID;
        m_MapInfo.desc = m_PuTongCfgList[0].Desc;
        m_MapInfo.iconPath = m_PuTongCfgList[0].IconPath;
        m_MapInfo.isFromGather = false;
        m_MapInfo.name = m_PuTongCfgList[0].Name;
        m_MapInfo.nationID = m_PuTongCfgList[0].NationID;

        int defaultSelectIndex = ShowMissionBtns(false);
        SetMissionSelectTrans(m_MissionBtnsTransList[defaultSelectIndex == -1 ? 0 : defaultSelectIndex]);

        TeamLeaderChangeBattle();

        InitShow();
    }

    /// <summary>
    /// Does nothing when the same button is picked again. Otherwise the old button's Num image goes
    /// back to white, the marker moves just after the new button's Icon, and its Num is tinted
    /// yellow.
    /// </summary>
    private void SetMissionSelectTrans(Transform parentTrans)
    {
        if (m_LastSelectMissionTrans != null && m_LastSelectMissionTrans == parentTrans)
        {
            return;
        }
        if (m_LastSelectMissionTrans != null)
        {
            m_LastSelectMissionTrans.Find("Num").GetComponent<Image>().color = Color.white;
        }

        m_MissionSelectTrans.SetParent(parentTrans);
        m_MissionSelectTrans.anchoredPosition = new Vector2(0, 0);
        Singleton<CommonFunc>.Instance.NormalizeTrans(m_MissionSelectTrans);
        m_MissionSelectTrans.SetSiblingIndex(parentTrans.Find("Icon").GetSiblingIndex() + 1);

        parentTrans.Find("Num").GetComponent<Image>().color = new Color(0.973f, 0.953f, 0.341f);

        m_LastSelectMissionTrans = parentTrans;
    }

    /// <summary>
    /// Same steps as OnClickPuTongBtn for the second difficulty list.
    /// </summary>
    private void OnClickEMengBtn(GameObject obj)
    {
        if (m_MapInfo.missionIdOrPvpBattleType == m_EMengCfgList[0].ID)
        {
            return;
        }

        m_isShowPuTong = false;
        m_PuTongSelectObj.SetActive(false);
        m_EMengSelectObj.SetActive(true);
        m_PuTongSelectObj.transform.parent.Find("Text").GetComponent<Text>().color = MissionTypeBtnNormalColor;
        m_EMengSelectObj.transform.parent.Find("Text").GetComponent<Text>().color = MissionTypeBtnSelectColor;

        m_MapInfo.missionIdOrPvpBattleType = m_EMengCfgList[0].ID;
        m_MapInfo.desc = m_EMengCfgList[0].Desc;
        m_MapInfo.iconPath = m_EMengCfgList[0].IconPath;
        m_MapInfo.isFromGather = false;
        m_MapInfo.name = m_EMengCfgList[0].Name;
        m_MapInfo.nationID = m_EMengCfgList[0].NationID;

        int defaultSelectIndex = ShowMissionBtns(false);
        SetMissionSelectTrans(m_MissionBtnsTransList[defaultSelectIndex == -1 ? 0 : defaultSelectIndex]);

        TeamLeaderChangeBattle();

        InitShow();
    }


    /// <summary>
    /// Ignores placeholder and already selected buttons, then copies the matching PVP config into
    /// the selection with nation 0 and redraws.
    /// </summary>
    private void OnClickPvpBtn(GameObject obj)
    {
        int battleType = UIContext.Get<int>(obj);
        if (battleType == -1) return;

        if (m_MapInfo.missionIdOrPvpBattleType == battleType)
        {
            return;
        }

        WarsBattleCfg cfg = m_PvpCfgList.Find(t => t.BattleType == battleType);

        m_MapInfo.missionIdOrPvpBattleType = cfg.BattleType;
        m_MapInfo.desc = cfg.Desc;
        m_MapInfo.iconPath = cfg.Icon;
        m_MapInfo.isFromGather = false;
        m_MapInfo.name = cfg.Name;
        m_MapInfo.nationID = 0;

        TeamLeaderChangeBattle();

        SetPvpSelectTrans(obj.transform.parent);

        InitShow();
    }

    /// <summary>
    /// Puts the PVP marker on the chosen button, drawn after all of its children.
    /// </summary>
    private void SetPvpSelectTrans(Transform parentTrans)
    {
        m_PvpSelectTrans.SetParent(parentTrans);

        m_PvpSelectTrans.anchoredPosition = new Vector2(0, 0);
        Singleton<CommonFunc>.Instance.NormalizeTrans(m_PvpSelectTrans);
        m_PvpSelectTrans.SetAsLastSibling();
    }

    /// <summary>
    /// Toggles the two ship lists: both down tweens up, passing 1, and both up tweens down, passing
    /// 0. A mixed state or a running tween does nothing. The top mask blocks input during the move.
    /// </summary>
    private void OnClickShipStateItem(GameObject obj)
    {
        if (m_IsTweenShipStateListOver && m_IsTweenShipSelectListOver)
        {
            if (m_IsTweenShipStateListAtDown && m_IsTweenShipSelectListAtDown)
            {
                m_TopMaskObj.SetActive(true);
                m_IsTweenShipStateListOver = false;
                m_IsTweenShipSelectListOver = false;
                UITween.ins.TweenPos(m_ShipStateListTrans, m_ShipStateListDownPos, m_ShipStateListUpPos, m_TweenPosTime, TweenShipStateListOver, 1);
                UITween.ins.TweenPos(m_ShipSelectListTrans, m_ShipSelectListDownPos, m_ShipSelectListUpPos, m_TweenPosTime, TweenShipSelectListOver, 1);

            }
            else if (m_IsTweenShipStateListAtDown == false && m_IsTweenShipSelectListAtDown == false)
            {
                m_TopMaskObj.SetActive(true);
                m_IsTweenShipStateListOver = false;
                m_IsTweenShipSelectListOver = false;
                UITween.ins.TweenPos(m_ShipStateListTrans, m_ShipStateListUpPos, m_ShipStateListDownPos, m_TweenPosTime, TweenShipStateListOver, 0);
                UITween.ins.TweenPos(m_ShipSelectListTrans, m_ShipSelectListUpPos, m_ShipSelectListDownPos, m_TweenPosTime, TweenShipSelectListOver, 0);
            }
        }
    }

    /// <summary>
    /// Finishing callbacks: the mask is hidden only when the other list's tween has also ended, and
    /// num 0 means the list is now down.
    /// </summary>
    private void TweenShipStateListOver(int num)
    {
        m_IsTweenShipStateListOver = true;
        if (m_IsTweenShipSelectListOver)
        {
            m_TopMaskObj.SetActive(false);
        }
        m_IsTweenShipStateListAtDown = (0 == num);
    }

    private void TweenShipSelectListOver(int num)
    {
        m_IsTweenShipSelectListOver = true;
        if (m_IsTweenShipStateListOver)
        {
            m_TopMaskObj.SetActive(false);
        }
        m_IsTweenShipSelectListAtDown = (0 == num);
    }


    //--------------------------Network Event File------------------------------

    private void _receiveGatherAllTeamMember(SessionData sd)
    {
        DebugHandler.Log("2042 BattleStartPanel._receiveGatherAllTeamMember");
        // When the leader's entry has this player's ID, gather gives way to start.
        if (Wars_Values.p_data.teamInfo.members.Find(t => t.memberID == 0).playerID == Wars_Values.p_data.id)
        {
            m_GatherBtn.SetActive(false);
            m_StartBattleBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Reacts only while the panel is active, then rebuilds with the current selection kept.
    /// </summary>
    private void _receiveTeamShipChanged()
    {
        DebugHandler.Log("BattleStartPanel._receiveTeamShipChanged");
        if (!gameObject.activeSelf)
        {
            return;
        }
        if (gameObject.activeSelf)
        {
            Init(true);
        }
    }

    /// <summary>
    /// Stores the memberID from the pressed kick button and asks for confirmation before sending
    /// anything.
    /// </summary>
    private void OnKickMemberSmallBtn(GameObject obj)
    {
        m_WillKickMemID = UIContext.Get<int>(obj);
        MessageBox.Show(new MessageBoxInfo()
        {
            isShowCancel = true,
            contentStr = Wars_Values.stringsDic[10078],
            okDelegate = KickMemberConfirm
        });
    }

    /// <summary>
    /// Sends the kick for the stored member; returning true closes the box.
    /// </summary>
    private bool KickMemberConfirm()
    {
        NetManager.Send(new MsgClass.Req_KickTeamMember() { targetMemberID = m_WillKickMemID }, CToSEventCode._2012KickTeamMember, null);
        return true;
    }

    /// <summary>
    /// Opens the invite box with an empty ID field.
    /// </summary>
    private void OnClickInviteMemberBtn(GameObject obj)
    {
        m_InviteMemberID.text = string.Empty;
        m_InviteMemberUI.SetActive(true);
    }

    /// <summary>
    /// Text that does not parse as an int leaves the box open and sends nothing.
    /// </summary>
    private void OnClickInviteMembConfirm(GameObject obj)
    {
        int invitePlayerID;
        if (!int.TryParse(m_InviteMemberID.text, out invitePlayerID))
        {
            return;
        }
        NetManager.Send(new MsgClass.Req_InviteJoinTeam() { playerID = invitePlayerID }, CToSEventCode._2010InviteJoinTeam, null);
        m_InviteMemberUI.SetActive(false);
    }

    private void OnClickInviteMembCancel(GameObject obj)
    {
        m_InviteMemberUI.SetActive(false);
    }

    /// <summary>
    /// Opens the sweep window only if the player level allows sweeping, the selected mission is in
    /// the completed list and the battle condition check passes. The window starts at one sweep.
    /// </summary>
    private void OnClickWipeBtn1(GameObject obj)
    {
        if (!LvLimitPanel.IsLevelEnough(WarsLvLimitType.WipeOut))
        {
            return;
        }

        if (!Wars_Values.p_data.CompletedMissionList.Contains(m_MapInfo.missionIdOrPvpBattleType))
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(10212);
            return;
        }

        if (!Singleton<CommonFunc>.Instance.BattleConditionCheck(m_MapInfo, true))
        {
            return;
        }

        m_WipeObj.SetActive(true);

        m_WipeTitle.text = m_MapInfo.name;
        m_WipeTimes = MInitWipeAmout;
        InitShowWipeWindow();
    }

    /// <summary>
    /// Caches the ticket count and the mission config, and shows held amounts. Counts above 999
    /// show as "999+", for example 1200 gives "999+".
    /// </summary>
    private void InitShowWipeWindow()
    {
        m_WipeJuanAmount = Wars_Values.p_data.GetItemCount(MWipeJuanCfgId);
        m_WipeNowHaveJuan.text = m_WipeJuanAmount > 999 ? "999+" : m_WipeJuanAmount.ToString();
        m_WipeNowHaveOil.text = Wars_Values.p_data.p_fuel.ToString();

        m_MissionCfg = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsMissionCfg>(CfgType.WarsMission, m_MapInfo.missionIdOrPvpBattleType);

        UpdateShowWipeWindow();
    }

    /// <summary>
    /// Removes previous result rows and clears the cached config, so the window must be opened
    /// again through InitShowWipeWindow before costs are used.
    /// </summary>
    private void OnClickWipeCloseBtn(GameObject obj)
    {
        if (m_CloneItemList.Count > 0)
        {
            for (int i = 0; i < m_CloneItemList.Count; i++)
            {
                DestroyImmediate(m_CloneItemList[i]);
            }
            m_CloneItemList.Clear();
        }
        m_WipeObj.SetActive(false);

        m_MissionCfg = null;
    }

    /// <summary>
    /// Lowering below 1 is refused, and the count stays unchanged.
    /// </summary>
    private void OnClickWipeMinusBtn(GameObject obj)
    {
        int tempCount = m_WipeTimes - 1;
        if (tempCount < MWipeAmountMin)
        {
            return;
        }
        m_WipeTimes = tempCount;

        UpdateShowWipeWindow();
    }

    /// <summary>
    /// Raising above 10 is refused.
    /// </summary>
    private void OnClickWipePlusBtn(GameObject obj)
    {
        int tempCount = m_WipeTimes + 1;
        if (tempCount > MWipeAmountMax)
        {
            return;
        }
        m_WipeTimes = tempCount;

        UpdateShowWipeWindow();
    }

    /// <summary>
    /// Costs and wait time scale with the sweep count. Example: TipSweepFare 2, TipFuel 6 and
    /// WipeoutTime 30 with 3 sweeps show 6 tickets, 18 fuel and 01:30.
    /// </summary>
    private void UpdateShowWipeWindow()
    {
        m_WipeTimesText.text = m_WipeTimes.ToString();

        m_WipeCostJuan.text = (m_MissionCfg.TipSweepFare * m_WipeTimes).ToString();
        m_WipeCostOil.text = (m_MissionCfg.TipFuel * m_WipeTimes).ToString();


        int totalWaitTime = m_MissionCfg.WipeoutTime * m_WipeTimes;

        UpdateShowWaitTime(totalWaitTime);
    }


    private void UpdateShowWaitTime(float waitTime)
    {
        m_WipeWaitTime.text = NeedWaitTimeStr(waitTime);
    }


    /// <summary>
    /// Formats seconds as two-digit minutes and seconds. Example: 125 gives min 2 and sec 5, so
    /// "02:05". The fraction is dropped before taking the remainder.
    /// </summary>
    private string NeedWaitTimeStr(float waitTime)
    {
        string waitTimeStr = string.Empty;

        int min = (int)(waitTime / 60);
        int sec = ((int)waitTime) % 60;
        waitTimeStr = min.ToString("D2") + ":" + sec.ToString("D2");

        return waitTimeStr;
    }

    /// <summary>
    /// Checks tickets, then fuel, then bag space, each against the cost for the chosen count. The
    /// first shortage shows its message; low bag space only asks for confirmation.
    /// </summary>
    private void OnClickWipeBtn2(GameObject obj)
    {
        if (m_WipeJuanAmount - m_MissionCfg.TipSweepFare * m_WipeTimes < 0)
        {
            string noJuanStr = Wars_Values.stringsDic[10219];
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(noJuanStr);
            return;
        }
        if (Wars_Values.p_data.p_fuel - m_MissionCfg.TipFuel * m_WipeTimes < 0)
        {
            string noOilStr = Wars_Values.stringsDic[10220];
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(noOilStr);
            return;
        }
        int count = Wars_Values.p_data.GetEmptySlotByType(GoodsType.ITEM);
        if (count < m_MayGetPropAmount)
        {
            MessageBox.Show(new MessageBoxInfo()
            {
                contentStr = Wars_Values.stringsDic[628],
                isShowCancel = true,
                okDelegate = _SendWipeRequest,
                cancelDelegate = _SendWipeRequestCancel,
            });
        }
        else
        {
            _SendWipeRequest();
        }
    }

    /// <summary>
    /// Remembers the level before sweeping so that DealPlayerLevelChangeEvent can detect a level-up
    /// afterwards. It also hands the ship's nation and dock to CommonFunc, then sends the request
    /// and shows a waiting box. m_WipeOtherObj stays visible until the results finish showing or an
    /// error arrives.
    /// </summary>
    private bool _SendWipeRequest()
    {
        Wars_Values.p_data.playerOldLevel2 = Wars_Values.p_data.p_level;
        Singleton<CommonFunc>.Instance.MissionNationID = CurSelectShipNationID;
        Singleton<CommonFunc>.Instance.MissionDockID = Wars_Values.p_data.GetDockSelected();

        NetManager.Send(new MsgClass.Req_SweepMission() { dockID = Wars_Values.p_data.GetDockSelected(), missionID = m_MapInfo.missionIdOrPvpBattleType, nationID = m_MapInfo.nationID, sweepCount = m_WipeTimes }, CToSEventCode._2424SweepMission, null);
        Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.SweepMission);
        m_WipeOtherObj.SetActive(true);
        DebugHandler.Log("已发送扫荡任务请求");
        return true;
    }

    private bool _SendWipeRequestCancel()
    {
        return true;
    }

    /// <summary>
    /// Refreshes the fuel and silver shown in the panel and in the sweep window from the player
    /// data.
    /// </summary>
    private void _receivePlayerWarsInfoChg(SessionData sd)
    {
        MsgClass.Ans_PlayerWarsInfoChg msg = sd.getData<MsgClass.Ans_PlayerWarsInfoChg>();
        DebugHandler.Log("BattleStartPanel._receivePlayerWarsInfoChg");

        m_OilAmountText.text = Wars_Values.p_data.p_fuel.ToString();
        m_WipeNowHaveOil.text = Wars_Values.p_data.p_fuel.ToString();

        m_OilAmountText.text = Wars_Values.p_data.p_fuel.ToString();
        m_SilverAmountText.text = Wars_Values.p_data.p_moneyN.ToString();
    }


    /// <summary>
    /// Clears old result rows, copies the reply with DeepClone and plays it back over the full
    /// sweep time. This relies on m_MissionCfg from the open sweep window.
    /// </summary>
    private void _receiveSweepMission(SessionData sd)
    {
        DebugHandler.Log("2424 BattleStartPanel._receiveSweepMission");

        if (m_CloneItemList.Count > 0)
        {
            for (int i = 0; i < m_CloneItemList.Count; i++)
            {
                DestroyImmediate(m_CloneItemList[i]);
            }
            m_CloneItemList.Clear();
        }

        MsgClass.Ans_SweepMission msg = Singleton<CommonFunc>.Instance.DeepClone<MsgClass.Ans_SweepMission>(sd.getData<MsgClass.Ans_SweepMission>());
        List<MsgClass.PerSweepMissionInfo> tempList = msg.sweepInfos;

        int totalWaitTime = m_MissionCfg.WipeoutTime * m_WipeTimes;
        StartCoroutine(ShowWipeOutResult(tempList, totalWaitTime, m_MissionCfg.WipeoutTime));
    }

    /// <summary>
    /// Each frame adds deltaTime and reveals row i once the elapsed time passes (i + 1) * perTime,
    /// while counting totalTime minus elapsed down on screen. Example: 3 results at 10 seconds each
    /// appear after 10, 20 and 30 seconds. An empty list skips the loop at once. At the end the
    /// window and the level-up check are refreshed.
    /// </summary>
    private IEnumerator ShowWipeOutResult(List<MsgClass.PerSweepMissionInfo> infoList, float totalTime, float perTime)
    {
        float hasPassTime = 0f;
        float surplusWaitTime = 0f;
        int peeCount = infoList.Count;
        for (int i = 0; i < peeCount;)
        {
            hasPassTime += Time.deltaTime;
            if (hasPassTime > (i + 1) * perTime)
            {
                GameObject item = Instantiate(m_WipeOutGetItemPrefab);
                item.transform.SetParent(m_WipeGetListGrid);
                Singleton<CommonFunc>.Instance.NormalizeTrans(item.GetComponent<RectTransform>());
                item.SetActive(true);
                item.transform.SetAsLastSibling();

                UpdateShowWipeResult(infoList[i], item.transform, i);

                m_CloneItemList.Add(item);

                i++;

                // Leaves right after the last row, without waiting another frame.
                if (i >= peeCount)
                {
                    break;
                }
            }
            surplusWaitTime = totalTime - hasPassTime;
            UpdateShowWaitTime(surplusWaitTime);
            yield return null;
        }
        // Reloads the ticket and fuel counts that the sweeps have used up.
        m_WipeOtherObj.SetActive(false);
        InitShowWipeWindow();
        DealPlayerLevelChangeEvent();
    }

    public BattleLvUpPanel LvUpPanel;
    /// <summary>
    /// 如果玩家经验已经可以升级，那么打开玩家升级面板，并显示“升级划片”；否则，什么面板都不显示
    /// </summary>
    private void DealPlayerLevelChangeEvent()
    {
        // A level of 0 as the old value counts as unknown, so no panel opens; for example, old 5
        // and new 6 opens the level-up panel at 6.
        int newLevel = Wars_Values.p_data.p_level;

        if ((Wars_Values.p_data.playerOldLevel2 < newLevel) && (Wars_Values.p_data.playerOldLevel2 != 0))
        {
            LvUpPanel.ShowLvUpPanel(newLevel);
        }
    }

    /// <summary>
    /// Fills one result row. The order number is blue, "1 : " for the first sweep, and the rewards
    /// above 0 follow, joined by full-width commas. Each reward is a name, "X" and the amount, and
    /// item drops are added by item name with their count.
    /// </summary>
    private void UpdateShowWipeResult(MsgClass.PerSweepMissionInfo info, Transform itemTrans, int i)
    {
        Text orderText = itemTrans.Find("Temp/Order").GetComponent<Text>();
        orderText.text = "<color=#6ac0e0>" + (i + 1) + " : </color>";

        string str = string.Empty;
        if (info.settleInfo.chgPlayerExp > 0)
        {
            str += Wars_Values.stringsDic[10214] + "X" + info.settleInfo.chgPlayerExp;
        }
        if (info.settleInfo.chgNationExp > 0)
        {
            str += "，" + Wars_Values.stringsDic[10215] + "X" + info.settleInfo.chgNationExp;
        }
        if (info.settleInfo.chgNormalMoney > 0)
        {
            str += "，" + Wars_Values.stringsDic[10217] + "X" + info.settleInfo.chgNormalMoney;
        }
        if (info.settleInfo.chgMedal > 0)
        {
            str += "，" + Wars_Values.stringsDic[10218] + "X" + info.settleInfo.chgMedal;
        }

        if (info.dropGoodsInfos != null && info.dropGoodsInfos.Count > 0)
        {
            for (int j = 0; j < info.dropGoodsInfos.Count; j++)
            {
                MsgClass.DropGoodsInfo curDropInfo = info.dropGoodsInfos[j];
                string goodsName = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsItemCfg>(CfgType.WarsItem, curDropInfo.goodsID).ItemData.ItemName;
                str += "，" + goodsName + "X" + curDropInfo.goodsNum;
            }
        }

        Text getStrText = itemTrans.Find("Temp/GetStr").GetComponent<Text>();
        getStrText.text = str;
    }

    /// <summary>
    /// A failed sweep only hides the busy overlay; the window stays open.
    /// </summary>
    private void _receiveSweepMissionError(SessionData sd)
    {
        DebugHandler.Log("2424 BattleStartPanel._receiveSweepMissionError");

        m_WipeOtherObj.SetActive(false);
    }

    private void OnClickFastOilBtn(GameObject obj)
    {
        // The fuel button hands over to CommonFunc's quick energy purchase.
        Singleton<CommonFunc>.Instance.FastBuyEnergy();
    }

    private void OnClickFastSilverBtn(GameObject obj)
    {

    }


    /// <summary>
    /// Finds which of the three reward icons was pressed and shows the tip for the drop entry at
    /// the same index, the same order that Show used for the icons.
    /// </summary>
    private void _longPressMissionGetIcon(GameObject obj)
    {
        for (int i = 0; i < 3; i++)
        {
            string itemName = "Item" + i.ToString();
            GameObject itemObj = m_MissionGetParent.Find(itemName).gameObject;
            Transform icon = itemObj.transform.Find("Icon");

            if (icon.gameObject == obj)
            {
                int dropPackageID = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsMissionCfg>(CfgType.WarsMission, m_MapInfo.missionIdOrPvpBattleType).DropPackageID;
                List<WarsPackageGoodsCfg> packageGoodsList = Singleton<CfgMgr>.Instance.GetFromMultipleDic<WarsPackageGoodsCfg>(CfgType.WarsPackageGoods, dropPackageID);
                if (i < packageGoodsList.Count)
                {
                    TipPanel.Instance.SetItemInfo(packageGoodsList[i].GoodsID, icon as RectTransform, ItemType.Item);
                }
                break;
            }
        }
    }

    private void _longPressMissionGetIconUp(GameObject obj)
    {
        // Releasing the long press hides the tip.
        TipPanel.Instance.SetVisible(false);
    }
}
