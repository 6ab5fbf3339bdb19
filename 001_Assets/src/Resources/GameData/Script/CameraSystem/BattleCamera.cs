/*
 * Drives the battle camera rig: a yaw pivot (camTrans) carries the camera (camMain), which holds
 * the pitch and the offset. Each LateUpdate places the rig around the observed ship, or around a
 * selected air squadron while the aircraft panel is open. For surface ships, CalculateZoomValue
 * also turns the camera's view into the player ship's aim distance and bearing. TouchInputSystem
 * callbacks feed yaw, pitch and a 0..1 zoomValue. zoomValue picks one of three CamStateType bands,
 * and each band interpolates ship-specific distances, heights and field of view. Auto-aim keeps a
 * seat-keyed set of visible enemies, cycles a lock through them by distance, and lerps the rig
 * toward the aim point. The static members publish the live instance and its results to other
 * systems, and OnDestroy resets them.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BattleCamera : MonoBehaviour
{
    /// <summary>
    /// The parent object of this text is the ship-switching panel toggled by ShowCutShipPanel and
    /// HideCutShipPanel.
    /// </summary>
    public Text CurrentShipname;  
	public Image CutShipLeftBtn;
    public Image CutShipRightBtn;
	
    /// <summary>
    /// camTrans gets only yaw from c_rotY (or a full rotation in plane mode); camMain is its child
    /// and gets the pitch plus the per-state local offset.
    /// </summary>
    public Transform camTrans;
    public Transform camMain;
    public Camera cam;
    private class CutShipInfo
    {
        public Wars_ShipLocalValue FrontShipInfo;
        public Wars_ShipLocalValue ShipInfo;
        public Wars_ShipLocalValue BackShipInfo;
    }
    /// <summary>
    /// A sortable entry for the auto-aim set; Dis is refreshed in CalculateMostSmallDisAim just
    /// before List.Sort, so the sorted list runs nearest first.
    /// </summary>
    private class ShipAimDis : System.IComparable<ShipAimDis>
    {
        public float Dis;
        public Wars_ShipLocalValue ShipInfo;

        /// <summary>
        /// Sorts ascending by Dis; for example, an entry at 300 compared with one at 500 returns
        /// -1, so it sorts earlier.
        /// </summary>
        public int CompareTo(ShipAimDis p)
        {
            int flag = 0;
            if (this.Dis == p.Dis)
            {
                flag = 0;
            }
            else if (this.Dis > p.Dis)
            {
                flag = 1;
            }
            else
            {
                flag = -1;
            }
            return flag;
        }
    }

    /// <summary>
    /// Fade level of the ZoomGroup canvases. It rises in ZoomerEffect while in CamOnCam and falls
    /// in CalculateZoomValue otherwise, at 3.5 per second, so a full fade takes about 0.29 s.
    /// </summary>
    private float _zoomGroupAlpha;

    [Header("> UI")]
    public CanvasGroup[] ZoomGroup;
    public RectTransform[] Zoomers;
    public RectTransform Director;
    public RectTransform ShipDirector;
    public Text RangeText;
    public RulerControl ruler;

    [Header("> CAM")]
    public float zoomValue;
    /// <summary>
    /// Weight between minDis and maxDis for the camera's back distance; its meaning depends on the
    /// state that last wrote it (MovePathValue in the far state, -cos of the relative angle in the
    /// near state).
    /// </summary>
    public float circleValue;
    public bool rulerMode;
    public float ruler_Vertical;
    /// <summary>
    /// zoomValue rescaled to 0..1 inside the band of the current state; every per-state
    /// interpolation uses it.
    /// </summary>
    public float cw_ZoomValue;
    public float minDis = 0;
    public float maxDis = 0;
    /// <summary>
    /// Yaw difference, in degrees, between the camera and the bearing to the locked target; while a
    /// lock is held, c_rotY is rebuilt as bearing plus this offset.
    /// </summary>
    public float camOffset;
    public Wars_ShipLocalValue LockedTarget;
    private Wars_ShipLocalValue lastPlayerShip;
    [HideInInspector]
    public Vector3 testPos = Vector3.zero;
    public float c_moveSpeed = 100;
    public float c_rotSpeed = 1;
    public float c_vertical = 2;
    public float c_MaxVertical = 20;
    public float c_MinVertical = -30;
    /// <summary>
    /// Number of fingers tracked (0..2). touchesID holds their finger ids, and lastTouch is indexed
    /// by finger id, so ids have to stay below 10.
    /// </summary>
    private int touched = 0;
    private Vector3[] lastTouch = new Vector3[10];
    private int[] touchesID = new int[2];
    public float targetDis = 1000;
    public float normalFOV = 35;
    public float maxFieldOfView = 35;
    public float minFieldOfView = 20;
    public float MaxNearPlane = 3;
    public float MinNearPlane = 0.5f;
    public float SensitiveX = 5;
    public float SensitiveY = 5;
    public float SensitiveZoom = 5;
    /// <summary>
    /// Last horizontal gap between the two tracked fingers; pinch zoom compares each new gap
    /// against it.
    /// </summary>
    private float dis = 0;
    private bool _cameraLimit = false;
    public int c_state = 1;
    public float c_rotY = 1;
    public float test1, test2;
    private float localAnlge;
    private bool isZoom;
    /// <summary>
    /// The single live instance; Awake sets it, and OnDestroy clears it only if it still points
    /// here.
    /// </summary>
    public static BattleCamera _ins;
    public Text touchText;
    private float _lastFOV;
    public delegate void CameraFovChanged(float FOV);
    /// <summary>
    /// Raised only when the applied field of view differs from _lastFOV, not on every frame.
    /// </summary>
    public static CameraFovChanged OnFovChanged;
    /// <summary>
    /// Camera x/z at wave height; LateUpdate or CalculateZoomValue rewrites it every frame.
    /// </summary>
    public static Vector3 CameraPosition = Vector3.zero;
    public static Vector3 CameraFocusPoint = Vector3.zero;
    private bool _hideMouse = true;
    private Vector2 oldPos = Vector2.zero;
    private Vector2 oldPos2 = Vector2.zero;
    private Vector2 nowPos = Vector2.zero;
    private Vector2 lastPos = Vector2.zero;
    private Vector3 _lastTargeted = Vector3.zero;
    private Vector3 _TargetShift = Vector3.zero;
    public float snapTimer = 2f;
    /// <summary>
    /// zoomValue up to 1/3 is the far band and up to 2/3 the near band; above 2/3 is reachable only
    /// through IsCamtoNear (CamOnCam).
    /// </summary>
    private float Ratefar = 0.33333334f;
    private float Ratenearorcam = 0.6666667f;
    /// <summary>
    /// In CamOnCam, auto-aim is cancelled when the aim point is within this distance of the camera.
    /// </summary>
    private float OpenCamMaxDis = 150f;
    public Vector3 _TargetPoint = Vector3.zero;
    private Vector3 pointer = Vector3.zero;
    /// <summary>
    /// Keyed by seatID, so each enemy appears once; SetAutoLockAim adds and removes entries, and
    /// the auto-aim checks prune them.
    /// </summary>
    private Dictionary<int, ShipAimDis> AllInEyeEnimyList = new Dictionary<int, ShipAimDis>();
    /// <summary>
    /// Seconds over which the auto-aim rotation blends in; TimeDel counts up toward it and
    /// ResetTime restarts it.
    /// </summary>
    private float AllTime = 3;
    public BattleCamera.CamStateType CurCamState; 
    public BattleCamera.CameraFoucsingTarget CamFocus;
	
    /// <summary>
    /// When true, zoom is forced into the CamOnCam band (at least 2/3).
    /// </summary>
    public bool IsCamtoNear=false;
    public bool IsAutoAim=false;
    public bool IsAutoToShowMakerHp=false;
    private float FlyTime=0;
    public Vector3 TransPos;
    public Vector3 TransRot;
    public Vector3 CamPos;
    public Vector3 CamRot;
    private List<Wars_ShipLocalValue> EmyList;
    private List<Wars_ShipLocalValue> MyTeamList;
    private CheckLookAround.FingerMoveType m_FingerMovetype;
    private Vector3 moveCamPos;
    private Wars_ShipLocalValue _getLockedTarget;
    private Wars_ShipLocalValue AutoLockedTarget;
    private bool MapOpenStae;
    private Rigidbody m_Rigidbody;
    private float TimeDel;
    private int count;
    private float UpAngle;
    private float ForWordAngle;
    public BattleCamera.MouseDownReponse OnMouseDown;
    private Transform DirectorParent;
    private List<Wars_ShipLocalValue> SunShipList;
    private int CurrentViewID;
    /// <summary>
    /// Loaded in Awake from the string table; shown by RangeText when the aim distance reaches the
    /// gun range.
    /// </summary>
    private string _outRangeText;//超出范围
    public enum CamStateType
    {
        CamOnshipFar,
        CamOnshipNear,
        CamOnCam
    }
    public enum CameraFoucsingTarget
    {
        SurfaceShip,
        Plane,
        Bullet
    }
    public delegate void MouseDownReponse(int id, int fingerId, Vector3 position, bool isOverUI);

    /// <summary>
    /// Awake registers the instance and sets the far state before anything reads CurCamState.
    /// </summary>
    void Awake()
    {
        _ins = this;
        CurCamState = CamStateType.CamOnshipFar;

        //超出范围
        try
        {
            // The lookup sits in try so that a missing entry only logs an error; _outRangeText
            // then stays null.
            _outRangeText = Wars_Values.stringsDic[692];
        }
        catch
        {
            Debug.LogError("_outRangeText is missing !");
        }

        // With no parent, Awake builds the rig: a new pivot holds the main camera at local
        // (0,3,-30), tilted 2 degrees. Otherwise camTrans and camMain keep their inspector values,
        // and the first CalculateZoomValue overwrites this offset anyway.
        if(Camera.main.transform.parent==null)
        {
            camTrans = new GameObject("CamTrans").transform;
            camMain = Camera.main.transform;
            Camera.main.transform.parent = camTrans;
    
            Camera.main.transform.localPosition = new Vector3(0, 3, -30);
            Camera.main.transform.localEulerAngles = new Vector3(2, 0, 0);
        }

        // Both axes use the same saved value. A missing key reads as 0, which SetCameraSensitive
        // raises to 0.01.
        SetCameraSensitive(PlayerPrefs.GetFloat("NFLSensitivity"), PlayerPrefs.GetFloat("NFLSensitivity"));

        cam = camMain.GetComponent<Camera>();
        //点击事件.
        if (gameObject.GetComponent<TouchInputSystem>() == null)
        {
            gameObject.AddComponent<TouchInputSystem>();
        }
        RegistTouchInput();
        //按键状态事件.
        if (gameObject.GetComponent<ControlStatus>() == null)
        {
            gameObject.AddComponent<ControlStatus>();
        }

        if (CutShipLeftBtn != null)
        {
            UGUIListener.Get(CutShipLeftBtn.gameObject).onClick = ChangeLeftCutShipPanel;
        }


        if (CutShipRightBtn != null)
        {
            UGUIListener.Get(CutShipRightBtn.gameObject).onClick = ChangeRightCutShipPanel;
        }
		
        // Applies the initial _hideMouse value (true), which hides and locks the cursor.
        CheckHideMouse();
        // The subscription switches CamFocus between ship and plane; OnDestroy removes it.
        EventClass.OnBattleAircraftPanelOpen += AircraftPanelOpen;
    }

    /// <summary>
    /// Does nothing before Awake has set _ins. Values at or below 0 become 0.01, so a drag still
    /// turns the camera slightly.
    /// </summary>
    public static void SetCameraSensitive(float x, float y)
    {
        if (_ins == null)
        {
            return;
        }
        if (x <= 0)
        {
            x = 0.01f;
        }

        if (y <= 0)
        {
            y = 0.01f;
        }

        _ins.SensitiveX = x;
        _ins.SensitiveY = y;
    }

    /// <summary>
    /// Zeroes the stored yaw and pitch; the next CalculateZoomValue applies them to the rig unless
    /// auto-aim is active.
    /// </summary>
    public void SetCRotYValue()
    {
        _ins.c_rotY = 0;
        _ins.c_vertical = 0;

    }
	
    /// <summary>
    /// Restores the shared static state and the cursor, so a later scene does not inherit this
    /// camera's values or handlers.
    /// </summary>
    void OnDestroy()
    {
        CameraFocusPoint = Vector3.zero;
        CameraPosition = Vector3.zero;
        UnRegistTouchInput();
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;

        if (CutShipLeftBtn != null)
        {
            UGUIListener.Get(CutShipLeftBtn.gameObject).onClick = null;
        }

        if (CutShipRightBtn != null)
        {
            UGUIListener.Get(CutShipRightBtn.gameObject).onClick = null;
        }

        // Setting the delegate to null drops every subscriber, not only ones added by this
        // instance.
        OnFovChanged = null;

        // Checked so that a newer instance that already registered itself is not cleared.
        if (_ins == this)
        {
            _ins = null;
        }
        EventClass.OnBattleAircraftPanelOpen -= AircraftPanelOpen;
    }

    /// <summary>
    /// Plain assignment replaces whatever handlers were on TouchInputSystem before.
    /// </summary>
    private void RegistTouchInput()
    {
        GetComponent<TouchInputSystem>().OnTouchMove = _receiveMouseMoving;
        GetComponent<TouchInputSystem>().OnTouchUp = _receiveMouseUp;
        GetComponent<TouchInputSystem>().OnTouchDown = _receiveMouseDown;
    }

    private void UnRegistTouchInput()
    {
        GetComponent<TouchInputSystem>().OnTouchMove = null;
        GetComponent<TouchInputSystem>().OnTouchUp = null;
        GetComponent<TouchInputSystem>().OnTouchDown = null;
    }

    /// <summary>
    /// Same as RegistTouchInput, except the move handler skips the minimap check, zoom and plane
    /// rotation, and scales by deltaTime.
    /// </summary>
    private void RegisterTouchInputForTutorial()
    {
        if (gameObject.GetComponent<TouchInputSystem>() != null)
        {
            gameObject.GetComponent<TouchInputSystem>().OnTouchMove = _receiveMouseMovingForTutorial;
            gameObject.GetComponent<TouchInputSystem>().OnTouchUp = _receiveMouseUp;
            gameObject.GetComponent<TouchInputSystem>().OnTouchDown = _receiveMouseDown;
        }
    }

    private void UnRegisterTouchInputForTutorial()
    {
        if (gameObject.GetComponent<TouchInputSystem>() != null)
        {
            gameObject.GetComponent<TouchInputSystem>().OnTouchMove = null;
            gameObject.GetComponent<TouchInputSystem>().OnTouchUp = null;
            gameObject.GetComponent<TouchInputSystem>().OnTouchDown = null;
            // touched is reset so that a finger held while the handlers were removed is not left
            // counted.
            touched = 0;
        }
    }

    /// <summary>
    /// Uses += where the other registrations assign, so these handlers are added to whatever
    /// delegates are already present.
    /// </summary>
    private void RegisterTouchInputLimitForTutorial()
    {
        if (gameObject.GetComponent<TouchInputSystem>() != null)
        {
            gameObject.GetComponent<TouchInputSystem>().OnTouchMove += _receiveMouseMovingLimitForTutorial;
            gameObject.GetComponent<TouchInputSystem>().OnTouchUp += _receiveMouseUp;
            gameObject.GetComponent<TouchInputSystem>().OnTouchDown += _receiveMouseDown;
        }
    }

    private void UnRegisterTouchInputLimitForTutorial()
    {
        if (gameObject.GetComponent<TouchInputSystem>() != null)
        {
            // Assigning null clears all three delegates, including any set by RegistTouchInput or
            // the non-limited tutorial registration.
            gameObject.GetComponent<TouchInputSystem>().OnTouchMove = null;
            gameObject.GetComponent<TouchInputSystem>().OnTouchUp = null;
            gameObject.GetComponent<TouchInputSystem>().OnTouchDown = null;
            touched = 0;
        }
    }

    public void StartCameraRotate()
    {
        RegisterTouchInputForTutorial();
    }

    public void StopCameraRotate()
    {
        UnRegisterTouchInputForTutorial();
    }

    public void StartCameraRotateLimit(CheckLookAround.FingerMoveType m_FingerMovetype)
    {
        // Stores the direction filter that _receiveMouseMovingLimitForTutorial checks on each
        // move.
        this.m_FingerMovetype = m_FingerMovetype;
        RegisterTouchInputLimitForTutorial();
    }

    public void StopCameraRotateLimit()
    {
        UnRegisterTouchInputLimitForTutorial();
    }

    /// <summary>
    /// LateUpdate runs after ships have moved, so the rig follows their final positions for the
    /// frame.
    /// </summary>
    void LateUpdate()
    {
        if (UIManager.ins != null && UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel") != null)
        {
            if (UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel").GetMapOpenState() == true)
            {
                MapOpenStae = true;
            }
            else
            {
                MapOpenStae = false;
            }
        }

        // Without an observer, both static outputs get the raw camera position and no placement or
        // aiming runs.
        if (NFLSceneManager.observer == null)
        {
            if (cam == null)
            {
                return;
            }

            CameraFocusPoint = CameraPosition = cam.transform.position;

            return;
        }

        // When the observed ship changes, yaw snaps to its heading, except while a tutorial is
        // running.
        if (lastPlayerShip != NFLSceneManager.observer)
        {
            lastPlayerShip = NFLSceneManager.observer;
            if (lastPlayerShip != null && TutorialPlayer.Tutorial ==null)
            {
                c_rotY = lastPlayerShip.transform.eulerAngles.y;
            }
        }

        switch (CamFocus)
        {
            case CameraFoucsingTarget.SurfaceShip:
                // Left Alt toggles between a hidden, locked cursor and a free one.
                if (Input.GetKeyDown(KeyCode.LeftAlt))
                {
                    _hideMouse = !_hideMouse;
                    CheckHideMouse();
                }
                // Placement and all aiming work happen inside CalculateZoomValue, so they run only
                // while a surface ship is focused.
                CalculateZoomValue(ref zoomValue);
                break;
            // In plane mode the cursor is always freed. PlaneCamera computes TransPos and
            // TransRot, and CamPos and CamRot stay zero, so the camera sits exactly on the pivot.
            case CameraFoucsingTarget.Plane:
                if (!Cursor.visible)
                {
                    Cursor.visible = true;
                    Cursor.lockState = CursorLockMode.None;
                }
                PlaneCamera();
                camTrans.position = TransPos;
                camTrans.eulerAngles = TransRot;
                cam.transform.localPosition = CamPos;
                cam.transform.localEulerAngles = CamRot;
                CameraFocusPoint = TransPos;
                break;
            case CameraFoucsingTarget.Bullet:
                break;
        }
    }

    /// <summary>
    /// Restarts the auto-aim blend from the beginning.
    /// </summary>
    public void ResetTime()
    {
        TimeDel = 0;
        TargetingSystem.SetIsOverRange();
    }
    /// <summary>
    /// zoomValue is passed by ref, so band clamps persist. The method then picks the state, places
    /// the rig, keeps it above the waves, fades the scope UI, and derives the aim point, the
    /// player's shootAngle and faceAngle, the range warning, lock-following and the final
    /// rotations.
    /// </summary>
    public void CalculateZoomValue(ref float zoomValue)
    {
        // Examples: 0.2 gives far; 0.5 gives near; 0.9 is clamped to 2/3 and gives near. With
        // IsCamtoNear set, 0.5 is raised to 2/3 and the state is CamOnCam.
        if (!IsCamtoNear)
        {
            if (zoomValue <= Ratefar)
            {
                CurCamState = CamStateType.CamOnshipFar;
            }
            else if (zoomValue <= Ratenearorcam)
            {
                CurCamState = CamStateType.CamOnshipNear;
            }
            else
            {
                zoomValue = Ratenearorcam;
                CurCamState = CamStateType.CamOnshipNear;
            }
        }
        else
        {
            if (zoomValue <= Ratenearorcam)
            {
                zoomValue = Ratenearorcam; 
            }
            CurCamState = CamStateType.CamOnCam;
        } 

        if (camMain == null)
            camMain = Camera.main.transform;


        if (NFLSceneManager.observer != null)
        {
            // The state for this frame is already chosen, so a sunk observer's zero zoom takes
            // effect from the next call.
            if (NFLSceneManager.observer.sunk)
            {
                zoomValue = 0;
            }


            // Ship heading minus camera yaw in degrees; 0 means the camera looks along the bow.
            localAnlge = NFLSceneManager.observer.transform.eulerAngles.y - camTrans.localEulerAngles.y;

            switch (CurCamState)
            {
                case CamStateType.CamOnshipFar:

                    // Far band. cw_ZoomValue is zoomValue times 3; for example, 0.2 gives 0.6, and
                    // with the default clip values the near plane is 2.5*0.4+0.5 = 1.5.
                    MovePathValue();
                    cw_ZoomValue = zoomValue / Ratefar;
                    //changle near aspect
                    cam.nearClipPlane = (MaxNearPlane - MinNearPlane) * (1 - cw_ZoomValue) + MinNearPlane;

                    // The forward shift scales with (1-circleValue), so it is zero when looking
                    // along the ship and full when looking broadside. The side term
                    // sin(2a)*sign(cos a) is zero at 0 and 90 degrees and peaks at 45.
                    camTrans.position = NFLSceneManager.observer.transform.position
                      + NFLSceneManager.observer.transform.forward * (1 - circleValue) * cw_ZoomValue * NFLSceneManager.observer.shipData.cw_forwardShift
                      + cw_ZoomValue * Mathf.Sin(localAnlge * 2 * Mathf.Deg2Rad) * Mathf.Sign(Mathf.Cos(localAnlge * Mathf.Deg2Rad)) * camTrans.right * NFLSceneManager.observer.shipData.cw_leftShift;

                    // Each parameter interpolates from its base value at cw_ZoomValue 0 to its
                    // Zoom value at 1.
                    minDis = (NFLSceneManager.observer.shipData.cw_minDis - NFLSceneManager.observer.shipData.cw_minDisZoom) * (1 - cw_ZoomValue) + NFLSceneManager.observer.shipData.cw_minDisZoom;

                    maxDis = (NFLSceneManager.observer.shipData.cw_maxDis - NFLSceneManager.observer.shipData.cw_maxDisZoom) * (1 - cw_ZoomValue) + NFLSceneManager.observer.shipData.cw_maxDisZoom;

                    var tempHeight = (NFLSceneManager.observer.shipData.cw_Height - NFLSceneManager.observer.shipData.cw_HeightZoom) * (1 - cw_ZoomValue) + NFLSceneManager.observer.shipData.cw_HeightZoom + NFLSceneManager.observer.shipData.cw_HeightAngleShift * c_vertical;
                    // Height never drops below 3. The back distance uses maxDis when circleValue
                    // is 1 (camera along the ship) and minDis when it is 0 (broadside).
                    camMain.localPosition = new Vector3(0,
                     Mathf.Clamp(tempHeight, 3, tempHeight),
                    -1 * (minDis + circleValue * (maxDis - minDis)));

                    // The field of view is reset to normal here because CamOnCam narrows it.
                    if (cam.fieldOfView != normalFOV)
                    {
                        cam.fieldOfView = normalFOV;
                        if (cam.fieldOfView != _lastFOV)
                        {
                            _lastFOV = cam.fieldOfView;
                            if (OnFovChanged != null)
                            {
                                OnFovChanged(_lastFOV);
                            }
                        }
                    }

                    break;
                case CamStateType.CamOnshipNear:
                    // circleValue here is -cos(a): +1 when the camera faces the stern (a=180) and
                    // -1 when it looks along the bow.
                    circleValue = Mathf.Cos(localAnlge * Mathf.Deg2Rad) * -1;
                    float tempbool = GetMovePathValue();

                    // For example, zoom 0.5 gives cw_ZoomValue 0.5, and the default near plane
                    // becomes 2.5*0.25+0.5 = 1.125.
                    cw_ZoomValue = (zoomValue - Ratefar) / Ratefar;
                    //changle near aspect
                    cam.nearClipPlane = (MaxNearPlane - MinNearPlane) * (0.5f - cw_ZoomValue * 0.5f) + MinNearPlane;
                    // tx >= 0 together with tx1 = cos 2a >= 0 holds only for |a| <= 45 degrees;
                    // only there do the extra forward move and downward move apply, scaled by cos
                    // 2a.
                    float tx = Mathf.Sign(Mathf.Cos(localAnlge * Mathf.Deg2Rad));
                    float tx1 = Mathf.Cos(localAnlge * 2 * Mathf.Deg2Rad);
                    minDis = (NFLSceneManager.observer.shipData.cw_minDisZoom - NFLSceneManager.observer.shipData.cb_minDis) * (1 - cw_ZoomValue) + NFLSceneManager.observer.shipData.cb_minDis;
                    maxDis = (NFLSceneManager.observer.shipData.cw_maxDisZoom - NFLSceneManager.observer.shipData.cb_maxDis) * (1 - cw_ZoomValue) + NFLSceneManager.observer.shipData.cb_maxDis;

                    camTrans.position = NFLSceneManager.observer.transform.position + NFLSceneManager.observer.transform.forward * (((NFLSceneManager.observer.shipData.cw_forwardShift - NFLSceneManager.observer.shipData.cb_forwardShift) * (1 - cw_ZoomValue) + NFLSceneManager.observer.shipData.cb_forwardShift) * (1 - CalPathValue()) + ((tx >= 0 && tx1 >= 0) ? tx1 * cw_ZoomValue * NFLSceneManager.observer.shipData.cb_forwardMove + tx1 * NFLSceneManager.observer.shipData.cb_forwardShift : 0)) + Mathf.Sin(localAnlge * 2 * Mathf.Deg2Rad) * Mathf.Sign(Mathf.Cos(localAnlge * Mathf.Deg2Rad)) * camTrans.right * ((NFLSceneManager.observer.shipData.cw_leftShift - NFLSceneManager.observer.shipData.cb_leftShift) * (1 - cw_ZoomValue) + NFLSceneManager.observer.shipData.cb_leftShift) + ((tx >= 0 && tx1 >= 0) ? tx1 * cw_ZoomValue * NFLSceneManager.observer.transform.up * NFLSceneManager.observer.shipData.cb_UpMove * -1 : Vector3.zero); ;
                    // When circleValue >= 0 (|a| >= 90), the back distance is min plus (1-|sin
                    // a|)*(max-min). Otherwise minDis is scaled by circleValue+1: a=60 gives half
                    // of minDis, and a=0 gives 0.
                    camMain.localPosition = new Vector3(0, (Mathf.Clamp(NFLSceneManager.observer.shipData.cw_HeightZoom, 3, NFLSceneManager.observer.shipData.cw_HeightZoom) - NFLSceneManager.observer.shipData.cb_HeightShift) * (1 - cw_ZoomValue) + NFLSceneManager.observer.shipData.cb_HeightShift, -1 * (circleValue >= 0 ? minDis + tempbool * (maxDis - minDis) : minDis * (circleValue + 1f)));

                    if (cam.fieldOfView != normalFOV)
                    {
                        cam.fieldOfView = normalFOV;
                        if (cam.fieldOfView != _lastFOV)
                        {
                            _lastFOV = cam.fieldOfView;
                            if (OnFovChanged != null)
                            {
                                OnFovChanged(_lastFOV);
                            }
                        }
                    }
                    break;
                case CamStateType.CamOnCam:
                    // Scope band. zoom 2/3 gives cw_ZoomValue 0 and zoom 1 gives 1, so zoom 0.8333
                    // gives 0.5 and the default FOV becomes (35-20)*0.5+20 = 27.5.
                    cw_ZoomValue = (zoomValue - Ratenearorcam) / Ratefar;
                    // The pivot sits on the ship, and the camera moves out to an interpolated
                    // height and a positive z radius, ahead of the pivot.
                    cam.nearClipPlane = MaxNearPlane;
                    camTrans.position = NFLSceneManager.observer.transform.position;
                    moveCamPos.x = 0;
                    moveCamPos.y = ((NFLSceneManager.observer.shipData.zoom_MaxHeight - NFLSceneManager.observer.shipData.zoom_MinHeight) * cw_ZoomValue + NFLSceneManager.observer.shipData.zoom_MinHeight);
                    moveCamPos.z = ((NFLSceneManager.observer.shipData.zoom_MaxRadius - NFLSceneManager.observer.shipData.zoom_MinRadius) * cw_ZoomValue + NFLSceneManager.observer.shipData.zoom_MinRadius);
                    camMain.localPosition = moveCamPos;
                    cam.fieldOfView = (maxFieldOfView - minFieldOfView) * (1 - cw_ZoomValue) + minFieldOfView;

                    if (cam.fieldOfView != _lastFOV)
                    {
                        _lastFOV = cam.fieldOfView;
                        if (OnFovChanged != null)
                        {
                            OnFovChanged(_lastFOV);
                        }
                    }

                    // Fades in and scales the scope overlay on every scope frame.
                    ZoomerEffect(cw_ZoomValue);

                    break;
            }

            // Applied after every state's placement, so the camera never goes below wave height
            // plus amplitude plus 2.5.
            if (cam.transform.position.y < OceanControlSystem.waveHeight + OceanControlSystem.waveAmplitude + 2.5f)
            {
                moveCamPos = cam.transform.position;
                moveCamPos.y = OceanControlSystem.waveHeight + OceanControlSystem.waveAmplitude + 2.5f;
                cam.transform.position = moveCamPos;
            }
        }

        // Outside scope the overlay fades out, and its objects are deactivated once alpha reaches
        // 0.
        if (CurCamState != CamStateType.CamOnCam && _zoomGroupAlpha > 0)
        {
            _zoomGroupAlpha -= Time.deltaTime * 3.5f;
            if (_zoomGroupAlpha <= 0)
            {
                _zoomGroupAlpha = 0;
            }
            for (int i = 0; i < ZoomGroup.Length; i++)
            {
                ZoomGroup[i].alpha = _zoomGroupAlpha;
                if (_zoomGroupAlpha <= 0)
                {
                    ZoomGroup[i].gameObject.SetActive(false);
                }
            }
        }

        // All aiming below needs the player ship and runs even when the observer is a different
        // ship.
        if (NFLSceneManager.player != null)
        {
            if (IsAutoAim)
            {
                if (AutoLockedTarget != null)
                {
                    // A lock on a sunk, unmarkable or invisible ship is dropped and removed from
                    // the set, and auto-aim ends for this frame.
                    if (AutoLockedTarget.sunk || !AutoLockedTarget.IsMarkerableByPlayer || !AutoLockedTarget.isShipVisible)
                    {
                        if (AllInEyeEnimyList.ContainsKey(AutoLockedTarget.seatID))
                        {
                            AllInEyeEnimyList.Remove(AutoLockedTarget.seatID);
                        }
                        IsAutoAim = false;
                        AutoLockedTarget = null;
                        TargetingSystem.SetIsOverRangeMax();
                        return;
                    }
                }
                // An empty set cancels auto-aim, so there is nothing to aim at.
                if (AllInEyeEnimyList.Count <= 0)
                {
                    IsAutoAim = false;
                    return;
                }
                _TargetPoint = TargetingSystem.GetPreAimPosition();

            }
            else if (c_vertical > 0)
            {
                var moveDis = (cam.transform.position.y - OceanControlSystem.waveHeight) / Mathf.Sin(Mathf.Abs(c_vertical) * Mathf.Deg2Rad);
                _TargetPoint = cam.transform.forward * moveDis + cam.transform.position;
                _TargetPoint.y = OceanControlSystem.waveHeight;
            }
            else
            {
                // Level or upward pitch: the point lies along the camera's flattened forward from
                // the player. forward is not renormalised, so at -20 degrees pitch the point is
                // about 47 away, not 50.
                _TargetPoint = cam.transform.forward;
                _TargetPoint.y = 0;
                _TargetPoint = NFLSceneManager.player.transform.position + _TargetPoint * 50f;
                _TargetPoint.y = OceanControlSystem.waveHeight;
            }

            float tempDis;

            // A distance from the assist range, when one is reported, replaces the geometric
            // distance.
            if (!TargetingSystem.GetAssistRange(out tempDis))
            {
                tempDis = Vector3.Distance(_TargetPoint, NFLSceneManager.player.transform.position);
            }

            // The aim distance is clamped between 50 and 50*DistanceRate.
            NFLSceneManager.player.shootAngle = Mathf.Clamp(tempDis, 50f, 50f * Wars_Values.DistanceRate);
            // atan2(dx,dz) gives 0 along +z and 90 along +x; negative results are shifted into
            // 0..360.
            NFLSceneManager.player.faceAngle = Mathf.Atan2(_TargetPoint.x - NFLSceneManager.player.transform.position.x, _TargetPoint.z - NFLSceneManager.player.transform.position.z) * Mathf.Rad2Deg;
            if (NFLSceneManager.player.faceAngle < 0)
            {
                NFLSceneManager.player.faceAngle += 360;
            }
            float pointToCamDis = Vector3.Distance(_TargetPoint, cam.transform.position);
            // In scope, auto-aim is cancelled when the aim point is too close, and a message is
            // shown.
            if (IsAutoAim && IsCamtoNear && pointToCamDis <= OpenCamMaxDis)
            {
                MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Wars_Values.stringsDic[15014]);
                IsAutoAim = false;
                return;
            }

            if (IsAutoAim)
            {
                // Pitch comes from asin(height/distance) and yaw is the camera's bearing to the
                // point. camOffset is zeroed so the same-target branch of SetLockType adds no
                // stale offset afterwards.
                c_vertical = Mathf.Asin((cam.transform.position.y - OceanControlSystem.waveHeight) / pointToCamDis) * Mathf.Rad2Deg;
                c_rotY = Mathf.Atan2(_TargetPoint.x - cam.transform.position.x, _TargetPoint.z - cam.transform.position.z) * Mathf.Rad2Deg;

                //重设camOffset
                camOffset = 0;
            }
            // Pitch is clamped whatever its source: drag, auto-aim or an external setter.
            if (c_vertical < c_MinVertical)
            {
                c_vertical = c_MinVertical;
            }
            else if (c_vertical > c_MaxVertical)
            {
                c_vertical = c_MaxVertical;
            }
            if (ruler != null)
            {
                // Maps distance to the ruler's 0..1 scale using 2500 as full scale; 1250 gives
                // 0.5. DistanceToCameraAngle uses the same scale in reverse.
                ruler.SetRulerValue(tempDis / 2500f);
            }

            float c_var_hit_range = 0;
            // When spectating another ship, -1 marks the range as unknown and the warning stays
            // hidden.
            if (NFLSceneManager.observer != NFLSceneManager.player)
            {
                c_var_hit_range = -1;
                RangeText.gameObject.SetActive(false);
            }
            else
            {
                c_var_hit_range = WeaponControl.GetPlayerCurrentGunRange();
            }
            if (RangeText != null && c_var_hit_range != -1)
            {
                // The warning text is set only when the warning activates, not on every frame.
                if (NFLSceneManager.player.shootAngle < c_var_hit_range)
                {

                    if (RangeText.gameObject.activeSelf)
                    {
                        RangeText.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (!RangeText.gameObject.activeSelf)
                    {
                        RangeText.gameObject.SetActive(true);
                        //超出范围
                        RangeText.text = _outRangeText;
                    }
                }
            }

            // In manual mode, the yaw follows whatever lock TargetingSystem reports.
            if (!IsAutoAim)
            {
                _getLockedTarget = TargetingSystem.GetLockedTarget();
                SetLockType(_getLockedTarget);
            }


            if (!IsAutoAim)
            {
                camMain.localEulerAngles = new Vector3(c_vertical, 0, 0);
                camTrans.localEulerAngles = new Vector3(0, c_rotY, 0);
            }
            else
            {

                // The start rotation is the rig's current rotation each frame and t =
                // TimeDel/AllTime grows, so the rig closes in faster than a straight linear sweep
                // and is set exactly once AllTime has passed.
                TimeDel += Time.deltaTime;
                if (TimeDel < AllTime)
                {
                    camTrans.localRotation = Quaternion.Lerp(Quaternion.Euler(camTrans.localEulerAngles), Quaternion.Euler(new Vector3(0, c_rotY, 0)), TimeDel / AllTime);
                    camMain.localRotation = Quaternion.Lerp(Quaternion.Euler(camMain.localEulerAngles), Quaternion.Euler(new Vector3(c_vertical, 0, 0)), TimeDel / AllTime);
                }
                else
                {
                    camTrans.localRotation = Quaternion.Euler(new Vector3(0, c_rotY, 0));
                    camMain.localRotation = Quaternion.Euler(new Vector3(c_vertical, 0, 0));
                }
            }
           
          // Written to the player, the pivot is the camera's x/z at height 0; the published camera
          // position uses wave height instead.
          NFLSceneManager.player.aimingPivot = new Vector3(cam.transform.position.x, 0, cam.transform.position.z);
          CameraPosition = new Vector3(cam.transform.position.x, OceanControlSystem.waveHeight, cam.transform.position.z);
          CameraFocusPoint = NFLSceneManager.player.transform.position;
        }
    }

    /// <summary>
    /// Sets the pivot's yaw directly without touching c_rotY, so the next manual-mode frame
    /// restores c_rotY.
    /// </summary>
    public void ResetCameraParentTrans()
    {
        camTrans.localEulerAngles = new Vector3(0, 180, 0);
    }

    /// <summary>
    /// Runs the same validity check as the auto-aim path, advances TimeDel toward AllTime, and
    /// copies the stored angles into pitch and yaw.
    /// </summary>
    public void OpenCamAim()
    {
        if (AutoLockedTarget != null)
        {
            if (AutoLockedTarget.sunk || !AutoLockedTarget.IsMarkerableByPlayer || !AutoLockedTarget.isShipVisible)
            {
                if (AllInEyeEnimyList.ContainsKey(AutoLockedTarget.seatID))
                {
                    AllInEyeEnimyList.Remove(AutoLockedTarget.seatID);
                }
                IsAutoAim = false;
                AutoLockedTarget = null;
            }
        }

        if (AutoLockedTarget != null)
        {
            if (TimeDel > AllTime)
            {
                TimeDel = AllTime;

            }
            else
            {
                TimeDel = TimeDel + Time.deltaTime;
            }
            // c_vertical takes ForWordAngle and c_rotY takes UpAngle.
            c_vertical = ForWordAngle;
            c_rotY = UpAngle;

            //重设camOffset
            camOffset = 0;
        }
    }
    /// <summary>
    /// Refetches the enemy list only when it is empty. It then adds each enemy that is afloat,
    /// markable, visible and not hidden by smoke or mountains, and removes any that fail. Last, it
    /// steps the lock to the next target and passes it to TargetingSystem.
    /// </summary>
    public void SetAutoLockAim()
    {
        if (EmyList == null || EmyList.Count <= 0)
        {
            EmyList = TargetingSystem.GetEnimyPlayerTargetList();
        }

        if (EmyList != null)
        {
            for (int i = 0; i < EmyList.Count; i++)
            {
                if (!EmyList[i].sunk && EmyList[i].IsMarkerableByPlayer && EmyList[i].isShipVisible && !TargetingSystem.GetTarGetMarker(EmyList[i]).IsBlockSmoke && !TargetingSystem.GetTarGetMarker(EmyList[i]).IsBlockByMountin)
                {
                    // Existing entries are kept, so their ShipAimDis objects persist between
                    // calls.
                    if (!AllInEyeEnimyList.ContainsKey(EmyList[i].seatID))
                    {
                        ShipAimDis tempShipAimDis = new ShipAimDis();
                        tempShipAimDis.ShipInfo = EmyList[i];
                        AllInEyeEnimyList.Add(EmyList[i].seatID, tempShipAimDis);
                    }

                }
                else
                {
                    if (AllInEyeEnimyList.ContainsKey(EmyList[i].seatID))
                    {
                        AllInEyeEnimyList.Remove(EmyList[i].seatID);
                    }
                }
            }
        }
        if (AllInEyeEnimyList.Count <= 0)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Wars_Values.stringsDic[15013]);
        }
        else
        {
            CalculateMostSmallDisAim();
            if (AutoLockedTarget != null)
            {
                TargetingSystem.SetLockTarget(AutoLockedTarget);
            }
        }
    }
    public void RemoveShipFromAllInEyeEnimyList(Wars_ShipLocalValue shipinfo)
    {
        if (AllInEyeEnimyList.ContainsKey(shipinfo.seatID))
        {
            AllInEyeEnimyList.Remove(shipinfo.seatID);
        }
    }
    /// <summary>
    /// Refreshes distances from the player and sorts nearest first. With no lock it picks the
    /// nearest. With a lock it picks the next farther enemy, wrapping to the nearest after the
    /// farthest. For example, with distances 200, 400 and 900, a lock on 400 moves to 900, and a
    /// lock on 900 moves to 200.
    /// </summary>
    private void CalculateMostSmallDisAim()
    {
        if (AllInEyeEnimyList.Count <= 0)
        {
            return;
        }

        List<ShipAimDis> AllInEyeEnimySortList = new List<ShipAimDis>();
        var ator = AllInEyeEnimyList.Keys.GetEnumerator();

        while (ator.MoveNext())
        {
            var dis = Vector3.Distance(NFLSceneManager.player.transform.position, AllInEyeEnimyList[ator.Current].ShipInfo.transform.position);
            AllInEyeEnimyList[ator.Current].Dis = dis;
            AllInEyeEnimySortList.Add(AllInEyeEnimyList[ator.Current]);
        }

        AllInEyeEnimySortList.Sort();

        int count = AllInEyeEnimySortList.Count;

        int ii = 0;
        for (int i = 0; i < count; i++)
        {
            ii++;
            if (AutoLockedTarget != null)
            {
                if (AutoLockedTarget.seatID == AllInEyeEnimySortList[i].ShipInfo.seatID)
                {
                    int tempi = i + 1;
                    if (tempi >= count)
                    {
                        AutoLockedTarget = AllInEyeEnimySortList[0].ShipInfo;
                    }
                    else
                    {
                        AutoLockedTarget = AllInEyeEnimySortList[tempi].ShipInfo;
                    }
                    ii = 0;
                    break;
                }
            }
            else
            {
                AutoLockedTarget = AllInEyeEnimySortList[i].ShipInfo;
                ii = 0;
                break;
            }
        }

        // ii stays above 0 only when the loop ran through without finding the current lock, so a
        // lock that left the set falls back to the nearest enemy.
        if (ii > 0 && count > 0)
        {
            AutoLockedTarget = AllInEyeEnimySortList[0].ShipInfo;
        }
    }
    /// <summary>
    /// On a new target, the offset is the old yaw minus the bearing, wrapped into -180..180, so
    /// c_rotY ends up pointing the same way and the view does not jump. For example, yaw 350 with
    /// bearing 10 gives offset 340, wrapped to -20, and c_rotY -10, the same direction as 350.
    /// </summary>
    private void SetLockType(Wars_ShipLocalValue ship)
    {
        if (ship != null)
        {
            if (LockedTarget != null)
            {
                if (LockedTarget.seatID != ship.seatID)
                {
                    LockedTarget = ship;
                    var lastFaceAngle = c_rotY;
                    Vector3 tempVector3 = (ship.transform.position - NFLSceneManager.observer.transform.position).normalized;
                    // Acos of the normalised z times the sign of x gives the bearing in -180..180,
                    // with 0 along +z.
                    c_rotY = Mathf.Acos(tempVector3.z) * Mathf.Rad2Deg * (tempVector3.x >= 0 ? 1 : -1);
                    camOffset = lastFaceAngle - c_rotY;
                    //camOffset正负的范围是 -180>X>180
                    if (camOffset > 180)
                    {
                        camOffset -= 360;
                    }
                    else if (camOffset < -180)
                    {
                        camOffset += 360;
                    }
                    c_rotY += camOffset;
                }
                else
                {
                    // Same target as before: the yaw tracks the target's bearing while keeping the
                    // stored offset.
                    Vector3 tempVector3 = (ship.transform.position - NFLSceneManager.observer.transform.position).normalized;
                    c_rotY = (Mathf.Acos(tempVector3.z) * Mathf.Rad2Deg * (tempVector3.x >= 0 ? 1 : -1)) + camOffset;
                }
            }
            else
            {
                LockedTarget = ship;
                var lastFaceAngle = c_rotY;
                Vector3 tempVector3 = (ship.transform.position - NFLSceneManager.observer.transform.position).normalized;
                c_rotY = Mathf.Acos(tempVector3.z) * Mathf.Rad2Deg * (tempVector3.x >= 0 ? 1 : -1);
                camOffset = lastFaceAngle - c_rotY;
                //camOffset正负的范围是 -180>X>180
                if (camOffset > 180)
                {
                    camOffset -= 360;
                }
                else if (camOffset < -180)
                {
                    camOffset += 360;
                }
                c_rotY += camOffset;
            }
        }
        else
        {
            // With no lock, the offset is cleared so free look needs no correction.
            if (LockedTarget != null)
            {
                LockedTarget = null;
            }
            camOffset = 0;
        }
    }
    /// <summary>
    /// Shows the director only for operate type 0, fades the overlay in, and scales each zoomer to
    /// 1+0.75*cw: 1 at the scope's widest zoom and 1.75 at its closest.
    /// </summary>
    public void ZoomerEffect(float zoomerValue)
    {
        // The parent is cached on the first call, which needs Director assigned.
        if (DirectorParent == null)
        {
            DirectorParent = Director.parent;
        }

        if (Singleton<CommonFunc>.Instance.GetCurShipOperateType() == 0)
        {
            if (!DirectorParent.gameObject.activeSelf)
            {
                DirectorParent.gameObject.SetActive(true);
            }
        }
        else
        {
            if (DirectorParent.gameObject.activeSelf)
            {
                DirectorParent.gameObject.SetActive(false);
            }
        }

        if (_zoomGroupAlpha < 1)
        {
            _zoomGroupAlpha += Time.deltaTime * 3.5f;

            if (_zoomGroupAlpha > 1)
            {
                _zoomGroupAlpha = 1;
            }
        }

        for (int i = 0; i < ZoomGroup.Length; i++)
        {
            ZoomGroup[i].alpha = _zoomGroupAlpha;
            
            if (!ZoomGroup[i].gameObject.activeSelf)
            {
                ZoomGroup[i].gameObject.SetActive(true);
            }
        }

        zoomerValue = 0.75f * zoomerValue + 1f;
        for (int i = 0; i < Zoomers.Length; i++)
        {
            Zoomers[i].localScale = new Vector3(zoomerValue, zoomerValue, zoomerValue);
        }
        if (DirectorParent.gameObject.activeSelf)
        {
            if (ShipDirector != null && NFLSceneManager.player != null)
            {
                // The ship director shows the camera yaw relative to the player's heading; the
                // main director shows the absolute camera yaw.
                ShipDirector.eulerAngles = new Vector3(0, 0, camTrans.transform.eulerAngles.y - NFLSceneManager.player.transform.eulerAngles.y);
            }
            if (Director != null)
            {
                Director.eulerAngles = new Vector3(0, 0, camTrans.transform.eulerAngles.y);
            }

        }
    }

    /// <summary>
    /// The 0..1 input maps to up to 2500; for example, 0.4 gives 1000. ruler_Vertical is the pitch
    /// that looks at the water that far away, and a drag clears rulerMode.
    /// </summary>
    public void DistanceToCameraAngle(float dis)
    {
        dis = Mathf.Clamp01(dis);

        targetDis = dis * 2500;
        rulerMode = true;
        ruler_Vertical = GetDistanceCameraAnlge();
    }

    float GetDistanceCameraAnlge()
    {
        // atan(height/distance); for example, 20 above the water at 1000 gives about 1.15 degrees.
        return Mathf.Atan((cam.transform.position.y - OceanControlSystem.waveHeight) / targetDis) * Mathf.Rad2Deg;
    }

    void CheckHideMouse()
    {
        if (_hideMouse)
        {
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;
        }
        else
        {
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }
    }

    /// <summary>
    /// Touches over UI are ignored. The first finger goes into slot 0; the second goes into slot 1
    /// and sets the pinch baseline for both ship and plane zoom. Any further finger is ignored.
    /// </summary>
    void _receiveMouseDown(int id, int fingerId, Vector3 position, bool isOverUI)
    {
        if (isOverUI)
        {
            return;
        }
        if (touched < 1)
        {
            touchesID[touched] = fingerId;
            lastTouch[fingerId] = position;
            touched++;
        }
        else if (touched == 1)
        {
            touchesID[touched] = fingerId;
            lastTouch[fingerId] = position;
            plane_zoomDis = dis = Mathf.Abs(lastTouch[touchesID[0]].x - lastTouch[touchesID[1]].x);
            touched++;
        }
    }

    void _receiveMouseMoving(int id, int fingerId, Vector3 position, Vector3 deltaPos, bool isOverUI)
    {

        // While the minimap is open, drags neither rotate nor zoom.
        if (UIManager.ins != null && UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel") != null)
        {
            if (UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel").GetMapOpenState() == true)
            {
                return;
            }
        }


        if (touched <= 0)
        {
            return;
        }
        // Only the first finger rotates. The fixed timestep is used as a constant scale, so
        // rotation speed does not depend on frame rate.
        if (touchesID[0] == fingerId)
        {
            Vector2 delta;
            delta.x = (position.x - lastTouch[fingerId].x) * SensitiveX * Time.fixedDeltaTime;
            delta.y = (position.y - lastTouch[fingerId].y) * SensitiveY * Time.fixedDeltaTime;
            switch (CamFocus)
            {
                case CameraFoucsingTarget.SurfaceShip:
                    if (touched == 1)
                    {
                        //随ZOOM减低转动速度，最少 减低 15%
                        c_rotY += delta.x * ((1 - Mathf.Clamp01((zoomValue - Ratenearorcam) / (Ratefar))) * 0.85f + 0.15f) * 0.65f;

                        // camOffset moves with the yaw, so free look while a target is locked
                        // survives SetLockType's same-target branch.
                        camOffset += delta.x * ((1 - Mathf.Clamp01((zoomValue - Ratenearorcam) / (Ratefar))) * 0.85f + 0.15f) * 0.65f;

                        c_vertical -= delta.y * ((1 - Mathf.Clamp01((zoomValue - Ratenearorcam) / (Ratefar))) * 0.85f + 0.15f) * 0.65f;
                        //滑动屏幕转动角度
                        _ins.IsAutoAim = false;
                        _ins.IsAutoToShowMakerHp = false;
                        rulerMode = false;
                        if (c_vertical < c_MinVertical)
                        {
                            c_vertical = c_MinVertical;
                        }
                        else if (c_vertical > c_MaxVertical)
                        {
                            c_vertical = c_MaxVertical;
                        }
                    }
                    break;
                // Plane rotation takes the raw delta and is not clamped; it is skipped while
                // plane_camMovable is false.
                case CameraFoucsingTarget.Plane:
                    if (!plane_camMovable)
                    {
                        break;
                    }
                    plane_camRotY += delta.x;
                    plane_camRotX -= delta.y;
                    break;
            }
            lastTouch[fingerId] = position;
        }
        else if (touchesID[1] == fingerId)
        {
            lastTouch[fingerId] = position;
        }

        // Runs after either finger moves, so the pinch gap always uses both fingers' latest
        // positions.
        SetZoomValue();
    }

    /// <summary>
    /// Tutorial rotation scales by deltaTime without the 0.65 factor, leaves auto-aim alone and has
    /// no pinch zoom.
    /// </summary>
    void _receiveMouseMovingForTutorial(int id, int fingerId, Vector3 position, Vector3 deltaPos, bool isOverUI)
    {
        if (touched <= 0)
        {
            return;
        }
        if (touchesID[0] == fingerId)
        {
            if (touched == 1)
            {
                Vector2 delta;
                delta.x = (position.x - lastTouch[fingerId].x) * SensitiveX * Time.deltaTime * ((1 - Mathf.Clamp01((zoomValue - Ratenearorcam) / (Ratefar))) * 0.85f + 0.15f) * 1f;
                delta.y = (position.y - lastTouch[fingerId].y) * SensitiveY * Time.deltaTime * ((1 - Mathf.Clamp01((zoomValue - Ratenearorcam) / (Ratefar))) * 0.85f + 0.15f) * 1f;
                c_rotY += delta.x;
                camOffset += delta.x;
                c_vertical -= delta.y;
                rulerMode = false;
                if (c_vertical < c_MinVertical)
                {
                    c_vertical = c_MinVertical;
                }
                else if (c_vertical > c_MaxVertical)
                {
                    c_vertical = c_MaxVertical;
                }
            }
            lastTouch[fingerId] = position;
        }
        else if (touchesID[1] == fingerId)
        {
            lastTouch[fingerId] = position;
        }
    }

    /// <summary>
    /// Only horizontal rotation, at a fixed sensitivity of 2. A move in the wrong direction returns
    /// before lastTouch is updated, so the next move is measured from the last accepted position.
    /// </summary>
    void _receiveMouseMovingLimitForTutorial(int id, int fingerId, Vector3 position, Vector3 deltaPos, bool isOverUI)
    {
        if (touched <= 0)
        {
            return;
        }
        Vector2 delta = default(Vector2);
        if (touchesID[0] == fingerId)
        {
            if (touched == 1)
            {
                switch (m_FingerMovetype)
                {
                    case CheckLookAround.FingerMoveType.Left:
                        if (position.x > lastTouch[fingerId].x)
                        {
                            return;
                        }
                        break;
                    case CheckLookAround.FingerMoveType.Right:
                        if (position.x < lastTouch[fingerId].x)
                        {
                            return;
                        }
                        break;
                }
                delta.x = (position.x - lastTouch[fingerId].x) * 2 * Time.deltaTime * ((1 - Mathf.Clamp01((zoomValue - Ratenearorcam) / (Ratefar))) * 0.85f + 0.15f) * 1f;
                c_rotY += delta.x;
                camOffset += delta.x;
                rulerMode = false;
            }

            lastTouch[fingerId] = position;
        }
        else if (touchesID[1] == fingerId)
        {
            lastTouch[fingerId] = position;
        }
    }

    void TouchCheckZoomValue()
    {
        if (touched == 2)
        {
            _ins.IsAutoAim = false;
            _ins.IsAutoToShowMakerHp = false;
            zoomValue += (Mathf.Abs(lastTouch[touchesID[0]].x - lastTouch[touchesID[1]].x) - dis) * 0.035f * SensitiveZoom * Time.deltaTime;
            dis = Mathf.Abs(lastTouch[touchesID[0]].x - lastTouch[touchesID[1]].x);
            zoomValue = Mathf.Clamp01(zoomValue);
        }
    }

    /// <summary>
    /// Spreading the fingers zooms in. The change in horizontal gap times
    /// 0.035*SensitiveZoom*deltaTime is added; for example, a 100-pixel widening at sensitivity 5
    /// and a deltaTime of 0.02 adds 0.35. The result is clamped to 0..1 and the baseline is
    /// updated.
    /// </summary>
    void SetZoomValue()
    {
        switch (CamFocus)
        {
            case CameraFoucsingTarget.SurfaceShip:
                if (touched == 2)
                {
                    _ins.IsAutoAim = false;
                    _ins.IsAutoToShowMakerHp = false;
                    zoomValue += (Mathf.Abs(lastTouch[touchesID[0]].x - lastTouch[touchesID[1]].x) - dis) * 0.035f * SensitiveZoom * Time.deltaTime;
                    dis = Mathf.Abs(lastTouch[touchesID[0]].x - lastTouch[touchesID[1]].x);
                    zoomValue = Mathf.Clamp01(zoomValue);
                }
                break;
            case CameraFoucsingTarget.Plane:
                if (touched == 2)
                {
                    plane_zoomValue += (Mathf.Abs(lastTouch[touchesID[0]].x - lastTouch[touchesID[1]].x) - plane_zoomDis) * 0.035f * SensitiveZoom * Time.deltaTime;
                    plane_zoomDis = Mathf.Abs(lastTouch[touchesID[0]].x - lastTouch[touchesID[1]].x);
                    plane_zoomValue = Mathf.Clamp01(plane_zoomValue);
                }
                break;
            case CameraFoucsingTarget.Bullet:

                break;
        }
    }

    /// <summary>
    /// If the first finger lifts while a second is down, the second moves into slot 0 and keeps
    /// rotating. Lifting the second finger only frees slot 1.
    /// </summary>
    void _receiveMouseUp(int id, int fingerId, Vector3 position, bool isOverUI)
    {
        if (touched <= 0)
        {
            return;
        }
        if (touchesID[0] == fingerId)
        {
            touched--;
            touchesID[0] = -1;
            lastTouch[fingerId] = position;
            if (touched == 1)
            {
                touchesID[0] = touchesID[1];
                lastTouch[fingerId] = lastTouch[touchesID[1]];
                touchesID[1] = -1;
            }
        }
        else if (touchesID[1] == fingerId)
        {
            touchesID[1] = -1;
            touched--;
            lastTouch[fingerId] = position;
        }
    }

    /// <summary>
    /// 显示切换船的面板.
    /// </summary>
    public void ShowCutShipPanel()
    {
        // Opening the panel always resets the observer to the player's own ship.
        CurrentShipname.transform.parent.gameObject.SetActive(true);
        NFLSceneManager.observer = NFLSceneManager.player;
        CurrentShipname.text = NFLSceneManager.observer.name;
    }

    /// <summary>
    /// 关闭切换船的面板.
    /// </summary>
    public void HideCutShipPanel()
    {
        if (CurrentShipname.transform.parent.gameObject.activeSelf)
        {
            CurrentShipname.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Steps backward through living teammates, wrapping at the start; for example, with three
    /// ships, index 0 moves to 2. If the observer is not in the list, it starts from index 0.
    /// </summary>
    public void ChangeLeftCutShipPanel(GameObject obj)
    {
        SetTeamPlayerCutChoose();

        if (MyTeamList.Count <= 0) { return; }

        if (MyTeamList.Contains(NFLSceneManager.observer))
        {
            CurrentViewID = MyTeamList.IndexOf(NFLSceneManager.observer);
            CurrentViewID--;
        }
        else
        {
            CurrentViewID = 0;
        }

        if (CurrentViewID < 0)
        {
            CurrentViewID = MyTeamList.Count - 1;
        }

        NFLSceneManager.observer = MyTeamList[CurrentViewID];
        CurrentShipname.text = NFLSceneManager.observer.name;
        ArmorSystem.UpdateArmorSystem();
    }

    /// <summary>
    /// Steps forward, wrapping at the end; for example, with three ships, index 2 moves to 0. If
    /// the observer is not in the list, it starts at the last index.
    /// </summary>
    public void ChangeRightCutShipPanel(GameObject obj)
    {
        SetTeamPlayerCutChoose();
        if (MyTeamList.Count <= 0)
        {
            return;
        }

        if (MyTeamList.Contains(NFLSceneManager.observer))
        {
            CurrentViewID = MyTeamList.IndexOf(NFLSceneManager.observer);
            CurrentViewID++;
        }
        else
        {
            CurrentViewID = MyTeamList.Count - 1;
        }

        if (CurrentViewID > MyTeamList.Count - 1)
        {
            CurrentViewID = 0;
        }

        NFLSceneManager.observer = MyTeamList[CurrentViewID];
        CurrentShipname.text = NFLSceneManager.observer.name;
        ArmorSystem.UpdateArmorSystem();
    }

    /// <summary>
    /// The team list is fetched once and cached. Sunk ships are gathered in SunShipList and removed
    /// from it, so they stay out on later calls.
    /// </summary>
    void SetTeamPlayerCutChoose()
    {
        if (MyTeamList == null)
        {
            MyTeamList = TargetingSystem.GetPlayerTeamTargetList(NFLSceneManager.player.playerTeam);
        }

        if (MyTeamList != null && MyTeamList.Count > 0)
        {
            for (int i = 0; i < MyTeamList.Count; i++)
            {
                if (MyTeamList[i].sunk)
                {
                    if (SunShipList == null)
                    {
                        SunShipList = new List<Wars_ShipLocalValue>();
                    }

                    if (!SunShipList.Contains(MyTeamList[i]))
                    {
                        SunShipList.Add(MyTeamList[i]);
                    }
                }
            }
        }

        if (SunShipList != null)
        {
            for (int i = 0; i < SunShipList.Count; i++)
            {
                if (MyTeamList.Contains(SunShipList[i]))
                {
                    MyTeamList.Remove(SunShipList[i]);
                }
            }
        }
    }

    /// <summary>
    /// 1-|sin a| is 1 when looking along the ship (0 or 180 degrees) and 0 when broadside (±90).
    /// </summary>
    public void MovePathValue()
    {
        circleValue = 1 - Mathf.Abs(Mathf.Sin(localAnlge * Mathf.Deg2Rad));
    }

    public float CalPathValue()
    {
        return 1 - Mathf.Abs(Mathf.Sin(localAnlge * Mathf.Deg2Rad));
    }

    public float GetMovePathValue()
    {
        return 1 - Mathf.Abs(Mathf.Sin(localAnlge * Mathf.Deg2Rad));
    }

    /// <summary>
    /// Wraps once, so inputs within -540..540 end up within -180..180.
    /// </summary>
    public float BoundAnlge180(float angle)
    {
        if (angle > 180)
        {
            angle -= 360;
        }
        else if (angle < -180)
        {
            angle += 360;
        }
        return angle;
    }

    public static void SetCameraFaceAngle(float ry)
    {
        if (_ins == null)
        {
            return;
        }

        _ins.c_rotY = ry;
    }

    public static float GetCameraFaceAngle()
    {
        if (_ins == null)
        {
            return 0;
        }

        return _ins.c_rotY;
    }

    /// <summary>
    /// Unlike the touch overload, this sets zoom directly without clamping, then runs LateUpdate at
    /// once so the rig is placed without waiting a frame.
    /// </summary>
    public static void SetZoomValue(float z)
    {
        if (_ins == null)
        {
            return;
        }

        _ins.zoomValue = z;
        _ins.LateUpdate();
    }

    /// <summary>
    /// Plane-mode parameters; plane_zoomValue 1 puts the camera at plane_camDisMin and 0 at
    /// plane_camDisMax.
    /// </summary>
    public float plane_zoomDis;
    public float plane_camRotY;
    public float plane_camDisMin;
    public float plane_camDisMax;
    public float plane_upShift;
    public Wars_ShipLocalValue _focusShip;
    public NFL_PlaneSquad _focusSqaud;
    public float plane_zoomValue = 1;
    public float plane_camRotX = 15;
    private int _focusPlaneIndex = -1;
    private int _lastIndex =-1;

    /// <summary>
    /// Reads the selected squad index every frame. When it changes, it reloads the distance range
    /// from that squad's plane data, or uses the ship's cw_maxDisZoom and twice that for -1. It
    /// then centres on the squad or on the ship.
    /// </summary>
    public void PlaneCamera()
    {
        if (_focusShip == null)
        {
            return;
        }
        _focusPlaneIndex = BattleAircraftPanel.CurSelectSquadIndex;
        if(_lastIndex != _focusPlaneIndex)
        {
            _lastIndex = _focusPlaneIndex;
            if (_focusPlaneIndex >= 0)
            {
                _focusSqaud = _focusShip.FlyingSquads[_focusPlaneIndex];
                plane_camDisMin = _focusShip.FlyingSquads[_focusPlaneIndex].PlaneData.MinCamDis;
                plane_camDisMax = _focusShip.FlyingSquads[_focusPlaneIndex].PlaneData.MaxCamDis;
            }
            else
            {
                plane_camDisMin = _focusShip.shipData.cw_maxDisZoom;
                plane_camDisMax = _focusShip.shipData.cw_maxDisZoom * 2;
            }
        }
        if (_focusPlaneIndex < 0)
        {
            SetPlaneCamPosition(_focusShip.transform.position);
        }
        else
        {
            SetPlaneCamPosition(_focusShip.FlyingSquads[_focusPlaneIndex].transform.position);
        }
    }

    /// <summary>
    /// Orients the pivot by plane_camRotX and plane_camRotY, then backs off along forward by the
    /// interpolated distance; min 50, max 150 and zoom 0.5 give 100. Height rises with zoom by
    /// plane_upShift and never drops below wave height plus half the amplitude plus 2.
    /// </summary>
    public void SetPlaneCamPosition(Vector3 origin)
    {
        TransPos = camTrans.transform.position;
        TransRot = Vector3.zero;
        CamPos = CamRot = Vector3.zero;
        TransRot.z = 0;
        TransRot.x = plane_camRotX;
        TransRot.y = plane_camRotY;
        camTrans.transform.eulerAngles = TransRot;
        TransPos = origin + camTrans.transform.forward * ((plane_camDisMax - plane_camDisMin) * (1 - plane_zoomValue) + plane_camDisMin) * -1 + Vector3.up * plane_upShift * plane_zoomValue;
        if (TransPos.y < OceanControlSystem.waveHeight + OceanControlSystem.waveAmplitude * 0.5f + 2)
        {
            TransPos.y = OceanControlSystem.waveHeight + OceanControlSystem.waveAmplitude * 0.5f + 2;
        }
    }

    /// <summary>
    /// Captures the current observer as the focus and copies the index into _lastIndex, so
    /// PlaneCamera does not reload on the first frame.
    /// </summary>
    public void AircraftPanelOpen(bool open)
    {
        if (open)
        {
            _focusShip = NFLSceneManager.observer;
            _focusPlaneIndex = BattleAircraftPanel.CurSelectSquadIndex;
            _lastIndex = _focusPlaneIndex;
            if (_focusPlaneIndex >= 0)
            {
                _focusSqaud = _focusShip.FlyingSquads[_focusPlaneIndex];
                plane_camDisMin = _focusShip.FlyingSquads[_focusPlaneIndex].PlaneData.MinCamDis;
                plane_camDisMax = _focusShip.FlyingSquads[_focusPlaneIndex].PlaneData.MaxCamDis;
            }
            else
            {
                plane_camDisMin = _focusShip.shipData.cw_maxDisZoom;
                plane_camDisMax = _focusShip.shipData.cw_maxDisZoom * 2;
            }
            CamFocus = CameraFoucsingTarget.Plane;
        }
        else
        {
            CamFocus = CameraFoucsingTarget.SurfaceShip;
        }
    }

    /// <summary>
    /// Does nothing before Awake has set _ins; when false, drag rotation is ignored in plane mode.
    /// </summary>
    public static void SetPlaneCamMovable(bool move)
    {
        if (_ins == null)
        {
            return;
        }
        _ins.plane_camMovable = move;
    }
    public bool plane_camMovable = true;
}
