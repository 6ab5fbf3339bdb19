/*
 * Runs the battle minimap camera as a singleton that is built from a prefab on first access. Each
 * LateUpdate it reads touch or mouse input to pan, zoom and detect long-press or quick-tap
 * gestures. Panning and zooming raise moveMapEvent and zoomValueChanged, which Start wires to the
 * minimap panel's flag-position update. Each zoom reruns ComputeMapMoveRange2, which projects
 * screen edges into the world and compares them with the Wars_SceneManage border points to get the
 * MinX/MaxX/MinZ/MaxZ pan clamps. A long press opens the command panel and a quick tap creates a
 * virtual target pointer, each only after CheckAvailableClickZone accepts the pointer; on Plane
 * maps single-pointer input is handed to BattleAircraftPanel instead.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class MinimapCameraManager: MonoBehaviour
{
    public static MinimapCameraManager _instance = null;
    /// <summary>
    /// On first access it loads and instantiates the parent prefab and takes the manager from its
    /// "MinimapCamera" child. It caches that child's Camera and transform, and fills the panel
    /// references from UIManager when the inspector left them null. The camera object is then
    /// switched off, so it stays hidden until SetVisible activates it; OnEnable then finds
    /// minimapCameraTrans already cached.
    /// </summary>
    public static MinimapCameraManager ins
    {
        get
        {
            if (_instance == null)
            {
                GameObject camParent = Resources.Load<GameObject>("Prefabs/UI/MapCameraParent");
                GameObject temp = GameObject.Instantiate<GameObject>(camParent);
                _instance = temp.transform.Find("MinimapCamera").GetComponent<MinimapCameraManager>();
                _instance.minimapCamera = _instance.GetComponent<Camera>();
                _instance.minimapCameraTrans = _instance.minimapCamera.transform;
                if (_instance.minimapPanel == null)
                {
                    _instance.minimapPanel = UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel");
                }
                if (_instance.minimapCommandPanel == null)
                {
                    _instance.minimapCommandPanel = _instance.minimapPanel.commandPanel;
                }

                //初始化时默认关掉
                _instance.minimapCameraTrans.gameObject.SetActive(false);
                // The parent is activated and reset to the origin with no rotation and unit scale,
                // but the camera child stays inactive because its own active flag was cleared
                // above.
                temp.SetActive(true);
                temp.transform.position = Vector3.zero;
                temp.transform.localEulerAngles = Vector3.zero;
                temp.transform.localScale = Vector3.one;
            }
            return _instance;
        }
    }

    //缩放和移动事件定义
    public delegate void ZoomValueChangeEvent();
    /// <summary>
    /// Invoked by _zoomCamera after every accepted zoom step, so listeners see the new height and
    /// bounds.
    /// </summary>
    public ZoomValueChangeEvent zoomValueChanged;

    public delegate void MoveMapEvent();
    /// <summary>
    /// Invoked just before each pan step on touch and mouse, before the camera is translated and
    /// clamped.
    /// </summary>
    public MoveMapEvent moveMapEvent;

    //小地图Camera的父物体
    private Transform minimapCameraTrans = null;
    public Transform mapCameraParent;
    //刷新左键按下状态
    private bool _isMouseLeftDown = false;
    //指派指令的计时器
    private float Timer;
    //指派指令面板组件
    public MinimapCommandPanel minimapCommandPanel;
    //小地图面板组件
    public MinimapPanel minimapPanel;

    //移动缩放速度
    [HideInInspector]
    public float SpeedScale = 20f;
    /// <summary>
    /// Reference height for the zoom rate SpeedScale * (MaxDis / baseValue). For example, MaxDis
    /// 1330 gives a rate of 20 and MaxDis 665 gives 10, so zoom steps shrink on maps with a lower
    /// camera ceiling.
    /// </summary>
    private float baseValue = 1330f;
    //最小的移动边界
    public Transform LeftTran;      //最小x的位置对象
    public Transform RightTran;     //最大x的位置
    public Transform UpTran;    //最小Z的位置
    public Transform DownTran;  //最大Z的位置
    //最小的移动边界
    public float MaxZ;
    public float MinZ;
    public float MaxX;
    public float MinX;

    /// <summary>
    /// Last accepted positions of the two pinch fingers, compared against current positions to
    /// classify a pinch.
    /// </summary>
    private Vector2 _oldPos = new Vector2();
    private Vector2 _oldPos2 = new Vector2();
    [HideInInspector]
    public float MoveScale = 20f;
    /// <summary>
    /// MinDis and MaxDis are overwritten by InitMinimapCamera whenever Wars_SceneManage exists, so
    /// these values apply only without a scene manager.
    /// </summary>
    public float MinDis = 20f;
    public float MaxDis = 30f;
    public float Y_Offset = 1.68f;
    public float MoveSpeed = 3;

    //地图类型
    private BattleMapType m_MapType;

    //小地图相机
    public Camera minimapCamera;

    //缩放相关
    private enum _zoomResult
    {
        ZoomIn,
        ZoomOut,
        None
    }

    //计算距离
    private float dis;
    //是否只执行一次
    private bool isFirst = true;
    //单独保存一下开始位置
    private Vector3 startPos = Vector3.zero;

    /// <summary>
    /// Activating the camera object triggers OnEnable, so every show resets height and bounds. The
    /// map type chosen here decides whether LateUpdate handles Land panning itself or forwards to
    /// the aircraft panel.
    /// </summary>
    public void SetVisible(bool isVisible, BattleMapType type)
    {
        gameObject.SetActive(isVisible);
        m_MapType = type;
    }

    void Awake()
    {

    }

    void OnEnable()
    {
        InitMinimapCamera();
    }

    /// <summary>
    /// ins returns the existing _instance here, so the panel handler is subscribed once on the
    /// singleton.
    /// </summary>
    void Start()
    {
        //初始化完成之后，将小地图的相关Event传入
        if (ins != null)
        {
            ins.moveMapEvent += minimapPanel.UpdateCaptureFlagPosEvent;
            ins.zoomValueChanged += minimapPanel.UpdateCaptureFlagPosEvent;
        }
    }

    /// <summary>
    /// The same handlers are removed, and _instance is cleared so the next ins access builds a
    /// fresh camera from the prefab.
    /// </summary>
    void OnDestroy()
    {
        if (ins != null)
        {
            ins.moveMapEvent -= minimapPanel.UpdateCaptureFlagPosEvent;
            ins.zoomValueChanged -= minimapPanel.UpdateCaptureFlagPosEvent;
        }
        _instance = null;
    }

    //初始化小地图相机
    public void InitMinimapCamera()
    {
        // MinDis becomes a third of the scene's ceiling. For example, a MaxDis of 1200 gives a
        // MinDis of 400.
        if (Wars_SceneManage._ins != null)
        {
            //根据战场设置相机最大高度
            MaxDis = Wars_SceneManage._ins.MapCameraMaxDis;
            //设置最小的高度值
            MinDis = MaxDis / 3f;
        }
        //设置初始高度
        minimapCameraTrans.position = new Vector3(0, MaxDis, 0);
        //计算地图最大最小的移动范围
        ComputeMapMoveRange2();
    }

    void LateUpdate()
    {
        //缩放值
        float zoomValue = 0;

        // Mobile reads touches; every other platform reads the "Zoom Control" axis and the mouse.
        if (Application.platform == RuntimePlatform.Android
            || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // A pinch is classified only on a frame where a finger moved. Stored positions are
            // updated only when a zoom is recognised, so slow spreading builds up until it crosses
            // the 5-pixel threshold. For example, fingers 100 px apart that move to 103 give None
            // and keep 100; at 106 the difference is 6 and ZoomIn fires.
            if (Input.touchCount == 2)//多指操作 触屏模式
            {
                //检测是否点到UI界面上了,如果点到了，这次操作不进行
                if (CheckCommonUIClickEvent())
                    return;

                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    _oldPos = Input.GetTouch(0).position;
                }
                if (Input.GetTouch(1).phase == TouchPhase.Began)
                {
                    _oldPos2 = Input.GetTouch(1).position;
                }
                if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
                {
                    //计算触屏相对上一次的偏移量
                    Vector2 tempPos = Input.GetTouch(0).position;
                    Vector2 tempPos2 = Input.GetTouch(1).position;
                    _zoomResult result = _checkZoomTouch(_oldPos, _oldPos2, tempPos, tempPos2);
                    if (result == _zoomResult.ZoomIn)
                    {
                        Mathf.Lerp(0, ++zoomValue, 0.5f * Time.deltaTime);
                    }
                    else if (result == _zoomResult.ZoomOut)
                    {
                        Mathf.Lerp(0, --zoomValue, 0.5f * Time.deltaTime);
                    }
                    else
                    {
                        return;
                    }
                    _oldPos = tempPos;
                    _oldPos2 = tempPos2;
                    // zoomValue is +1 or -1 here, scaled by the height-dependent rate.
                    _zoomCamera(zoomValue, SpeedScale * (MaxDis / baseValue));
                }
            }
            else if (Input.touchCount == 1)//单指操作 触屏模式
            {
                // Runs a single-finger gesture state machine on Land maps. Timer runs while the
                // finger is down and near its start. Past 0.5 s it opens the command panel; if
                // released within (0, 0.15) s it places a pointer; moving past the 5 threshold
                // turns the gesture into a pan.
                if (m_MapType == BattleMapType.Land)
                {
                    //检测是否点到UI界面上了,如果点到了，这次操作不进行
                    if (CheckCommonUIClickEvent())
                        return;
                    //触屏开始获得第一触屏点坐标点
                    if (Input.GetTouch(0).phase == TouchPhase.Began && isFirst)
                    {
                        //当计时器为第一次启动时，获取开始点击坐标
                        isFirst = false;
                        startPos = Input.GetTouch(0).position;
                    }

                    //当结束点击的时候，将isFirst标志重置
                    if (Input.GetTouch(0).phase == TouchPhase.Ended)
                    {
                        isFirst = true;
                    }

                    //是计时器没有第一运行时，计算结束坐标点和开始坐标点之间的距离
                    if (!isFirst)
                    {
                        Timer += Time.deltaTime;
                        // Example: moving 2 px right and 1 px up gives dis = 4 + 1 = 5, which
                        // still counts as a press rather than a drag.
                        Vector2 all = new Vector2(startPos.x - Input.GetTouch(0).position.x, startPos.y - Input.GetTouch(0).position.y);
                        dis = all.x * all.x + all.y * all.y;
                    }

                    //记录两次触摸位置之间的距离 1个单位
                    if (dis <= 5)
                    {
                        //计时器时间为0.5时触发RPC方法
                        if (Timer > 0.5f)
                        {
                            // The long press acts only inside the projected battlefield rectangle
                            // and only when the panel is not banned. Timer then returns to 0, so a
                            // finger held still re-enters this branch every further 0.5 s.
                            if (CheckAvailableClickZone(0))
                            {
                                if (UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel").isBan)
                                {
                                    return;
                                }

                                minimapCommandPanel.OpenCommandPanel();
                            }
                            Timer = 0;
                            if (isFirst)
                            {
                                Timer = 0;
                            }
                        }
                        else if (Timer > 0 && Timer < 0.15f)//当计时器的时间在(0,0.15)范围内时
                        {
                            //松开之后才进行双击事件判定
                            if (!isFirst)
                            {
                                // While the finger is still down, a short Timer is only an early
                                // press, so the tap action waits for the release frame, where
                                // isFirst is already true.
                                return;
                            }
                            Timer = 0;

                            // A tap needs the pointer both inside the battlefield rectangle and
                            // not over terrain above sea level, as tested by the Mountain-layer
                            // raycast.
                            if (CheckAvailableClickZone(0) && CheckAvailableClickZone(1))
                            {
                                if (UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel").isBan)
                                {
                                    return;
                                }
                                minimapPanel.CreateVirtualTargetPointer(Input.mousePosition);
                            }
                        }
                    }
                    else
                    {
                        // Once the pointer leaves the stationary radius, the press timers are
                        // cancelled so neither long press nor tap can fire for this gesture.
                        Timer = 0;

                        //当计时器的运行为第一次执行的时候，就将停止，等待下一次Began放行
                        if (isFirst)
                        {
                            // dis keeps its last value after release, so a drag's release frame
                            // lands here and stops before panning.
                            return;
                        }
                        if (Input.GetTouch(0).phase == TouchPhase.Moved)
                        {
                            if (moveMapEvent != null)
                            {
                                //抛出相机移动事件
                                moveMapEvent();
                            }
                            // The camera moves opposite to the finger delta in its own local axes,
                            // scaled by MoveScale, so the map appears to follow the finger. The
                            // world z and x are then clamped to the bounds from
                            // ComputeMapMoveRange2.
                            Vector2 temp = new Vector2(Input.GetTouch(0).deltaPosition.x, Input.GetTouch(0).deltaPosition.y);
                            minimapCameraTrans.Translate(-Input.GetTouch(0).deltaPosition.x * MoveScale,
                                -Input.GetTouch(0).deltaPosition.y * MoveScale, 0);
                            if (minimapCameraTrans.position.z < MinZ)//前后极限
                            {
                                minimapCameraTrans.position = new Vector3(minimapCameraTrans.position.x,
                                minimapCameraTrans.position.y, MinZ);
                            }
                            if (minimapCameraTrans.position.z > MaxZ)
                            {
                                minimapCameraTrans.position = new Vector3(minimapCameraTrans.position.x,
                                minimapCameraTrans.position.y, MaxZ);
                            }
                            if (minimapCameraTrans.position.x < MinX)//左右极限
                            {
                                minimapCameraTrans.position = new Vector3(MinX, minimapCameraTrans.position.y, minimapCameraTrans.position.z);
                            }
                            if (minimapCameraTrans.position.x > MaxX)
                            {
                                minimapCameraTrans.position = new Vector3(MaxX, minimapCameraTrans.position.y, minimapCameraTrans.position.z);
                            }
                        }
                    }
                }
                else if(m_MapType == BattleMapType.Plane)
                {
                    // Plane maps delegate all single-touch handling to the aircraft panel.
                    UIManager.ins.GetCompByName<BattleAircraftPanel>("BattleAircraftPanel").DealClickAndMoveMapPhone();
                }
            }
        }
        else
        {
            // The axis value is multiplied by MoveSpeed. _zoomCamera runs every frame and ignores
            // values near zero, so no zoom input leaves the camera untouched.
            if (Input.GetAxisRaw("Zoom Control") != 0)
            {
                zoomValue = Input.GetAxisRaw("Zoom Control") * MoveSpeed;
            }

            _zoomCamera(zoomValue, SpeedScale*(MaxDis/baseValue));

            if (m_MapType == BattleMapType.Land)
            {
                float MouseX_Offset = 0, MouseY_Offset = 0;

                // Uses the same state machine as the touch branch, with mouse button down and up
                // standing in for Began and Ended. The UI check happens only on the press frame.
                if (Input.GetMouseButtonDown(0))
                {
                    if (CheckCommonUIClickEvent())
                        return;
                    //当计时器为第一次启动时，获取开始点击坐标
                    if (isFirst)
                    {
                        isFirst = false;
                        startPos = Input.mousePosition;
                    }
                }

                if (Input.GetMouseButtonUp(0))
                {
                    isFirst = true;
                }

                if (!isFirst)
                {
                    Timer += Time.deltaTime;
                    Vector2 all = new Vector2(startPos.x - Input.mousePosition.x, startPos.y - Input.mousePosition.y);
                    dis = all.x * all.x + all.y * all.y;
                }

                //记录两次触摸位置之间的距离 1个单位
                if (dis <= 5)
                {
                    //计时器时间为0.5时触发RPC方法
                    if (Timer > 0.5f)
                    {
                        if (CheckAvailableClickZone(0))
                        {
                            if (UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel").isBan)
                            {
                                return;
                            }
                            //指派指令
                            minimapCommandPanel.OpenCommandPanel();
                        }
                        Timer = 0;
                        if (isFirst)
                        {
                            Timer = 0;
                        }
                    }
                    else if (Timer > 0 && Timer < 0.15f)//当计时器的时间在(0,0.15)范围内时
                    {
                        //松开之后才进行双击事件判定
                        if (!isFirst)
                        {
                            return;
                        }
                        Timer = 0;

                        if (CheckAvailableClickZone(0) && CheckAvailableClickZone(1))
                        {
                            if (UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel").isBan)
                            {
                                return;
                            }
                            minimapPanel.CreateVirtualTargetPointer(Input.mousePosition);
                        }
                    }
                }
                else
                {
                    Timer = 0;

                    //当计时器的运行为第一次执行的时候，就将停止，等待下一次Began放行
                    if (isFirst)
                    {
                        return;
                    }
                    // Raw mouse deltas for this frame drive the pan exactly as touch
                    // deltasPosition does.
                    MouseX_Offset = Input.GetAxisRaw("Mouse X");
                    MouseY_Offset = Input.GetAxisRaw("Mouse Y");
                    if (MouseX_Offset != 0 || MouseY_Offset != 0)
                    {
                        if (moveMapEvent != null)
                        {
                            //抛出相机移动事件
                            moveMapEvent();
                        }
                        minimapCameraTrans.Translate(new Vector3(-MouseX_Offset * MoveScale,
                            -MouseY_Offset * MoveScale, 0));
                        if (minimapCameraTrans.position.z < MinZ)//前后极限
                        {
                            minimapCameraTrans.position = new Vector3(minimapCameraTrans.position.x,
                            minimapCameraTrans.position.y, MinZ);
                        }
                        if (minimapCameraTrans.position.z > MaxZ)
                        {
                            minimapCameraTrans.position = new Vector3(minimapCameraTrans.position.x,
                            minimapCameraTrans.position.y, MaxZ);
                        }
                        if (minimapCameraTrans.position.x < MinX)//左右极限
                        {
                            minimapCameraTrans.position = new Vector3(MinX, minimapCameraTrans.position.y, minimapCameraTrans.position.z);
                        }
                        if (minimapCameraTrans.position.x > MaxX)
                        {
                            minimapCameraTrans.position = new Vector3(MaxX, minimapCameraTrans.position.y, minimapCameraTrans.position.z);
                        }

                        MouseX_Offset = 0;
                        MouseY_Offset = 0;
                    }
                }
            }
            else
            {
                UIManager.ins.GetCompByName<BattleAircraftPanel>("BattleAircraftPanel").DealClickAndMoveMapPC();
            }
        }
    }

    //计算缩放边界
    private void ComputeMapMoveRange2()
    {
        //计算最恰当缩放时的左右边界点
        Vector3 LePos = minimapCameraTrans.GetComponent<Camera>().WorldToScreenPoint(LeftTran.position);
        // LeftTran is projected to get its depth and then unprojected at the screen's right-middle
        // point at that depth; RightTran likewise lands at the left-middle point. Their z
        // distances to Border2 and Border1 give LSpace and RSpace. The four cases choose bounds by
        // whether each edge is past its border. When none match, such as LeftTran exactly on
        // Border2 while Border1 is below RightTran, MaxZ and MinZ keep their previous values.
        Vector3 LeftPos = new Vector3(Screen.width, Screen.height / 2, LePos.z);
        Vector3 LeftWorldPos = minimapCameraTrans.GetComponent<Camera>().ScreenToWorldPoint(LeftPos);
        LeftTran.position = LeftWorldPos;     //左侧X

        Vector3 RiPos = minimapCameraTrans.GetComponent<Camera>().WorldToScreenPoint(RightTran.position);
        Vector3 RightPos = new Vector3(0, Screen.height / 2, RiPos.z);
        Vector3 RightWorldPos = minimapCameraTrans.GetComponent<Camera>().ScreenToWorldPoint(RightPos);
        RightTran.position = RightWorldPos;      //右侧X
        float LSpace = Mathf.Abs(LeftTran.position.z - Wars_SceneManage._ins.Border2_Pos.z);
        float RSpace = Mathf.Abs(RightTran.position.z - Wars_SceneManage._ins.Border1_Pos.z);
        if (LeftTran.position.z >= Wars_SceneManage._ins.Border2_Pos.z &&
            Wars_SceneManage._ins.Border1_Pos.z >= RightTran.position.z)
        {
            // Example: camera z 0, LeftTran z 100 with Border2 z 80 gives LSpace 20; RightTran z
            // -100 with Border1 z -70 gives RSpace 30; so MaxZ is 20 and MinZ is -30.
            MaxZ = minimapCameraTrans.position.z + LSpace;
            MinZ = minimapCameraTrans.position.z - RSpace;
        }
        else if (LeftTran.position.z < Wars_SceneManage._ins.Border2_Pos.z &&
            Wars_SceneManage._ins.Border1_Pos.z > RightTran.position.z)
        {
            //当左侧X小于战场左边界并且右侧X小于战场右边界时，缩放会使地图近距离被限制住 各取最小！！！
            if (LSpace > RSpace)
            {
                // The smaller of the two gaps limits MinZ, and MaxZ is pinned to the current z, so
                // from here the camera can only move toward lower z.
                MinZ = minimapCameraTrans.position.z - RSpace;
            }
            else
            {
                MinZ = minimapCameraTrans.position.z - LSpace;
            }
            MaxZ = minimapCameraTrans.position.z;
        }
        else if (LeftTran.position.z > Wars_SceneManage._ins.Border2_Pos.z &&
            Wars_SceneManage._ins.Border1_Pos.z < RightTran.position.z)
        {
            //当左侧X大于战场左边界并且右侧X大于战场右边界时，缩放会使地图远距离被限制住 各取最小！！！
            if (LSpace > RSpace)
            {
                // The smaller gap limits MaxZ, and MinZ is pinned to the current z, so from here
                // the camera can only move toward higher z.
                MaxZ = minimapCameraTrans.position.z + RSpace;
            }
            else
            {
                MaxZ = minimapCameraTrans.position.z + LSpace;
            }
            MinZ = minimapCameraTrans.position.z;
        }
        else if (LeftTran.position.z < Wars_SceneManage._ins.Border2_Pos.z &&
            Wars_SceneManage._ins.Border1_Pos.z < RightTran.position.z)
        {
            MaxZ = minimapCameraTrans.position.z + RSpace;
            MinZ = minimapCameraTrans.position.z - LSpace;
        }

        //计算最恰当缩放时的上下边界点
        Vector3 LPos = minimapCameraTrans.GetComponent<Camera>().WorldToScreenPoint(DownTran.position);
        // The same projection is done for x: DownTran is placed at the screen's top-middle and
        // UpTran at the bottom-middle, then USpace and DSpace are measured against Border3 and
        // Border4. The four cases mirror the z ones, and unmatched equalities again leave MaxX and
        // MinX unchanged.
        Vector3 DownPos = new Vector3(Screen.width / 2, Screen.height, LPos.z);
        Vector3 DownWorldPos = minimapCameraTrans.GetComponent<Camera>().ScreenToWorldPoint(DownPos);
        DownTran.position = DownWorldPos;   //下侧坐标 最小的Z值点位置坐标
        Vector3 RPos = minimapCameraTrans.GetComponent<Camera>().WorldToScreenPoint(UpTran.position);
        Vector3 UpPos = new Vector3(Screen.width / 2, 0, RPos.z);
        Vector3 UpWorldPos = minimapCameraTrans.GetComponent<Camera>().ScreenToWorldPoint(UpPos);
        UpTran.position = UpWorldPos;     //上侧坐标 最大的Z值点位置坐标
        float USpace = Mathf.Abs(UpTran.position.x - Wars_SceneManage._ins.Border3_Pos.x);
        float DSpace = Mathf.Abs(DownTran.position.x - Wars_SceneManage._ins.Border4_Pos.x);
        if (DownTran.position.x <= Wars_SceneManage._ins.Border4_Pos.x && Wars_SceneManage._ins.Border3_Pos.x <= UpTran.position.x)
        {
            MaxX = minimapCameraTrans.position.x + DSpace;
            MinX = minimapCameraTrans.position.x - USpace;
        }
        else if (DownTran.position.x < Wars_SceneManage._ins.Border4_Pos.x && Wars_SceneManage._ins.Border3_Pos.x > UpTran.position.x)
        {
            //当Down点小于战场Down边界并且Up点小于战场Up边界时，缩放会使地图近距离被限制住 各取最小！！！
            if (USpace > DSpace)
            {
                MaxX = minimapCameraTrans.position.x + DSpace;
            }
            else
            {
                MaxX = minimapCameraTrans.position.x + USpace;
            }
            MinX = minimapCameraTrans.position.x;
        }
        else if (DownTran.position.x > Wars_SceneManage._ins.Border4_Pos.x && Wars_SceneManage._ins.Border3_Pos.x < UpTran.position.x)
        {
            //当Down点大于战场Down边界并且Up点大于战场Up边界时，缩放会使地图远距离被限制住 各取最小！！！
            if (USpace > DSpace)
            {
                MinX = minimapCameraTrans.position.x - DSpace;
            }
            else
            {
                MinX = minimapCameraTrans.position.x - USpace;
            }
            MaxX = minimapCameraTrans.position.x;
        }
        else if (DownTran.position.x > Wars_SceneManage._ins.Border4_Pos.x && Wars_SceneManage._ins.Border3_Pos.x > UpTran.position.x)
        {
            MaxX = minimapCameraTrans.position.x + USpace;
            MinX = minimapCameraTrans.position.x - DSpace;
        }
    }

    //判断鼠标是否在UI上触发了动作
    private bool CheckCommonUIClickEvent()
    {
        // Only the top-most EventSystem hit is checked. Layer 5 is Unity's built-in UI layer, so a
        // pointer over UI returns true and the caller skips the frame.
        bool isUIClickWork = false;
        GameObject Obj = GetPointColliderObj();
        if (null != Obj)
        {
            //判断是否点到了UI层
            if (Obj.layer == 5)
            {
                isUIClickWork = true;
            }
        }
        return isUIClickWork;
    }

    //发射射线射中的碰撞体对象
    public GameObject GetPointColliderObj()
    {
        //当鼠标悬浮在UI模型层上的时候
        //射线检测创建实例
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

        List<RaycastResult> result = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, result);
        if (result.Count > 0)
        {
            return result[0].gameObject;
        }
        return null;
    }

    /// <summary>
    /// 检测这次事件是否是地图可用区域
    /// </summary>
    /// <param name="checkType">判断方式</param>
    /// <returns></returns>
    private bool CheckAvailableClickZone(int checkType)
    {
        // Returns true unless the chosen check fails, and any failure also shows an error message.
        // Values of checkType other than 0 and 1 always pass.
        bool isSinceWorked = true;
        Vector3 scrPos1 = Vector3.zero;
        Vector3 scrPos2 = Vector3.zero;
        Vector3 scrPos3 = Vector3.zero;
        Vector3 scrPos4 = Vector3.zero;
        if (Wars_SceneManage._ins != null)
        {
            // Each battlefield border point is projected into screen space. Without a scene
            // manager all four stay at zero, so case 0 then rejects any pointer with x above 0.
            scrPos1 = minimapCameraTrans.GetComponent<Camera>().WorldToScreenPoint(Wars_SceneManage._ins.Border1_Pos);
            scrPos2 = minimapCameraTrans.GetComponent<Camera>().WorldToScreenPoint(Wars_SceneManage._ins.Border2_Pos);
            scrPos3 = minimapCameraTrans.GetComponent<Camera>().WorldToScreenPoint(Wars_SceneManage._ins.Border3_Pos);
            scrPos4 = minimapCameraTrans.GetComponent<Camera>().WorldToScreenPoint(Wars_SceneManage._ins.Border4_Pos);
        }

        switch (checkType)
        {
            case 0:     //根据地图范围直接判断
                {
                    // Accepts only pointers with screen x between the projections of Border1 and
                    // Border2 and screen y between those of Border3 and Border4.
                    if (Input.mousePosition.x < scrPos1.x ||
                        Input.mousePosition.x > scrPos2.x ||
                        Input.mousePosition.y < scrPos3.y ||
                        Input.mousePosition.y > scrPos4.y)
                    {
                        MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Wars_Values.stringsDic[5765]);
                        isSinceWorked = false;
                    }
                }
                break;
            case 1:     //精确到小地图地表上
                {
                    // Casts from the minimap camera through the pointer against the Mountain layer
                    // only, with range MapCameraMaxDis + 2000. A hit at or above waveHeight + 4 is
                    // rejected; no hit, or a lower hit, passes.
                    Ray ray1 = minimapCameraTrans.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                    RaycastHit hitInfo;
                    //当相机在小地图正上方是所需高度值
                    float needDis = Wars_SceneManage._ins.MapCameraMaxDis + 2000f;
                    int layerNum = LayerMask.NameToLayer("Mountain");
                    if (Physics.Raycast(ray1, out hitInfo, needDis, 1 << layerNum))
                    {
                        //判断射线检测到的Y值大于海洋高度+LOD允许的最大误差范围值
                        if ((hitInfo.point.y >= OceanControlSystem.waveHeight + 4.00f))
                        {
                            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Wars_Values.stringsDic[5766]);
                            isSinceWorked = false;
                        }
                    }
                }
                break;
        }
        return isSinceWorked;
    }

    /// <summary>
    /// 检测这次操作缩放程度 手机端
    /// </summary>
    /// <param name="oPos">手指1的 开始触碰位置点</param>
    /// <param name="oPos2">手指2的 开始触碰位置点</param>
    /// <param name="tPos">手指1的 滑动的位置点</param>
    /// <param name="tPos2">手指2的 滑动的位置点</param>
    private _zoomResult _checkZoomTouch(Vector2 oPos, Vector2 oPos2, Vector2 tPos, Vector2 tPos2)
    {
        // Compares the finger spread before and after. A change of more than 5 px picks a
        // direction: a shrinking spread is ZoomOut and a growing one is ZoomIn. For example, 200
        // to 190 gives ZoomOut and 200 to 203 gives None.
        float oDistance = Vector2.Distance(oPos, oPos2);
        float tDistance = Vector2.Distance(tPos, tPos2);
        if (Mathf.Abs(oDistance - tDistance) > 5)
        {
            if (oDistance > tDistance)
            {
                return _zoomResult.ZoomOut;
            }
            else
            {
                return _zoomResult.ZoomIn;
            }
        }
        else
        {
            return _zoomResult.None;
        }
    }

    /// <summary>
    /// 检测此次操作缩放程度 电脑端
    /// </summary>
    /// <param name="zoomValue">缩放值</param>
    /// <returns>缩放结果类型</returns>
    private _zoomResult _checkZoomInOut(float zoomValue)
    {
        // A magnitude above 0.0001 picks a direction by sign, where positive means ZoomIn;
        // anything smaller returns None.
        float absValue = Mathf.Abs(zoomValue);
        if (absValue > 1 / 10000f)
        {
            if (zoomValue > 0)
                return _zoomResult.ZoomIn;
            else
                return _zoomResult.ZoomOut;
        }
        else
        {
            return _zoomResult.None;
        }
    }

    /// <summary>
    /// 此次改变相机
    /// </summary>
    /// <param name="zoomValue">缩放值</param>
    /// <param name="rate">缩放乘数</param>
    private void _zoomCamera(float zoomValue, float rate)
    {
        // Before moving, a zoom-out at or above MaxDis snaps the local y to MaxDis and a zoom-in
        // at or below MinDis snaps it to MinDis. The camera is then translated along its own
        // forward axis by zoomValue * rate. For example, an axis of 1 with MoveSpeed 3 and a rate
        // of 20 moves it 60 units. The pan bounds are recomputed for the new height before
        // listeners are told.
        if (Mathf.Abs(zoomValue) > 1 / 10000f)//小于0.0001不响应事件
        {
            //检测此次操作缩放程度
            _zoomResult result = _checkZoomInOut(zoomValue);
            if (result == _zoomResult.None)
                return;
            if (result == _zoomResult.ZoomOut)
            {
                if (minimapCameraTrans.localPosition.y >= MaxDis)
                {
                    minimapCameraTrans.localPosition = new Vector3(minimapCameraTrans.localPosition.x,
                    MaxDis, minimapCameraTrans.localPosition.z);
                }
            }
            else if (result == _zoomResult.ZoomIn)
            {
                if (minimapCameraTrans.localPosition.y <= MinDis)
                {
                    minimapCameraTrans.localPosition = new Vector3(minimapCameraTrans.localPosition.x,
                        MinDis, minimapCameraTrans.localPosition.z);
                }
            }

            //沿着Z轴方向向前或向局部缩放相机
            minimapCameraTrans.Translate(new Vector3(0, 0, zoomValue * rate));
            ComputeMapMoveRange2();

            if (zoomValueChanged != null)
            {
                //抛出改变缩放事件
                zoomValueChanged();
            }
        }
    }
}
