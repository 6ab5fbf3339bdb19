/*
 * Holds the client's shared game state as plain data classes plus one static store. CombatInfo,
 * SquadInfo, FleetInfo and ShipTest are mutable records. Their Clear methods reset values in place
 * and keep any arrays they already own. Wars_Values keeps one static instance of each record,
 * along with string and material caches. It also lazily builds lookup tables of ship, gun, plane
 * and plane weapon data by loading the objects named in dataPath through ab_handler. Both dataPath
 * and ab_handler must be assigned before any table accessor or loader runs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Describes the battle the player is joining or fighting. One instance lives in
/// Wars_Values.CombatData and is reset through ClearPersonalData.
/// </summary>
public class CombatInfo
{
    public int Room;
    public int Group;
    public int Nation;
    public int Mission;
    public int MissionID;
    public int Match;
    public int BattleSceneID;
    public int Condition;
    public int StartTime;
    public bool IsMulti;
    public int battleID;
    public int battleType;//战斗类型，教程=0，训练=1（舰队战中为一对一训练），联邦战=2，传奇战=3...
    public int teamID;
    public int IsNeedDisploy;
    public int seatID; //玩家战斗位置，专门为舰队战所设计，0为蓝，1为红

    #region 生命周期
    public CombatInfo()
    {
    }

    /// <summary>
    /// Zeroes the numeric fields it lists and sets IsMulti to false. teamID goes to -1 rather than
    /// 0, so a cleared record carries -1 as its team value.
    /// </summary>
    public void Clear()
    {
        Room = 0;
        Group = 0;
        Nation = 0;
        Mission = 0;
        Match = 0;
        Condition = 0;
        StartTime = 0;
        IsMulti = false;
        battleID = 0;
        battleType = 0;
        teamID = -1;
        IsNeedDisploy = 0;
    }
    #endregion
}

/// <summary>
/// Holds player preference flags and sensitivities. It has no Clear method, so ClearPersonalData
/// leaves Wars_Values.ConfigData untouched.
/// </summary>
public class PlayerConfig
{
    public bool NeedTutorial;
    public bool NeedUpgrade;
    public int SteerControl;//0 Steer to center, 1 free control
    public bool IsAutoCenter;
    public bool IsAutoFire;
    public bool NeedShowNews;
    public bool IsReliable;
    public int GunSensitivity;
    public int CamSensitivity;
}

/// <summary>
/// Holds squad state. The per-player arrays are never allocated in this class, so they stay null
/// until something assigns them.
/// </summary>
public class SquadInfo
{
    public int sqNum;
    public string sqName;
    public int sqID;

    public int battleRating;

    public int[] playerShipSQ;
    public string[] playerNameSQ;
    public bool[] playerReady;

    public FleetInfo.FleetMember[] playerFleetReferenceSQ;

    /// <summary>
    /// -1 is the unset position, used both by this initializer and by Clear.
    /// </summary>
    public int playerPos = -1;


    #region 生命周期

    public SquadInfo()
    {
    }

    /// <summary>
    /// Resets the scalars, then wipes each array element in place without reallocating, so array
    /// lengths survive a Clear. Null arrays are skipped. Every element of playerFleetReferenceSQ
    /// must be non-null, because Clear is called on each one.
    /// </summary>
    public void Clear()
    {
        sqNum = 0;
        sqName = string.Empty;
        sqID = 0;

        battleRating = 0;

        playerPos = -1;

        if (playerShipSQ != null)
        {
            for (int i = 0; i < playerShipSQ.Length; i++)
            {
                playerShipSQ[i] = 0;
            }
        }

        if (playerNameSQ != null)
        {
            for (int i = 0; i < playerNameSQ.Length; i++)
            {
                playerNameSQ[i] = string.Empty;
            }
        }

        if (playerReady != null)
        {
            for (int i = 0; i < playerReady.Length; i++)
            {
                playerReady[i] = false;
            }
        }

        if (playerFleetReferenceSQ != null)
        {
            for (int i = 0; i < playerFleetReferenceSQ.Length; i++)
            {
                playerFleetReferenceSQ[i].Clear();
            }
        }
    }
    #endregion
}

/// <summary>
/// Holds fleet attributes, the player's own membership record, the harbour array and a fixed-size
/// member list.
/// </summary>
public class FleetInfo
{
    /// <summary>
    /// One member's record. Because it is a class, arrays of it hold references that stay null
    /// until filled.
    /// </summary>
    public class FleetMember
    {
        public int pID;
        public int pNum;
        public string pName;
        public int pLoginTime;
        public int pRole;//0 member, 1 leader
        public bool online;
        public int pLocation;//0 in fleet, 1 waiting for grouping or battle, 2 in battle, 4 room not full, 5 in different battle
        public int pFromHarbour;
        public int pToHarbour;
        public int pMoveTime;

        /// <summary>
        /// Returns the record to defaults. By the field comments, that means a plain member (pRole
        /// 0) located in the fleet (pLocation 0) and marked offline.
        /// </summary>
        public void Clear()
        {
            pID = 0;
            pNum = 0;
            pName = string.Empty;
            pLoginTime = 0;
            pRole = 0;
            online = false;
            pLocation = 0;
            pFromHarbour = 0;
            pToHarbour = 0;
            pMoveTime = 0;
        }
    }

    public class Harbour
    {
        public int ID;
        public int fleetID;
        public string fleetOccupied;
        public string fleetOccupiedTag;
        public int playerCount;
        public int[] playerList;
        public int situation;//0 idle, 1 challenge start
        public bool startNotified;
        /// <summary>
        /// Zeroes the scalars and the playerList entries in place, keeping the array and its
        /// length. A null playerList is skipped.
        /// </summary>
        public void Clear()
        {
            ID = 0;
            fleetID = 0;
            fleetOccupied = string.Empty;
            fleetOccupiedTag = string.Empty;
            playerCount = 0;
            if (playerList != null)
            {
                for (int i = 0; i < playerList.Length; i++)
                {
                    playerList[i] = 0;
                }
            }
            situation = 0;
            startNotified = false;
        }
    }

    public int fID;
    public int fNumber;
    public string fName;
    public string fTag;
    public int fState;//0 normal, 1 occupied
    public int fCreationDate;
    public int fLevel;
    public int fExp;
    public bool fPublic;

    public bool isFleetBattleTime;

    public bool playerFound;
    public FleetMember player;//0 leader, 1 asst1, 2 asst2, 3 asst3, else commander

    public int moveTimeRequired;

    public Harbour[] harbours;

    public int playerListSortMode;
    public FleetMember[] MemberList;


    #region 生命周期
    /// <summary>
    /// Creates the player record up front so Clear can call player.Clear without a null check.
    /// MemberList gets 200 slots, all null until filled, and harbours is left null.
    /// </summary>
    public FleetInfo()
    {
        fName = string.Empty;
        fTag = string.Empty;
        player = new FleetMember();
        player.pName = string.Empty;
        playerFound = false;
        MemberList = new FleetMember[200];
    }

    /// <summary>
    /// Unlike SquadInfo.Clear, this skips null MemberList slots, so a partly filled list clears
    /// fine. Harbours, when present, must hold no null entries, since each one has Clear called on
    /// it.
    /// </summary>
    public void Clear()
    {
        fID = 0;
        fNumber = 0;
        fName = string.Empty;
        fTag = string.Empty;
        fState = 0;
        fCreationDate = 0;
        fLevel = 0;
        fExp = 0;
        fPublic = false;

        isFleetBattleTime = false;

        playerFound = false;
        player.Clear();

        moveTimeRequired = 0;

        if (harbours != null)
        {
            for (int i = 0; i < harbours.Length; i++)
            {
                harbours[i].Clear();
            }
        }

        playerListSortMode = 0;
        if (MemberList != null)
        {
            for (int i = 0; i < MemberList.Length; i++)
            {
                if (MemberList[i] != null)
                {
                    MemberList[i].Clear();
                }
            }
        }
    }

    #endregion
}

/// <summary>
/// Pairs the ship to test with a submarine flag. It is reset through Wars_Values.TestData by
/// ClearPersonalData.
/// </summary>
public class ShipTest
{
    public int ShipToTest;
    public bool IsTestSub;
    #region 生命周期

    public ShipTest()
    {
    }

    public void Clear()
    {
        ShipToTest = 0;
        IsTestSub = false;
    }
    #endregion
}


/// <summary>
/// Static store shared across the client. Its field initializers run on first use of any member,
/// which is also when tabLayer and BundleLoadPath are computed.
/// </summary>
public static class Wars_Values
{
    public static ZenUserInfo playerSDKInfo = null; //玩家id和会话id，游戏启动时赋值，此前为null
    public static int platform = 1; //平台类型        1:意味着是官方服，2：意味着是渠道服
    public static int version = 0; //游戏版本类型     0：正式客户端 1:测试客户端 2：发布候选客户端,现在已经废弃
    
    public static int gameMode = 0; //游戏模式  0 - 默认模式 1 - 设计师专用模式(给设计师添加提示，帮助他们理解游戏)
    public static int FleetWarsVer = 1;   //是否开放舰队战  0:不开放， 1：开放
    
    /// <summary>
    /// LayerMask.NameToLayer returns -1 when no layer named ShipClick is defined, so tabLayer would
    /// then be -1.
    /// </summary>
    public static int tabLayer = LayerMask.NameToLayer("ShipClick");
    public static float DistanceRate = 50.0f;
    public static Dictionary<int, Material> DefaultCoating = new Dictionary<int, Material>();
    public static Dictionary<int, Material> DefaultCoatingFSC = new Dictionary<int, Material>();
    public static Dictionary<int, Material> DefaultCoatingDetail = new Dictionary<int, Material>();
    /// <summary>
    /// Nested cache: the outer int key selects an inner dictionary of materials, which is keyed by
    /// a second int.
    /// </summary>
    public static Dictionary<int, Dictionary<int, Material>> DefaultGunCoating = new Dictionary<int, Dictionary<int, Material>>();
    public static Dictionary<int, Material> DefaultFlag = new Dictionary<int, Material>();
    public static ShipOperateType defaultShipOperateType = ShipOperateType.Button;

    public static string resourceVer = string.Empty;//version of AssetBundle & Resources folder

    public static BattleMapType currentMapType = BattleMapType.Ship;
    public static bool isInMap = false;

    /// <summary>
    /// Cache filled by CheckDataPathLoaded. It is a separate field from dataPath, which is the one
    /// the table loaders read.
    /// </summary>
    public static Wars_ResourcePath _path;

    static AssetBundleHandler _ab;

    public static Wars_MissionData _md;

    /// <summary>
    /// Asset bundle loader behind every load in this class. If it is unset, those calls throw
    /// NullReferenceException.
    /// </summary>
    public static AssetBundleHandler ab_handler
    {
        get
        {
            return _ab;
        }
        set
        {
            _ab = value;
        }
    }

    /// <summary>
    /// Maps gameMode to a folder-style prefix. Mode 1 gives Expert/ with a trailing slash; 0 and
    /// any other value give an empty string.
    /// </summary>
    public static string GetGameModeString()
    {
        if (gameMode == 0) return string.Empty;
        else if (gameMode == 1) return "Expert/";
        else return string.Empty;
    }


    #region 数据
    public static PlayerData p_data = new PlayerData();

    public static Wars_ResourcePath dataPath;
    public static Wars_MissionData missionData;

    /// <summary>
    /// Single shared instances. ClearPersonalData resets all of them except ConfigData in place
    /// rather than replacing them, so references held by callers stay current.
    /// </summary>
    public static CombatInfo CombatData = new CombatInfo();
    public static PlayerConfig ConfigData = new PlayerConfig();
    public static SquadInfo SquadSata = new SquadInfo();
    public static FleetInfo FleetData = new FleetInfo();
    public static ShipTest TestData = new ShipTest();

    #region Caching String
    //WarsData数据
    public static Dictionary<int, string> stringsDic = new Dictionary<int, string>();
    public static Dictionary<int, string> typesShipNameDic = new Dictionary<int, string>();    // key = shipType, value = shipName
    public static Dictionary<int, string> typesShipPathDic = new Dictionary<int, string>();    // key = shipType, value = shipAssetBundlePath
    public static Dictionary<int, string> typesShipDescDic = new Dictionary<int, string>();
    public static Dictionary<int, string> harbourNameDic = new Dictionary<int, string>();   // key = harbourID, value = harbourName
    public static Dictionary<int, string> npcNameDic = new Dictionary<int, string>();
    public static Dictionary<int, string> shipNameDic = new Dictionary<int, string>();       // 舰长名字
    public static Dictionary<int, string> ClassShipNameDic = new Dictionary<int, string>(); // 船级名字

    public static Dictionary<int, string> ClassShipDescDic = new Dictionary<int, string>();

    public static Dictionary<int, string> ClipNameDic = new Dictionary<int, string>();

    public static Dictionary<int, NorneDor.OfficerDialogCfg> OfficerDialogDic = new Dictionary<int, NorneDor.OfficerDialogCfg>();

    public static Dictionary<string, string> AudioPathDic = new Dictionary<string, string>();
    public static Dictionary<int, MsgClass.AchieveRow> AchieveDic = new Dictionary<int, MsgClass.AchieveRow>();
    #endregion

    /// <summary>
    /// Evaluated once at class initialization. For a persistent data path P, this becomes P/NFL/
    /// with a trailing slash.
    /// </summary>
    public static string BundleLoadPath = Application.persistentDataPath + "/NFL/";
    public static string BundleInfoName = "BuildInfo.txt";
    public static string content = null;
    public static bool isFirsted = true;
    public static bool IsShowAutoAim = false;

    #endregion


    #region 接口
    /// <summary>
    /// Extension method on Transform. A null parent keeps the current parent; otherwise trans is
    /// reparented first. Reparenting keeps the world pose by rewriting local values, so the reset
    /// must come after it to leave the object at the parent's origin with unit scale and no local
    /// rotation.
    /// </summary>
    public static void ResetTransformation(this Transform trans, Transform parent)
    {
        if (parent != null)
        {
            trans.parent = parent;
        }
        trans.localPosition = Vector3.zero;
        trans.localRotation = Quaternion.identity;
        trans.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Loads the DataPath object from the logic bundle once and caches its Wars_ResourcePath in
    /// _path; later calls return the cache. If the load yields null or a non-GameObject, the as
    /// cast gives null and GetComponent throws.
    /// </summary>
    private static Wars_ResourcePath CheckDataPathLoaded()
    {
        if (_path == null)
        {
            _path = (ab_handler.LoadObject(LoadAssetType.logic, "DataPath", false) as GameObject).GetComponent<Wars_ResourcePath>();
        }
        return _path;
    }


    /// <summary>
    /// Ship table indexed by position in dataPath.shipData. It stays null until the first load.
    /// </summary>
    static Wars_ObjectData[] m_TypesShipInfoList = null;
    /// <summary>
    /// Loads the table lazily, then range-checks the index. An out-of-range index logs an error and
    /// returns null. An in-range slot whose asset failed to load logs a message and also returns
    /// null. With 10 ship types, for example, index 10 is rejected and index 3 returns whatever
    /// slot 3 holds.
    /// </summary>
    public static Wars_ObjectData ShipInfo(int shipTypeIndex)
    {
        if (m_TypesShipInfoList == null)
        {
            LoadTypesShipInfos();
        }

        if (shipTypeIndex < 0 || shipTypeIndex >= m_TypesShipInfoList.Length)
        {
            DebugHandler.LogError("Error:shipTypeIndex is not between 0 to " + (m_TypesShipInfoList.Length - 1));
            return null;
        }
        else if (m_TypesShipInfoList[shipTypeIndex] == null)
        {
            DebugHandler.Log("Error:ShipInfoList index=" + shipTypeIndex + " data is null");
        }

        return m_TypesShipInfoList[shipTypeIndex];
    }

    //for shipFormationPanel
    public static int CheckShipInfoLength()
    {
        // The count equals dataPath.shipData.Length, including slots that loaded as null.
        if (m_TypesShipInfoList == null)
        {
            LoadTypesShipInfos();
        }
        return m_TypesShipInfoList.Length;
    }

    /// <summary>
    /// Allocates the table only when it is null. A second call therefore refills the same array,
    /// and a slot whose asset now fails keeps its earlier value.
    /// </summary>
    public static void LoadTypesShipInfos()
    {
        if (m_TypesShipInfoList == null)
        {
            m_TypesShipInfoList = new Wars_ObjectData[dataPath.shipData.Length];
        }
        for (int i = 0; i < dataPath.shipData.Length; i++)
        {
            string shipTypeName = dataPath.shipData[i];
            GameObject tempObj = ab_handler.LoadObject(LoadAssetType.data, shipTypeName, false) as GameObject;
            if (tempObj == null)
            {
                continue;
            }

            Wars_ObjectData shipInfo = tempObj.GetComponent<Wars_ObjectData>();

            // The display name is looked up by the object's own objectNum, not by array index i.
            // typesShipNameDic must be filled before loading for the override to apply.
            if (typesShipNameDic.ContainsKey(shipInfo.objectNum))
            {
                shipInfo.objectName = typesShipNameDic[shipInfo.objectNum];
            }
            m_TypesShipInfoList[i] = shipInfo;
        }

        DebugHandler.Log("LoadTypesShipInfos Over!");
    }

    /// <summary>
    /// Does the same work as LoadTypesShipInfos but yields once per entry, spreading the loads over
    /// frames. The array exists before the first yield, so a ShipInfo call during the run sees a
    /// non-null table and skips the synchronous load. Slots not yet reached return null.
    /// </summary>
    public static IEnumerator LoadTypesShipInfos_Coroutine()
    {
        if (m_TypesShipInfoList == null)
        {
            m_TypesShipInfoList = new Wars_ObjectData[dataPath.shipData.Length];
        }

        for (int i = 0; i < dataPath.shipData.Length; i++)
        {
            string shipTypeName = dataPath.shipData[i];
            GameObject tempObj = ab_handler.LoadObject(LoadAssetType.data, shipTypeName, false) as GameObject;
            if (tempObj != null)
            {
                Wars_ObjectData shipInfo = tempObj.GetComponent<Wars_ObjectData>();
                if (typesShipNameDic.ContainsKey(shipInfo.objectNum))
                {
                    shipInfo.objectName = typesShipNameDic[shipInfo.objectNum];
                }
                m_TypesShipInfoList[i] = shipInfo;
            }
            yield return null;
        }

        DebugHandler.Log("LoadTypesShipInfos Over!");
    }

    /// <summary>
    /// Gun table indexed by position in dataPath.gunData.
    /// </summary>
    static Wars_GlobalGunData[] m_TypesGunInfoList;
    /// <summary>
    /// Uses the same lazy load, range check and null handling as ShipInfo.
    /// </summary>
    public static Wars_GlobalGunData GunInfo(int gunTypeIndex)
    {
        if (m_TypesGunInfoList == null)
        {
            LoadTypesGunInfos();
        }

        if (gunTypeIndex < 0 || gunTypeIndex >= m_TypesGunInfoList.Length)
        {
            DebugHandler.LogError("Error:gunTypeIndex is not between 0 to " + (m_TypesGunInfoList.Length - 1));
            return null;
        }
        else if (m_TypesGunInfoList[gunTypeIndex] == null)
        {
            DebugHandler.Log("Error:GunInfoList index=" + gunTypeIndex + " data is null");
        }

        return m_TypesGunInfoList[gunTypeIndex];
    }
    //For gunChoosePanel
    public static int CheckGunInfoLength()
    {
        if (m_TypesGunInfoList == null)
        {
            LoadTypesGunInfos();
        }
        // The count includes slots left null by blank names or failed loads.
        return m_TypesGunInfoList.Length;
    }
    /// <summary>
    /// Rebuilds the gun table from scratch on every call, replacing any earlier array and its
    /// entries.
    /// </summary>
    public static void LoadTypesGunInfos()
    {
        Dictionary<int, NorneDor.WarsGunNameCfg> gunCfgDic = Singleton<NorneDor.CfgMgr>.Instance.GetUniqueDic<NorneDor.WarsGunNameCfg>(NorneDor.CfgType.WarsGunName);
        {
            m_TypesGunInfoList = new Wars_GlobalGunData[dataPath.gunData.Length];
            for (int i = 0; i < dataPath.gunData.Length; i++)
            {
                // A null or empty asset name skips the slot, leaving it at the array's default
                // null.
                if (dataPath.gunData[i] != null && dataPath.gunData[i] != string.Empty && dataPath.gunData[i] != string.Empty)
                {
                    GameObject tempObj = ab_handler.LoadObject(LoadAssetType.data, dataPath.gunData[i], false) as GameObject;//获得炮数据
                    if (tempObj != null)
                    {
                        Wars_GlobalGunData gunInfo = tempObj.GetComponent<Wars_GlobalGunData>();
                        m_TypesGunInfoList[i] = gunInfo;
                        // Config entries are matched by array index i, so WarsGunName keys must
                        // line up with positions in dataPath.gunData. A missing key gets
                        // placeholder name and description text.
                        if (gunCfgDic.ContainsKey(i))
                        {
                            m_TypesGunInfoList[i].gunName = gunCfgDic[i].Name;
                            m_TypesGunInfoList[i].gunDesc = gunCfgDic[i].Desc;
                        }
                        else
                        {
                            m_TypesGunInfoList[i].gunName = "Loading Gun Name Failed.";
                            m_TypesGunInfoList[i].gunDesc = "Loading Gun Desc Failed.";
                        }
                    }
                    else
                    {
                        m_TypesGunInfoList[i] = null;
                    }
                }
            }
        }

        DebugHandler.Log("LoadTypesGunInfos Over!");
    }

    /// <summary>
    /// Runs the whole load synchronously before its single yield. The table is complete by the
    /// first yield, unlike the per-entry ship coroutine.
    /// </summary>
    public static IEnumerator LoadTypesGunInfos_Coroutine()
    {
        Dictionary<int, NorneDor.WarsGunNameCfg> gunCfgDic = Singleton<NorneDor.CfgMgr>.Instance.GetUniqueDic<NorneDor.WarsGunNameCfg>(NorneDor.CfgType.WarsGunName);
        {
            m_TypesGunInfoList = new Wars_GlobalGunData[dataPath.gunData.Length];
            for (int i = 0; i < dataPath.gunData.Length; i++)
            {
                if (dataPath.gunData[i] != null && dataPath.gunData[i] != string.Empty && dataPath.gunData[i] != string.Empty)
                {
                    GameObject tempObj = ab_handler.LoadObject(LoadAssetType.data, dataPath.gunData[i], false) as GameObject;//获得炮数据
                    if (tempObj != null)
                    {
                        Wars_GlobalGunData gunInfo = tempObj.GetComponent<Wars_GlobalGunData>();
                        m_TypesGunInfoList[i] = gunInfo;
                        if (gunCfgDic.ContainsKey(i))
                        {
                            m_TypesGunInfoList[i].gunName = gunCfgDic[i].Name;
                            m_TypesGunInfoList[i].gunDesc = gunCfgDic[i].Desc;
                        }
                        else
                        {
                            m_TypesGunInfoList[i].gunName = "Loading Gun Name Failed.";
                            m_TypesGunInfoList[i].gunDesc = "Loading Gun Desc Failed.";
                        }
                    }
                    else
                    {
                        m_TypesGunInfoList[i] = null;
                    }
                }
            }
        }

        DebugHandler.Log("LoadTypesGunInfos Over!");
        yield return null;
    }

    /// <summary>
    /// Wraps ab_handler.LoadObject with the third argument fixed to false and returns the raw
    /// object for the caller to cast.
    /// </summary>
    public static object LoadObject(LoadAssetType type, string name)
    {
        return ab_handler.LoadObject(type, name, false);
    }

    /// <summary>
    /// Resets per-player state in place and empties the queued battle results. ConfigData, the
    /// string and material caches and the loaded data tables are left as they are.
    /// </summary>
    public static void ClearPersonalData()
    {
        p_data.Clear();

        CombatData.Clear();
        SquadSata.Clear();
        FleetData.Clear();
        TestData.Clear();

        ReceiveDataHandler.battleResultQueue.Clear();
    }

    #region Plane
    /// <summary>
    /// Plane table indexed by position in dataPath.planeData.
    /// </summary>
    static NFL_PlaneData[] m_TypesPlaneInfoList;
    /// <summary>
    /// Loads the table on first use. An out-of-range ID logs an error and returns null; an empty
    /// slot logs a message and returns null.
    /// </summary>
    public static NFL_PlaneData PlaneInfo(int planeID)
    {
        if (m_TypesPlaneInfoList == null)
        {
            LoadTypesPlaneInfos();
        }

        if (planeID < 0 || planeID >= m_TypesPlaneInfoList.Length)
        {
            DebugHandler.LogError("Error:gunTypeIndex is not between 0 to " + (m_TypesPlaneInfoList.Length - 1));
            return null;
        }
        else if (m_TypesPlaneInfoList[planeID] == null)
        {
            DebugHandler.Log("Error:GunInfoList index=" + planeID + " data is null");
        }

        return m_TypesPlaneInfoList[planeID];
    }

    /// <summary>
    /// Rebuilds the plane table on every call, in the same way as LoadTypesGunInfos.
    /// </summary>
    public static void LoadTypesPlaneInfos()
    {
        Dictionary<int, NorneDor.PlaneNameCfg> planeCfgDic = Singleton<NorneDor.CfgMgr>.Instance.GetUniqueDic<NorneDor.PlaneNameCfg>(NorneDor.CfgType.PlaneName);
        {
            m_TypesPlaneInfoList = new NFL_PlaneData[dataPath.planeData.Length];
            for (int i = 0; i < dataPath.planeData.Length; i++)
            {
                if (dataPath.planeData[i] != null && dataPath.planeData[i] != string.Empty && dataPath.planeData[i] != string.Empty)
                {
                    GameObject tempObj = ab_handler.LoadObject(LoadAssetType.data, dataPath.planeData[i], false) as GameObject;
                    if (tempObj != null)
                    {
                        NFL_PlaneData planeInfo = tempObj.GetComponent<NFL_PlaneData>();
                        m_TypesPlaneInfoList[i] = planeInfo;
                        // Only PlaneName is set, taken from the PlaneName config entry whose key
                        // equals index i. Placeholder text is used when that key is absent.
                        if (planeCfgDic.ContainsKey(i))
                        {
                            m_TypesPlaneInfoList[i].PlaneName = planeCfgDic[i].Name;
                        }
                        else
                        {
                            m_TypesPlaneInfoList[i].PlaneName = "Loading Plane Name Failed.";
                        }
                    }
                    else
                    {
                        m_TypesPlaneInfoList[i] = null;
                    }
                }
            }
        }

        DebugHandler.Log("LoadTypesPlaneInfos Over!");
    }

    /// <summary>
    /// Plane weapon table indexed by position in dataPath.planeWeaponData.
    /// </summary>
    static NFL_PlaneWeapon[] m_TypesPlaneWeaponInfoList;
    /// <summary>
    /// Loads the table on first access, with the same range and null handling as PlaneInfo.
    /// </summary>
    public static NFL_PlaneWeapon PlaneWeaponInfo(int planeWeaponID)
    {
        if (m_TypesPlaneWeaponInfoList == null)
        {
            LoadTypesPlaneWeaponInfos();
        }

        if (planeWeaponID < 0 || planeWeaponID >= m_TypesPlaneWeaponInfoList.Length)
        {
            DebugHandler.LogError("Error:gunTypeIndex is not between 0 to " + (m_TypesPlaneWeaponInfoList.Length - 1));
            return null;
        }
        else if (m_TypesPlaneWeaponInfoList[planeWeaponID] == null)
        {
            DebugHandler.Log("Error:GunInfoList index=" + planeWeaponID + " data is null");
        }

        return m_TypesPlaneWeaponInfoList[planeWeaponID];
    }
    /// <summary>
    /// Rebuilds the plane weapon table on every call, discarding any earlier array.
    /// </summary>
    public static void LoadTypesPlaneWeaponInfos()
    {
        Dictionary<int, NorneDor.PlaneWeaponNameCfg> planeWeaponCfgDic = Singleton<NorneDor.CfgMgr>.Instance.GetUniqueDic<NorneDor.PlaneWeaponNameCfg>(NorneDor.CfgType.PlaneWeaponName);
        {
            m_TypesPlaneWeaponInfoList = new NFL_PlaneWeapon[dataPath.planeWeaponData.Length];
            for (int i = 0; i < dataPath.planeWeaponData.Length; i++)
            {
                if (dataPath.planeWeaponData[i] != null && dataPath.planeWeaponData[i] != string.Empty && dataPath.planeWeaponData[i] != string.Empty)
                {
                    GameObject tempObj = ab_handler.LoadObject(LoadAssetType.data, dataPath.planeWeaponData[i], false) as GameObject;
                    if (tempObj != null)
                    {
                        NFL_PlaneWeapon weaponInfo = tempObj.GetComponent<NFL_PlaneWeapon>();
                        m_TypesPlaneWeaponInfoList[i] = weaponInfo;
                        // PlaneWeaponName comes from the PlaneWeaponName config entry keyed by
                        // index i, or from placeholder text when there is no such entry.
                        if (planeWeaponCfgDic.ContainsKey(i))
                        {
                            m_TypesPlaneWeaponInfoList[i].PlaneWeaponName = planeWeaponCfgDic[i].Name;
                        }
                        else
                        {
                            m_TypesPlaneWeaponInfoList[i].PlaneWeaponName = "Loading PlaneWeapon Name Failed.";
                        }
                    }
                    else
                    {
                        m_TypesPlaneWeaponInfoList[i] = null;
                    }
                }
            }
        }

        DebugHandler.Log("LoadTypesPlaneInfos Over!");
    }
    #endregion

    #endregion
}
