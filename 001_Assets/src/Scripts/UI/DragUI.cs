/*
 * Drives an on-screen steering knob for the rocking-bar control scheme. Pointer presses and drags
 * on the knob or on the ring around it move the knob within a circle of radius m_MaxR, and a
 * speed-slider event can also place it. Every Update, and after each pointer event,
 * SetShipSpeedAndSlider eases a released knob back to the centre. It then turns the knob's
 * direction, relative to the ship icon, into the player's turnAngle. The ship icon and
 * steering-wheel images follow the camera and player yaw each frame. OnEnable registers the
 * handlers only for the rocking-bar operate type, and disabling or destroying the object clears
 * them.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragUI : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public RectTransform m_DragUIRectTrans;
    public RectTransform m_TempTrans;

    public RectTransform m_ImageShip;
    public RectTransform m_Imagesteeringwheel;

    public RectTransform m_CanvasRectTrans;

    //是否拖动
    private bool m_IsDrag = false;
    /// <summary>
    /// Radius of the knob's travel in anchored units. It is the bound used by CheckCondition and
    /// the scale applied to slider speeds.
    /// </summary>
    public float m_MaxR = 146.33f;
    private bool m_IsFirstRun = true;
    public static bool m_IsFromClickChange = false;
    //鼠标按下
    public GameObject m_OutCircleUI;
    private bool m_IsDownDragUI;
    private bool m_IsDownOutCircleUI;
    /// <summary>
    /// True while the knob was last placed by a non-positive slider value, straight below the
    /// centre. The next positive value then starts again from straight up instead of keeping that
    /// downward direction. Every drag callback clears it.
    /// </summary>
    private bool m_IsSpeedFu;

    //后退速度区域
    public float m_BackSpeedRegionHalfAngle = 30;
    public Transform m_ParentTrans;
    //方向
    private Vector2 Orialvec = Vector2.zero;
    private float TimeDel = 0;
    private bool IsTimeGet = false;//是否计算时间
    private float AllTime = 0.5f;

    private float DotAngel;
    private float DotRightAngel;

    /// <summary>
    /// The operate type is read on each enable, so with any other scheme no handler is attached and
    /// the knob only moves through its own IBeginDrag/IDrag callbacks.
    /// </summary>
    void OnEnable()
    {
        ShipOperateType tEnum = Singleton<CommonFunc>.Instance.GetCurShipOperateType();
        if (tEnum == ShipOperateType.RockingBar)
        {
            AddDelegate();
        }
    }
    void AddDelegate()
    {
        EventClass.OnSliderValueChange = OnSpeedSliderChange;

        UGUIListener.Get(gameObject).onDownData = OnDownDragUI;
        UGUIListener.Get(gameObject).onUpData = OnUpDragUI;
        UGUIListener.Get(m_OutCircleUI).onDownData = OnDownOutCircleUI;
        UGUIListener.Get(m_OutCircleUI).onUpData = OnUpOutCircleUI;
        UGUIListener2.Get(m_OutCircleUI).onBeginDrag = OnBeginDragOutCircle;
        UGUIListener2.Get(m_OutCircleUI).onDrag = OnDragOutCircle;
        UGUIListener2.Get(m_OutCircleUI).onEndDrag = OnEndDragOutCircle;
    }

    /// <summary>
    /// Assigns null rather than removing single handlers, so any other handler set on these
    /// listeners or on the shared slider event is cleared as well.
    /// </summary>
    void RemoveDelegate()
    {
        EventClass.OnSliderValueChange = null;

        UGUIListener.Get(gameObject).onDownData = null;
        UGUIListener.Get(gameObject).onUpData = null;
        UGUIListener.Get(m_OutCircleUI).onDownData = null;
        UGUIListener.Get(m_OutCircleUI).onUpData = null;
        UGUIListener2.Get(m_OutCircleUI).onBeginDrag = null;
        UGUIListener2.Get(m_OutCircleUI).onDrag = null;
        UGUIListener2.Get(m_OutCircleUI).onEndDrag = null;
    }
    void OnDisable()
    {
        RemoveDelegate();
    }

    void OnDestroy()
    {
        RemoveDelegate();
    }

    void OnBeginDragOutCircle(GameObject obj, PointerEventData data)
    {
        m_IsSpeedFu = false;
        if (m_DragUIRectTrans != null)
        {
            m_IsFromClickChange = true;
            SetDragUIPos(data);
            SetShipSpeedAndSlider();
        }
    }

    void OnDragOutCircle(GameObject obj, PointerEventData data)
    {
        m_IsSpeedFu = false;
        if (m_DragUIRectTrans != null)
        {
            m_IsFromClickChange = true;
            SetDragUIPos(data);
            SetShipSpeedAndSlider();
        }
    }

    void OnEndDragOutCircle(GameObject obj, PointerEventData data)
    {
        m_IsSpeedFu = false;
    }

    /// <summary>
    /// Cancels minimap auto navigation first so that manual steering takes over. Setting
    /// m_IsDownDragUI stops the spring-back until the pointer is released.
    /// </summary>
    void OnDownDragUI(GameObject obj, PointerEventData data)
    {
        if (UIManager.ins != null && UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel") != null)
        {
            UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel").StopAutoNavigation();
        }
        // While a drag is running, the drag callbacks already position the knob, so a press is
        // ignored.
        if (!m_IsDrag)
        {
            m_IsFromClickChange = true;
            SetDragUIPos(data);
            SetShipSpeedAndSlider();
            m_IsDownDragUI = true;
        }
    }
    void OnUpDragUI(GameObject obj, PointerEventData data)
    {
        m_IsDownDragUI = false;
        IsTimeGet = false;
        TimeDel = 0;
    }

    /// <summary>
    /// A press on the outer ring jumps the knob to the pointer, clamped onto the ring edge when the
    /// pointer lies beyond m_MaxR.
    /// </summary>
    void OnDownOutCircleUI(GameObject obj, PointerEventData data)
    {
        if (UIManager.ins != null && UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel") != null)
        {
            UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel").StopAutoNavigation();
        }
        m_IsFromClickChange = true;
        SetDragUIPos(data);
        SetShipSpeedAndSlider();
        m_IsDownOutCircleUI = true;
    }

    void OnUpOutCircleUI(GameObject obj, PointerEventData data)
    {
        m_IsDownOutCircleUI = false;
        m_IsDownDragUI = false;
        IsTimeGet = false;
        TimeDel = 0;
    }

    /// <summary>
    /// Maps a slider speed onto the knob's distance from the centre. For example, with m_MaxR
    /// 146.33, a value of 0.5 keeps the current direction at 73.165 units, and -0.5 puts the knob
    /// at (0, -73.165). A zero value also takes the lower branch, which leaves the knob at the
    /// centre.
    /// </summary>
    void OnSpeedSliderChange(float speedValue)
    {
        if (speedValue > 0)
        {
            if (m_IsSpeedFu)
            {
                m_DragUIRectTrans.anchoredPosition = new Vector2(0, m_MaxR) * speedValue;
            }
            else
            {
                // If the knob is at the centre, normalized is zero, so the knob stays at the
                // centre whatever the speed.
                Vector2 tTemp = m_DragUIRectTrans.anchoredPosition.normalized;
                m_DragUIRectTrans.anchoredPosition = tTemp * speedValue * m_MaxR;
            }
            m_IsSpeedFu = false;
        }
        else 
        {
            m_IsSpeedFu = true;
            m_DragUIRectTrans.anchoredPosition = new Vector2(0, -m_MaxR) * -speedValue;
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        m_IsSpeedFu = false;
        if (m_DragUIRectTrans != null)
        {
            m_IsDrag = true;
            m_IsFromClickChange = true;       
            SetDragUIPos(eventData);
            SetShipSpeedAndSlider();
        }
    }

    public void OnDrag(PointerEventData data)
    {
        m_IsSpeedFu = false;
        if (m_DragUIRectTrans != null)
        {
            m_IsDrag = true;
            m_IsFromClickChange = true;         
            SetDragUIPos(data);
            SetShipSpeedAndSlider();
        }
    }
    public void OnEndDrag(PointerEventData data)
    {
        m_IsSpeedFu = false;
        m_IsDrag = false;
    }
    /// <summary>
    /// Falls back to Input.mousePosition when no event data is given. Nothing moves if the screen
    /// point does not hit the canvas plane.
    /// </summary>
    private void SetDragUIPos(PointerEventData data)
    {
        Vector3 tPos = Vector3.zero;
        Vector2 tOldPos = data != null ? data.position : new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(m_CanvasRectTrans, tOldPos, null, out tPos))
        {
            m_TempTrans.position = tPos;
            m_TempTrans.localEulerAngles = Vector3.zero;
            // The candidate offset is the sum of the helper's anchored position and the knob's
            // current anchored position, and it is tested against the circle radius.
            var tIsIn = new Vector2(m_TempTrans.anchoredPosition.x + m_DragUIRectTrans.anchoredPosition.x, m_TempTrans.anchoredPosition.y + m_DragUIRectTrans.anchoredPosition.y);     
            if (CheckCondition(tIsIn))
            {
                m_DragUIRectTrans.position = tPos;
                m_DragUIRectTrans.localEulerAngles = Vector3.zero;
            }
            else
            {
                // Clamps the knob onto the circle edge along the candidate direction. For example,
                // (200, 0) with m_MaxR 146.33 becomes (146.33, 0).
                m_DragUIRectTrans.anchoredPosition = tIsIn / tIsIn.magnitude * m_MaxR;
                m_DragUIRectTrans.localEulerAngles = Vector3.zero;
            }
        }
    }
    //检查位置是否在圆内
    private bool CheckCondition(Vector2 argVec2)
    {
        // Compares squared lengths to avoid a square root. A point exactly on the radius counts as
        // outside and is clamped.
        return argVec2.x * argVec2.x + argVec2.y * argVec2.y < m_MaxR * m_MaxR;
    }

    void Update()
    {
        SetShipSpeedAndSlider();
    }
    //设置船的工作状态和拖动图片的位置
    private void SetShipSpeedAndSlider()
    {
        // The first call with a player present sets the player's speed to 1 and announces it
        // through OnDragUIPosChange.
        if (NFLSceneManager.player != null)
        {
            if (m_IsFirstRun)
            {
                m_IsFirstRun = false;
                NFLSceneManager.player.objectSpeed = 1.0f;
                if (EventClass.OnDragUIPosChange != null)
                {
                    EventClass.OnDragUIPosChange(NFLSceneManager.player.objectSpeed);
                }
            }
            // Lerp with t = TimeDel / AllTime. After about 0.25 s the knob is moved halfway toward
            // the rest position from wherever it then is, and it reaches it once t reaches 1.
            if (!m_IsDownDragUI && !IsTimeGet)
            {
                TimeDel += Time.deltaTime;
                if (TimeDel > AllTime)
                {
                    IsTimeGet = true;
                }
                m_DragUIRectTrans.anchoredPosition = Vector2.Lerp(m_DragUIRectTrans.anchoredPosition, Orialvec, TimeDel / AllTime);
            }
            // The ship icon is rolled by the camera yaw minus the player yaw, so its up axis
            // points where the ship faces on screen.
            float temp = Camera.main.transform.eulerAngles.y - NFLSceneManager.player.transform.eulerAngles.y;
            m_ImageShip.localEulerAngles = new Vector3(m_ParentTrans.localEulerAngles.x, m_ParentTrans.localEulerAngles.y, temp);
            var tDir = m_DragUIRectTrans.anchoredPosition.normalized;
            //角度为零
            if (m_DragUIRectTrans.anchoredPosition.x == 0 && m_DragUIRectTrans.anchoredPosition.y == 0)
            {
                NFLSceneManager.player.turnAngle = 0f;
            }
            else
            {
                // DotAngel measures how far the knob points along the ship's forward axis, and
                // DotRightAngel gives which side it lies on.
                DotAngel = Vector2.Dot(m_ImageShip.up, tDir);
                DotRightAngel = Vector2.Dot(m_ImageShip.right, tDir);

                var tFront = DotAngel > 0f ? true : false;
                var tSign = DotRightAngel >= 0 ? 1 : -1;
                if (tFront)
                {
                    // Ahead of the ship, the turn equals the sideways component of the knob
                    // direction. At 45° off the bow the dot is 0.707, so the turn is ±0.707.
                    NFLSceneManager.player.turnAngle = Mathf.Sin(Mathf.Acos(DotAngel)) * tSign;
                }
                else
                {
                    // At exactly 90° or anywhere behind the bow, the turn is full lock, ±1. The
                    // right side counts as positive, including the exact fore-aft line.
                    NFLSceneManager.player.turnAngle = 1f * tSign;
                }
            }
            // The steering-wheel image follows the camera yaw only.
            m_Imagesteeringwheel.localEulerAngles = new Vector3(0, 0, Camera.main.transform.eulerAngles.y);
        }
    }
}
