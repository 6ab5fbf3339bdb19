/*
 * Turns a short tap (not a drag) on the ground plane into a target position for the ship controls,
 * using the touch events of TouchInputSystem. Awake makes sure a large invisible trigger box
 * exists on the "ShipClick" layer, and Update keeps it under the camera, so a ray from a tap has a
 * surface to hit. Only one finger is tracked at a time. A touch-down records it, moves add up its
 * travel distance, and the tap is dropped once it travels 50 units or is held for 1 second. A
 * qualifying release only arms a counter; a second one within a second writes the hit point into
 * ControlStatus.TargetedPos, so targeting needs a double tap.
 */
using UnityEngine;

/// <summary>
/// 锁定火力目标并发射
/// </summary>
public class TutorialTargetingSystem : MonoBehaviour
{
    //玩家is移动锁定区域检测
    public Transform TouchDetector;

    //新的玩家摄像机
    public TutorialCamera m_TutorialCamera;

    //新的战激舰统一控制状态
    public ControlStatus m_ControlStatus;

    void Awake()
    {
        if (TouchDetector == null)
        {
            // When no detector is assigned, a 6000 x 0 x 6000 box centred half a unit below the
            // object is built at runtime and hidden from the hierarchy. As a trigger it blocks no
            // physics, but raycasts still hit it under Unity's default query setting.
            TouchDetector = new GameObject("TouchDetector").AddComponent<BoxCollider>().transform;
            TouchDetector.GetComponent<BoxCollider>().size = new Vector3(6000, 0, 6000);
            TouchDetector.GetComponent<BoxCollider>().center = new Vector3(0, -0.5f, 0);
            TouchDetector.GetComponent<BoxCollider>().isTrigger = true;
            TouchDetector.gameObject.layer = LayerMask.NameToLayer("ShipClick");
            TouchDetector.hideFlags = HideFlags.HideInHierarchy;
        }

        //初始化摸摸屏幕滑动检测对象
        if (gameObject.GetComponent<TouchInputSystem>() == null)
        {
            // TouchInputSystem has to exist before RegistTouchInput looks it up to subscribe.
            gameObject.AddComponent<TouchInputSystem>();
        }

        // Handlers are subscribed before ControlStatus is cached. MouseUpCheck can only fire on a
        // later frame, by which time m_ControlStatus is set.
        RegistTouchInput();


        if (gameObject.GetComponent<ControlStatus>() == null)
        {
            gameObject.AddComponent<ControlStatus>();
        }
        // Cached because MouseUpCheck writes the chosen target into this component.
        m_ControlStatus = gameObject.GetComponent<ControlStatus>();
    }

    void OnDestroy()
    {
        // Unsubscribes the same three handlers, so the input system keeps no delegates to this
        // destroyed component.
        UnRegistTouchInput();
    }


    /// <summary>
    /// 注册事件
    /// </summary>
    private void RegistTouchInput()
    {
        gameObject.GetComponent<TouchInputSystem>().OnTouchDown += CheckMouseClick;
        gameObject.GetComponent<TouchInputSystem>().OnTouchMove += CheckMouseMoved;
        gameObject.GetComponent<TouchInputSystem>().OnTouchUp += MouseUpCheck;
    }

    /// <summary>
    /// 卸载事件
    /// </summary>
    private void UnRegistTouchInput()
    {
        gameObject.GetComponent<TouchInputSystem>().OnTouchDown -= CheckMouseClick;
        gameObject.GetComponent<TouchInputSystem>().OnTouchMove -= CheckMouseMoved;
        gameObject.GetComponent<TouchInputSystem>().OnTouchUp -= MouseUpCheck;

    }



    void Update()
    {
        // Moves the detector first, then runs the timeouts, every frame.
        MoveTouchAera();
        CheckTouchvalidTime();
    }

    /// <summary>
    /// 触点更新位置
    /// </summary>
    private void MoveTouchAera()
    {
        //触摸区域随着视角位置移动 
        if (m_TutorialCamera == null || m_TutorialCamera.camTrans == null)
        {
            return;
        }

        // Only x and z follow the camera and y stays 0. With a half-extent of 3000, the box covers
        // 3000 units around the camera in every ground direction.
        TouchDetector.position = new Vector3(m_TutorialCamera.camTrans.position.x
            , 0
            , m_TutorialCamera.camTrans.position.z
            );
    }

    /// <summary>
    /// 触摸的持续时间
    /// </summary>
    public float _touchTimer;
    /// <summary>
    /// 检测触摸的时间刚好1.0s的中断秒数
    /// </summary>
    public float checkTouchedTimer;
    /// <summary>
    /// 检测触摸次数
    /// </summary>
    public int _touched;
    /// <summary>
    /// 位移距离阈值
    /// </summary>
    public float _touchDis;

    /// <summary>
    /// 检测单指滑动的一些数据
    /// </summary>
    public int _touchID = -1;
    public Vector3 lastPos = Vector3.zero;

    /// <summary>
    /// 检测触摸的一些事件超时分断
    /// </summary>
    private void CheckTouchvalidTime()
    {

        //如果触摸点的记录的次数，是大于0次，那么久更新时间，并且清除数据
        if (_touched > 0)
        {
            // Window for the double tap: the counter armed by a first tap is cleared once more
            // than 1 second passes without a second tap.
            checkTouchedTimer += Time.deltaTime;
            if (checkTouchedTimer > 1f)
            {
                checkTouchedTimer = 0;
                _touched = 0;
            }
        }

        //无单指触点
        if (_touchID == -1) return;


        // Hold time is only counted while a finger is tracked.
        _touchTimer += Time.deltaTime;

        //触摸超时
        if (_touchTimer >= 1f)
        {
            // Holding one finger for 1 second cancels the tap. It also clears any armed first tap,
            // so a long press breaks a double tap.
            _touchID = -1;
            _touchTimer = 0;
            _touchDis = 0;
            _touched = 0;
            checkTouchedTimer = 0;
        }
    }


    /// <summary>
    /// 触摸任意位置后的响应
    /// </summary>
    /// <param name="id"></param>
    /// <param name="fingerId"></param>
    /// <param name="position"></param>
    /// <param name="isOverUI"></param>
    public void CheckMouseClick(int id, int fingerId, Vector3 position, bool isOverUI)
    {
        //判断是否点击在UI，如果是的话ignore
        if (isOverUI)
        {
            return;
        }

        //防止是触摸区域摸到了UI，而食指指针并不在UI视觉范围内
        if (m_TutorialCamera == null || m_TutorialCamera.cam == null)
        {
            return;
        }

        // While one finger is tracked, a second finger's touch-down is ignored.
        if (_touchID != -1)
        {
            return;
        }

        _touchID = fingerId;
        lastPos = position;
    }

    /// <summary>
    /// 单手滑动处理更新
    /// </summary>
    /// <param name="id"></param>
    /// <param name="fingerId"></param>
    /// <param name="position"></param>
    /// <param name="deltaPos"></param>
    /// <param name="isOverUI"></param>
    public void CheckMouseMoved(int id, int fingerId, Vector3 position, Vector3 deltaPos, bool isOverUI)
    {
        //只判断一个触点
        if (fingerId != _touchID || _touchID == -1)
        {
            return;
        }

        // Repeated events at the same position add nothing and leave lastPos as it is.
        if (lastPos == position) return;

        // Distances add up across events: three moves of 20 units give 60 and cancel the tap on
        // the third.
        _touchDis += Vector3.Distance(position, lastPos);
        lastPos = position;

        //如果手指移动的距离大于50f就直接结束为单手滑动，不是点击事件
        if (_touchDis >= 50f)
        {
            _touchID = -1;
            _touchTimer = 0;
            _touchDis = 0;
            _touched = 0;
            checkTouchedTimer = 0;
        }
    }


    /// <summary>
    /// 玩家轻击鼠标放开
    /// 添加两人点击操作的判断
    /// </summary>
    public void MouseUpCheck(int id, int fingerId, Vector3 position, bool isOverUI)
    {
        //只判断一个触点
        if (fingerId != _touchID || _touchID == -1)
        {
            return;
        }

        RaycastHit hit = new RaycastHit();

        // Layer mask 2048 is bit 11, so only colliders on layer index 11 count. The camera is not
        // null-checked here; a finger is only tracked after CheckMouseClick has seen a non-null
        // cam.
        if (Physics.Raycast(m_TutorialCamera.cam.ScreenPointToRay(position), out hit, Mathf.Infinity, 2048))
        {
            //临时记录，如果触及一次，就停止继续，如果触及两次，那么就开始读取，读取完就归零
            if (_touched != 0)
            {
                //是否击中区域
                m_ControlStatus.IsTargetedArea = false;
                // This is the second qualifying release within the window. The target position is
                // stored and the counter is reset, so a third tap starts a new pair.
                m_ControlStatus.TargetedPos = hit.point;


                _touched = 0;
                checkTouchedTimer = 0;
            }
            else
            {
                // A first tap only arms the counter. CheckTouchvalidTime clears it after 1 second.
                _touched++;
            }
        }

        //清零距离判断
        _touchID = -1;
        // Every release of the tracked finger ends tracking, whether or not the ray hit. _touched
        // and its timer are kept so that a second tap can follow.
        _touchTimer = 0;
        _touchDis = 0;
    }
}
