using UnityEngine;
using System.Collections.Generic;
using System;

using NorneDor;
using MsgClass;

#if DUPLICATE // TaskType stands in Assets/Scripts/Module/Task/TaskType.cs, the copy its callers need (README)
public enum TaskType
{
    None = 0,
	MatchWin=1001,   //获得人机比赛胜利
	WinStreakRandom = 1002,  //与玩家比赛获胜3场
	WinStreakSame = 1003,  //与各阶位的好友比赛，获胜1场(3个阶位*1)
	UseChar = 1004,  //对战中使用任意3个角色(满编)
  	WarshipAtk  =  1005,  //战舰攻击单位10次
  	Athletic  =  1006,  //道馆第一关，获得通关胜利
  	TowerDefence  =  1007,  //道馆第三关，获得通关胜利
  	RoleTouch  =  1008,  //天梯房间，角色触发100次
  	HandCard  =  1009,  //道馆第二关，使用任意卡牌8张
  	MecCount  =  1010,  //道馆第四关，5件机甲
  	MecLocation  =  1011,  //道馆第四关，机甲落入指定位置
  	MecCreate  =  1012,  //道馆第四关，任意机甲生产
  	BarrageSend  =  1013,  //发出2条弹幕
  	UseEnmoji  =  1014,  //使用5次表情
  	DailyLogin  =  1015,  //登陆游戏
}
#endif

public class TaskManager : MonoBehaviour {

	public static TaskManager _ins = null;
    List<Task> m_TaskList;

    void Awake()
    {
        m_TaskList = Wars_Values.p_data.m_TaskList;
        _ins = this;
        AddNetWorkEvent();
    }

    /// <summary>
    /// 检查是否有任务需要领取
    /// </summary>
    public void CheckTasksIsRewarding()
    {
        UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").SetTaskPrompt(false);
        int num = 0;
        for (int i = 0; i < m_TaskList.Count; i++)
        {
            if (m_TaskList[i].AchieveState == AchieveState.CompletedAndNotRewarded)
            {
                if (Wars_Values.p_data.p_level >= 5)
                {
                    UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").SetTaskPrompt(true);
                }
                break;
            }
            num++;
            if (num==m_TaskList.Count)
            {
                UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").SetTaskPrompt(false);
            }
        }
    }

    void Start()
    {
        InitAchieveInfoList();
        CheckTasksIsRewarding();
    }

    void OnDestroy()
    {
        RemoveNetWorkEvent();
    }

    void AddDelegate()
    {
        Wars_Values.p_data.SetLevelChgCallback(_playerLevelChg);
    }

    void RemoveDelegate()
    {
        Wars_Values.p_data.RemoveLevelChgCallback(_playerLevelChg);
    }

    void _playerLevelChg(int level)
    {
        CheckTasksIsRewarding();
    }

	/// <summary>
	/// 添加网络事件反射
	/// </summary>
	void AddNetWorkEvent()
	{
		EventClass.AddListener ((SToCEventCode)CToSEventCode.Req_AchieveList, _receiveAchieveInfoList);
		EventClass.AddErrorListener ((SToCEventCode)CToSEventCode.Req_AchieveList, _receiveAchieveInfoListError);

		NetManager.AddListener ((SToCEventCode)CToSEventCode.Req_GetAchieveAward, _receiveAchieveWard);
		NetManager.AddErrorListener ((SToCEventCode)CToSEventCode.Req_GetAchieveAward, _receiveAchieveRewardError);

        NetManager.AddSignalRecoverCallback(_requestTasknfoFromServer);
	}

    /// <summary>
    /// 去掉网络事件反射
    /// </summary>
    void RemoveNetWorkEvent()
    {
        EventClass.RemoveListener((SToCEventCode)CToSEventCode.Req_AchieveList, _receiveAchieveInfoList);
        EventClass.RemoveErrorListener((SToCEventCode)CToSEventCode.Req_AchieveList, _receiveAchieveInfoListError);

        NetManager.RemoveListener((SToCEventCode)CToSEventCode.Req_GetAchieveAward, _receiveAchieveWard);
        NetManager.AddErrorListener((SToCEventCode)CToSEventCode.Req_GetAchieveAward, _receiveAchieveRewardError);

        NetManager.RemoveSignalRecoverCallback(_requestTasknfoFromServer);
    }

    void _requestTasknfoFromServer()
    {
        Wars_Values.p_data.m_TaskList.Clear();
        _ins.InitAchieveInfoList();
    }

	/// <summary>
	/// 接受成就返回信息
	/// </summary>
	/// <param name="sd">Sd.</param>
	void _receiveAchieveInfoList(SessionData sd)
	{
        SyncAchieveInfoList();
        CheckTasksIsRewarding();
        if (TasksPanel._ins!=null)
        {
            TasksPanel._ins.CheckSpecTaskIsRewarding(AchieveType.Daily);
            TasksPanel._ins.CheckSpecTaskIsRewarding(AchieveType.Permanent);
        }
	}
	/// <summary>
	/// 接受成就返回信息
	/// </summary>
	/// <param name="sd">Sd.</param>
	void _receiveAchieveInfoListError(SessionData sd)
	{
		
	}

	/// <summary>
	/// 请求成就信息
	/// </summary>
	public void RequestAchieveInfoList()
	{
	    try
        {
            object obj = new Req_AchieveList();
            NetManager.Send(obj, CToSEventCode.Req_AchieveList, null);
        }
        catch (Exception ex)
        {
            throw ex;
        }
	}

	/// <summary>
	/// 初始化成就(从配置读取，并与服务器数据相绑定)
	/// </summary>
	public void InitAchieveInfoList()
	{
		if (m_TaskList.Count != 0)
			return;

		Dictionary<int, WarsAchieveCfg> cfgDic = Singleton<CfgMgr>.Instance.GetUniqueDic<WarsAchieveCfg> (CfgType.WarsAchieve);
		foreach (KeyValuePair<int,WarsAchieveCfg> kvp in cfgDic)
		{
			//不显示特定的任务
            if (kvp.Value.CycleFlags != 0 && !ShowTask(kvp.Value.CycleFlags))
            {
                continue;
            }


			Task pAchieve = new Task ();
			pAchieve.Id = kvp.Key;
			pAchieve.Name = kvp.Value.Name;
			pAchieve.Descr = kvp.Value.Descr;
			pAchieve.Detail = kvp.Value.Detail;
			pAchieve.Icon = kvp.Value.Icon;

			pAchieve.EventId = kvp.Value.Event;
			pAchieve.EventNum = kvp.Value.Num;
			pAchieve.EventCurrentNum = 0;

			if (kvp.Value.AchieveType == (int)AchieveType.Permanent)
				pAchieve.AchieveType = AchieveType.Permanent;
			else
				pAchieve.AchieveType = AchieveType.Daily;


			int goldNum,silverNum,medalNum;
			goldNum = silverNum = medalNum = 0;
            List<ItemInfo> tempRewardList = new List<ItemInfo>();
            tempRewardList = ItemInfo.GetPackageItemAndMoneyInfo(kvp.Value.PackageID, out goldNum, out silverNum, out medalNum);
            pAchieve.GoldNum = goldNum;
            pAchieve.SilverNum = silverNum;
            pAchieve.MedalNum = medalNum;


			if (tempRewardList != null) {
				foreach (ItemInfo tempInfo in tempRewardList) {
						Reward pReward = new Reward ();
						pReward.RewardName = tempInfo.ItemName;
						pReward.RewardIcon = tempInfo.IconID;
						pReward.RewardNum = tempInfo.Count;
						pReward.RewardDescr = tempInfo.Description;
						pAchieve.RewardList.Add(pReward);
				}
			}
			pAchieve.AchieveState = AchieveState.NotCompleted;

            pAchieve.PreCondition = kvp.Value.PreCondition;
            pAchieve.Weight = kvp.Value.Weight;

			m_TaskList.Add (pAchieve);
		}

		RequestAchieveInfoList ();
	}

    private bool ShowTask(int cycleFlags)
    {
        double num = TimeSystem.Instance.GetServerTime();
        DateTime date = GamePlayUtility.UnixTimeStampToSpecificDateTime(num);
        System.DayOfWeek week = date.DayOfWeek;

        GamePlayUtility.BitFlagObject bitFlag = new GamePlayUtility.BitFlagObject(cycleFlags);

        bool result = bitFlag.GetBitStatus((int)week);

        return result;
    }

	/// <summary>
	/// 同步成就到当前成就manager
	/// </summary>
	void SyncAchieveInfoList()
	{
		if (m_TaskList.Count == 0)
			return;
		if (Wars_Values.AchieveDic.Count == 0) {
			return;
		}

		for (int i = 0; i < m_TaskList.Count; i++)
		{
			if (Wars_Values.AchieveDic.ContainsKey (m_TaskList [i].Id))
			{
				m_TaskList [i].EventCurrentNum = Wars_Values.AchieveDic [m_TaskList [i].Id].counter;
				m_TaskList [i].EventNum = Wars_Values.AchieveDic [m_TaskList [i].Id].count;

				switch (Wars_Values.AchieveDic [m_TaskList [i].Id].status)
				{
				case (int)AchieveState.NotCompleted:
					m_TaskList [i].AchieveState = AchieveState.NotCompleted;
					break;
				case (int)AchieveState.CompletedAndNoReward:
					m_TaskList[i].AchieveState = AchieveState.CompletedAndNoReward;
					break;
				case (int)AchieveState.CompletedAndNotRewarded:
					m_TaskList[i].AchieveState = AchieveState.CompletedAndNotRewarded;
					break;
				case (int)AchieveState.Rewarded:
					m_TaskList [i].AchieveState = AchieveState.Rewarded;
					break;
				default:
					break;
				}
			}
		}
	}

    public Task GetSpecTask(TaskType curTaskType)
    {
        int taskID = (int)curTaskType;
        Task normalTaskInfo = m_TaskList.Find(t => t.Id == taskID);
        return normalTaskInfo; 
    }

	/// <summary>
	/// 请求成就奖励
	/// </summary>
	/// <param name="taskID">Task I.</param>
	public void RequestAchieveWard(int taskID)
	{
        //最好在请求奖励后锁定屏幕，防止玩家不停点击
        CommonFunc.Instance.ShowSendMsgBox(MessageBoxType.RequestTaskAwardWaiting);
        try
        {
            Req_GetAchieveAward reqInfo = new Req_GetAchieveAward();
            reqInfo.id = taskID;
            NetManager.Send(reqInfo, CToSEventCode.Req_GetAchieveAward, null);
        }
        catch (Exception ex)
        {
            throw ex;
        }
	}
	/// <summary>
	/// 接受成就奖励
	/// </summary>
	/// <param name="sd">Sd.</param>
    void _receiveAchieveWard(SessionData sd)
	{
		Ans_GetAchieveAward data = sd.getData<Ans_GetAchieveAward> ();
		Task t = m_TaskList.Find (x => x.Id == data.id);
		if (t != null)
        {
			t.AchieveState = AchieveState.Rewarded;
		}
        MessageBox.GotoNext(MessageBoxType.RequestTaskAwardWaiting);
    }

	void _receiveAchieveRewardError(SessionData sd)
	{
		
	}

    //返回服务器当前时间到0点的时间缀
    public static double ComputeResetTime()
    {
        double currTime = TimeSystem.Instance.GetServerTime();

        DateTime currdt = GamePlayUtility.UnixTimeStampToSpecificDateTime(currTime);
        int hour = currdt.Hour;
        int minute = currdt.Minute;
        int five = currdt.Second;
        int count = hour * 60 * 60 + minute * 60 + five;
        int nextInt = 24 * 60 * 60;
        int resetTime = nextInt - count;
        double finalTime = currTime + resetTime;

        return finalTime;
    }

    //下面的方法返回成就数据
    public List<Task> GetTaskList()
    {
        return m_TaskList;
    }

    void OnDisable()
    {
        UIManager.ins.SetUIVisible<TasksPanel>("TasksPanel", false);
    }

}
