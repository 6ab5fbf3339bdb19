/*
 * Holds one player's client-side state and rebuilds parts of it from what the server sends: money,
 * ships by dock, inventory pages, officers, mail, chat, activities, team and occupation data.
 * Ship, nation and record arrays are created once in the constructor and reset in place by the
 * Clear methods, so other code can keep references to them across logins. The level, validation
 * time and replenishment time setters notify registered callbacks; if no level callback is
 * registered, a pending flag is set instead. Dock selection is saved to PlayerPrefs and can send
 * requests to the server. Two config classes at the end fill price rows from columns of table
 * text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PlayerPrefs = UnityEngine.PlayerPrefs;

/// <summary>
/// Several members read or write Wars_Values.p_data directly rather than this instance, so they act
/// on that shared object whichever PlayerData they are called on.
/// </summary>
public class PlayerData
{
    // public variables
    public const int InventorySlotPerPage = 12;
    /// <summary>
    /// 240 slots is 20 pages of 12. GetEmptySlotByType subtracts owned pages times 12 from this to
    /// give the slots still obtainable.
    /// </summary>
    public const int InventorySlotLimit = 240;
    public const int OfficerSlotLimit = 500;
    public const int MaxOfficerSlotsOnShip = 5;
    public const int MaxMailDisplay = 50;
    /// <summary>
    /// This is the upper bound for p_dockOwned. p_ships also has 100 entries, indexed by dock
    /// number.
    /// </summary>
    public const int DockSlotLimit = 100;
    /// <summary>
    /// Each value is a bit index into TechInfo.Camouflage, read by GetCamouflage, with First as the
    /// least significant bit.
    /// </summary>
    public enum CamouflageSet
    {
        First,      // 縞
        Second,     // 迷彩（暗)
        Third,      // 迷彩（黄)
        Fourth,     // 迷彩（緑)
        Fifth,      // 迷彩（青)
        Sixth,      // 迷彩（濃淡）
        Seventh,    // 迷彩（紺青）
        Eighth,     // 迷彩（赤)
    }

    /// <summary>
    /// State of the ship in one dock. Numeric fields use -1 for not set, and a negative shipClass
    /// marks an empty dock, which SetDockSelected and GetEmptySlotByType test.
    /// </summary>
    [Serializable]
    public class PLAYERSHIP
    {
        public class ARMOR{
	        public int deckArmorF;
	        public int deckArmorM;
	        public int deckArmorR;
	        public int beltArmorF;
	        public int beltArmorM;
	        public int beltArmorR;
        }
        public class GUN{
            public int gunID;
            public int aBullets;
            public int bBullets;
        }
        public int shipClass;
        public string shipName;
        public int level;
        public int repairTime;
        public int mainGuns;
        public int subGuns;
        public int torpGuns;
        public int dcGuns;
        public int displacement;
        public bool ready;
        public bool repair;
        public int repairCounter;
        public int exp;
        public Wars_ObjectData shipInfo;        // store static info in this field
        public int camouflage;
        public int flagID;
        public bool[] hasCamo             = new bool[8];
        public string buildDate;
        public int shipSunk;
        public int beSunked;
        public int win;
        public int loss;
        public int duce;
        public int serviceTime;
        public string lastWinTime;

        public ARMOR armor                = new ARMOR();
        /// <summary>
        /// There are 35 fixed gun slots, each created in the constructor so Clear can write into
        /// them. A gunID of -1 marks an empty slot.
        /// </summary>
        public GUN[] guns                 = new GUN[35];
        /// <summary>
        /// Indexed by seat. The constructor fills it with MaxOfficerSlotsOnShip nulls and Clear
        /// only nulls entries, so the count stays at five and a seat index stays valid.
        /// </summary>
        public List<NorneDor.WarsOfficerInfo> officers = new List<NorneDor.WarsOfficerInfo>();
        public List<NorneDor.WarsOfficerInfo> pilots = new List<NorneDor.WarsOfficerInfo>();
        public Dictionary<int, float> OfficerPropertyDic //Officer效果
            = new Dictionary<int, float>();

        public Dictionary<int, int> planeWeaponsDic = new Dictionary<int, int>();
        public List<MsgClass.PlaneInfo> planeInfoList = new List<MsgClass.PlaneInfo>();

        public PLAYERSHIP()
        {
            for (int i = 0; i < hasCamo.Length; i++)
            {
                hasCamo[i] = false;
            }

            for (int i = 0; i < guns.Length; i++)
            {
                guns[i] = new GUN();
                guns[i].gunID = -1;
            }

            // The Count guard stops this at five nulls even if the loop were reached with entries
            // already present.
            for (int i = 0; i < MaxOfficerSlotsOnShip; i++)
            {
                if (officers.Count < MaxOfficerSlotsOnShip)
                    officers.Add(null);
            }

            // Clear sets the -1 sentinels; the loops above only build the objects that Clear
            // writes into.
            Clear();
        }

        /// <summary>
        /// Returns the dock to empty. Unlike officers, each pilot is cleared and then the list is
        /// emptied, so pilots ends with no entries.
        /// </summary>
        public void Clear()
        {
            shipClass = -1;
            shipName = string.Empty;
            level = -1;
            repairTime = -1;
            mainGuns = -1;
            subGuns = -1;
            torpGuns = -1;
            dcGuns = -1;
            displacement = -1;
            ready = false;
            repair = false;
            repairCounter = -1;
            exp = 0;
            shipInfo = null;
            camouflage = -1;
            flagID = -1;
            for (int i = 0; i < hasCamo.Length; i++)
            {
                hasCamo[i] = false;
            }
            buildDate = string.Empty;
            shipSunk = 0;
            beSunked = 0;
            win = 0;
            loss = 0;
            duce = 0;
            serviceTime = 0;
            lastWinTime = string.Empty;

            armor.deckArmorF = -1;
            armor.deckArmorM = -1;
            armor.deckArmorR = -1;
            armor.beltArmorF = -1;
            armor.beltArmorM = -1;
            armor.beltArmorR = -1;
            for (int i = 0; i < guns.Length; i++)
            {
                guns[i].gunID = -1;
                guns[i].aBullets = -1;
                guns[i].bBullets = -1;
            }
            for (int i = 0; i < officers.Count; i++)
            {
                officers[i] = null;
            }
            for (int i = 0; i < pilots.Count; i++)
            {
                if (pilots[i] != null)
                    pilots[i].Clear();
            }
            pilots.Clear();
            OfficerPropertyDic.Clear();
            planeWeaponsDic.Clear();
            planeInfoList.Clear();
        }
    }

    /// <summary>
    /// The level starts at 1, not 0, both when built and after Clear, and Clear also sets
    /// experience back to 0.
    /// </summary>
    [Serializable]
    public class NATIONDATA
    {
        public int nationREXP;
        public int nationLevel;

        public NATIONDATA()
        {
            nationLevel = 1;
        }

        public void Clear()
        {
            nationLevel = 1;
            nationREXP = 0;
        }
    }

    /// <summary>
    /// serviceTime here is a string, while PLAYERSHIP keeps it as an int.
    /// </summary>
    [Serializable]
    public class ShipRecord
    {
        public string buildDate;
        public int shipSunk;
        public int win;
        public string serviceTime;

        public ShipRecord()
        {
        }

        public void Clear()
        {
            buildDate = string.Empty;

            shipSunk = 0;
            win = 0;
            serviceTime = string.Empty;
        }
    }

    /// <summary>
    /// Camouflage holds one bit per CamouflageSet value. The two NonSerialized fields cache a
    /// BitArray built from the last Camouflage value read and are left out of the serialized form.
    /// </summary>
    [Serializable]
    public class TechInfo
    {
        public int ShipClass;
        public int Exp;
        public int Camouflage;
        public List<int> installPart = new List<int>();
        public List<int> developPart = new List<int>();

        [NonSerialized]
        private BitArray _camouflageBit = new BitArray(new int[] { 0 });
        [NonSerialized]
        private int[] _forCamouflageBit = new int[] { 0 };

        public TechInfo()
        {
        }

        /// <summary>
        /// Rebuilds the BitArray only when Camouflage differs from the cached copy, then reads the
        /// bit at the enum value's index. BitArray built from an int array puts the least
        /// significant bit at index 0: with Camouflage 5 (binary 101), First and Third return true
        /// and Second returns false. Both caches start from 0, which already matches a Camouflage
        /// of 0.
        /// </summary>
        public bool GetCamouflage(CamouflageSet type)
        {
            if (_forCamouflageBit[0] != this.Camouflage)
            {
                _forCamouflageBit[0] = this.Camouflage;
                _camouflageBit = new BitArray(_forCamouflageBit);
            }
            return _camouflageBit.Get((int)type);
        }

        public void Clear()
        {
            ShipClass = 0;
            Exp = 0;
            Camouflage = 0;
            installPart.Clear();
            developPart.Clear();
        }
    }

    /// <summary>
    /// Raised from the ValidateTime setter on every assignment, even when the value does not
    /// change.
    /// </summary>
    public delegate void OnValidateTimeChangeEvent();
    public OnValidateTimeChangeEvent onValidateTimeChangeEvent;

    public delegate void ReplenishmentEndTimeChangeEvent(int endTime);
    public ReplenishmentEndTimeChangeEvent onReplenishmentTimeEvent;

    /// <summary>
    /// Backing fields for the lazily filled SDK properties below; null or empty means not fetched
    /// yet.
    /// </summary>
    private string phoneImei;
    private string m_ApkVersionName;
    private string m_ApkVersionNum;
    private string m_SdkVersion;
    private string m_ChannelName;

    public MsgClass.TeamInfo teamInfo = null;   //队伍信息
    public Dictionary<int, MsgClass.Ans_CPInfoUpdate> lastOccupyPvpInfoDic = new Dictionary<int, MsgClass.Ans_CPInfoUpdate>(); //占领战上一轮信息
    public Dictionary<int, MsgClass.Ans_CPInfoUpdate> occupyPvpInfoDic = new Dictionary<int, MsgClass.Ans_CPInfoUpdate>();  //占领战信息
    public MsgClass.Ans_CPInfoUpdate occupyPvpInfo;
    private int playerReplenishmentEndTime;
    public Dictionary<int, MsgClass.Ans_Replenishment> curReplenishmentInfoDic = new Dictionary<int, MsgClass.Ans_Replenishment>();  //补给


    public int curPointID; //player当前所在点位置
    public int p_goldExp;

    public int id;
    public string playerName;
    public int progress = -1;
    public int serverID = -1;           //角色的服务器ID，同步网络数据时候设置
    public string ServerId = "0";       //服务器ID，用于sdk上报
    public string ServerName = String.Empty;
    public bool isPop = true;
    public bool isGotDataFromServer;
    public bool isGotShipInfoFromServer;
    public bool isGotMailFromServer;
    public bool IsShowingPvpWaitTime;
    public int p_moneyN;
    public int p_moneyG;
    public int p_Medal;
    public int p_fuel;
    public int p_speaker;
    public int p_lastRecoverFuelTime;
    public int p_dockOwned;
    public int p_officerSlotsOwned;
    public int UnreadMailCount;
    public double VipTime;
    public int p_exp;
    
    public Dictionary<int, TechInfo> UnLockTechDic = new Dictionary<int, TechInfo>();
    /// <summary>
    /// The constructor does not allocate this. Clear loops over it, so it must be assigned before
    /// Clear is called.
    /// </summary>
    public bool[] p_unlockedShips;
    /// <summary>
    /// Indexed by dock number. The constructor creates 100 entries, so each dock index from 0 to 99
    /// has an object to read and clear.
    /// </summary>
    public PLAYERSHIP[] p_ships;
    public NATIONDATA[] p_nationData;   // no need to save it, natCountry table will do it for you
    public ShipRecord[] p_shipsRecord;
    public int shipSunk;
    public int beSunked;
    public int win;
    public int loss;
    public int duce;
    public double lastWinTime;
    public int createTime;
    public int timeOffset;

    /// <summary>
    /// Each array is one inventory page of InventorySlotPerPage slots. GetItemByID, GetItemCount
    /// and GetEmptySlotByType walk pages this way.
    /// </summary>
    public List<NorneDor.ItemInfo[]> ItemList = new List<NorneDor.ItemInfo[]>();
    public Dictionary<int, NorneDor.WarsOfficerInfo> OfficerDic = new Dictionary<int, NorneDor.WarsOfficerInfo>();    // to store player's officers item which inside players inventory
    public List<int> CollectionedOfficer = new List<int>();
    public List<int> NewCollectionedOfficer = new List<int>();
    /// <summary>
    /// Source for SetAndSortDisplayMail; the three mail lists below are rebuilt from it.
    /// </summary>
    public Dictionary<int, MsgClass.MailInfo> MailDic = new Dictionary<int, MsgClass.MailInfo>();
    public List<MsgClass.MailInfo> HighPriorityMailList = new List<MsgClass.MailInfo>();
    public List<MsgClass.MailInfo> LowPriorityMailList = new List<MsgClass.MailInfo>();
    public List<MsgClass.MailInfo> ShowMailList = new List<MsgClass.MailInfo>();
    public List<int> CompletedMissionList = new List<int>();
    public Dictionary<int, MsgClass.PlayerDrawInfo> DrawInfoDic = new Dictionary<int, MsgClass.PlayerDrawInfo>();
    public double TaskResetTime;
    public List<Task> m_TaskList = new List<Task>();

    /// <summary>
    /// -1 means no level has been received yet. The p_level setter treats a value above 0 as a
    /// known level when it decides between a level change and a first assignment.
    /// </summary>
    private int _level = -1;        // player level
    public WarsBattleEventPanel.BattleEventStatus EventStatus = WarsBattleEventPanel.BattleEventStatus.None;

    public int playerOldLevel;
    public int playerOldLevel2;
    /// <summary>
    /// p_level sets these when the matching callback was not registered at that moment, recording
    /// that the event happened without a listener. Clear resets them.
    /// </summary>
    public bool NeedChgHandler;
    public bool NeedCheckGuideHandler;
    /// <summary>
    /// Multicast delegates built by the Set and Remove callback methods; Clear drops all
    /// subscribers.
    /// </summary>
    private OnPlayerLevelChgDel _onPlayerLevelChgHandler = null;
    public delegate void OnPlayerLevelChgDel(int level);
    private CheckGuideDel _checkGuideHandler = null;
    public delegate void CheckGuideDel();

    public MsgClass.Ans_Chat world_AnsChatForMenu;
    public MsgClass.Ans_Chat curTargetPlayer_AnsChat;
    public Dictionary<int, List<MsgClass.Ans_Chat>> chatInfoDic = new Dictionary<int, List<MsgClass.Ans_Chat>>();  //chat信息以ID为匹配，存放同一ChatID的Chat
    public bool[] chatChannelStates = new bool[6];
    public List<MsgClass.Ans_Chat> other_AnsChatsForMenu = new List<MsgClass.Ans_Chat>();
    public List<MsgClass.Ans_Chat> ansChatsForBattle = new List<MsgClass.Ans_Chat>();
    public Dictionary<int, List<MsgClass.Ans_Chat>> BattleInfoDic = new Dictionary<int, List<MsgClass.Ans_Chat>>();    //battleChat信息
    public bool isFirst = true;
    public List<MsgClass.Ans_Chat> preTargetPlayer_AnsChats = new List<MsgClass.Ans_Chat>();
    public int AnsChats_Index;
    public List<MsgClass.ProductBuyData> productBuyDataList = new List<MsgClass.ProductBuyData>();
    
    public List<Activity> m_ActivityInfoList = new List<Activity>();
    List<MsgClass.PlayerActInfo> m_PlayerActInfoList = new List<MsgClass.PlayerActInfo>();
    public int curActivityChoiced_ActivityID;
    public string curActivityItemChoiced_RewardID;
    public double ActivityResetTime;
    public bool isFirstLogin = true;
    public int PlayerCumulativeGold;
    public bool isCarder;

    public List<MsgClass.PlayerActInfo> m_SpecPlayerActInfoList = new List<MsgClass.PlayerActInfo>(); //现暂为月签到活动专用
    public int curMonSignActID = -1;            //现暂为月签到活动专用

    public GamePlayUtility.FilterBitFlagInfo ShipBarFInfo = new GamePlayUtility.FilterBitFlagInfo(2);
    public GamePlayUtility.FilterBitFlagInfo OfficerFInfo = new GamePlayUtility.FilterBitFlagInfo(2);
    public GamePlayUtility.FilterBitFlagInfo CollectionFInfo = new GamePlayUtility.FilterBitFlagInfo(2);
    public GamePlayUtility.FilterBitFlagInfo AboardFInfo = new GamePlayUtility.FilterBitFlagInfo(2);

    public GamePlayUtility.BitFlagObject OfficerSInfo = new GamePlayUtility.BitFlagObject();
    public GamePlayUtility.BitFlagObject AboardSInfo = new GamePlayUtility.BitFlagObject();

    int validateTime;
    double chatBanTimeStamp;    //记录玩家被禁言的时间
    public int cmulateDays;

    /// <summary>
    /// -1 means no dock has been chosen yet, and GetDockSelected then tries the copy saved in
    /// PlayerPrefs.
    /// </summary>
    int _dockSelected = -1;

    public Dictionary<int, Dictionary<int, float>> shipsPartPropertyDic = new Dictionary<int, Dictionary<int, float>>();
    

    //consturctor
    public PlayerData()
    {
        p_ships = new PLAYERSHIP[100];
        for (int i = 0; i < p_ships.Length; i++)
        {
            p_ships[i] = new PLAYERSHIP();
        }

        p_nationData = new NATIONDATA[9];
        for (int i = 0; i < p_nationData.Length; i++)
        {
            p_nationData[i] = new NATIONDATA();
        }

        p_shipsRecord = new ShipRecord[100];
        for (int i = 0; i < p_shipsRecord.Length; i++)
        {
            p_shipsRecord[i] = new ShipRecord();
        }

        id = -1;
        playerName = string.Empty;
        progress = -1;
        isGotDataFromServer = false;
        isGotShipInfoFromServer = false;
        isGotMailFromServer = false;
        p_moneyN = 0;
        p_moneyG = 0;
        p_fuel = 0;
        p_speaker = 0;
        p_dockOwned = -1;
        _dockSelected = -1;
        p_exp = 0;
        _level = -1;
        NeedChgHandler = false;
        NeedCheckGuideHandler = false;
        _onPlayerLevelChgHandler = null;
        _checkGuideHandler = null;
        EventStatus = WarsBattleEventPanel.BattleEventStatus.None;
    }
    /// <summary>
    /// Caches the SDK value on first read. If the SDK returns null or empty, the next read asks
    /// again, and setting an empty string also sends the next read back to the SDK.
    /// </summary>
    public string imei
    {
        set
        { phoneImei = value; }
        get
        {
            if (phoneImei == null || phoneImei.Equals(String.Empty))
                phoneImei = SDKHandler.ins.GetImei();
            return phoneImei;
        }
    }
    /// <summary>
    /// Follows the same lazy pattern as imei: the SDK is called on each read until a non-empty
    /// value is cached.
    /// </summary>
    public string apkVersionName
    {
        get
        {
            if (m_ApkVersionName == null || m_ApkVersionName.Equals(String.Empty))
                m_ApkVersionName = SDKHandler.ins.GetApkVersionName();
            return m_ApkVersionName;
        }
        set { m_ApkVersionName = value; }
    }
    public string apkVersionNum
    {
        get
        {
            if (m_ApkVersionNum == null || m_ApkVersionNum.Equals(String.Empty))
                m_ApkVersionNum = SDKHandler.ins.GetApkVersionNum();
            return m_ApkVersionNum;
        }
        set { m_ApkVersionNum = value; }
    }
    public string sdkVersion
    {
        get
        {
            if (m_SdkVersion == null || m_SdkVersion.Equals(String.Empty))
                m_SdkVersion = SDKHandler.ins.GetSdkVersion();
            return m_SdkVersion;
        }
        set { m_SdkVersion = value; }
    }
    public string channelName
    {
        get
        {
            if (m_ChannelName == null || m_ChannelName.Equals(String.Empty))
                m_ChannelName = SDKHandler.ins.GetChannelName();
            return m_ChannelName;
        }
        set { m_ChannelName = value; }
    }
    public int PlayerReplenishmentEndTime
    {
        get
        {
            return playerReplenishmentEndTime;
        }
        // Notifies onReplenishmentTimeEvent on every assignment, including an unchanged value.
        // Clear writes the backing field directly and so does not notify.
        set
        {
            playerReplenishmentEndTime = value;
            if (onReplenishmentTimeEvent != null)
                onReplenishmentTimeEvent(value);
        }
    }
    /// <summary>
    /// Assigning the current value does nothing. With a known level above 0, the change goes to the
    /// level-change callback, or NeedChgHandler is set if none is registered. Otherwise the
    /// guide-check callback runs, or NeedCheckGuideHandler is set. For example -1 to 3 takes the
    /// guide branch, then 3 to 4 takes the level-change branch. Analytics receive the new level in
    /// both cases.
    /// </summary>
    public int p_level
    {
        get { return _level; }
        set
        {
            if (_level != value)
            {
                if (_level > 0)
                {
                    // _level is stored before the callback runs, so a handler that reads p_level
                    // sees the new value.
                    _level = value;
                    //MSG00 这个很关键，特别留意
                    if (_onPlayerLevelChgHandler != null)
                        _onPlayerLevelChgHandler(value);
                    else
                        NeedChgHandler = true;
                }
                else
                {
                    _level = value;
                    if (_checkGuideHandler != null)
                        _checkGuideHandler();
                    else
                        NeedCheckGuideHandler = true;
                }

                GameAnalysticsHandler._ins.SetLevel(_level);
                GameAnalysticsHandler._ins.SetEventLevel(_level);
            }
        }
    }
    /// <summary>
    /// Setting the list asks ServerEventMgr for a refresh only after first login, judged by
    /// Wars_Values.p_data.isFirstLogin rather than this instance's flag.
    /// </summary>
    public List<MsgClass.PlayerActInfo> PlayerActInfoList
    {
        get
        {
            return m_PlayerActInfoList;
        }
        set
        {
            m_PlayerActInfoList = value;
            if (!Wars_Values.p_data.isFirstLogin)
                Singleton<ServerEventMgr>.Instance.FirstUpdatePlayerActInfoList();
        }
    }
    public int ValidateTime
    {
        set 
        { 
            validateTime = value;
            if (onValidateTimeChangeEvent != null)
                onValidateTimeChangeEvent();
        }
        get { return validateTime; }
    }
    public double ChatBanTimeStamp
    {
        set { chatBanTimeStamp = value; }
        get { return chatBanTimeStamp; }
    }
    

    // public method(s)
    public void SetLevelChgCallback(OnPlayerLevelChgDel del)
    {
        _onPlayerLevelChgHandler += del;
    }
    public void RemoveLevelChgCallback(OnPlayerLevelChgDel del)
    {
        _onPlayerLevelChgHandler -= del;
    }
    public void SetCheckGuideCallback(CheckGuideDel del)
    {
        _checkGuideHandler += del;
    }
    public void RemoveCheckGuideCallback(CheckGuideDel del)
    {
        _checkGuideHandler -= del;
    }
    /// <summary>
    /// If nothing is selected, restores the saved dock from PlayerPrefs under the player id
    /// followed by SaveDockSelected (id 42 gives "42SaveDockSelected"). It goes through
    /// SetDockSelected so that method's requests still happen. With no saved key it returns -1.
    /// </summary>
    public int GetDockSelected()
    {
        if (_dockSelected < 0)
        {
            if (PlayerPrefs.HasKey(id + "SaveDockSelected"))
            {
                SetDockSelected(PlayerPrefs.GetInt(id + "SaveDockSelected"));
            }
        }

        return _dockSelected;
    }
    /// <summary>
    /// dockID must be a valid index into p_ships. A ship that is not ready has its details
    /// requested even when it is already selected, because this check comes before the early
    /// return.
    /// </summary>
    public void SetDockSelected(int dockID)
    {
        if (p_ships[dockID].shipClass >= 0 && Wars_Values.p_data.p_ships[dockID].ready == false)
            Singleton<ServerEventMgr>.Instance.RequestShipDetail(dockID);

        if (dockID == _dockSelected)
            return;

        // Only a dock holding a ship is saved and reported to the team. An empty dock is still
        // stored in _dockSelected below but is not saved.
        if (p_ships[dockID].shipClass >= 0)
        {
            PlayerPrefs.SetInt(id + "SaveDockSelected", dockID);
            PlayerPrefs.Save();
            // cs teamInfo, teamBattle info send
            if (Wars_Values.p_data.teamInfo != null && Wars_Values.p_data.teamInfo.members.Count > 1)
            {
                MsgClass.TeamMemberInfo captain = Wars_Values.p_data.teamInfo.members.Find(t => t.memberID == 0);
                if (captain.playerID != Wars_Values.p_data.id)
                {
                    MsgClass.Req_ChangeShip reqChgShip = new MsgClass.Req_ChangeShip();
                    reqChgShip.dockID = dockID;
                    NetManager.Send(reqChgShip, CToSEventCode.REQ_CHG_SHIP, null);
                }
            }
        }


        _dockSelected = dockID;
    }
    /// <summary>
    /// Slot numbers run across pages: slot 25 with 12 slots per page is page 2, index 1. A page
    /// beyond ItemList returns null.
    /// </summary>
    public NorneDor.ItemInfo GetItemByID(int slotID)
    {
        int page = slotID / InventorySlotPerPage;
        int idxInPage = slotID % InventorySlotPerPage;
        if (page < ItemList.Count)
        {
            return ItemList[page][idxInPage];
        }
        return null;
    }
    /// <summary>
    /// Sums Count over every slot of every page whose ItemID matches, so one item split over
    /// several stacks is counted in full.
    /// </summary>
    public int GetItemCount(int itemID)
    {
        int num = 0;
        for (int i = 0; i < ItemList.Count; i++)
        {
            for (int j = 0; j < ItemList[i].Length; j++)
            {
                if (ItemList[i][j].ItemID == itemID)
                {
                    num += ItemList[i][j].Count;
                }
            }
        }
        return num;
    }
    /// <summary>
    /// Compares each entry's ID with officerID, visiting all entries, so the result is how many
    /// held officers share that ID regardless of their dictionary keys.
    /// </summary>
    public int GetOfficerCount(int officerID)
    {//所有特定officerID的 Officer数
        int val = 0;
        foreach (int key in OfficerDic.Keys)
        {
            if (OfficerDic[key].ID == officerID)
                val++;
        }
        return val;
    }
    /// <summary>
    /// Returns a free or obtainable count depending on the type; ITEM also serves as the default.
    /// </summary>
    public int GetEmptySlotByType(NorneDor.GoodsType type)
    {
        int val = 0;
        switch (type)
        {
            case NorneDor.GoodsType.ITEM:
            default:
                // Counts slots on owned pages that have no item or a zero count. Each page is read
                // for InventorySlotPerPage entries.
                for (int i = 0; i < ItemList.Count; i++)
                {
                    for (int j = 0; j < InventorySlotPerPage; j++)
                    {
                        if (ItemList[i][j].ItemID <= 0 || ItemList[i][j].Count <= 0)
                            val++;
                    }
                }
                break;
            case NorneDor.GoodsType.SHIP:
                // Only the first p_dockOwned docks are checked; with the initial value of -1 the
                // loop runs zero times.
                for (int i = 0; i < p_dockOwned; i++)
                {
                    if (p_ships[i].shipClass < 0)
                        val++;
                }
                break;
            case NorneDor.GoodsType.OFFICER:
                val = p_officerSlotsOwned - OfficerDic.Count;
                break;
            case NorneDor.GoodsType.GOODS_SLOT:
                // Remaining inventory that can still be bought: with 5 pages owned, 240 - 60 =
                // 180.
                val = InventorySlotLimit - ItemList.Count * InventorySlotPerPage;
                break;
            case NorneDor.GoodsType.DOCK_SLOT:
                val = DockSlotLimit - p_dockOwned;
                break;
        }
        return val;
    }
    /// <summary>
    /// Rebuilds the display lists from MailDic. Sorting by createTime ascending and then reversing
    /// puts the newest first, and only the first MaxMailDisplay are kept. Mail whose status is not
    /// 2 comes first and status 2 follows, each group staying newest first. With 60 mails, the 10
    /// oldest are dropped before the split.
    /// </summary>
    public void SetAndSortDisplayMail()
    {
        ShowMailList.Clear();
        HighPriorityMailList.Clear();
        LowPriorityMailList.Clear();
        List<MsgClass.MailInfo> allList = new List<MsgClass.MailInfo>(MailDic.Values);
        allList.Sort(delegate(MsgClass.MailInfo x, MsgClass.MailInfo y) { return x.createTime.CompareTo(y.createTime); });
        allList.Reverse();
        for (int i = 0; i < allList.Count; i++)
        {
            if (i < MaxMailDisplay)
            {
                if (allList[i].status != 2)
                    HighPriorityMailList.Add(allList[i]);
                else
                    LowPriorityMailList.Add(allList[i]);
            }
            else
                break;
        }
        ShowMailList.AddRange(HighPriorityMailList);
        ShowMailList.AddRange(LowPriorityMailList);
    }
    /// <summary>
    /// Resets the player for a new session while keeping the preallocated arrays and collection
    /// objects, so references held elsewhere remain the same objects. All level and guide callbacks
    /// are dropped, so listeners must register again.
    /// </summary>
    public void Clear()
    {
        id = -1;
        playerName = string.Empty;
        progress = -1;
        isGotDataFromServer = false;
        isGotShipInfoFromServer = false;
        isGotMailFromServer = false;
        p_moneyN = 0;
        p_moneyG = 0;
        p_fuel = 0;
        p_speaker = 0;
        p_dockOwned = -1;
        _dockSelected = -1;
	    p_officerSlotsOwned	= 0;
        UnreadMailCount = 0;
        VipTime = 0;
        p_exp = 0;
        shipSunk = 0;
        beSunked = 0;
        win = 0;
        loss = 0;
        duce = 0;
        lastWinTime = 0;
        timeOffset = 0;
        _level = -1;
        NeedChgHandler = false;
        NeedCheckGuideHandler = false;
        _onPlayerLevelChgHandler = null;
        _checkGuideHandler = null;
        for (int i = 0; i < p_unlockedShips.Length; i++)
        {
            p_unlockedShips[i] = false;
        }
        for (int i = 0; i < p_ships.Length; i++)
        {
            p_ships[i].Clear();
        }
        for (int i = 0; i < p_nationData.Length; i++)
        {
            p_nationData[i].Clear();
        }
        for (int i = 0; i < p_shipsRecord.Length; i++)
        {
            p_shipsRecord[i].Clear();
        }
        UnLockTechDic.Clear();
        ItemList.Clear();
        OfficerDic.Clear();
        CollectionedOfficer.Clear();
        NewCollectionedOfficer.Clear();
        MailDic.Clear();
        ShowMailList.Clear();
        HighPriorityMailList.Clear();
        LowPriorityMailList.Clear();
        CompletedMissionList.Clear();
        DrawInfoDic.Clear();
        m_TaskList.Clear();
        TaskResetTime = 0;
        // chat info
        chatInfoDic.Clear();
        for (int i = 0; i < chatChannelStates.Length; i++)
            chatChannelStates[i] = false;
        world_AnsChatForMenu = null;
        other_AnsChatsForMenu.Clear();
        ansChatsForBattle.Clear();
        ClearTeamInfo();
        productBuyDataList.Clear();
        isFirst = true;
        curTargetPlayer_AnsChat = null;
        preTargetPlayer_AnsChats.Clear();
        AnsChats_Index = 0;
        m_ActivityInfoList.Clear();
        m_PlayerActInfoList.Clear();
        m_SpecPlayerActInfoList.Clear(); //现暂为月签到活动专用
        curActivityChoiced_ActivityID = 0;
        curActivityItemChoiced_RewardID = null;
        PlayerCumulativeGold = 0;
        isCarder = false;
        validateTime = 0;
        cmulateDays = 0;
        ShipBarFInfo.Clear();
        OfficerFInfo.Clear();
        CollectionFInfo.Clear();
        AboardFInfo.Clear();
        OfficerSInfo.ResetBitStatus();
        AboardSInfo.ResetBitStatus();
        isFirstLogin = true;
        curMonSignActID = -1;//现暂为月签到活动专用
        isPop = true;
        IsShowingPvpWaitTime = false;
	    //初期化推进
	    EventStatus = WarsBattleEventPanel.BattleEventStatus.None;
        // Goes through the property, which has no side effect, unlike the validation and
        // replenishment fields that are written directly.
        ChatBanTimeStamp = 0;
        BattleInfoDic.Clear();
        lastOccupyPvpInfoDic.Clear();
        occupyPvpInfoDic.Clear();
        curReplenishmentInfoDic.Clear();
        playerReplenishmentEndTime = 0;
    }
    /// <summary>
    /// Works on Wars_Values.p_data's team: empties its member list if there is one, then drops the
    /// reference.
    /// </summary>
    private void ClearTeamInfo()
    {
        if (Wars_Values.p_data.teamInfo != null)
        {
            if (Wars_Values.p_data.teamInfo.members != null && Wars_Values.p_data.teamInfo.members.Count > 0)
                Wars_Values.p_data.teamInfo.members.Clear();
            Wars_Values.p_data.teamInfo = null;
        }
    }
}

/// <summary>
/// One config row of ship prices and armor costs, filled by string2Item from the columns of one
/// table line.
/// </summary>
public class ShipCostCfg : NorneDor.BaseCfg
{
    public int UnLockNormal;
    public int UnLockGold;
    public int CostNormal;
    public int Sell;
    public int ArmorCostDeck;
    public int ArmorCostBelt;
    public int ArmorSellDeck;
    public int ArmorSellBelt;
    public ShipCostCfg() : base() { }
    /// <summary>
    /// Reads nine columns in a fixed order with Convert.ToInt32, which throws FormatException on
    /// non-numeric text. A row with too few columns throws IndexOutOfRangeException before the
    /// length check, and a row with more than nine logs the structure error with the path.
    /// </summary>
    public override void string2Item<T>(string path, T item, string[] str)
    {
        if (!(item is ShipCostCfg))
        {
            UnityEngine.Debug.LogError("错误:传的参数类型不是ShipCostCfg");
        }
        ShipCostCfg realItem = item as ShipCostCfg;
        int index = 0;
        realItem.ID = Convert.ToInt32(str[index++]);
        realItem.UnLockNormal = Convert.ToInt32(str[index++]);
        realItem.UnLockGold = Convert.ToInt32(str[index++]);
        realItem.CostNormal = Convert.ToInt32(str[index++]);
        realItem.Sell = Convert.ToInt32(str[index++]);
        realItem.ArmorCostDeck = Convert.ToInt32(str[index++]);
        realItem.ArmorCostBelt = Convert.ToInt32(str[index++]);
        realItem.ArmorSellDeck = Convert.ToInt32(str[index++]);
        realItem.ArmorSellBelt = Convert.ToInt32(str[index++]);
        if (str.Length != index)
        {
            UnityEngine.Debug.LogError(path + "行列结构出错");
        }
    }
}

/// <summary>
/// Gun price row, parsed the same way as ShipCostCfg.
/// </summary>
public class GunCostCfg : NorneDor.BaseCfg
{
    public int GunType;
    public int Cost;
    public int Sell;
    public int CostPerBind;
    public GunCostCfg() : base() { }
    /// <summary>
    /// Expects five columns in the order assigned below. Extra columns log the path error, and
    /// missing ones throw before the check is reached.
    /// </summary>
    public override void string2Item<T>(string path, T item, string[] str)
    {
        if (!(item is GunCostCfg))
        {
            UnityEngine.Debug.LogError("错误:传的参数类型不是GunCostCfg");
        }
        GunCostCfg realItem = item as GunCostCfg;
        int index = 0;
        realItem.ID = Convert.ToInt32(str[index++]);
        realItem.GunType = Convert.ToInt32(str[index++]);
        realItem.Cost = Convert.ToInt32(str[index++]);
        realItem.Sell = Convert.ToInt32(str[index++]);
        realItem.CostPerBind = Convert.ToInt32(str[index++]);
        if (str.Length != index)
        {
            UnityEngine.Debug.LogError(path + "行列结构出错");
        }
    }
}
