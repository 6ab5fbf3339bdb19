/*
 * Drives a naval battle scene. On its first Update it loads battle rules and builds the sea, fog,
 * skybox and foam render target from the mission or multiplayer configuration. It then registers
 * its network listeners and tells the server it is ready. Each per-seat battle info answer creates
 * or refreshes a ship in playerObj, keyed by seat ID, and adds armor, gun sets, position, weight,
 * AI and team membership in that order; the fire, hit, wreck, respawn, debuff, HP, collision and
 * aircraft handlers all look ships up in that table. Every frame Update drains pending armor and
 * position buffers, sends changed movement of locally owned ships and squads at most once per 0.2
 * seconds, and twice a second checks contended capture and supply points, while OnDestroy removes
 * the listeners and alarm clocks and frees the foam texture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using RequestCode = PhotonService.ClientEventCode;

public class Wars_SceneManage : NFLSceneManager
{
    /// <summary>
    /// Static handle set in Awake and cleared in OnDestroy; the static ShipCollisionDetected
    /// returns at once while it is null, so collisions reported without a live scene instance are
    /// dropped.
    /// </summary>
    public static Wars_SceneManage _ins = null;
    /// <summary>
    /// Raised by GetGunSetIDs right after it saves the ammo set of the first main or first
    /// secondary gun set to PlayerPrefs; it may be null, in which case raising it is skipped.
    /// </summary>
    public ChangeGunBulletTypeEvent changeGunBulletTypeEvent;
    /// <summary>
    /// Every ship and capture-point object received for this battle. _receivePlayerBattleInfo
    /// removes the first earlier entry with the same playerID before appending, and the
    /// capture-point checks walk it to find ships owned by the local player.
    /// </summary>
    public List<Wars_ShipLocalValue> m_AllShipsList = new List<Wars_ShipLocalValue>();
    //所有飞机中队队列
    public List<NFL_PlaneSquad> AllPlaneSquadList = new List<NFL_PlaneSquad>();
    public Dictionary<int, Wars_ShipLocalValue> ShoreGunPointDic = new Dictionary<int, Wars_ShipLocalValue>();

    public GameObject m_OccupyPointObj;

    /// <summary>
    /// Message identifiers handed to KillMessage and KillOfficerMessage when a wreck, a confirmed
    /// hit or an officer death is announced.
    /// </summary>
    public const int KillEnemyMsg = 2161;
    public const int BeKilledMsg = 2162;
    public const int HitMsg = 2163;
    public const int KillOfficerMsg = 2267;
    /// <summary>
    /// Main lookup table from seat ID to ship, created in InitData and filled in
    /// _receivePlayerBattleInfo. Most handlers check ContainsKey first, but _receiveConfirmHit,
    /// _receiveWreck, _DoShipSunk and _receiveOfficerDeathInfo index it directly and so expect
    /// their seats to be present.
    /// </summary>
    public Dictionary<int, Wars_ShipLocalValue> playerObj;
    /// <summary>
    /// Allocated in InitData with one slot per entry of the matching Wars_ResourcePath array
    /// (gunData, bulletData, sprayData, hitMetalData, hitGroundData).
    /// </summary>
    public Wars_GlobalGunData[] gunData;
    public Wars_BulletData[] bulletData;
    public Wars_HitParticles[] bulletSpray;
    public Wars_HitParticles[] bulletMetals;
    public Wars_HitParticles[] bulletGround;
    public List<string> loadedResource;
    public List<Material> matUse;
    public List<int> toObjNum;
    /// <summary>
    /// ReceivedGunData reads this list: an index counts as received only when it lies inside the
    /// list and its entry is not -1.
    /// </summary>
    public List<int> toGunNum;
    public List<int> toBullet;

    /// <summary>
    /// Fade duration in seconds passed to UITween when the local player's ship takes a confirmed
    /// hit and FlashRedUI is shown.
    /// </summary>
    public float FlashRedTime = 1f;
    public GameObject FlashRedUI;
    public float WaterDropTime = 2f;
    public GameObject WaterDropUI;
    /// <summary>
    /// Update drains armBuffer and shipBuffer one entry per frame, using armBufferCount and
    /// shipBufferCount as round-robin cursors; an entry whose seat is not yet in playerObj stays in
    /// its list and is retried on a later pass.
    /// </summary>
    public List<ArmorBuffer> armBuffer;
    public List<GunsBuffer> gunBuffer;
    public List<ShipBuffer> shipBuffer;
    public List<BattleStatus> shipStatus;
    /// <summary>
    /// Reused scratch object; _receiveOnShipCollided stores the newest HP of a collided ship in it.
    /// </summary>
    BattleStatus _tmpBattleStatus = new BattleStatus();  //接收玩家状态时使用的指针
    private int gunBufferCount;
    private int armBufferCount;
    private int shipBufferCount;
    private int shiStatusCount;
    /// <summary>
    /// Both copied from Wars_Values in InitData; while missionData is still null SynWithServer
    /// returns at once, so nothing is sent before initialisation.
    /// </summary>
    private Wars_ResourcePath path;
    private Wars_MissionData missionData;
    public Material sprayColor;
    public float speed = 0.8f;
    public float waveScaleX = 30f;
    public float waveScaleZ = 50f;
    public float waveAmplitude = 0.75f;
    /// <summary>
    /// Ship lists per side. CalculateDisplacement puts playerTeam 0 into teamA and every other team
    /// into teamB, and AI objects receive the opposite list as their enemies. InitData replaces
    /// them with empty lists only for mission battles.
    /// </summary>
    public List<Wars_ShipLocalValue> teamA;
    public List<Wars_ShipLocalValue> teamB;
    /// <summary>
    /// Template explosion that InitData puts first in meParts; _DoShipSunk reuses any pooled copy
    /// that is not playing and instantiates a new copy of this template only when every pooled one
    /// is busy.
    /// </summary>
    public ParticleSystem magazineExplosion;
    public ParticleSystem smoke;
    public List<ParticleSystem> meParts;
    private Transform sea;
    public Renderer seaRenderer;
    /// <summary>
    /// Loaded effect assets keyed by file name, filled by LoadEffectResource and cleared in
    /// OnDestroy.
    /// </summary>
    Dictionary<string, object> EffectCache = new Dictionary<string, object>();
    private Thread warsThread;
    /// <summary>
    /// GivePlayerStatus sets timeCounter and raises sent; Update then counts timeCounter down by
    /// frame time, clamps it at 0 and lowers sent once it reaches 0.
    /// </summary>
    private float timeCounter;
    private bool sent;
    public string curMapName = string.Empty;
    /// <summary>
    /// Set in InitData from the HitPointAssist PlayerPrefs key, where 1 means on; when true,
    /// ThreadUpdate also calls LandPoint for guns on the local player's ship.
    /// </summary>
    private bool useLp;
    /// <summary>
    /// Locally owned ships whose position and control values SynWithServer compares against their
    /// last sent copies, sending only when something differs.
    /// </summary>
    public List<Wars_ShipLocalValue> syncShips;
    public List<NFL_PlaneSquad> syncPlanes;
    /// <summary>
    /// Seconds since the last sync pass; SynWithServer sends nothing until it reaches 0.2.
    /// </summary>
    private float syncTimer;
    public GUIText tester;
    public GUIText accountText;
    /// <summary>
    /// Once-per-second counters: fps holds the Update frames counted in the last second and
    /// fpsThread the ThreadUpdate calls made in the same window.
    /// </summary>
    float fpsTimer;
    int fps, frame;
    int fpsThread, frameThread;

    public float waveHeight;
    /// <summary>
    /// Copied from missionData.RandomTable in InitData.
    /// </summary>
    private float[] _randomTable;
    public Camera foamCam;
    /// <summary>
    /// 512x512 ARGB32 render target created in SetStageCondition for the foam camera; it is
    /// destroyed in OnDestroy or when SetStageCondition runs again.
    /// </summary>
    public RenderTexture m_foamMap;
    /// <summary>
    /// Two transforms that _receivePlayerBattleInfo attaches to the local player's ship at offsets
    /// near the bow.
    /// </summary>
    public Transform[] TestWave;
    /// <summary>
    /// Decides whether owned ships are added to syncShips and whether collision requests leave out
    /// speeds; SynWithServer sets it to true on each call once missionData exists.
    /// </summary>
    public bool _needSync;
    /// <summary>
    /// Battle-area edges computed in InitData as Origin plus or minus half the BattleArea extent;
    /// e.g. Origin.z 100 and BattleArea.z 400 give Border1 at z -100 and Border2 at z 300.
    /// </summary>
    public Vector3 Border1_Pos;
    public Vector3 Border2_Pos;
    public Vector3 Border3_Pos;
    public Vector3 Border4_Pos;
    /// <summary>
    /// BattleArea.x scaled by 1.109 in InitData, e.g. a width of 1000 gives 1109.
    /// </summary>
    public float MapCameraMaxDis;
    public bool isHaveScoreCon;
    public Vector3 CaptureDisplay_Pos;
    /// <summary>
    /// False until the first Update has run InitData, so initialisation happens once and only after
    /// Awake.
    /// </summary>
    private bool m_IsInitData;
    /// <summary>
    /// Time of the last capture-point check; Update repeats the check when more than
    /// checkOccupyPerTime (0.5 s) has passed.
    /// </summary>
    private float lastCheckTime;
    private float m_CurOccupyTime;
    /// <summary>
    /// Built by InitAllCapturePointsData: every configured point goes into capturePointInfoList,
    /// and contended ones also into contentedPointInfoList, which shares the same objects and is
    /// the only list Update checks.
    /// </summary>
    public List<WarsCapturePointInfo> capturePointInfoList = new List<WarsCapturePointInfo>();
    public List<WarsCapturePointInfo> contentedPointInfoList = new List<WarsCapturePointInfo>();
    public int DaBenYinShipClass = 1003;
    public int AnPaoShipClass = 1004;
    /// <summary>
    /// When true, ships send a supply request only while JudgeShipEnterReplement finds them missing
    /// from the point's hold list; when false, every qualifying ship inside the radius sends one on
    /// each check.
    /// </summary>
    public bool isSuccess = true;
    /// <summary>
    /// Alarm clock IDs from TimeSystem, where -1 means none is registered; _clockID2 holds the
    /// music alarm set by InitBgMusic.
    /// </summary>
    private int _clockID = -1;
    private int _clockID2 = -1;
    /// <summary>
    /// Gun numbers of the local player's main and secondary gun sets, rebuilt by GetGunSetIDs and
    /// split by ammo type in RequestBattleDeploy.
    /// </summary>
    public List<int> mainGunSetIDs = new List<int>();
    public List<int> secGunSetIDs = new List<int>();
    private float checkOccupyPerTime = 0.5f;
    private float MOccupyPerTime = 0.5f;
    private bool isFirst = true;
    /// <summary>
    /// Last server time a collision was reported per seat pair, keyed "lower-higher" seat ID so
    /// both orders of the same pair share one entry.
    /// </summary>
    private Dictionary<string, double> ShipCollisionTime = new Dictionary<string, double>();


    /// <summary>
    /// Per-gun-set data holder; the constructor's pn argument is stored as viewID.
    /// </summary>
    [Serializable]
    public class GunsBuffer
    {
        public int gun;
        public int sets;
        public int viewID;
        public int typeA;
        public int typeB;
        public int bulletA;
        public int bulletB;

        public GunsBuffer(int gun, int sets, int pn, int typeA, int bulletA, int typeB, int bulletB)
        {
            this.gun = gun;
            this.sets = sets;
            viewID = pn;
            this.typeA = typeA;
            this.bulletA = bulletA;
            this.typeB = typeB;
            this.bulletB = bulletB;
        }
    }

    /// <summary>
    /// Three deck and three belt armor values for one seat; AssignArmorToShip copies them into the
    /// ship's working armor arrays and their tem copies.
    /// </summary>
    [Serializable]
    public class ArmorBuffer
    {
        public int viewID;
        public int deckF;
        public int deckM;
        public int deckR;
        public int beltF;
        public int beltM;
        public int beltR;

        public ArmorBuffer(int pn, int df, int dm, int dr, int bf, int bm, int br)
        {
            viewID = pn;
            deckF = df;
            deckM = dm;
            deckR = dr;
            beltF = bf;
            beltM = bm;
            beltR = br;
        }
    }

    /// <summary>
    /// Name, squad, level, position and yaw for one seat; AssignDataToShip applies them when the
    /// seat exists.
    /// </summary>
    [Serializable]
    public class ShipBuffer
    {
        public int viewID;
        public string shipName;
        public string squad;
        public int level;
        public Vector3 pos;
        public float rot;

        public ShipBuffer(int pn, string name, string sq, int level, Vector3 df, float dm)
        {
            viewID = pn;
            shipName = name;
            squad = sq;
            this.level = level;
            pos = df;
            rot = dm;
        }
    }

    /// <summary>
    /// Health snapshot of a ship: three deck values, three left-belt and three right-belt values,
    /// and total hp. ApplyStatusToShip uses p and s as playerObj keys.
    /// </summary>
    [Serializable]
    public class BattleStatus
    {
        public float deckf;
        public float deckm;
        public float deckr;
        public float blf;
        public float blm;
        public float blr;
        public float brf;
        public float brm;
        public float brr;
        public int hp;
        public int s;
        public int p;

        public BattleStatus()
        {
        }

        public BattleStatus(int deckf, int deckm, int deckr, int blf, int blm, int blr, int brf, int brm, int brr, int hp,
                            int s, int p)
        {
            this.deckf = deckf;
            this.deckm = deckm;
            this.deckr = deckr;
            this.blf = blf;
            this.blm = blm;
            this.blr = blr;
            this.brf = brf;
            this.brm = brm;
            this.brr = brr;
            this.hp = hp;
            this.s = s;
            this.p = p;
        }
    }

    public delegate void ChangeGunBulletTypeEvent();

    /// <summary>
    /// 获取所有船队列表
    /// </summary>
    /// <returns></returns>
    public List<Wars_ShipLocalValue> GetAllShipsList()
    {
        // Builds a fresh list on each call holding only entries whose isPoint is false, so callers
        // can change it without touching m_AllShipsList; with no ships it returns an empty list.
        List<Wars_ShipLocalValue> building_List = new List<Wars_ShipLocalValue>();
        for (int idx = 0; idx < m_AllShipsList.Count; idx++)
        {
            if (m_AllShipsList[idx].isPoint == false)
            {
                building_List.Add(m_AllShipsList[idx]);
            }
        }
        return building_List;
    }

    /// <summary>
    /// Rebuilds mainGunSetIDs and secGunSetIDs for one ship from its mounted gun sets whose gunType
    /// is 0, splitting them by shipData.gunSets[i].mainGun. Only the first set of each group saves
    /// its UsingAmmoSet to PlayerPrefs and raises the event, so the event fires at most twice; e.g.
    /// sets 0 and 1 main and set 2 secondary give main [num0, num1] and secondary [num2], with
    /// prefs taken from sets 0 and 2.
    /// </summary>
    private void GetGunSetIDs(Wars_ShipLocalValue player)
    {
        mainGunSetIDs.Clear();
        secGunSetIDs.Clear();

        bool isMainBullet = true;
        bool isSecBullet = true;

        // gunMounted and shipData.gunSets are read with the same index, so they need matching
        // lengths.
        for (int setIndex = 0; setIndex < player.gunMounted.Length; setIndex++)
        {
            if (player.gunMounted[setIndex] != null && player.gunMounted[setIndex].gunData.gunType == 0)
            {
                Wars_NavalGun gunSet = player.gunMounted[setIndex].GetComponent<Wars_NavalGun>();
                if (player.shipData.gunSets[setIndex].mainGun)
                {
                    mainGunSetIDs.Add(gunSet.gunNum);
                    if (isMainBullet)
                    {
                        isMainBullet = false;
                        PlayerPrefs.SetInt("NFLMainGunType", gunSet.gunL.UsingAmmoSet);
                        PlayerPrefs.Save();

                        if (changeGunBulletTypeEvent != null)
                        {
                            changeGunBulletTypeEvent();
                        }
                    }
                }
                else
                {
                    secGunSetIDs.Add(gunSet.gunNum);
                    if (isSecBullet)
                    {
                        isSecBullet = false;
                        PlayerPrefs.SetInt("NFLSecGunType", gunSet.gunL.UsingAmmoSet);
                        PlayerPrefs.Save();

                        if (changeGunBulletTypeEvent != null)
                        {
                            changeGunBulletTypeEvent();
                        }
                    }
                }
            }
        }
    }

    public void RequestChangeGunType(List<int> gunSetIDs, int bulletType)
    {
        // Sends the chosen ammo set for the listed gun sets under the player's seat; the catch
        // only rethrows, so any failure reaches the caller.
        try
        {
            MsgClass.Req_ChangeAmmoSet req_data = new MsgClass.Req_ChangeAmmoSet();
            req_data.seatID = player.seatID;
            req_data.ammoSetUsing = bulletType;

            for (int i = 0; i < gunSetIDs.Count; i++)
            {
                req_data.gunSetID.Add(gunSetIDs[i]);
            }

            NetManager.Send(req_data, (int)(CToSEventCode.ChangeGunBulletType));
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    void Awake()
    {
        _ins = this;
        base.Awake();
    }
    /// <summary>
    /// Called once from the first Update. Listeners are added before _requestBattleReady is sent so
    /// replies to it find their handlers, and the ready request is also registered as the
    /// signal-recovery callback so it goes out again after a recovered connection.
    /// </summary>
    void InitData()
    {
        AddNetworkEvent();

        Wars_Values.currentMapType = BattleMapType.Ship;
        Wars_Values.isInMap = false;
        matUse = new List<Material>(0);
        loadedResource = new List<string>(0);
        playerObj = new Dictionary<int, Wars_ShipLocalValue>();
        gunBuffer = new List<GunsBuffer>(0);
        shipStatus = new List<BattleStatus>(0);
        toObjNum = new List<int>(0);
        armBuffer = new List<ArmorBuffer>(0);
        // Any value other than 1, including a missing key, for which GetInt returns 0, leaves the
        // hit point assist off.
        if (PlayerPrefs.GetInt("HitPointAssist") == 1)
        {
            useLp = true;
        }
        else
        {
            useLp = false;
        }
        path = Wars_Values.dataPath;
        missionData = Wars_Values.missionData;
        _randomTable = missionData.RandomTable;
        gunData = new Wars_GlobalGunData[path.gunData.Length];
        bulletData = new Wars_BulletData[path.bulletData.Length];
        bulletSpray = new Wars_HitParticles[path.sprayData.Length];
        bulletMetals = new Wars_HitParticles[path.hitMetalData.Length];
        bulletGround = new Wars_HitParticles[path.hitGroundData.Length];

        // The CtrlUI panel is looked up by name and shown if present.
        if (UIManager.ins.GetCompByName<WeaponControl>("CtrlUI") != null)
        {
            UIManager.ins.GetCompByName<WeaponControl>("CtrlUI").gameObject.SetActive(true);
        }
        LoadBattleSettings();

        // 遭遇战 和 镜框模式
        if (Wars_Values.CombatData.battleType != (int)Constant.BattleType.MISSION)
        {
            // Non-mission battles take borders, camera distance and map from the WarsMultiPvp
            // entry for BattleSceneID; the mission branch below does the same with the WarsMission
            // entry for MissionID.
            NorneDor.WarsMultiPvpCfg multiPvpCfg = NorneDor.CfgMgr.Instance.GetFromUniqueDic<NorneDor.WarsMultiPvpCfg>(NorneDor.CfgType.WarsMultiPvp, Wars_Values.CombatData.BattleSceneID);
            Border1_Pos = new Vector3(0, 0, multiPvpCfg.Origin.z - multiPvpCfg.BattleArea.z / 2);
            Border2_Pos = new Vector3(0, 0, multiPvpCfg.Origin.z + multiPvpCfg.BattleArea.z / 2);
            Border3_Pos = new Vector3(multiPvpCfg.Origin.x + multiPvpCfg.BattleArea.x / 2, 0, 0);
            Border4_Pos = new Vector3(multiPvpCfg.Origin.x - multiPvpCfg.BattleArea.x / 2, 0, 0);
            MapCameraMaxDis = multiPvpCfg.BattleArea.x * 1.109f;
            SetStageCondition(Wars_Values.CombatData.Condition, multiPvpCfg.BattleMapUse);
        }

        // PVE 关卡模式
        else if (Wars_Values.CombatData.battleType == (int)Constant.BattleType.MISSION)
        {
            // The team lists are replaced with empty lists only in mission battles.
            teamA = new List<Wars_ShipLocalValue>(0);
            teamB = new List<Wars_ShipLocalValue>(0);
            NorneDor.WarsMissionCfg missionCfg = NorneDor.CfgMgr.Instance.GetFromUniqueDic<NorneDor.WarsMissionCfg>(NorneDor.CfgType.WarsMission, Wars_Values.CombatData.MissionID);
            Border1_Pos = new Vector3(0, 0, missionCfg.Origin.z - missionCfg.BattleArea.z / 2);
            Border2_Pos = new Vector3(0, 0, missionCfg.Origin.z + missionCfg.BattleArea.z / 2);
            Border3_Pos = new Vector3(missionCfg.Origin.x + missionCfg.BattleArea.x / 2, 0, 0);
            Border4_Pos = new Vector3(missionCfg.Origin.x - missionCfg.BattleArea.x / 2, 0, 0);
            MapCameraMaxDis = missionCfg.BattleArea.x * 1.109f;
            SetStageCondition(Wars_Values.CombatData.Condition, missionCfg.BattleMapUse);
        }
        // The magazine explosion template becomes the first pooled particle that _DoShipSunk can
        // reuse.
        meParts = new List<ParticleSystem>(0);
        meParts.Add(magazineExplosion);
        // The ready request is sent now and again by NetManager whenever a lost signal recovers;
        // OnDestroy removes that callback.
        _requestBattleReady();
        // 强制要求接收回应信号-1 复原接收回应信号
        NetManager.AddSignalRecoverCallback(new NetManager.OnSignalRecoverDel(_requestBattleReady));
        // Bullet objects are preloaded once the stage exists.
        SourceManager2.ins.PreReload3DBulletSourceObjs();
    }

    /// <summary>
    /// Picks the WarsBattle config whose BattleType equals the current battle type; the loop does
    /// not stop at a match, so with several matches the last key enumerated wins. With no match it
    /// returns and leaves every setting as it was.
    /// </summary>
    private void LoadBattleSettings()
    {
        Dictionary<int, NorneDor.WarsBattleCfg> allCfg = NorneDor.CfgMgr.Instance.GetUniqueDic<NorneDor.WarsBattleCfg>(NorneDor.CfgType.WarsBattle);
        List<int> keyList = new List<int>(allCfg.Keys);
        NorneDor.WarsBattleCfg curCfg = null;
        for (int i = 0; i < keyList.Count; i++)
        {
            if (allCfg[keyList[i]].BattleType == Wars_Values.CombatData.battleType)
            {
                curCfg = allCfg[keyList[i]];
            }
        }
        keyList.Clear();
        if (curCfg == null)
        {
            return;
        }
        // These targets are static fields of other classes, so the values stay in force until
        // something sets them again, also after this scene ends.
        Wars_Values.DistanceRate = curCfg.DisRate;
        TargetingSystem.USE_PREAIM = curCfg.UsePreAim;
        Wars_ShipManager.NOT_SLOW_DOWN_AT_LOW_HP = curCfg.NotSlowDown;
        TargetingSystem.FULL_SIGHT = curCfg.FullSight;
        TargetMarker.DISPLAY_HP_BAR = curCfg.DisplayHP;
        TargetingSystem.SelfLock = curCfg.SelfLock;
        Wars_ShipLocalValue.WEAPON_RELOAD_RATE = curCfg.WeaponReloadRate;
        // True only when the reload rate is below -0.001; e.g. -0.5 turns it on, while 0 or a tiny
        // negative value such as -0.0005 leaves it off.
        Wars_ShipLocalValue.BUFF_SHIP_PERFORMANCE = curCfg.WeaponReloadRate < -0.001f ? true : false;
        WeaponControl.ShowAutoAimBtn(curCfg.AutoAim);
        Wars_Values.IsShowAutoAim = curCfg.AutoAim;
        curCfg = null;
    }
    void OnDestroy()
    {
        // Teardown mirrors InitData: listeners and the ready callback are removed, the foam
        // texture is destroyed, per-battle occupy info is cleared, and any alarm clocks still
        // registered are removed if TimeSystem still exists.
        _ins = null;
        base.OnDestroy();
        RemoveNetworkEvent();
        NetManager.RemoveSignalRecoverCallback(new NetManager.OnSignalRecoverDel(_requestBattleReady));
        if (m_foamMap != null)
        {
            Destroy(m_foamMap);
            m_foamMap = null;
        }
        ClearBattleTempData();
        EffectCache.Clear();
        // Each clock is removed only when its ID is valid, and the ID is reset to -1 afterwards.
        if (MonoSingleton<TimeSystem>.Instance != null && _clockID >= 0)
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockID);
            _clockID = -1;
        }

        if (MonoSingleton<TimeSystem>.Instance != null && _clockID2 >= 0)
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockID2);
            _clockID2 = -1;
        }
    }

    private void ClearBattleTempData()
    {
        // Drops the occupy info kept in the shared player data so later scenes don't see this
        // battle's state.
        Wars_Values.p_data.occupyPvpInfo = null;
    }

    /// <summary>
    /// Builds the stage for condition index conNum: instantiates the sea at three times scale and
    /// registers it with OceanControlSystem, sets fog, trilight ambient colours (AmbientColor
    /// entries 0, 1 and 2 for sky, equator and ground) and skybox, creates the foam render target,
    /// then loads the map object named mObject and turns fog on.
    /// </summary>
    void SetStageCondition(int conNum, string mObject)
    {
        sea = (Instantiate(Wars_Values.LoadObject(LoadAssetType.conditions, missionData.conditions[conNum].seaLight) as GameObject) as GameObject).transform;
        sea.localScale = new Vector3(3f, 3f, 3f);
        OceanControlSystem.SetOceanObject(sea.gameObject);
        RenderSettings.fogColor = missionData.conditions[conNum].fogColor;
        RenderSettings.fogStartDistance = missionData.conditions[conNum].nearFog;
        RenderSettings.fogEndDistance = missionData.conditions[conNum].farFog;
        RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Trilight;
        RenderSettings.ambientSkyColor = Wars_Values.missionData.conditions[conNum].AmbientColor[0];
        RenderSettings.ambientEquatorColor = Wars_Values.missionData.conditions[conNum].AmbientColor[1];
        RenderSettings.ambientGroundColor = Wars_Values.missionData.conditions[conNum].AmbientColor[2];
        sprayColor = Wars_Values.LoadObject(LoadAssetType.included, "FoamU") as Material;
        // Setting the colour on the loaded FoamU material changes that material for every renderer
        // that uses it.
        sprayColor.SetColor("_TintColor", missionData.conditions[conNum].sprayColor);
        RenderSettings.skybox = Wars_Values.LoadObject(LoadAssetType.skybox, missionData.conditions[conNum].skyBoxUse) as Material;
        // Any previous foam texture is destroyed before a new one is made, so repeated calls don't
        // leave render textures behind.
        if (m_foamMap != null)
        {
            Destroy(m_foamMap);
        }
        m_foamMap = new RenderTexture(512, 512, 0, RenderTextureFormat.ARGB32);
        m_foamMap.name = "_foamMap" + GetInstanceID();
        m_foamMap.isPowerOfTwo = true;
        m_foamMap.hideFlags = HideFlags.DontSave;
        // Square orthographic camera of half-height 150 rendering into the 512x512 foam map, so
        // one texel covers about 300 / 512 ≈ 0.59 world units.
        foamCam.aspect = 1.0f;
        foamCam.orthographicSize = 150;
        foamCam.targetTexture = m_foamMap;
        OceanControlSystem.SetFoamTexture(m_foamMap, foamCam);
        // Environment lighting is refreshed after the ambient colours and skybox change so they
        // take effect.
        DynamicGI.UpdateEnvironment(); // 临时代码，用于环境光更新
        curMapName = mObject;
        Wars_Values.LoadObject(LoadAssetType.objects, mObject);
        RenderSettings.fog = true;
    }

    /// <summary>
    /// Per frame: runs InitData once, retries one buffered armor and one buffered position entry,
    /// syncs owned ships, updates the FPS counters and the status countdown, and every 0.5 s checks
    /// contended capture points.
    /// </summary>
    void Update()
    {
        if (!m_IsInitData)
        {
            InitData();
            m_IsInitData = true;
            // After initialisation the scene-change texture is hidden and background music starts.
            DelayHideChangeScenePanel.HideChangeSceneTexture();
            InitBgMusic();

            // 如果goal进出界写着显示船的话，tab键下则显示船的位置
            if (Wars_Values.CombatData.IsNeedDisploy == 1 && Wars_Values.CombatData.battleType != (int)Constant.BattleType.MISSION)
            {
                // When IsNeedDisploy is 1 outside missions, the ship map is opened and the battle
                // camera hides its ship-cut panel.
                if (UIManager.ins != null && UIManager.ins.GetCompByName<MapOpenBtnCtrl>("MapBtn") != null)
                {
                    UIManager.ins.GetCompByName<MapOpenBtnCtrl>("MapBtn").OpenShipMap();
                }
                if (BattleCamera._ins != null)
                {
                    BattleCamera._ins.HideCutShipPanel();
                }
            }
        }
        // A successful entry is removed and the cursor stays, so the next entry slides into the
        // same index; a failed one advances the cursor, which wraps to 0. E.g. with [a, b] and a
        // failing, the cursor becomes 1; if b then succeeds it is removed, the count drops to 1
        // and the cursor wraps back to a.
        if (armBuffer.Count > 0)
        {
            if (AssignArmorToShip(armBuffer[armBufferCount]))
            {
                armBuffer.Remove(armBuffer[armBufferCount]);
            }
            else
            {
                armBufferCount++;
            }
            if (armBufferCount >= armBuffer.Count)
            {
                armBufferCount = 0;
            }
        }

        if (gunBuffer.Count > 0 && player != null)
        {
        }
        // Same round-robin retry as the armor buffer, applying position and name data through
        // AssignDataToShip.
        if (shipBuffer.Count > 0)
        {
            if (AssignDataToShip(shipBuffer[shipBufferCount]))
            {
                shipBuffer.Remove(shipBuffer[shipBufferCount]);
            }
            else
            {
                shipBufferCount++;
            }
            if (shipBufferCount >= shipBuffer.Count)
            {
                shipBufferCount = 0;
            }
        }
        // Sync is called every frame but sends only when its own 0.2 s timer allows.
        SynWithServer();
        fpsTimer += Time.deltaTime;
        frame += 1;
        // After a full second fps holds the frames counted in it, e.g. 58 frames over 1.01 s gives
        // 58; the thread counter is copied and cleared in the same step, and the leftover fraction
        // of a second is dropped.
        if (fpsTimer >= 1)
        {
            fps = frame;
            frame = 0;
            fpsThread = frameThread;
            frameThread = 0;
            fpsTimer = 0;
        }
        // The J key logs how many status entries are queued.
        if (Input.GetKeyDown(KeyCode.J))
        {
            DebugHandler.Log(shipStatus.Count);
        }

        // The countdown runs only while sent is true; once clamped to 0, the next check clears
        // sent in the same frame.
        if (timeCounter > 0 && sent)
        {
            timeCounter -= Time.deltaTime;
            if (timeCounter < 0)
            {
                timeCounter = 0;
            }
        }
        if ((timeCounter == 0) && sent)
        {
            sent = false;
        }

        // The check uses Time.time rather than frame counts, so at 60 fps it runs about every 30th
        // frame.
        if (Time.time - lastCheckTime > checkOccupyPerTime)
        {
            lastCheckTime = Time.time;
            for (int i = 0; i < contentedPointInfoList.Count; i++)
            {
                IsCurCapturePointOccupied(contentedPointInfoList[i]);
            }
        }
    }

    /// <summary>
    /// For every ready ship, updates sea height, then for each initialised gun turns the turret,
    /// computes the landing point for the local player's guns when useLp is on, and computes the
    /// shooting angle. Each gun has its own try/catch, so one failing gun is logged and the rest
    /// still run; frameThread counts calls for the FPS display.
    /// </summary>
    public void ThreadUpdate(System.Object i)
    {
        frameThread += 1;
        foreach (Wars_ShipLocalValue play in playerObj.Values)
        {
            if (play.ready)
            {
                play.shipManager.CheckSeaHeight();
                
                for (int j = 0; j < play.gunMounted.Length; j++)
                {
                    try
                    {
                        if (play.gunMounted[j] != null && play.gunMounted[j].init)
                        {
                            play.gunMounted[j].gunObject.TurretRotation();
                            if (useLp && play.gunMounted[j].gunObject.shipValue.isPlayer)
                            {
                                play.gunMounted[j].gunObject.LandPoint();
                            }
                            play.gunMounted[j].gunObject.CalculateShootingAngle();
                        }
                    }
                    catch (System.Exception e)
                    {
                        DebugHandler.Log(e.ToString());
                    }
                }
            }
        }
    }

    private void FixedUpdate()
    {
    }

    /// <summary>
    /// Sends movement of owned ships and plane squads at most once per 0.2 s pass. A ship is sent
    /// only when its root position, yaw or a control value differs from what was last sent, while
    /// owned squads marked isSync are sent on every pass without a change test.
    /// </summary>
    void SynWithServer()
    {
        if (missionData == null)
        {
            return;
        }

        syncTimer += Time.deltaTime;
        _needSync = true;
        if (!_needSync)
        {
            return;
        }
        // 200 * 0.001 is 0.2 seconds.
        if (syncTimer < 200f * 0.001f)
        {
            return;
        }
        if (syncShips != null)
        {
            for (int i = 0; i < syncShips.Count; i++)
            {
                // Only ships that are ready, afloat, owned locally and active in the hierarchy are
                // considered; null entries are skipped.
                if (syncShips[i] != null && syncShips[i].ready && !syncShips[i].sunk && syncShips[i].isOwner && syncShips[i].gameObject.activeInHierarchy)
                {
                    // Compared with exact equality, so any change at all, however small, causes a
                    // send, and unchanged ships are skipped.
                    if (syncShips[i].transform.root.position.x == syncShips[i].posX && syncShips[i].transform.root.position.y == syncShips[i].posY
                        && syncShips[i].transform.root.position.z == syncShips[i].posZ && syncShips[i].transform.root.eulerAngles.y == syncShips[i].rotY
                        && syncShips[i].objectSpeed == syncShips[i].s_ObjectSpeed && syncShips[i].shootAngle == syncShips[i].s_ShootAngle
                        && syncShips[i].turnAngle == syncShips[i].s_TurnAngle && syncShips[i].faceAngle == syncShips[i].s_FaceAngle)
                    {
                        continue;
                    }
                    // The last sent values are stored before sending so the next pass compares
                    // against them.
                    syncShips[i].posX = syncShips[i].transform.root.position.x;
                    syncShips[i].posY = syncShips[i].transform.root.position.y;
                    syncShips[i].posZ = syncShips[i].transform.root.position.z;
                    syncShips[i].rotY = syncShips[i].transform.root.eulerAngles.y;
                    syncShips[i].s_ObjectSpeed = syncShips[i].objectSpeed;
                    syncShips[i].s_ShootAngle = syncShips[i].shootAngle;
                    syncShips[i].s_TurnAngle = syncShips[i].turnAngle;
                    syncShips[i].s_FaceAngle = syncShips[i].faceAngle;
                    SendReq_SyncPlayerInfo(syncShips[i].seatID, syncShips[i].posX, syncShips[i].posY, syncShips[i].posZ, syncShips[i].rotY, syncShips[i].s_ObjectSpeed, syncShips[i].s_ShootAngle, syncShips[i].s_TurnAngle, syncShips[i].s_FaceAngle);
                }
            }
        }

        if (AllPlaneSquadList != null)
        {
            for (int i = 0; i < AllPlaneSquadList.Count; i++)
            {
                if (AllPlaneSquadList[i].shipValue.isOwner && AllPlaneSquadList[i].isSync)
                {
                    // Both the position and the control part are flagged, so each request carries
                    // full squad state.
                    Send_Req_SyncPlaneInfo(AllPlaneSquadList[i].shipValue.seatID, AllPlaneSquadList[i].sqID, true, AllPlaneSquadList[i].transform.position, AllPlaneSquadList[i].transform.eulerAngles.y, true, AllPlaneSquadList[i].m_TargetHeight, AllPlaneSquadList[i].m_TargetAngle, AllPlaneSquadList[i].m_TargetSpeed, AllPlaneSquadList[i].ClimbRate);
                }
            }
        }
        if (syncPlanes != null)
        {
            for (int idx = 0; idx < syncPlanes.Count; idx++)
            {
                if (syncPlanes[idx] != null)
                {

                }
            }
        }
        // The timer restarts from 0 after a pass, so a pass at 0.23 s waits a further 0.2 s and
        // the extra 0.03 s is not carried over.
        syncTimer = 0;
    }

    /// <summary>
    /// Unlike the buffered path in Update, this applies the data at once and ignores a seat that
    /// doesn't exist yet.
    /// </summary>
    void ReceivePlayerPosition(int viewID, string name, string squad, int level, float posx, float posy, float posz, float y)
    {
        ShipBuffer buffer = new ShipBuffer(viewID, name, squad, level, new Vector3(posx, posy, posz), y);
        AssignDataToShip(buffer);
    }

    /// <summary>
    /// Applied at once; an unknown seat is ignored.
    /// </summary>
    void ReceiveShipArmor(int viewID, int deckF, int deckM, int deckR, int beltF, int beltM, int beltR)
    {
        ArmorBuffer buffer = new ArmorBuffer(viewID, deckF, deckM, deckR, beltF, beltM, beltR);
        AssignArmorToShip(buffer);
    }

    void ReceiveGunsSet(int gun, int sets, int viewID, int typeA, int bulletA, int typeB, int bulletB)
    {
        GunsBuffer buffer = new GunsBuffer(gun, sets, viewID, typeA, bulletA, typeB, bulletB);
    }

    /// <summary>
    /// Requires both seats p and s in playerObj and seat p's ship ready; then copies hp and the
    /// nine part values into target's deck, beltLeft and beltRight arrays in that order. Otherwise
    /// it returns false without changes.
    /// </summary>
    private bool ApplyStatusToShip(BattleStatus buffer, Wars_ShipLocalValue target, Wars_ShipLocalValue shooter)
    {
        if (!playerObj.ContainsKey(buffer.p))
        {
            return false;
        }
        if (!playerObj.ContainsKey(buffer.s))
        {
            return false;
        }
        if (!playerObj[buffer.p].ready)
        {
            return false;
        }
        target.hp = buffer.hp;
        target.deck[0] = buffer.deckf;
        target.deck[1] = buffer.deckm;
        target.deck[2] = buffer.deckr;
        target.beltLeft[0] = buffer.blf;
        target.beltLeft[1] = buffer.blm;
        target.beltLeft[2] = buffer.blr;
        target.beltRight[0] = buffer.brf;
        target.beltRight[1] = buffer.brm;
        target.beltRight[2] = buffer.brr;
        return true;
    }

    /// <summary>
    /// Returns false only when the seat is unknown, which lets Update keep the entry for a retry.
    /// Position and yaw are set on every call, with pitch and roll zeroed, while displacement is
    /// raised by 1 and shipReady set only on the first successful call.
    /// </summary>
    private bool AssignDataToShip(ShipBuffer buffer)
    {
        if (!playerObj.ContainsKey(buffer.viewID))
        {
            return false;
        }
        Wars_ShipLocalValue ship = playerObj[buffer.viewID];
        ship.level = buffer.level;
        ship.shipName = buffer.shipName;
        ship.squad = buffer.squad;
        ship.transform.position = buffer.pos;
        ship.transform.eulerAngles = new Vector3(0, buffer.rot, 0);
        if (ship.shipReady)
        {
            return true;
        }
        ship.displacement++;
        ship.shipReady = true;
        return true;
    }

    private bool CreateGunSet(int viewID, int sets, int gun, int maxBulletA, int maxBulletB, int bulletA, int bulletB, int ammoSet, List<long> lastFireTime)
    {
        return CreateGunSet(viewID, sets, gun, maxBulletA, maxBulletB, bulletA, bulletB, ammoSet, lastFireTime, null);
    }

    /// <summary>
    /// Creates or refreshes gun set index sets on the ship in seat viewID and returns true, or
    /// false when the seat is unknown or any step throws. A new set gets its data components,
    /// muzzle flash particles, placement from GunPos and GunRot, and two ammo slots; an existing
    /// one is reused. Both then get reload timers from the server's fire times, ammo counts, the
    /// ammo set and a coating chosen from the ship's camouflage.
    /// </summary>
    private bool CreateGunSet(int viewID, int sets, int gun, int maxBulletA, int maxBulletB, int bulletA, int bulletB, int ammoSet, List<long> lastFireTime, List<bool> torpFireStatus)
    {
        if (!playerObj.ContainsKey(viewID))
        {
            return false;
        }
        Wars_ShipLocalValue ship = playerObj[viewID];
        Wars_LocalGunData gunSets = null;
        try
        {
            if (ship.gunMounted[sets] == null)
            {
                // Name comes from the gun config, and the data and gun components are added to the
                // loaded object here.
                GameObject thisGun = Wars_Values.LoadObject(LoadAssetType.objects, Wars_Values.GunInfo(gun).objectPath) as GameObject;
                thisGun.name = Wars_Values.GunInfo(gun).gunName;
                gunSets = thisGun.AddComponent<Wars_LocalGunData>();
                thisGun.GetComponent<Wars_ApplyData>().ApplyGunData(gunSets.transform);
                gunSets.gameObject.AddComponent<Wars_NavalGun>();
                // One muzzle flash per fire position, made from the cached effect only when the
                // gun config's ParticleUse is not empty; the flashes start inactive under this
                // manager's transform.
                gunSets.data.gunFire = new ParticleSystem[gunSets.data.firePosition.Length];

                for (int fireSize = 0; fireSize < gunSets.data.firePosition.Length; fireSize++)
                {
                    if (Wars_Values.GunInfo(gun).ParticleUse != string.Empty)
                    {
                        gunSets.data.gunFire[fireSize] = Instantiate(LoadEffectResource(Wars_Values.GunInfo(gun).ParticleUse) as GameObject).GetComponent<ParticleSystem>();
                        gunSets.data.gunFire[fireSize].transform.parent = base.transform;
                        gunSets.data.gunFire[fireSize].transform.localPosition = Vector3.zero;
                        gunSets.data.gunFire[fireSize].transform.localEulerAngles = Vector3.zero;
                        gunSets.data.gunFire[fireSize].gameObject.SetActive(false);
                    }
                }
                gunSets.InitialLocalGun(Wars_Values.GunInfo(gun), transform, sets, ship);
                ship.ApplyGunToObject(gunSets, sets);
                // Guarantees two ammo slots, since MaxBullets[0] and [1] are written further down.
                if (gunSets.MaxBullets == null || gunSets.MaxBullets.Length < 2)
                {
                    gunSets.MaxBullets = new int[2];
                }
                gunSets.transform.parent = ship.transform;
                gunSets.transform.localPosition = ship.GunPos[sets];
                // Yaw is the ship's mounting rotation plus the configured default angle, e.g.
                // GunRot 180 and defaultAngle -10 give 170.
                gunSets.transform.localEulerAngles = new Vector3(0, ship.GunRot[sets] + ship.shipData.gunSets[sets].defaultAngle, 0);
                if (!gunSets.gameObject.activeSelf)
                {
                    gunSets.gameObject.SetActive(false);
                }
                // The gun's ear part is removed when this ship's gun set is configured without
                // one.
                if (gunSets.data.gunEar != null && !ship.shipData.gunSets[sets].hasEar)
                {
                    Destroy(gunSets.data.gunEar.gameObject);
                }
            }
            else
            {
                gunSets = ship.gunMounted[sets];
            }
            if (gunSets != null)
            {
                Wars_NavalGun gunO = gunSets.gameObject.GetComponent<Wars_NavalGun>();
                // Timers are restored only when the server sent one fire time per barrel. A
                // negative time means fully reloaded; otherwise the timer is the elapsed time in
                // seconds, capped at the maximum. E.g. server time 100 (100000 after scaling),
                // last fire 97500 and max 4 give 2.5, while last fire 90000 gives 10, capped to 4.
                if (gunO.reloadTimer != null && gunO.barrels == lastFireTime.Count)
                {
                    for (int barrel = 0; barrel < lastFireTime.Count; barrel++)
                    {
                        if (lastFireTime[barrel] < 0)
                        {
                            gunO.reloadTimer[barrel] = gunO.GetMaxReloadTime();
                        }
                        else
                        {
                            gunO.reloadTimer[barrel] = Mathf.Min((float)((MonoSingleton<TimeSystem>.Instance.GetServerTime() * 1000 - lastFireTime[barrel]) / 1000.0), gunO.GetMaxReloadTime());
                        }
                    }
                }
                // For gun types 1, 4 and 5, torpFireStatus overrides the timers when any barrel is
                // flagged: flagged barrels go to 0 and the rest to full. reloaded then counts
                // barrels exactly at full, e.g. [true, false, true] gives timers [0, max, 0] and
                // reloaded 1.
                if (gunO.gunG != null && torpFireStatus != null && gunO.barrels == lastFireTime.Count)
                {
                    if (gunO.gunG.gunType == 1 || gunO.gunG.gunType == 4 || gunO.gunG.gunType == 5)
                    {
                        int torpedoReloads = 0;
                        for (int barrel = 0; barrel < gunO.barrels; barrel++)//sometimes, the magazine reloaded when the ship sunk.
                        {
                            if (torpFireStatus[barrel])
                            {
                                torpedoReloads++;
                            }
                        }
                        if (torpedoReloads > 0)
                        {
                            for (int barrel = 0; barrel < gunO.barrels; barrel++)
                            {
                                if (!torpFireStatus[barrel])
                                {
                                    gunO.reloadTimer[barrel] = gunO.GetMaxReloadTime();
                                }
                                else
                                {
                                    gunO.reloadTimer[barrel] = 0;
                                }
                            }
                        }
                        gunO.reloaded = 0;
                        for (int barrel = 0; barrel < gunO.barrels; barrel++)
                        {
                            if (gunO.reloadTimer[barrel] == gunO.GetMaxReloadTime())
                            {
                                gunO.reloaded++;
                            }
                        }
                    }
                }
            }
            // Ammo counts and the ammo set come from the server for both new and existing gun
            // sets.
            gunSets.MaxBullets[0] = maxBulletA;
            gunSets.MaxBullets[1] = maxBulletB;
            gunSets.bullets[0] = bulletA;
            gunSets.bullets[1] = bulletB;
            string temCamouflagePath = string.Empty;
            gunSets.UsingAmmoSet = ammoSet;

            // Coating choice: among GunCamo entries for the ship's camouflage, one whose
            // SpecGunSet equals this set index wins; otherwise the last entry with SpecGunSet -1
            // applies, with more than one logged as an error; otherwise the default coating. A
            // CamoPath of "null" also means the default coating. E.g. with entries {-1, pathA} and
            // {2, "null"}, set 2 gets the default and set 0 gets pathA.
            List<Wars_GlobalGunData.GunCamoData> gunCamouflages = new List<Wars_GlobalGunData.GunCamoData>();
            Wars_GlobalGunData.GunCamoData gunCamouflage = null;
            for (int iL = 0; iL < gunSets.gunData.GunCamo.Length; iL++)
            {
                if (gunSets.gunData.GunCamo[iL].CamoID == ship.camouflage)
                {
                    gunCamouflages.Add(gunSets.gunData.GunCamo[iL]);
                }
            }

            bool isUseGunCamo = false;
            int count = 0;
            for (int i = 0; i < gunCamouflages.Count; i++)
            {
                if (gunCamouflages[i].SpecGunSet == -1)
                {
                    count++;
                    gunCamouflage = gunCamouflages[i];
                    if (count > 1)
                    {
                        Debug.LogError("船炮的SpecGunSet的为-1的个数不唯一个");
                    }
                }
                if (gunCamouflages[i].SpecGunSet == sets)
                {
                    isUseGunCamo = true;
                    if (!gunCamouflages[i].CamoPath.Equals("null"))
                    {
                        for (int iR = 0; iR < gunSets.data.GunRenders.Length; iR++)
                        {
                            if (gunSets.data.GunRenders[iR] != null)
                            {
                                gunSets.data.GunRenders[iR].sharedMaterial = Wars_Values.ab_handler.LoadObject(LoadAssetType.effects, gunCamouflages[i].CamoPath, false) as Material;
                            }
                        }
                    }
                    else
                    {
                        for (int iR = 0; iR < gunSets.data.GunRenders.Length; iR++)
                        {
                            if (gunSets.data.GunRenders[iR] != null)
                            {
                                gunSets.data.GunRenders[iR].sharedMaterial = Wars_Values.DefaultGunCoating[ship.shipData.objectNum][sets];
                            }
                        }
                    }
                    break;
                }
            }
            // Reached only without a set-specific entry; the general -1 entry, if one was found,
            // is applied here.
            bool isDefaultUseAppearance = false;
            if (!isUseGunCamo)
            {
                if (gunCamouflage != null)
                {
                    isDefaultUseAppearance = true;

                    if (!gunCamouflage.CamoPath.Equals("null"))
                    {
                        for (int iR = 0; iR < gunSets.data.GunRenders.Length; iR++)
                        {
                            if (gunSets.data.GunRenders[iR] != null)
                            {
                                gunSets.data.GunRenders[iR].sharedMaterial = Wars_Values.ab_handler.LoadObject(LoadAssetType.effects, gunCamouflage.CamoPath, false) as Material;
                            }
                        }
                    }
                    else
                    {
                        for (int iR = 0; iR < gunSets.data.GunRenders.Length; iR++)
                        {
                            if (gunSets.data.GunRenders[iR] != null)
                            {
                                gunSets.data.GunRenders[iR].sharedMaterial = Wars_Values.DefaultGunCoating[ship.shipData.objectNum][sets];
                            }
                        }
                    }
                }
            }

            // Neither a set-specific nor a general entry matched, so the default coating for this
            // ship object and set index is used.
            if (isDefaultUseAppearance == false && isUseGunCamo == false)
            {
                for (int iR = 0; iR < gunSets.data.GunRenders.Length; iR++)
                {
                    if (gunSets.data.GunRenders[iR] != null)
                    {
                        gunSets.data.GunRenders[iR].sharedMaterial = Wars_Values.DefaultGunCoating[ship.shipData.objectNum][sets];
                    }
                }
            }
            return true;
        }
        catch
        {
            // Any exception during creation or setup ends here: the ship, seat count, room
            // position, mount count, set and gun are logged and the method returns false.
            DebugHandler.Log(ship.shipData.objectNum);
            DebugHandler.Log(playerObj.Count + "   " + ship.roomPos + "   " + ship.gunMounted.Length + "   " + sets + "   " + gun);
        }

        return false;
    }

    /// <summary>
    /// Returns the cached asset for fileName or loads and caches it. A failed load returns null and
    /// is logged but not cached, so a later call tries to load it again.
    /// </summary>
    object LoadEffectResource(string fileName)
    {
        object ret = null;
        if (!EffectCache.ContainsKey(fileName))
        {
            ret = Wars_Values.LoadObject(LoadAssetType.effects, fileName);
            if (ret == null)
            {
                DebugHandler.LogError("Load effect resource Is Error: " + fileName);
                return null;
            }
            EffectCache.Add(fileName, ret);
            return ret;
        }
        else
        {
            return EffectCache[fileName];
        }
    }

    /// <summary>
    /// Returns false for an unknown seat so Update can retry; otherwise writes each value to both
    /// deckArmor/beltArmor and their tem copies.
    /// </summary>
    private bool AssignArmorToShip(ArmorBuffer buffer)
    {
        if (!playerObj.ContainsKey(buffer.viewID))
        {
            return false;
        }
        Wars_ShipLocalValue ship = playerObj[buffer.viewID];
        ship.deckArmor[0] = ship.temdeckArmor[0] = buffer.deckF;
        ship.deckArmor[1] = ship.temdeckArmor[1] = buffer.deckM;
        ship.deckArmor[2] = ship.temdeckArmor[2] = buffer.deckR;
        ship.beltArmor[0] = ship.tembeltArmor[0] = buffer.beltF;
        ship.beltArmor[1] = ship.tembeltArmor[1] = buffer.beltM;
        ship.beltArmor[2] = ship.tembeltArmor[2] = buffer.beltR;
        return true;
    }

    /// <summary>
    /// Finishes a ship after its guns exist: sums gun, ammo, armor and carried aircraft weight into
    /// displacement and Rigidbody mass and stores part HP and total HP. On the first call, while
    /// ready is still false, it also enables guns and the ship, sets up AI and adds the ship to a
    /// team. It then marks the ship ready and sets its active state to isActive; unknown seats are
    /// ignored.
    /// </summary>
    private void CalculateDisplacement(int viewID, int d0, int d1, int d2, int bl0, int bl1, int bl2, int br0,
            int br1, int br2, int shiphp, int pointID, bool isActive)
    {
        if (!playerObj.ContainsKey(viewID))
        {
            return;
        }
        Wars_ShipLocalValue ship = playerObj[viewID];
        int numWeight = 0;
        // gun weight
        for (int i = 0; i < ship.shipData.gunSets.Length; i++)
        {
            if (ship.gunMounted[i] != null)
            {
                numWeight += ship.gunMounted[i].gunData.weight;
                // Ammo weight counts whole bundles only through integer division, e.g. 100 rounds
                // with bind 30 is 3 bundles, which at weightPerBind 5 adds 15; both ammo slots are
                // counted the same way.
                numWeight += ((ship.gunMounted[i].MaxBullets[0] / ship.gunMounted[i].gunData.bind) * ship.gunMounted[i].gunData.weightPerBind);
                numWeight += ((ship.gunMounted[i].MaxBullets[1] / ship.gunMounted[i].gunData.bind) * ship.gunMounted[i].gunData.weightPerBind);
            }
        }
        // armor weight
        int numArmor = 0;
        // Three deck and three belt sections, each value multiplied by the per-unit weight from
        // the first shipData entry.
        for (int i = 0; i < 3; i++)
        {
            numArmor += ship.deckArmor[i] * ship.shipData.shipData[0].armorWeightDeck;
            numArmor += ship.beltArmor[i] * ship.shipData.shipData[0].armorWeightBelt;
        }
        // Guns are given their data and enabled only before the ship is first marked ready, so
        // later refreshes don't redo it.
        if (!ship.ready)
        {
            for (int i = 0; i < ship.gunMounted.Length; i++)
            {
                if (ship.gunMounted[i] != null)
                {
                    ship.gunMounted[i].GetComponent<Wars_NavalGun>().ApplyDataToGun(ship, i);
                    ship.gunMounted[i].GetComponent<Wars_NavalGun>().SetGunEnabled(true);
                }
            }
        }

        //carry planes weight

        int numCarryPlanesWeight = 0;
        // Aircraft and their weapons add weight per full load, divided by 1000 and rounded up,
        // e.g. a total of 2500 gives 3.
        if (ship.HasPlanes)
        {
            float carryWeight = 0;
            for (int idx = 0; idx < ship.CarriedPlaneData.Length; idx++)
            {
                if (ship.CarriedPlaneData[idx] != null)
                {
                    carryWeight += ship.CarriedPlaneData[idx].Weight * ship.CarriedPlaneMaxCount[idx];
                }
            }
            for (int idx = 0; idx < ship.CarriedPlaneWeaponData.Length; idx++)
            {
                if (ship.CarriedPlaneWeaponData[idx] != null)
                {
                    carryWeight += ship.CarriedPlaneWeaponData[idx].Weight * ship.CarriedPlaneWeaponMaxCount[idx];
                }
            }
            numCarryPlanesWeight += Mathf.CeilToInt(carryWeight / 1000);
        }

        // Part order follows the server list: indices 0-2 deck, 3-5 left belt, 6-8 right belt, as
        // passed in by _receivePlayerBattleInfo.
        ship.deck[0] = d0;
        ship.deck[1] = d1;
        ship.deck[2] = d2;
        ship.beltLeft[0] = bl0;
        ship.beltLeft[1] = bl1;
        ship.beltLeft[2] = bl2;
        ship.beltRight[0] = br0;
        ship.beltRight[1] = br1;
        ship.beltRight[2] = br2;
        if (ship.GetComponent<Rigidbody>() != null)
        {
            // Mass and displacement are set together, e.g. minDisplace 8000 with 600 gun, 900
            // armor and 3 aircraft weight gives 9503. Objects without a Rigidbody, such as capture
            // points, keep their displacement unchanged here.
            ship.GetComponent<Rigidbody>().mass = ship.displacement = ship.shipData.shipData[0].minDisplace + numWeight + numArmor + numCarryPlanesWeight;
        }
        ship.hp = shiphp;
        // A floatPower of 0 is filled from the mass once; a nonzero value is kept on later calls.
        if (ship.shipData.shipData[0].floatPower == 0 && ship.GetComponent<Rigidbody>() != null)
        {
            ship.shipData.shipData[0].floatPower = (int)ship.GetComponent<Rigidbody>().mass;
        }
        if (!ship.ready)
        {
            // needSync for the current battle type selects the branch below and is passed inverted
            // to SetShipEnable.
            ship.GetComponent<Wars_ShipManager>().SetShipEnable(true, !missionData.needSync[Wars_Values.CombatData.battleType]);
            if (missionData.needSync[Wars_Values.CombatData.battleType])
            {
                WarsCapturePointInfo curCapturePoint = null;
                // A capture point records this ship's seat on the configured point with the same
                // pointID; the AI setup below reads that point.
                if (ship.isPoint)
                {
                    for (int idx = 0; idx < capturePointInfoList.Count; idx++)
                    {
                        if (capturePointInfoList[idx].capturePointCfg.PointID == pointID)
                        {
                            capturePointInfoList[idx].seatID = ship.seatID;
                            curCapturePoint = capturePointInfoList[idx];
                        }
                    }
                }

                // Ships owned locally but not the player's own get an AIObject child, created with
                // level 6 if missing. Points take their level from otherArr[1] and get an empty
                // enemy list when their TeamID is 2; other ships fight the opposite team list.
                if (ship != player && ship.isOwner)
                {
                    Transform aio = ship.transform.FindChild("AIObject");
                    Wars_AIObject ai = null;
                    if (aio == null)
                    {
                        GameObject objAI = new GameObject("AIObject");
                        objAI.transform.parent = ship.transform;
                        objAI.transform.localPosition = Vector3.zero;
                        ai = objAI.AddComponent<Wars_AIObject>();
                        ai.aiLevel = 6;
                        ai.master = null;
                    }
                    else
                    {
                        ai = aio.GetComponent<Wars_AIObject>();
                    }

                    if (ship.isPoint)
                    {
                        // Expects a configured capture point with this pointID and an integer in
                        // otherArr[1]; otherwise an exception is thrown.
                        ai.aiLevel = int.Parse(curCapturePoint.capturePointCfg.otherArr[1]);
                        if (curCapturePoint.capturePointCfg.TeamID != 2)
                        {
                            ai.Initialize(ship, ship.playerTeam == 0 ? teamB : teamA, 100000f, 100000f);
                        }
                        else
                        {
                            List<Wars_ShipLocalValue> gentle = new List<Wars_ShipLocalValue>();
                            ai.Initialize(ship, gentle, 100000f, 100000f);
                        }
                    }
                    else
                    {
                        ai.Initialize(ship, ship.playerTeam == 0 ? teamB : teamA, 100000f, 100000f);
                    }
                }

                // Only non-point ships join a team list in this branch.
                if (!ship.isPoint)
                {
                    if (ship.playerTeam == 0)
                    {
                        teamA.Add(ship);
                    }
                    else
                    {
                        teamB.Add(ship);
                    }
                }
            }
            else
            {
                // Without sync, ships in another seat owned by the local player get AI from the
                // WarsMissionAI entry whose MissionAIID equals their playerID; if none matches,
                // the AI keeps its default level.
                if (ship.seatID != ship.ownerSeatID && player != null && ship.ownerSeatID == player.seatID)
                {
                    GameObject objAI = new GameObject("AIObject");
                    objAI.transform.parent = ship.transform;
                    objAI.transform.localPosition = Vector3.zero;
                    Wars_AIObject ai = objAI.AddComponent<Wars_AIObject>();
                    List<NorneDor.WarsMissionAICfg> allAICfgs = NorneDor.CfgMgr.Instance.GetFromMultipleDic<NorneDor.WarsMissionAICfg>(NorneDor.CfgType.WarsMissionAI, Wars_Values.CombatData.MissionID);
                    int idToUse = -1;
                    for (int aiIndex = 0; aiIndex < allAICfgs.Count; aiIndex++)
                    {
                        if (ship.playerID == allAICfgs[aiIndex].MissionAIID)
                        {
                            idToUse = aiIndex;
                            ai.aiLevel = allAICfgs[aiIndex].AiLevel;
                            break;
                        }
                    }
                    ai.master = null;
                    // A ship whose playerID is the local player's id is put under the player's
                    // command with behaviour 0.
                    if (_checkIsPlayerSelf(ship.gameObject.name, ship.playerID))
                    {
                        ai.master = player;
                        ai.aiBehaviour = 0;
                    }
                    ai.Initialize(ship, ship.playerTeam == 0 ? teamB : teamA, 100000f, 100000f);
                }

                // In this branch every ship, points included, is added to a team list.
                if (ship.playerTeam == 0)
                {
                    teamA.Add(ship);
                }
                else
                {
                    teamB.Add(ship);
                }
            }
        }
        // ready is raised only after everything above, so the first-time setup runs once; the ship
        // stays active only when isActive is true.
        ship.ready = true;
        ship.gameObject.SetActive(isActive);
    }

    /// <summary>
    /// 岸炮更换目标船
    /// </summary>
    public void ChangeShoreGunShipAIEnemys(Wars_ShipLocalValue playerShipValue, bool isNull)
    {
        // Expects an AIObject child, which CalculateDisplacement creates for AI-run ships; if the
        // child has no Wars_AIObject nothing changes. isNull gives the AI an empty enemy list,
        // otherwise the opposite team list.
        Transform aio = playerShipValue.transform.FindChild("AIObject");
        Wars_AIObject ai = null;
        ai = aio.GetComponent<Wars_AIObject>();
        if (ai == null)
        {
            return;
        }
        if (isNull)
        {
            List<Wars_ShipLocalValue> gentle = new List<Wars_ShipLocalValue>();
            ai.Initialize(playerShipValue, gentle, 100000f, 100000f);
        }
        else
        {
            ai.Initialize(playerShipValue, playerShipValue.playerTeam == 0 ? teamB : teamA, 100000f, 100000f);
        }
    }

    private void PlayerBattleStatusUpdate(int deckf, int deckm, int deckr, int blf, int blm, int blr, int brf, int brm, int brr, int hp,
                            int s, int p, int t)
    {
        BattleStatus buffer = new BattleStatus(deckf, deckm, deckr, blf, blm, blr, brf, brm, brr, hp, s, p);
    }
    public void PlayerShipSmoking(int p)
    {
        // Ignored for unknown or sunk seats.
        if (!playerObj.ContainsKey(p))
        {
            return;
        }
        if (playerObj[p].sunk)
        {
            return;
        }
        playerObj[p].PlayerShipSmoking();
    }

    public void PlayerDataStatus(int p, bool s)
    {
    }

    private void SetDestroyerSkill(float timeUsing, float cdTime)
    {

        // Static fields, so the values apply to every Wars_ShipManager at once.
        Wars_ShipManager.smokeCD = cdTime;
        Wars_ShipManager.maxSmoke = timeUsing;
    }

    //gun, shootForce, reload, sx, sy, rot
    private void SetGunStatus(int gun, float shootForce, float reload, float sx, float sy, float rot)
    {
        Wars_Values.GunInfo(gun).shootForce = shootForce;
        Wars_Values.GunInfo(gun).maxReload = reload;
        Wars_Values.GunInfo(gun).spread.x = sx;
        Wars_Values.GunInfo(gun).spread.y = sy;
        Wars_Values.GunInfo(gun).rotateSpeed = rot;
    }

    //ship, maxS, acc, dec, mta, tlag, fls, flt, fla
    private void SetShipStatus(int ship, float maxS, float acc, float dec, float mta, float tlag, float fls, float flt, float fla)
    {
        // The full-load values are assigned in a different order from the parameters: fls goes to
        // fullLoadSpeed, flt to fullLoadTurn and fla to fullLoadAcc.
        Wars_Values.ShipInfo(ship).maxSpeed = maxS;
        Wars_Values.ShipInfo(ship).shipData[0].acce = acc;
        Wars_Values.ShipInfo(ship).shipData[0].dece = dec;
        Wars_Values.ShipInfo(ship).shipData[0].maxturnAngle = mta;
        Wars_Values.ShipInfo(ship).shipData[0].turnLag = tlag;
        Wars_Values.ShipInfo(ship).shipData[0].fullLoadAcc = fla;
        Wars_Values.ShipInfo(ship).shipData[0].fullLoadSpeed = fls;
        Wars_Values.ShipInfo(ship).shipData[0].fullLoadTurn = flt;
    }

    private void GivePlayerStatus(float d)
    {
        // Starts a countdown of d seconds that Update runs while sent is true.
        timeCounter = d;
        sent = true;
    }


    private bool ReceivedGunData(int dataNum)
    {
        // E.g. with toGunNum [3, -1], index 0 counts as received, index 1 does not, and index 2 is
        // out of range and does not either.
        if (dataNum < toGunNum.Count && toGunNum[dataNum] != -1)
        {
            return true;
        }
        return false;
    }

    private void PlayerFireWeapon(int ammoSet, int barrelUse, int sets, float firePosX, float firePosY, float firePosZ,
                                  float fireDirX, float fireDirY, float fireDirZ, int hitID, float x, float y, float b, int p)
    {
        // Ignored for unknown or sunk seats.
        if (!playerObj.ContainsKey(p))
        {
            return;
        }
        Wars_ShipLocalValue ship = playerObj[p];
        if (ship.sunk)
        {
            return;
        }
        // The same shot is replayed for owned and remote ships; only the flag argument differs,
        // true for ships not owned locally.
        if (!ship.isOwner)
        {
            ship.gunMounted[sets].GetComponent<Wars_NavalGun>().ShootGunsNet(barrelUse, ammoSet, new Vector3(firePosX, firePosY, firePosZ), new Vector3(fireDirX, fireDirY, fireDirZ), hitID,
                                                            x, y, b, 0f, true, sets);
        }
        else
        {
            ship.gunMounted[sets].GetComponent<Wars_NavalGun>().ShootGunsNet(barrelUse, ammoSet, new Vector3(firePosX, firePosY, firePosZ), new Vector3(fireDirX, fireDirY, fireDirZ), hitID,
                                                            x, y, b, 0f, false, sets);
        }
    }

    private void Ans_PlayerFireGun(int shooterSeatID, int gunSetID, int barrelID, MsgClass.FirePosition firePos, int hitID, int ammoSetUsing, int randomID)
    {
        // Stores the server's randomID, then draws three values from GetRandomTable, each
        // advancing RandomID by reference; C# evaluates arguments left to right, so the draws fill
        // x, y and b in that fixed order.
        if (!playerObj.ContainsKey(shooterSeatID))
        {
            return;
        }
        Wars_ShipLocalValue shipV = playerObj[shooterSeatID];
        shipV.RandomID = randomID;
        shipV.gunMounted[gunSetID].GetComponent<Wars_NavalGun>().ShootGunsNet
            (barrelID, ammoSetUsing, new Vector3(firePos.posX, firePos.posY, firePos.posZ),
                new Vector3(firePos.dirX, firePos.dirY, firePos.dirZ), hitID,GetRandomTable(ref shipV.RandomID)
            , GetRandomTable(ref shipV.RandomID), GetRandomTable(ref shipV.RandomID), 0f, shipV.isOwner, gunSetID);
    }

    void EventStatus(int t)
    {

    }

    /// <summary>
    /// Each registration here has a matching removal in RemoveNetworkEvent; a handler added in one
    /// place needs its counterpart in the other.
    /// </summary>
    void AddNetworkEvent()
    {
        EventClass.AddListener(SToCEventCode.GetWreck, _receiveWreck);
        NetManager.AddListener((int)SToCEventCode.ConfirmedHit, _receiveConfirmHit);
        NetManager.AddListener((int)SToCEventCode.NotifyNextStage, _receiveNextStage);
        EventClass.AddListener(SToCEventCode.LeaveBattle, _receiveLeaveBattle);
        NetManager.AddListener((int)SToCEventCode.GetPlayerBattleInfo, _receivePlayerBattleInfo);
        NetManager.AddErrorListener((int)SToCEventCode.GetPlayerBattleInfo, _receivePlayerBattleInfoError);
        NetManager.AddListener((int)SToCEventCode.FireGun, _receivePlayerFireGun);
        NetManager.AddListener((int)SToCEventCode.BattleOver, _receiveBattleOver);
        NetManager.AddListener((int)SToCEventCode.GetOtherPlayerInfo, _receiveSyncPlayerInfo);
        NetManager.AddErrorListener((int)SToCEventCode.GetOtherPlayerInfo, _receiveSyncPlayerInfoError);
        NetManager.AddListener((int)SToCEventCode.PlayerRespawn, _receivePlayerRespawn);
        NetManager.AddErrorListener((int)SToCEventCode.PlayerRespawn, _receivePlayerRespawnError);
        NetManager.AddListener((int)SToCEventCode.NotifyOfficerDeathInfo, _receiveOfficerDeathInfo);
        NetManager.AddListener((int)SToCEventCode.ShipGetDebuffOrOnFire, _receivePlayerShipDebuff);
        NetManager.AddListener((int)SToCEventCode.ChangeShipHP, _receivePlayerShipHPChange);
        NetManager.AddListener((int)SToCEventCode.ShipCollidedInBattle, _receiveOnShipCollided);
        MesgerEvent.AddEvent<int>(MesgerEvent.EventEnum.SkillSpeedMaintain, SkillSpeedMaintain);
        MesgerEvent.AddEvent<int, PullSmoke>(MesgerEvent.EventEnum.PullsmokePlay, CallPullsmokePlayPlay);
        MesgerEvent.AddEvent<SkillTrigger, PullSmoke>(MesgerEvent.EventEnum.PullsmokeStop, CallPullsmokePlayStop);

        NetManager.AddListener((int)SToCEventCode.NotifyPilotInfoUpdate, _receivePilotInfoUpdate);
        NetManager.AddListener((int)SToCEventCode.SyncPlane, _receiveSyncPlaneInfo);
        NetManager.AddListener((int)SToCEventCode.AerialAttack, _receiveAerialAttackInfo);
        NetManager.AddListener((int)SToCEventCode.AirToGroundAttack, _receiveAirToGroundAttackInfo);
        NetManager.AddListener((int)SToCEventCode.Landing, _receiveLandingFinished);
        NetManager.AddErrorListener((int)SToCEventCode.LandingRequest, _receiveLandingRequestError);
    }

    /// <summary>
    /// Called from OnDestroy and mirrors AddNetworkEvent entry for entry.
    /// </summary>
    void RemoveNetworkEvent()
    {
        EventClass.RemoveListener(SToCEventCode.GetWreck, _receiveWreck);
        NetManager.RemoveListener((int)SToCEventCode.ConfirmedHit, _receiveConfirmHit);
        NetManager.RemoveListener((int)SToCEventCode.NotifyNextStage, _receiveNextStage);
        EventClass.RemoveListener(SToCEventCode.LeaveBattle, _receiveLeaveBattle);
        NetManager.RemoveListener((int)SToCEventCode.GetPlayerBattleInfo, _receivePlayerBattleInfo);
        NetManager.RemoveErrorListener((int)SToCEventCode.GetPlayerBattleInfo, _receivePlayerBattleInfoError);
        NetManager.RemoveListener((int)SToCEventCode.FireGun, _receivePlayerFireGun);
        NetManager.RemoveListener((int)SToCEventCode.BattleOver, _receiveBattleOver);
        NetManager.RemoveListener((int)SToCEventCode.GetOtherPlayerInfo, _receiveSyncPlayerInfo);
        NetManager.RemoveErrorListener((int)SToCEventCode.GetOtherPlayerInfo, _receiveSyncPlayerInfoError);
        NetManager.RemoveListener((int)SToCEventCode.PlayerRespawn, _receivePlayerRespawn);
        NetManager.RemoveErrorListener((int)SToCEventCode.PlayerRespawn, _receivePlayerRespawnError);
        NetManager.RemoveListener((int)SToCEventCode.NotifyOfficerDeathInfo, _receiveOfficerDeathInfo);
        NetManager.RemoveListener((int)SToCEventCode.ShipGetDebuffOrOnFire, _receivePlayerShipDebuff);
        NetManager.RemoveListener((int)SToCEventCode.ChangeShipHP, _receivePlayerShipHPChange);
        NetManager.RemoveListener((int)SToCEventCode.ShipCollidedInBattle, _receiveOnShipCollided);
        MesgerEvent.RemoveEvent<int>(MesgerEvent.EventEnum.SkillSpeedMaintain, SkillSpeedMaintain);
        MesgerEvent.RemoveEvent<int, PullSmoke>(MesgerEvent.EventEnum.PullsmokePlay, CallPullsmokePlayPlay);
        MesgerEvent.RemoveEvent<SkillTrigger, PullSmoke>(MesgerEvent.EventEnum.PullsmokeStop, CallPullsmokePlayStop);

        NetManager.RemoveListener((int)SToCEventCode.NotifyPilotInfoUpdate, _receivePilotInfoUpdate);
        NetManager.RemoveListener((int)SToCEventCode.SyncPlane, _receiveSyncPlaneInfo);
        NetManager.RemoveListener((int)SToCEventCode.AerialAttack, _receiveAerialAttackInfo);
        NetManager.RemoveListener((int)SToCEventCode.AirToGroundAttack, _receiveAirToGroundAttackInfo);
        NetManager.RemoveListener((int)SToCEventCode.Landing, _receiveLandingFinished);
        NetManager.RemoveErrorListener((int)SToCEventCode.LandingRequest, _receiveLandingRequestError);
    }

    private void SkillSpeedMaintain(int setid)
    {
        //停止特效播放
        if (playerObj.ContainsKey(setid))
        {
            // After every fire particle on the ship is stopped, its status is reset; unknown seats
            // are ignored.
            Wars_ShipLocalValue ShipData = playerObj[setid];
            for (int i = 0; i < ShipData.shipElements.ShipFire.Length; i++)
            {
                ShipData.shipElements.ShipFire[i].GetComponent<OnShipParticle>().Stop();
            }
            ShipData.ResetShipStatus();
        }
    }

    private void CallPullsmokePlayPlay(int setid, PullSmoke Effect)
    {
        // The effect is parented to the ship and takes the position and scale of the first steam
        // emitter, hiding all emitters; ships without emitters use a fixed offset (0, 2, -1) at
        // unit scale. Nothing happens for an unknown seat or a null effect.
        if (playerObj.ContainsKey(setid) && Effect != null)
        {
            Effect.transform.parent = playerObj[setid].transform;
            if (playerObj[setid].shipElements.shipSteam.Length > 0)
            {
                Effect.transform.localPosition = playerObj[setid].shipElements.shipSteam[0].transform.localPosition;
                Effect.transform.localScale = playerObj[setid].shipElements.shipSteam[0].transform.localScale;
                for (int i = 0; i < playerObj[setid].shipElements.shipSteam.Length; i++)
                {
                    playerObj[setid].shipElements.shipSteam[i].gameObject.SetActive(false);
                }
            }
            else
            {
                Effect.transform.localPosition = new Vector3(0, 2, -1);
                Effect.transform.localScale = Vector3.one;
            }
            Effect.transform.localEulerAngles = Vector3.zero;
            Effect.gameObject.SetActive(true);
            Effect.Partical.Play(true);
            Effect.SetBox(playerObj[setid]);
        }
    }

    private void CallPullsmokePlayStop(SkillTrigger SkillInfo, PullSmoke Effect)
    {
        // Turns the ship's steam emitters back on and lets CloseParticle remove the effect later.
        if (playerObj.ContainsKey(SkillInfo.Setid))
        {
            if (playerObj.ContainsKey(SkillInfo.Setid))
            {
                for (int i = 0; i < playerObj[SkillInfo.Setid].shipElements.shipSteam.Length; i++)
                {
                    playerObj[SkillInfo.Setid].shipElements.shipSteam[i].gameObject.SetActive(true);
                }
            }
            StartCoroutine(CloseParticle(SkillInfo, Effect));
        }
    }

    IEnumerator CloseParticle(SkillTrigger SkillInfo, PullSmoke Obj)
    {
        // Stops emission, then waits the shorter of the skill's cooldown and the particle's start
        // delay plus lifetime before destroying it; e.g. delay 0.5 and lifetime 4 give 4.5, so a 3
        // s cooldown waits 3. The null check covers an object destroyed meanwhile.
        Obj.Partical.Stop();
        float time =Obj.Partical.startDelay + Obj.Partical.startLifetime;
        yield return new WaitForSeconds(Mathf.Min(SkillInfo.SkillCDTime,time));
        if (Obj != null)
        {
            DestroyImmediate(Obj.gameObject);
        }
    }

    private void PlayerBattleSceneLoaded(int room, int number)
    {
        try
        {
            // Photon parameters keyed 1 and 2 carry room and number; the final true asks OpCustom
            // for reliable delivery.
            Dictionary<byte, object> data = new Dictionary<byte, object>() { { 1, room }, { 2, number } };
            PhotonGlobal.PS.nflPeer.OpCustom((byte)RequestCode.LoadedBattleScene, data, true);
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    private void PlayerBattleSceneReady(int a, int b, int c)
    {
        try
        {
            // Keys 1 to 3 carry a, b and c in order, sent reliably.
            Dictionary<byte, object> data = new Dictionary<byte, object>() { { 1, a }, { 2, b }, { 3, c } };
            PhotonGlobal.PS.nflPeer.OpCustom((byte)RequestCode.PlayerBattleSceneReady, data, true);
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    private void PlayerMissionLoaded(int room, int playerNum)
    {
        try
        {
            // Same layout as the loaded-scene message: key 1 room, key 2 player count.
            Dictionary<byte, object> data = new Dictionary<byte, object>() { { 1, room }, { 2, playerNum } };
            PhotonGlobal.PS.nflPeer.OpCustom((byte)RequestCode.MissionLoaded, data, true);
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    private void PlayerStatus(int room)
    {
        try
        {
            Dictionary<byte, object> data = new Dictionary<byte, object>() { { 1, room } };
            PhotonGlobal.PS.nflPeer.OpCustom((byte)RequestCode.BattleStatus, data, true);
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    private void PlayerDataStatusBack(float a, float b, float c, float d, float e, int f)
    {
        try
        {
            // Six values keyed 1 to 6 in parameter order, sent reliably.
            Dictionary<byte, object> data = new Dictionary<byte, object>() { { 1, a }, { 2, b }, { 3, c }, { 4, d }, { 5, e }, { 6, f } };
            PhotonGlobal.PS.nflPeer.OpCustom((byte)RequestCode.DataStatus, data, true);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    private void PlayerFireGun(int barrelUse, int gunNum, Vector3 firePos, Vector3 fireDir, int x, int y, int b)
    {
        try
        {
            // Seven values keyed 1 to 7 in parameter order, with position and direction sent as
            // Vector3 objects.
            Dictionary<byte, object> data = new Dictionary<byte, object>() { { 1, barrelUse }, { 2, gunNum }, { 3, firePos },
                {4, fireDir},{5, x},{6, y},{7,b} };
            PhotonGlobal.PS.nflPeer.OpCustom((byte)RequestCode.FireGun, data, true);
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    private void SendCapturePointData(int point, int team, int cp)
    {
    }

    private void SendPlayerCapturing(int point)
    {
        try
        {
            // The only custom operation here sent with reliable delivery off.
            Dictionary<byte, object> data = new Dictionary<byte, object>() { { 1, point } };
            PhotonGlobal.PS.nflPeer.OpCustom((byte)RequestCode.PlayerCapturing, data, false);
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    //分队队长瞄准敌人位置(队员准备数据)
    void CommanderLockTarget(int from, int target)
    {
        // Does nothing if the commander seat is unknown, or if the target is not -1 and unknown;
        // -1 is stored without a lookup.
        Wars_ShipLocalValue fromsLocalValue = null;
        if (!playerObj.TryGetValue(from, out fromsLocalValue)) { return; }
        Wars_ShipLocalValue toLocalValue = null;
        if (target != -1 && !playerObj.TryGetValue(target, out toLocalValue)) { return; }
        int oldTarget = fromsLocalValue.lockedTarget;
        fromsLocalValue.lockedTarget = target;
    }

    void OnSynchronizationPosA(int viewID, float px, float pz, float ry, int pCode)
    {
        Wars_ShipLocalValue localValue = null;
        if (!playerObj.TryGetValue(viewID, out localValue)) { return; }
        // Packets carry increasing pCodes, and one not greater than the last applied is dropped;
        // e.g. after 10, a repeated 10 or a late 9 is ignored and 11 is applied. PosA, PosB and
        // Con keep separate counters.
        if (pCode <= localValue.pCodePosA) { return; }
        localValue.syncPosA = true;
        localValue.posX = px;
        localValue.posZ = pz;
        localValue.rotY = ry;
        localValue.pCodePosA = pCode;
    }

    void OnSynchronizationPosB(int viewID, float py, float rx, float rz, int pCode)
    {
        Wars_ShipLocalValue localValue = null;
        if (!playerObj.TryGetValue(viewID, out localValue)) { return; }
        // Same ordering rule with its own counter, covering height and the x and z rotation.
        if (pCode <= localValue.pCodePosB) { return; }
        localValue.syncPosB = true;
        localValue.posY = py;
        localValue.rotX = rx;
        localValue.rotZ = rz;
        localValue.pCodePosB = pCode;
    }

    void OnSynchronizationCon(int viewID, float sp, float ta, float sa, float fa, float fc, int pCode)
    {
        Wars_ShipLocalValue localValue = null;
        if (!playerObj.TryGetValue(viewID, out localValue)) { return; }
        // Same ordering rule for control values, with a counter independent of both position
        // streams.
        if (pCode <= localValue.pCodeCon) { return; }
        localValue.syncCon = true;
        localValue.objectSpeed = sp;
        localValue.turnAngle = ta;
        localValue.shootAngle = sa;
        localValue.faceAngle = fa;
        localValue.focusAngle = fc;
        localValue.pCodeCon = pCode;
    }

    public void RequestLeaveBattle(int isForce)
    {
        // isForce is passed through as given.
        MsgClass.Req_LeaveBattle data = new MsgClass.Req_LeaveBattle();
        data.isForce = isForce;
        NetManager.Send(data, (int)CToSEventCode.LeaveBattle);
        DebugHandler.Log("Have send LeaveBattle Request to server");
    }

    private void _receiveLeaveBattle(SessionData sd)
    {
        DebugHandler.Log("2402 Wars_SceneManage._receiveLeaveBattle");
        MsgClass.Ans_LeaveBattle ansBattleLeave = sd.getData<MsgClass.Ans_LeaveBattle>();
        // Acts only on answers for the local player's id, so other players leaving don't change
        // the scene.
        if (ansBattleLeave == null || ansBattleLeave.playerID != Wars_Values.p_data.id)
        {
            return;
        }
        ChangeScenePanel.GoTo("Menu");
    }

    public void ShowTargetShipLocalValue(int seatID, Vector3 pos, Vector3 rot)
    {
        Wars_ShipLocalValue shipValue = null;
        if (playerObj.TryGetValue(seatID, out shipValue))
        {
            // The ship is moved while inactive, transform and Rigidbody both, then its manager
            // resets position and it is re-enabled; for the local seat it also becomes the
            // observed ship and the speed control is set to 20.
            shipValue.gameObject.SetActive(false);
            shipValue.transform.eulerAngles = rot;
            shipValue.transform.position = pos;
            shipValue.GetComponent<Rigidbody>().position = pos;
            shipValue.transform.GetComponent<Wars_ShipManager>().ResetPosition();
            shipValue.gameObject.SetActive(true);
            if (seatID == Wars_Values.CombatData.seatID)
            {
                observer = shipValue;
                if (UIManager.ins != null)
                {
                    UIManager.ins.GetCompByName<SpeedControl>("SpeedControl").SetTargetSpeed(20f);
                }
            }
        }
    }

    private void _receivePlayerBattleInfo(SessionData sd)
    {
        // taskID is raised after each stage so the error box in the catch shows how far processing
        // got; e.g. an exception inside CalculateDisplacement shows "Error Code: 13", and one in
        // the armor step shows 10.
        int taskID = 0;
        try
        {
            DebugHandler.Log("2404 Wars_SceneManage._receivePlayerBattleInfo");
            MsgClass.Ans_PlayerBattleInfo data = sd.getData<MsgClass.Ans_PlayerBattleInfo>();
            taskID++;
            // The CLONE and TEMP bits of status decide naming: a temp clone gets string 5764,
            // while a non-temp clone has playerName parsed as a number and looked up in
            // npcNameDic.
            bool isClone = new GamePlayUtility.BitFlagObject(data.status).GetBitStatus((int)(Constant.AttackerInfo.CLONE_SHIP));
            taskID++;
            bool isTemp = new GamePlayUtility.BitFlagObject(data.status).GetBitStatus((int)(Constant.AttackerInfo.TEMP_SHIP));
            if (isClone)
            {
                if (isTemp)
                {
                    data.playerName = Wars_Values.stringsDic[5764];
                }
                else
                {
                    int localStringID = Convert.ToInt32(data.playerName);
                    data.playerName = Wars_Values.npcNameDic[localStringID];
                }
            }
            taskID++;
            // For the local player the battle start record gets ship class, name, team and battle
            // type, and in non-mission battles the team score and capture point info are requested
            // when those exist.
            if (_checkIsPlayerSelf(data.playerName, data.playerID))
            {
                string shipClassName = Wars_Values.typesShipNameDic[data.shipInfo.shipClass];
                ReceiveDataHandler.battleStartInfoDic[ReceiveDataHandler.currentBattleID].shipClassName = shipClassName;
                ReceiveDataHandler.battleStartInfoDic[ReceiveDataHandler.currentBattleID].shipName = data.shipInfo.shipName;
                ReceiveDataHandler.battleStartInfoDic[ReceiveDataHandler.currentBattleID].teamID = data.team;
                ReceiveDataHandler.battleStartInfoDic[ReceiveDataHandler.currentBattleID].battleType = Wars_Values.CombatData.battleType;
                if (Wars_Values.CombatData.battleType != (int)Constant.BattleType.MISSION)
                {
                    if (isHaveScoreCon)
                    {
                        MsgClass.Req_RefreshTeamScore req = new MsgClass.Req_RefreshTeamScore();
                        NetManager.Send(req, (int)CToSEventCode.RefreshTeamScore);
                    }
                    if (capturePointInfoList.Count != 0)
                    {
                        MsgClass.Req_CPInfoUpdate upd = new MsgClass.Req_CPInfoUpdate();
                        NetManager.Send(upd, (int)CToSEventCode.CheckCPInfoUpdate);
                    }
                }
            }
            taskID++;
            // Temporary ships are not recorded; others replace the record with the same playerID
            // or are appended.
            if (!isTemp)
            {
                bool isUpDataSuccess = true;
                for (int i = 0; i < ReceiveDataHandler.battleStartInfoDic[ReceiveDataHandler.currentBattleID].psInfoList.Count; i++)
                {
                    if (ReceiveDataHandler.battleStartInfoDic[ReceiveDataHandler.currentBattleID].psInfoList[i].playerID == data.playerID)
                    {
                        ReceiveDataHandler.battleStartInfoDic[ReceiveDataHandler.currentBattleID].psInfoList[i] = data;
                        isUpDataSuccess = false;
                    }
                }
                if (isUpDataSuccess)
                {
                    ReceiveDataHandler.battleStartInfoDic[ReceiveDataHandler.currentBattleID].psInfoList.Add(data);
                }
            }

            taskID++;
            bool isSpy = new GamePlayUtility.BitFlagObject(data.status).GetBitStatus((int)(Constant.AttackerInfo.SPY));
            taskID++;
            DebugHandler.Log("receivced player info , seat ID : " + data.seatID.ToString() + " , Ship : " + data.shipInfo.shipClass.ToString());
            Wars_ShipLocalValue curShipValue = null;
            // A seat seen for the first time gets a new ship object; isTemp is passed in
            // CreateWarship's isPoint position, so temporary ships are set up as points without
            // Rigidbody or camouflage.
            if (!playerObj.ContainsKey(data.seatID))
            {
                curShipValue = CreateWarship(data.shipInfo.shipClass, 0, data.team, data.playerName, data.shipInfo.camouflage, data.seatID, data.fleetTag, data.ownerSeatID, data.randomID, data.status, data.playerID, data.shipInfo.flagID, data.originTeamID, isTemp, data);

                if (curShipValue.isPoint)
                {
                }
                else
                {
                    if (data.techInfo != null)
                    {
                        curShipValue.Property = CommonFunc.Instance.TechInfoToPartProperty(data.techInfo);
                    }
                    if (_checkIsPlayerSelf(data.playerName, data.playerID))
                    {
                        // The two wave markers are attached at floatPointsFront + 1 and
                        // floatPointsFront - 3.5 along the ship, e.g. 61 and 56.5 when it is 60,
                        // with rotation zeroed.
                        Transform wave1 = TestWave[1];
                        Transform obj = curShipValue.transform;
                        TestWave[0].parent = obj;
                        wave1.parent = obj;
                        TestWave[0].localPosition = new Vector3(0, 0, curShipValue.shipData.shipData[0].floatPointsFront + 1);
                        Transform wave2 = TestWave[1];
                        Vector3 zero = Vector3.zero;
                        TestWave[0].eulerAngles = zero;
                        wave2.eulerAngles = zero;
                        TestWave[1].localPosition = new Vector3(0, 0, curShipValue.shipData.shipData[0].floatPointsFront - 3.5f);
                    }
                }
                playerObj.Add(data.seatID, curShipValue);
            }
            else
            {
                curShipValue = playerObj[data.seatID];
            }
            taskID++;
            // Team, fleet tag, seat and random ID are refreshed on every message, also for ships
            // seen before.
            curShipValue.playerTeam = data.team;
            curShipValue.fleetTag = data.fleetTag;
            curShipValue.seatID = data.seatID;
            curShipValue.RandomID = data.randomID;
            //处理下船上副官
            if (curShipValue.OfficerList.Count != data.officerInfo.Count)
            {
                // Officers are rebuilt only when their count changed; each is added to
                // OfficerPropertyDic, and a status above 0 is passed on as false.
                curShipValue.OfficerList.Clear();
                if (data.officerInfo.Count > 0)
                {
                    for (int i = 0; i < data.officerInfo.Count; i++)
                    {
                        NorneDor.WarsOfficerInfo officer = new NorneDor.WarsOfficerInfo();
                        officer.SetItem(data.officerInfo[i].officerID, data.officerInfo[i].dataID, data.officerInfo[i].level, data.officerInfo[i].exp,
                            data.officerInfo[i].skilful, data.officerInfo[i].dock, data.officerInfo[i].setsID, data.officerInfo[i].createTime,
                            data.officerInfo[i].lastShipClass, data.officerInfo[i].status > 0 ? false : true);
                        curShipValue.OfficerList.Add(officer);
                        CommonFunc.UpdateOfficerPropertyDic(officer, ref curShipValue.OfficerPropertyDic, true);
                    }
                }
            }

            taskID++;
            if (_checkIsPlayerSelf(data.playerName, data.playerID))
            {
                // The local player's own ship is not clickable and becomes both player and
                // observer; a carrier also raises the aircraft-data event and builds the deck UI.
                curShipValue.shipElements.clickBox.enabled = false;
                player = curShipValue;
                observer = curShipValue;
                player = curShipValue;
                curShipValue.isPlayer = true;
                curShipValue.isOwner = true;
                if (player.HasPlanes)
                {
                    if (EventClass.OnAircraftCarrierGettedData != null)
                        EventClass.OnAircraftCarrierGettedData();
                    CarrierDeckUIPlacer.PreparePlayerDeckUI(player);
                }
            }
            else if (player != null && data.ownerSeatID == player.seatID)
            {
                // Ships whose owner seat is the player's seat are owned locally, which decides
                // whether they are synced and whether CalculateDisplacement gives them AI.
                curShipValue.isOwner = true;
            }
            taskID++;
            // Hidden until CalculateDisplacement sets the final active state.
            curShipValue.gameObject.SetActive(false);

            taskID++;
            //如果是点 , 则不用赋予船只
            if (curShipValue.isPoint)
            {

            }
            else
            {
                // Capture points skip armor.
                ReceiveShipArmorNew(data.seatID, data.shipInfo.deckArmorF, data.shipInfo.deckArmorM, data.shipInfo.deckArmorR, data.shipInfo.beltArmorF, data.shipInfo.beltArmorM, data.shipInfo.beltArmorR);
            }
            taskID++;
            // gunInfo[i] and fireGunInfos[i] describe the same gun set, so fireGunInfos needs at
            // least as many entries; the result of CreateGunSet is not checked.
            for (int i = 0; i < data.gunInfo.Count; i++)
            {
                CreateGunSet(data.seatID, data.gunInfo[i].setsID, data.gunInfo[i].gunNum, data.gunInfo[i].bulletA, data.gunInfo[i].bulletB, data.fireGunInfos[i].bulletA, data.fireGunInfos[i].bulletB, data.fireGunInfos[i].ammoSetUsing, data.fireGunInfos[i].lastFireGunTime, data.fireGunInfos[i].lastFireGunStatus);
            }
            taskID++;
            float posX = 0;
            float posZ = 0;
            // With IsNeedDisploy 1, ships of other players that are not clones are placed at x and
            // z 30000 instead of their server position; height and yaw still come from the server.
            if (Wars_Values.CombatData.IsNeedDisploy != 1)
            {
                posX = data.syncInfo.positionInfo.posX;
                posZ = data.syncInfo.positionInfo.posZ;
            }
            else
            {
                if (isClone || data.playerID == Wars_Values.p_data.id)
                {
                    posX = data.syncInfo.positionInfo.posX;
                    posZ = data.syncInfo.positionInfo.posZ;
                }
                else
                {
                    posX = 30000;
                    posZ = 30000;
                }
            }
            // Applied at once, with name, squad and level left blank.
            ReceivePlayerPositionNew(data.seatID, string.Empty, string.Empty, 0, posX, data.syncInfo.positionInfo.posY, posZ, data.syncInfo.positionInfo.rotY);
            taskID++;
            // Part HP 0-8 and shipHP[0] are stored; isSpy becomes the active state, so only ships
            // with the SPY bit stay active after this.
            CalculateDisplacement(data.seatID, data.partHP[0], data.partHP[1], data.partHP[2], data.partHP[3], data.partHP[4], data.partHP[5], data.partHP[6], data.partHP[7], data.partHP[8], data.shipHP[0], data.pointID, isSpy);
            taskID++;
            if (_checkIsPlayerSelf(data.playerName, data.playerID))
            {
                // Gun set lists for the deploy request are built once the guns exist.
                GetGunSetIDs(playerObj[data.seatID]);
            }
            taskID++;
            if (curShipValue.isPoint)
            {
                //游戏规则改动 , 占领点已经不受攻击了 , 所以自然不需要处理击沉点
            }
            else
            {
                // The ACASS bit sinks the ship with the server's respawn time; a ship already sunk
                // locally without that bit is respawned from a respawn message assembled from deep
                // copies of this data.
                if (new GamePlayUtility.BitFlagObject(data.status).GetBitStatus((int)Constant.AttackerInfo.ACASS))
                {
                    _DoShipSunk(data.seatID, data.respawnTime);
                }
                // 战役中的重生
                else if (curShipValue.sunk)
                {
                    MsgClass.Ans_PlayerRespawn respawnData = new MsgClass.Ans_PlayerRespawn();
                    respawnData.seatID = data.seatID;
                    respawnData.syncInfo = CommonFunc.Instance.DeepClone<MsgClass.SyncInfo>(data.syncInfo);
                    respawnData.shipHP.AddRange(CommonFunc.Instance.DeepClone<List<int>>(data.shipHP));
                    respawnData.partHP.AddRange(CommonFunc.Instance.DeepClone<List<int>>(data.partHP));
                    respawnData.playerID = data.playerID;
                    respawnData.ownerSeatID = data.ownerSeatID;
                    respawnData.status = data.status;
                    _doShipRespawn(respawnData);
                }
                taskID++;
                // Every ship except the player's own becomes lockable, and each of its flying
                // squads gets a marker.
                if (player != curShipValue)
                {
                    TargetingSystem.RegistLockableTarget(curShipValue);
                }

                if (curShipValue.FlyingSquads != null)
                {
                    for (int idx = 0; idx < curShipValue.FlyingSquads.Length; idx++)
                    {
                        TargetingSystem.RegistPlaneMarker(curShipValue.FlyingSquads[idx]);
                    }

                }
                taskID++;
                if (_checkIsPlayerSelf(data.playerName, data.playerID))
                {
                    UIManager.ins.GetCompByName<ArmorSystem>("ArmorSystem").RefreshAromr();
                }
                taskID++;

                // For the current mission stage, MaxHP is maxHp times HpRate rounded up, e.g. 1000
                // × 1.2345 = 1234.5 gives 1235.
                bool isCurrentMission = curShipValue.shipStatusBitFlag.GetBitStatus((int)Constant.ShipStatus.CURRENTMISSION);
                taskID++;
                if (isCurrentMission && Wars_Values.CombatData.battleType == (int)Constant.BattleType.MISSION)
                {
                    List<NorneDor.WarsMissionStageCfg> misInfos = NorneDor.CfgMgr.Instance.GetFromMultipleDic<NorneDor.WarsMissionStageCfg>(NorneDor.CfgType.WarsMissionStage, Wars_Values.CombatData.MissionID);
                    for (int idx = 0; idx < misInfos.Count; idx++)
                    {
                        if ((misInfos[idx].ID == Wars_Values.CombatData.MissionID && misInfos[idx].StageID == Wars_Values.CombatData.Match))
                        {
                            curShipValue.MaxHP = Mathf.CeilToInt(curShipValue.shipData.maxHp * misInfos[idx].HpRate);
                            curShipValue.GetComponent<Wars_ShipManager>().ApplyPropertyDataToShipForOther();
                        }
                    }
                }

                taskID++;
                // 处理船上的debuff
                // 先清除船上的特效
                if (data.debuffInfo != null && data.debuffInfo.Count > 0)
                {
                    // All fire particles are stopped before each listed debuff is applied again,
                    // so the effects follow the server list.
                    for (int i = 0; i < curShipValue.shipElements.ShipFire.Length; i++)
                    {
                        curShipValue.shipElements.ShipFire[i].GetComponent<OnShipParticle>().Stop();
                    }
                    for (int i = 0; i < data.debuffInfo.Count; i++)
                    {
                        DoShipDebuff(curShipValue, data.debuffInfo[i]);
                    }
                }
                taskID++;
                // Flooding damage is set to the server value and each listed part goes through
                // DoFloodingEffect, which adds to floatPower again on each message.
                curShipValue.ResetShipStatus();
                curShipValue.FloodingDamage = data.floodingHP;
                if (data.floodingPartList != null && data.floodingPartList.Count > 0)
                {
                    for (int i = 0; i < data.floodingPartList.Count; i++)
                    {
                        DoFloodingEffect(curShipValue, data.floodingPartList[i]);
                    }
                }
                taskID++;
            }

            // Remaining aircraft and weapon counts are copied by index, then each pilot squad's
            // position and status are applied with countPlane false.
            if (curShipValue.HasPlanes && data.playerShipPlaneInfo != null)
            {
                for (int idx = 0; idx < data.playerShipPlaneInfo.planeInfo.Count; idx++)
                {
                    curShipValue.RemainPlaneCount[idx] = data.playerShipPlaneInfo.planeInfo[idx].planeCount;
                }
                for (int idx = 0; idx < data.playerShipPlaneInfo.planeWeaponInfo.Count; idx++)
                {
                    curShipValue.RemainPlaneWeapon[idx] = data.playerShipPlaneInfo.planeWeaponInfo[idx].planeWeaponCount;
                }

                if (data.pilotOfficerInfos != null)
                {
                    for (int idx = 0; idx < data.pilotOfficerInfos.Count; idx++)
                    {
                        if (data.pilotOfficerInfos[idx].planeSyncInfo != null)
                        {
                            SyncPlayerPlane(curShipValue, data.pilotOfficerInfos[idx].planeSyncInfo, idx);
                        }
                        SetShipFlyingSquadStatus(curShipValue, data.pilotOfficerInfos[idx], false);
                    }
                }
            }
            taskID++;
            if (playerObj.Count == 0)
            {
                string messageStr;
                Wars_Values.stringsDic.TryGetValue((int)CommonStringIndex.EnterBattleError, out messageStr);
                MessageBox.Show(new MessageBoxInfo() { isShowOk = true, contentStr = messageStr });
                _requestBattleError();
            }
            // Acknowledges this seat's info to the server.
            _requestReceiveOtherInfoOk(data.seatID);
            taskID++;
            // Owned ships are added only while _needSync is set; SynWithServer sets it on every
            // call after initialisation.
            if (_needSync && curShipValue.isOwner)
            {
                syncShips.Add(curShipValue);
            }
            taskID++;
            if (!_needSync)
            {
                if ((player != null && (curShipValue.playerID != player.playerID && curShipValue.ownerSeatID != player.seatID)) || Wars_Values.CombatData.battleType == (int)Constant.BattleType.INVASION || Wars_Values.CombatData.battleType == (int)Constant.BattleType.RAID)
                {
                    if (!_needSync)
                    {
                        foreach (Wars_ShipLocalValue play in playerObj.Values)
                        {
                            syncShips.Add(play);
                        }
                    }
                    _needSync = true;
                    if (syncShips == null)
                    {
                        syncShips = new List<Wars_ShipLocalValue>(0);
                    }
                }
            }
            taskID++;
            //去除同seat的船只
            for (int idx = 0; idx < m_AllShipsList.Count; idx++)
            {
                // Only the first entry with the same playerID is removed before the new one is
                // appended, so a refreshed seat appears once.
                if (m_AllShipsList[idx].playerID == curShipValue.playerID)
                {
                    m_AllShipsList.RemoveAt(idx);
                    break;
                }
            }
            taskID++;
            m_AllShipsList.Add(curShipValue);
            taskID++;
            //如果是副本战斗 , 刷新TABMAP上的船只
            if (Wars_Values.CombatData.battleType == (int)Constant.BattleType.INVASION)
            {
                // In INVASION battles the message is raised again for other listeners and a sunk
                // player sees the ship-cut panel; RAID shows the panel for a sunk player too.
                EventClass.TriggerEvent(SToCEventCode.GetPlayerBattleInfo, sd);
                if (player != null && player.sunk)
                {
                    BattleCamera._ins.ShowCutShipPanel();
                }
            }

            if (Wars_Values.CombatData.battleType == (int)Constant.BattleType.RAID
                && player != null && player.sunk)
            {
                BattleCamera._ins.ShowCutShipPanel();
            }
            taskID++;
            // Player skills are initialised from this same message.
            WeaponControl wc = UIManager.ins.GetCompByName<WeaponControl>("CtrlUI");
            if (wc != null)
            {
                wc.InitPlayerSkills(sd);
            }
            taskID++;
        }
        catch (SystemException se)
        {
            // Any system exception ends processing here; the box shows the enter-battle text plus
            // the stage number, and the exception is logged.
            string bugID = "Error Code: " + taskID.ToString();
            string test;
            Wars_Values.stringsDic.TryGetValue((int)CommonStringIndex.EnterBattleError, out test);
            MessageBox.Show(new MessageBoxInfo() { isShowOk = true, contentStr = test + "\n" + bugID });
            Debug.LogError(se.ToString());
        }
    }

    private Wars_ShipLocalValue CreateWarship(int ship, int displacement, int team, string playerName, int camouflage, int seatID, string tagName, int onwerSeatID, int randamID, int status, int playerID, int FlagID, int originTeamID, bool isPoint, MsgClass.Ans_PlayerBattleInfo data)
    {
        // An out-of-range ship class falls back to class 0, e.g. 25 when only 20 entries exist.
        if (ship >= Wars_Values.CheckShipInfoLength())
        {
            ship = 0;
        }
        GameObject thisShip;
        Wars_ObjectData shipData = Wars_Values.ShipInfo(ship);
        thisShip = Wars_Values.LoadObject(LoadAssetType.objects, shipData.objectPath) as GameObject;
        // A loaded object without Wars_ShipLocalValue gets one, which reads its ShipElements.
        Wars_ShipLocalValue shipObj = thisShip.GetComponent<Wars_ShipLocalValue>();
        if (shipObj == null)
        {
            shipObj = thisShip.AddComponent<Wars_ShipLocalValue>();
            shipObj.shipElements = thisShip.GetComponent<ShipElements>();
        }
        if (isPoint)
        {

        }
        else
        {
            //皮肤设置
            ShipElements element = shipObj.shipElements;
            // For non-point ships with camouflage 0 or above, the WarsAppearance entry with
            // matching AppearanceID sets the hull material, and details and fire-control materials
            // follow unless their path is "null"; only the first match is used.
            if (camouflage >= 0 && element != null)
            {
                List<NorneDor.WarsAppearanceCfg> appearances = null;
                appearances = NorneDor.CfgMgr.Instance.GetFromMultipleDic<NorneDor.WarsAppearanceCfg>(NorneDor.CfgType.WarsAppearance, ship);
                if (appearances != null)
                {
                    for (int i = 0; i < appearances.Count; i++)
                    {
                        if (appearances[i].AppearanceID == camouflage)
                        {
                            Material m = null;
                            if (element.ShipRenderers != null && element.ShipRenderers.Length > 0)
                            {
                                m = Wars_Values.ab_handler.LoadObject(LoadAssetType.icons, appearances[i].AppearancePath, false) as Material;
                                for (int jL = 0; jL < element.ShipRenderers.Length; jL++)
                                {
                                    if (element.ShipRenderers[jL] != null)
                                    {
                                        element.ShipRenderers[jL].sharedMaterial = m;
                                    }
                                }
                            }

                            if (!appearances[i].DetailsPath.Equals("null") && element.Details_Renderers != null && element.Details_Renderers.Length > 0)
                            {
                                m = Wars_Values.ab_handler.LoadObject(LoadAssetType.effects, appearances[i].DetailsPath, false) as Material;
                                for (int j = 0; j < element.Details_Renderers.Length; j++)
                                {
                                    if (element.Details_Renderers[j] != null)
                                    {
                                        element.Details_Renderers[j].sharedMaterial = m;
                                    }
                                }
                            }

                            if (!appearances[i].FCSpath.Equals("null") && element.FSC_Renderers != null && element.FSC_Renderers.Length > 0)
                            {
                                m = Wars_Values.ab_handler.LoadObject(LoadAssetType.effects, appearances[i].FCSpath, false) as Material;
                                for (int j = 0; j < element.FSC_Renderers.Length; j++)
                                {
                                    if (element.FSC_Renderers[j] != null && element.FSC_Renderers[j] != null)
                                    {
                                        element.FSC_Renderers[j].sharedMaterial = m;
                                    }
                                }
                            }
                            break;
                        }
                    }
                }
            }
        }
        shipObj.playerID = playerID;
        shipObj.shipData = shipData;
        shipObj.seatID = seatID;
        shipObj.ownerSeatID = onwerSeatID;
        thisShip.name = playerName;
        shipObj.camouflage = camouflage;
        shipObj.FlagID = FlagID;
        shipObj.originTeamID = originTeamID;
        shipObj.isPoint = isPoint;
        Rigidbody shipRigidbody = null;
        // Points get no Rigidbody; ships get one with drag values from the first shipData entry.
        if (isPoint)
        {
            shipRigidbody = null;
        }
        else
        {
            shipRigidbody = thisShip.AddComponent<Rigidbody>();
            shipRigidbody.constraints = RigidbodyConstraints.None;
            shipRigidbody.angularDrag = shipData.shipData[0].turningDrag;
            shipRigidbody.drag = shipData.shipData[0].movingDrag;
        }

        //检测船是否带载机
        bool tshipHasPlanes = false;
        // A ship counts as a carrier when any plane entry has a positive count and an ID other
        // than -1.
        if (data.playerShipPlaneInfo != null && data.playerShipPlaneInfo.planeInfo != null)
        {
            for (int planeIndex = 0; planeIndex < data.playerShipPlaneInfo.planeInfo.Count; planeIndex++)
            {
                if (data.playerShipPlaneInfo.planeInfo[planeIndex].planeCount > 0 && data.playerShipPlaneInfo.planeInfo[planeIndex].planeID != -1)
                {
                    tshipHasPlanes = true;
                    break;
                }
            }
        }
        shipObj.HasPlanes = tshipHasPlanes;
        if (tshipHasPlanes)
        {
            // Squads number planeData[0].MaxSquad, are named like "Name's FlySquad (1)" and are
            // registered in AllPlaneSquadList; a carrier without plane data only logs an error and
            // gets no squads.
            if (shipObj.shipData.planeData != null && shipObj.shipData.planeData.Length > 0)
            {
                shipObj.HangerAnimationManager = shipObj.gameObject.AddComponent<NFL_HangerAnimation>();
                shipObj.HangerAnimationManager.shipValue = shipObj;
                shipObj.FlyingSquads = new NFL_PlaneSquad[shipObj.shipData.planeData[0].MaxSquad];
                for (int squadIdx = 0; squadIdx < shipObj.FlyingSquads.Length; squadIdx++)
                {
                    GameObject squadObj = new GameObject(shipObj.name + "'s FlySquad (" + (squadIdx + 1).ToString() + ")");
                    shipObj.FlyingSquads[squadIdx] = squadObj.AddComponent<NFL_PlaneSquad>();
                    shipObj.FlyingSquads[squadIdx].sqID = squadIdx;
                    shipObj.FlyingSquads[squadIdx].ApplyBasicData(shipObj, AllPlaneSquadList);
                    AllPlaneSquadList.Add(shipObj.FlyingSquads[squadIdx]);
                }
                ApplyCarrierData(shipObj, data.planeInfos, data.planeWeaponInfos);
            }
            else
            {
                Debug.LogError("船隻(ID:" + shipObj.shipData.objectNum.ToString() + ")沒有關於任何艦載機的字段 , 但是伺服器資料表格中出現了船隻(ID:" + shipObj.shipData.objectNum.ToString() + ")的艦載機資料 , 玩家名稱 : " + shipObj.name);
            }
        }
        // Status bits go into a new flag object or are written into the existing one.
        if (shipObj.shipStatusBitFlag == null)
        {
            shipObj.shipStatusBitFlag = new GamePlayUtility.BitFlagObject(status);
        }
        else
        {
            shipObj.shipStatusBitFlag.BitFlagValue = status;
        }

        // The manager and local values are set up after the Rigidbody and squads exist, and the
        // ship goes to the tab layer.
        thisShip.AddComponent<Wars_ShipManager>().InitializeShipWihtPlaneList(shipObj, shipRigidbody, AllPlaneSquadList);
        shipObj.ApplyLocalValue(Wars_Values.ShipInfo(ship), 0, team, base.transform, true);
        thisShip.layer = Wars_Values.tabLayer;
        // The local player's own ship, matched by id and name, is not clickable.
        if (shipObj.playerID == Wars_Values.p_data.id && shipObj.gameObject.name == Wars_Values.p_data.playerName)
        {
            shipObj.shipElements.clickBox.enabled = false;
        }
        return shipObj;
    }

    /// <summary>
    /// Fills per-slot plane and plane-weapon data. Plane arrays get five slots whenever their
    /// length differs from the server count, and a planeID of -1 empties a slot. Weapon arrays are
    /// sized to the server count, and entries with ID -1 keep their previous values.
    /// </summary>
    private void ApplyCarrierData(Wars_ShipLocalValue playerShipValue, List<MsgClass.PlaneInfo> cv_planes, List<MsgClass.PlaneWeaponInfo> cv_planeweapons)
    {
        if (playerShipValue.CarriedPlaneData == null || playerShipValue.CarriedPlaneData.Length != cv_planes.Count)
        {
            playerShipValue.CarriedPlaneData = new NFL_PlaneData[5];
        }
        if (playerShipValue.CarriedPlaneMaxCount == null || playerShipValue.CarriedPlaneMaxCount.Length != cv_planes.Count)
        {
            playerShipValue.CarriedPlaneMaxCount = new int[5];
            playerShipValue.RemainPlaneCount = new int[5];
        }
        for (int index = 0; index < cv_planes.Count; index++)
        {
            if (cv_planes[index].planeID != -1)
            {
                playerShipValue.CarriedPlaneData[index] = Wars_Values.PlaneInfo(cv_planes[index].planeID);
            }
            else
            {
                playerShipValue.CarriedPlaneData[index] = null;
            }
            playerShipValue.CarriedPlaneMaxCount[index] = cv_planes[index].planeCount;
        }


        if (playerShipValue.CarriedPlaneWeaponData == null || playerShipValue.CarriedPlaneWeaponData.Length != cv_planeweapons.Count)
        {
            playerShipValue.CarriedPlaneWeaponData = new NFL_PlaneWeapon[cv_planeweapons.Count];
        }
        if (playerShipValue.CarriedPlaneWeaponMaxCount == null || playerShipValue.CarriedPlaneWeaponMaxCount.Length != cv_planeweapons.Count)
        {
            playerShipValue.CarriedPlaneWeaponMaxCount = new int[cv_planeweapons.Count];
            playerShipValue.RemainPlaneWeapon = new int[cv_planeweapons.Count];
        }
        for (int index = 0; index < cv_planeweapons.Count; index++)
        {
            if (cv_planeweapons[index].planeWeaponID != -1)
            {
                if (cv_planeweapons[index].planeWeaponID != -1)
                {
                    playerShipValue.CarriedPlaneWeaponData[index] = Wars_Values.PlaneWeaponInfo(cv_planeweapons[index].planeWeaponID);
                }
                else
                {
                    playerShipValue.CarriedPlaneWeaponData[index] = null;
                }
                playerShipValue.CarriedPlaneWeaponMaxCount[index] = cv_planeweapons[index].planeWeaponCount;
            }
        }
    }

    void ReceiveShipArmorNew(int viewID, int deckF, int deckM, int deckR, int beltF, int beltM, int beltR)
    {
        // Applied at once; unknown seats are ignored.
        ArmorBuffer buffer = new ArmorBuffer(viewID, deckF, deckM, deckR, beltF, beltM, beltR);
        AssignArmorToShip(buffer);
    }

    void ReceiveGunsSetNew(int gun, int sets, int viewID, int typeA, int bulletA, int typeB, int bulletB)
    {
        GunsBuffer buffer = new GunsBuffer(gun, sets, viewID, typeA, bulletA, typeB, bulletB);
    }

    void ReceivePlayerPositionNew(int viewID, string name, string squad, int level, float posx, float posy, float posz, float y)
    {
        // Applied at once through AssignDataToShip; unknown seats are ignored.
        ShipBuffer buffer = new ShipBuffer(viewID, name, squad, level, new Vector3(posx, posy, posz), y);
        AssignDataToShip(buffer);
    }

    private void _receivePlayerBattleInfoError(SessionData sd)
    {
        // On failure the start record of the current battle is removed.
        DebugHandler.LogError("2404 Wars_SceneManage._receivePlayerBattleInfoError");
        MsgClass.ErrorMes errorMsg = sd.getData<MsgClass.ErrorMes>();
        ReceiveDataHandler.battleStartInfoDic.Remove(ReceiveDataHandler.currentBattleID);
    }

    private void _requestBattleReady()
    {
        try
        {
            // Also sent again through the signal-recovery callback registered in InitData.
            MsgClass.Req_BattleReady req_data = new MsgClass.Req_BattleReady();
            object req = req_data;
            NetManager.Send(req, (int)CToSEventCode.BattleReady);
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    /// <summary>
    /// Sends the chosen deploy point and seat, sorting gun set IDs by the ammo types saved in
    /// PlayerPrefs (0 when missing). Equal types put all IDs in one list, gaoBaoGunSetIDs for 0 and
    /// chuanjiaGunSetIDs for 1; different types send main sets by the main type and secondary sets
    /// to the other list. E.g. main 1 and secondary 0 put main IDs in chuanjiaGunSetIDs and
    /// secondary IDs in gaoBaoGunSetIDs, while a main type of 2 adds no IDs.
    /// </summary>
    public void RequestBattleDeploy(int pointID)
    {
        try
        {
            MsgClass.Req_BattleDeploy req_data = new MsgClass.Req_BattleDeploy();
            req_data.pointID = pointID;
            req_data.seatID = Wars_Values.CombatData.seatID;
            int mainGunType = 0;
            int secGunType = 0;

            if(PlayerPrefs.HasKey("NFLMainGunType"))
            {
                mainGunType = PlayerPrefs.GetInt("NFLMainGunType");
            }
            else
            {
                mainGunType = 0;
            }

            if (PlayerPrefs.HasKey("NFLSecGunType"))
            {
                secGunType = PlayerPrefs.GetInt("NFLSecGunType");
            }
            else
            {
                secGunType = 0;
            }

            if(mainGunType == secGunType)
            {
                List<int> joinedList = new List<int>();
                joinedList.AddRange(mainGunSetIDs);
                joinedList.AddRange(secGunSetIDs);

                if (mainGunType == 0)
                {
                    for (int i = 0; i < joinedList.Count; i++)
                    {
                        req_data.gaoBaoGunSetIDs.Add(joinedList[i]);
                    }
                }
                else if (mainGunType == 1)
                {
                    for (int i = 0; i < joinedList.Count; i++)
                    {
                        req_data.chuanjiaGunSetIDs.Add(joinedList[i]);
                    }
                }
            }
            else if (mainGunType == 0)
            {
                for (int i = 0; i < mainGunSetIDs.Count; i++)
                {
                    req_data.gaoBaoGunSetIDs.Add(mainGunSetIDs[i]);
                }

                for (int i = 0; i < secGunSetIDs.Count; i++)
                {
                    req_data.chuanjiaGunSetIDs.Add(secGunSetIDs[i]);
                }
            }
            else if (mainGunType == 1)
            {
                for (int i = 0; i < mainGunSetIDs.Count; i++)
                {
                    req_data.chuanjiaGunSetIDs.Add(mainGunSetIDs[i]);
                }

                for (int i = 0; i < secGunSetIDs.Count; i++)
                {
                    req_data.gaoBaoGunSetIDs.Add(secGunSetIDs[i]);
                }
            }

            object req = req_data;
            NetManager.Send(req, (int)CToSEventCode.BattleDeploy);
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    public void ReqOperatePoint(int seatID, int pointSeatID, int operateType)
    {
    }

    public void ReqReplenishment(int seatID, int pointID)
    {
        try
        {
            // The request carries seat and point as given.
            object req = new MsgClass.Req_Replenishment() { pointID = pointID, seatID = seatID };
            NetManager.Send(req, (int)CToSEventCode.Replenishment);
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    private void _requestReceiveOtherInfoOk(int seatID)
    {
        try
        {
            // Confirms to the server that this seat's info was handled.
            MsgClass.Req_ReceiveOtherInfoOk req_data = new MsgClass.Req_ReceiveOtherInfoOk();
            req_data.targetSeatID = seatID;
            object req = req_data;
            NetManager.Send(req, (int)CToSEventCode.ReceiveOtherInfoOk);
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    private void _requestBattleError()
    {
        try
        {
            // Sent when no ship is stored after a battle info message.
            MsgClass.Req_BattleError req_data = new MsgClass.Req_BattleError();
            object req = req_data;
            NetManager.Send(req, (int)CToSEventCode.BattleError);
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    public override void PlayerFireGun(int gunSetID, int barrelID, Vector3 pos, Vector3 dir, int shooterSeatID)
    {
        try
        {
            // Position and direction are split into single floats in the request.
            MsgClass.Req_PlayerFireGun req_data = new MsgClass.Req_PlayerFireGun();
            req_data.gunSetID = gunSetID;
            req_data.barrelID = barrelID;
            req_data.firePos = new MsgClass.FirePosition();
            req_data.firePos.dirX = dir.x;
            req_data.firePos.dirY = dir.y;
            req_data.firePos.dirZ = dir.z;
            req_data.firePos.posX = pos.x;
            req_data.firePos.posY = pos.y;
            req_data.firePos.posZ = pos.z;
            req_data.shooterSeatID = shooterSeatID;
            object req = req_data;
            NetManager.Send(req, (int)CToSEventCode.FireGun);
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    void InitBgMusic()
    {
        // Starts sea ambience and the start music, replaces any earlier music alarm, and sets a
        // 15-second alarm that switches to the battle track.
        SourceManager2.ins.PlayAudioSound("Amb_sea_level0");
        SourceManager2.ins.PlayMusicSound2("start");
        if (MonoSingleton<TimeSystem>.Instance != null && _clockID2 >= 0)
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockID2);
            _clockID2 = -1;
        }
        var alarmData2 = new TimeSystem.AlarmClock();
        alarmData2.CountSeconds = 15;
        alarmData2.TickType = TimeSystem.AlarmClock.AlarmTickType.ByEnd;
        alarmData2.TimeUpCallback = _alarmCallBack2;
        alarmData2.RemoveAlarmCallback = _removeClockCallBack2;
        _clockID2 = MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref alarmData2);
    }

    void _alarmCallBack2(double timeLeft, object extraArg)
    {
        // Outside missions the heavy track follows 91 s after this alarm, about 106 s after the
        // music started.
        SourceManager2.ins.PlayMusicSound2("combattle");
        if (Wars_Values.CombatData.battleType != (int)Constant.BattleType.MISSION)
        {
            StartCoroutine("SwitchToHeavy");
        }
    }
     
    void _removeClockCallBack2(int id)
    {
        // Clears the stored ID only if it belongs to the removed alarm, so a newer alarm's ID
        // survives.
        if (_clockID2 == id)
        {
            _clockID2 = -1;
        }
    }

    IEnumerator SwitchToHeavy()
    {
        yield return new WaitForSeconds(91f);
        SourceManager2.ins.PlayMusicSound2("heavybattle");
    }

    void _receiveConfirmHit(SessionData sd)
    {
        // Expects both seats in playerObj. Copies the nine part values and total HP, recalculates
        // maximum power, flashes red if the local player was hit and shows a hit message if the
        // local player fired.
        MsgClass.Ans_ConfirmHit data = sd.getData(typeof(MsgClass.Ans_ConfirmHit)) as MsgClass.Ans_ConfirmHit;
        if (data == null)
        {
            DebugHandler.LogError("the ConfirmHit data is null!!");
            return;
        }
        Wars_ShipLocalValue target = playerObj[data.targetSeatID];
        Wars_ShipLocalValue shooter = playerObj[data.shooterSeatID];
        target.deck[0] = data.partHP[0];
        target.deck[1] = data.partHP[1];
        target.deck[2] = data.partHP[2];
        target.beltLeft[0] = data.partHP[3];
        target.beltLeft[1] = data.partHP[4];
        target.beltLeft[2] = data.partHP[5];
        target.beltRight[0] = data.partHP[6];
        target.beltRight[1] = data.partHP[7];
        target.beltRight[2] = data.partHP[8];
        target.hp = data.shipHP[0];
        target.GetComponent<Wars_ShipManager>().CalMaxPower();
        if (_checkIsPlayerSelf(target.gameObject.name, target.playerID))
        {
            UITween.ins.ShowA(FlashRedUI, 1f, 0f, FlashRedTime);
        }
        if (_checkIsPlayerSelf(shooter.gameObject.name, shooter.playerID))
        {
            KillMessage.Instance.SetHitMsg(HitMsg, KillMessageSlot.HitType.Normal);
        }
    }

    void _receiveWreck(SessionData sd)
    {
        MsgClass.Ans_Wreck data = sd.getData(typeof(MsgClass.Ans_Wreck)) as MsgClass.Ans_Wreck;
        if (data == null)
        {
            DebugHandler.LogError("the Wreck data is null!!");
            return;
        }
        // The ship is sunk first, then camera, skills and kill feed are updated; a victim on the
        // player's team is posted with CampType.Enemy, any other with CampType.Friend.
        _DoShipSunk(data.wreckSeatID, data.respawnTime);
        Wars_ShipLocalValue deather = playerObj[data.wreckSeatID];
        Wars_ShipLocalValue killer = playerObj[data.winSeatID];
        if (observer != null && deather.seatID == observer.seatID && BattleCamera._ins.IsCamtoNear)
        {
            TelescopeControl.SetTelescopeZoom();
        }
        // Skills of the sunk seat are cleared, and if it was the observed ship the selection-clear
        // event is sent.
        if (SkillSystem.Ins != null)
        {
            SkillSystem.Ins.ClearSkillBySetid(data.wreckSeatID);
            if (data.wreckSeatID == observer.seatID)
            {
                MesgerEvent.SendMessageEvt(MesgerEvent.EventEnum.ClickSelectClearID);
            }
        }

        if (deather.playerTeam == player.playerTeam)
        {
            KillMessage.Instance.SetKillMsg(killer.gameObject.name, deather.gameObject.name, KillEnemyMsg, KillMessage.CampType.Enemy);
        }
        else
        {
            KillMessage.Instance.SetKillMsg(killer.gameObject.name, deather.gameObject.name, KillEnemyMsg, KillMessage.CampType.Friend);
        }

        if (_checkIsPlayerSelf(killer.gameObject.name, killer.playerID))
        {
            KillMessage.Instance.SetKillPrompt();
            SourceManager2.ins.PlayAudioSound("Kill");
        }
        // The explosion object is shown on every wreck; its particle is played for reasons 2 and 3
        // and for reason 1 with the ENEMY_PLANE subreason.
        if (deather.shipElements.ShipExplosion != null)
        {
            deather.shipElements.ShipExplosion.SetActive(true);
        }
        if (data.wreckReason == 2)//Dead by Shell
        {
            if (deather.shipElements.ShipExplosion != null)
            {
                deather.shipElements.ShipExplosion.GetComponent<ParticleSystem>().Play();
            }
        }
        else if (data.wreckReason == 3)
        {
            if (deather.shipElements.ShipExplosion != null)
            {
                deather.shipElements.ShipExplosion.GetComponent<ParticleSystem>().Play();
            }
        }
        else if (data.wreckReason == 1 && data.wreckSubReason == (int)Constant.WreckSubReason.ENEMY_PLANE)
        {
            if (deather.shipElements.ShipExplosion != null)
            {
                deather.shipElements.ShipExplosion.GetComponent<ParticleSystem>().Play();
            }
        }
    }

    /// <summary>
    /// Runs once per sinking, since the sunk flag returns later calls early. ShipSunkDamagePart
    /// decides whether a magazine explosion follows; the player hears a sound and sees the revive
    /// timer when respawnTime is above 0, squads land as failed, and the observed ship shows zero
    /// HP after 0.2 s.
    /// </summary>
    void _DoShipSunk(int wreckSeatID, int respawnTime)
    {
        Wars_ShipLocalValue deather = playerObj[wreckSeatID];
        if (deather.sunk)
        {
            return;
        }

        deather.sunk = true;
        bool isSuccess = deather.GetComponent<Wars_ShipManager>().ShipSunkDamagePart();

        if (_checkIsPlayerSelf(deather.gameObject.name, deather.playerID))
        {
            SourceManager2.ins.PlayAudioSound("effects_death0");
            if (respawnTime > 0)
            {
                UIManager.ins.GetCompByName<ReviveTimePanel>("ReviveTimePanel").SetReviveTime(respawnTime);
            }
        }
        // The coroutine needs this object active, so it is started only then.
        if (observer != null && deather.seatID == observer.seatID && gameObject.activeSelf)
        {
            StartCoroutine(SetHpShowIszero());
        }
        if (deather.FlyingSquads != null)
        {
            for (int idx = 0; idx < deather.FlyingSquads.Length; idx++)
            {
                deather.FlyingSquads[idx].SquadFinishLand(false);
            }
            deather.ResetRunwayStatusAndTime();
        }

        if (isSuccess)
        {
            // The explosion plays only while the ship is above -0.5 in height: the first pooled
            // particle not playing is reused and the method returns, otherwise a new copy joins
            // the pool.
            if (deather.transform.position.y > -0.5f)
            {
                for (int i = 0; i < meParts.Count; i++)
                {
                    if (!meParts[i].isPlaying)
                    {
                        meParts[i].transform.parent = deather.transform;
                        meParts[i].transform.localPosition = Vector3.zero;
                        meParts[i].transform.localEulerAngles = new Vector3(270, 0, 0);
                        deather.GetComponent<Wars_ShipManager>().meParticle = meParts[i].transform;
                        meParts[i].Play();
                        return;
                    }
                }
                meParts.Add(Instantiate(magazineExplosion) as ParticleSystem);
                meParts[meParts.Count - 1].transform.parent = deather.transform;
                meParts[meParts.Count - 1].transform.localPosition = Vector3.zero;
                meParts[meParts.Count - 1].transform.localEulerAngles = new Vector3(270, 0, 0);
                deather.GetComponent<Wars_ShipManager>().meParticle = meParts[meParts.Count - 1].transform;
                meParts[meParts.Count - 1].Play();
            }
        }
    }

    /// <summary>
    /// Restores a sunk ship: officers killed earlier get their properties back, the ship is moved
    /// while inactive to the server position and re-enabled, and control values, mass, status, HP
    /// and part HP are reset. Every gun is fully reloaded with full ammo, its mounting angle and
    /// ammo set 0; carriers regain full aircraft and weapon counts and recall squads. Unknown seats
    /// are only logged.
    /// </summary>
    void _doShipRespawn(MsgClass.Ans_PlayerRespawn data)
    {
        if (!playerObj.ContainsKey(data.seatID))
        {
            DebugHandler.Log("错误:Wars_SceneManage中的playerObj无" + data.seatID.ToString() + "这项");
            return;
        }

        Wars_ShipLocalValue respawnShip = playerObj[data.seatID];
        for(int idx = 0; idx < respawnShip.DeadOfficerList.Count; idx++)
        {
            // Each ID recorded by _receiveOfficerDeathInfo adds its officer's properties back,
            // then the list is emptied.
            NorneDor.WarsOfficerInfo reOfficer = respawnShip.OfficerList.Find(x => x.ServerID == respawnShip.DeadOfficerList[idx]);
            if (reOfficer != null)
            {
                CommonFunc.UpdateOfficerPropertyDic(reOfficer, ref respawnShip.OfficerPropertyDic, true); //add info
            }
            else
            {
                Debug.LogError("Can't find officer!! ID: " + respawnShip.DeadOfficerList[idx]);
            }
        }
        respawnShip.DeadOfficerList.Clear();

        if (_checkIsPlayerSelf(respawnShip.name, data.playerID))
        {
            UIManager.ins.GetCompByName<ReviveTimePanel>("ReviveTimePanel").CloseReviveUI();
            MesgerEvent.SendMessageEvt(MesgerEvent.EventEnum.Disablebuff);
        }
        respawnShip.sunk = false;
        Transform sTrans = respawnShip.transform;
        respawnShip.shipElements.ShipExplosion.SetActive(false);
        sTrans.gameObject.SetActive(false);
        sTrans.position = new Vector3(data.syncInfo.positionInfo.posX, data.syncInfo.positionInfo.posY, data.syncInfo.positionInfo.posZ);
        sTrans.eulerAngles = new Vector3(0, data.syncInfo.positionInfo.rotY, 0);
        sTrans.GetComponent<Wars_ShipManager>().ResetPosition();
        sTrans.gameObject.SetActive(true);
        // The server's focus becomes focusAngle here, while _receiveSyncPlayerInfo stores the same
        // field in faceAngle.
        respawnShip.focusAngle = data.syncInfo.controlInfo.focus;
        respawnShip.shootAngle = data.syncInfo.controlInfo.shootDis;
        respawnShip.objectSpeed = data.syncInfo.controlInfo.speed;
        respawnShip.turnAngle = data.syncInfo.controlInfo.turn;
        respawnShip.GetComponent<Rigidbody>().mass = respawnShip.displacement;
        respawnShip.ResetShipStatus();
        respawnShip.GetComponent<Wars_ShipManager>().CloseShipDebuff();  //关闭船只的debuff特效
        respawnShip.hp = data.shipHP[0];
        sTrans.GetComponent<Wars_ShipManager>().CalMaxPower();
        // Part HP is read in blocks of three: beltLeft[i] uses partHP[3 + i] and beltRight[i] uses
        // partHP[6 + i], e.g. beltRight[1] is partHP[7].
        for (int i = 0; i < respawnShip.deck.Length; i++)
        {
            respawnShip.deck[i] = data.partHP[i];
        }
        for (int i = 0; i < respawnShip.beltLeft.Length; i++)
        {
            respawnShip.beltLeft[i] = data.partHP[3 + i];
        }
        for (int i = 0; i < respawnShip.beltRight.Length; i++)
        {
            respawnShip.beltRight[i] = data.partHP[6 + i];
        }
        for (int i = 0; i < respawnShip.gunMounted.Length; i++)
        {
            if (respawnShip.gunMounted[i] != null)
            {
                //reset all gun barrels to max reload.
                respawnShip.gunMounted[i].GetComponent<Wars_NavalGun>().reloaded = respawnShip.gunMounted[i].gunData.barrelCount;
                for (int j = 0; j < respawnShip.gunMounted[i].GetComponent<Wars_NavalGun>().reloadTimer.Length; j++)
                {
                    respawnShip.gunMounted[i].GetComponent<Wars_NavalGun>().reloadTimer[j] = respawnShip.gunMounted[i].gunData.maxReload;
                }

                respawnShip.gunMounted[i].bullets[0] = respawnShip.gunMounted[i].MaxBullets[0];
                respawnShip.gunMounted[i].bullets[1] = respawnShip.gunMounted[i].MaxBullets[1];
                respawnShip.gunMounted[i].transform.localEulerAngles = new Vector3(0, respawnShip.GunRot[i], 0);
                respawnShip.gunMounted[i].UsingAmmoSet = 0;
            }
        }

        //恢复载机的状态 , 载炮需求数量将纠正为 剩余载机数量
        if (respawnShip.CarriedPlaneMaxCount != null && respawnShip.CarriedPlaneMaxCount.Length > 0)
        {
            // Remaining counts are reset to their maximum and squads forced to finished landing;
            // the aircraft panel refreshes for the player's own carrier.
            for (int idx = 0; idx < respawnShip.CarriedPlaneMaxCount.Length; idx++)
            {
                respawnShip.RemainPlaneCount[idx] = respawnShip.CarriedPlaneMaxCount[idx];
            }
            for (int idx = 0; idx < respawnShip.RemainPlaneWeapon.Length; idx++)
            {
                respawnShip.RemainPlaneWeapon[idx] = respawnShip.CarriedPlaneWeaponMaxCount[idx];
            }

            for (int idx = 0; idx < respawnShip.FlyingSquads.Length; idx++)
            {
                respawnShip.FlyingSquads[idx].ForceChangeMoveType(NFL_PlaneSquad.MoveType.FinishLanding);
            }

            // Expects player to be set when the respawned ship carries aircraft.
            if (respawnShip.seatID == player.seatID && player.FlyingSquads != null && player.FlyingSquads.Length > 0)
            {
                UIManager.ins.GetCompByName<BattleAircraftPanel>("BattleAircraftPanel").UpdatePlaneWeaponData();
            }
        }



        // Respawning the player's ship clears the control UI's current ship and makes it the
        // observed ship again.
        if (respawnShip == player)
        {
            WeaponControl ctrlui = UIManager.ins.GetCompByName<WeaponControl>("CtrlUI");
            if (ctrlui != null)
            {
                ctrlui.SetCurrentShipNull();
            }
            observer = respawnShip;
        }
        UIManager.ins.GetCompByName<ArmorSystem>("ArmorSystem").RefreshAromr();
        if (_checkIsPlayerSelf(respawnShip.name, data.playerID))
        {
            UIManager.ins.GetCompByName<SpeedControl>("SpeedControl").SetTargetSpeed(20f);
        }
    }

    /// <summary>
    /// 歼灭模式 , 船在重生警告时重置船上所有的炮的弹药
    /// </summary>
    /// <param name="curShipvalue"></param>
    public void ResetShipBulletCounts(Wars_ShipLocalValue curShipvalue)
    {
        // Refills both ammo slots of every mounted gun; the bullet display refreshes only for the
        // player's ship.
        for (int i = 0; i < curShipvalue.gunMounted.Length; i++)
        {
            if (curShipvalue.gunMounted[i] != null)
            {
                curShipvalue.gunMounted[i].bullets[0] = curShipvalue.gunMounted[i].MaxBullets[0];
                curShipvalue.gunMounted[i].bullets[1] = curShipvalue.gunMounted[i].MaxBullets[1];
            }
        }
        if (curShipvalue == player)
        {
            WeaponControl.DisplayBulletCount();
        }
    }

    IEnumerator SetHpShowIszero()
    {
        // The sunk-HP event is sent 0.2 s later.
        yield return new WaitForSeconds(0.2f);
        MesgerEvent.SendMessageEvt(MesgerEvent.EventEnum.ChangeSunkHp);
    }

    void _receivePlayerFireGun(SessionData sd)
    {
        // Ignores unknown shooters. Skills play in two passes around the shot: skill 15 first with
        // status 1, then after the shot 14, 15 with status 2, and all others. E.g. skills [14, 15]
        // play 15 (status 1), the shot, 14, then 15 (status 2).
        MsgClass.Ans_PlayerFireGun data = sd.getData(typeof(MsgClass.Ans_PlayerFireGun)) as MsgClass.Ans_PlayerFireGun;
        if (data == null)
        {
            DebugHandler.LogError("the Fire Gun data is null!!");
            return;
        }
        if (!playerObj.ContainsKey(data.shooterSeatID))
        {
            return;
        }
        Wars_ShipLocalValue shooter = playerObj[data.shooterSeatID];
        // The player's own shot is also reported to the weapon UI by gun set.
        if (shooter == player)
        {
            WeaponControl.ReceivePlayerFireGun(data.gunSetID);
        }
        shooter.RandomID = data.randomID;
        for (int i = 0; i < data.skillInfos.Count; i++)
        {
            MsgClass.Ans_UseSkill tAns_Use_Skill = new MsgClass.Ans_UseSkill();
            tAns_Use_Skill.skillInfo = data.skillInfos[i];
            tAns_Use_Skill.seatID = data.shooterSeatID;
            NorneDor.WarsSkillCfg tWarsSkillCfg = NorneDor.CfgMgr.Instance.GetFromUniqueDic<NorneDor.WarsSkillCfg>(NorneDor.CfgType.WarsSkill, data.skillInfos[i].skillID);
            if(data.skillInfos[i].skillID == 15)
            {
                tAns_Use_Skill.skillInfo.skillStatus = 1;
                PlaySkill(tAns_Use_Skill,data.gunSetID,data.barrelID);
            }
        }
        // Replays the shot with three random draws from the server's random ID; the flag argument
        // is true only for the player's ship.
        shooter.gunMounted[data.gunSetID].gunObject.ShootGunsNet
            (data.barrelID, data.ammoSetUsing, new Vector3(data.firePos.posX, data.firePos.posY, data.firePos.posZ),
                new Vector3(data.firePos.dirX, data.firePos.dirY, data.firePos.dirZ), data.hitID,
                GetRandomTable(ref shooter.RandomID), GetRandomTable(ref shooter.RandomID),
                GetRandomTable(ref shooter.RandomID), 0f, shooter == player, data.gunSetID);

        for (int i = 0; i < data.skillInfos.Count; i++)
        {
            MsgClass.Ans_UseSkill tAns_Use_Skill = new MsgClass.Ans_UseSkill();
            tAns_Use_Skill.skillInfo = data.skillInfos[i];
            tAns_Use_Skill.seatID = data.shooterSeatID;
            NorneDor.WarsSkillCfg tWarsSkillCfg = NorneDor.CfgMgr.Instance.GetFromUniqueDic<NorneDor.WarsSkillCfg>(NorneDor.CfgType.WarsSkill, data.skillInfos[i].skillID);
            if (data.skillInfos[i].skillID == 14)
            {
                PlaySkill(tAns_Use_Skill, data.gunSetID, data.barrelID);
            }
            else if(data.skillInfos[i].skillID == 15)
            {
                tAns_Use_Skill.skillInfo.skillStatus = 2;
                PlaySkill(tAns_Use_Skill, data.gunSetID, data.barrelID);
            }
            else
            {
                PlaySkill(tAns_Use_Skill, data.gunSetID, data.barrelID);
            }
        }
    }

    // 播放技能表现
    public void PlaySkill(MsgClass.Ans_UseSkill DataSkill,int gunSetID,int barrelID)
    {
        //根据收到的技能ID触发相应技能效果
        if (DataSkill == null)
        {
            return;
        }
        // Expects player to be set. The local player's skills are shown as active or passive by
        // their configured SkillType, other seats' skills always as passive, and skill IDs without
        // config do nothing.
        if (DataSkill.seatID == player.seatID)
        {
            NorneDor.WarsSkillCfg CfgData = NorneDor.CfgMgr.Instance.GetFromUniqueDic<NorneDor.WarsSkillCfg>(NorneDor.CfgType.WarsSkill, DataSkill.skillInfo.skillID);
            if (CfgData != null)
            {
                switch ((SkillType)CfgData.SkillType)
                {
                    //主动技能
                    case SkillType.ActiveSkill:
                        MesgerEvent.SendMessageEvt(MesgerEvent.EventEnum.CallShowActiveSkill, DataSkill, gunSetID, barrelID);
                        break;
                    //被动技能
                    case SkillType.PassiveSkill:
                        MesgerEvent.SendMessageEvt(MesgerEvent.EventEnum.CallShowPassiveSkill, DataSkill, gunSetID, barrelID);
                        break;
                    default:
                        break;
                }
            }
        }
        else
        {
            NorneDor.WarsSkillCfg CfgData = NorneDor.CfgMgr.Instance.GetFromUniqueDic<NorneDor.WarsSkillCfg>(NorneDor.CfgType.WarsSkill, DataSkill.skillInfo.skillID);
            if (CfgData != null)
            {
                MesgerEvent.SendMessageEvt(MesgerEvent.EventEnum.CallShowPassiveSkill, DataSkill, gunSetID, barrelID);
            }
        }
    }

    void _receiveBattleOver(SessionData sd)
    {
        // The local variable named player here is the start-info record, not the ship field.
        // Victory means the record's team equals winTeam, and a missing record counts as defeat;
        // result tips appear after 3 s and the scene goes to the menu after 6.5 s.
        MsgClass.Ans_BattleOver data = sd.getData(typeof(MsgClass.Ans_BattleOver)) as MsgClass.Ans_BattleOver;

        if (data == null)
        {
            DebugHandler.LogError("the BattlerOver data is null");
            return;
        }
        UIManager.ins.GetCompByName<BattleRemainTime>("BattleRemainTime").m_IsBattleOver = true;
        UIManager.ins.GetCompByName<ReviveTimePanel>("ReviveTimePanel").CloseReviveUI();
        MsgClass.Ans_PlayerBattleInfo player = ReceiveDataHandler.battleStartInfoDic[ReceiveDataHandler.currentBattleID].psInfoList.Find(t => t.playerID == Wars_Values.p_data.id);
        if (player == null)
        {
            Debug.LogError("2414  战斗结束 错误:找不到本玩家的开始战斗数据");
        }

        bool isSuccess = player != null && data.winTeam == player.team;
        StartCoroutine(ShowBattleResultTips(isSuccess));
        MessageBox.GotoNext(MessageBoxType.GotoNextBattleStage);
        Invoke("_battleOverLeave", 6.5f);
    }

    IEnumerator ShowBattleResultTips(bool isSuccess)
    {
        yield return new WaitForSeconds(3f);
        UIManager.ins.GetCompByName<BattleResultTips>("BattleResultTips").Show(isSuccess);
    }

    void _receiveNextStage(SessionData sd)
    {
        DebugHandler.Log("2410 Wars_SceneManage._receiveNextStage");
        // Asks whether to continue: OK sends 1 and Cancel sends 0 through SendNextStageReq.
        MessageBox.Show(new MessageBoxInfo
        {
            contentStrId = 1125,
            isShowCancel = true,
            okDelegate = OnNextStageConfirmed,
            cancelDelegate = OnNextStageCancel,
            type = MessageBoxType.GotoNextBattleStage
        });
    }

    private bool OnNextStageConfirmed()
    {
        SendNextStageReq(1);
        return true;
    }

    private bool OnNextStageCancel()
    {
        SendNextStageReq(0);
        return true;
    }

    private void SendNextStageReq(int next)
    {
        try
        {
            MsgClass.Req_ConfirmNextStage req_data = new MsgClass.Req_ConfirmNextStage();
            req_data.isNextStage = next;
            object req = req_data;
            NetManager.Send(req, (int)CToSEventCode.IsNextStage);
            DebugHandler.Log("已发送玩家(队长)选择是否进入下一关请求--->2411");
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    void _battleOverLeave()
    {
        // Runs 6.5 s after the battle-over message, through Invoke.
        MessageBox.GotoNext(MessageBoxType.ShowBattleResult);
        ChangeScenePanel.GoTo("Menu");
    }

    public override void ConfirmHit(int shooterSeatID, int targetSeatID, int hitPart, int hitID)
    {
        try
        {
            MsgClass.Req_ConfirmHit data = new MsgClass.Req_ConfirmHit();
            data.shooterSeatID = shooterSeatID;
            data.targetSeatID = targetSeatID;
            data.hitPart = hitPart;
            data.hitID = hitID;
            object req = data;
            NetManager.Send(req, (int)CToSEventCode.ConfirmHit);
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    void SendReq_SyncPlayerInfo(int seatID, float posX, float posY, float posZ, float rotY, float s_ObjectSpeed, float s_ShootAngle, float s_TurnAngle, float s_FaceAngle)
    {
        // The shoot angle goes out as shootDis and the face angle as focus, the same fields
        // _receiveSyncPlayerInfo reads back.
        MsgClass.Req_SyncPlayerInfo req = new MsgClass.Req_SyncPlayerInfo();
        req.syncSeatID = seatID;

        req.syncInfo = new MsgClass.SyncInfo();
        req.syncInfo.positionInfo = new MsgClass.PositionInfo();
        req.syncInfo.positionInfo.posX = posX;
        req.syncInfo.positionInfo.posY = posY;
        req.syncInfo.positionInfo.posZ = posZ;
        req.syncInfo.positionInfo.rotY = rotY;
        req.syncInfo.controlInfo = new MsgClass.ControlInfo();
        req.syncInfo.controlInfo.speed = s_ObjectSpeed;
        req.syncInfo.controlInfo.shootDis = s_ShootAngle;
        req.syncInfo.controlInfo.turn = s_TurnAngle;
        req.syncInfo.controlInfo.focus = s_FaceAngle;

        NetManager.Send(req, (int)CToSEventCode.GetOtherPlayerInfo);
    }

    void _receiveSyncPlayerInfo(SessionData sd)
    {
        // Writes the server values straight into the ship and raises syncPosA; unlike
        // OnSynchronizationPosA, no sequence check applies. Unknown seats and empty data are
        // logged.
        MsgClass.Ans_SyncPlayerInfo data = sd.getData<MsgClass.Ans_SyncPlayerInfo>();
        if (data != null)
        {
            Wars_ShipLocalValue curShip = null;
            if (playerObj.ContainsKey(data.syncSeatID))
            {
                curShip = playerObj[data.syncSeatID];
            }
            if (curShip != null)
            {
                curShip.faceAngle = data.syncInfo.controlInfo.focus;
                curShip.shootAngle = data.syncInfo.controlInfo.shootDis;
                curShip.objectSpeed = data.syncInfo.controlInfo.speed;
                curShip.turnAngle = data.syncInfo.controlInfo.turn;
                curShip.posX = data.syncInfo.positionInfo.posX;
                curShip.posY = data.syncInfo.positionInfo.posY;
                curShip.posZ = data.syncInfo.positionInfo.posZ;
                curShip.rotY = data.syncInfo.positionInfo.rotY;
                curShip.syncPosA = true;
            }
            else
            {
                DebugHandler.Log("错误:没找到该船的localValue! (" + data.syncSeatID + ")");
            }
        }
        else
        {
            DebugHandler.LogError("错误:接收到的同步信息为空!");
        }
    }

    void _receiveSyncPlayerInfoError(SessionData sd)
    {
        DebugHandler.Log("2406 Wars_SceneManage._receiveSyncPlayerInfoError接收服务器下发的同步信息失败");
        MsgClass.ErrorMes errorMsg = sd.getData<MsgClass.ErrorMes>();
        // Shows the server's error code in a message box.
        Singleton<CommonFunc>.Instance.ShowErrorMsgBox(errorMsg.errorCode);
    }

    void _receivePlayerRespawn(SessionData sd)
    {
        DebugHandler.Log("Wars_SceneManage._receivePlayerRespawn接收服务器下发的重生信息成功--->2419");
        MsgClass.Ans_PlayerRespawn data = sd.getData<MsgClass.Ans_PlayerRespawn>();
        // Applies the respawn through the same path used when battle info finds a sunk ship.
        _doShipRespawn(data);
    }

    void _receivePlayerRespawnError(SessionData sd)
    {
        DebugHandler.Log("Wars_SceneManage._receivePlayerRespawnError接收服务器下发的重生信息失败--->2419");
        // If ShowErrorMsgBox handles the error nothing else happens; otherwise it is forwarded as
        // a PlayerRespawn error event.
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd) == true)
        { return; }
        EventClass.TriggerErrorEvent(SToCEventCode.PlayerRespawn, sd);
    }

    void _receiveOfficerDeathInfo(SessionData sd)
    {
        MsgClass.Ans_OfficerDeathInfo data = sd.getData(typeof(MsgClass.Ans_OfficerDeathInfo)) as MsgClass.Ans_OfficerDeathInfo;
        if (data == null)
        {
            DebugHandler.LogError("the Ans_OfficerDeathInfo data is null!!");
            return;
        }
        // Expects both seats in playerObj. Each dead officer ID is recorded in DeadOfficerList so
        // respawn can restore it, and its properties are removed; the local player also gets an
        // icon per officer. Kill feed team labels follow the same rule as wrecks.
        Wars_ShipLocalValue deather = playerObj[data.seatID];
        Wars_ShipLocalValue killer = playerObj[data.shooterSeatID];
        if (deather.playerTeam == player.playerTeam)
        {
            KillOfficerMessage.Instance.SetKillOfficerMsg(killer.gameObject.name, deather.gameObject.name, KillOfficerMsg, KillMessage.CampType.Enemy);
        }
        else
        {
            KillOfficerMessage.Instance.SetKillOfficerMsg(killer.gameObject.name, deather.gameObject.name, KillOfficerMsg, KillMessage.CampType.Friend);
        }

        for (int idx = 0; idx < data.deadDataID.Count; idx++)
        {
            deather.DeadOfficerList.Add(data.deadDataID[idx]);
            NorneDor.WarsOfficerInfo reOfficer = deather.OfficerList.Find(x => x.ServerID == data.deadDataID[idx]);
            if (reOfficer != null)
            {
                CommonFunc.UpdateOfficerPropertyDic(reOfficer, ref deather.OfficerPropertyDic, false); //remove property info
            }
            else
            {
                Debug.LogError("Can't find officer!! ID: " + data.deadDataID[idx]);
            }
            if (_checkIsPlayerSelf(deather.gameObject.name, deather.playerID))
            {
                KillOfficerMessage.Instance.SetKillOfficerIcon(reOfficer);
            }
        }
    }

    bool _checkIsPlayerSelf(string dName, int id)
    {
        // Only the id is compared; dName is not used.
        if (id == Wars_Values.p_data.id)
        {
            return true;
        }
        return false;
    }

    bool _checkIsPlayerSelf2(string dName, int id)
    {
        // Stricter: names must match ignoring case and the ids must match too.
        return (dName.ToLower() == Wars_Values.p_data.playerName.ToLower() && id == Wars_Values.p_data.id);
    }

    /// <summary>
    /// 设置船只被扣船挡特效
    /// </summary>
    private void _receivePlayerShipDebuff(SessionData sd)
    {
        // Requires both seats; applies the debuff, then shows the fire (type 1) or flooding (type
        // 2) message only when the local player caused it.
        DebugHandler.Log("Wars_SceneManage._receivePlayerShipOnFire接收服务器下发的重生信息成功--->2425");
        MsgClass.Ans_Debuff data = sd.getData<MsgClass.Ans_Debuff>();
        if(!playerObj.ContainsKey(data.debuffInfo.targetSeatID))
        {
            DebugHandler.Log("错误:Wars_SceneManage中的playerObj无" + data.debuffInfo.targetSeatID.ToString() + "这项");
            return;
        }
        if (!playerObj.ContainsKey(data.debuffInfo.shooterSeatID))
        {
            DebugHandler.Log("错误:Wars_SceneManage中的playerObj无" + data.debuffInfo.shooterSeatID.ToString() + "这项");
            return;
        }
        Wars_ShipLocalValue target = playerObj[data.debuffInfo.targetSeatID];
        DoShipDebuff(target, data.debuffInfo);
        if (!playerObj.ContainsKey(data.debuffInfo.targetSeatID))
        {
            return;
        }
        Wars_ShipLocalValue shooter = playerObj[data.debuffInfo.shooterSeatID];
        if (data.debuffInfo.debuffType == 1)
        {
            if (_checkIsPlayerSelf(shooter.gameObject.name, shooter.playerID))
            {
                KillMessage.Instance.SetOnFireMsg(KillMessageSlot.HitType.OnFire);
            }
        }
        else if (data.debuffInfo.debuffType == 2)
        {
            if (_checkIsPlayerSelf(shooter.gameObject.name, shooter.playerID))
            {
                KillMessage.Instance.SetFloodingMsg(KillMessageSlot.HitType.Flooding);
            }
        }
    }

    void DoShipDebuff(Wars_ShipLocalValue ship, MsgClass.DebuffInfo debuffInfo)
    {
        {
            // Type 1 starts fire on the hit part until endTime, type 2 floods it, and other types
            // are ignored.
            if (debuffInfo.debuffType == 1)
            {
                ship.GetComponent<Wars_ShipManager>().SetShipOnFire(debuffInfo.hitPart, debuffInfo.endTime);
            }
            else if (debuffInfo.debuffType == 2)
            {
                DoFloodingEffect(ship, debuffInfo.hitPart);
            }
        }
    }

    /// <summary>
    /// 设置船只进水特效
    /// </summary>
    /// <param name="ship"></param>
    /// <param name="hitPart"></param>
    void DoFloodingEffect(Wars_ShipLocalValue ship, int hitPart)
    {
        // Parts above 2 add 2 torpedo hits, and parts 3-8 each raise two floatPower entries; e.g.
        // part 4 raises entries 1 and 2, and part 6 raises 0 and 4. Parts 0-2 change nothing.
        if (hitPart > 2)
        {
            ship.TorpHits += 2;
        }
        switch (hitPart)
        {
            case 3:
                ship.floatPower[0]++;
                ship.floatPower[1]++;
                break;
            case 4:
                ship.floatPower[1]++;
                ship.floatPower[2]++;
                break;
            case 5:
                ship.floatPower[2]++;
                ship.floatPower[3]++;
                break;
            case 6:
                ship.floatPower[0]++;
                ship.floatPower[4]++;
                break;
            case 7:
                ship.floatPower[4]++;
                ship.floatPower[5]+=1;
                break;
            case 8:
                ship.floatPower[3]++;
                ship.floatPower[5] += 1;
                break;
        }
    }

    /// <summary>
    /// 处理每次血值变化时的数值
    /// </summary>
    /// <param name="sd"></param>
    private void _receivePlayerShipHPChange(SessionData sd)
    {
        // Unknown seats and missing data are logged. Total HP is always replaced, part HP only
        // when at least nine values arrive, and a flooding change (debuffType 2) adds changeHP to
        // FloodingDamage.
        DebugHandler.Log("Wars_SceneManage._receivePlayerShipOnFire接收服务器下发的重生信息成功--->2426");
        MsgClass.Ans_ShipHPChange data = sd.getData<MsgClass.Ans_ShipHPChange>();
        if(data == null)
        {
            DebugHandler.LogError("the ShipHPChange data is null!!");
            return;
        }
        if (!playerObj.ContainsKey(data.seatID))
        {
            DebugHandler.LogError("2426 : the seatID is null!!");
            return;
        }
        Wars_ShipLocalValue ship = playerObj[data.seatID];
        ship.hp = data.shipHP[0];
        if (data.partHP != null && data.partHP.Count >= 9)
        {
            ship.deck[0] = data.partHP[0];
            ship.deck[1] = data.partHP[1];
            ship.deck[2] = data.partHP[2];
            ship.beltLeft[0] = data.partHP[3];
            ship.beltLeft[1] = data.partHP[4];
            ship.beltLeft[2] = data.partHP[5];
            ship.beltRight[0] = data.partHP[6];
            ship.beltRight[1] = data.partHP[7];
            ship.beltRight[2] = data.partHP[8];
        }
        if(data.debuffType == 2)
        {
            ship.FloodingDamage += data.changeHP;
        }
    }

    /// <summary>
    /// 船只碰撞时检测碰撞区域 , 发送请求表明船只碰撞
    /// </summary>
    public static void ShipCollisionDetected(Wars_ShipLocalValue s, Wars_ShipLocalValue p, int s_hitpart, int p_hitpart)
    {
        // Reports a collision once per seat pair per 20 units of server time. Key and request
        // order the seats low then high, so 7 hitting 3 and 3 hitting 7 both use "3-7" and make
        // seat 3 the shooter, while shooterPartID and targetPartID take s_hitpart and p_hitpart as
        // passed. Speeds are added only while _needSync is false.
        if(_ins == null)
        {
            return;
        }
        if(MonoSingleton<TimeSystem>.Instance == null)
        {
            return;
        }
        string key = (s.seatID < p.seatID ? s.seatID : p.seatID).ToString() + "-" + (s.seatID > p.seatID ? s.seatID : p.seatID).ToString();
        if (_ins.ShipCollisionTime.ContainsKey(key))
        {
            // A pair last reported more than 20 earlier is reported again with its time renewed;
            // anything sooner returns without sending.
            if (_ins.ShipCollisionTime[key] + 20 < MonoSingleton<TimeSystem>.Instance.GetServerTime())
            {
                _ins.ShipCollisionTime[key] = MonoSingleton<TimeSystem>.Instance.GetServerTime();
            }
            else
            {
                return;
            }
        }
        else
        {
            _ins.ShipCollisionTime.Add(key, MonoSingleton<TimeSystem>.Instance.GetServerTime());
        }

        MsgClass.Req_Collide req = new MsgClass.Req_Collide();
        req.shooterSeatID = s.seatID < p.seatID ? s.seatID : p.seatID;
        req.targetSeatID = s.seatID > p.seatID ? s.seatID : p.seatID;
        req.shooterPartID = s_hitpart;
        req.targetPartID = p_hitpart;
        if (!_ins._needSync)
        {
            req.shooterSpeed = s.seatID < p.seatID ? s.trueSpeed : p.trueSpeed;
            req.targetSpeed = s.seatID > p.seatID ? s.trueSpeed : p.trueSpeed;
        }
        NetManager.Send(req, (int)CToSEventCode.GetShipCollide);
    }

    /// <summary>
    /// 接收服务器下发的船只血值更改指令
    /// </summary>
    /// <param name="sd"></param>
    public void _receiveOnShipCollided(SessionData sd)
    {
        // Subtracts each reported changeHP from the ship's HP; unknown seats are skipped, and the
        // armor display refreshes when the observed ship is affected.
        DebugHandler.Log("Wars_SceneManage._receiveOnShipCollided接收服务器下发的重生信息成功--->2427");
        MsgClass.Ans_Collide data = sd.getData<MsgClass.Ans_Collide>();
        if (data == null)
        {
            DebugHandler.LogError("the _receiveOnShipCollided data is null!!");
            return;
        }

        for (int i = 0; i < data.collideInfo.Count; i++)
        {
            if (playerObj.ContainsKey(data.collideInfo[i].seatID))
            {
                playerObj[data.collideInfo[i].seatID].hp -= data.collideInfo[i].changeHP;
                _tmpBattleStatus.hp = playerObj[data.collideInfo[i].seatID].hp;
                //只更新总体HP (测试)
                if (observer != null && observer.seatID == data.collideInfo[i].seatID)
                {
                    ArmorSystem.UpdateArmorSystem();
                }
            }
        }
    }

    void IsCurCapturePointOccupied(WarsCapturePointInfo curCapPointInfo)
    {
        // Checks the player's ship and every afloat non-point ship in another seat owned by the
        // player. A ship not yet in the point's hold list sends a hold request while in range;
        // otherwise, at a NORMAL supply point of the player's team, it sends a supply request,
        // gated by JudgeShipEnterReplement when isSuccess is true.
        if (player == null)
        {
            return;
        }
        if (player.sunk == false)
        {
            if (JudgeShipIsNeedSendOccupy(player, curCapPointInfo))
            {
                IsInOccupyRegion(player.transform, curCapPointInfo.capturePointCfg, Wars_Values.CombatData.seatID);
            }
            else if (curCapPointInfo.capturePointCfg.Type == (int)Constant.CapturePointType.REPLEMENT_POINT
                && curCapPointInfo.Status == (int)Constant.CapturePointStatus.NORMAL
                && curCapPointInfo.capturePointCfg.TeamID == player.playerTeam)
            {
                if(isSuccess)
                {
                    if (JudgeShipEnterReplement(player, curCapPointInfo))
                    {
                        IsInReplementRegion(player.transform, curCapPointInfo.capturePointCfg, Wars_Values.CombatData.seatID);
                    }
                }
                else
                {
                    IsInReplementRegion(player.transform, curCapPointInfo.capturePointCfg, Wars_Values.CombatData.seatID);
                }
            }
        }
        for (int idx = 0; idx < m_AllShipsList.Count; idx++)
        {
            if (m_AllShipsList[idx].sunk == false && m_AllShipsList[idx].ownerSeatID != m_AllShipsList[idx].seatID && m_AllShipsList[idx].playerID != player.playerID && m_AllShipsList[idx].ownerSeatID == player.seatID && m_AllShipsList[idx].isPoint == false)
            {
                if (JudgeShipIsNeedSendOccupy(m_AllShipsList[idx], curCapPointInfo))
                {
                    IsInOccupyRegion(m_AllShipsList[idx].transform, curCapPointInfo.capturePointCfg, m_AllShipsList[idx].seatID);
                }
                else if (curCapPointInfo.capturePointCfg.Type == (int)Constant.CapturePointType.REPLEMENT_POINT
                && curCapPointInfo.Status == (int)Constant.CapturePointStatus.NORMAL
                && curCapPointInfo.capturePointCfg.TeamID == player.playerTeam)
                {
                    if (isSuccess)
                    {
                        if (JudgeShipEnterReplement(m_AllShipsList[idx], curCapPointInfo))
                        {
                            IsInReplementRegion(m_AllShipsList[idx].transform, curCapPointInfo.capturePointCfg, m_AllShipsList[idx].seatID);
                        }
                    }
                    else
                    {
                        IsInReplementRegion(m_AllShipsList[idx].transform, curCapPointInfo.capturePointCfg, m_AllShipsList[idx].seatID);
                    }
                }
            }
        }
    }

    bool JudgeShipIsNeedSendOccupy(Wars_ShipLocalValue shipInfo, WarsCapturePointInfo curCapturePointInfo)
    {
        // True when no occupy info exists for the point or the ship's seat is missing from its
        // hold list.
        bool isNeed = false;
        MsgClass.Ans_CPInfoUpdate curCPInfoDta = null;
        if (Wars_Values.p_data.occupyPvpInfoDic.ContainsKey(curCapturePointInfo.capturePointCfg.PointID))
        {
            curCPInfoDta = Wars_Values.p_data.occupyPvpInfoDic[curCapturePointInfo.capturePointCfg.PointID];
        }
        if (curCPInfoDta == null)
        {
            isNeed = true;
        }
        else
        {
            if (GetPlayerSeatID(curCPInfoDta.holdList, shipInfo.seatID) == false)
            {
                isNeed = true;
            }
        }
        return isNeed;
    }

    void IsInOccupyRegion(Transform shipTrans, WarsCapturePointCfg2 pointCfg, int seatID)
    {
        // Inactive ships and points never send. Distance is measured on x and z only, squared
        // against the squared radius; e.g. an offset (30, 40) gives 2500, inside radius 60 (3600)
        // but not radius 50 (2500 is not strictly less).
        if (shipTrans.gameObject.activeSelf == false || shipTrans.GetComponent<Wars_ShipLocalValue>().isPoint == true)
        {
            return;
        }
        Vector2 vect2 = new Vector2(shipTrans.position.x - pointCfg.Position.x, shipTrans.position.z - pointCfg.Position.z);
        if (vect2.x * vect2.x + vect2.y * vect2.y < pointCfg.Radius * pointCfg.Radius)
        {
            NetManager.Send(new MsgClass.Req_HoldCapturePoint() { pointID = pointCfg.PointID, seatID = seatID }, (int)CToSEventCode.HoldCapturePoint);
            DebugHandler.Log("已发送进入占领点通知:" + shipTrans.position.ToString());
        }
    }

    bool JudgeShipEnterReplement(Wars_ShipLocalValue shipInfo, WarsCapturePointInfo curCapturePointInfo)
    {
        // Same rule as JudgeShipIsNeedSendOccupy, using the supply info table instead.
        bool isNeed = false;
        MsgClass.Ans_Replenishment curCPInfoDta = null;
        if (Wars_Values.p_data.curReplenishmentInfoDic.ContainsKey(curCapturePointInfo.capturePointCfg.PointID))
        {
            curCPInfoDta = Wars_Values.p_data.curReplenishmentInfoDic[curCapturePointInfo.capturePointCfg.PointID];
        }
        if (curCPInfoDta == null)
        {
            isNeed = true;
        }
        else
        {
            if (GetPlayerSeatID(curCPInfoDta.holdList, shipInfo.seatID) == false)
            {
                isNeed = true;
            }
        }
        return isNeed;
    }

    //进入补给区
    public void IsInReplementRegion(Transform shipTrans, WarsCapturePointCfg2 pointCfg, int seatID)
    {
        // Same horizontal distance test as the occupy region, but the radius is otherArr[0] parsed
        // as an integer, which must be numeric.
        if (shipTrans.gameObject.activeSelf == false || shipTrans.GetComponent<Wars_ShipLocalValue>().isPoint == true)
        {
            return;
        }
        Vector2 vect2 = new Vector2(shipTrans.position.x - pointCfg.Position.x, shipTrans.position.z - pointCfg.Position.z);
        if (vect2.x * vect2.x + vect2.y * vect2.y < int.Parse(pointCfg.otherArr[0]) * int.Parse(pointCfg.otherArr[0]))
        {
            ReqReplenishment(seatID, pointCfg.PointID);
        }
    }

    public void InitAllCapturePointsData(int battleType)
    {
        // Missions have no capture points. Points with TeamID 2 start NEUTRAL and the rest NORMAL,
        // and contended ones also go into contentedPointInfoList, which holds the same objects.
        if (battleType == (int)Constant.BattleType.MISSION)
        {
            return;
        }
        capturePointInfoList.Clear();
        contentedPointInfoList.Clear();
        var getCfg = NorneDor.CfgMgr.Instance.GetFromMultipleDic<NorneDor.WarsCapturePointCfg>(NorneDor.CfgType.WarsCapturePoint, Wars_Values.CombatData.BattleSceneID);
        if (getCfg != null)
        {
            for (int i = 0; i < getCfg.Count; i++)
            {
                WarsCapturePointInfo inst = new WarsCapturePointInfo();
                inst.capturePointCfg = inst.SetWarsCapturePointCfg2Value(getCfg[i]);
                if (inst.capturePointCfg.TeamID != 2)
                {
                    inst.Status = (int)Constant.CapturePointStatus.NORMAL;
                }
                else
                {
                    inst.Status = (int)Constant.CapturePointStatus.NEUTRAL;
                }
                capturePointInfoList.Add(inst);
                if (inst.capturePointCfg.IsContend == (int)Constant.CapturePointContend.CONTENDED)
                {
                    // capturePointInfoList[i] is the inst just added, since both lists were
                    // cleared first.
                    contentedPointInfoList.Add(capturePointInfoList[i]);
                }
            }
        }
    }

    public bool GetPlayerSeatID(List<int> seatIDList, int targetSeatID)
    {
        // Linear search; an empty list returns false.
        bool isIn = false;
        for (int i = 0; i < seatIDList.Count; i++)
        {
            if (targetSeatID == seatIDList[i])
            {
                isIn = true;
                break;
            }
        }
        return isIn;
    }

    //飞行员完成了征召与航向队列 刷新
    public void _receivePilotInfoUpdate(SessionData sd)
    {
        // Unknown seats are logged and ignored; the squad status is applied with countPlane true,
        // and the aircraft panel refreshes for the player's own carrier.
        MsgClass.Ans_NotifyPilotInfoUpdate tAns = sd.getData<MsgClass.Ans_NotifyPilotInfoUpdate>();
        if (playerObj.ContainsKey(tAns.seatID) == false)
        {
            Debug.LogError("_receivePilotInfoUpdate運行的沒有目標船隻 , ID為 : " + tAns.seatID.ToString());
            return;
        }
        Wars_ShipLocalValue TempValue = playerObj[tAns.seatID];
        SetShipFlyingSquadStatus(TempValue, tAns.pilotOfficerInfo, true);

        // Expects player to be set.
        if (tAns.seatID == player.seatID && player.FlyingSquads != null && player.FlyingSquads.Length > 0)
        {
            UIManager.ins.GetCompByName<BattleAircraftPanel>("BattleAircraftPanel").UpdatePlaneWeaponData();
        }
    }

    public void SetShipFlyingSquadStatus(Wars_ShipLocalValue ship, MsgClass.PilotOfficerInfo Squad, bool countPlane)
    {
        // Squad.setID indexes FlyingSquads directly, and isPlugFuel 1 becomes true, anything else
        // false. The preparation array is reallocated only when its length changes, but every
        // entry is replaced with a new value each time.
        ship.FlyingSquads[Squad.setID].SquadInfo.dataID = Squad.dataID;
        ship.FlyingSquads[Squad.setID].SquadInfo.status = Squad.status;
        ship.FlyingSquads[Squad.setID].SquadInfo.isPlugFuel = Squad.isPlugFuel == 1;
        ship.FlyingSquads[Squad.setID].SquadInfo.deathReason = Squad.dieReason;
        ship.FlyingSquads[Squad.setID].SquadInfo.HP = Squad.curPlaneHp;
        ship.FlyingSquads[Squad.setID].SquadInfo.landingRunwayID = Squad.landingRunwayID;
        ship.FlyingSquads[Squad.setID].SquadInfo.shipPlaneIndex = Squad.shipPlaneIndex;
        ship.FlyingSquads[Squad.setID].SquadInfo.shipPlaneCount = Squad.maxShipPlaneCount;
        ship.FlyingSquads[Squad.setID].SquadInfo.shipPlaneWeaponIndex = Squad.shipPlaneWeaponIndex;
        ship.FlyingSquads[Squad.setID].SquadInfo.shipPlaneWeaponCount = Squad.shipPlaneWeaponCount;
        ship.FlyingSquads[Squad.setID].SquadInfo.endFlyTime = Squad.endFlyTime;
        ship.FlyingSquads[Squad.setID].SquadInfo.endPreparetionTime = Squad.endPreparetionTime;
        if (ship.FlyingSquads[Squad.setID].SquadInfo.planePreparationInfos == null || ship.FlyingSquads[Squad.setID].SquadInfo.planePreparationInfos.Length != Squad.planePreparationInfos.Count)
        {
            ship.FlyingSquads[Squad.setID].SquadInfo.planePreparationInfos = new NFL_PlaneSquad.SquadPlaneValue[Squad.planePreparationInfos.Count];
        }
        for (int idx = 0; idx < ship.FlyingSquads[Squad.setID].SquadInfo.planePreparationInfos.Length; idx++)
        {
            ship.FlyingSquads[Squad.setID].SquadInfo.planePreparationInfos[idx] = new NFL_PlaneSquad.SquadPlaneValue();
            ship.FlyingSquads[Squad.setID].SquadInfo.planePreparationInfos[idx].runwayID = Squad.planePreparationInfos[idx].runwayID;
            ship.FlyingSquads[Squad.setID].SquadInfo.planePreparationInfos[idx].hangerIndex = Squad.planePreparationInfos[idx].hangerIndex;
            ship.FlyingSquads[Squad.setID].SquadInfo.planePreparationInfos[idx].planeCount = Squad.planePreparationInfos[idx].planeCount;
        }
        ship.FlyingSquads[Squad.setID].SetSquadStatus(countPlane);
    }

    public override void FlyingSquadSetReady(MsgClass.Req_PlanePrepare PrepareInfo)
    {
        // Sends the prepared squad request as given.
        NetManager.Send(PrepareInfo, (int)CToSEventCode.PlanePrepare);
    }

    void Send_Req_SyncPlaneInfo(int seat, int set, bool syncPos, Vector3 pos, float rotY,
                                    bool syncControl, float height, float turn, float speed, float climb)
    {
        // Position and control parts are created only when requested, so a request with both flags
        // false carries no planeSyncInfo.
        MsgClass.Req_SyncPlane syncPackage = new MsgClass.Req_SyncPlane();
        syncPackage.seatID = seat;
        syncPackage.setID = set;
        if (syncPos)
        {
            if (syncPackage.planeSyncInfo == null)
            {
                syncPackage.planeSyncInfo = new MsgClass.PlaneSyncInfo();
            }
            syncPackage.planeSyncInfo.positionInfo = new MsgClass.PositionInfo();
            syncPackage.planeSyncInfo.positionInfo.posX = pos.x;
            syncPackage.planeSyncInfo.positionInfo.posY = pos.y;
            syncPackage.planeSyncInfo.positionInfo.posZ = pos.z;
            syncPackage.planeSyncInfo.positionInfo.rotY = rotY;
        }
        if (syncControl)
        {
            if (syncPackage.planeSyncInfo == null)
            {
                syncPackage.planeSyncInfo = new MsgClass.PlaneSyncInfo();
            }
            syncPackage.planeSyncInfo.flightControlInfo = new MsgClass.FlightControlInfo();
            syncPackage.planeSyncInfo.flightControlInfo.height = height;
            syncPackage.planeSyncInfo.flightControlInfo.turn = turn;
            syncPackage.planeSyncInfo.flightControlInfo.speed = speed;
            syncPackage.planeSyncInfo.flightControlInfo.climbRate = climb;
        }
        NetManager.Send(syncPackage, (int)CToSEventCode.SyncPlane);
    }

    private void _receiveSyncPlaneInfo(SessionData sd)
    {
        // Unknown seats are ignored, and exceptions while applying the sync are logged.
        MsgClass.Ans_SyncPlane tAns_Sync = sd.getData<MsgClass.Ans_SyncPlane>();
        try
        {
            if (playerObj.ContainsKey(tAns_Sync.seatID))
            {
                SyncPlayerPlane(playerObj[tAns_Sync.seatID], tAns_Sync.planeSyncInfo, tAns_Sync.setID);
            }
        }
        catch (SystemException se)
        {
            Debug.LogError(se.ToString());
        }
    }

    void SyncPlayerPlane(Wars_ShipLocalValue localValue, MsgClass.PlaneSyncInfo planeSyncInfo, int sqid)
    {
        // Each half is optional and applied only when present.
        if (planeSyncInfo.positionInfo != null)
        {
            localValue.FlyingSquads[sqid].SetSyncPositionInfo(new Vector3(planeSyncInfo.positionInfo.posX, planeSyncInfo.positionInfo.posY, planeSyncInfo.positionInfo.posZ), planeSyncInfo.positionInfo.rotY);
        }
        if (planeSyncInfo.flightControlInfo != null)
        {
            localValue.FlyingSquads[sqid].SetControlSyncInfo(planeSyncInfo.flightControlInfo.speed, planeSyncInfo.flightControlInfo.turn, planeSyncInfo.flightControlInfo.height, planeSyncInfo.flightControlInfo.climbRate);
        }
    }

    public override void AerialAttackAirToAir(int shooterSeatID, int shooterSqid, int targetSeatID, int targetsetID)
    {
        // Air-to-air sets the shooter squad ID; the ground-to-air variant below leaves
        // shooterSetID at the message's default, and the receiver treats an ID of 0 or more as a
        // squad shot.
        NetManager.Send(new MsgClass.Req_AerialAttack()
        {
            shooterSeatID = shooterSeatID,
            shooterSetID = shooterSqid,
            targetSeatID = targetSeatID,
            targetSetID = targetsetID
        }, (int)CToSEventCode.AerialAttack);
    }

    public override void AerialAttackGroundToAir(int shooterSeatID, int targetSeatID, int targetsetID)
    {
        NetManager.Send(new MsgClass.Req_AerialAttack()
        {
            shooterSeatID = shooterSeatID,
            targetSeatID = targetSeatID,
            targetSetID = targetsetID
        }, (int)CToSEventCode.AerialAttack);
    }

    private void _receiveAerialAttackInfo(SessionData sd)
    {
        // Needs the target seat known. A shooter squad ID of 0 or more makes that squad fire;
        // otherwise the shooter's anti-air guns fire at the target squad, which shows the hit. The
        // target squad's HP and plane count are updated either way.
        MsgClass.Ans_AerialAttack tSetValue = sd.getData<MsgClass.Ans_AerialAttack>();
        if (playerObj.ContainsKey(tSetValue.targetSeatID))
        {
            if (tSetValue.shooterSetID >= 0)
            {
                if (playerObj.ContainsKey(tSetValue.shooterSeatID))
                {
                    playerObj[tSetValue.shooterSeatID].FlyingSquads[tSetValue.shooterSetID].PlaneSquadFiring();
                }
            }
            else
            {
                if (playerObj.ContainsKey(tSetValue.shooterSeatID))
                {
                    playerObj[tSetValue.shooterSeatID].FireShipAAguns(playerObj[tSetValue.targetSeatID].FlyingSquads[tSetValue.targetSetID].Position);
                }
                playerObj[tSetValue.targetSeatID].FlyingSquads[tSetValue.targetSetID].AntiAirGunOnFlyingSquad();
            }
            playerObj[tSetValue.targetSeatID].FlyingSquads[tSetValue.targetSetID].SquadChangeHP(
                tSetValue.curPlaneHp, tSetValue.curPlaneCount);
        }
    }
    /// <summary>
    /// 玩家使用 轰炸船只类型武器攻击
    /// </summary>
    /// <param name="shooterID"></param>
    /// <param name="setID"></param>
    /// <param name="pos"></param>
    /// <param name="rotY"></param>
    public override void AirToGroundAttack(int shooterID, int setID, Vector3 pos, float rotY)
    {
        // Sends shooter, squad and the attack position and yaw.
        MsgClass.Req_AirToGroundAttack Action = new MsgClass.Req_AirToGroundAttack();
        Action.shooterSeatID = shooterID;
        Action.shooterSetID = setID;
        Action.positionInfo = new MsgClass.PositionInfo();
        Action.positionInfo.posX = pos.x;
        Action.positionInfo.posY = pos.y;
        Action.positionInfo.posZ = pos.z;
        Action.positionInfo.rotY = rotY;
        NetManager.Send(Action, (int)CToSEventCode.AirToGroundAttack);
    }
    /// <summary>
    /// 接受命中触发
    /// </summary>
    /// <param name="sd"></param>
    public void _receiveAirToGroundAttackInfo(SessionData sd)
    {
        // The shooter's squad drops its weapon with the server's hit ID, weapon count and random
        // ID; unknown seats are ignored and errors logged.
        MsgClass.Ans_AirToGroundAttack tTurnValue = sd.getData<MsgClass.Ans_AirToGroundAttack>();
        try
        {
            if (playerObj.ContainsKey(tTurnValue.shooterSeatID))
            {
                playerObj[tTurnValue.shooterSeatID].FlyingSquads[tTurnValue.shooterSetID].SquadAttackWithWeapon(
                    new Vector3(tTurnValue.positionInfo.posX, tTurnValue.positionInfo.posY, tTurnValue.positionInfo.posZ),
                    tTurnValue.positionInfo.rotY, tTurnValue.hitID, tTurnValue.planeWeaponCount, tTurnValue.randomID);
            }
        }
        catch (SystemException se)
        {
            Debug.LogError(se.ToString());
        }
    }

    public override void ConfirmHitWithBullet(int shooterSeatID, int shooterSetID, int targetSeatID, int hitPart, int hitID, int bulletID)
    {
        // bulletID is sent as planeWeaponIndex.
        NetManager.Send(new MsgClass.Req_ConfirmAirToGroundHit()
        {
            shooterSeatID = shooterSeatID,
            shooterSetID = shooterSetID,
            targetSeatID = targetSeatID,
            hitPart = hitPart,
            hitID = hitID,
            planeWeaponIndex = bulletID
        }, (int)CToSEventCode.ConfirmAirToGroundHit);
    }


    public override void PlaneSquadLanding(int seatID, int setID, int runwayID)
    {
        // Sent with the LandingRequest code; a failure answer reaches _receiveLandingRequestError.
        NetManager.Send(new MsgClass.Req_Landing()
        {
            seatID = seatID,
            setID = setID,
            runwayID = runwayID
        }, (int)CToSEventCode.LandingRequest);
    }

    public void _receiveLandingRequestError(SessionData sd)
    {
        // Tells every squad of the player's ship that landing failed, not only the one that asked;
        // nothing happens without a player ship.
        Debug.LogWarning("_receiveLandingRequestError");
        if(player == null)
        {
            return;
        }
        for (int idx = 0; idx < player.FlyingSquads.Length; idx++)
        {
            player.FlyingSquads[idx].LandingRequestFailed();
        }
    }

    public void _receiveLandingFinishError(SessionData sd)
    {
        // Same for a failed landing finish; nothing happens without a player ship.
        if (player == null)
        {
            return;
        }
        for (int idx = 0; idx < player.FlyingSquads.Length; idx++)
        {
            player.FlyingSquads[idx].LandingFinishFailed();
        }
    }

    public override void PlaneSquadLandingFinished(int seatID, int setID)
    {
        // Sent with the Landing code, whose answers _receiveLandingFinished handles.
        NetManager.Send(new MsgClass.Req_LandingFinished()
        {
            seatID = seatID,
            setID = setID
        }, (int)CToSEventCode.Landing);
    }

    public void _receiveLandingFinished(SessionData sd)
    {
        // The landed squad finishes landing successfully, and the aircraft panel refreshes for the
        // player's own carrier.
        MsgClass.Ans_LandingFinished tAns_Sync = sd.getData<MsgClass.Ans_LandingFinished>();
        try
        {
            if (playerObj.ContainsKey(tAns_Sync.seatID))
            {
                playerObj[tAns_Sync.seatID].FlyingSquads[tAns_Sync.setID].SquadFinishLand(true);
                if (tAns_Sync.seatID == player.seatID && player.FlyingSquads != null && player.FlyingSquads.Length > 0)
                {
                    UIManager.ins.GetCompByName<BattleAircraftPanel>("BattleAircraftPanel").UpdatePlaneWeaponData();
                }
            }
        }
        catch (SystemException se)
        {
            Debug.LogError(se.ToString());
        }
    }

    public override void SendTakeoffRequest(int seatID, int setID)
    {
        // Sends takeoff for the given seat and squad.
        NetManager.Send(new MsgClass.Req_Takeoff()
        {
            setID = setID,
            seatID = seatID
        }, (int)CToSEventCode.Takeoff);
    }

}
