/*
 * Reports game events to the TalkingDataGA library, each only when
 * GameSetting.ins.isAllowedAnalytics is true. Start opens a session with AppID and the channel
 * name, binds an account to the device id and sends GameStart. Pausing ends the session, and
 * resuming reopens it only if Start opened one. OnDestroy reports a kill unless QuitGameNormal
 * already ended the session. Each event method looks up an inspector-configured name for an enum
 * value, sends it with an empty parameter dictionary, and falls back to the enum's own name when
 * no entry matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameAnalysticsHandler : MonoBehaviour
{
    /// <summary>
    /// Serialized, so a value set in the inspector replaces this initializer; it is passed to both
    /// OnStart calls.
    /// </summary>
    [SerializeField]
    string AppID = "abc";
    /// <summary>
    /// Assigned by SetAccount and used by SetAccountType.
    /// </summary>
    TDGAAccount account;
    public static GameAnalysticsHandler _ins = null;
    /// <summary>
    /// Becomes true only on Start's analytics path; while it is false, an unpause does not call
    /// OnStart.
    /// </summary>
    private bool m_IsStarted = false;
    /// <summary>
    /// Marks that QuitGameNormal already called OnEnd, so OnDestroy skips OnKill.
    /// </summary>
    private bool m_IsQuitGameNormal = false;
    /// <summary>
    /// Each list maps an enum value to the event name that is sent. Find takes the first match, and
    /// a missing entry falls back to the enum's ToString name.
    /// </summary>
    public List<EventInfo> EventInfoList;
    public List<TutorialInfo> TutorialInfoList;
    public List<NewbieGuideInfo> NewbieGuideInfoList;
    public List<MainUIClickInfo> MainUIClickInfoList;
    public List<GameProgressInfo> GameProgressInfoList;
    public List<BattleModeSelectInfo> BattleModeSelectInfoList;
    public List<OtherInfo> OtherInfoList;

    void Awake()
    {
        // Later instances overwrite _ins; DontDestroyOnLoad keeps this one alive across scene
        // changes.
        _ins = this;
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        if (GameSetting.ins.isAllowedAnalytics == true)
        {
            // Starts the session first; SetAccount then reads the device id from the library, and
            // GameStart is sent inside this session.
            TalkingDataGA.OnStart(AppID, GameSetting.ins.ChannelName);
            TalkingDataGA.SetVerboseLogDisabled();
            SetAccount();
            SetEvent(EventEnum.GameStart);
            // Set only here, so if analytics is disallowed at Start, later resumes never reopen a
            // session.
            m_IsStarted = true;
        }
    }

    void OnApplicationPause(bool isPaused)
    {
        // Unlike most methods here, this one checks that GameSetting.ins is not null before
        // reading the flag.
        if (GameSetting.ins != null && GameSetting.ins.isAllowedAnalytics == true)
        {
            if (isPaused == true)
            {
                // Pausing ends the session; unpausing starts a new one and binds the device
                // account again for it.
                TalkingDataGA.OnEnd();
            }
            else if(m_IsStarted)
            {
                TalkingDataGA.OnStart(AppID, GameSetting.ins.ChannelName);
                SetAccount();
            }   
        }
    }

    public void QuitGameNormal()
    {
        if (GameSetting.ins.isAllowedAnalytics == true)
        {
            // Ends the session and sets the flag, so the later OnDestroy does not also send
            // OnKill.
            TalkingDataGA.OnEnd();
            m_IsQuitGameNormal = true;
        }
    }

    private void OnDestroy()
    {
        // OnKill is sent only when the object is destroyed without QuitGameNormal having run with
        // analytics allowed.
        if (GameSetting.ins != null && GameSetting.ins.isAllowedAnalytics == true && !m_IsQuitGameNormal)
        {
            TalkingDataGA.OnKill();
        }
    }

    public void SetAccount()
    {
        if (GameSetting.ins.isAllowedAnalytics == true)
        {
            // The library's device id serves as the account id.
            string realDeviceId = TalkingDataGA.GetDeviceId();
            account = TDGAAccount.SetAccount(realDeviceId);
        }
    }

    public void SetGameServer(string GameServerName)
    {
    }

    public void SetLevel(int curLevel)
    {
    }

    public void SetAccountName(string accountName)
    {
    }

    public void SetGender(Gender whichGender)
    {
    }

    public void SetAccountType(AccountType type)
    {
        if (GameSetting.ins.isAllowedAnalytics == true)
        {
                        // Applies the type to the account object stored by the most recent
                        // SetAccount.
                        account.SetAccountType(type);
        }
    }

    public void SetAge(int age)
    {
    }

    public void SetEvent(EventEnum itemEnum)
    {
        if (GameSetting.ins.isAllowedAnalytics == true)
        {
            // Event names come from EventInfoList. For example, GameStart with no configured entry
            // is sent as "GameStart". The parameter dictionary is always empty.
            EventInfo eventInfo = EventInfoList.Find(t => t.itemEnum == itemEnum);
            Dictionary<string, object> dicParameter = new Dictionary<string, object>();
            if (eventInfo != null)
            {
                TalkingDataGA.OnEvent(eventInfo.eventName, dicParameter);
            }
            else
            {
                TalkingDataGA.OnEvent(itemEnum.ToString(), dicParameter);
            }
        }

    }

    public void SetTutorialStepFinished(TutorialEnum step)
    {
        if (GameSetting.ins.isAllowedAnalytics == true)
        {
            // Matches on Step; an unmatched step such as SpeedUp is sent under its enum name
            // "SpeedUp".
            TutorialInfo tutorialinfo = TutorialInfoList.Find(t => t.Step == step);
            Dictionary<string, object> dicParameter = new Dictionary<string, object>();
            //步骤完成
            if (tutorialinfo != null)
            {
                TalkingDataGA.OnEvent(tutorialinfo.TutorialName, dicParameter);
            }
            else
            {
                TalkingDataGA.OnEvent(step.ToString(), dicParameter);
            }
        }
    }

    // 提交关卡事件
    public void SetPlayerMissionEnd(NewbieGuideEnum newbieGuideType)
    {
        if (GameSetting.ins.isAllowedAnalytics == true)
        {
            // Sends the configured guide name as the event name, or the enum name when
            // NewbieGuideInfoList has no entry for it.
            NewbieGuideInfo info = NewbieGuideInfoList.Find(t => t.newbieGuide == newbieGuideType);
            Dictionary<string, object> dicParameter = new Dictionary<string, object>();
            if (info != null)
            {
                TalkingDataGA.OnEvent(info.guideName, dicParameter);
            }
            else
            {
                TalkingDataGA.OnEvent(newbieGuideType.ToString(), dicParameter);
            }
        }
    }

    public void SetEventMainUIClick(MainUIClickEnum which)
    {
        if (GameSetting.ins.isAllowedAnalytics == true)
        {
            // Same lookup-then-fallback pattern as SetEvent, keyed on MainUIClickEnum.
            MainUIClickInfo info = MainUIClickInfoList.Find(t => t.smallItemEnum == which);
            Dictionary<string, object> dicParameter = new Dictionary<string, object>();
            if (info != null)
            {
                TalkingDataGA.OnEvent(info.smallItemName, dicParameter);
            }
            else
            {
                TalkingDataGA.OnEvent(which.ToString(), dicParameter);
            }
        }
    }

    public void SetEventGameProgress(GameProgressEnum which)
    {
        if (GameSetting.ins.isAllowedAnalytics == true)
        {
            // Matched by enum value, so the numeric values such as 400 are never sent, only a
            // name.
            GameProgressInfo info = GameProgressInfoList.Find(t => t.smallItemEnum == which);
            Dictionary<string, object> dicParameter = new Dictionary<string, object>();
            if (info != null)
            {
                TalkingDataGA.OnEvent(info.smallItemName, dicParameter);
            }
            else
            {
                TalkingDataGA.OnEvent(which.ToString(), dicParameter);
            }
        }
    }

    public void SetEventBattleModeSelect(BattleModeEnum which)
    {
        if (GameSetting.ins.isAllowedAnalytics == true)
        {
            // An unlisted mode is sent as "Mission" or "PVP".
            BattleModeSelectInfo info = BattleModeSelectInfoList.Find(t => t.smallItemEnum == which);
            Dictionary<string, object> dicParameter = new Dictionary<string, object>();
            if (info != null)
            {
                TalkingDataGA.OnEvent(info.smallItemName, dicParameter);
            }
            else
            {
                TalkingDataGA.OnEvent(which.ToString(), dicParameter);
            }
        }
    }

    public void SetEventOther(OtherEnum which)
    {
        if (GameSetting.ins.isAllowedAnalytics == true)
        {
            // Same pattern again, for OtherEnum entries.
            OtherInfo info = OtherInfoList.Find(t => t.smallItemEnum == which);
            Dictionary<string, object> dicParameter = new Dictionary<string, object>();
            if (info != null)
            {
                TalkingDataGA.OnEvent(info.smallItemName, dicParameter);
            }
            else
            {
                TalkingDataGA.OnEvent(which.ToString(), dicParameter);
            }
        }
    }

    

    public void SetEventLevel(int playerLevel)
    {
        if (GameSetting.ins.isAllowedAnalytics == true)
        {
            Dictionary<string, object> dicParameter = new Dictionary<string, object>();
            // The event name is built from the level, so playerLevel 12 gives "Level12"; no lookup
            // list is used.
            string shipID = "Level" + (playerLevel).ToString();
            TalkingDataGA.OnEvent(shipID, dicParameter);
        }

    }

    /// <summary>
    /// The entry classes are serializable so the inspector can show and edit the lists that hold
    /// them.
    /// </summary>
    [System.Serializable]
    public class EventInfo
    {
        public EventEnum itemEnum;
        public string eventName;
    }

    [System.Serializable]
    public class TutorialInfo
    {
        public TutorialEnum Step;
        public string TutorialName;
    }

    [System.Serializable]
    public class NewbieGuideInfo
    {
        public NewbieGuideEnum newbieGuide;
        public string guideName;
    }

    [System.Serializable]
    public class MainUIClickInfo
    {
        public MainUIClickEnum smallItemEnum;
        public string smallItemName;
    }

    [System.Serializable]
    public class GameProgressInfo
    {
        public GameProgressEnum smallItemEnum;
        public string smallItemName;
    }

    [System.Serializable]
    public class BattleModeSelectInfo
    {
        public BattleModeEnum smallItemEnum;
        public string smallItemName;
    }

    [System.Serializable]
    public class OtherInfo
    {
        public OtherEnum smallItemEnum;
        public string smallItemName;
    }

    public enum BattleModeEnum
    {
        Mission,
        PVP,
    }

    /// <summary>
    /// Members with _Begin/_End suffixes come in pairs; SetEvent sends each member as its own
    /// event.
    /// </summary>
    public enum EventEnum
    {
        GameStart,//游戏开始游戏
        GetVersionInfo_Begin,//获取版本信息
        GetVersionInfo_End,//获取版本信息
        GetNotice_Begin,//获取游戏公告
        GetNotice_End,//获取游戏公告
        BeginCheckBundle,//开请求游戏资源流程
        CheckSBoxBundleRootFolder_Begin,//第一步请求游戏资源流程，找总库的资源列表，用于第二步进行对比
        CheckSBoxBundleRootFolder_End,//检测总库内的文件，生成总文件
        CheckSBoxBuildInfoFile_Begin,//先尝试进行本地判断：比对本地的文件与总文件的差异“BuildInfoSmall”
        CheckSBoxBuildInfoFile_End,//比较版本
        CheckIsCanSkipConnectToCDN_Begin,//进行默认的二次更新判断，若一致，则可跳过CDN。跳转到3.进行下载
        CheckIsCanSkipConnectToCDN_End,//判断是否需要差异化下载，如果不用则直接进行资源释放，然后结果到下一步。不需要的放到第五步上，
        ReadBuildInfos_Begin,//读取信息
        ReadBuildInfos_End,//读取信息
        CompareAndGetNeedLoadBundleInfoList_Begin,//比对并读取需要更新的信息
        CompareAndGetNeedLoadBundleInfoList_End,//比对并读取需要更新的信息
        DealIsGotoDownloadBundles_Begin,//进行资源更新下载
        DealIsGotoDownloadBundles_End,//进行资源更新下载
        LoadImportant_Begin,//生成重要信息
        LoadImportant_A,//重要信息A
        LoadImportant_B,//重要信息B
        LoadImportant_End,//生成重要信息

        EnterStartGamePanel,//登陆前的点击"开始游戏"面板，记录时间用以分析漏斗流失情况
        EnterLoginPanel//跳入登陆界面，记录时间用以分析漏斗流失情况
    };

    public enum TutorialEnum
    {
        None,
        SpeedUp,
        SpeedDown,
        TurnCheck,
        TurnCheck2,
        LookAround,
        LockTarget,
        FireCheck,
        AimerDesc,
        HitCheck2,
        PressTelescope,
        PressAutoAim,
        ChangeBullet,
        HitCheck4,
        ChangeMainGunAndSunGun
    }

    /// <summary>
    /// These values differ from the same-named enum in AnalyticsHandler, and the two are separate
    /// nested types that cannot be used in place of each other.
    /// </summary>
    public enum NewbieGuideEnum
    {
        PVEGuide1 = 3,
        WeaponGuide = 4,
        PVEGuide2 = 5,
        TechTreeUnlock = 6,
        TechTreeBuy = 7,
        PVEGuide3 = 8,
        PVPGuide = 9,
        MissionGuide = 10,
        ArmorGuide = 11,
        PartGuide = 12,
        PartGuide2 = 13,
        TeamGuide = 14
    }

    public enum MainUIClickEnum
    {
        Weapon,
        Armor,
        TechTree,
        Battle,
        ShipPart,
        ShipBag,
        Activity,
        Mail,
        Task,
        Team,
        Store,
        Setting,
        PlayerInfo,
        Chat,
        coating,
        BattleEvent
    }

    public enum GameProgressEnum
    {
        /// <summary>
        /// Values step by 100 from 400 to 1200, but SetEventGameProgress sends only names.
        /// </summary>
        NFLRegAccountSuccess = 400, // 恢复玩家账户：调用恢复玩家账号接口成功
        NFLLoginWebServer = 500, // 恢复玩家账户：调用登录web服务器接口成功
        NFLLoginGameServer = 600, // 恢复玩家账户：调用登录服务器接口
        NewPlayerEnterTutorial = 700, // 新手开始教程关卡：点击教程开始
        NewPlayerSkipTutorial = 800,      // 新手结束教程关卡：点击跳过按钮
        NewPlayerFinishTutorial = 900,    // 新手结束教程关卡：正常结束
        GotoMenuScene = 1000,             // 跳转到menu场景：包括前期的静态检查(预备下载材料验证，网络是否正常等等)、资源下载、资源释放，连接服务器，跳转到menu场景；
        CreateName = 1100,                // 创建角色名字
        SelectNation = 1200,              // 选择阵营
    }

    public enum OtherEnum
    {
        SaveNFLDataException, //账户恢复存档失败：本地恢复失败后，调用c++接口发送到数据库成功下一次上线会尝试从数据库恢复数据
    }
}
