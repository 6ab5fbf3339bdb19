/*
 * Animates a ship's hangar and deck. Each frame it decides from the runway timers and landing
 * flags whether the hull is idle or working, and eases the hull's animated parts toward that
 * stage. It also steps every plane through one of four per-frame lists: leaving the hangar,
 * walking to a waiting slot, launching and landing. Each plane is tracked by a HangerPlaneAnimate
 * record holding a path index and a phase within the current entry. The TransmissionObject
 * instances in Trans are shared by all planes, reserved by passenger ID with AssignWork, advanced
 * with Next and released with QuitWork. A record comes from GetHangerPlane, is placed with
 * SetPlaneToAnimation, PlaneTakeoffNow or SetLandingAnimation, and returns to the pool through
 * RemovePlaneFromAnimation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NFL_HangerAnimation : MonoBehaviour
{
    /// <summary>
    /// Shared by every instance of this class. Each read of GlobalPassengerID_Allocator hands out
    /// the current value and then increments it, so the first three reads after start or a reset
    /// return 0, 1 and 2. TransmissionObject tells passengers apart only by these IDs.
    /// </summary>
    static int g_passengerID_Allocator = 0;
    public static int GlobalPassengerID_Allocator
    {
        get
        {
            return g_passengerID_Allocator++;
        }
    }
    /// <summary>
    /// Restarts numbering at 0, so a record created after this call can receive the same ID as a
    /// record created before it that is still alive.
    /// </summary>
    public static void ResetGlobalPassengerID()
    {
        g_passengerID_Allocator = 0;
    }
    #region Set_SHIP_Value
    /// <summary>
    /// Per-ship runtime values read every frame by Update: ownership, the per-runway arrays, the
    /// sunk flag, and trueSpeed, which is added to launch and approach speeds. Update also writes
    /// RunwayTakeoffTime back into it.
    /// </summary>
    public Wars_ShipLocalValue shipValue;
    /// <summary>
    /// Setup data holding the paths, positions, speeds and delays used here. Awake falls back to an
    /// NFL_HangerSetup on the same GameObject when none was assigned.
    /// </summary>
    public NFL_HangerSetup Hanger;
    /// <summary>
    /// The enum value cast to int indexes Hanger.CarrierStages, so idle reads entry 0 and Working
    /// reads entry 1.
    /// </summary>
    public enum CarrierStage
    {
        idle = 0,
        Working,
    }
    public CarrierStage CurrentStage = CarrierStage.idle;
    /// <summary>
    /// Runtime conveyor state built in Awake, one per Hanger.TransmissionObjs entry at the same
    /// index. Path entries refer to these through TransmissionObjID, and all planes use the same
    /// instances.
    /// </summary>
    public TransmissionObject[] Trans;
    float[] HangerProgress;
    int[] HangerPlans;
    public bool[] Takeoff;
    private Transform m_pointer;
    /// <summary>
    /// Recomputed each frame only when shipValue.isOwner is true; otherwise it keeps its last value
    /// and the hull stage stays as it was.
    /// </summary>
    private bool _working;
    public int UseHanger;
    public GameObject Plane2;
    public int counter = 0;
    public int counter2 = 0;
    public int counter3 = 0;
    [SerializeField]
    List<List<HangerPlaneAnimate>> m_getPlaneQueue = new List<List<HangerPlaneAnimate>>(0);
    List<HangerPlaneAnimate> m_WaitingAnimationFinishedList = new List<HangerPlaneAnimate>(0);
    [SerializeField]
    public List<HangerPlaneAnimate> m_TakeOffList = new List<HangerPlaneAnimate>(0);
    [SerializeField]
    List<HangerPlaneAnimate> m_waitingPosQueue = new List<HangerPlaneAnimate>(0);
    [SerializeField]
    List<HangerPlaneAnimate> m_animationPool = new List<HangerPlaneAnimate>(0);
    [SerializeField]
    List<List<int>> m_getPlanePathResetList = new List<List<int>>(0);
    [SerializeField]
    List<List<int>> m_TakeoffPathResetList = new List<List<int>>(0);
    /// <summary>
    /// Records in the landing sequence; PlaneTouchDown removes a record after its final step.
    /// </summary>
    public List<HangerPlaneAnimate> m_TouchDownPath = new List<HangerPlaneAnimate>(0);
    #endregion
    /// <summary>
    /// Blend factor 0..1 for the hull parts. It starts at 1 so nothing is driven until the first
    /// stage change, is reset to 0 on each change, and rises 0.25 per second, so a full transition
    /// takes 4 seconds.
    /// </summary>
    float m_stageProgress = 1;
    /// <summary>
    /// World-space runway end for the plane currently processed in PlaneTakeOffNow. It is
    /// recomputed before each use, so no value carries over between planes.
    /// </summary>
    Vector3 PlaneTakeOffNow_temTakeoffPos;
    #region MonoBehaviour lifecycle
    /// <summary>
    /// Builds all runtime state from Hanger before the first Update, which indexes Trans and the
    /// per-hangar lists directly and expects their lengths to match Hanger.TransmissionObjs and
    /// Hanger.HangerData.
    /// </summary>
    void Awake()
    {
        //工作紀錄
        m_pointer = new GameObject("Pointer").transform;
        // Hidden from the hierarchy window only; the object still exists in the scene.
        m_pointer.gameObject.hideFlags = HideFlags.HideInHierarchy;

        if (Hanger == null)
        {
            Hanger = GetComponent<NFL_HangerSetup>();
        }
        #region InitializeTransmissionObject
        if (Hanger.TransmissionObjs != null)
        {
            Trans = new TransmissionObject[Hanger.TransmissionObjs.Length];
            for (int i = 0; i < Hanger.TransmissionObjs.Length; i++) // 跑每一個 傳送帶
            {
                if (Hanger.TransmissionObjs[i].TransmissionObj != null)
                {
                    // Parenting to this ship makes the localPosition and localEulerAngles written
                    // by MoveTransObj relative to the hull, so the conveyor follows it.
                    Hanger.TransmissionObjs[i].TransmissionObj.transform.parent = transform;
                }
                // Original progress is 0 and speed is 1, so progress 0 is the resting start pose
                // and a full 0 to 1 sweep takes one second. The constructor leaves the stage at
                // Reseting, which turns into Idle on the first MoveTransObj because Progress
                // already equals 0.
                Trans[i] = new TransmissionObject(Hanger.TransmissionObjs[i].TransmissionObj, Hanger.TransmissionObjs[i].StartPostion, Hanger.TransmissionObjs[i].EndPostion, Hanger.TransmissionObjs[i].StartRot, Hanger.TransmissionObjs[i].EndRot, Hanger.TransmissionObjs[i].MoveTransmiss, Hanger.TransmissionObjs[i].RotateTransmiss, 0, 1);
            }
        }
        #endregion        
        // Sized from the setup so their indices line up with TransmissionObjs and HangerData.
        HangerProgress = new float[Hanger.TransmissionObjs.Length];
        Takeoff = new bool[Hanger.HangerData.Length];
        HangerPlans = new int[Hanger.HangerData.Length];
        m_getPlaneQueue = new List<List<HangerPlaneAnimate>>();
        m_TakeOffList = new List<HangerPlaneAnimate>();
        m_WaitingAnimationFinishedList = new List<HangerPlaneAnimate>();
        // Adds one list per hangar to each per-hangar collection, so m_getPlaneQueue[i] and both
        // reset lists share HangerData's index.
        for (int i = 0; i < Hanger.HangerData.Length; i++)  // 跑每一個 Hanger
        {
            Takeoff[i] = false;
            List<HangerPlaneAnimate> FromHanger = new List<HangerPlaneAnimate>();
            m_getPlaneQueue.Add(FromHanger);

            List<int> tempRecordGetPlaneList = new List<int>();
            m_getPlanePathResetList.Add(tempRecordGetPlaneList);
            List<int> tempRecordTakeoffPlaneList = new List<int>();
            m_TakeoffPathResetList.Add(tempRecordTakeoffPlaneList);

            List<int> tempRecordObjectID = new List<int>();
            // Keeps the first path index for each distinct transmission object. Example: entries 0
            // (no object), 1 (object 2), 2 (object 2) and 3 (object 0) give the list [1, 3].
            for (int j = 0; j < Hanger.HangerData[i].GetPlanesPathData.Length; j++)  // 跑每一個 Get Plane 路徑
            {
                if (Hanger.HangerData[i].GetPlanesPathData[j].isUseTransmissionObj && !tempRecordObjectID.Contains(Hanger.HangerData[i].GetPlanesPathData[j].TransmissionObjID))
                {
                    m_getPlanePathResetList[i].Add(j);
                    tempRecordObjectID.Add(Hanger.HangerData[i].GetPlanesPathData[j].TransmissionObjID);
                }
            }
            // Cleared so the takeoff scan below tracks object IDs independently of the get-plane
            // scan.
            tempRecordObjectID.Clear();
            for (int j = 0; j < Hanger.HangerData[i].HangarTakeoffPrepare.Length; j++) // 跑每一個 Takeoff Prepare 路徑
            {
                if (Hanger.HangerData[i].HangarTakeoffPrepare[j].isUseTransmissionObj && !tempRecordObjectID.Contains(Hanger.HangerData[i].HangarTakeoffPrepare[j].TransmissionObjID))
                {
                    m_TakeoffPathResetList[i].Add(j);
                    tempRecordObjectID.Add(Hanger.HangerData[i].HangarTakeoffPrepare[j].TransmissionObjID);
                }
            }
        }

        // Destroys the GameObjects listed in the setup once, at startup.
        if (Hanger.RemoveObjects != null)
        {
            for (int i = 0; i < Hanger.RemoveObjects.Length; i++)
            {
                Destroy(Hanger.RemoveObjects[i].gameObject);
            }
        }
    }
    /// <summary>
    /// Per frame, in this order: decide whether the ship is working, ease the hull parts toward
    /// that stage, and step every plane list. The transmission objects move last, so reservations
    /// and Next calls made by planes this frame take effect in the same frame.
    /// </summary>
    void Update()
    {
        if (shipValue.isOwner)
        {
            _working = false;
            // RunwayLanding and RunwayUsedHangerCount are indexed with the same i, so those arrays
            // must be at least as long as RunwayTakeoffTime.
            for (int i = 0; i < shipValue.RunwayTakeoffTime.Length; i++)
            {
                if (shipValue.RunwayTakeoffTime[i] > 0)//跑道彈射時間
                {
                    // Counts down. CheckRunwayStatus fires once, on the frame the timer crosses to
                    // zero or below, because the outer > 0 test fails afterwards. Example: 0.05
                    // left with deltaTime 0.1 gives -0.05 and one call.
                    shipValue.RunwayTakeoffTime[i] -= Time.deltaTime;//跑道彈射時間
                    if (shipValue.RunwayTakeoffTime[i] <= 0)
                    {
                        shipValue.CheckRunwayStatus(i);
                    }
                    _working = true;
                }
                // A landing in progress or a hangar still assigned to a runway also keeps the ship
                // in the Working stage.
                if (shipValue.RunwayLanding[i])///船上的飛機是否降落
                {
                    _working = true;
                }
                if (shipValue.RunwayUsedHangerCount[i] != 0)///船上跑道
                {
                    _working = true;
                }
            }
        }
        #region 船隻身體動畫
        if (_working)
        {
            // Progress restarts only when the stage actually changes, so staying in one stage does
            // not replay its animation.
            if (CurrentStage != CarrierStage.Working)
            {
                CurrentStage = CarrierStage.Working;
                m_stageProgress = 0;
            }
        }
        else
        {
            if (CurrentStage != CarrierStage.idle)
            {
                CurrentStage = CarrierStage.idle;
                m_stageProgress = 0;
            }

        }
        // A sunk ship stops driving its parts, leaving them wherever the last frame put them.
        if (!shipValue.sunk)
        {
            if (m_stageProgress < 1)
            {
                m_stageProgress += 0.25f * Time.deltaTime;
                if (m_stageProgress > 1) m_stageProgress = 1;
                // Skips hull animation when either array is missing or empty.
                if (Hanger.AnimatedParts != null && Hanger.CarrierStages != null && Hanger.CarrierStages.Length > 0 && Hanger.AnimatedParts.Length > 0)
                {
                    // The loop length comes from the current stage's AnimateData, while
                    // AnimatedParts is indexed with the same i. Each stage's AnimateData must
                    // therefore not be longer than AnimatedParts.
                    for (int i = 0; i < Hanger.CarrierStages[(int)CurrentStage].AnimateData.Length; i++)
                    {
                        // Each part blends between its own start and end pose. InverseAnimation on
                        // the stage entry runs the blend backwards, so at progress 0.25 an inverse
                        // part sits 75% of the way to its end pose.
                        if ((Hanger.AnimatedParts[i]).MovePart)
                        {
                            (Hanger.AnimatedParts[i]).AnimatedPart.transform.localPosition = Vector3.Lerp((Hanger.AnimatedParts[i]).StartPostion, (Hanger.AnimatedParts[i]).EndPostion,
                                (Hanger.CarrierStages[(int)CurrentStage].AnimateData[i]).InverseAnimation ? (1.0f - m_stageProgress) : m_stageProgress);
                        }
                        // Rotation goes through LerpAngleDirection so each axis takes the short
                        // way round.
                        if ((Hanger.AnimatedParts[i]).RotatePart)
                        {
                            (Hanger.AnimatedParts[i]).AnimatedPart.transform.localEulerAngles = LerpAngleDirection((Hanger.AnimatedParts[i]).StartRot, (Hanger.AnimatedParts[i]).EndRot,
                                (Hanger.CarrierStages[(int)CurrentStage].AnimateData[i]).InverseAnimation ? (1.0f - m_stageProgress) : m_stageProgress);
                        }
                    }
                }
            }
        }
        #endregion 船隻身體動畫


        // Only the head of each hangar queue is advanced. The next plane starts after
        // PlayGetPlaneFromHangerAnimation moves the head to m_waitingPosQueue.
        for (int i = 0; i < m_getPlaneQueue.Count; i++)
        {
            if (m_getPlaneQueue[i].Count > 0)
            {
                PlayGetPlaneFromHangerAnimation(m_getPlaneQueue[i][0]);
            }
        }
        // A record removed from this list during its own call shifts the following ones down by
        // one, so the record after it is not advanced until the next frame. The two loops below
        // behave the same way.
        for (int i = 0; i < m_waitingPosQueue.Count; i++)
        {
            PlayMovePlaneToWaitPos(m_waitingPosQueue[i]);
        }
        for (int i = 0; i < m_TakeOffList.Count; i++)
        {
            PlaneTakeOffNow(m_TakeOffList[i]);
        }
        for (int i = 0; i < m_TouchDownPath.Count; i++)
        {
            PlaneTouchDown(m_TouchDownPath[i]);
        }
        // Runs after every plane has acted this frame.
        for (int i = 0; i < Trans.Length; i++)
        {
            Trans[i].MoveTransObj();
        }
    }
    #endregion

    #region HangerPlaneAnimate Class
    /// <summary>
    /// Per-plane state shared by all four sequences. step is the index into the current path, or
    /// the landing stage number. InternalStep is the phase inside that entry. isReady latches
    /// one-time work such as a heading calculation or a pending conveyor reservation.
    /// </summary>
    [Serializable]
    public class HangerPlaneAnimate
    {
        public NFL_PlaneAnimation Plane;
        public bool isReady;
        public int Count;
        public int Order;
        public int UsedHangerID;
        public int UsedRunwayID;
        public int WaitingPosID;
        public int TakeoffPosID;
        /// <summary>
        /// Meaning depends on the list holding the record: a path index on the hangar, waiting and
        /// prepare paths, and the stage 0 to 8 in PlaneTouchDown.
        /// </summary>
        public int step;
        public float progress;
        /// <summary>
        /// Seconds left before the launch sequence starts; set by PlaneTakeoffNow and counted down
        /// in PlaneTakeOffNow.
        /// </summary>
        public float TakeoffDelay;
        public float AdditionalTakeoffTime;
        /// <summary>
        /// False while the record is still waiting out TakeoffDelay or walking back through
        /// WaitingPos; true once it runs the prepare path and runway.
        /// </summary>
        public bool TakeoffPath;
        public Vector3 CurrentPosition;
        public Vector3 CurrentAngle;
        public Vector3 LastPosition;
        public Vector3 LastDirection;
        /// <summary>
        /// Usually a target euler heading from GetAngleDirection. During the landing approach it
        /// holds the plane's starting position in ship-local coordinates instead.
        /// </summary>
        public Vector3 HeadingForward;
        public float TakeOffAcc;
        /// <summary>
        /// Current speed along the runway, with TakeOffAcc as its constant change per second. Both
        /// are reused for the landing approach and roll-out.
        /// </summary>
        public float TakeOffSpeed;
        /// <summary>
        /// Fixed for the record's lifetime, including reuse from the pool; -1 is only the field
        /// default.
        /// </summary>
        public int PassengerID = -1;
        public int InternalStep = 1;
        public float intervalTimer = 100;
        public HangerPlaneAnimate(int passengerID)
        {
            PassengerID = passengerID;
            LastPosition.y = 0;
            LastDirection = Vector3.zero;
            InternalStep = 1;
        }
        /// <summary>
        /// Clears the per-path progress and returns to path entry 0. Hangar, waiting slot,
        /// positions, plane and PassengerID are left untouched.
        /// </summary>
        public void ResetStatus()
        {
            isReady = false;
            TakeoffPath = false;
            progress = 0;
            intervalTimer = 0;
            InternalStep = 1;
            step = 0;
        }
        /// <summary>
        /// Same as ResetStatus except that step is kept.
        /// </summary>
        public void ResetStatusForTakeoff()
        {
            isReady = false;
            TakeoffPath = false;
            progress = 0;
            intervalTimer = 0;
            InternalStep = 1;
        }
    }
    #endregion

    #region TransmissionObject Class
    /// <summary>
    /// A moving deck part held by one passenger at a time. AssignWork moves it from Idle to
    /// PreparingService (travel to StartProgress), then WaitForClientIn. Next starts
    /// GoToDestination (travel to EndProgress), ending in WaitForClientOut. A second Next sends it
    /// through Reseting (back to OriginalProgress) to Idle.
    /// </summary>
    [Serializable]
    public class TransmissionObject
    {
        public enum TransmissionStage
        {
            Idle = 0,
            PreparingService,
            WaitForClientIn,
            GoToDestination,
            WaitForClientOut,
            Reseting,
        }
        public GameObject TransObj;
        public Vector3 StartPos;
        public Vector3 EndPos;
        public Vector3 StartRot;
        public Vector3 EndRot;
        public bool Move;
        public bool Rot;
        /// <summary>
        /// Resting progress that the Reseting stage returns to.
        /// </summary>
        public float OriginalProgress;
        public bool Using;
        /// <summary>
        /// 0 maps to StartPos/StartRot and 1 to EndPos/EndRot.
        /// </summary>
        public float Progress;
        public float StartProgress;
        public float EndProgress;
        public TransmissionStage Stage;
        public int PassengerID = -1;
        /// <summary>
        /// Progress units per second; 1 means a full sweep takes one second.
        /// </summary>
        public float Speed = 1;
        /// <summary>
        /// Last progress written to the transform, used to skip writes when nothing moved.
        /// </summary>
        private float _lastProgress;

        public TransmissionObject(GameObject obj, Vector3 sp, Vector3 ep, Vector3 sr, Vector3 er, bool m, bool r, float o, float s)
        {
            TransObj = obj;
            StartPos = sp;
            EndPos = ep;
            StartRot = sr;
            EndRot = er;
            Move = m;
            Rot = r;
            OriginalProgress = o;
            Speed = s;
            Stage = TransmissionStage.Reseting;
        }

        /// <summary>
        /// Called once per frame by Update. Only the three moving stages change Progress; Idle and
        /// both waiting stages hold still until Next or AssignWork changes the stage.
        /// </summary>
        public void MoveTransObj()
        {
            switch (Stage)
            {
                case TransmissionStage.PreparingService:
                    // MoveTowards lands exactly on the target, so the equality test is reliable.
                    // Example: Speed 1 and deltaTime 0.02 reach 1 from 0 in 50 frames.
                    Progress = Mathf.MoveTowards(Progress, StartProgress, Speed * Time.deltaTime);
                    if (Progress == StartProgress)
                    {
                        Stage = TransmissionStage.WaitForClientIn;
                    }
                    break;
                case TransmissionStage.GoToDestination:
                    Progress = Mathf.MoveTowards(Progress, EndProgress, Speed * Time.deltaTime);
                    if (Progress == EndProgress)
                    {
                        Stage = TransmissionStage.WaitForClientOut;
                    }
                    break;
                case TransmissionStage.Reseting:
                    Progress = Mathf.MoveTowards(Progress, OriginalProgress, Speed * Time.deltaTime);
                    if (Progress == OriginalProgress)
                    {
                        Stage = TransmissionStage.Idle;
                    }
                    break;
            }
            // This also means nothing is written while Progress stays at its starting 0.
            if (Progress == _lastProgress) return;
            // Vector3.Lerp clamps its factor, so the position always lies on the segment between
            // the two poses.
            if (Move) TransObj.transform.localPosition = Vector3.Lerp(StartPos, EndPos, Progress);
            if (Rot) TransObj.transform.localEulerAngles = NFL_HangerAnimation.LerpAngleDirection(StartRot, EndRot, Progress);
            _lastProgress = Progress;
        }
        /// <summary>
        /// Advances the stage only for the passenger holding the object. From WaitForClientIn it
        /// starts carrying; from WaitForClientOut it releases the passenger and resets. Calls in
        /// any other stage, or with another ID, do nothing.
        /// </summary>
        public void Next(int id)
        {
            if (PassengerID != id) return;
            if (Stage == TransmissionStage.WaitForClientIn)
            {
                Stage = TransmissionStage.GoToDestination;
            }
            else if (Stage == TransmissionStage.WaitForClientOut)
            {
                PassengerID = -1;
                Stage = TransmissionStage.Reseting;
                Using = false;
            }
        }
        /// <summary>
        /// Same transitions without the passenger check; the landing sequence uses this form.
        /// </summary>
        public void Next()
        {
            if (Stage == TransmissionStage.WaitForClientIn)
            {
                Stage = TransmissionStage.GoToDestination;
            }
            else if (Stage == TransmissionStage.WaitForClientOut)
            {
                PassengerID = -1;
                Stage = TransmissionStage.Reseting;
                Using = false;
            }
        }
        public bool CanGetIn()
        {
            return Stage == TransmissionStage.WaitForClientIn;
        }
        public bool CanGetOut()
        {
            return Stage == TransmissionStage.WaitForClientOut;
        }
        /// <summary>
        /// Reserves the object and sends it to the requested start. It fails only while Using is
        /// set, so it can take over an object that is still Reseting; the move then starts from the
        /// current progress. Callers retry every frame until it returns true.
        /// </summary>
        public bool AssignWork(float s, float e, int id)
        {
            if (Using) return false;
            PassengerID = id;
            Using = true;
            StartProgress = s;
            EndProgress = e;
            Stage = TransmissionStage.PreparingService;
            return true;
        }
        /// <summary>
        /// Releases the object only if this ID holds it, sending it back toward OriginalProgress
        /// from wherever it is, including mid-trip. The passenger's transform parent is not
        /// touched.
        /// </summary>
        public void QuitWork(int id)
        {
            if (PassengerID != id) return;
            else PassengerID = -1;
            Stage = TransmissionStage.Reseting;
            Using = false;
        }
    }
    #endregion

    #region Global Method
    /// <summary>
    /// Interpolates each axis with Mathf.LerpAngle, which takes the shorter way round and clamps t.
    /// Example: from 350 to 10 at t 0.5 gives 360, not 180.
    /// </summary>
    static Vector3 LerpAngleDirection(Vector3 from, Vector3 to, float t)
    {
        Vector3 Direction;
        Direction.x = Mathf.LerpAngle(from.x, to.x, t);
        Direction.y = Mathf.LerpAngle(from.y, to.y, t);
        Direction.z = Mathf.LerpAngle(from.z, to.z, t);
        return Direction;
    }
    /// <summary>
    /// t is in degrees per second. Each axis steps toward its target by t times deltaTime and is
    /// set exactly to the target once within that step, which the equality checks in the callers
    /// rely on. Example: 90 at deltaTime 0.02 moves 1.8 degrees.
    /// </summary>
    static Vector3 MoveToEulerAngle(Vector3 from, Vector3 to, float t)
    {
        Vector3 Direction;
        Direction.x = Mathf.MoveTowardsAngle(from.x, to.x, t * Time.deltaTime);
        Direction.y = Mathf.MoveTowardsAngle(from.y, to.y, t * Time.deltaTime);
        Direction.z = Mathf.MoveTowardsAngle(from.z, to.z, t * Time.deltaTime);
        return Direction;
    }
    /// <summary>
    /// Returns euler angles facing from posFrom to posTo: pitch from the asin of the normalized y,
    /// yaw from atan2(x, z), roll 0. With ahead false the direction is flipped. Example: (0,0,0) to
    /// (1,0,0) gives yaw 90, or -90 when not ahead; equal points give (0,0,0).
    /// </summary>
    private Vector3 GetAngleDirection(Vector3 posFrom, Vector3 posTo, bool ahead)
    {
        Vector3 dir = ((posTo - posFrom) * (ahead ? 1 : -1)).normalized;
        return new Vector3(Mathf.Asin(dir.y) * Mathf.Rad2Deg, Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg, 0);
    }
    #endregion
    #region HangerPlaneAnimate Control

    /// <summary>
    /// 飛機在起飛列表中 則 true
    /// </summary>
    public bool CheckPlaneInAnimation(HangerPlaneAnimate an){return m_TakeOffList.Contains(an);}

    #region GetPlaneFromHanger

    /// <summary>
    /// 從動畫池取出或建立 HangerPlaneAnimate , 並載入飛機物件
    /// </summary>
    public HangerPlaneAnimate GetHangerPlane(NFL_PlaneSquad squad, NFL_PlaneData planeData, int planeCount, int order)
    {
        // Reuses a pooled record, which keeps its PassengerID, or creates one with a new ID, then
        // attaches a plane object for planeData. The record is in no animation list yet;
        // SetPlaneToAnimation, PlaneTakeoffNow or SetLandingAnimation must place it.
        HangerPlaneAnimate animation;
        if (m_animationPool.Count <= 0)
        {
            animation = new HangerPlaneAnimate(GlobalPassengerID_Allocator);
        }
        else
        {
            animation = m_animationPool[0];
            m_animationPool.RemoveAt(0);
        }
        animation.ResetStatus();
        animation.Plane = NFL_BattlePlaneLoader.GetPlanePlaneAnimationbject(planeData.name);
        // Parked at y = -1000 until one of the placement methods moves it.
        animation.Plane.transform.position = new Vector3(0, -1000, 0);
        // The loading coroutine runs on this component across frames, so the plane object may
        // still be loading when it is placed.
        StartCoroutine(NFL_BattlePlaneLoader.LoadPlaneObject(animation.Plane, planeData));
        animation.Plane.sq = squad;
        return animation;
    }
    /// <summary>
    ///  hangerID : Hanger.HangerData 的 Index
    ///  waitingPos : WaitingPos 的 Index
    /// </summary>
    public void SetPlaneToAnimation(HangerPlaneAnimate plane, int hangerID, int waitingPos, int planeCount, int order)
    {
        //一開始 生成飛機時 真正的呼叫
        if(Hanger == null )
        {
            Debug.LogWarning("當前船隻Hanger為空 , 卻被呼叫GetPlaneFromHanger , 無法生成飛機");
            return;
        }
        // Puts the record at the start of the hangar's GetPlanesPathData path and queues it.
        // Invalid setup or an out-of-range waiting slot only logs a warning and returns, leaving
        // the record where it was.
        if(Hanger.HangerData==null || Hanger.HangerData.Length== 0 || Hanger.HangerData[hangerID].GetPlanesPathData == null || Hanger.HangerData[hangerID].GetPlanesPathData.Length == 0)
        {
            Debug.LogWarning("當前船隻HangerData為空或異常 , 卻被呼叫GetPlaneFromHanger , 無法生成飛機");
            return;
        }
        if(waitingPos >= Hanger.HangerData[hangerID].WaitingPos.Length)
        {
            Debug.LogWarning("當前船隻WaitingPos長度異常 , 卻被呼叫GetPlaneFromHanger , 無法生成飛機");
            return;
        }
            plane.ResetStatus();


        // Removes the record from whatever list it was in, using its previous UsedHangerID, so it
        // is never queued twice. List.Remove does nothing when the record is absent.
        m_getPlaneQueue[plane.UsedHangerID].Remove(plane);
        m_waitingPosQueue.Remove(plane);
        m_TakeOffList.Remove(plane);
        RemoveAnimationCheckTransmissionObject(plane); // 如果這個人在運送帶上 , 強制讓他下運送帶

        plane.UsedHangerID = hangerID;
        plane.WaitingPosID = waitingPos;
        // Starts at entry 1 because entry 0's pose is applied directly below as the spawn point.
        plane.step = 1;
        plane.InternalStep = 1;
        // Parenting to this ship makes the path's local coordinates apply.
        plane.Plane.transform.parent = this.transform;
        plane.Plane.transform.localPosition = Hanger.HangerData[plane.UsedHangerID].GetPlanesPathData[0].TargetPostion;
        plane.Plane.transform.localEulerAngles = Hanger.HangerData[plane.UsedHangerID].GetPlanesPathData[0].TargetRot;
        plane.CurrentPosition = plane.Plane.transform.localPosition;
        plane.CurrentAngle = plane.Plane.transform.localEulerAngles;
        plane.Plane.SetPlaneStage(global::NFL_PlaneAnimation.PlaneStage.Folded);
        // Queued last; the record only moves once it reaches the head of this hangar's queue.
        m_getPlaneQueue[hangerID].Add(plane);
    }
    /// <summary>
    /// count : 在甲板上等待起飛的飛機
    /// order : 起飛順序
    /// hangerID : Hanger Index
    /// waitingPos : 等待起飛飛機放置點Index
    /// 
    /// additionalTime : 使飛機起飛時間整體往後延時 + additionalTime 秒
    /// </summary>
    public void PlaneTakeoffNow(HangerPlaneAnimate plane, int hangerID, int waitingPos, int count, int order, float additionalTime)
    {
        // Skips the hangar and waiting paths. It detaches the record from every list, puts the
        // plane directly on its waiting slot, and queues it to launch after a computed delay.
        m_getPlaneQueue[plane.UsedHangerID].Remove(plane);
        m_waitingPosQueue.Remove(plane);
        m_TakeOffList.Remove(plane);
        RemoveAnimationCheckTransmissionObject(plane); // 如果這個人在運送帶上 , 強制讓他下運送帶

        plane.ResetStatus();

        plane.UsedHangerID = hangerID;
        plane.WaitingPosID = waitingPos;
        plane.Plane.transform.SetParent(this.transform);
        plane.Plane.transform.localPosition = Hanger.HangerData[plane.UsedHangerID].WaitingPos[plane.WaitingPosID].TargetPostion;
        plane.Plane.transform.localEulerAngles = Hanger.HangerData[plane.UsedHangerID].WaitingPos[plane.WaitingPosID].TargetRot;
        plane.CurrentPosition = plane.LastPosition = plane.Plane.transform.localPosition;
        plane.CurrentAngle = plane.LastDirection = plane.Plane.transform.localEulerAngles;
        // When planes do not wait one by one, the waiting slot's TransmissionObjID becomes step.
        // PlaneTakeOffNow later uses it as the starting index into HangarTakeoffPrepare.
        if (!Hanger.HangerData[plane.UsedHangerID].WaitingOneByOne)
        {
            plane.step = Hanger.HangerData[plane.UsedHangerID].WaitingPos[plane.WaitingPosID].TransmissionObjID;
        }
        plane.Plane.SetPlaneStage(global::NFL_PlaneAnimation.PlaneStage.Takeoff);
        // The delay grows with launch rank. Example: count 4, order 1 and InverseTakeoffOrder give
        // rank 2; with TakeoffDelay 1.5 and additionalTime 0.5 the plane waits 2 × 1.5 + 0.5 = 3.5
        // seconds.
        plane.TakeoffDelay = (Hanger.HangerData[plane.UsedHangerID].InverseTakeoffOrder ? (count - 1 - order) : order)
            * Hanger.HangerData[plane.UsedHangerID].TakeoffDelay + additionalTime;
        m_TakeOffList.Add(plane);
    }

    public bool IsPlaneInTheTakeoffList(HangerPlaneAnimate plane){
        return m_TakeOffList.Contains(plane);
    }
    /// <summary>
    /// 將飛機從起飛列表移除，並讓它離開運送帶
    /// </summary>
    /// <param name="plane"></param>
    public void RemovePlaneFromTakeoffList(HangerPlaneAnimate plane)
    {
        // The record is not reset and its plane is not reparented here.
        m_TakeOffList.Remove(plane); // 從起飛佇列移除
        RemoveAnimationCheckTransmissionObject(plane); // 如果這個人在運送帶上 , 強制讓他下運送帶
    }

    /// <summary>
    /// 獲取 Lobby 中定位的 個體飛機順序
    /// </summary>
    public int GetPlaneRealOrder(int hid, int count, int order)
    {
        // Both values are clamped to 0..WaitingPos.Length, so order can equal the length, one past
        // the last slot. Example: 4 slots, count 3 and order 0 give 2 with InverseTakeoffOrder and
        // 0 without.
        count = Mathf.Clamp(count, 0, Hanger.HangerData[hid].WaitingPos.Length);
        order = Mathf.Clamp(order, 0, Hanger.HangerData[hid].WaitingPos.Length);
        return Hanger.HangerData[hid].InverseTakeoffOrder ? (count - 1 - order) : order;
    }
    /// <summary>
    /// 這裡回傳最後一架飛機爬到的定位點
    /// </summary>
    public int GetPlaneLastHangerNum(int hid, int count)
    {
        // Returns the order whose rank in the delay formula is 0, meaning the plane that launches
        // with no per-rank delay: count - 1 with InverseTakeoffOrder, else 0.
        return Hanger.HangerData[hid].InverseTakeoffOrder ? count - 1 : 0;
    }

    /// <summary>
    /// 獲取船隻起飛動畫整體前置時間
    /// </summary>
    public float GetHangerAnimationTakeoffDelay(int h)
    {
        // Per-rank delay in seconds; PlaneTakeoffNow multiplies it by the plane's rank.
        return Hanger.HangerData[h].TakeoffDelay;
    }
    
    #endregion

    #region ReturnPlaneToHanger

    /// <summary>
    /// Pulls the record out of every list and every conveyor, resets it, and recycles it together
    /// with its plane object.
    /// </summary>
    public void RemovePlaneFromAnimation(HangerPlaneAnimate plane,NFL_PlaneData planeData)
    {
        m_getPlaneQueue[plane.UsedHangerID].Remove(plane);
        m_waitingPosQueue.Remove(plane);
        m_TakeOffList.Remove(plane);
        m_TouchDownPath.Remove(plane);
        RemoveAnimationCheckTransmissionObject(plane); // 如果這個人在運送帶上 , 強制讓他下運送帶
        plane.ResetStatus();

        // The pool check stops a second call for the same record from returning its plane object
        // twice or pooling the record twice.
        if (!m_animationPool.Contains(plane))
        {
            NFL_BattlePlaneLoader.ReturnPlaneObjectToPool(planeData, plane.Plane);
            NFL_BattlePlaneLoader.ReturnPlanePlaneAnimationbject(plane.Plane);
            m_animationPool.Add(plane);
        }
    }
    public void ReturnHangerPlaneAnimateToPool(HangerPlaneAnimate plane)
    {
    }

    #endregion
    #endregion
    #region Play_Hanger_Running_Plane
    /// <summary>
    /// Walks one path entry across frames. If the entry is a conveyor ride, it waits for arrival,
    /// puts the plane back on the ship and advances step. Otherwise it waits IntervalDuration
    /// before each of five phases: reserve the next entry's conveyor, face the target, move, turn
    /// to the entry's rotation, then board the next conveyor and release the previous one. The
    /// caller picks direction via lastStep and nextStep.
    /// </summary>
    private void RunPathAnimation(HangerPlaneAnimate _an, NFL_HangerSetup.NFL_HangerPathData[] path,
                  int step, int lastStep, int nextStep
                  , bool forwardStep)
    {
        if (path[step].isUseTransmissionObj)
        {
            // While riding, nothing else happens; the plane moves with the conveyor's transform.
            if (Trans[path[step].TransmissionObjID].CanGetOut())
            {
                // The pose is captured in ship-local coordinates after reparenting, so the writes
                // at the end of the method do not make the plane jump.
                _an.Plane.transform.SetParent(transform);
                _an.CurrentPosition = _an.Plane.transform.localPosition;
                _an.CurrentAngle = _an.Plane.transform.localEulerAngles;
                _an.step++;
            }
            else
            {
                return;
            }
        }

        // Every phase change resets the timer, so IntervalDuration is a pause before each phase.
        // Example: 0.5 gives half a second before each of this entry's five phases.
        _an.intervalTimer += Time.deltaTime;
        if (_an.intervalTimer < path[step].IntervalDuration)
            return;
        if (_an.InternalStep == 1)
        {
            // Reserving before moving lets the conveyor travel to its start while the plane is
            // still on its way.
            if (nextStep >= 0 && nextStep < path.Length && path[nextStep].isUseTransmissionObj)
            {
                if (!_an.isReady)
                {
                    // InverseAnimation makes the conveyor run from 1 to 0. A busy conveyor returns
                    // false and the reservation is retried next frame.
                    if (Trans[path[nextStep].TransmissionObjID].AssignWork(path[nextStep].InverseAnimation ? 1 : 0, path[nextStep].InverseAnimation ? 0 : 1, _an.PassengerID))
                    {
                        _an.isReady = true;// 這時已經允許離開目前passenger , 真正離開是等到運送帶到位
                    }
                }
                else
                {
                    // The plane stays in phase 1 until the reserved conveyor reaches
                    // WaitForClientIn.
                    if (Trans[path[nextStep].TransmissionObjID].CanGetIn())
                    {
                        // 運送帶到位才會真正離開目前 passenger
                        _an.isReady = false;
                        _an.InternalStep++;
                        _an.intervalTimer = 0;
                    }
                }
            }
            else
            {
                _an.InternalStep++;
                _an.intervalTimer = 0;
            }
        }
        else if (_an.InternalStep == 2)
        {
            if (!path[step].SkipAhead)
            {
                if (!_an.isReady)
                {
                    // The heading is computed once per entry from the current position; isReady
                    // keeps it from being recomputed while turning.
                    _an.HeadingForward = GetAngleDirection(_an.CurrentPosition, path[step].TargetPostion, path[step].MoveAhead);
                    _an.isReady = true;
                }
                _an.CurrentAngle = MoveToEulerAngle(_an.CurrentAngle, _an.HeadingForward, Hanger.PlaneRotateSpeed);
                // MoveToEulerAngle ends exactly on the target, so this equality test ends the
                // turn.
                if (_an.CurrentAngle == _an.HeadingForward)
                {
                    _an.isReady = false;
                    _an.InternalStep++;
                    _an.intervalTimer = 0;
                }
            }
            else
            {
                _an.InternalStep++;
                _an.intervalTimer = 0;
            }
        }
        else if (_an.InternalStep == 3)
        {
            // Vector3.MoveTowards also ends exactly on the target, moving at PlaneTranslateSpeed
            // units per second.
            _an.CurrentPosition = Vector3.MoveTowards(_an.CurrentPosition, path[step].TargetPostion, Hanger.PlaneTranslateSpeed * Time.deltaTime);
            if (_an.CurrentPosition == path[step].TargetPostion)
            {
                _an.InternalStep++;
                _an.intervalTimer = 0;
            }
        }
        else if (_an.InternalStep == 4)
        {
            if (!path[step].SkipRotate)
            {
                _an.CurrentAngle = MoveToEulerAngle(_an.CurrentAngle, path[step].TargetRot, Hanger.PlaneRotateSpeed);
                if (_an.CurrentAngle == path[step].TargetRot)
                {
                    _an.InternalStep++;
                    _an.intervalTimer = 0;
                }
            }
            else
            {
                _an.InternalStep++;
                _an.intervalTimer = 0;
            }
        }
        else if (_an.InternalStep == 5)
        {
            // The plane is parented first and its pose is then read in the conveyor's space, so it
            // keeps its place and rides along once Next starts the conveyor.
            if (nextStep >= 0 && nextStep < path.Length && path[nextStep].isUseTransmissionObj)
            {
                _an.Plane.transform.SetParent(Trans[path[nextStep].TransmissionObjID].TransObj.transform);
                _an.CurrentPosition = _an.Plane.transform.localPosition;
                _an.CurrentAngle = _an.Plane.transform.localEulerAngles;
                Trans[path[nextStep].TransmissionObjID].Next(_an.PassengerID);
            }
            // Releases the conveyor that brought the plane here; Next only acts if that conveyor
            // is waiting for this passenger to get out.
            if (lastStep >= 0 && lastStep < path.Length && path[lastStep].isUseTransmissionObj)
            {
                Trans[path[lastStep].TransmissionObjID].Next(_an.PassengerID);
            }
            _an.InternalStep = 1;
            _an.intervalTimer = 0;
            if (forwardStep)
                _an.step++;
            else
                _an.step--;
        }
        // The early returns above skip these writes, so while waiting the plane keeps the pose its
        // parent gives it.
        _an.Plane.transform.localPosition = _an.CurrentPosition;
        _an.Plane.transform.localEulerAngles = _an.CurrentAngle;
    }
    /// <summary>
    /// _an.UsedHangerID == Hanger 中的 Index , 這方法固定呼叫 Hanger.HangerData[_an.UsedHangerID].GetPlanesPathData 的路徑
    /// </summary>
    /// <param name="_an"></param>
    private void PlayGetPlaneFromHangerAnimation(HangerPlaneAnimate _an)
    {
        // Does nothing once step has passed the path's end.
        if (_an.step < Hanger.HangerData[_an.UsedHangerID].GetPlanesPathData.Length)
        {
            RunPathAnimation(_an, Hanger.HangerData[_an.UsedHangerID].GetPlanesPathData, _an.step, _an.step - 1, _an.step + 1, true);
            // With the path finished, this chooses where to start on WaitingPos. Example with 4
            // slots and WaitingPosID 1: one-by-one starts at 3 and walks 3, 2, 1; otherwise it
            // starts at 1.
            if (_an.step >= Hanger.HangerData[_an.UsedHangerID].GetPlanesPathData.Length)
            {
                if ((Hanger.HangerData[_an.UsedHangerID]).WaitingOneByOne)
                    _an.step = Hanger.HangerData[_an.UsedHangerID].WaitingPos.Length - 1;
                else
                    _an.step = _an.WaitingPosID;

                _an.InternalStep = 1;
                // Moving the head out lets the next plane from this hangar start next frame.
                m_getPlaneQueue[_an.UsedHangerID].Remove(_an);
                m_waitingPosQueue.Add(_an);
            }
        }
    }

    /// <summary>
    /// _an.UsedHangerID == Hanger 中的 Index , 這方法固定呼叫 Hanger.HangerData[_an.UsedHangerID].WaitingPos 的路徑
    /// </summary>
    /// <param name="_an"></param>
    private void PlayMovePlaneToWaitPos(HangerPlaneAnimate _an)
    {
        // Walks WaitingPos backwards, with nextStep as step - 1. The end checks run only on frames
        // where an entry finished.
        int stepInBefore = _an.step;
        RunPathAnimation(_an, Hanger.HangerData[_an.UsedHangerID].WaitingPos, _an.step, _an.step + 1, _an.step - 1, false);
        if (stepInBefore == _an.step)
            return;
        // Stops when the walk runs off the start, when slots are not one by one, or when it passes
        // the plane's own slot; otherwise it keeps walking. Example: WaitingPosID 1 walking from 3
        // continues at steps 2 and 1 and stops at 0.
        if (!(_an.step < 0 || !(Hanger.HangerData[_an.UsedHangerID]).WaitingOneByOne || (Hanger.HangerData[_an.UsedHangerID]).WaitingOneByOne && _an.step < _an.WaitingPosID))
            return;
        // As in PlaneTakeoffNow, the slot's TransmissionObjID becomes the later start index into
        // HangarTakeoffPrepare.
        if (!(Hanger.HangerData[_an.UsedHangerID]).WaitingOneByOne)
            _an.step = Hanger.HangerData[_an.UsedHangerID].WaitingPos[_an.WaitingPosID].TransmissionObjID;
        _an.InternalStep = 1;
        _an.Plane.SetPlaneStage(global::NFL_PlaneAnimation.PlaneStage.Prepare);
        // The record is now in no list until PlaneTakeoffNow adds it to m_TakeOffList.
        m_waitingPosQueue.Remove(_an);
    }

    /// <summary>
    /// 這是 Lobby 起飛動畫 , 要使用這方法必須先呼叫void PlaneTakeoffNow()
    /// </summary>
    /// <param name="_an"></param>
    private void PlaneTakeOffNow(HangerPlaneAnimate _an)
    {
        // Three stages: wait out TakeoffDelay and reach the prepare path, walk
        // HangarTakeoffPrepare forward, then turn to and accelerate along the runway in
        // TakeOffPos.
        if (!_an.TakeoffPath)
        {
                _an.TakeoffDelay -= Time.deltaTime;
                if (_an.TakeoffDelay > 0)
                    return;
            // With TakeoffOneByOne the plane starts the prepare path at entry 0. When also waiting
            // one by one, it first walks the remaining WaitingPos slots down past slot 0.
            if ((Hanger.HangerData[_an.UsedHangerID]).TakeoffOneByOne)
            {
                if (_an.step >= 0)
                {
                    if ((Hanger.HangerData[_an.UsedHangerID]).WaitingOneByOne)
                        RunPathAnimation(_an, Hanger.HangerData[_an.UsedHangerID].WaitingPos, _an.step, _an.step + 1, _an.step - 1, false);
                    else
                        _an.step = -1;
                    if (_an.step < 0)
                    {
                        _an.step = 0;
                        _an.TakeoffPath = true;
                        _an.Plane.SetPlaneStage(global::NFL_PlaneAnimation.PlaneStage.Takeoff);
                    }
                }
                else
                {
                    _an.TakeoffPath = true;
                    _an.step = 0;
                    _an.Plane.SetPlaneStage(global::NFL_PlaneAnimation.PlaneStage.Takeoff);
                }
            }
            else
            {
                // Without TakeoffOneByOne, step is left as set earlier, so the prepare path starts
                // at that index.
                _an.TakeoffPath = true;
                _an.Plane.SetPlaneStage(global::NFL_PlaneAnimation.PlaneStage.Takeoff);
            }
        }
        else if (_an.step < Hanger.HangerData[_an.UsedHangerID].HangarTakeoffPrepare.Length)
        {
            int n = _an.step;
            RunPathAnimation(_an, Hanger.HangerData[_an.UsedHangerID].HangarTakeoffPrepare, _an.step, _an.step - 1, _an.step + 1, true);
            if (n != _an.step)
            {
                // The prepare path ends at its last entry or at the first finished entry whose
                // TransmissionObjID is not -1. That ID then selects the runway in TakeOffPos.
                if (_an.step >= Hanger.HangerData[_an.UsedHangerID].HangarTakeoffPrepare.Length || Hanger.HangerData[_an.UsedHangerID].HangarTakeoffPrepare[n].TransmissionObjID != -1)
                {
                    _an.TakeoffPosID = Hanger.HangerData[_an.UsedHangerID].HangarTakeoffPrepare[n].TransmissionObjID;
                    _an.TakeOffSpeed = 0;
                    // Example: TakeoffSpeed 110 gives a target speed of 10. With 25 units from the
                    // finished entry to the runway end, acceleration is 10 × 10 / (2 × 25) = 2, so
                    // starting from 0 the plane reaches 10 exactly at the end.
                    _an.TakeOffAcc = Hanger.HangerData[_an.UsedHangerID].TakeoffSpeed / 11.0f * (Hanger.HangerData[_an.UsedHangerID].TakeoffSpeed / 11.0f) / (2.0f * Vector3.Distance(Hanger.HangerData[_an.UsedHangerID].HangarTakeoffPrepare[n].TargetPostion, Hanger.HangerData[_an.UsedHangerID].TakeOffPos[_an.TakeoffPosID].TargetPostion));//(b * b - a * a) / 2s  a:走完加速度路線後起始速度(0)  b:走完加速度路線後最終速度  s:加速度路線距離

                    // Setting step to the path length moves the record into the runway stage.
                    _an.step = Hanger.HangerData[_an.UsedHangerID].HangarTakeoffPrepare.Length;
                }
            }
        }
        else
        {
            // The runway stage uses the TakeOffPos entry's IntervalDuration as a pause before each
            // of its phases.
            _an.intervalTimer += Time.deltaTime;
            if (_an.intervalTimer < Hanger.HangerData[_an.UsedHangerID].TakeOffPos[_an.TakeoffPosID].IntervalDuration)
            {
                return;
            }
            else if (_an.InternalStep == 1)
            {
                if (!_an.isReady)
                {
                    _an.HeadingForward = GetAngleDirection(_an.CurrentPosition, Hanger.HangerData[_an.UsedHangerID].TakeOffPos[_an.TakeoffPosID].TargetPostion, Hanger.HangerData[_an.UsedHangerID].TakeOffPos[_an.TakeoffPosID].MoveAhead);
                    _an.isReady = true;
                }
                _an.CurrentAngle = MoveToEulerAngle(_an.CurrentAngle, _an.HeadingForward, Hanger.PlaneRotateSpeed);
                // Written directly because this stage does not go through RunPathAnimation.
                _an.Plane.transform.localEulerAngles = _an.CurrentAngle;
                if (_an.CurrentAngle == _an.HeadingForward)
                {
                    _an.isReady = false;
                    _an.InternalStep++;
                    _an.intervalTimer = 0;
                }
            }
            else if (_an.InternalStep == 2)
            {
                // Recomputed each frame in world space so the run follows the moving ship.
                PlaneTakeOffNow_temTakeoffPos = transform.TransformPoint(Hanger.HangerData[_an.UsedHangerID].TakeOffPos[_an.TakeoffPosID].TargetPostion);
                _an.TakeOffSpeed += _an.TakeOffAcc * Time.deltaTime;
                _an.LastPosition = _an.Plane.transform.position;
                // Moved in world space at the growing speed while staying parented to the ship.
                _an.Plane.transform.position = Vector3.MoveTowards(_an.Plane.transform.position, PlaneTakeOffNow_temTakeoffPos, _an.TakeOffSpeed * Time.deltaTime);
                _an.Plane.TakeoffLandingSpeed(_an.TakeOffSpeed);
                if (_an.Plane.transform.position == PlaneTakeOffNow_temTakeoffPos)
                {
                    // If the runway end was reached with part of this frame's travel left over,
                    // the remainder is added along the plane's forward. Example: speed 10 and
                    // deltaTime 0.02 allow 0.2; with 0.05 left, the plane is pushed 0.15 further.
                    float distance = Vector3.Distance(_an.LastPosition, _an.Plane.transform.position);
                    if (distance < _an.TakeOffSpeed * Time.deltaTime)
                    {
                        _an.Plane.transform.position += _an.Plane.transform.forward * (_an.TakeOffSpeed * Time.deltaTime - distance);
                    }
                    // Launch speed is the run speed plus a share of the ship's own speed.
                    _an.Plane.PlaneTakeoff(_an.TakeOffSpeed + shipValue.trueSpeed * 0.26f, true);
                    // Releases the runway's conveyor when that runway uses one.
                    if (Hanger.HangerData[_an.UsedHangerID].TakeOffPos[_an.TakeoffPosID].isUseTransmissionObj)
                    {
                        Trans[Hanger.HangerData[_an.UsedHangerID].TakeOffPos[_an.TakeoffPosID].TransmissionObjID].Next(_an.PassengerID);
                    }
                    _an.LastDirection = _an.Plane.transform.localEulerAngles;
                    _an.InternalStep = 1;
                    _an.progress = 0;
                    _an.intervalTimer = 0;
                    _an.isReady = false;
                    _an.ResetStatus();
                    // Launch is done, so the record leaves the takeoff list.
                    m_TakeOffList.Remove(_an);
                }
            }
        }
    }
    #endregion
    #region Play_LaudingTakeoff_Animation
    public Vector3 GetLandingPos(int r)
    {
        // World position of the runway's first touchdown point, following the ship.
        return transform.TransformPoint(Hanger.LandingRunway[r].TouchDownPath[0].TargetPostion);
    }
    public float GetLandingHeight(int r)
    {
        return transform.TransformPoint(Hanger.LandingRunway[r].TouchDownPath[0].TargetPostion).y;
    }
    public float GetLandingSpeed(int r)
    {
        // Same scale as the takeoff speeds, plus the same share of ship speed used in
        // PlaneTouchDown.
        return Hanger.LandingRunway[r].LandingSpeed / 11.0f + shipValue.trueSpeed * 0.26f;
    }
    public float GetMinLandingDistance()
    {
        return Hanger.MinLandingDistance;
    }
    public float GetLandingDelay(int r)
    {
        return Hanger.LandingRunway[r].LandingDelay;
    }
    /// <summary>
    /// Starts the landing for runwayID, reusing the record's takeoff fields. UsedHangerID holds the
    /// runway index, TakeOffSpeed the approach speed, and HeadingForward the plane's starting
    /// position in ship space, so the approach blend follows the ship.
    /// </summary>
    public void SetLandingAnimation(HangerPlaneAnimate _an, int runwayID)
    {
        m_TouchDownPath.Remove(_an);
        _an.ResetStatus();
        RemoveAnimationCheckTransmissionObject(_an);  // 如果這個人在運送帶上 , 強制讓他下運送帶
        _an.UsedHangerID = runwayID;
        _an.TakeOffSpeed = Hanger.LandingRunway[runwayID].LandingSpeed / 11.0f;
        _an.Plane.SetPlaneStage(global::NFL_PlaneAnimation.PlaneStage.Landing);
        _an.CurrentPosition = transform.TransformPoint(Hanger.LandingRunway[runwayID].TouchDownPath[0].TargetPostion);
        _an.HeadingForward = transform.InverseTransformPoint(_an.Plane.transform.position);
        // Constant change that brings the speed from LandingSpeed/11 to TouchDownSpeed/11 over
        // TouchDownPath[0] to [1]. Example: 220 and 110 give 20 and 10; over 50 units that is (100
        // - 400) / 100 = -3.
        _an.TakeOffAcc = (Hanger.LandingRunway[runwayID].TouchDownSpeed / 11.0f * (Hanger.LandingRunway[runwayID].TouchDownSpeed / 11.0f)
        - _an.TakeOffSpeed * _an.TakeOffSpeed) / (2.0f * Vector3.Distance(Hanger.LandingRunway[runwayID].TouchDownPath[0].TargetPostion, // 降落點
        Hanger.LandingRunway[runwayID].TouchDownPath[1].TargetPostion)); // 落地點
        m_TouchDownPath.Add(_an);
    }
    /// <summary>
    /// Landing state machine keyed by step. Step 0 flies in onto the runway, and steps 1 to 5 roll
    /// along TouchDownPath[1] to [2] while driving the plane's animation progress. Step 6 taxis to
    /// [3] and reserves the conveyor at [4], step 7 boards it, and step 8 gets off at [5] and calls
    /// SquadPlaneReturnToHanger.
    /// </summary>
    public void PlaneTouchDown(HangerPlaneAnimate _an)
    {
        switch (_an.step)
        {
            case 0:
                // Recomputed each frame in world space so the touchdown point follows the ship.
                _an.LastPosition = transform.TransformPoint(Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[1].TargetPostion);
                _an.CurrentPosition = Vector3.MoveTowards(_an.CurrentPosition, _an.LastPosition, (_an.TakeOffSpeed + shipValue.trueSpeed * 0.26f) * Time.deltaTime);
                if (_an.progress < 1)
                {
                    // The plane is placed on a blend between its starting point, converted back to
                    // world space each frame, and CurrentPosition, with its rotation eased toward
                    // the ship's. Once progress reaches 1 it sits exactly on CurrentPosition.
                    _an.progress = 1.0f - Mathf.Clamp01(NFL_PlaneMovement.DistanceRate(_an.CurrentPosition, _an.LastPosition, Hanger.LandingRunway[_an.UsedHangerID].LandingDistance, 1));

                    _an.Plane.transform.position = Vector3.Lerp(transform.TransformPoint(_an.HeadingForward), _an.CurrentPosition, _an.progress);
                    _an.Plane.transform.eulerAngles = LerpAngleDirection(_an.Plane.transform.eulerAngles, transform.eulerAngles, _an.progress);
                }
                else
                {
                    _an.Plane.transform.position = _an.CurrentPosition;
                    _an.Plane.transform.eulerAngles = transform.eulerAngles;
                }
                _an.TakeOffSpeed += _an.TakeOffAcc * Time.deltaTime;
                // The speed never drops below the touchdown speed during the approach.
                _an.TakeOffSpeed = Mathf.Max(Hanger.LandingRunway[_an.UsedHangerID].TouchDownSpeed / 11.0f, _an.TakeOffSpeed);
                // On touchdown the plane is parented to the ship and switched to the Takeoff stage
                // with animation progress 0 for the roll. CurrentPosition also switches to
                // ship-local coordinates.
                if (_an.LastPosition == _an.CurrentPosition)
                {

                    _an.step++;
                    _an.Plane.transform.SetParent(transform);
                    _an.LastPosition = Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[1].TargetPostion;
                    _an.Plane.transform.position = _an.CurrentPosition;
                    _an.Plane.transform.localEulerAngles = Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[1].TargetRot;
                    _an.Plane.SetPlaneStage(global::NFL_PlaneAnimation.PlaneStage.Takeoff);
                    _an.Plane.ControlPlaneAnimationProgress(0);
                    _an.CurrentPosition = Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[1].TargetPostion;
                    _an.TakeOffSpeed = Hanger.LandingRunway[_an.UsedHangerID].TouchDownSpeed / 11.0f;
                    // Deceleration from TouchDownSpeed/11 to StopSpeed/11 over the runway length
                    // minus 1. Example: 110 and 0 over 41 units give (0 - 100) / (2 × 40) = -1.25.
                    _an.TakeOffAcc = (Hanger.LandingRunway[_an.UsedHangerID].StopSpeed / 11.0f * (Hanger.LandingRunway[_an.UsedHangerID].StopSpeed / 11.0f)
                    - Hanger.LandingRunway[_an.UsedHangerID].TouchDownSpeed / 11.0f * (Hanger.LandingRunway[_an.UsedHangerID].TouchDownSpeed / 11.0f))
                    / (2.0f * (Vector3.Distance(Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[1].TargetPostion, Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[2].TargetPostion) - 1)); //(b * b - a * a) / 2s  a:跑道起始減速度  b:跑道結束減速速度  s:跑道長度
                }
                break;
            case 1:
                _an.progress = Mathf.Clamp01(NFL_PlaneMovement.DistanceRate(_an.Plane.transform.localPosition, Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[1].TargetPostion, 0.85f, 1));//0.85是所需要的動畫停止位
                // The sine curve maps progress 0..1 to animation progress 0..0.3. Example: 0.5
                // gives sin 45 degrees × 0.3 ≈ 0.21.
                _an.Plane.ControlPlaneAnimationProgress(Mathf.Sin(90 * _an.progress * Mathf.Deg2Rad) * 0.3f);
                _an.CurrentPosition = Vector3.MoveTowards(_an.CurrentPosition, Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[2].TargetPostion, _an.TakeOffSpeed * Time.deltaTime);
                _an.Plane.transform.localPosition = _an.CurrentPosition;
                // Speed is reduced only while positive and is floored at 0.01, so the plane keeps
                // creeping forward.
                if (_an.TakeOffSpeed > 0)
                {
                    _an.TakeOffSpeed += _an.TakeOffAcc * Time.deltaTime;
                }
                _an.TakeOffSpeed = Mathf.Max(0.01f, _an.TakeOffSpeed);
                if (_an.progress >= 1)
                {
                    // 0.3 matches the value the sine curve ended at, so step 2 starts without a
                    // jump.
                    _an.progress = 0.3f;
                    _an.step++;
                    _an.LastPosition = _an.Plane.transform.localPosition;
                }
                break;
            case 2:
                // Falls 0.75 per second, so from 0.3 it reaches 0 in 0.4 seconds.
                _an.progress -= 0.75f * Time.deltaTime;
                _an.Plane.ControlPlaneAnimationProgress(_an.progress);
                _an.CurrentPosition = Vector3.MoveTowards(_an.CurrentPosition, Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[2].TargetPostion, _an.TakeOffSpeed * Time.deltaTime);
                _an.Plane.transform.localPosition = _an.CurrentPosition;
                if (_an.TakeOffSpeed > 0)
                {
                    _an.TakeOffSpeed += _an.TakeOffAcc * Time.deltaTime;
                }
                _an.TakeOffSpeed = Mathf.Max(0.01f, _an.TakeOffSpeed);
                if (_an.progress <= 0)
                {
                    _an.step++;
                    _an.LastPosition = _an.Plane.transform.localPosition;
                }
                break;
            case 3:///落地後
                _an.progress = Mathf.Clamp01(NFL_PlaneMovement.DistanceRate(_an.Plane.transform.localPosition, Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[2].TargetPostion, 1, 1));
                _an.CurrentPosition = Vector3.MoveTowards(_an.CurrentPosition, Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[2].TargetPostion, _an.TakeOffSpeed * Time.deltaTime);
                _an.Plane.transform.localPosition = _an.CurrentPosition;
                _an.TakeOffSpeed += _an.TakeOffAcc * Time.deltaTime;
                // When the rate is below 1, speed restarts at StopSpeed/11 with a change of -v² /
                // 2, which reaches zero speed after one unit. Example: StopSpeed 22 gives 2 and a
                // change of -2 per second.
                if (_an.progress < 1)
                {
                    _an.progress = Mathf.Sin(180 * _an.progress * Mathf.Deg2Rad);
                    _an.TakeOffSpeed = Hanger.LandingRunway[_an.UsedHangerID].StopSpeed / 11.0f;
                    _an.TakeOffAcc = (0 - Hanger.LandingRunway[_an.UsedHangerID].StopSpeed / 11.0f * Hanger.LandingRunway[_an.UsedHangerID].StopSpeed / 11.0f) / 2;
                    _an.step++;
                    _an.LastPosition = _an.Plane.transform.localPosition;
                }
                break;
            case 4:
                _an.progress = Mathf.Clamp01(NFL_PlaneMovement.DistanceRate(_an.Plane.transform.localPosition, Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[2].TargetPostion, 1, 1));
                // Example: a clamped rate of 0 gives 1 and ends this step; a rate of 1 gives 0.
                _an.progress = 1.0f - Mathf.Sin(90 * _an.progress * Mathf.Deg2Rad);
                _an.Plane.ControlPlaneAnimationProgress(_an.progress);
                _an.CurrentPosition = Vector3.MoveTowards(_an.CurrentPosition, Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[2].TargetPostion, _an.TakeOffSpeed * Time.deltaTime);
                _an.Plane.transform.localPosition = _an.CurrentPosition;
                if (_an.TakeOffSpeed > 0)
                {
                    _an.TakeOffSpeed += _an.TakeOffAcc * Time.deltaTime;
                }
                _an.TakeOffSpeed = Mathf.Max(0.01f, _an.TakeOffSpeed);
                if (_an.progress >= 1)
                {
                    _an.step++;
                    _an.LastPosition = _an.Plane.transform.localPosition;
                }
                break;
            case 5:
                // Falls 1.5 per second; from 1 that takes about 0.67 seconds, after which the
                // plane switches to SetFold.
                _an.progress -= 1.5f * Time.deltaTime;
                _an.Plane.ControlPlaneAnimationProgress(_an.progress);
                if (_an.progress <= 0)
                {
                    _an.progress = 0;
                    _an.step++;
                    _an.LastPosition = _an.Plane.transform.localPosition;
                    _an.CurrentPosition = _an.Plane.transform.localPosition;
                    _an.Plane.SetPlaneStage(NFL_PlaneAnimation.PlaneStage.SetFold);
                    _an.InternalStep = 1;
                }
                break;
            case 6:
                switch (_an.InternalStep)
                {
                    // Phases of step 6, each timed by its own duration: turn toward
                    // TouchDownPath[3] over AheadDuration, move at PlaneTranslateSpeed, turn to
                    // TargetRot over RotateDuration, then reserve the conveyor at [4].
                    case 1:
                        if (!_an.isReady)
                        {
                            _an.HeadingForward = GetAngleDirection(_an.Plane.transform.localPosition, Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[3].TargetPostion, Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[3].MoveAhead);
                            _an.LastDirection = _an.Plane.transform.localEulerAngles;
                            _an.isReady = true;
                        }
                        // A duration of zero or less sets progress to 1.1, so the phase ends this
                        // frame and the clamped LerpAngle gives the target pose.
                        if (Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[3].AheadDuration <= 0)
                        {
                            _an.progress = 1.1f;
                        }
                        else
                        {
                            // Example: AheadDuration 0.5 raises progress by 2 per second,
                            // finishing in half a second.
                            _an.progress += 1 / Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[3].AheadDuration * Time.deltaTime;
                        }
                        if (!Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[3].SkipAhead)
                        {
                            _an.Plane.transform.localEulerAngles = LerpAngleDirection(_an.LastDirection, _an.HeadingForward, _an.progress);
                        }
                        if (_an.progress >= 1)
                        {
                            _an.LastDirection = _an.Plane.transform.localEulerAngles;
                            _an.CurrentPosition = _an.LastDirection = _an.Plane.transform.localPosition;
                            _an.progress = 0;
                            _an.InternalStep++;
                            _an.isReady = false;
                        }
                        break;
                    case 2:
                        if (Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[3].MoveDuration <= 0)
                        {
                            _an.progress = 1.1f;
                        }
                        else
                        {
                            _an.progress += 1 / Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[3].MoveDuration * Time.deltaTime;
                        }
                        _an.CurrentPosition = Vector3.MoveTowards(_an.CurrentPosition, Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[3].TargetPostion, Hanger.PlaneTranslateSpeed * Time.deltaTime);
                        _an.Plane.transform.localPosition = _an.CurrentPosition;
                        // This phase ends on arrival; the progress counter above does not end it.
                        if (_an.CurrentPosition == Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[3].TargetPostion)
                        {
                            _an.CurrentPosition = _an.LastDirection = _an.Plane.transform.localPosition;
                            _an.LastDirection = _an.Plane.transform.localEulerAngles;
                            _an.progress = 0;
                            _an.InternalStep++;
                            _an.intervalTimer = 0;
                        }
                        break;
                    case 3:
                        if (Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[3].RotateDuration <= 0)
                        {
                            _an.progress = 1.1f;
                        }
                        else
                        {
                            _an.progress += 1 / Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[3].RotateDuration * Time.deltaTime;
                        }
                        if (!Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[3].SkipRotate)
                            _an.Plane.transform.localEulerAngles = LerpAngleDirection(_an.LastDirection, Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[3].TargetRot, _an.progress);
                        if (_an.progress >= 1)
                        {
                            _an.CurrentPosition = _an.LastDirection = _an.Plane.transform.localPosition;
                            _an.LastDirection = _an.Plane.transform.localEulerAngles;
                            _an.progress = 0;
                            _an.InternalStep++;
                        }
                        break;
                    case 4:
                        // Reserved the same way as in RunPathAnimation and retried each frame
                        // while the conveyor is busy.
                        if (Trans[Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[4].TransmissionObjID].AssignWork(Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[4].InverseAnimation ? 1 : 0, Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[4].InverseAnimation ? 0 : 1, _an.PassengerID))
                        {
                            _an.CurrentPosition = _an.LastDirection = _an.Plane.transform.localPosition;
                            _an.LastDirection = _an.Plane.transform.localEulerAngles;
                            _an.progress = 0;
                            _an.step++;
                            _an.InternalStep = 1;
                            _an.Plane.SetPlaneStage(NFL_PlaneAnimation.PlaneStage.Folded);
                        }
                        break;
                }
                break;
            case 7:
                switch (_an.InternalStep)
                {
                    case 1:
                        // Waits until the conveyor has reached its start and is waiting for this
                        // plane.
                        if (Trans[Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[4].TransmissionObjID].CanGetIn())
                        {
                            _an.CurrentPosition = _an.LastDirection = _an.Plane.transform.localPosition;
                            _an.LastDirection = _an.Plane.transform.localEulerAngles;
                            _an.progress = 0;
                            _an.InternalStep++;
                        }
                        break;
                    case 2:
                        if (!_an.isReady)
                        {
                            _an.HeadingForward = GetAngleDirection(_an.Plane.transform.localPosition, Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[4].TargetPostion, Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[3].MoveAhead);
                            _an.LastDirection = _an.Plane.transform.localEulerAngles;
                            _an.isReady = true;
                        }
                        if (Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[4].AheadDuration <= 0)
                        {
                            _an.progress = 1.1f;
                        }
                        else
                        {
                            _an.progress += 1 / Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[4].AheadDuration * Time.deltaTime;
                        }
                        if (!Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[4].SkipAhead)
                        {
                            _an.Plane.transform.localEulerAngles = LerpAngleDirection(_an.LastDirection, _an.HeadingForward, _an.progress);
                        }
                        if (_an.progress >= 1)
                        {
                            _an.CurrentPosition = _an.LastDirection = _an.Plane.transform.localPosition;
                            _an.LastDirection = _an.Plane.transform.localEulerAngles;
                            _an.progress = 0;
                            _an.InternalStep++;
                            _an.isReady = false;
                        }
                        break;
                    case 3:
                        if (Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[4].MoveDuration <= 0)
                        {
                            _an.progress = 1.1f;
                        }
                        else
                        {
                            _an.progress += 1 / Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[4].MoveDuration * Time.deltaTime;
                        }
                        _an.CurrentPosition = Vector3.MoveTowards(_an.CurrentPosition, Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[4].TargetPostion, Hanger.PlaneTranslateSpeed * Time.deltaTime);
                        _an.Plane.transform.localPosition = _an.CurrentPosition;
                        if (_an.CurrentPosition == Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[4].TargetPostion)
                        {
                            _an.CurrentPosition = _an.LastDirection = _an.Plane.transform.localPosition;
                            _an.LastDirection = _an.Plane.transform.localEulerAngles;
                            _an.progress = 0;
                            _an.InternalStep++;
                            _an.intervalTimer = 0;
                        }
                        break;
                    case 4:
                        if (Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[4].RotateDuration <= 0)
                        {
                            _an.progress = 1.1f;
                        }
                        else
                        {
                            _an.progress += 1 / Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[4].RotateDuration * Time.deltaTime;
                        }
                        if (!Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[4].SkipRotate)
                            _an.Plane.transform.localEulerAngles = LerpAngleDirection(_an.LastDirection, Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[4].TargetRot, _an.progress);
                        if (_an.progress >= 1)
                        {
                            // Next starts the conveyor carrying. The plane is parented to it in
                            // the same frame, and MoveTransObj runs later in Update, so the plane
                            // rides from the first movement.
                            Trans[Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[4].TransmissionObjID].Next();
                            _an.progress = 0;
                            _an.step++;
                            _an.InternalStep = 1;
                            _an.CurrentPosition = _an.LastDirection = _an.Plane.transform.localPosition;
                            _an.Plane.transform.SetParent(Trans[Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[4].TransmissionObjID].TransObj.transform);
                        }
                        break;
                }
                break;
            case 8:
                switch (_an.InternalStep)
                {
                    case 1:
                        // Waits until the conveyor at [5] has delivered, then puts the plane back
                        // on the ship.
                        if (Trans[Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[5].TransmissionObjID].CanGetOut())
                        {
                            _an.Plane.transform.SetParent(transform);
                            _an.CurrentPosition = _an.LastDirection = _an.Plane.transform.localPosition;
                            _an.LastDirection = _an.Plane.transform.localEulerAngles;
                            _an.progress = 0;
                            _an.InternalStep++;
                        }
                        break;
                    case 2:
                        if (!_an.isReady)
                        {
                            _an.HeadingForward = GetAngleDirection(_an.Plane.transform.localPosition, Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[5].TargetPostion, Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[3].MoveAhead);
                            _an.LastDirection = _an.Plane.transform.localEulerAngles;
                            _an.isReady = true;
                        }
                        if (Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[5].AheadDuration <= 0)
                        {
                            _an.progress = 1.1f;
                        }
                        else
                        {
                            _an.progress += 1 / Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[5].AheadDuration * Time.deltaTime;
                        }
                        if (!Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[5].SkipAhead)
                        {
                            _an.Plane.transform.localEulerAngles = LerpAngleDirection(_an.LastDirection, _an.HeadingForward, _an.progress);
                        }
                        if (_an.progress >= 1)
                        {
                            _an.CurrentPosition = _an.LastDirection = _an.Plane.transform.localPosition;
                            _an.LastDirection = _an.Plane.transform.localEulerAngles;
                            _an.progress = 0;
                            _an.InternalStep++;
                            _an.isReady = false;
                        }
                        break;
                    case 3:
                        if (Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[5].MoveDuration <= 0)
                        {
                            _an.progress = 1.1f;
                        }
                        else
                        {
                            _an.progress += 1 / Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[5].MoveDuration * Time.deltaTime;
                        }
                        _an.CurrentPosition = Vector3.MoveTowards(_an.CurrentPosition, Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[5].TargetPostion, Hanger.PlaneTranslateSpeed * Time.deltaTime);
                        _an.Plane.transform.localPosition = _an.CurrentPosition;
                        if (_an.CurrentPosition == Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[5].TargetPostion)
                        {
                            _an.CurrentPosition = _an.LastDirection = _an.Plane.transform.localPosition;
                            _an.LastDirection = _an.Plane.transform.localEulerAngles;
                            _an.progress = 0;
                            _an.InternalStep++;
                            _an.intervalTimer = 0;
                        }
                        break;
                    case 4:
                        if (Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[5].RotateDuration <= 0)
                        {
                            _an.progress = 1.1f;
                        }
                        else
                        {
                            _an.progress += 1 / Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[5].RotateDuration * Time.deltaTime;
                        }
                        if (!Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[5].SkipRotate)
                            _an.Plane.transform.localEulerAngles = LerpAngleDirection(_an.LastDirection, Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[5].TargetRot, _an.progress);
                        if (_an.progress >= 1)
                        {
                            // Releases the conveyor, calls SquadPlaneReturnToHanger on the plane
                            // and ends the landing by leaving m_TouchDownPath.
                            Trans[Hanger.LandingRunway[_an.UsedHangerID].TouchDownPath[5].TransmissionObjID].Next();
                            _an.progress = 0;
                            _an.step++;
                            _an.InternalStep = 1;
                            _an.Plane.SquadPlaneReturnToHanger();
                            m_TouchDownPath.Remove(_an);
                        }
                        break;
                }
                break;
        }
    }
    private void RemoveAnimationCheckTransmissionObject(HangerPlaneAnimate _an)
    {
        for (int i = 0; i < Trans.Length; i++)
        {
            // Only a conveyor whose PassengerID matches reacts, so any ride or reservation this
            // record holds is dropped. The plane's transform parent is left as it is.
            Trans[i].QuitWork(_an.PassengerID);
        }
    }
    #endregion
}
