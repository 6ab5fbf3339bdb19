/*
 * Drives the team screen. A player without a team picks one of three tabs: create, join by ID, or
 * browse recommended teams. A player in a team sees a member roster with leader or member actions
 * instead. Button clicks build request messages and send them through NetManager. The server
 * replies arrive through EventClass listeners registered in Awake and removed in OnDestroy, and
 * those handlers redraw from the shared Wars_Values.p_data.teamInfo rather than from the reply
 * body. The recommended list is fetched as one batch and paged locally five rows at a time, while
 * the invite and password pop-ups are lifted above the ReturnPanel while shown and put back when
 * hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Object = UnityEngine.Object;

/// <summary>
/// Gets SetVisible from BaseUIClass, and the whole screen is redrawn each time it is made visible.
/// </summary>
public class NewTeamPanel : BaseUIClass
{
    public GameObject m_LeftBtnsObj;
    public Image m_BtnNotSelectBK;
    public Image m_BtnSelectBK;
    public GameObject m_CreateTeamBtn;
    public GameObject m_JoinTeamBtn;
    public GameObject m_RecomTeamBtn;

    /// <summary>
    /// Background shown together with the left tab buttons only while the player has no team.
    /// </summary>
    public GameObject m_PartsUIBKObj;

    public GameObject m_RecomTeamUIObj;//推荐队伍UI的父物体
    /// <summary>
    /// Row slots for one page of recommended teams. Both page-filling loops index rows 0 to 4
    /// directly, so this list needs at least MRecommendTeamPageNum entries.
    /// </summary>
    public List<Transform> m_RemTeamPageTransList;//队伍列表
    public GameObject m_RefreshTeamBtn;//刷新按钮

    public GameObject m_CreateTeamUIObj;//创建队伍UI
    public InputField m_CreateTeamNameInput;//队伍名字输入栏
    public InputField m_CreateTeamCodeInput;//队伍口令输入栏
    public Toggle m_IsOpenTeamToggle;//公开队伍
    public Toggle m_IsUsePwToggle;//提供口令
    public GameObject m_CreateTeamCodeObj;//队伍口令输入栏的父物体
    public GameObject m_CreateTeamConfirm;//创建队伍确认按钮
    
    public GameObject m_JoinTeamUIObj;//加入队伍UI
    public GameObject m_JoinTeamConfirm;//输入完队伍ID后的加入按钮
    public InputField m_JoinTeamIdInput; //输入队伍ID的地方
    
    /// <summary>
    /// Roster row slots, indexed in step with teamInfo.members. It must hold at least as many
    /// entries as the team has members and as m_TeamMemGrid has children.
    /// </summary>
    public List<Transform> m_MemsTransList; //队伍成员列表
    public GameObject m_TeamMemberUIObj; //队伍成员UI(包含有队伍信息和队员管理)
    public Text m_TeamNameText; //队伍名字
    public Text m_TeamCodeText; //队伍口令
    public Text m_TeamMemNumText; //成员数量
    public Text m_TeamIDText; //队伍ID
    public Transform m_TeamMemGrid; //队伍成员EasyGridLayout
    public GameObject m_LeaderBtnObj; //队长才有邀请入队、解散队伍按钮
    public GameObject m_MemberBtnObj; //普通队员只有离开队伍按钮
    public GameObject m_TeamMemInviteBtn; //邀请入队按钮
    public GameObject m_TeamMemDissolveBtn; //解散队伍按钮
    public GameObject m_ExitTeamBtn; //退出队伍按钮

    //自定义邀请入队界面
    public GameObject m_InviteMemberUIObj; //自定义邀请入队界面Prefab
    public GameObject m_InviteMemConfirmObj; //邀请界面上的确认按钮
    public GameObject m_InviteMemCancelObj;  //邀请界面上的取消按钮
    public GameObject m_InviteMemClose; //邀请界面上的关闭按钮
    public InputField m_InviteMemInput; //邀请界面上的输入框

    //输入口令界面
    public GameObject m_TeamCodeUIObj; //输入口令Prefab
    public InputField m_TeamCodeInput; //输入口令输入框
    public GameObject m_TeamCodeCancel; //取消按钮
    public GameObject m_TeamCodeClose; //关闭按钮
    public GameObject m_TeamCodeConfirm; //确认按钮

    /// <summary>
    /// Only used for the roster counter text; for example, three members show as 3/6.
    /// </summary>
    private const int MMaxMemberAmount = 6;
    /// <summary>
    /// Team count asked of the server per list request. At five per page this gives up to six local
    /// pages before a refresh fetches again.
    /// </summary>
    private const int MRecommendTeamsAmount = 30; //推荐队伍的数量
    private const int MRecommendTeamPageNum = 5; //每页显示推荐队伍数量
    
    /// <summary>
    /// Zero-based page of m_RecommendTeamList now on screen. Every list request resets it to 0, and
    /// the refresh button advances it.
    /// </summary>
    private int m_CurPageIndex; //当前的推荐队伍查看索引
    /// <summary>
    /// Replaced on every list reply by the result of CommonFunc.DeepClone on the reply's team list.
    /// The row click areas index into it directly with the IDs attached to them.
    /// </summary>
    private List<MsgClass.TeamSimpleInfo> m_RecommendTeamList = new List<MsgClass.TeamSimpleInfo>(); //推荐队伍列表
    //请求组队前，需要判断当前是否有队伍，如果有队伍则不可以点组队
    
    private Transform m_InviteMemberUIParentTrans; //显示邀请界面前保存的父物体
    /// <summary>
    /// Parent and sibling index recorded when a pop-up is shown, so the matching Hide method can
    /// return the pop-up to its place in the hierarchy.
    /// </summary>
    private int m_InviteMemberUIShowIndex; //显示邀请界面前保存的层级位置
    private Transform m_TeamCodeUIParentTrans; //显示输入口令界面前保存的父物体
    private int m_TeamCodeUIShowIndex; //显示输入口令界面前保存的层级位置
    
    //需要口令加入队伍的错误Code
    private const int MNeedTeamCodeError = -102120;
    
    //Used Color 
    private Color MLeftBtnSelect = new Color(255/255f, 255/255f, 255/255f);
    /// <summary>
    /// Unselected tab text and icon tints. The selected tint is MLeftBtnSelect, which is plain
    /// white.
    /// </summary>
    private Color MLeftBtnTextNormal = new Color(0.655f, 0.686f, 0.702f);
    private Color MLeftBtnIconNormal = new Color(0.69f, 0.69f, 0.69f);
    
    /// <summary>
    /// Team ID of the latest join attempt started by this player, -1 before any attempt.
    /// OnClickTeamCodeConfirm sends this ID with the typed password, so it must be set before the
    /// password pop-up appears.
    /// </summary>
    private int m_InitiativeJoinTeamId = -1; //主动加入队伍时的TeamId

    /// <summary>
    /// Listeners are registered once here rather than in SetVisible, so hiding and reshowing the
    /// panel does not stack duplicate handlers.
    /// </summary>
    void Awake () 
    {
        AddDelegate();
    }

    /// <summary>
    /// Wires each button to its click handler and each server reply code to a success handler and
    /// an error handler. The invite pop-up's close and cancel buttons share one handler, as do the
    /// password pop-up's close and cancel buttons.
    /// </summary>
    private void AddDelegate()
    {
        UGUIListener.Get(m_CreateTeamBtn).onClick = OnClickCreateTeamBtn;
        UGUIListener.Get(m_JoinTeamBtn).onClick = OnClickJoinTeamBtn;
        UGUIListener.Get(m_RecomTeamBtn).onClick = OnClickRecomTeamBtn;
        
        UGUIListener.Get(m_RefreshTeamBtn).onClick = OnClickRefreshTeamBtn;
        
        UGUIListener.Get(m_CreateTeamConfirm).onClick = OnClickCreateTeamConfirm;
        // The password toggle controls whether the password field is visible. Any code that
        // changes isOn, such as the reset methods, therefore shows or hides the field through this
        // listener.
        m_IsUsePwToggle.onValueChanged.AddListener(delegate(bool isOn)
        {
            OnPwToggleChanged(isOn);
        });

        UGUIListener.Get(m_JoinTeamConfirm).onClick = OnClickJoinTeamConfirm;

        UGUIListener.Get(m_TeamMemInviteBtn).onClick = OnClickTeamMemInviteBtn;
        UGUIListener.Get(m_TeamMemDissolveBtn).onClick = OnClickTeamMemDissolveBtn;
        UGUIListener.Get(m_ExitTeamBtn).onClick = OnClickExitTeamBtn;
        UGUIListener.Get(m_InviteMemConfirmObj).onClick = OnClickInviteMemConfirmBtn;
        UGUIListener.Get(m_InviteMemCancelObj).onClick = OnClickInviteMemCancelBtn;
        UGUIListener.Get(m_InviteMemClose).onClick = OnClickInviteMemCancelBtn;

        UGUIListener.Get(m_TeamCodeCancel).onClick = OnClickTeamCodeCancel;
        UGUIListener.Get(m_TeamCodeClose).onClick = OnClickTeamCodeCancel;
        UGUIListener.Get(m_TeamCodeConfirm).onClick = OnClickTeamCodeConfirm;
        
        //发送协议回调  
        EventClass.AddListener(SToCEventCode.Ans_GetPlayerTeamInfo, _receivePlayerTeamInfo);
        EventClass.AddErrorListener(SToCEventCode.Ans_GetPlayerTeamInfo, _receivePlayerTeamInfoError);
        EventClass.AddListener(SToCEventCode.Ans_ChangeShip, _receiveChangeShip);
        EventClass.AddErrorListener(SToCEventCode.Ans_ChangeShip, _receiveChangeShipError);
        EventClass.AddListener(SToCEventCode.Ans_CreateTeam, _receiveCreateTeam);
        EventClass.AddErrorListener(SToCEventCode.Ans_CreateTeam, _receiveCreateTeamError);
        EventClass.AddListener(SToCEventCode.Ans_JoinTeam, _receiveJoinTeam);
        EventClass.AddErrorListener(SToCEventCode.Ans_JoinTeam, _receiveJoinTeamError);
        EventClass.AddListener(SToCEventCode.Ans_LeaveTeam, _receiveLeaveTeam);
        EventClass.AddErrorListener(SToCEventCode.Ans_LeaveTeam, _receiveLeaveTeamError);
        EventClass.AddListener(SToCEventCode.Notify_JoinTeam, _receiveNotifyJoinTeam);
        EventClass.AddErrorListener(SToCEventCode.Notify_JoinTeam, _receiveNotifyJoinTeamError);
        EventClass.AddListener(SToCEventCode.Ans_KickTeamMember, _receiveKickTeamMember);
        EventClass.AddErrorListener(SToCEventCode.Ans_KickTeamMember, _receiveKickTeamMemberError);
        EventClass.AddListener(SToCEventCode.Ans_TeamMemberChangeStatus, _receiveTeamMemberChangeStatus);
        EventClass.AddErrorListener(SToCEventCode.Ans_TeamMemberChangeStatus, _receiveTeamMemberChangeStatusError);
        EventClass.AddListener(SToCEventCode.Ans_NotifyPlayerApplyJoinTeam, _receiveNotifyPlayerApplyJoinTeam);
        EventClass.AddErrorListener(SToCEventCode.Ans_NotifyPlayerApplyJoinTeam, _receiveNotifyPlayerApplyJoinTeamError);
        EventClass.AddListener(SToCEventCode.Ans_HandlePlayerJoinTeam, _receiveHandlePlayerJoinTeam);
        EventClass.AddErrorListener(SToCEventCode.Ans_HandlePlayerJoinTeam, _receiveHandlePlayerJoinTeamError);
        EventClass.AddListener(SToCEventCode.Notify_MemberInfoChg, _receiveNotifyMemberInfoChg);
        EventClass.AddErrorListener(SToCEventCode.Notify_MemberInfoChg, _receiveNotifyMemberInfoChgError);
        EventClass.AddListener(SToCEventCode.Ans_GetTeamList, _receiveGetTeamList);
        EventClass.AddErrorListener(SToCEventCode.Ans_GetTeamList, _receiveGetTeamListError);
    }

    /// <summary>
    /// Counterpart of AddDelegate, run from OnDestroy so that the static EventClass no longer holds
    /// handlers belonging to a destroyed panel.
    /// </summary>
    private void RemoveDelegate()
    {
        UGUIListener.Get(m_CreateTeamBtn).onClick = null;
        UGUIListener.Get(m_JoinTeamBtn).onClick = null;
        UGUIListener.Get(m_RecomTeamBtn).onClick = null;
        
        UGUIListener.Get(m_RefreshTeamBtn).onClick = null;
        
        UGUIListener.Get(m_CreateTeamConfirm).onClick = null;
        UGUIListener.Get(m_JoinTeamConfirm).onClick = null;

        UGUIListener.Get(m_TeamMemInviteBtn).onClick = null;
        UGUIListener.Get(m_TeamMemDissolveBtn).onClick = null;
        UGUIListener.Get(m_ExitTeamBtn).onClick = null;
        UGUIListener.Get(m_InviteMemConfirmObj).onClick = null;
        UGUIListener.Get(m_InviteMemCancelObj).onClick = null;
        UGUIListener.Get(m_InviteMemClose).onClick = OnClickInviteMemCancelBtn;

        UGUIListener.Get(m_TeamCodeCancel).onClick = null;
        UGUIListener.Get(m_TeamCodeClose).onClick = null;
        UGUIListener.Get(m_TeamCodeConfirm).onClick = null;
        
        //发送协议回调  
        EventClass.RemoveListener(SToCEventCode.Ans_GetPlayerTeamInfo, _receivePlayerTeamInfo);
        EventClass.RemoveErrorListener(SToCEventCode.Ans_GetPlayerTeamInfo, _receivePlayerTeamInfoError);
        EventClass.RemoveListener(SToCEventCode.Ans_ChangeShip, _receiveChangeShip);
        EventClass.RemoveErrorListener(SToCEventCode.Ans_ChangeShip, _receiveChangeShipError);
        EventClass.RemoveListener(SToCEventCode.Ans_CreateTeam, _receiveCreateTeam);
        EventClass.RemoveErrorListener(SToCEventCode.Ans_CreateTeam, _receiveCreateTeamError);
        EventClass.RemoveListener(SToCEventCode.Ans_JoinTeam, _receiveJoinTeam);
        EventClass.RemoveErrorListener(SToCEventCode.Ans_JoinTeam, _receiveJoinTeamError);
        EventClass.RemoveListener(SToCEventCode.Ans_LeaveTeam, _receiveLeaveTeam);
        EventClass.RemoveErrorListener(SToCEventCode.Ans_LeaveTeam, _receiveLeaveTeamError);
        EventClass.RemoveListener(SToCEventCode.Notify_JoinTeam, _receiveNotifyJoinTeam);
        EventClass.RemoveErrorListener(SToCEventCode.Notify_JoinTeam, _receiveNotifyJoinTeamError);
        EventClass.RemoveListener(SToCEventCode.Ans_KickTeamMember, _receiveKickTeamMember);
        EventClass.RemoveErrorListener(SToCEventCode.Ans_KickTeamMember, _receiveKickTeamMemberError);
        EventClass.RemoveListener(SToCEventCode.Ans_TeamMemberChangeStatus, _receiveTeamMemberChangeStatus);
        EventClass.RemoveErrorListener(SToCEventCode.Ans_TeamMemberChangeStatus, _receiveTeamMemberChangeStatusError);
        EventClass.RemoveListener(SToCEventCode.Ans_NotifyPlayerApplyJoinTeam, _receiveNotifyPlayerApplyJoinTeam);
        EventClass.RemoveErrorListener(SToCEventCode.Ans_NotifyPlayerApplyJoinTeam, _receiveNotifyPlayerApplyJoinTeamError);
        EventClass.RemoveListener(SToCEventCode.Ans_HandlePlayerJoinTeam, _receiveHandlePlayerJoinTeam);
        EventClass.RemoveErrorListener(SToCEventCode.Ans_HandlePlayerJoinTeam, _receiveHandlePlayerJoinTeamError);
        EventClass.RemoveListener(SToCEventCode.Notify_MemberInfoChg, _receiveNotifyMemberInfoChg);
        EventClass.RemoveErrorListener(SToCEventCode.Notify_MemberInfoChg, _receiveNotifyMemberInfoChgError);
        EventClass.RemoveListener(SToCEventCode.Ans_GetTeamList, _receiveGetTeamList);
        EventClass.RemoveErrorListener(SToCEventCode.Ans_GetTeamList, _receiveGetTeamListError);
    }

    private void OnDestroy()
    {
        RemoveDelegate();
    }

    /// <summary>
    /// Showing always re-runs Init, so each opening clears the inputs, resets the toggles and
    /// redraws from the current team data. Hiding only deactivates the object.
    /// </summary>
    public override void SetVisible(bool isVisible)
    {
        if (isVisible)
        {
            this.gameObject.SetActive(true);
            Init();
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }
    #region 初始化数据和显示

    /// <summary>
    /// Hands ReturnPanel this panel together with OpenPanelType.Team and opens it, before the
    /// screen itself is drawn.
    /// </summary>
    private void Init()
    {
        //修改进入队伍界面时的返回界面
        UIManager.ins.GetCompByName<ReturnPanel>("ReturnPanel").SetOpenTypeAndOpen(ReturnPanel.OpenPanelType.Team, UIManager.ins.GetCompByName<NewTeamPanel>("NewTeamPanel"));
        
        InitData();
        InitShow();
    }

    private void InitData()
    {
        
    }

    /// <summary>
    /// The team test used throughout the panel: if teamInfo exists and has at least one member, the
    /// roster is shown; otherwise the create tab is shown.
    /// </summary>
    private void InitShow()
    {
        if (null != Wars_Values.p_data.teamInfo && Wars_Values.p_data.teamInfo.members.Count > 0)
        {
            //显示队伍成员面板
            UpdateTeamMemberUI();
        }
        else
        {
            //显示界面
          ShowCreateTeamOrTeamMember(true);  
        }
    }

    /// <summary>
    /// Passing true gives the no-team layout: left tabs, background, and the create tab selected.
    /// Passing false shows only the roster page. In both cases the create and join inputs are
    /// cleared and the toggles go back to public on and password off, which hides a visible
    /// password field through the toggle listener.
    /// </summary>
    private void ShowCreateTeamOrTeamMember(bool isResetShowCreateTeam)
    {
        m_PartsUIBKObj.SetActive(isResetShowCreateTeam);
        
        ResetInputField(m_CreateTeamNameInput, 10004);
        m_IsOpenTeamToggle.isOn = true;
        m_IsUsePwToggle.isOn = false;
        ResetInputField(m_CreateTeamCodeInput, 10065);
        ResetInputField(m_JoinTeamIdInput, 10023);
        
        
        m_LeftBtnsObj.SetActive(isResetShowCreateTeam);
        m_CreateTeamUIObj.SetActive(isResetShowCreateTeam);
        m_TeamMemberUIObj.SetActive(!isResetShowCreateTeam);

        if (!isResetShowCreateTeam)
        {
            m_JoinTeamUIObj.SetActive(false);
            m_RecomTeamUIObj.SetActive(false);   
        }
        
        if (isResetShowCreateTeam)
        {
            ShowLeftBtns(0);
            m_JoinTeamUIObj.SetActive(false);
            m_RecomTeamUIObj.SetActive(false);
        }
    }

    /// <summary>
    /// Index 0, 1 or 2 highlights the create, join or recommend button, and the other two get the
    /// unselected sprite and grey tints. Any other index leaves all three unselected. Each button
    /// needs children named Icon and Text.
    /// </summary>
    private void ShowLeftBtns(int index)
    {
        m_CreateTeamBtn.GetComponent<Image>().sprite = index == 0 ? m_BtnSelectBK.sprite : m_BtnNotSelectBK.sprite;
        m_CreateTeamBtn.transform.Find("Icon").GetComponent<Image>().color = index == 0 ? MLeftBtnSelect : MLeftBtnIconNormal;
        m_CreateTeamBtn.transform.Find("Text").GetComponent<Text>().color = index == 0 ? MLeftBtnSelect : MLeftBtnTextNormal;
        
        m_JoinTeamBtn.GetComponent<Image>().sprite = index == 1 ? m_BtnSelectBK.sprite : m_BtnNotSelectBK.sprite;
        m_JoinTeamBtn.transform.Find("Icon").GetComponent<Image>().color = index == 1 ? MLeftBtnSelect : MLeftBtnIconNormal;
        m_JoinTeamBtn.transform.Find("Text").GetComponent<Text>().color = index == 1 ? MLeftBtnSelect : MLeftBtnTextNormal;
        
        m_RecomTeamBtn.GetComponent<Image>().sprite = index == 2 ? m_BtnSelectBK.sprite : m_BtnNotSelectBK.sprite;
        m_RecomTeamBtn.transform.Find("Icon").GetComponent<Image>().color = index == 2 ? MLeftBtnSelect : MLeftBtnIconNormal;
        m_RecomTeamBtn.transform.Find("Text").GetComponent<Text>().color = index == 2 ? MLeftBtnSelect : MLeftBtnTextNormal;
    }

    #endregion
    
    #region 创建队伍

    /// <summary>
    /// Switches to the create tab after clearing its form, which also hides the password field
    /// directly.
    /// </summary>
    private void OnClickCreateTeamBtn(GameObject obj)
    {
        DebugHandler.Log("OnClickCreateTeamBtn");
        ResetCreateTeam();
        m_CreateTeamUIObj.SetActive(true);
        m_JoinTeamUIObj.SetActive(false);
        m_RecomTeamUIObj.SetActive(false);
        ShowLeftBtns(0);
    }

    /// <summary>
    /// Switches to the join-by-ID tab with the ID field emptied.
    /// </summary>
    private void OnClickJoinTeamBtn(GameObject obj)
    {
        DebugHandler.Log("OnClickJoinTeamBtn");
        ResetInputField(m_JoinTeamIdInput, 10023);
        m_CreateTeamUIObj.SetActive(false);
        m_JoinTeamUIObj.SetActive(true);
        m_RecomTeamUIObj.SetActive(false);
        ShowLeftBtns(1);
    }

    /// <summary>
    /// Empties the field and sets its placeholder text from the string table by ID. The placeholder
    /// child must be named Placeholder.
    /// </summary>
    private void ResetInputField(InputField inPut, int strId)
    {
        inPut.text = string.Empty;
        inPut.transform.Find("Placeholder").GetComponent<Text>().text = Wars_Values.stringsDic[strId];
    }
    
    /// <summary>
    /// The tab only switches when the list arrives in _receiveGetTeamList. A player who already has
    /// a team gets message 10060 and stays where they are.
    /// </summary>
    private void OnClickRecomTeamBtn(GameObject obj) //主动申请查看推荐队伍界面时请求获取队伍列表（如果没有队伍)
    {
        //查看推荐队伍
          if (null == Wars_Values.p_data.teamInfo || Wars_Values.p_data.teamInfo.members.Count == 0)
        {
            _reqGetTeamList();
        }
        else
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(10060); //"已有队伍"
        }
    }

    /// <summary>
    /// Shows the next five teams from the cached list, starting at (m_CurPageIndex + 1) * 5. With
    /// 12 teams cached and rows 0-4 showing, one click shows 5-9 and sets page 1. The next click
    /// shows 10-11 and hides the three spare rows. The third click finds 12 not above 15, so it
    /// hides every row and requests a fresh list, which resets the page to 0.
    /// </summary>
    private void OnClickRefreshTeamBtn(GameObject obj) //主动点击刷新队伍按钮 刷新5个推荐队伍
    {
        int libiStartIndex = (1 + m_CurPageIndex) * MRecommendTeamPageNum;
        if (m_RecommendTeamList.Count > libiStartIndex)
        {
            for (int i = libiStartIndex; i < libiStartIndex + MRecommendTeamPageNum; i++)
            {
                if (i < m_RecommendTeamList.Count)
                {
                    m_RemTeamPageTransList[i - libiStartIndex].Find("TeamName").GetComponent<Text>().text = m_RecommendTeamList[i].teamName;
                    m_RemTeamPageTransList[i - libiStartIndex].Find("TeamLeader").GetComponent<Text>().text =
                        Wars_Values.stringsDic[10061] + ": " + m_RecommendTeamList[i].leaderName;
                    m_RemTeamPageTransList[i - libiStartIndex].Find("HasCode").gameObject.SetActive(m_RecommendTeamList[i].hasPassword == 1);
                    // Each row's click area carries the absolute list index i, not the row number,
                    // so OnClickRecommendTeamBK reads the right team on later pages; for example,
                    // the third row of the second page carries 7.
                    UGUIListener.Get(m_RemTeamPageTransList[i - libiStartIndex].Find("ClickBK").gameObject).onClick = OnClickRecommendTeamBK;
                    UIContext.Attach(m_RemTeamPageTransList[i - libiStartIndex].Find("ClickBK").gameObject, i);
                    m_RemTeamPageTransList[i - libiStartIndex].gameObject.SetActive(true);
                }
                else
                {
                    m_RemTeamPageTransList[i - libiStartIndex].gameObject.SetActive(false);
                }
            }

            m_CurPageIndex++;
        }
        else
        {
            SetAllTeamItemFalse();
            _reqGetTeamList();
        }
    }

    private void OnClickRecomTeamReturnBtn(GameObject obj)
    {
        m_RecomTeamUIObj.SetActive(false);
    }

    private void SetAllTeamItemFalse()
    {
        for (int i = 0; i < m_RemTeamPageTransList.Count; i++)
        {
            m_RemTeamPageTransList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Reads the list index attached to the clicked row. A team with hasPassword 1 has its ID
    /// remembered and opens the password pop-up. Any other team gets a join request straight away,
    /// without a password.
    /// </summary>
    private void OnClickRecommendTeamBK(GameObject obj) //单击推荐队伍列表中的某个推荐队伍
    {
        DebugHandler.Log("OnClickAddRemTeamBtn");
        int index = UIContext.Get<int>(obj);
        if (m_RecommendTeamList[index].hasPassword == 1)
        {
            //有密码
            m_InitiativeJoinTeamId = m_RecommendTeamList[index].teamID;
            ResetInputField(m_TeamCodeInput, 10065);
            ShowTeamCodeUIActive();
        }
        else
        {
            //无密码
            _reqJoinTeam(m_RecommendTeamList[index].teamID);
        }
    }

    #endregion
   

    #region 当选择创建队伍时的显示事件

    private void OnClickCreateTeamCancel(GameObject obj)
    {
        DebugHandler.Log("OnClickCreateTeamCancel");
        m_CreateTeamUIObj.SetActive(false);
    }

    /// <summary>
    /// The password field is hidden explicitly because the toggle listener only fires when isOn
    /// actually changes value.
    /// </summary>
    private void ResetCreateTeam()
    {
        ResetInputField(m_CreateTeamNameInput, 10004);
        ResetInputField(m_CreateTeamCodeInput, 10065);
        m_IsOpenTeamToggle.isOn = true;
        m_IsUsePwToggle.isOn = false;
        m_CreateTeamCodeObj.SetActive(false);
    }
    
    private void OnPwToggleChanged(bool isOn) //密码开关打开和关闭时的 显示和隐藏密码输入栏 的控制方法
    {
        m_CreateTeamCodeObj.SetActive(isOn);
    }

    /// <summary>
    /// A name that fails GamePlayUtility.BadWorldsFilter gets message 10062 and nothing is sent;
    /// the filter's out text is not used. Otherwise the request carries the selected dock, the
    /// password choice and text, a public flag of 1 or 0, and the name. The screen changes only
    /// when the reply arrives.
    /// </summary>
    private void OnClickCreateTeamConfirm(GameObject obj)
    {
        DebugHandler.Log("OnClickCreateTeamConfirm");
        string ReplaceNoticeString = string.Empty;
        if (!GamePlayUtility.BadWorldsFilter(m_CreateTeamNameInput.text, out ReplaceNoticeString))
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(10062); //"队伍名包含不能输入的字符"
            return;
        }
        
        //创建队伍
        int libiTeamOpen = m_IsOpenTeamToggle.isOn ? 1 : 0;
        bool libbUsePw = m_IsUsePwToggle.isOn;
        _reqCreateTeam(Wars_Values.p_data.GetDockSelected(), libbUsePw, m_CreateTeamCodeInput.text, libiTeamOpen, m_CreateTeamNameInput.text);
        DebugHandler.Log("已成功发送创建队伍请求");
    }

    #endregion

    #region 当选择加入队伍时的显示事件

    /// <summary>
    /// Text that int.TryParse rejects, including an empty field, returns with no message and no
    /// request. A valid ID is remembered so a password-required error can retry the same team, and
    /// a JoinTeam waiting box opens. _receivePlayerTeamInfo and the password branch of
    /// _receiveJoinTeamError advance that box.
    /// </summary>
    private void OnClickJoinTeamConfirm(GameObject obj)
    {
        DebugHandler.Log("OnClickJoinTeamConfirm");
        int joinTeamId;
        if (!int.TryParse(m_JoinTeamIdInput.text, out joinTeamId))
        {
            return;
        }
        m_InitiativeJoinTeamId = joinTeamId;
        _reqJoinTeam(m_InitiativeJoinTeamId);
        Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.JoinTeam);
    }

    private void OnClickJoinTeamCancel(GameObject obj)
    {
        DebugHandler.Log("OnClickJoinTeamCancel");
        m_JoinTeamUIObj.SetActive(false);
    }

    #endregion

    #region 当已有队伍时的显示事件

    /// <summary>
    /// Opens the invite pop-up above the ReturnPanel and clears its player ID field.
    /// </summary>
    private void OnClickTeamMemInviteBtn(GameObject obj)
    {
        DebugHandler.Log("OnClickTeamMemInviteBtn");
        ShowInviteMemberUIActive();
        ResetInputField(m_InviteMemInput, 10019);
    }

    /// <summary>
    /// The member ID comes from UIContext and is attached to the kick button in UpdateTeamMemberUI
    /// only when the viewer is the leader. The TeamMemKick waiting box stays open until
    /// _receiveKickTeamMember advances it.
    /// </summary>
    private void OnClickTeamMemKickBtn(GameObject obj)
    {
        DebugHandler.Log("OnClickTeamMemKickBtn");
        int targetID = UIContext.Get<int>(obj); //attach在按钮上的ID
        _reqKickTeamMember(targetID);
        Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.TeamMemKick);
    }

    /// <summary>
    /// Dismissing the team and exiting it both use the leave request, differing only in the option
    /// value.
    /// </summary>
    private void OnClickTeamMemDissolveBtn(GameObject obj)
    {
        DebugHandler.Log("OnClickTeamMemDissolveBtn");
        _reqLeaveTeam((int)MsgClass.ELeaveTeamOption.ELeaveTeamOption_Dismiss);
    }

    private void OnClickExitTeamBtn(GameObject obj)
    {
        DebugHandler.Log("OnClickExitTeamBtn");
        _reqLeaveTeam((int)MsgClass.ELeaveTeamOption.ELeaveTeamOption_Exit);
    }

    /// <summary>
    /// int.Parse throws on empty, non-numeric or out-of-range text, and any such exception shows
    /// message 10063 with nothing sent. On success only playerID is filled in, and the pop-up
    /// closes at once without waiting for a reply.
    /// </summary>
    private void OnClickInviteMemConfirmBtn(GameObject obj) //输入格ID成功后的确认按钮助理事件
    {
        int inputID = 0;
        try
        {
            inputID = int.Parse(m_InviteMemInput.text);
        }
        catch
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(10063);
            return;
        }
        
        //发送邀请
        MsgClass.Req_InviteJoinTeam Invite = new MsgClass.Req_InviteJoinTeam();
        Invite.playerID = inputID;
        NetManager.Send(Invite, CToSEventCode.InviteJoinTeam);
        DebugHandler.Log("已邀请玩家" + inputID);
        HideInviteMemberUI();
    }

    /// <summary>
    /// Shared by the invite cancel and close buttons; it only moves the pop-up back and hides it.
    /// </summary>
    private void OnClickInviteMemCancelBtn(GameObject obj) //邀请界面的取消按钮和关闭按钮 辅助时间
    {
        HideInviteMemberUI();
    }

    /// <summary>
    /// Shared by the password pop-up's cancel and close buttons. m_InitiativeJoinTeamId keeps its
    /// value afterwards.
    /// </summary>
    private void OnClickTeamCodeCancel(GameObject obj) //当include口令的队伍 主动想要加入时的取消按钮 辅助事件
    {
        HideTeamCodeUI();
    }

    /// <summary>
    /// An empty password shows message 10068 and keeps the pop-up open. Otherwise this method
    /// builds the join request itself rather than calling _reqJoinTeam, so the password is always
    /// included and the target is m_InitiativeJoinTeamId.
    /// </summary>
    private void OnClickTeamCodeConfirm(GameObject obj) //当include口令的队伍 主动想要加入时的确认按钮 辅助事件
    {
        if (m_TeamCodeInput.text.Equals(string.Empty))
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(10068);
            return;
        }
        
        //主动加入队伍时点击确认按钮
        MsgClass.Req_JoinTeam joinTeam = new MsgClass.Req_JoinTeam();
        joinTeam.dockID = Wars_Values.p_data.GetDockSelected();
        joinTeam.option = (int) MsgClass.EJoinTeamOption.EJoinTeamOption_JoinByTeamID;
        joinTeam.password = m_TeamCodeInput.text;
        joinTeam.teamID = m_InitiativeJoinTeamId;
        NetManager.Send(joinTeam, CToSEventCode.JoinTeam);
        DebugHandler.Log("已通过密码验证的方式发送加入队伍请求");
        HideTeamCodeUI();
    }

    /// <summary>
    /// Records the original parent and sibling index, then moves the pop-up under the ReturnPanel's
    /// parent, one slot after the ReturnPanel. Later siblings draw on top in UGUI, so the pop-up
    /// covers the ReturnPanel. Local rotation and scale are reset because SetParent keeps the world
    /// transform and can leave them altered.
    /// </summary>
    private void ShowInviteMemberUIActive() //用来显示InviteMember的UI 每次生成在InviteMemberParent 层级之下，同时也获得一个较高的层级
    {
        m_InviteMemberUIObj.SetActive(true);
        m_InviteMemberUIParentTrans = m_InviteMemberUIObj.transform.parent;
        m_InviteMemberUIShowIndex = m_InviteMemberUIObj.transform.GetSiblingIndex();
        Transform parent = UIManager.ins.GetCompByName<ReturnPanel>("ReturnPanel").transform;
        m_InviteMemberUIObj.transform.SetParent(parent.parent);
        m_InviteMemberUIObj.transform.SetSiblingIndex(parent.GetSiblingIndex() + 1);
        m_InviteMemberUIObj.transform.localEulerAngles = Vector3.zero;
        m_InviteMemberUIObj.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Undoes ShowInviteMemberUIActive using the saved parent and index. It depends on Show having
    /// run first, because until then the saved parent field is still null.
    /// </summary>
    private void HideInviteMemberUI()
    {
        m_InviteMemberUIObj.transform.SetParent(m_InviteMemberUIParentTrans);
        m_InviteMemberUIObj.transform.SetSiblingIndex(m_InviteMemberUIShowIndex);
        m_InviteMemberUIObj.transform.localEulerAngles = Vector3.zero;
        m_InviteMemberUIObj.transform.localScale = Vector3.one;
        m_InviteMemberUIObj.SetActive(false);
    }

    /// <summary>
    /// Uses the same reparenting as the invite pop-up but with its own saved parent and index, so
    /// the two pop-ups are tracked separately.
    /// </summary>
    private void ShowTeamCodeUIActive() //用来加入某个队伍时输入口令后可点击取消 此时的界面会显示在某个较高的层级
    {
        m_TeamCodeUIObj.SetActive(true);
        m_TeamCodeUIParentTrans = m_TeamCodeUIObj.transform.parent;
        m_TeamCodeUIShowIndex = m_TeamCodeUIObj.transform.GetSiblingIndex();
        Transform parent = UIManager.ins.GetCompByName<ReturnPanel>("ReturnPanel").transform;
        m_TeamCodeUIObj.transform.SetParent(parent.parent);
        m_TeamCodeUIObj.transform.SetSiblingIndex(parent.GetSiblingIndex() + 1);
        m_TeamCodeUIObj.transform.localEulerAngles = Vector3.zero;
        m_TeamCodeUIObj.transform.localScale = Vector3.one;
    }
    
    private void HideTeamCodeUI()
    {
        m_TeamCodeUIObj.transform.SetParent(m_TeamCodeUIParentTrans);
        m_TeamCodeUIObj.transform.SetSiblingIndex(m_TeamCodeUIShowIndex);
        m_TeamCodeUIObj.transform.localEulerAngles = Vector3.zero;
        m_TeamCodeUIObj.transform.localScale = Vector3.one;
        m_TeamCodeUIObj.SetActive(false);
    }
    #endregion
    
    #region 网络请求 和 返回
    private void _reqGetPlayerTeamInfo()
    {
        MsgClass.Req_GetPlayerTeamInfo msg = new MsgClass.Req_GetPlayerTeamInfo();
        
        NetManager.Send(msg, CToSEventCode.GetPlayerTeamInfo);
        DebugHandler.Log("2005 TeamPanel._reqGetPlayerTeamInfo");
    }

    private void _reqChangeShip() //2006
    {
        MsgClass.Req_ChangeShip msg = new MsgClass.Req_ChangeShip();
        msg.dockID = -1;
        
        NetManager.Send(msg, CToSEventCode.ChangeShip);
        DebugHandler.Log("2006 TeamPanel._reqChangeShip");
    }

    /// <summary>
    /// The password is written only when isUsePw is true, so any text left in the password field is
    /// dropped while the toggle is off.
    /// </summary>
    private void _reqCreateTeam(int dockID, bool isUsePw, string pw, int isOpen, string teamName) //2007
    {
        MsgClass.Req_CreateTeam msg = new MsgClass.Req_CreateTeam();
        msg.dockID = dockID;
        if (isUsePw)
        {
            msg.password = pw;
        }
        msg.publicFlag = isOpen; //(1:becomePublic公开;0:becomeInvisible不公开)
        msg.teamName = teamName;
        
        NetManager.Send(msg, CToSEventCode.CreateTeam);
        DebugHandler.Log("2007 TeamPanel._reqCreateTeam");
    }

    /// <summary>
    /// Always joins by team ID using the currently selected dock. The password is sent only when
    /// isNeedPw is true; the callers shown leave it false, and the password path builds its own
    /// request. Also records teamID as the latest join target.
    /// </summary>
    private void _reqJoinTeam(int teamID, bool isNeedPw = false, string pw = "-1") //2008
    {
        MsgClass.Req_JoinTeam msg = new MsgClass.Req_JoinTeam();
        msg.dockID = Wars_Values.p_data.GetDockSelected();
        msg.option = (int) MsgClass.EJoinTeamOption.EJoinTeamOption_JoinByTeamID; //根据teamID来申请加入队伍
        msg.teamID = teamID;
        if (isNeedPw)
        {
            msg.password = pw;
        }
        
        NetManager.Send(msg, CToSEventCode.JoinTeam);
        m_InitiativeJoinTeamId = teamID;
        DebugHandler.Log("2008 TeamPanel._reqJoinTeam");
    }

    /// <summary>
    /// option is the ELeaveTeamOption value, cast to int by the callers.
    /// </summary>
    private void _reqLeaveTeam(int option) //2009
    {
        MsgClass.Req_LeaveTeam msg = new MsgClass.Req_LeaveTeam();
        msg.option = option;//0：离开;1：解散

        NetManager.Send(msg, CToSEventCode.LeaveTeam);
        DebugHandler.Log("2009 TeamPanel._reqLeaveTeam");
    }

    private void _reqInviteJoinTeam() //2010
    {
        MsgClass.Req_InviteJoinTeam msg = new MsgClass.Req_InviteJoinTeam();
        msg.playerID = -1; //当前队长的playerID
        msg.playerName = "xxx";

        NetManager.Send(msg, CToSEventCode.InviteJoinTeam);
        DebugHandler.Log("2010 TeamPanel._reqInviteJoinTeam");
    }

    private void _reqKickTeamMember(int targetMemberID) //2012
    {
        MsgClass.Req_KickTeamMember msg = new MsgClass.Req_KickTeamMember();
        msg.targetMemberID = targetMemberID; //被踢出的队员在队伍中的memberID
        
        NetManager.Send(msg, CToSEventCode.KickTeamMember);
        DebugHandler.Log("2012 TeamPanel._reqKickTeamMember");
    }
    
    private void _reqTeamMemberChangeStatus() //2013
    {
        MsgClass.Req_TeamMemberChangeStatus msg = new MsgClass.Req_TeamMemberChangeStatus();
        msg.bit = 0; //位置
        msg.option = 0; //选项 0:准备 1:住院 2:heal治疗

        NetManager.Send(msg, CToSEventCode.TeamMemberChangeStatus);
        DebugHandler.Log("2013 TeamPanel._reqTeamMemberChangeStatus");
    }

    private void _reqHandlePlayerJoinTeam() //2041
    {
        MsgClass.Req_HandlePlayerJoinTeam msg = new MsgClass.Req_HandlePlayerJoinTeam();
        msg.playerID = -1;
        msg.option = -1; //同意或不同意

        NetManager.Send(msg, CToSEventCode.HandlePlayerJoinTeam);
        DebugHandler.Log("2041 TeamPanel._reqHandlePlayerJoinTeam");
    }

    /// <summary>
    /// Resets the page index and empties the cache before sending. A refresh click before the reply
    /// therefore hides the rows and sends another request instead of paging through old entries.
    /// The GetTeamList waiting box opened here is advanced by both the success and error handlers.
    /// </summary>
    private void _reqGetTeamList() //2044
    {
        m_CurPageIndex = 0;
        m_RecommendTeamList.Clear();
        MsgClass.Req_GetTeamList msg = new MsgClass.Req_GetTeamList();
        msg.teamCount = MRecommendTeamsAmount;
        
        NetManager.Send(msg, CToSEventCode.GetTeamList);
        Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.GetTeamList);
        DebugHandler.Log("2044 TeamPanel._reqGetTeamList");
    }

    /// <summary>
    /// Advances the JoinTeam waiting box, then chooses the roster or the create layout from
    /// teamInfo, using the same test as InitShow.
    /// </summary>
    private void _receivePlayerTeamInfo(SessionData sd)
    {
        DebugHandler.Log("2005 TeamPanel._receivePlayerTeamInfo");
        MessageBox.GotoNext(MessageBoxType.JoinTeam);
        if (null != Wars_Values.p_data.teamInfo && Wars_Values.p_data.teamInfo.members.Count > 0)
        {
            //显示队伍成员面板
            UpdateTeamMemberUI();
        }
        else
        {
            //显示界面
            ShowCreateTeamOrTeamMember(true);  
        }

    }

    private void _receiveChangeShip(SessionData sd) //获取修改船只后的信息
    {
        DebugHandler.Log("2006 TeamPanel._receiveChangeShip");
    }

    /// <summary>
    /// Shows message 10009 and draws the roster straight from teamInfo, so teamInfo must already
    /// describe the new team when this runs.
    /// </summary>
    private void _receiveCreateTeam(SessionData sd) //发送创建队伍请求之后，更新UI
    {
        DebugHandler.Log("2007 TeamPanel._receiveCreateTeam");
        MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(10009); //"创建队伍成功"
        UpdateTeamMemberUI();
    }

    /// <summary>
    /// Draws the roster from teamInfo, which must not be null. The member with memberID 0 counts as
    /// the leader, and the viewer is the leader only if that member's playerID equals p_data.id.
    /// Rows are filled in list order, with the leader's row moved first and every other row moved
    /// last, so the other members keep their list order after the leader.
    /// </summary>
    private void UpdateTeamMemberUI() //更新队伍成员面板 此时生成的面板相当于是查询自己队伍信息
    {
        ShowCreateTeamOrTeamMember(false);
        
        m_TeamNameText.text = Wars_Values.p_data.teamInfo.teamName;
        m_TeamCodeText.text = Wars_Values.stringsDic[10064] + Wars_Values.p_data.teamInfo.password;
        // The password line is hidden when the team password is an empty string.
        m_TeamCodeText.gameObject.SetActive(!Wars_Values.p_data.teamInfo.password.Equals(string.Empty));
        m_TeamIDText.text = "ID:" + Wars_Values.p_data.teamInfo.teamID;
        m_TeamMemNumText.text = Wars_Values.p_data.teamInfo.members.Count + "/" + MMaxMemberAmount;
        bool IsLeader = false; //从队伍数据思想找出是不是队长
        for (int i = 0; i < Wars_Values.p_data.teamInfo.members.Count; i++)
        {
            // Leadership is decided by the memberID 0 entry alone, so the search stops there.
            if (Wars_Values.p_data.teamInfo.members[i].memberID == 0 && Wars_Values.p_data.teamInfo.members[i].playerID == Wars_Values.p_data.id)
            {
                IsLeader = true;
                break;
            }
        }
        
        for (int i = 0; i < Wars_Values.p_data.teamInfo.members.Count; i++) //1个数据就对应1个Prefab 队长优先排在前面 初始化数据
        {
            Transform showMemTrans = m_MemsTransList[i];
            showMemTrans.localScale = Vector3.one;
            showMemTrans.localEulerAngles = Vector3.zero;
            showMemTrans.gameObject.SetActive(true);
            MsgClass.TeamMemberInfo memInfo = Wars_Values.p_data.teamInfo.members[i];
            // The leader or member action buttons are set only while handling the leader's row. A
            // member list with no memberID 0 entry leaves those buttons as they were.
            if (memInfo.memberID == 0)
            {
                //队长
                showMemTrans.SetAsFirstSibling();
                if (memInfo.playerID == Wars_Values.p_data.id) //自己是队长的情况下
                {
                    m_LeaderBtnObj.SetActive(true);
                    m_MemberBtnObj.SetActive(false);
                }
                else //自己是队员，不管对方是队长还是队员
                {
                    m_LeaderBtnObj.SetActive(false);
                    m_MemberBtnObj.SetActive(true);
                }
            } 
            else
            {
                //队员
                showMemTrans.SetAsLastSibling();
            }
            //data
            showMemTrans.Find("NameText").GetComponent<Text>().text = memInfo.playerName;
            showMemTrans.Find("LeaderIcon").gameObject.SetActive(0 == memInfo.memberID);
            showMemTrans.Find("KickBtn").gameObject.SetActive(!(0 == memInfo.memberID)); //队长没有踢的功能
            showMemTrans.Find("IDText").GetComponent<Text>().text = "ID:" + memInfo.playerID;
            showMemTrans.Find("LvText").GetComponent<Text>().text = "Lv." + memInfo.playerLv;
            
            //event add
            GameObject KickObj = showMemTrans.Find("KickBtn").gameObject;
            if (memInfo.memberID == 0)
            {
                KickObj.SetActive(false);
            }
            else
            {
                KickObj.SetActive(IsLeader);
            }
            if (IsLeader)
            {
                UGUIListener.Get(KickObj).onClick = OnClickTeamMemKickBtn;
                // Attaches the target's memberID, not the playerID, because _reqKickTeamMember
                // sends it as targetMemberID.
                UIContext.Attach(KickObj, memInfo.memberID);
            }
        }
        // Hides the spare rows from the member count up to the grid's child count; for example, 2
        // members and 6 children hide rows 2-5. The grid must not have more children than
        // m_MemsTransList has entries.
        for (int i = Wars_Values.p_data.teamInfo.members.Count; i < m_TeamMemGrid.childCount; i++)
        {
            m_MemsTransList[i].gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Redraws the roster from teamInfo. The JoinTeam waiting box is advanced in
    /// _receivePlayerTeamInfo, not here.
    /// </summary>
    private void _receiveJoinTeam(SessionData sd) //2008
    {
        DebugHandler.Log("2008 TeamPanel._receiveJoinTeam");
        //加入队伍成功，会重新返回 2005 1014 1018三个协议 更新组队界面信息和首页回航
        UpdateTeamMemberUI();
    }

    /// <summary>
    /// The option comes from the reply. Exit returns this player to the no-team layout. OtherExit
    /// redraws the roster, or shows the no-team layout if teamInfo is null. Any other value changes
    /// nothing here.
    /// </summary>
    private void _receiveLeaveTeam(SessionData sd) //2009
    {
        DebugHandler.Log("2009 TeamPanel._receiveLeaveTeam");
        MsgClass.Ans_LeaveTeam leaveTeam = sd.getData<MsgClass.Ans_LeaveTeam>();
        if (leaveTeam.option == (int) MsgClass.EChangeTeamOption.EChangeTeamOption_Exit) //离开队伍
        {
            ShowCreateTeamOrTeamMember(true);
        }
        else if(leaveTeam.option == (int)MsgClass.EChangeTeamOption.EChangeTeamOption_OtherExit) //其他队员离开队伍
        {
            if (null == Wars_Values.p_data.teamInfo)
            {
                ShowCreateTeamOrTeamMember(true);
            }
            else
            {
                UpdateTeamMemberUI();
            }
        }
    }

    private void _receiveNotifyJoinTeam(SessionData sd) //2011
    {
        DebugHandler.Log("2011 TeamPanel._receiveNotifyJoinTeam");
    }

    /// <summary>
    /// Advances the kick waiting box, then chooses the layout only by whether teamInfo is null. An
    /// empty but non-null member list still goes to the roster.
    /// </summary>
    private void _receiveKickTeamMember(SessionData sd) //2012
    {
        DebugHandler.Log("2012 TeamPanel._receiveKickTeamMember");
        MessageBox.GotoNext(MessageBoxType.TeamMemKick);
        if (null == Wars_Values.p_data.teamInfo)
        {
            ShowCreateTeamOrTeamMember(true);
        }
        else
        {
            UpdateTeamMemberUI();
        }
    }

    private void _receiveTeamMemberChangeStatus(SessionData sd) //2013
    {
        DebugHandler.Log("2013 TeamPanel._receiveTeamMemberChangeStatus");
    }

    private void _receiveNotifyPlayerApplyJoinTeam(SessionData sd) //2040
    {
        DebugHandler.Log("2040 TeamPanel._receiveNotifyPlayerApplyJoinTeam");
    }

    private void _receiveHandlePlayerJoinTeam(SessionData sd) //2041
    {
        DebugHandler.Log("2041 TeamPanel._receiveHandlePlayerJoinTeam");
    }

    /// <summary>
    /// Any member change notice redraws the whole roster from teamInfo.
    /// </summary>
    private void _receiveNotifyMemberInfoChg(SessionData sd) //2043
    {
        DebugHandler.Log("2043 TeamPanel._receiveNotifyMemberInfoChg");
        UpdateTeamMemberUI();
    }

    /// <summary>
    /// Advances the GetTeamList waiting box and switches to the recommend tab before reading the
    /// payload, so a null payload leaves that tab showing with every row hidden. Otherwise the list
    /// is cached and page 0 fills rows 0-4, hiding rows past the end of the list. m_CurPageIndex
    /// was already reset to 0 by the request.
    /// </summary>
    private void _receiveGetTeamList(SessionData sd) //2044
    {
        DebugHandler.Log("2044 TeamPanel._receiveGetTeamList");
        MessageBox.GotoNext(MessageBoxType.GetTeamList);
        m_CreateTeamUIObj.SetActive(false);
        m_JoinTeamUIObj.SetActive(false);
        m_RecomTeamUIObj.SetActive(true);
        ShowLeftBtns(2);
        
        MsgClass.Ans_GetTeamList getTeamList = sd.getData<MsgClass.Ans_GetTeamList>();
        if (null == getTeamList)
        {
            SetAllTeamItemFalse();
            return;
        }
        //显示前5个推荐队伍的数据
        m_RecommendTeamList = Singleton<CommonFunc>.Instance.DeepClone<List<MsgClass.TeamSimpleInfo>>(sd.getData<MsgClass.Ans_GetTeamList>().teamList);
        for (int i = 0; i < MRecommendTeamPageNum; i++)
        {
            if (i < m_RecommendTeamList.Count)
            {
                m_RemTeamPageTransList[i].Find("TeamName").GetComponent<Text>().text = m_RecommendTeamList[i].teamName;
                m_RemTeamPageTransList[i].Find("TeamLeader").GetComponent<Text>().text =
                    Wars_Values.stringsDic[10061] + ": " + m_RecommendTeamList[i].leaderName;
                m_RemTeamPageTransList[i].Find("HasCode").gameObject.SetActive(m_RecommendTeamList[i].hasPassword == 1);
                UGUIListener.Get(m_RemTeamPageTransList[i].Find("ClickBK").gameObject).onClick = OnClickRecommendTeamBK;
                UIContext.Attach(m_RemTeamPageTransList[i].Find("ClickBK").gameObject, i);
                m_RemTeamPageTransList[i].gameObject.SetActive(true);
            }
            else
            {
                m_RemTeamPageTransList[i].gameObject.SetActive(false);
            }
        }
    }


    #region Error
    /// <summary>
    /// Most error replies are only logged; the JoinTeam and GetTeamList errors also change the
    /// screen.
    /// </summary>
    private void _receivePlayerTeamInfoError(SessionData sd)
    {
        DebugHandler.Log("2005 TeamPanel._receivePlayerTeamInfoError");
    }

    private void _receiveChangeShipError(SessionData sd) //获取修改船只后的信息
    {
        DebugHandler.Log("2006 TeamPanel._receiveChangeShipError");
    }

    private void _receiveCreateTeamError(SessionData sd) //发送创建队伍请求之后，更新UI
    {
        DebugHandler.Log("2007 TeamPanel._receiveCreateTeamError");
    }
    
    /// <summary>
    /// Only MNeedTeamCodeError is acted on. It advances the JoinTeam waiting box, hides the join
    /// tab and opens the password pop-up, whose confirm button retries m_InitiativeJoinTeamId.
    /// Other error codes are only logged here.
    /// </summary>
    private void _receiveJoinTeamError(SessionData sd) //2008 需要口令错误时可输入口令加入队伍
    {
        DebugHandler.Log("2008 TeamPanel._receiveJoinTeamError");
        if (sd.getData<MsgClass.ErrorMes>().errorCode == MNeedTeamCodeError)
        {
            MessageBox.GotoNext(MessageBoxType.JoinTeam);
            m_JoinTeamUIObj.SetActive(false);
            ResetInputField(m_TeamCodeInput, 10065);
            ShowTeamCodeUIActive();
        }
    }

    private void _receiveLeaveTeamError(SessionData sd) //2009
    {
        DebugHandler.Log("2009 TeamPanel._receiveLeaveTeamError");
    }

    private void _receiveNotifyJoinTeamError(SessionData sd) //2011
    {
        DebugHandler.Log("2011 TeamPanel._receiveNotifyJoinTeamError");
    }

    private void _receiveKickTeamMemberError(SessionData sd) //2012
    {
        DebugHandler.Log("2012 TeamPanel._receiveKickTeamMemberError");
    }

    private void _receiveTeamMemberChangeStatusError(SessionData sd) //2013
    {
        DebugHandler.Log("2013 TeamPanel._receiveTeamMemberChangeStatusError");
    }

    private void _receiveNotifyPlayerApplyJoinTeamError(SessionData sd) //2040
    {
        DebugHandler.Log("2040 TeamPanel._receiveNotifyPlayerApplyJoinTeamError");
    }

    private void _receiveHandlePlayerJoinTeamError(SessionData sd) //2041
    {
        DebugHandler.Log("2041 TeamPanel._receiveHandlePlayerJoinTeamError");
    }

    private void _receiveNotifyMemberInfoChgError(SessionData sd) //2043
    {
        DebugHandler.Log("2043 TeamPanel._receiveNotifyMemberInfoChgError");
    }

    /// <summary>
    /// Advances the GetTeamList waiting box on failure as on success. The tab and rows are left as
    /// they were.
    /// </summary>
    private void _receiveGetTeamListError(SessionData sd) //2044
    {
        DebugHandler.Log("2044 TeamPanel._receiveGetTeamListError");
        MessageBox.GotoNext(MessageBoxType.GetTeamList);
    }
    #endregion

    #endregion
}
