/*
 * Lets the player start a random mission or a PvP battle, or return to the main menu. The button
 * handlers are attached in Awake and detached in OnDestroy. Each battle button checks a resource
 * against a configured cost and then sends an EnterBattle request to the server. A message box is
 * shown while the request is pending.
 */
using UnityEngine;
using NorneDor;
using System;

/// <summary>
/// 地图模式选择界面
/// </summary>
public class ModeSelectPanel : BaseUIClass
{
    //随机作战按钮
    public GameObject m_RandomBtn;
    //PK作战按钮
    public GameObject m_PvpBtn;

    //取消按钮
    public GameObject m_CancleBtn;

    void Awake()
    {
        AddDelegate();
    }
    void Start()
    {
    }

    /// <summary>
    /// Showing the panel activates it and runs Init; hiding only deactivates it.
    /// </summary>
    public override void SetVisible(bool isVisible)
    {
        if (isVisible)
        {
            gameObject.SetActive(true);
            Init();
        }
        else
        {
            gameObject.SetActive(false);           
        }
    }

    void Init()
    {
    }
    void InitData()
    {

    }
    void InitShow()
    {

    }

    void AddDelegate()
    {
        UGUIListener.Get(m_RandomBtn).onClick += OnClickMissionBtn;
        UGUIListener.Get(m_PvpBtn).onClick += OnClickPvpBtn;
        UGUIListener.Get(m_CancleBtn).onClick += OnClickCancleBtn;
        AddNetworkEvent();
    }

    void RemoveDelegate()
    {
        UGUIListener.Get(m_RandomBtn).onClick -= OnClickMissionBtn;
        UGUIListener.Get(m_PvpBtn).onClick -= OnClickPvpBtn;
        UGUIListener.Get(m_CancleBtn).onClick -= OnClickCancleBtn;
        RemoveNetworkEvent();
    }

    void AddNetworkEvent()
    {

    }

    void RemoveNetworkEvent()
    {
        
    }

    void OnDestroy()
    {
        RemoveDelegate();
    }
    //随机任务按钮
    void OnClickMissionBtn(GameObject obj)
    {
        Debug.Log("OnClickMissionBtn");
        // Picks a nation and then one of its missions uniformly, since the int Random.Range
        // excludes its upper bound. This needs at least one nation and at least one mission in the
        // chosen nation.
        int RandomNationId = UnityEngine.Random.Range(0, Wars_Values.missionData.nationMission.Length);
        int RandomMissionId = Wars_Values.missionData.nationMission[RandomNationId].missions[UnityEngine.Random.Range(0, Wars_Values.missionData.nationMission[RandomNationId].missions.Length)].ID;
        // The battle is refused when fuel is below the mission's TipFuel cost; equal fuel is
        // allowed.
        if (Wars_Values.p_data.p_fuel - Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsMissionCfg>(CfgType.WarsMission, RandomMissionId).TipFuel < 0) {
            DebugHandler.LogError("错误:Mission开战所须的燃油不足!");
            string str = "任务开战所需燃油不足";
            Singleton<CommonFunc>.Instance.ShowMsgBox(str);
            return;
        }
        ReqEnterBattle(1, Wars_Values.p_data.GetDockSelected(), RandomNationId, RandomMissionId);
    }
    void ReqEnterBattle(int battleType, int dockID, int nationID, int missionID)
    {
        // Sent with no callback; the message box shown below stays up until the server's reply is
        // handled.
        NetManager.Send(new MsgClass.Req_EnterBattle()
            {
                battleType = battleType,  
                dockID = dockID,
                nationID = nationID,
                missionID = missionID
            }, CToSEventCode.EnterBattle, null);
        Debug.Log("已发送EnterBattle请求到服务器");
        Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.EnterBattle);
    }
    
    void OnClickPvpBtn(GameObject obj)
    {
        //进入PVP模式
        Debug.Log("OnClickPvpBtn");
        // PvP uses the WarsBattle config entry with id 3, and its TipNormalMoney cost is compared
        // with the player's p_moneyN.
        if (Wars_Values.p_data.p_moneyN - Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsBattleCfg>(CfgType.WarsBattle, 3).TipNormalMoney < 0) {
            DebugHandler.LogError("错误:PVP开战所需的银币不足!");
            string str = "对战所需银币不足";
            Singleton<CommonFunc>.Instance.ShowMsgBox(str);
            return;
        }
        // Battle type 3 passes -1 for nation and mission, since no mission is chosen for PvP.
        ReqEnterBattle(3, Wars_Values.p_data.GetDockSelected(), -1, -1);
    }
    //取消按钮
    void OnClickCancleBtn(GameObject obj)
    {
        Debug.Log("OnClickCancleBtn");

        // Shows the main menu panel; this panel is not hidden by this handler.
        UIManager.ins.SetUIVisible<MainMenuPanel>("MainMenuPanel", true);

    }
}
