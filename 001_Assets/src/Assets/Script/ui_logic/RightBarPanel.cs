/*
 * Holds the scene references for a corner panel of the main UI: sub-panels for activity, mail,
 * tasks, team and battle events, their open buttons, text labels and a mail notice object. It also
 * declares a window-type enum and fixed message IDs. The visibility override checks two conditions
 * to decide whether the panel may be shown. Destroying the component runs the delegate and network
 * removal hooks.
 */
using UnityEngine;
using NorneDor;
using UnityEngine.UI;


/// <summary>
/// 右下角面板类.
/// </summary>
public class RightBarPanel : BaseUIClass
{
    public enum RightBarWindowType
    {
        None,
        Act,
        Mail,
        Task,
        Ranking,
        Fleet,
        Team,
        BattleEvent,
    }

    public ActivityPanel ActivityUIComp;
    public MailBoxPanel MailUIComp;
    public TasksPanel TaskUIComp;
    public NewTeamPanel TeamUIComp;
    public WarsBattleEventPanel BattleEventComp;


    public const int ActivityMsg = 2197;//活动
    public const int MailMsg = 2198;//邮箱
    public const int TaskMsg = 2199;//任务
    public const int RankingMsg = 2200;//试炼场排行榜
    public const int FleetMsg = 2202;//舰队
    public const int FriendMsg = 2203;//好友
    public const int TeamMsg = 2204;//军团
    public const int BattleEventMsg = 2233;//军团战

    public GameObject BodyObject = null;

    public GameObject OpenActivity_Bn = null;
    public GameObject OpenMail_Bn = null;
    public GameObject OpenTask_Bn = null;
    public GameObject OpenTeam_Bn = null;
    public GameObject OpenBattleEvent_Bn = null;

    public GameObject BattleEventEffect = null;

    public Text ActivityLabel = null;
    public Text MailLabel= null;
    public Text TaskLabel = null;
    public Text RankingLabel = null;
    public Text FleetLabel = null;
    public Text TeamLabel = null;
    public Text BattleEventLabel = null;

    public GameObject MailNotify = null;

    private RightBarWindowType _nowOpenType = RightBarWindowType.None;


    #region Awake Start Destroy...


    private void Awake()
    {
   
    
    }
   

    private void Start()
    {
      
    }



    /// <summary>
    /// The requested visibility is forced to false while the panel named MainMenuPanel is inactive
    /// in the hierarchy or the player data flags the PvP wait time as showing. GetCompByName must
    /// find that panel, because its gameObject is read without a check.
    /// </summary>
    public override void SetVisible(bool isVisible)
    {

        if (UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").gameObject.activeInHierarchy == false || Wars_Values.p_data.IsShowingPvpWaitTime == true)
        {
            isVisible = false;
        }        

    }

    private void OnDestroy()
    {
        RemoveDelegate();
        RemoveNetworkEvent();
    }

    #endregion

    #region Add Remove Delegate....

    private void AddDelegate()
    {
      
    }

    private void RemoveDelegate()
    {
        
    }

    #endregion

    #region Add Remove NetWorkEvent

    private void AddNetworkEvent()
    {
       
    }


    private void RemoveNetworkEvent()
    {
        
    }

    #endregion

    

    public void ResetShow()
    {
    
    }

}
