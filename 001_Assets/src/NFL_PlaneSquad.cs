/*
 * Drives one carrier air squad through its whole sortie: reserving hangar and runway slots on the
 * parent ship, staging the hangar planes for takeoff, flying in formation, attacking ships or
 * planes, and circling back to land. SetSquadStatus applies the incoming SquadInfo. It rebuilds
 * performance, the takeoff queue and the m_allplanes array that the rest of the class indexes.
 * FixedUpdate then runs the MoveType state machine each physics step: MovementLogic picks target
 * heading, height and speed, PlaneMovement eases the squad toward them, and wingmen chase their
 * formation slots. Most actions go out as NFLSceneManager requests, while public methods such as
 * SetSquadStatus, SquadPlaneHasTakeoff, SquadAttackWithWeapon, SquadChangeHP and SquadFinishLand
 * apply results to the squad and to the runway and hangar tables it shares with the parent
 * Wars_ShipLocalValue.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 艦載機隊
/// </summary>
public class NFL_PlaneSquad : NFL_PlaneMovement {
    #region Const
    /// <summary>
    /// Squad state read field by field by SetSquadStatus. Besides the statuses listed on status,
    /// SetSquadStatus also treats 4 as the squad being wiped out, choosing OutOfFuel or Elimated
    /// from deathReason.
    /// </summary>
    [Serializable]
    public struct SquadInfoValue {
        public int dataID;//指揮官的數據ID , 0-3 = 玩家指揮官
        public int status;//0 = 更新但還沒啟動 , 1 = 更新並自動開始部署 , 2 = 甲板起飛() , 3 = 降落中
        public int HP;
        public int shipPlaneIndex;
        public int shipPlaneCount;
        public int shipPlaneWeaponIndex;
        public int shipPlaneWeaponCount;
        public int landingRunwayID;
        public bool isPlugFuel;
        /// <summary>
        /// Both times are in server-clock seconds: endFlyTime becomes FlightEndTime and
        /// endPreparetionTime becomes PreparationFinishTime, which gates WaitingForTakeoff.
        /// </summary>
        public int endFlyTime;
        public int endPreparetionTime;
        public int deathReason;//0 = 正常 , 1 = 燃油耗盡 , 2 = 被敵機擊落或被對空系統擊落
        /// <summary>
        /// One entry per hangar slot the squad was given. The order matters: each entry's planes
        /// are placed in m_allplanes after the planes of all earlier entries.
        /// </summary>
        public SquadPlaneValue[] planePreparationInfos;
        /// <summary>
        /// landingRunwayID starts at -1 for no runway. HP starts at 0, which SetSquadStatus would
        /// turn into zero remaining planes unless it is filled in first.
        /// </summary>
        public SquadInfoValue(int dataID, int status, int shipPlaneIndex, int shipPlaneCount, int shipPlaneWeaponIndex, int shipPlaneWeaponCount, bool isPlugFuel, int endFlyTime, int endPreparetionTime, SquadPlaneValue[] planePreparationInfos) {
            this.dataID = dataID;
            this.status = status;
            this.shipPlaneIndex = shipPlaneIndex;
            this.shipPlaneCount = shipPlaneCount;
            this.shipPlaneWeaponIndex = shipPlaneWeaponIndex;
            this.shipPlaneWeaponCount = shipPlaneWeaponCount;
            this.isPlugFuel = isPlugFuel;
            this.endFlyTime = endFlyTime;
            this.endPreparetionTime = endPreparetionTime;
            this.planePreparationInfos = planePreparationInfos;
            this.landingRunwayID = -1;
            this.deathReason = 0;
            this.HP = 0;
        }
    }
    /// <summary>
    /// hangerIndex is a position within the runway's CorrespondingHangerID list, not a hangar ID;
    /// SetSquadStatus resolves it to the hangar ID through that list.
    /// </summary>
    [Serializable]
    public struct SquadPlaneValue {
        public int runwayID;
        public int hangerIndex;
        public int planeCount;
        public SquadPlaneValue(int r, int h, int p) {
            this.runwayID = r;
            this.hangerIndex = h;
            this.planeCount = p;
        }
    }
    /// <summary>
    /// Pooled takeoff-queue entry, one per hangar slot in SquadTakeoffQueue, holding the hangar
    /// planes staged there. SetSquadStatus creates it with the hangar ID in HangerUsed and later
    /// uses RunwayUsed and HangerUsed to reserve RunwayUsedSquad.
    /// </summary>
    public class UsedRunwaySquadData {
        public int RunwayUsed;
        public int HangerUsed;
        public int order;
        public List<NFL_HangerAnimation.HangerPlaneAnimate> thePlanes;
        public UsedRunwaySquadData(int r, int h) {
            RunwayUsed = r;
            HangerUsed = h;
            order = 0;
            thePlanes = new List<NFL_HangerAnimation.HangerPlaneAnimate>();
        }
        /// <summary>
        /// Marks the entry unused with -1 but leaves thePlanes untouched; SetSquadStatus empties
        /// that list before it hands an entry back to the pool.
        /// </summary>
        public void ResetRunwaySquadData() {
            RunwayUsed = -1;
            HangerUsed = -1;
            order = 0;
        }
    }
    /// <summary>
    /// Only IdleAttack drives behaviour in AlertActions; every other value just switches plane
    /// searching off.
    /// </summary>
    public enum AlertType {
        IdleAttack = 0,
        MoveAttack = 1,
        Aggressive = 2,
        ReturnFireIdle = 3,
        ReturnFireAny = 4,
        IgnoreBattles = 5,
    }
    /// <summary>
    /// Numeric order matters. ChangeMoveType grants player control to the range MainPlaneTakeoff
    /// through ReturningToBase and then revokes it for MainPlaneTakeoff. Inserting or reordering
    /// members changes which states accept commands.
    /// </summary>
    public enum MoveType {
        FinishLanding = 0,
        WaitForTakeOff = 1,
        ReadyToTakeoff = 2,
        MainPlaneTakeoff = 3,
        Takeoff = 4,
        Circling = 5,
        MoveToPosition = 6,
        EscortTarget = 7,
        BombingPosition = 8,
        BombingTarget = 9,
        TorpedoPosition = 10,
        TorpedoTarget = 11,
        AirToAirAttack = 12,
        ReturningToBase = 13,
        Landing = 14,
        MainPlaneLanding = 15,
        RequestLanded = 16,
        Elimated = 17,
        OutOfFuel = 18,
        SyncObject = 19,
    }
    #endregion
    #region Variable
    //Global Variable
    [HideInInspector]
    //Read from there while need data
    public SquadInfoValue SquadInfo;

    #region Object in Scene
    public NFL_PlaneAnimation p_an;
    public NFL_PlaneData PlaneData;
    public NFL_PlaneWeapon WeaponData;

    public NFL_HangerAnimation The_Hanger;
    public Wars_ShipLocalValue shipValue;
    public NFL_PlaneFormation FlyingFormation;
    public NFL_PlaneSearch PlaneSearcher;
    /// <summary>
    /// Identifies this squad in the ship's RunwayUsedSquad table, where a slot holds the reserving
    /// squad's sqID or -1. It is also sent with every request to NFLSceneManager.
    /// </summary>
    public int sqID;
    public int FlyingSquadID;
    public bool IsVisiableByPlayer = false;
    #endregion
    #region External Attributes
    //繼承而來的外部屬性  
    public Transform Target;
    public Wars_ShipLocalValue EnemyShip;
    public NFL_PlaneSquad EnemyPlane;
    public float BombHeight;
    /// <summary>
    /// AirToAirAttack drops an enemy whose IsFlying is false; SquadChangeHP, SquadFinishLand and
    /// status 4 in SetSquadStatus clear it.
    /// </summary>
    public bool m_isFlying = false;
    /// <summary>
    /// Holds the weapon type only while weapons remain; PerformanceInitialization resets it to 0
    /// otherwise.
    /// </summary>
    int m_currentWeaponType;
    // STATISTIC INFORMATION
    public float m_MaxSpeed = 0;
    public float m_MaxAngular = 0;
    public float m_Acc = 0;
    public float m_AngularResist = 0;
    public float m_AngularAcc = 0;
    public float m_ClimbRate = 0;
    public float m_ClimbOriginal = 0;
    public float m_DiveRate = 0;
    public float m_TrueClimb = 0;
    public float m_ClimbAcc = 0;
    public float m_DiveAcc = 0;
    public float m_SightRange = 0;//chaced from plane data 
    public float m_AlertRange = 0;//chaced from plane data 
    public float m_AerialConceal = 0;
    public float m_AbsoluteAerialSight = 0;
    public float m_AerialSightRange = 0;
    public float m_AbsoluteSight = 0;
    /// <summary>
    /// Recomputed by each MovementLogic case before use, and read by CompareDistance2D.
    /// </summary>
    public float MinTurningRadius = 0;
    /// <summary>
    /// Point MovementLogic steers toward: Circling orbits it and MoveToPosition flies to it.
    /// </summary>
    public Vector3 m_TargetPos = Vector3.zero;

    /// <summary>
    /// Scratch values for MovementLogic. m_Temp_TargetPos keeps the aim or approach point when
    /// m_TargetPos is replaced by an orbit point, as in the return and landing cases.
    /// </summary>
    public Vector3 m_Temp_TargetDir = Vector3.zero;
    public Vector3 m_Temp_TargetPos = Vector3.zero;
    #endregion
    #region Dynamic Attributes
    // 動態屬性
    public int m_remainPlanes = 0;
    /// <summary>
    /// Previous m_remainPlanes; SquadChangeHP compares against it to count planes lost since the
    /// last update.
    /// </summary>
    public int m_lastPlaneCount = 0;
    public int m_remainWeapons = 0;
    public int m_maxHP = 0;
    public bool m_attacking = false;
    /// <summary>
    /// In AirToAirAttack, m_attackTimer accumulates time with the enemy inside the attack cone and
    /// sends one aerial attack request per full second.
    /// </summary>
    public float m_attackRange = 0, m_attackAngle = 0, m_attackTimer = 0, m_attackAngleDiff = 0, m_attackHeight = 0;
    /// <summary>
    /// Weapon stats copied in PerformanceInitialization. m_dropSpeed is the speed target of an
    /// armed torpedo run, and the two spreads scatter projectile yaw and speed in
    /// SquadAttackWithWeapon.
    /// </summary>
    public float m_weaponRange = 0, m_safeRange = 0, m_weaponSpeed = 0, m_dropSpeed = 0, m_spreadF = 0, m_spreadH = 0;

    /// <summary>
    /// Seconds left of the firing flag set by PlaneSquadFiring; FixedUpdate counts it down and
    /// clears m_attacking at zero.
    /// </summary>
    public float m_FiringTimer = 0;
    /// <summary>
    /// Maps a runway ID to the squad-wide index of the last plane leaving from that runway.
    /// SquadPlaneHasTakeoff releases the runway when that index reports takeoff. Only
    /// SetSquadStatus adds keys.
    /// </summary>
    public Dictionary<int, int> RunwayLastPlane = new Dictionary<int, int>();
    /// <summary>
    /// Runways this squad still occupies for takeoff. WaitingForTakeoff checks each one, and
    /// SquadPlaneHasTakeoff removes them and moves the squad to EscortTarget once the list is
    /// empty.
    /// </summary>
    public List<int> SquadUsedRunway = new List<int>();
    /// <summary>
    /// Attack-run latch for TorpedoTarget and BombingTarget; ChangeMoveType clears it on every
    /// state change.
    /// </summary>
    public bool m_ReadyToAttack = false;

    public AlertType m_CurrentAlert = AlertType.IdleAttack;
    public MoveType m_CurrentMoveType = MoveType.FinishLanding;
    /// <summary>
    /// Lags m_CurrentMoveType until FixedUpdate notices the change and ChangeLastStage reports it.
    /// </summary>
    public MoveType m_LastMoveType = MoveType.FinishLanding;
    /// <summary>
    /// Multicast callbacks added with += by SetFlyingSqaudActionCallback and
    /// RemainCountChangeCallback; OnDestroy drops both chains.
    /// </summary>
    CommandChangedResponse m_FinishDelegate;
    RemainPlanesWeaponChanged m_RemainChange;
    #endregion
    // 內部變數
    // 移動階段
    // TORPEDO - 0 = Waiting , 1 = Aiming , 2 = Torpedo Fired
    // BOMBING - 0 = Waiting , 1 = Diving
    public int m_MoveStage;
    /// <summary>
    /// 正在起飛
    /// </summary>
    public bool m_Takeoff;
    /// <summary>
    /// 準備完成所需之時間
    /// </summary>
    public int PreparationFinishTime;
    public int minPosCount;
    public List<UsedRunwaySquadData> SquadTakeoffQueue;// 起飛隊列 , 擴充飛機資訊
    /// <summary>
    /// Indexed by squad member number, with index 0 the main plane. SetSquadStatus sizes it to
    /// shipPlaneCount, and SquadFinishLand sets it to null.
    /// </summary>
    public NFL_HangerAnimation.HangerPlaneAnimate[] m_allplanes;//強制從飛機隊長控制機移動
    /// <summary>
    /// 飛行時間尚存
    /// </summary>
    public float FlightEndTime;
    // 同步資訊
    public int m_seatID;
    public int m_ownerID;
    public bool isSync;
    /// <summary>
    /// Set by SetSyncPositionInfo. SetSquadStatus uses it to snap planes to the synced pose instead
    /// of replaying takeoff, and the owner clears it afterwards.
    /// </summary>
    public bool m_hasSync;
    public Vector3 m_syncPos;
    public float m_syncRot;
    public float m_syncTargetSpeed;
    public float m_syncTargetAngle;
    public float m_syncTargetHeight;
    /// <summary>
    /// Set to 3.5 seconds on each sync. While it is above zero, a SyncObject squad keeps
    /// extrapolating with PlaneMovement; after that the squad holds its pose until the next sync.
    /// </summary>
    public float m_lastSyncTimer;
    public Matrix4x4 ToWorldMatrix;
    /// <summary>
    /// Physics-time accumulator reset about once per second. WaitForTakeOff polls on it, and
    /// ReturningToBase uses it to try a landing request at most once per second.
    /// </summary>
    public float timer;
    /// <summary>
    /// Angle in degrees around the carrier for the return and landing orbits, wrapped below 360.
    /// </summary>
    public float CircleTimer;
    /// <summary>
    /// Set while a landing-type request is pending so it is not resent; the Failed handlers clear
    /// it only if the squad is still in the matching state.
    /// </summary>
    public bool _cmdSend;
    /// <summary>
    /// Gate checked by every player command method; only ChangeMoveType sets it.
    /// </summary>
    public bool _allowControl;
    // 轟炸計算
    public float BombingDis;
    public float DiveDis;
    /// <summary>
    /// Fall time of a bomb released with DiveRate downward speed from the weapon's drop height,
    /// computed in PerformanceInitialization.
    /// </summary>
    public float m_bombingTime;
    /// <summary>
    /// Horizontal distance and height used up while the pitch swings through the dive angle at 50
    /// degrees per second, the same rate PlaneMovement uses to ease pitch.
    /// </summary>
    public float m_diveChangingDis;
    public float m_diveChangingHeight;
    /// <summary>
    /// Dive pitch in degrees, negative for nose down.
    /// </summary>
    public float m_diveAnX;
    /// <summary>
    /// False after a new sync arrives, until FixedUpdate snaps m_Pos and heading to it, so each
    /// sync is applied once.
    /// </summary>
    public bool m_SyncedPos = true;
    /// <summary>
    /// Pools shared by every squad in the scene. Entries are taken from the front and returned to
    /// the back.
    /// </summary>
    static List<UsedRunwaySquadData> RunwaySquadDataPool = new List<UsedRunwaySquadData>();
    static List<MsgClass.PlanePreparationInfo> PlanePreparationPool = new List<MsgClass.PlanePreparationInfo>();
    /// <summary>
    /// 從池化系統獲取一個新的
    /// </summary>
    static UsedRunwaySquadData GetRunwaySquadDataFromPool(int r, int h) {
        UsedRunwaySquadData a;
        if (RunwaySquadDataPool.Count == 0) {
            a = new UsedRunwaySquadData(r, h);
        }
        else {
            a = RunwaySquadDataPool[0];
            RunwaySquadDataPool.RemoveAt(0);
            a.RunwayUsed = r;
            a.HangerUsed = h;
        }
        return a;
    }

    /// <summary>
    /// 將使用完畢的資料歸還到池化系統
    /// </summary>
    static void ReturnRunwaySquadDataToPool(UsedRunwaySquadData d) {
        d.ResetRunwaySquadData();
        RunwaySquadDataPool.Add(d);
    }

    /// <summary>
    /// Drains the list front to back, leaving it empty while every entry goes to the shared pool.
    /// </summary>
    static void ReturnRunwaySquadDataListToPool(List<UsedRunwaySquadData> d) {
        while (d.Count > 0) {
            d[0].ResetRunwaySquadData();
            RunwaySquadDataPool.Add(d[0]);
            d.RemoveAt(0);
        }
    }

    /// <summary>
    /// 從池化系統獲取一個新的
    /// </summary>
    static MsgClass.PlanePreparationInfo GetPlanePreparationInfoFromPool() {
        MsgClass.PlanePreparationInfo a;

        if (PlanePreparationPool.Count == 0) {
            a = new MsgClass.PlanePreparationInfo();
        }
        else {
            a = PlanePreparationPool[0];
            PlanePreparationPool.RemoveAt(0);
        }

        return a;
    }

    /// <summary>
    /// Moves every info into the pool and leaves the caller's list empty.
    /// </summary>
    static void ReturnPlanePreparationInfoToPool(List<MsgClass.PlanePreparationInfo> d) {
        while (d.Count > 0) {
            PlanePreparationPool.Add(d[0]);
            d.RemoveAt(0);
        }
    }
    #endregion
    #region Core Function
    /// <summary>
    /// Resets runway bookkeeping and finds the shared formation when none is assigned: it uses a
    /// scene object tagged PlaneFormation, or instantiates the formation prefab when no such object
    /// is found.
    /// </summary>
    private void Awake() {
        RunwayLastPlane = new Dictionary<int, int>();
        SquadUsedRunway = new List<int>();
        m_CurrentMoveType = MoveType.FinishLanding;
        if (FlyingFormation == null)
        {
            if (GameObject.FindWithTag("PlaneFormation") == null)
            {
                FlyingFormation = Instantiate<GameObject>(Wars_Values.LoadObject(LoadAssetType.Ships, "planeformation") as GameObject).GetComponent<NFL_PlaneFormation>();
            }
            else
            {
                FlyingFormation = GameObject.FindWithTag("PlaneFormation").GetComponent<NFL_PlaneFormation>();
            }
        }
    }

    /// <summary>
    /// Clears both callback chains.
    /// </summary>
    void OnDestroy() {
        m_FinishDelegate = null;
        m_RemainChange = null;
    }

    /// <summary>
    /// m_Pos is the position PlaneMovement computes; FixedUpdate then writes it to the transform.
    /// </summary>
    public Vector3 Position {get {return m_Pos;}}
    /// <summary>
    /// Seconds left until FlightEndTime by the server clock; negative once the flight time has run
    /// out.
    /// </summary>
    public float RemainFlightTime { get { return (float)(FlightEndTime - TimeSystem.Instance.GetServerTime()); } }
    public float RemainPrepareTime { get { return (float)(PreparationFinishTime - TimeSystem.Instance.GetServerTime()); } }
    
    #region Get/Set Functions
    public float FlyingSquadSpeed { get { return m_Speed; } }
    public float FlyingSquadHorizonSpeed { get { return m_HorizonSpeed; } }
    public bool FiringMG { get { return m_attacking; } }
    public int RemainPlanes { get { return m_remainPlanes; } }
    public int RemainWeapons { get { return m_remainWeapons; } }
    /// <summary>
    /// MaxSpeed and MaxAngular report the stored limits times 1.12, and ClimbRate reports the
    /// stored rate times 1.5, so these differ from the values PlaneMovement uses.
    /// </summary>
    public float MaxSpeed { get { return m_MaxSpeed * 1.12f; } }
    public float MaxAngular { get { return m_MaxAngular * 1.12f; } }
    public float Acceleration { get { return m_MaxSpeed; } }
    public float AngularResist { get { return m_AngularResist; } }
    public float AngularAcc { get { return m_MaxAngular; } }
    public float ClimbRate { get { return m_ClimbRate * 1.5f; } }
    public float TrueAngular { get { return m_TrueAngular; } }
    public Vector3 TargetPosition { get { return m_TargetPos; } }
    public float AerialConceal { get { return m_AerialConceal; } }
    public float AbsoluteAerialSight { get { return m_AbsoluteAerialSight; } }
    public float AerialSightRange { get { return m_AerialSightRange; } }
    public float AbsoluteSight { get { return m_AbsoluteSight; } }
    public float SightRange { get { return m_SightRange; } }
    public bool IsFlying { get { return m_isFlying; } }
    public int WeaponTypeUsing { get { return m_currentWeaponType; } }
    #endregion
    #region O/W Functions
    /// <summary>
    /// Binds the squad to its ship and hangar and makes sure an NFL_PlaneSearch component exists.
    /// Call it before PerformanceInitialization, which logs an error while PlaneSearcher is still
    /// missing.
    /// </summary>
    public void ApplyBasicData(Wars_ShipLocalValue shiplocal, List<NFL_PlaneSquad> p_list) {
        shipValue = shiplocal;
        The_Hanger = shiplocal.HangerAnimationManager;
        if (PlaneSearcher == null)
        {
            PlaneSearcher = this.gameObject.GetComponent<NFL_PlaneSearch>();
            if (PlaneSearcher == null)
            {
                PlaneSearcher = gameObject.AddComponent<NFL_PlaneSearch>() as NFL_PlaneSearch;
            }
        }
        PlaneSearcher.SetPlaneSearcherByPlane(p_list, shipValue, this, m_AlertRange);
    }
    /// <summary>
    /// Recomputes the live limits. A null p_Data keeps the previous plane values, and extraFuel
    /// subtracts the plane's Reduce penalties. Weapon penalties apply only while m_remainWeapons is
    /// above zero, so callers set the weapon count first; rerunning it after the last weapon is
    /// spent restores unladen performance. Example: MaxSpeed 220 with ReduceSpeed 22 and extra fuel
    /// gives 220/11 - 22/11 = 18.
    /// </summary>
    public void PerformanceInitialization(NFL_PlaneData p_Data, NFL_PlaneWeapon w_Data, bool extraFuel)
    {
        if(p_Data != null)
        {
            m_MaxSpeed = p_Data.MaxSpeed / 11.0f - (extraFuel ? p_Data.ReduceSpeed / 11f : 0f);
            m_Acc = p_Data.Acceleration - (extraFuel ? p_Data.ReduceAcc : 0f);
            m_MaxAngular = p_Data.MaxAngular - (extraFuel ? p_Data.ReduceAngularSpeed : 0f);
            m_AngularAcc = p_Data.AngularAcceleration - (extraFuel ? p_Data.ReduceAngularAcc : 0f);
            m_AngularResist = p_Data.AngularResist / 11.0f;
            m_TargetHeight = p_Data.FlyingHeight;
            m_ClimbOriginal = p_Data.ClimbRate / 11.0f * 3.6f;
            m_ClimbRate = m_ClimbOriginal;
            m_DiveRate = p_Data.DiveRate / 11.0f * 3.6f;
            m_RotSpeed = m_TargetRotSpeed = 0;
            m_attackRange = p_Data.PlaneAttackRange;
            m_attackAngle = p_Data.PlaneAttackAngle;
            m_attackHeight = p_Data.PlaneAttackHeight;
            m_maxHP = p_Data.PlaneMaxHP;
            m_AerialConceal = p_Data.AerialConceal;
            m_AbsoluteAerialSight = p_Data.AbsoluteAerialSight;
            m_AbsoluteSight = p_Data.AbsoluteSight;
            m_AerialSightRange = p_Data.AerialSightRange;
            m_SightRange = p_Data.SightRange;
            m_AlertRange = p_Data.AlertRange * Wars_Values.DistanceRate;// Trans As Meter
        }

        m_currentWeaponType = 0;
        if (w_Data != null)//replace when needed! , if no weapon , call performance with null value...
        {
            m_weaponRange = w_Data.Range;
            m_safeRange = w_Data.SafeRange;
            m_weaponSpeed = w_Data.Speed;
            m_dropSpeed = w_Data.DropSpeed / 11.0f;
            m_spreadF = w_Data.SpreadF;
            m_spreadH = w_Data.SpreadH;
            if (m_remainWeapons > 0) {
                m_MaxSpeed -= w_Data == null ? 0 : w_Data.WeaponReduceSpeed / 11.0f;
                m_Acc -= w_Data == null ? 0 : w_Data.WeaponReduceAcc;
                m_MaxAngular -= w_Data == null ? 0 : w_Data.WeaponReduceAngularSpeed;
                m_AngularAcc -= w_Data == null ? 0 : w_Data.WeaponReduceAngularAcc;
                m_currentWeaponType = (int)w_Data.WeaponType;
            }

            if (w_Data != PlaneData)
            {
                m_diveChangingDis = 0f;
                // Dive geometry for bombing: m_diveAnX = -asin(DiveRate / MaxSpeed) in degrees.
                // With DiveRate 10 and MaxSpeed 20 that is -30, so the pitch change takes 30 / 50
                // = 0.6 s and loses 0.6 * 10 = 6 of height.
                m_diveAnX = Mathf.Asin(Mathf.Clamp(m_DiveRate / m_MaxSpeed, -1f, 1f)) * 57.29578f * -1;
                float t = Mathf.Abs(m_diveAnX);
                m_diveChangingHeight = Mathf.Abs(t / 50) * m_DiveRate;
                // Steps the pitch back from the dive angle to level at 50 degrees per second,
                // summing the horizontal travel. With fixedDeltaTime 0.02 and the example above,
                // that is 30 steps of 20 * cos(t) * 0.02, about 11.5.
                for (; t > 0; t -= 50f * Time.fixedDeltaTime)
                {
                    m_diveChangingDis += m_MaxSpeed * Mathf.Cos(t * Mathf.Deg2Rad) * Time.fixedDeltaTime;
                }
                // Solves DropHeight = DiveRate * t + G * t * t / 2, with G the gravity magnitude;
                // Physics.gravity.y is negative. DiveRate 10, DropHeight 30 and gravity -9.81 give
                // (10 - sqrt(100 + 588.6)) / -9.81, about 1.66 s.
                m_bombingTime = (m_DiveRate - Mathf.Sqrt(m_DiveRate * m_DiveRate - 2 * Physics.gravity.y * w_Data.DropHeight)) / Physics.gravity.y;
            }
            
        }

        // The speed target is reset to the new top speed so the squad accelerates to it, and the
        // search radius follows m_AlertRange.
        m_TargetSpeed = m_MaxSpeed;
        if (PlaneSearcher != null) {
            PlaneSearcher.SetAttackRanage(m_AlertRange);
        }
        else {
            Debug.LogError("警告 : " + gameObject.name + " 的PlaneSearch沒有被生成 , 飛機組卻被使用。");
        }
    }
    
    /// <summary>
    /// 嘗試將艦載機隊加入戰場
    /// </summary>
    public int CheckDeckAvailable(int planeSlot, int plane_count, int weaponUse, int weapon_count, bool extraFuel) {
        if (m_CurrentMoveType != MoveType.FinishLanding)
        {
            return 1;
        }

        // planeSlot and weaponUse index the ship arrays directly, so they must be valid slots. A
        // weaponUse of -1 means no weapon and skips both weapon checks.
        if (shipValue.CarriedPlaneData[planeSlot] == null) { return 2; }
        if (plane_count <= 0 || shipValue.RemainPlaneCount[planeSlot] < plane_count) { return 3; }
        NFL_PlaneData d = shipValue.CarriedPlaneData[planeSlot];
        NFL_PlaneWeapon w = null;
        if (plane_count > d.MaxPlaneCountOfSquad) { return 4; }
        if (weaponUse != -1) {
            w = shipValue.CarriedPlaneWeaponData[weaponUse];
            if (w == null) { return 5; }
            if (shipValue.RemainPlaneWeapon[weaponUse] < weapon_count) { return 6; }
        }

        // Round-robin search over hangar slot positions. Slot 0 is tried on every runway, then
        // slot 1 on every runway, and so on, so planes spread across runways before filling deeper
        // hangars. A runway counts as exhausted once hangerCount passes its hangar list. The loop
        // stops when every runway is exhausted or every plane has a place.
        int remain = plane_count;
        bool[] DeckChecked = new bool[shipValue.shipData.planeData[0].Runway.Length];
        int runwaySearchCount = 0;
        int hangerCount = 0;						//對於每個跑道,右舷0(2)號機庫乙個(標準3),再找左舷0(1)號,再來右舷1(3)號(標準4)...
        int availableHangars = 0;
        List<MsgClass.PlanePreparationInfo> availablePreparationInfos = new List<MsgClass.PlanePreparationInfo>();
        while (runwaySearchCount < shipValue.shipData.planeData[0].Runway.Length && remain > 0) {//直到檢查完所有跑道或起飛資訊全部填入
            for (int i = 0; i < shipValue.shipData.planeData[0].Runway.Length; i++) {//對每條跑道作處理
                if (hangerCount < shipValue.shipData.planeData[0].Runway[i].CorrespondingHangerID.Length) {//如果機庫標號超過跑道最大機庫數則跳過
                    // Slots below the runway's RunwayUsedHangerCount are already in use. Any slot
                    // holding a squad ID in RunwayUsedSquad is reserved by a squad.
                    if (hangerCount < shipValue.RunwayUsedHangerCount[i]) continue;//跑道被使用的機庫數大於當前機庫序號則跳過
                    if (shipValue.RunwayUsedSquad[i][hangerCount] != -1) continue;//檢查此機庫打算爆發的機隊數量，這個檢查可以被優化
                    availableHangars = shipValue.shipData.planeData[0].Runway[i].CorrespondingHangerID[hangerCount];//此機庫的編號
                    // A hangar fits when the wing width is within its MaxWidth and its float-plane
                    // setting equals the plane's.
                    if (d.WingWidth <= shipValue.shipData.planeData[0].Hangers[availableHangars].MaxWidth && d.FloatPlane == shipValue.shipData.planeData[0].Hangers[availableHangars].FloatPlaneOnly) {//如果機庫編號情況符合現在的飛機需求
                        MsgClass.PlanePreparationInfo tempPrepareInfo = GetPlanePreparationInfoFromPool();
                        tempPrepareInfo.runwayID = i;
                        tempPrepareInfo.hangerIndex = hangerCount;
                        // Example: 7 planes against hangars with 4 stopping positions each give
                        // infos of 4, then min(3, 4) = 3. remain goes 7, 3, 0, which breaks out of
                        // the runway loop.
                        tempPrepareInfo.planeCount = Mathf.Min(remain, shipValue.shipData.planeData[0].Hangers[availableHangars].MaxPlaneStoppingPos);
                        availablePreparationInfos.Add(tempPrepareInfo);//記錄下來
                        remain = Mathf.Clamp(remain - shipValue.shipData.planeData[0].Hangers[availableHangars].MaxPlaneStoppingPos, 0, plane_count);
                    }
                }
                else if (DeckChecked[i] == false) {
                    DeckChecked[i] = true;
                    runwaySearchCount++;
                }
                if (remain <= 0) break;
            }
            hangerCount++;
        }

        // 把上述Info填入此Squad資料
        if (remain > 0) {
            ReturnPlanePreparationInfoToPool(availablePreparationInfos);//回收起飛信息池化項目
            return 7;
        }
        //如果成功 傳輸資料至伺服端 , 伺服端資訊必成功 , 直接設定到機隊
        //Need Data Segment : 艦載機ID , 艦載機武器ID , 艦載機數量 , 武器數量 , 起飛資訊
        MsgClass.Req_PlanePrepare request = new MsgClass.Req_PlanePrepare();
        request.seatID = shipValue.seatID;
        request.setID = sqID;
        request.shipPlaneIndex = planeSlot;
        request.isPlugFuel = extraFuel ? 1 : 0;
        if (request.shipPlaneWeaponIndex != -1) {
            request.shipPlaneWeaponIndex = weaponUse;
        }
        // The weapon index sent is weaponUse only when weapon data was found, and -1 otherwise.
        if (w != null) {
            request.shipPlaneWeaponIndex = weaponUse;
        }
        else {
            request.shipPlaneWeaponIndex = -1;
        }

        for (int i = 0; i < availablePreparationInfos.Count; i++) {
            request.planePreparationInfos.Add(availablePreparationInfos[i]);
        }


        NFLSceneManager.RequestFlyingSquadSetReady(request);
        return 0;
    }

    //透過嘗試檢查可以放下多少機
    public int CheckDeckAvailableCount(int planeSlot) {
        if(planeSlot < 0 || planeSlot >= shipValue.CarriedPlaneData.Length)
        {
            return 0;
        }
        if (shipValue.CarriedPlaneData[planeSlot] == null) { return 0; }
        NFL_PlaneData d = shipValue.CarriedPlaneData[planeSlot];
        int count = 0;
        bool[] DeckChecked = new bool[shipValue.shipData.planeData[0].Runway.Length];
        int runwaySearchCount = 0;
        int hangerCount = 0;						//對於每個跑道,右舷0(2)號機庫乙個(標準3),再找左舷0(1)號,再來右舷1(3)號(標準4)...
        int reservedHangar = 0;
        while (runwaySearchCount < shipValue.shipData.planeData[0].Runway.Length && count < d.MaxPlaneCountOfSquad) {//直到檢查完所有跑道或起飛資訊全部填入
            for (int i = 0; i < shipValue.shipData.planeData[0].Runway.Length; i++) {//對每條跑道作處理
                if (hangerCount < shipValue.shipData.planeData[0].Runway[i].CorrespondingHangerID.Length) {//如果機庫標號超過跑道最大機庫數則跳過
                    reservedHangar = shipValue.shipData.planeData[0].Runway[i].CorrespondingHangerID[hangerCount];
                    if (hangerCount < shipValue.RunwayUsedHangerCount[i]) continue;//跑道被使用的機庫數大於當前機庫序號則跳過
                    if (d.WingWidth <= shipValue.shipData.planeData[0].Hangers[reservedHangar].MaxWidth && d.FloatPlane == shipValue.shipData.planeData[0].Hangers[reservedHangar].FloatPlaneOnly) {//如果機庫編號情況符合現在的飛機需求
                        count += shipValue.shipData.planeData[0].Hangers[reservedHangar].MaxPlaneStoppingPos;
                        count = Mathf.Clamp(count, 0, d.MaxPlaneCountOfSquad);
                    }
                }
                else if (DeckChecked[i] == false) {
                    DeckChecked[i] = true;
                    runwaySearchCount++;
                }
            }
            hangerCount++;
        }
        return count;
    }
    /// <summary>
    /// 根據伺服端傳來之Util數值設定艦載機隊的動作機制
    /// </summary>
    public void SetSquadStatus(bool countPlane) {//當改變機隊狀態時同時將飛機扣除掉
        //舊的處理斷開
        for (int i = 0; i < shipValue.RunwayUsedSquad.Length; i++) {
            for (int j = 0; j < shipValue.RunwayUsedSquad[i].Count; j++) {
                if (shipValue.RunwayUsedSquad[i][j] == sqID) {
                    shipValue.RunwayUsedSquad[i][j] = -1;
                }
            }
        }
        // 各機庫移動爆發數設定
		bool FP = SquadInfo.isPlugFuel;
        // m_remainWeapons must be set before PerformanceInitialization, which applies
        // loaded-weapon penalties only while it is above zero.
        if (SquadInfo.shipPlaneWeaponIndex >= 0)
        {
            m_remainWeapons = SquadInfo.shipPlaneWeaponCount;
        }
        else
        {
            m_remainWeapons = 0;
        }
        PerformanceInitialization(SquadInfo.shipPlaneIndex < 0 ? null : shipValue.CarriedPlaneData[SquadInfo.shipPlaneIndex], SquadInfo.shipPlaneWeaponIndex < 0 ? null : shipValue.CarriedPlaneWeaponData[SquadInfo.shipPlaneWeaponIndex],FP);
        FlightEndTime = SquadInfo.endFlyTime;
        PreparationFinishTime = SquadInfo.endPreparetionTime;
        // Weapon is the weapon's PlaneWeaponID, or -1 when the squad carries none.
        int Weapon = SquadInfo.shipPlaneWeaponIndex < 0 ? -1 : shipValue.CarriedPlaneWeaponData[SquadInfo.shipPlaneWeaponIndex].PlaneWeaponID;
        int count = 0;
        int hc = 0;
        int wc = 0;
        int rIndex = 0;
        List<float> runwayTakeoffTimingFix = new List<float>();
        List<float> takeoffTimingFix = new List<float>();

        // Reallocated only when the plane count changes, so an unchanged squad keeps its existing
        // array.
        if (m_allplanes == null || m_allplanes.Length != SquadInfo.shipPlaneCount) {
            m_allplanes = new NFL_HangerAnimation.HangerPlaneAnimate[SquadInfo.shipPlaneCount];
        }
        SquadUsedRunway.Clear();
        RunwayLastPlane.Clear();
        if (SquadTakeoffQueue == null) {
            SquadTakeoffQueue = new List<UsedRunwaySquadData>();
        }

        // Weapons one plane carries for this plane and weapon pair; the large default keeps the
        // arming test false. Planes are armed in processing order while the total covers another
        // full load: with 2 per plane and 3 weapons, the first plane passes 3 >= 2 and the second
        // fails 3 >= 4.
        int weaponUsageMax = 1000000;
        if (SquadInfo.shipPlaneWeaponCount > 0)
        {
            for (int t = 0; t < shipValue.CarriedPlaneData[SquadInfo.shipPlaneIndex].WeaponPerCount.Length; t++)
            {
                if(shipValue.CarriedPlaneData[SquadInfo.shipPlaneIndex].WeaponUsed[t] == shipValue.CarriedPlaneWeaponData[SquadInfo.shipPlaneWeaponIndex].PlaneWeaponID)
                {
                    weaponUsageMax = shipValue.CarriedPlaneData[SquadInfo.shipPlaneIndex].WeaponPerCount[t];
                    break;
                }
            }
        }

        // Statuses 0 and 2 change nothing here; status 2 is handled by the per-plane pass further
        // down.
        if (SquadInfo.status == 0) {//待發 , 不進行額外之行動
        }
        else if (SquadInfo.status == 1) {//開始部署 , 將機隊狀態改為準備起飛
            ChangeMoveType(MoveType.WaitForTakeOff);
            // Stock is deducted only when countPlane is true; SquadFinishLand adds survivors back
            // under the same flag.
            if (countPlane) {//須扣除艦載機
                shipValue.RemainPlaneCount[SquadInfo.shipPlaneIndex] -= SquadInfo.shipPlaneCount;
                if (Weapon != -1) {
                    shipValue.RemainPlaneWeapon[SquadInfo.shipPlaneWeaponIndex] -= SquadInfo.shipPlaneWeaponCount;
                }
            }
        }
        else if (SquadInfo.status == 2) {//正式起飛 , 進行模型修正
        }
        else if(SquadInfo.status == 3)
        {
            shipValue.SetRunwayLanding(SquadInfo.landingRunwayID);
        }
        else if (SquadInfo.status == 4) {//機隊全滅 , 擊破模型
            // deathReason 1 maps to OutOfFuel, and any other value maps to Elimated.
            m_isFlying = false;
            Debug.LogWarning(SquadInfo.deathReason == 1 ? "沒油了" : "被擊落了");
            ChangeMoveType(SquadInfo.deathReason == 1 ? MoveType.OutOfFuel : MoveType.Elimated);
        }
        //以下所有 , 首先更改從甲板起飛隊列組織, 接著填入飛機資訊

        for (int i = 0; i < SquadTakeoffQueue.Count || i < SquadInfo.planePreparationInfos.Length; i++)
        {

            // 如果隊列數量比較大顯示多處理跑道造成
            if (i >= SquadInfo.planePreparationInfos.Length) {
                // The loop runs over the longer of the queue and the new preparation list. Surplus
                // queue entries from an earlier, larger layout return their planes to the hangar
                // and go back to the pool, and i-- keeps the index on the next entry after
                // RemoveAt.
                for (int t = 0; t < SquadTakeoffQueue[i].thePlanes.Count; t++) {
                    The_Hanger.RemovePlaneFromAnimation(SquadTakeoffQueue[i].thePlanes[t], PlaneData);
                    SquadTakeoffQueue[i].thePlanes[t] = null;
                }
                SquadTakeoffQueue[i].thePlanes.Clear();
                ReturnRunwaySquadDataToPool(SquadTakeoffQueue[i]);
                SquadTakeoffQueue.RemoveAt(i);
                i--;
                continue;
            }

            // Each runway is registered once, with RunwayLastPlane at 0 until the entries below
            // set it.
            if (!SquadUsedRunway.Contains(SquadInfo.planePreparationInfos[i].runwayID))
            {
                SquadUsedRunway.Add(SquadInfo.planePreparationInfos[i].runwayID);
                RunwayLastPlane.Add(SquadInfo.planePreparationInfos[i].runwayID,0);
            }

            // hc is the hangar ID behind this entry's slot position on its runway.
            hc = shipValue.shipData.planeData[0].Runway[SquadInfo.planePreparationInfos[i].runwayID].CorrespondingHangerID[SquadInfo.planePreparationInfos[i].hangerIndex];

            if (SquadInfo.status == 1)
            {
                // While preparing (status 1), the ship records how many planes this hangar
                // launches.
                shipValue.HangerDistribution[hc] = SquadInfo.planePreparationInfos[i].planeCount;
            }

			// Both timing lists are padded with zeros so they can be indexed by runway ID.
			if(runwayTakeoffTimingFix.Count <= SquadInfo.planePreparationInfos[i].runwayID){
				for(int t = runwayTakeoffTimingFix.Count;t < SquadInfo.planePreparationInfos[i].runwayID + 1;t++){
					runwayTakeoffTimingFix.Add(0f);
                    takeoffTimingFix.Add(0f);
				}
			}
				
            // For an existing queue entry, planes beyond the new count go back to the hangar and
            // missing planes are fetched. Planes are also replaced when PlaneData, which still
            // holds the previous plane type at this point, differs from the newly assigned type.
            if (i < SquadTakeoffQueue.Count && i < SquadInfo.planePreparationInfos.Length) {
                for (int j = 0; j < SquadTakeoffQueue[i].thePlanes.Count || j < SquadInfo.planePreparationInfos[i].planeCount; j++) {
                    if (j >= SquadInfo.planePreparationInfos[i].planeCount) {
                        The_Hanger.RemovePlaneFromAnimation(SquadTakeoffQueue[i].thePlanes[j], PlaneData);
                        SquadTakeoffQueue[i].thePlanes[j] = null;
                        SquadTakeoffQueue[i].thePlanes.RemoveAt(j);

                        j--;
                        continue;
                    }
                    if (j >= SquadTakeoffQueue[i].thePlanes.Count) {
                        SquadTakeoffQueue[i].thePlanes.Add(The_Hanger.GetHangerPlane(this, shipValue.CarriedPlaneData[SquadInfo.shipPlaneIndex], SquadInfo.shipPlaneCount, count));
                    }
                    else if (SquadTakeoffQueue[i].thePlanes[j] == null) { // 機庫內飛機發生變化 , 將為空的警告移除
                        SquadTakeoffQueue[i].thePlanes[j] = The_Hanger.GetHangerPlane(this, shipValue.CarriedPlaneData[SquadInfo.shipPlaneIndex], SquadInfo.shipPlaneCount, count);
                    }
                    else if (PlaneData.PlaneID != shipValue.CarriedPlaneData[SquadInfo.shipPlaneIndex].PlaneID) {//發生變化 , 移除目前的飛機後更換
                        The_Hanger.RemovePlaneFromAnimation(SquadTakeoffQueue[i].thePlanes[j],PlaneData);
                        SquadTakeoffQueue[i].thePlanes[j] = null;
                        SquadTakeoffQueue[i].thePlanes[j] = The_Hanger.GetHangerPlane(this, shipValue.CarriedPlaneData[SquadInfo.shipPlaneIndex], SquadInfo.shipPlaneCount, count);
                    }
                    // Squad member number: wc counts the planes of earlier entries, plus the
                    // plane's order within its hangar from GetPlaneRealOrder. Example: after a
                    // first entry of 4 planes, the second entry's planes take indexes 4 and up.
                    // Index 0 becomes the main plane.
                    rIndex = wc + The_Hanger.GetPlaneRealOrder(hc, SquadInfo.planePreparationInfos[i].planeCount, j);
                    m_allplanes[rIndex] = SquadTakeoffQueue[i].thePlanes[j];
                    m_allplanes[rIndex].Plane.MainPlane = rIndex == 0 ? true : false;
                    m_allplanes[rIndex].Plane.Formation = SquadInfo.shipPlaneCount;
                    m_allplanes[rIndex].Plane.MemberNum = rIndex;
                    // Arms this plane only while the weapon total covers count + 1 full loads; see
                    // weaponUsageMax.
                    m_allplanes[rIndex].Plane.Initialization(FP,Weapon,SquadInfo.shipPlaneWeaponCount >= (count+1)*weaponUsageMax);
                    m_allplanes[rIndex].UsedHangerID = hc;
                    m_allplanes[rIndex].UsedRunwayID = SquadInfo.planePreparationInfos[i].runwayID;
                    m_allplanes[rIndex].WaitingPosID = j;
                    m_allplanes[rIndex].Count = SquadInfo.planePreparationInfos[i].planeCount;
                    m_allplanes[rIndex].Order = j;
					// Reads the runway offset before this entry adds to it, so the first hangar on
					// a runway gets no extra delay.
					m_allplanes[rIndex].AdditionalTakeoffTime = takeoffTimingFix[SquadInfo.planePreparationInfos[i].runwayID];
                    if (SquadInfo.status == 1) {
                        The_Hanger.SetPlaneToAnimation(SquadTakeoffQueue[i].thePlanes[j], hc, j, SquadInfo.shipPlaneCount, count);
                    }
                    else if (SquadInfo.status == 2) {//no need to set position
                    }
                    count++;
                }
                // Records the squad-wide index of the plane that leaves this runway last;
                // SquadPlaneHasTakeoff uses it to release the runway.
                RunwayLastPlane[SquadInfo.planePreparationInfos[i].runwayID] = wc + The_Hanger.GetPlaneLastHangerNum(hc, SquadInfo.planePreparationInfos[i].planeCount);
                wc += SquadInfo.planePreparationInfos[i].planeCount;
            }
            else if (i >= SquadTakeoffQueue.Count && i < SquadInfo.planePreparationInfos.Length) {
                // New entries come from the pool with hangar ID hc, are filled with fresh hangar
                // planes, and are then numbered and initialised as above.
                SquadTakeoffQueue.Add(GetRunwaySquadDataFromPool(SquadInfo.planePreparationInfos[i].runwayID,hc));
                for (int j = 0; j < SquadInfo.planePreparationInfos[i].planeCount; j++) {
                    SquadTakeoffQueue[i].thePlanes.Add(The_Hanger.GetHangerPlane(this, shipValue.CarriedPlaneData[SquadInfo.shipPlaneIndex], SquadInfo.shipPlaneCount, count));
                    rIndex = wc + The_Hanger.GetPlaneRealOrder(hc, SquadInfo.planePreparationInfos[i].planeCount, j);
                    // If rIndex falls outside m_allplanes, the failed assignment is caught and the
                    // sizes and indexes are logged.
                    try {
                        m_allplanes[rIndex] = SquadTakeoffQueue[i].thePlanes[j];
                    }
                    catch {
                        Debug.LogWarning("pl: " + m_allplanes.Length + " , " + rIndex + " , SquadTakeoffQueue : " + SquadTakeoffQueue.Count + " , " + i + " , SquadTakeoffQueue[m][p] : " + SquadTakeoffQueue[i].thePlanes.Count + " , " + j);
                    }
                    m_allplanes[rIndex].Plane.MainPlane = rIndex == 0 ? true : false;
                    m_allplanes[rIndex].Plane.Formation = SquadInfo.shipPlaneCount;
                    m_allplanes[rIndex].Plane.MemberNum = rIndex;
                    m_allplanes[rIndex].Plane.Initialization(FP, Weapon, SquadInfo.shipPlaneWeaponCount >= (count + 1) * weaponUsageMax);
                    m_allplanes[rIndex].UsedHangerID = hc;
                    m_allplanes[rIndex].UsedRunwayID = SquadInfo.planePreparationInfos[i].runwayID;
                    m_allplanes[rIndex].WaitingPosID = j;
                    m_allplanes[rIndex].Count = SquadInfo.planePreparationInfos[i].planeCount;
                    m_allplanes[rIndex].Order = j;
                    m_allplanes[rIndex].AdditionalTakeoffTime = takeoffTimingFix[SquadInfo.planePreparationInfos[i].runwayID];
                    if (SquadInfo.status == 1) {
                        The_Hanger.SetPlaneToAnimation(SquadTakeoffQueue[i].thePlanes[j], hc, j, SquadInfo.shipPlaneCount, count);
                    }
                    count++;
                }
                RunwayLastPlane[SquadInfo.planePreparationInfos[i].runwayID] = wc + The_Hanger.GetPlaneLastHangerNum(hc, SquadInfo.planePreparationInfos[i].planeCount);
                wc += SquadInfo.planePreparationInfos[i].planeCount;
            }
			
			// Total takeoff time per runway: each entry adds its hangar's TakeoffTime times its
			// plane count.
			runwayTakeoffTimingFix[SquadInfo.planePreparationInfos[i].runwayID] += shipValue.shipData.planeData[0].Hangers[hc].TakeoffTime * SquadInfo.planePreparationInfos[i].planeCount;
			
			// Animation offset for the next hangar on this runway. It starts at minus one delay
			// and then adds delay times plane count. With a delay of 2 and a first hangar of 3
			// planes it goes 0, then -2, then 4, so the second hangar on that runway starts 4
			// later.
			if(takeoffTimingFix[SquadInfo.planePreparationInfos[i].runwayID] <= 0.01f){
				takeoffTimingFix[SquadInfo.planePreparationInfos[i].runwayID] = The_Hanger.GetHangerAnimationTakeoffDelay(hc) * -1f;
			}
            takeoffTimingFix[SquadInfo.planePreparationInfos[i].runwayID] += The_Hanger.GetHangerAnimationTakeoffDelay(hc) * SquadInfo.planePreparationInfos[i].planeCount;

            // 兩個狀態 : 在甲板上準備或者在甲板上起飛
            if (SquadInfo.status == 1) {
                // Preparing squads reserve the runway slot named by the queue entry's RunwayUsed
                // and HangerUsed.
                shipValue.RunwayUsedSquad[SquadTakeoffQueue[i].RunwayUsed][SquadTakeoffQueue[i].HangerUsed] = sqID;
            }
            else if (SquadInfo.status == 2) {
                // For a launching squad, the runway's takeoff timer is set to the accumulated time
                // only while the remaining flight time still exceeds the plane type's FlightTime.
                if (FlightEndTime - TimeSystem.Instance.GetServerTime() > shipValue.CarriedPlaneData[SquadInfo.shipPlaneIndex].FlightTime) {
                    shipValue.RunwayTakeoffTime[SquadInfo.planePreparationInfos[i].runwayID] = runwayTakeoffTimingFix[SquadInfo.planePreparationInfos[i].runwayID];

                }
            }
        }

        // PlaneData and WeaponData are updated only after the loop, so the plane-type comparison
        // inside it sees the previous type.
        if (SquadInfo.shipPlaneIndex >= 0) {
            PlaneData = shipValue.CarriedPlaneData[SquadInfo.shipPlaneIndex];
        }

        if (SquadInfo.shipPlaneWeaponIndex >= 0) {
            WeaponData = shipValue.CarriedPlaneWeaponData[SquadInfo.shipPlaneWeaponIndex];
        }


        // Each plane is sorted by whether it is still on the hangar takeoff list, whether this
        // client owns the ship, and whether sync data has arrived. Listed planes keep their runway
        // slot and put plane 0 in MainPlaneTakeoff, except on a synced remote copy, where they
        // leave the list and snap into formation. Unlisted planes with sync, or returning without
        // sync, snap too. A status 2 plane with neither launches at once through PlaneTakeoffNow.
        // Owners move plane 0 on to Circling or Landing where needed; remote copies switch to
        // SyncObject.
        if (SquadInfo.status == 2 || SquadInfo.status == 3) {
            if (m_allplanes != null)
            {
                for (int j = 0; j < m_allplanes.Length; j++) {
                    if (The_Hanger.IsPlaneInTheTakeoffList(m_allplanes[j]))
                    {
                        if (shipValue.isOwner)
                        {
                            if (j == 0)
                            {
                                ChangeMoveType(MoveType.MainPlaneTakeoff);
                            }
                            shipValue.RunwayUsedSquad[m_allplanes[j].UsedRunwayID][m_allplanes[j].UsedHangerID] = sqID;
                        }
                        else// if 另一位玩家 , 狀態又是起飛中
                        {
                            if (m_hasSync)//如果有同步過位置 , 直接將飛機瞬移過去
                            {
                                The_Hanger.RemovePlaneFromTakeoffList(m_allplanes[j]);
                                ForcePlaneToSync(j == 0, m_allplanes[j].Plane, j);

                                ChangeMoveType(MoveType.SyncObject);
                            }
                            else// 如果沒有 就說飛機被起飛道控制者控制
                            {
                                if (j == 0)
                                {
                                    ChangeMoveType(MoveType.MainPlaneTakeoff);
                                }

                                shipValue.RunwayUsedSquad[m_allplanes[j].UsedRunwayID][m_allplanes[j].UsedHangerID] = sqID;//飛機還在起飛中 , 佔用起飛全
                            }
                        }
                    }
                    else
                    {//不在起飛中
                        if (m_hasSync)//但是有在同步數據 , 就說已經起飛完畢
                        {
                            ForcePlaneToSync(j == 0, m_allplanes[j].Plane, j);
                            if (!shipValue.isOwner)
                            {
                                ChangeMoveType(MoveType.SyncObject);
                            }
                            else if(j == 0 && m_CurrentMoveType == MoveType.FinishLanding)
                            {
                                if(SquadInfo.status == 3)
                                {
                                    Target = shipValue.transform;
                                    ChangeMoveType(MoveType.Landing);
                                }
                                else
                                {
                                    m_TargetHeight = PlaneData.FlyingHeight;
                                    m_TargetPos = transform.position;
                                    ChangeMoveType(MoveType.Circling);
                                }
                            }
                            
                            m_isFlying = true;
                        }
                        else {//如果不在起飛中也沒有同步數據
                            if (m_isFlying)//那飛機已經在天上 , 下次同步數據之後會自動轉移狀態
                            {
                                if (SquadInfo.status == 3)
                                {
                                    Target = shipValue.transform;
                                    ChangeMoveType(MoveType.Landing);
                                }
                            }
                            else if (SquadInfo.status == 2)//如果飛機已經申請起飛但是沒有同步數據 , 直接起飛
                            {
                                The_Hanger.PlaneTakeoffNow(m_allplanes[j], m_allplanes[j].UsedHangerID, m_allplanes[j].WaitingPosID, m_allplanes[j].Count, m_allplanes[j].Order, m_allplanes[j].AdditionalTakeoffTime);
                                shipValue.RunwayUsedSquad[m_allplanes[j].UsedRunwayID][m_allplanes[j].UsedHangerID] = sqID;
                                if (j == 0)
                                {
                                    Target = shipValue.transform;
                                    ChangeMoveType(MoveType.MainPlaneTakeoff);
                                }
                            }
                            else if (SquadInfo.status == 3)//如果飛機已經加入回航陣列但是沒有同步數據 , 直接進行陣型設定
                            {
                                ForcePlaneToSync(j == 0, m_allplanes[j].Plane, j);
                                if (!shipValue.isOwner)
                                {
                                    ChangeMoveType(MoveType.SyncObject);
                                }
                                else if (j == 0)
                                {
                                    Target = shipValue.transform;
                                    ChangeMoveType(MoveType.Landing);
                                }
                            }
                        }
                    }
                }
            }
			
			// The owner consumes the sync flag once it has been applied; remote copies keep it.
			if(m_hasSync && shipValue.isOwner){
				m_hasSync = false;
			}

            // A squad left in MainPlaneTakeoff is marked airborne at once.
            if (m_CurrentMoveType == MoveType.MainPlaneTakeoff && !m_isFlying) {
                m_isFlying = true;
                //瞬間完成起飛動畫即可
            }
        }
        if (PlaneData != null) {
            // Plane count is HP divided by one plane's HP, rounded up: HP 250 with m_maxHP 100
            // gives 2 + 1 = 3. m_maxHP comes from the PerformanceInitialization call above.
            m_remainPlanes = SquadInfo.HP / m_maxHP + (SquadInfo.HP % m_maxHP > 0 ? 1 : 0);
            m_lastPlaneCount = m_remainPlanes;
        }
        if (m_RemainChange != null)
        {
            // Listeners get the launched plane and weapon counts from SquadInfo, not the
            // HP-derived m_remainPlanes.
            m_RemainChange(sqID, SquadInfo.shipPlaneCount, SquadInfo.shipPlaneWeaponCount);
        }

        shipValue.CheckRunwayStatus();
    }

    /// <summary>
    /// Places one plane at its synced pose without replaying takeoff. For the main plane, the squad
    /// transform and its speed, heading and height targets are copied from the sync fields, then
    /// the formation root is moved there without retargeting wingmen. Other planes go straight onto
    /// their slot, so plane 0 must be handled first, as the SetSquadStatus loop does. Every plane
    /// then starts with the squad's current speed.
    /// </summary>
    void ForcePlaneToSync(bool mainPlane, NFL_PlaneAnimation plane, int i)
    {
        if (mainPlane)
        {
            transform.position = m_syncPos;//直接複製位置
            transform.eulerAngles = new Vector3(0, m_syncRot, 0);
            m_Speed = m_syncTargetSpeed;
            m_TargetSpeed = m_syncTargetSpeed;//接下來的隊形航向採用原始訊息同步航向,高度,速度
            m_TargetAngle = m_syncTargetAngle;
            m_TargetHeight = m_syncTargetHeight;
            SetPlaneSquadFormationPosition(false);
        }
        else
        {
            // Formations is indexed by the total plane count and Trans by member number.
            plane.transform.position = FlyingFormation.Formations[m_allplanes.Length].Trans[i].position;//直接設定位置
            plane.transform.eulerAngles = FlyingFormation.Formations[m_allplanes.Length].Trans[i].eulerAngles;
            plane.m_TargetPos = FlyingFormation.Formations[m_allplanes.Length].Trans[i].position;
        }
        //無論是否平行或升空,飛機起飛為true

        plane.PlaneTakeoff(m_Speed, false);//前者使用同步速度
    }
    /// <summary>
    /// True only in WaitForTakeOff once the preparation time has passed and, on every runway in
    /// SquadUsedRunway, the takeoff timer is not above zero and this squad is next in line. With no
    /// runways listed, the timing check alone decides.
    /// </summary>
    public bool WaitingForTakeoff() {
        if (m_CurrentMoveType != MoveType.WaitForTakeOff)
        {
            return false;
        }
        if(PreparationFinishTime - TimeSystem.Instance.GetServerTime() > 0)
        {
            return false;
        }

        for (int i = 0; i < SquadUsedRunway.Count; i++)
        {
            if (shipValue.RunwayTakeoffTime[SquadUsedRunway[i]] > 0) { return false; }
            if (shipValue.GetNextTakeoffSquadID(SquadUsedRunway[i]) != sqID) { return false; }
        }

        return true;
    }

    public bool CheckReadyToTakeoff() {
        return m_CurrentMoveType == MoveType.ReadyToTakeoff;
    }
    /// <summary>
    /// 至甲板之處所起飛
    /// </summary>
    public void FlightDeckSquadTakeoff() {
        NFLSceneManager.RequestTakeoff(shipValue.seatID, sqID);
    }
    #endregion
    #region Behavior Logic
    /// <summary>
    /// Each physics step reports any state change from the previous step and stops for landed or
    /// destroyed squads. It polls takeoff readiness once a second and pins the squad to plane 0
    /// during the takeoff and landing animations. Otherwise it moves the squad by its own steering
    /// (PlaneMovement, then MovementLogic, then AlertActions) or, for remote copies, by sync data.
    /// PlaneMovement runs before MovementLogic, so new targets take effect one step later.
    /// </summary>
    void FixedUpdate() {
        // Runs before the early returns, so the callback still fires for FinishLanding, Elimated
        // and OutOfFuel. Several changes within one step report only the last.
        if (m_LastMoveType != m_CurrentMoveType) ChangeLastStage();
        if (m_CurrentMoveType == MoveType.FinishLanding) { return; }
        if (m_CurrentMoveType == MoveType.Elimated) { return; }
        if (m_CurrentMoveType == MoveType.OutOfFuel) { return; }
        timer += Time.fixedDeltaTime;

        if (m_CurrentMoveType == MoveType.WaitForTakeOff) { // waiting Disict have truned off, 
            // Checks once per second of physics time rather than every step.
            if (timer >= 1f) {
                if (WaitingForTakeoff()) {
                    ChangeMoveType(MoveType.ReadyToTakeoff);
                }
                timer = 0;
            }
            return;
        }
        if (m_CurrentMoveType == MoveType.ReadyToTakeoff) { return; }//receive take off from command center client
        // The squad transform tracks the main plane while the takeoff animation moves it.
        if (m_CurrentMoveType == MoveType.MainPlaneTakeoff) {
            transform.position = m_allplanes[0].Plane.transform.position;
            transform.eulerAngles = m_allplanes[0].Plane.transform.eulerAngles;
            return;//飛機起飛時主副機不動
        }// taking off

        // MovementLogic overrides this with Target's position when Target is set.
        if (m_CurrentMoveType == MoveType.Takeoff) {
            m_TargetPos = shipValue.transform.position;
        }

        if (m_CurrentMoveType == MoveType.MainPlaneLanding)
        {
            transform.position = m_allplanes[0].Plane.transform.position;
            transform.eulerAngles = m_allplanes[0].Plane.transform.eulerAngles;
            return;
        }//主飛機降落

        this.ToWorldMatrix = transform.localToWorldMatrix;

        if (m_attacking) {
            m_FiringTimer -= Time.fixedDeltaTime;
            if (m_FiringTimer < 0) {
                m_FiringTimer = 0;
                m_attacking = false;
            }
        }
        // Moves the formation root to the squad's pose from the previous step and retargets
        // airborne wingmen.
        SetPlaneSquadFormationPosition(true);
        if (m_lastSyncTimer > 0) m_lastSyncTimer -= Time.fixedDeltaTime;
        // Remote copies in SyncObject extrapolate with PlaneMovement only for 3.5 s after each
        // sync, then hold still. Each new sync is snapped onto once through m_SyncedPos.
        if (m_CurrentMoveType != MoveType.SyncObject) {
            PlaneMovement();
            MovementLogic();
            AlertActions();
        }
        else {
            if (m_lastSyncTimer > 0f)
            {
                PlaneMovement();
            }
            if (!m_SyncedPos)
            {
                m_Pos = m_syncPos;
                m_Angle.y = m_syncRot;
                m_SyncedPos = true;
            }
        }
        // PlaneMovement works on m_Pos and m_Angle; writing them back here is what actually moves
        // the squad.
        transform.eulerAngles = m_Angle;
        transform.position = m_Pos;
        // timer is cleared after MovementLogic has had its chance to see it reach one second.
        if (timer >= 1f) { // once per second
            timer = 0;
        }

        // While RequestLanded persists, the landing-finished request is sent every step.
        if (m_CurrentMoveType == MoveType.RequestLanded && m_CurrentMoveType != MoveType.FinishLanding)
        {
            NFLSceneManager.RequestLandingFinished(shipValue.seatID, sqID);
        }
    }

    #region Battle Logic
    /// <summary>
    /// Under IdleAttack the plane searcher runs only while Circling, escorting or in Takeoff. The
    /// first target it reports starts a dogfight if no enemy plane is set, though
    /// DogfightWithTarget still refuses when control is not allowed. Every other alert or move
    /// state turns searching off.
    /// </summary>
    public void AlertActions() {
        switch (m_CurrentAlert) {
            case AlertType.IdleAttack:
                if (m_CurrentMoveType == MoveType.Circling || m_CurrentMoveType == MoveType.EscortTarget || m_CurrentMoveType == MoveType.Takeoff) {
                    if (!PlaneSearcher.SearchForPlanes) {
                        PlaneSearcher.SetSearchPlane(true);
                    }

                    if (EnemyPlane == null && PlaneSearcher.TargetPlane != null) {
                        DogfightWithTarget(PlaneSearcher.TargetPlane);
                    }
                }
                else {
                    if (PlaneSearcher.SearchForPlanes) {
                        PlaneSearcher.SearchForPlanes = false;
                    }
                }
                break;
            default:
                if (PlaneSearcher.SearchForPlanes) {
                    PlaneSearcher.SearchForPlanes = false;
                }
                break;
        }
    }
    #endregion
    public void Sync() {


    }
    #region Plane Control
    //飛機需求於每次更新時 , 位置必須要改變。
    public void SetPlaneSquadFormationPosition(bool movePlane) {
        if (FlyingFormation == null) {
            return;
        }

        if (m_allplanes == null || m_allplanes.Length < 2) {
            return;
        }

        FlyingFormation.Formations[m_allplanes.Length].Trans[0].transform.parent.transform.position = transform.position;
        FlyingFormation.Formations[m_allplanes.Length].Trans[0].transform.parent.transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
        if (movePlane) {
            MovePlaneToPosition();
        }
    }
    /// <summary>
    /// Wingmen from index 1 up that are in the air get their slot position as target and the slot's
    /// lateral offset as FormationShiftX; plane 0 is skipped.
    /// </summary>
    public void MovePlaneToPosition() {
        for (int i = 1; i < m_allplanes.Length; i++) {
            if(m_allplanes[i] != null && m_allplanes[i].Plane.CheckInTheAirStage())
            {
                m_allplanes[i].Plane.m_TargetPos = FlyingFormation.Formations[m_allplanes.Length].Trans[i].position;
                m_allplanes[i].Plane.FormationShiftX = FlyingFormation.Formations[m_allplanes.Length].Trans[i].localPosition.x;
            }
        }
    }
    // U1 Logic : Performing actions , move to position , bombing target ect..
    public void MovementLogic() {

        switch (m_CurrentMoveType) {
            case MoveType.Takeoff: // TakeOff
                if (Target != null) {
                    // Turning radius from speed over turn rate in radians per second: MaxSpeed 20,
                    // AngularResist 2 and MaxAngular 30 degrees per second give 18 / 30 *
                    // 57.29578, about 34.4.
                    MinTurningRadius = (m_MaxSpeed - m_AngularResist) / m_MaxAngular * 57.29578f;
                    m_TargetPos = Target.transform.position;
                    m_Temp_TargetPos = m_TargetPos;
                    m_preAnlge = GetTargetDirection(transform.position, m_TargetPos);

                    if (CompareDistanceWithXR(transform.position, m_TargetPos, MinTurningRadius, 1.35f)) {
                        m_TargetAngle= m_preAnlge;
                    }
                    else if (CompareDistance2D(transform.position, m_TargetPos) && Mathf.Abs(Mathf.DeltaAngle(m_TargetAngle, m_preAnlge)) > 90) {
                        m_TargetAngle = m_preAnlge;
                    }
                }
                break;
            // Flies a loop around m_TargetPos. Once at least one turning radius away, and with the
            // bearing to the point more than 90 degrees off the current target heading, it turns
            // back toward the point.
            case MoveType.Circling: // Circling
                MinTurningRadius = (m_MaxSpeed - m_AngularResist) / m_MaxAngular * 57.29578f;
                m_Temp_TargetPos = m_TargetPos;
                m_preAnlge = GetTargetDirection(transform.position, m_TargetPos);

                if (CompareDistance2D(transform.position, m_TargetPos) && (Mathf.Abs(Mathf.DeltaAngle(m_TargetAngle, m_preAnlge)) > 90)) {
                    m_TargetAngle = m_preAnlge;
                }
                break;
            // Heads straight for the point when the 1.35-radius distance test passes or the point
            // is within 45 degrees of the nose. Otherwise, if the 0.35-radius test fails, it falls
            // back to Circling around the point, which m_TargetPos still holds.
            case MoveType.MoveToPosition: // Move to position
                MinTurningRadius = (m_MaxSpeed - m_AngularResist) / m_MaxAngular * 57.29578f;
                m_Temp_TargetPos = m_TargetPos;
                m_preAnlge = GetTargetDirection(transform.position, m_TargetPos);
                if (CompareDistanceWithXR(transform.position, m_TargetPos, MinTurningRadius, 1.35f)) {
                    m_TargetAngle = m_preAnlge;
                }
                else if (Mathf.Abs(Mathf.DeltaAngle(m_preAnlge, m_Angle.y)) < 45) {
                    m_TargetAngle = m_preAnlge;
                }
                else if (!CompareDistanceWithXR(transform.position, m_TargetPos, MinTurningRadius, 0.35f)) {
                    ChangeMoveType(MoveType.Circling);
                }
                break;
            case MoveType.EscortTarget: // escort

                if (Target != null) {
                    MinTurningRadius = (m_MaxSpeed - m_AngularResist) / m_MaxAngular * 57.29578f;

                    m_TargetPos = Target.position;
                    m_Temp_TargetPos = m_TargetPos;
                    m_preAnlge = GetTargetDirection(transform.position, m_TargetPos);

                    if (CompareDistanceWithXR(transform.position, m_TargetPos, MinTurningRadius, 1.35f)) {
                        m_TargetAngle= m_preAnlge;
                    }
                    else if (CompareDistance2D(transform.position, m_TargetPos) && Mathf.Abs(Mathf.DeltaAngle(m_TargetAngle, m_preAnlge)) > 90) {
                        m_TargetAngle = m_preAnlge;
                    }
                }
                break;
            // The aim point is the enemy position led along its heading, using its speed and a
            // time from the torpedo's drop range and speed. It is then pulled back toward the
            // squad by the drop range in metres, so the squad heads for the release point.
            case MoveType.TorpedoTarget:
                if (EnemyShip == null || WeaponData == null) {
                    Debug.LogError("魚雷攻擊時沒有目標船隻或沒有武器資訊!!");
                    ChangeMoveType(MoveType.Circling);
                    break;
                }

                if (EnemyShip.sunk) {
                    ChangeMoveType(MoveType.Circling);
                    break;
                }

                MinTurningRadius = (m_MaxSpeed) / (m_MaxAngular) * 57.29578f;
                m_TargetPos = EnemyShip.transform.position + EnemyShip.transform.forward * EnemyShip.trueSpeed * 1.3f /5f* (WeaponData.DropRange * Wars_Values.DistanceRate * 1.1f / (WeaponData.Speed * 0.39f));
                m_Temp_TargetDir = (m_TargetPos - transform.position).normalized;
                m_Temp_TargetDir.y = 0;
                m_TargetPos += m_Temp_TargetDir * WeaponData.DropRange * Wars_Values.DistanceRate * -1.0f;
                m_Temp_TargetPos = m_TargetPos;
                m_preAnlge = GetTargetDirection(transform.position, m_Temp_TargetPos);
                // On approach, the squad keeps cruise height while the 12-radius test passes and
                // otherwise descends at dive rate to drop height. Reaching drop height arms the
                // run. If the 3.5-radius test fails, the heading is reversed and the run disarmed,
                // so the squad flies away before turning in again. Armed runs slow to m_dropSpeed.
                if (!m_ReadyToAttack) {
                    if (CompareDistanceWithXR(m_Pos, m_TargetPos, MinTurningRadius * 12f, 1f)) {
                        m_ClimbRate = m_ClimbOriginal;
                        m_TargetHeight = PlaneData.FlyingHeight;
                    }
                    else {
                        m_ClimbRate = m_DiveRate;
                        m_TargetHeight = WeaponData.DropHeight;
                    }
                    if (transform.position.y <= WeaponData.DropHeight) {
                        m_ReadyToAttack = true;
                    }

                    if (!CompareDistanceWithXR(m_Pos, m_TargetPos, MinTurningRadius * 3.5f, 1f)) {
                        m_preAnlge += 180;
                        m_ReadyToAttack = false;
                    }

                    m_TargetAngle = m_preAnlge;
                    if (m_ReadyToAttack) {
                        m_TargetSpeed = m_dropSpeed;
                    }
                    else {
                        m_TargetSpeed = m_MaxSpeed;
                    }
                }
                else {
                    // Armed: holds heading and drop height until the 0.35-radius test fails, then
                    // requests the torpedo attack at the current pose and heads home.
                    if (!CompareDistanceWithXR(transform.position, m_TargetPos, MinTurningRadius, 0.35f)) {
                        Target = shipValue.transform;
                        ChangeMoveType(MoveType.ReturningToBase);
                        NFLSceneManager.RequestAirToGroundAttack(shipValue.seatID, sqID, transform.position, transform.eulerAngles.y);
                    }
                    else {
                        m_TargetAngle = m_preAnlge;
                        m_TargetHeight = WeaponData.DropHeight;
                    }
                }
                break;
            // The lead point uses the bomb fall time m_bombingTime. Stage 0 climbs to the weapon's
            // flying height and arms once above drop height plus the pitch-change height. It turns
            // away when there is no room for carry, dive, pitch change and 1.5 turning radii. When
            // the carry, dive and pitch-change distance test fails, stage 1 dives at dive rate
            // toward drop height. The bombs are requested once the carry-distance test fails.
            case MoveType.BombingTarget:
                if (EnemyShip == null || WeaponData == null) {
                    Debug.LogError("炸彈攻擊時沒有目標船隻或沒有武器資訊!!");
                    ChangeMoveType(MoveType.Circling);
                    break;
                }

                if (EnemyShip.sunk) {
                    ChangeMoveType(MoveType.Circling);
                    break;
                }

                MinTurningRadius = (m_MaxSpeed - m_AngularResist) / m_MaxAngular * 57.29578f;

                m_TargetPos = m_Temp_TargetPos = EnemyShip.transform.position + EnemyShip.transform.forward * EnemyShip.trueSpeed * 1.3f/5 * m_bombingTime;
                // Horizontal carry of a bomb: a horizontal speed of 17 over 1.66 s is about 28.
                BombingDis = m_HorizonSpeed * m_bombingTime;

                m_Temp_TargetPos = m_TargetPos;
                if (!m_ReadyToAttack) {
                    // Horizontal distance of the dive: the height above drop height plus
                    // pitch-change height, divided by dive rate, times horizontal speed. 40 above
                    // at dive rate 10 and speed 17 gives 68.
                    DiveDis = Mathf.Max(m_Pos.y - WeaponData.DropHeight - m_diveChangingHeight, 0) / m_DiveRate * m_HorizonSpeed;
                    m_preAnlge = GetTargetDirection(m_Pos, m_TargetPos);
                    m_TargetHeight = WeaponData.FlyingHeight;
                    if (m_Pos.y > WeaponData.DropHeight + m_diveChangingHeight) {
                        m_ReadyToAttack = true;
                    }
                    if (!CompareDistanceWithXR(m_Pos, m_TargetPos, BombingDis + DiveDis + m_diveChangingDis + MinTurningRadius * 1.5f, 1f)) {
                        m_preAnlge += 180;
                        m_ReadyToAttack = false;
                    }
                    if (m_ReadyToAttack) {
                        // Once armed, the squad holds its current height instead of climbing
                        // further.
                        m_TargetHeight = m_Pos.y;
                    }

                    m_TargetAngle = m_preAnlge;
                }
                else if (!CompareDistanceWithXR(m_Pos, m_TargetPos, BombingDis + DiveDis + m_diveChangingDis, 1f) && m_MoveStage == 0) {
                    m_MoveStage = 1;
                    m_ClimbRate = m_DiveRate;
                    m_TargetHeight = WeaponData.DropHeight;
                }
                else if (m_MoveStage == 0) {
                    m_preAnlge = GetTargetDirection(m_Pos, m_TargetPos);
                    m_TargetAngle = m_preAnlge;
                    m_TargetHeight = WeaponData.FlyingHeight;
                }
                if (m_MoveStage == 1) {
                    m_preAnlge = GetTargetDirection(m_Pos, m_TargetPos);
                    m_TargetAngle = m_preAnlge;
                    if (!CompareDistanceWithXR(m_Pos, m_TargetPos, BombingDis, 1f)) {
                        Target = shipValue.transform;
                        ChangeMoveType(MoveType.ReturningToBase);
                        NFLSceneManager.RequestAirToGroundAttack(shipValue.seatID, sqID, m_Pos, transform.eulerAngles.y);
                    }
                }
                break;
            // Position attacks only descend at dive rate, then request the attack at the current
            // pose as soon as height reaches drop height plus wave height.
            case MoveType.TorpedoPosition:
                if (WeaponData == null) {
                    Debug.LogError("魚雷攻擊時沒有目標船隻或沒有武器資訊!!");
                    ChangeMoveType(MoveType.Circling);
                    break;
                }
                m_ClimbRate = m_DiveRate;
                m_TargetHeight = WeaponData.DropHeight;

                if (m_Pos.y <= WeaponData.DropHeight + OceanControlSystem.waveHeight) {
                    Target = shipValue.transform;
                    ChangeMoveType(MoveType.ReturningToBase);
                    NFLSceneManager.RequestAirToGroundAttack(shipValue.seatID, sqID, transform.position, transform.eulerAngles.y);
                }
                break;
            case MoveType.BombingPosition:
                if (WeaponData == null) {
                    Debug.LogError("炸彈攻擊時沒有目標船隻或沒有武器資訊!!");
                    ChangeMoveType(MoveType.Circling);
                    break;
                }
                m_ClimbRate = m_DiveRate;
                m_TargetHeight = WeaponData.DropHeight;

                if (m_Pos.y <= WeaponData.DropHeight + OceanControlSystem.waveHeight)
                {
                    Target = shipValue.transform;
                    ChangeMoveType(MoveType.ReturningToBase);
                    NFLSceneManager.RequestAirToGroundAttack(shipValue.seatID, sqID, transform.position, transform.eulerAngles.y);
                }
                break;
            // Chases the enemy squad at its height. Within m_attackHeight vertically, and when the
            // m_attackRange test fails, the squad matches the enemy's speed if the 0.75-range test
            // also fails. It fires one aerial attack request per second spent within m_attackAngle
            // of the nose. Leaving the cone, range or height window sets the timer to 0.5, so the
            // first shot after reacquiring comes half a second later.
            case MoveType.AirToAirAttack: // dog fighting
                // A missing or grounded target ends the chase, and the squad circles its current
                // position.
                if (EnemyPlane == null || !EnemyPlane.IsFlying) {
                    m_TargetPos = transform.position;
                    EnemyPlane = null;
                    ChangeMoveType(MoveType.Circling);
                }
                else {
                    MinTurningRadius = (m_MaxSpeed - m_AngularResist) / m_MaxAngular * 57.29578f;
                    m_TargetPos = EnemyPlane.transform.position;
                    m_Temp_TargetPos = m_TargetPos;
                    m_TargetHeight = EnemyPlane.transform.position.y;
                    m_preAnlge = GetTargetDirection(transform.position, m_TargetPos);
                    m_attackAngleDiff = Mathf.Abs(Mathf.DeltaAngle(m_preAnlge, transform.eulerAngles.y));
                    if (m_attackAngleDiff > 180) { m_attackAngleDiff -= 180; }
                    m_TargetAngle = m_preAnlge;
                    m_TargetSpeed = m_MaxSpeed;
                    if (Mathf.Abs(EnemyPlane.transform.position.y - transform.position.y) <= m_attackHeight) {
                        if (!CompareDistanceWithXR(transform.position, m_TargetPos, m_attackRange, 1f)) {
                            if (!CompareDistanceWithXR(transform.position, m_TargetPos, m_attackRange * 0.75f, 1f)) {
                                m_TargetSpeed = EnemyPlane.FlyingSquadSpeed;
                            }

                            if (m_attackAngleDiff <= m_attackAngle) {
                                m_attackTimer += Time.fixedDeltaTime;
                                if (m_attackTimer >= 1) {
                                    m_attackTimer = 0;
                                    NFLSceneManager.RequestAerialAttack(shipValue.seatID, sqID, EnemyPlane.shipValue.seatID, EnemyPlane.sqID);
                                }
                            }
                            else {
                                m_attackTimer = 0.5f;
                            }
                        }
                        else {
                            m_attackTimer = 0.5f;
                        }

                    }
                    else {
                        m_attackTimer = 0.5f;
                    }
                }
                break;
            // Orbits the carrier on a circle whose radius is the larger of 1.5 minimum turning
            // radii and the plane's CirclingRadius. The orbit point sits at y 0, with height
            // steered separately. CircleTimer advances each step by MaxSpeed over the radius,
            // times a factor between 1 and 2 from DistanceRate. The approach point behind runway 0
            // is kept in m_Temp_TargetPos. Once per second, with no request pending and the
            // approach-point test failing, it asks the ship for a free runway and requests landing
            // on it.
            case MoveType.ReturningToBase:
                SquadInfo.landingRunwayID = 0;
                // Example: 20 / 30 * 57.29578 * 1.5 is about 57.3, so a CirclingRadius of 80 wins.
                MinTurningRadius = Mathf.Max((m_MaxSpeed / m_MaxAngular * 57.29578f) * 1.5f, PlaneData.CirclingRadius);
                m_TargetPos = The_Hanger.GetLandingPos(SquadInfo.landingRunwayID) + Target.transform.forward * -1 * MinTurningRadius;
                m_Temp_TargetPos = m_TargetPos;
                m_TargetPos = new Vector3(Target.transform.position.x, 0, Target.transform.position.z) + new Vector3(Mathf.Sin(CircleTimer * Mathf.Deg2Rad), 0, Mathf.Cos(CircleTimer * Mathf.Deg2Rad)) * MinTurningRadius;
                CircleTimer += m_MaxSpeed * (2 - Mathf.Clamp01(DistanceRate(m_Pos, m_TargetPos, MinTurningRadius, 1f))) / MinTurningRadius;
                if (CircleTimer > 360) { CircleTimer -= 360f; }
                m_preAnlge = GetTargetDirection(transform.position, m_TargetPos);
                m_TargetAngle = m_preAnlge;
                m_TargetSpeed = Mathf.Clamp01(DistanceRate(m_Pos, m_TargetPos, MinTurningRadius, 0.5f)) * m_MaxSpeed;
                if (timer >= 1 && !_cmdSend && !CompareDistanceWithXR(m_Pos, m_Temp_TargetPos, MinTurningRadius, 1.75f)) {
                    SquadInfo.landingRunwayID = shipValue.CheckAvailableRunway(PlaneData.FloatPlane, PlaneData.WingWidth);
                    if (SquadInfo.landingRunwayID != -1) {
                        _cmdSend = true;
                        NFLSceneManager.RequestPlaneSquadLanding(shipValue.seatID, sqID, SquadInfo.landingRunwayID);
                    }
                }
                break;
            // Keeps the same carrier orbit at runway height plus 10, with the tripled climb rate
            // set by ChangeMoveType. Planes peel off in reverse member order: plane i starts once
            // its own clock reaches the runway's landing delay times (m_remainPlanes - i - 1).
            // With a delay of 3 and 4 planes, plane 3 starts at once, then planes 2, 1 and 0 at 3,
            // 6 and 9 s.
            case MoveType.Landing://降落
                if (SquadInfo.landingRunwayID < 0) SquadInfo.landingRunwayID = 0;
                MinTurningRadius = Mathf.Max((m_MaxSpeed / m_MaxAngular * 57.29578f) * 1.5f, PlaneData.CirclingRadius);
                m_TargetPos = The_Hanger.GetLandingPos(SquadInfo.landingRunwayID) + Target.transform.forward * -1 * MinTurningRadius;
                m_Temp_TargetPos = m_TargetPos;
                m_TargetPos = new Vector3(Target.transform.position.x, 0, Target.transform.position.z) + new Vector3(Mathf.Sin(CircleTimer * Mathf.Deg2Rad), 0, Mathf.Cos(CircleTimer * Mathf.Deg2Rad)) * MinTurningRadius;
                CircleTimer += m_MaxSpeed * (2 - Mathf.Clamp01(DistanceRate(m_Pos, m_TargetPos, MinTurningRadius, 1f))) / MinTurningRadius;
                if (CircleTimer > 360) { CircleTimer -= 360f; }
                m_preAnlge = GetTargetDirection(transform.position, m_TargetPos);
                m_TargetAngle = m_preAnlge;
                m_TargetSpeed = Mathf.Clamp01(DistanceRate(m_Pos, m_TargetPos, MinTurningRadius, 0.5f)) * m_MaxSpeed;
                Vector3 runPos = The_Hanger.GetLandingPos(SquadInfo.landingRunwayID);
                m_TargetHeight = runPos.y + 10;
                for (int i = 0; i < m_allplanes.Length; i++)
                {
                    if (m_allplanes[i] != null && m_allplanes[i].Plane.FixAnimtaion == false)
                    {
                        // TakeoffDelay is reused here as each plane's landing wait clock.
                        m_allplanes[i].TakeoffDelay += Time.deltaTime;
                        if (m_allplanes[i].TakeoffDelay >= The_Hanger.GetLandingDelay(SquadInfo.landingRunwayID) * (m_remainPlanes - i - 1))
                        {
                            switch (m_allplanes[i].step)
                            {
                                // Step 0 flies to the approach point one turning radius behind the
                                // runway along the ship's heading; the main plane steers the whole
                                // squad there, and wingmen steer themselves. It advances once
                                // within 10 of runway height and the 20-unit distance test fails.
                                case 0:
                                    if (i == 0)
                                    {
                                        m_TargetPos = runPos + shipValue.ShipForward * -1 * MinTurningRadius;
                                        m_Temp_TargetPos = m_TargetPos;
                                        m_TargetHeight = m_TargetPos.y;
                                        m_preAnlge = GetTargetDirection(transform.position, m_TargetPos);
                                        m_TargetAngle = m_preAnlge;
                                        m_TargetSpeed = m_MaxSpeed;
                                        m_allplanes[i].Plane.m_Pos = m_Pos;
                                        m_allplanes[i].Plane.m_TargetPos = m_TargetPos;
                                    }
                                    else
                                    {
                                        m_allplanes[i].Plane.SetSpeed = true;
                                        m_allplanes[i].Plane.m_TargetSpeed = m_MaxSpeed;
                                        m_allplanes[i].Plane.m_TargetPos = runPos + shipValue.ShipForward * -1 * MinTurningRadius;
                                    }
                                    if (Mathf.Abs(m_allplanes[i].Plane.m_Pos.y - runPos.y) <= 10.0f && !CompareDistanceWithXR(m_allplanes[i].Plane.m_Pos, m_allplanes[i].Plane.m_TargetPos, 20.0f, 1.0f))
                                    {
                                        m_allplanes[i].step++;
                                    }
                                    break;
                                // Step 1 flies onto the runway at landing speed. When the 5-unit
                                // test fails, the plane is handed to the landing animation and is
                                // no longer steered here, and the main plane switches the squad to
                                // MainPlaneLanding.
                                case 1:
                                    if (i == 0)
                                    {
                                        m_TargetSpeed = The_Hanger.GetLandingSpeed(SquadInfo.landingRunwayID);
                                        m_TargetPos = runPos;
                                        m_Temp_TargetPos = m_TargetPos;
                                        m_TargetHeight = m_TargetPos.y;
                                        m_preAnlge = GetTargetDirection(transform.position, m_TargetPos);
                                        m_TargetAngle = m_preAnlge;
                                        m_allplanes[i].Plane.m_Pos = m_Pos;
                                        m_allplanes[i].Plane.m_TargetPos = m_TargetPos;
                                    }
                                    else
                                    {
                                        m_allplanes[i].Plane.SetSpeed = true;
                                        m_allplanes[i].Plane.m_TargetSpeed = The_Hanger.GetLandingSpeed(SquadInfo.landingRunwayID);
                                        m_allplanes[i].Plane.m_TargetPos = runPos;
                                    }
                                    if (!CompareDistanceWithXR(m_allplanes[i].Plane.m_Pos, m_allplanes[i].Plane.m_TargetPos, 5f, 1f))
                                    {
                                        m_allplanes[i].Plane.SetSpeed = false;
                                        m_allplanes[i].Plane.FixAnimtaion = true;
                                        m_allplanes[i].step++;
                                        The_Hanger.SetLandingAnimation(m_allplanes[i], SquadInfo.landingRunwayID);
                                        if (i == 0)
                                        {
                                            ChangeMoveType(MoveType.MainPlaneLanding);
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
                break;
        }
    }
    //U2 Plane Movement
    /*
     *  Calculate Target Angle , Stage and Speed => Then
     **/
    public void PlaneMovement() {
        //Calculate Angle Diff
        angleDiff = Mathf.DeltaAngle(m_TargetAngle, transform.eulerAngles.y);
        // Integrates one physics step toward the targets MovementLogic left. Turn rate ramps by
        // m_AngularAcc toward m_MaxAngular while any heading error remains, and restarts from zero
        // when the turn direction flips. Speed ramps by m_Acc and never exceeds m_MaxSpeed.
        if (!Mathf.Approximately(Mathf.Abs(angleDiff), 0)) {
            m_TargetRotSpeed = m_MaxAngular;
        }
        else {
            m_TargetRotSpeed = 0;
        }
        if (m_lastRotSign != Mathf.Sign(angleDiff)) {
            m_RotSpeed = 0;
            m_lastRotSign = Mathf.Sign(angleDiff);
        }
        if (m_RotSpeed != m_TargetRotSpeed) {
            if (m_TargetRotSpeed - m_RotSpeed > 0) {
                m_RotSpeed += Mathf.Sign((m_TargetRotSpeed - m_RotSpeed)) * m_AngularAcc * Time.fixedDeltaTime;
                if (m_RotSpeed > m_TargetRotSpeed) {
                    m_RotSpeed = m_TargetRotSpeed;
                }
            }
            else {
                m_RotSpeed += Mathf.Sign((m_TargetRotSpeed - m_RotSpeed)) * m_AngularAcc * Time.fixedDeltaTime;
                if (m_RotSpeed < m_TargetRotSpeed) {
                    m_RotSpeed = m_TargetRotSpeed;
                }
            }
        }
        if (m_Speed != m_TargetSpeed) {
            if (m_TargetSpeed - m_Speed > 0) {
                m_Speed += Mathf.Sign((m_TargetSpeed - m_Speed)) * m_Acc * Time.fixedDeltaTime;
                if (m_Speed > m_TargetSpeed) {
                    m_Speed = m_TargetSpeed;
                }
            }
            else {
                m_Speed += Mathf.Sign((m_TargetSpeed - m_Speed)) * m_Acc * Time.fixedDeltaTime;

                if (m_Speed < m_TargetSpeed) {
                    m_Speed = m_TargetSpeed;
                }
            }
            if (m_Speed > m_MaxSpeed) {
                m_Speed = m_MaxSpeed;
            }
        }

        // Reads the current transform, bringing the x and z angles into -180..180 so the easing
        // below compares signed values. m_lastPos is taken before the height change so the climb
        // angle can be measured.
        m_Pos = transform.position;
        m_Dir = transform.forward;
        m_Angle.x = transform.eulerAngles.x;
        m_Angle.y = transform.eulerAngles.y;
        m_Angle.z = transform.eulerAngles.z;
        if (m_Angle.z > 180) { m_Angle.z -= 360; }
        if (m_Angle.x > 180) { m_Angle.x -= 360; }
        m_lastPos = m_Pos;

        // Height moves toward the target at climb rate scaled by the speed fraction without
        // overshooting: climb rate 5 at half speed gives 2.5 per second.
        if (m_Pos.y != m_TargetHeight) {
            if (m_TargetHeight - m_Pos.y > 0) {
                m_Pos.y += Mathf.Sign((m_TargetHeight - m_Pos.y)) * m_ClimbRate * (m_Speed / m_MaxSpeed) * Time.fixedDeltaTime;
                if (m_Pos.y > m_TargetHeight) {
                    m_Pos.y = m_TargetHeight;
                }
            }
            else {
                m_Pos.y += Mathf.Sign((m_TargetHeight - m_Pos.y)) * m_ClimbRate * (m_Speed / m_MaxSpeed) * Time.fixedDeltaTime;
                if (m_Pos.y < m_TargetHeight) {
                    m_Pos.y = m_TargetHeight;
                }
            }
        }
        m_Angle.y = Mathf.MoveTowardsAngle(m_Angle.y, m_TargetAngle, m_RotSpeed * Time.fixedDeltaTime);
        // m_TrueAngular is the turn rate actually achieved this step, in degrees per second. Bank
        // aims at 50 degrees times its share of MaxAngular and eases there at 50 degrees per
        // second.
        m_TrueAngular = Mathf.DeltaAngle(m_Angle.y, transform.eulerAngles.y) / Time.fixedDeltaTime;
        m_SmoothZ = 50f * m_TrueAngular / m_MaxAngular;

        if (m_Angle.z != m_SmoothZ) {
            if (m_Angle.z > m_SmoothZ) {
                m_Angle.z -= 50 * Time.fixedDeltaTime;

                if (m_Angle.z < m_SmoothZ) {
                    m_Angle.z = m_SmoothZ;
                }
            }
            else {
                m_Angle.z += 50 * Time.fixedDeltaTime;
                if (m_Angle.z > m_SmoothZ) {
                    m_Angle.z = m_SmoothZ;
                }
            }
        }

        // Turning costs speed: at full turn rate the cap is m_MaxSpeed - m_AngularResist, for
        // example 20 - 2 = 18.
        m_Speed = Mathf.Clamp(m_Speed, 0, m_MaxSpeed - m_AngularResist * Mathf.Abs(m_TrueAngular) / m_MaxAngular);

        if (m_CurrentMoveType != MoveType.BombingPosition) {//添加一個飛機機頭平滑 , 上下調整角度方便瞄準
            m_Dir.y = 0;
            // The pitch target is the climb angle, -asin(height change over distance travelled).
            // BombingPosition skips this and keeps the forward vector's vertical part.
            m_SmoothX = (Mathf.Asin(Mathf.Clamp((m_Pos.y - m_lastPos.y) / (m_Speed * Time.fixedDeltaTime), -1f, 1f)) * 57.29578f) * -1;

            if (m_Angle.x != m_SmoothX) {
                if (m_Angle.x > m_SmoothX) {
                    m_Angle.x -= 50 * Time.fixedDeltaTime;

                    if (m_Angle.x < m_SmoothX) {
                        m_Angle.x = m_SmoothX;
                    }
                }
                else {
                    m_Angle.x += 50 * Time.fixedDeltaTime;
                    if (m_Angle.x > m_SmoothX) {
                        m_Angle.x = m_SmoothX;
                    }
                }
            }
        }

        // Only the horizontal share of speed moves the squad forward; height was already changed
        // above.
        m_HorizonSpeed = m_Speed * Mathf.Cos(m_Angle.x * Mathf.Deg2Rad);
        m_Pos = m_Pos + m_Dir.normalized * m_HorizonSpeed * Time.fixedDeltaTime;
    }
    #endregion

    // 飛機行動(人為指定)
    public int MoveToPosition(Vector3 pos) {
        // Command methods return 0 when accepted and -1 when refused. All require _allowControl,
        // which ChangeMoveType grants only in the airborne states from Takeoff to ReturningToBase.
        if (!_allowControl) { return -1; }
        m_TargetPos = pos;
        ChangeMoveType(MoveType.MoveToPosition);
        return 0;
    }
    public int EscortTarget(Transform tar) {
        if (!_allowControl) { return -1; }
        Target = tar;
        ChangeMoveType(MoveType.EscortTarget);
        return 0;
    }
    public int BombingPosition(Vector3 pos) {
        if (!_allowControl) { return -1; }
        // Weapon commands also refuse a squad with no weapons left.
        if (m_remainWeapons <= 0) { return -1; }
        ChangeMoveType(MoveType.BombingPosition);
        return 0;
    }
    public int BombingTarget(Transform tar) {
        if (!_allowControl) { return -1; }
        if (m_remainWeapons <= 0) { return -1; }
        // Re-issuing the current Target is refused.
        if (tar == Target) return -1;
        Target = tar;
        EnemyShip = tar.GetComponent<Wars_ShipLocalValue>();
        ChangeMoveType(MoveType.BombingTarget);
        return 0;
    }
    public int TorpedoRunPosition(Vector3 pos, Vector3 dir) {
        if (!_allowControl) { return -1; }
        if (m_remainWeapons <= 0) { return -1; }
        ChangeMoveType(MoveType.TorpedoPosition);
        return 0;
    }
    public int TorpedoTarget(Transform tar) {
        if (!_allowControl) { return -1; }
        if (tar == null) { return -1; }
        if (m_remainWeapons <= 0) { return -1; }
        Target = tar;
        EnemyShip = tar.GetComponent<Wars_ShipLocalValue>();
        ChangeMoveType(MoveType.TorpedoTarget);
        return 0;
    }
    public int DogfightWithTarget(NFL_PlaneSquad tar) {
        if (!_allowControl) { return -1; }
        EnemyPlane = tar;
        ChangeMoveType(MoveType.AirToAirAttack);
        return 0;
    }
    public int BackToCarrier() {
        if (!_allowControl) { return -1; }
        Target = shipValue.transform;
        ChangeMoveType(MoveType.ReturningToBase);
        return 0;
    }
    /// <summary>
    /// Restores the normal climb rate and clears firing. For the position attacks it also resets
    /// the stage and cruise height, and for BombingPosition the speed target.
    /// </summary>
    public void ResetStage() {
        m_ClimbRate = m_ClimbOriginal;
        switch (m_CurrentMoveType) {
            case MoveType.Circling:
                break;
            case MoveType.MoveToPosition:
                break;
            case MoveType.TorpedoPosition:
                m_TargetHeight = PlaneData.FlyingHeight;
                m_MoveStage = 0;
                break;
            case MoveType.BombingPosition:
                m_TargetSpeed = m_MaxSpeed;
                m_MoveStage = 0;
                m_TargetHeight = PlaneData.FlyingHeight;
                break;
        }
        m_attacking = false;
        m_FiringTimer = 0;
    }
    public delegate void CommandChangedResponse(int FlyingSquadID, MoveType ChangedStage);
    /// <summary>
    /// Callbacks are combined with +=, so adding the same one twice calls it twice.
    /// </summary>
    public void SetFlyingSqaudActionCallback(CommandChangedResponse callback) {
        m_FinishDelegate += callback;
    }
    public delegate void RemainPlanesWeaponChanged(int FlyingSquadID, int planeCount, int weaponCount);
    public void RemainCountChangeCallback(RemainPlanesWeaponChanged callback) {
        m_RemainChange += callback;
    }

    /// <summary>
    /// 飛機已起飛 , 更新機隊與跑道狀態
    /// </summary>
    public void SquadPlaneHasTakeoff(int id, Vector3 pos, Vector3 eangle, float speed, bool setRunway) {
        // Handles one plane leaving the deck. For plane 0 the squad takes its speed and, if still
        // in MainPlaneTakeoff, its pose, then flies on as Takeoff. When setRunway is set and id is
        // the runway's last plane in RunwayLastPlane, this squad's reservations on that runway are
        // freed and the hangar counts for all of the squad's entries are zeroed. The squad moves
        // to EscortTarget once no runway remains.
        if (id == 0) {
            m_Speed = speed;
            if (m_CurrentMoveType == MoveType.MainPlaneTakeoff) {
                transform.position = pos;
                transform.eulerAngles = eangle;
                ChangeMoveType(MoveType.Takeoff);
            }
            m_allplanes[0].Plane.transform.position = transform.position;
            m_allplanes[0].Plane.transform.eulerAngles = transform.eulerAngles;
            isSync = true;
        }
        // RunwayLastPlane must hold this runway; SetSquadStatus adds one key for each runway in
        // the preparation list.
        if (setRunway && id == RunwayLastPlane[m_allplanes[id].UsedRunwayID]) {
            for (int i = 0; i < shipValue.RunwayUsedSquad[m_allplanes[id].UsedRunwayID].Count; i++) {
                if (shipValue.RunwayUsedSquad[m_allplanes[id].UsedRunwayID][i] == sqID) {
                    shipValue.RunwayUsedSquad[m_allplanes[id].UsedRunwayID][i] = -1;
                }
            }
            for (int i = 0; i < SquadInfo.planePreparationInfos.Length; i++) {
                shipValue.HangerDistribution[shipValue.shipData.planeData[0].Runway[SquadInfo.planePreparationInfos[i].runwayID].CorrespondingHangerID[SquadInfo.planePreparationInfos[i].hangerIndex]] = 0;
            }

            shipValue.TakeoffLandingStatusChanged();
            SquadUsedRunway.Remove(m_allplanes[id].UsedRunwayID);
            // Runway status is rechecked only once the runway's takeoff timer has run down.
            if (shipValue.RunwayTakeoffTime[m_allplanes[id].UsedRunwayID] <= 0) {
                shipValue.CheckRunwayStatus(m_allplanes[id].UsedRunwayID);
            }

            if (SquadUsedRunway.Count <= 0 && m_CurrentMoveType == MoveType.Takeoff) {
				ChangeMoveType(MoveType.EscortTarget);
            }
        }
    }

    /// <summary>
    /// True when the horizontal distance is at least MinTurningRadius; height is ignored, and
    /// squared values are compared.
    /// </summary>
    bool CompareDistance2D(Vector3 posA, Vector3 posB) {
        return ((posB.x - posA.x) * (posB.x - posA.x) + (posB.z - posA.z) * (posB.z - posA.z)) >= (MinTurningRadius * MinTurningRadius);
    }

    /// <summary>
    /// The same test against half the turning radius.
    /// </summary>
    bool CompareDistance2D2X(Vector3 posA, Vector3 posB) {
        return ((posB.x - posA.x) * (posB.x - posA.x) + (posB.z - posA.z) * (posB.z - posA.z)) >= (MinTurningRadius * 0.5f * (MinTurningRadius * 0.5f));
    }

    /// <summary>
    /// Stores a synced pose, opens the 3.5 s extrapolation window and marks the pose for one snap
    /// in FixedUpdate. A remote copy entering sync pulls the main plane off the hangar takeoff list
    /// and snaps it into place.
    /// </summary>
    public void SetSyncPositionInfo(Vector3 pos, float rot) {
        m_hasSync = true;
        m_syncPos = pos;
        m_syncRot = rot;
        m_lastSyncTimer = 3.5f;
        m_SyncedPos = false;
        if (m_CurrentMoveType != MoveType.SyncObject && !shipValue.isOwner) {
            ChangeMoveType(MoveType.SyncObject);
            if (m_allplanes != null) {
                The_Hanger.RemovePlaneFromTakeoffList(m_allplanes[0]);
                ForcePlaneToSync(true, m_allplanes[0].Plane, 0);

                ChangeMoveType(MoveType.SyncObject);
            }
        }
    }

    /// <summary>
    /// Sets live and stored targets together; ForcePlaneToSync later reapplies the stored speed,
    /// heading and height.
    /// </summary>
    public void SetControlSyncInfo(float s, float a, float h, float c) {
        m_TargetAngle = m_syncTargetAngle = a;
        m_TargetHeight = m_syncTargetHeight = h;
        m_TargetSpeed = m_syncTargetSpeed = s;
        m_ClimbRate = c;
    }

    /// <summary>
    /// Spawns one attack's projectiles from the given drop pose. The formation root is moved there,
    /// so every plane's slot and every projectile comes from that pose rather than the local one.
    /// Up to count projectiles are spread over the surviving planes, weaponUsageCount per plane,
    /// using plane 0's holster offsets for all of them. Weapon totals are reduced and listeners
    /// notified first.
    /// </summary>
    public void SquadAttackWithWeapon(Vector3 DropPos, float DropRotY, int hitID, int count, int randomID) {
        if (PlaneData == null) {
            Debug.LogError(gameObject.name + "沒有飛機資訊(sqID:" + sqID + ") , 但是SquadAttackWithWeapon卻被呼叫");
            return;
        }
        if (WeaponData == null)
        {
            Debug.LogError(gameObject.name + "沒有攜帶武器(sqID:" + sqID + ") , 但是SquadAttackWithWeapon卻被呼叫");
            return;
        }

        m_remainWeapons -= count;
        if (m_RemainChange != null) {
            m_RemainChange(sqID, m_remainPlanes, m_remainWeapons);
        }

        // With no weapons left, rerunning PerformanceInitialization leaves out the weapon
        // penalties and restores unladen speed and turning.
        if (m_remainWeapons <= 0) {
            PerformanceInitialization(PlaneData, WeaponData, SquadInfo.isPlugFuel);//武器數為零 , 移除指定之飛機資訊
        }

        int weaponUsageCount = 0;
        for (int t = 0; t < PlaneData.WeaponPerCount.Length; t++)
        {
            if (PlaneData.WeaponUsed[t] == WeaponData.PlaneWeaponID)
            {
                weaponUsageCount = PlaneData.WeaponPerCount[t];
                break;
            }
        }
        // A plane type with no entry for this weapon is treated as carrying one per plane.
        weaponUsageCount = weaponUsageCount == 0 ? 1 : weaponUsageCount;
        NFL_bullet b = null;
        Vector3[] holsterPos = null, holsterDir = null;
		// Release speed: first an angle from DiveRate over MaxSpeed, with the Min also taking the
		// weapon's flying height minus drop height, then MaxSpeed times its cosine. 10 over 20
		// gives 30 degrees and 20 * cos 30, about 17.3.
		float dropPartingSpeed = Mathf.Asin(Mathf.Min(Mathf.Clamp(m_DiveRate / m_MaxSpeed, -1f, 1f), WeaponData.FlyingHeight - WeaponData.DropHeight)) * 57.29578f * -1;
		dropPartingSpeed = m_MaxSpeed * Mathf.Cos(dropPartingSpeed * Mathf.Deg2Rad);
        Vector3 tempV , tempQ;
        for (int i = 0; i < m_allplanes.Length && i < m_remainPlanes; i++) {
            if (i == 0) {
                FlyingFormation.Formations[m_allplanes.Length].Trans[0].transform.parent.transform.position = DropPos;
                FlyingFormation.Formations[m_allplanes.Length].Trans[0].transform.parent.transform.eulerAngles = new Vector3(0, DropRotY, 0);
                holsterPos = new Vector3[weaponUsageCount];
                holsterDir = new Vector3[weaponUsageCount];
            }
            for (int j = 0; j < weaponUsageCount; j++) {
                if (count > 0) {
                    if (i == 0) {
                        m_allplanes[i].Plane.GetWeaponObjectPosDir(WeaponData.PlaneWeaponID, j, out holsterPos[j], out holsterDir[j]);
                    }
                    b = m_allplanes[i].Plane.GetWeaponObject(WeaponData.PlaneWeaponID, j);
                    tempQ = holsterDir[j];
                    // randomID advances twice per projectile, once for yaw spread and once for
                    // speed spread. A table value of 0.75 shifts yaw by (0.75 - 0.5) * 2 = 0.5
                    // times m_spreadH.
                    tempQ.y = tempQ.y + (NFLSceneManager.GetRandomTableFixed(randomID++) - 0.5f) * 2 * m_spreadH;
                    // Turns pitch x and yaw y in degrees into a unit vector, with positive pitch
                    // pointing down, and then into world space through the plane's formation slot.
                    tempV.x = Mathf.Cos(tempQ.x * Mathf.Deg2Rad) * Mathf.Sin(tempQ.y * Mathf.Deg2Rad);
                    tempV.y = Mathf.Sin(tempQ.x * -1f * Mathf.Deg2Rad);
                    tempV.z = Mathf.Cos(tempQ.x * Mathf.Deg2Rad) * Mathf.Cos(tempQ.y * Mathf.Deg2Rad);
                    tempQ = tempV;
                    tempQ = FlyingFormation.Formations[m_allplanes.Length].Trans[i].transform.TransformDirection(tempQ);
                    tempV = tempQ;
                    // The initial velocity keeps the horizontal direction and takes one physics
                    // step of dive rate as its downward part. It is scaled to the release speed
                    // less a random share of m_spreadF, never below zero.
                    tempV.y = m_DiveRate * Time.fixedDeltaTime * -1;
                    tempV.Normalize();
                    tempV *= Mathf.Max(dropPartingSpeed - m_spreadF * NFLSceneManager.GetRandomTableFixed(randomID++), 0);
                    // count - 1 is passed before decrementing, so projectiles are numbered from
                    // count - 1 down to 0.
                    b.StartShootingWithInitSpeed(shipValue.playerTeam, shipValue.seatID, sqID, hitID, count-1, (int)WeaponData.BulletType, FlyingFormation.Formations[m_allplanes.Length].Trans[i].transform.TransformPoint(holsterPos[j]), tempQ, m_weaponRange * Wars_Values.DistanceRate, m_safeRange * Wars_Values.DistanceRate, m_weaponSpeed * 1.3f /5f, tempV);
                    count--;
                }
            }
            m_allplanes[i].Plane.ShootPlaneWeapon();
        }
    }

    //這系列failed限制在具有指令的狀態時無法重複發送指令
    public void RequestDeckPrepareFailed() {
        // Each failure handler clears the pending-request flag only while the squad is still in
        // the state that sent it, so a late failure cannot unlock a later stage.
        if (m_CurrentMoveType != MoveType.FinishLanding) return;
        _cmdSend = false;
    }

    public void LandingRequestFailed() {
        if (m_CurrentMoveType != MoveType.ReturningToBase) return;
        _cmdSend = false;
    }

    public void LandingFinishFailed() {
        if (m_CurrentMoveType != MoveType.MainPlaneLanding) return;
        _cmdSend = false;
    }

    public void RemovedSqaudPlane(int id) {
        // Acts only for plane 0 on the owner while in MainPlaneLanding: it moves the squad to
        // RequestLanded and sends the landing-finished request.
        if (m_allplanes == null || id >= m_allplanes.Length) { return; }

        if (id == 0 && shipValue.isOwner && m_CurrentMoveType == MoveType.MainPlaneLanding) {
            ChangeMoveType(MoveType.RequestLanded);
            _cmdSend = true;
            NFLSceneManager.RequestLandingFinished(shipValue.seatID, sqID);
        }
    }

    /// <summary>
    /// Returns the squad to FinishLanding and frees its runway on the ship; with countPlane,
    /// surviving planes go back into stock. Hangar planes still queued are returned to the hangar
    /// and m_allplanes is dropped. This cleanup is skipped when the planes, PlaneData or hangar are
    /// missing.
    /// </summary>
    public void SquadFinishLand(bool countPlane) {
        ChangeMoveType(MoveType.FinishLanding);
        shipValue.SquadFinishedLanding(SquadInfo.landingRunwayID);
        m_isFlying = false;
        _cmdSend = false;
        m_hasSync = false;
        if (countPlane) {
            shipValue.RemainPlaneCount[SquadInfo.shipPlaneIndex] += m_remainPlanes;
        }
        //CleanUp Segment
        if (m_allplanes == null) { return;} 
        if (PlaneData == null) { return; }
        if (The_Hanger == null) { return;}
        for (int i = 0; i < SquadTakeoffQueue.Count; i++) {
            for (int j = 0; j < SquadTakeoffQueue[i].thePlanes.Count; j++) {
                if (SquadTakeoffQueue[i].thePlanes[j] != null) {
                    The_Hanger.RemovePlaneFromAnimation(SquadTakeoffQueue[i].thePlanes[j],PlaneData);
                }
                SquadTakeoffQueue[i].thePlanes[j] = null;
            }
            SquadTakeoffQueue[i].thePlanes.Clear();
        }
        SquadTakeoffQueue.Clear();
        for(int i = 0;i < m_allplanes.Length;i++){
            m_allplanes[i] = null;
        }
        m_allplanes = null;
    }
    public void ForceChangeMoveType(MoveType m) {
        ChangeMoveType(m);
    }
    /// <summary>
    /// Every state change resets height to cruise, or 50 above the waves without PlaneData. It also
    /// resets the attack stage, climb rate, readiness, speed target and firing, and drops the enemy
    /// plane unless entering AirToAirAttack. Target and m_TargetPos are left alone, so callers set
    /// them around this call. Control is allowed only for Takeoff through ReturningToBase.
    /// </summary>
    void ChangeMoveType(MoveType m) {//一定要設置為最大高度
        if (PlaneData != null) {
            m_TargetHeight = PlaneData.FlyingHeight;
        }
        else {
            m_TargetHeight = OceanControlSystem.waveHeight + 50;
        }
        _allowControl = true;
        m_MoveStage = 0;
        m_ClimbRate = m_ClimbOriginal;
        m_ReadyToAttack = false;
        m_TargetSpeed = m_MaxSpeed;
        m_attacking = false;

        if (m >= MoveType.MainPlaneTakeoff && m <= MoveType.ReturningToBase) {
            _allowControl = true;
        }
        else _allowControl = false;

        if (m != MoveType.AirToAirAttack) EnemyPlane = null;

        switch (m) {
            case MoveType.FinishLanding:
                _allowControl = false;
                break;
            case MoveType.WaitForTakeOff://等待起飛飛機
                _allowControl = false;
                break;
            case MoveType.ReadyToTakeoff://等待起飛指令
                _allowControl = false;
                break;
            case MoveType.MainPlaneTakeoff://飛機起飛
                _allowControl = false;
                break;
            case MoveType.Takeoff://確認起飛
                break;
            case MoveType.Circling://圓周飛行
                break;
            case MoveType.MoveToPosition://前往指示位置
                break;
            case MoveType.EscortTarget://護送友軍
                break;
            case MoveType.BombingPosition://炸彈位置攻擊
                break;
            case MoveType.BombingTarget://炸彈目標攻擊
                break;
            case MoveType.TorpedoPosition://魚雷位置攻擊
                break;
            case MoveType.TorpedoTarget://魚雷目標攻擊
                break;
            case MoveType.AirToAirAttack://對空攻擊
                break;
            case MoveType.ReturningToBase://返回船塢
                break;
            case MoveType.Landing://降落放行
                _allowControl = false;
                // Landing changes height three times faster than normal.
                m_ClimbRate = m_ClimbOriginal * 3;
                break;
            case MoveType.MainPlaneLanding:
                _allowControl = false;
                break;
            case MoveType.RequestLanded://準備降落
                _allowControl = false;
                break;
            case MoveType.Elimated://全滅
                _allowControl = false;
                break;
            case MoveType.OutOfFuel:
                _allowControl = false;
                break;
            case MoveType.SyncObject:
                _allowControl = false;
                break;
        }
        m_CurrentMoveType = m;
    }
    /// <summary>
    /// Reports the new state to subscribers once per change, from FixedUpdate.
    /// </summary>
    void ChangeLastStage() {
        m_LastMoveType = m_CurrentMoveType;
        if (m_FinishDelegate != null) {
            m_FinishDelegate(sqID, m_CurrentMoveType);
        }
    }
    #region Weapons
    /// <summary>
    /// Flags the squad as firing for one second, which FixedUpdate counts down.
    /// </summary>
    public void PlaneSquadFiring() {
        m_attacking = true;
        m_FiringTimer = 1;
        if (SourceManager2.ins != null) {
            SourceManager2.ins.PlayOther3DSound("AntiaircraftBurt", transform.position);
        }
    }
    /// <summary>
    /// Applies the HP and plane count given. If planes were lost, weapons are capped at the
    /// per-plane load times survivors: 2 per plane, 3 planes left and 8 weapons give 6. Listeners
    /// are told, performance is rebuilt when the last weapon goes, and planes from the new count
    /// upward are dropped. Zero survivors eliminate the squad. Returns the number lost, or 0 when
    /// unchanged.
    /// </summary>
    public int SquadChangeHP(int hp, int rep) {
        int count = 0;
        SquadInfo.HP = hp;
        m_remainPlanes = rep;
        if (m_lastPlaneCount != m_remainPlanes) {
            count = (m_lastPlaneCount - m_remainPlanes);
            int wCount = GetWeaponCountPerPlane() * m_remainPlanes;
            m_remainWeapons = Mathf.Min(m_remainWeapons, wCount);
            SquadInfo.shipPlaneWeaponCount = m_remainWeapons;
            m_lastPlaneCount = m_remainPlanes;
            if (m_RemainChange != null) {
                m_RemainChange(sqID, m_remainPlanes, m_remainWeapons);
            }
            if (m_remainWeapons <= 0 && WeaponData != null) {
                PerformanceInitialization(PlaneData, WeaponData, SquadInfo.isPlugFuel);
            }
            for (int i = 0; i < m_allplanes.Length; i++) {
                if (i >= m_remainPlanes) {
                    m_allplanes[i].Plane.DropPlane(true);
                }
            }
        }
        if (m_remainPlanes == 0) {
            m_isFlying = false;
            ChangeMoveType(MoveType.Elimated);
        }
        return count;
    }
    public void AntiAirGunOnFlyingSquad() {
        // Random burst point up to 1.5 times max speed ahead, within a side spread of (planes / 2
        // + 1) * 8 either way (24 for 5 planes), up to 10 above or below. It is never lower than 2
        // above the waves.
        Vector3 pos = transform.position + transform.forward * UnityEngine.Random.Range(0, m_MaxSpeed * 1.5f) + transform.right * UnityEngine.Random.Range((m_remainPlanes / 2 + 1) * 8f, (m_remainPlanes / 2 + 1) * -8f) + Vector3.up * UnityEngine.Random.Range(-10f, 10f);
        pos.y = Mathf.Max(OceanControlSystem.waveHeight + 2f, pos.y);
        HitParticlePoolSystem.GetParticle(HitParticlePoolSystem.HitParticleHitType.Ship, "effectobj_airexplosion").EmitParticlesWithPos(pos);
        if (SourceManager2.ins != null) {
            SourceManager2.ins.PlayOther3DSound("AntiaircraftExplosion", pos);
        }
    }
    /// <summary>
    /// Per-plane load of the current weapon for this plane type, or 0 when unarmed or not listed;
    /// PlaneData must be set whenever WeaponData is.
    /// </summary>
    private int GetWeaponCountPerPlane() {
        if (WeaponData == null) {
            return 0;
        }
        for (int i = 0; i < PlaneData.WeaponPerCount.Length; i++) {
            if (PlaneData.WeaponUsed[i] == WeaponData.PlaneWeaponID) {
                return PlaneData.WeaponPerCount[i];
            }
        }
        return 0;
    }
    #endregion
    #region OldValue
    public void TheatUpate() {

    }
    #endregion
    #endregion
    #endregion
}
