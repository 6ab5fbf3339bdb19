/*
 * Turns a circular drag around the drag region's centre into a steering input for the player ship.
 * Each drag step measures the signed angle between the previous and the current pointer direction
 * from the region's local origin. That angle spins the wheel image and is added to a clamped
 * running total, which sets the player's turnAngle in the range -1 to 1. Ending the drag resets
 * turnAngle and the stored directions to zero, and the handlers are attached to UGUIListener2 in
 * Start and cleared in OnDestroy. Every frame, Update turns the ship icon by the camera yaw minus
 * the ship yaw and the blue disc by the camera yaw. On the first frame a player exists, it also
 * sets the player's speed to 1 and raises OnDragUIPosChange.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShipOperateType2 : MonoBehaviour
{
    [SerializeField]
    private RectTransform m_DragRegionTrans;//拖拽区域
    [SerializeField]
    private Transform m_ImageTrans;
    [SerializeField]
    private Transform m_BlueImageTrans;//蓝盘
    [SerializeField]
    private Transform m_ShipImageTrans;//船

    /// <summary>
    /// m_CurPos and m_LastPos hold unit direction vectors from the region's local origin rather
    /// than positions; only the angle between them is used.
    /// </summary>
    private Vector2 m_CurPos = Vector3.zero; //当前位置

    private Vector2 m_LastPos = Vector2.zero;//上次位置

    /// <summary>
    /// Shown angle of the wheel image; it can grow past 360 and is wrapped back only after its
    /// magnitude passes 3600.
    /// </summary>
    private float m_UIRoatedAngle = 0f;//UI图片当前选择的角度

    /// <summary>
    /// Rotation summed since the drag began, kept within ±m_MaxAngle; onEndDrag resets it to 0.
    /// </summary>
    private float m_RealRotateAngle = 0f;//真实旋转的角度

    /// <summary>
    /// Degrees of wheel turn that give full steering; with 360, one whole turn gives turnAngle ±1.
    /// </summary>
    public float m_MaxAngle = 360;

    /// <summary>
    /// Minimum chord length between two unit directions before a step counts; 0.1 is roughly a 5.7
    /// degree turn.
    /// </summary>
    private const float MDragMinDelta = 0.1f;

    private bool m_IsFirstRun = true;

    // Use this for initialization
    void Start()
    {
        AddDelegate();
    }

    private void AddDelegate()
    {
        // Start attaches the three drag handlers to the listener on the drag region.
        UGUIListener2.Get(m_DragRegionTrans.gameObject).onBeginDrag = onBeginDrag;
        UGUIListener2.Get(m_DragRegionTrans.gameObject).onDrag = onDrag;
        UGUIListener2.Get(m_DragRegionTrans.gameObject).onEndDrag = onEndDrag;
    }

    private void RemoveDelegate()
    {
        // Clears the handlers so the listener no longer calls into a destroyed component.
        UGUIListener2.Get(m_DragRegionTrans.gameObject).onBeginDrag = null;
        UGUIListener2.Get(m_DragRegionTrans.gameObject).onDrag = null;
        UGUIListener2.Get(m_DragRegionTrans.gameObject).onEndDrag = null;
    }

    void OnDestroy()
    {
        RemoveDelegate();
    }

    private void OnEnable()
    {
    }

    private void onBeginDrag(GameObject obj, PointerEventData data)
    {
        // The sound plays before the pointer check, so it also plays for ignored events.
        SourceManager2.ins.PlayAudioSound("UI_luff0");
        // Negative pointer IDs come from mouse input rather than touches, so on Android such
        // events are ignored here and in the other drag handlers.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (data.pointerId < 0)
            {
                return;
            }
        }
        // The null camera maps screen points as for an overlay canvas; only the direction of the
        // normalized point is kept.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_DragRegionTrans, data.position, null, out m_LastPos);
        m_LastPos = m_LastPos.normalized;
    }

    private void onDrag(GameObject obj, PointerEventData data)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (data.pointerId < 0)
            {
                return;
            }
        }
        if (UIManager.ins != null && UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel") != null)
        {
            UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel").StopAutoNavigation();
        }

        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_DragRegionTrans, data.position, null, out m_CurPos);
        m_CurPos = m_CurPos.normalized;

        // m_LastPos moves forward only once the threshold is passed, so slow drags still add up
        // and rotate in larger steps instead of being lost.
        if ((m_CurPos - m_LastPos).magnitude > MDragMinDelta)
        {
            // The z sign of the cross product gives the turn direction and the acos of the dot
            // gives 0 to 180 degrees; last (1,0) to current (0,1) gives z = 1 and acos(0), so +90.
            Vector3 cross_direction = Vector3.Cross(new Vector3(m_LastPos.x, m_LastPos.y, 0), new Vector3(m_CurPos.x, m_CurPos.y, 0));
            cross_direction = cross_direction.normalized;

            float rotateangle = (cross_direction.z > 0.0001f ? 1 : -1) * Mathf.Acos(Vector2.Dot(m_LastPos, m_CurPos)) * 180 / 3.14159f;
            m_UIRoatedAngle += rotateangle;
            // Wraps the shown angle by whole turns; 3700 gives loop 0 and becomes 3340, 4000 gives
            // loop 1 and becomes 3280, and negative values are handled the same way mirrored.
            if (Mathf.Abs(m_UIRoatedAngle) > 360 * 10)
            {
                if (m_UIRoatedAngle > 0.0001f)
                {
                    float curangle = m_UIRoatedAngle - 3600;
                    int loop = (int)curangle / 360;
                    m_UIRoatedAngle = m_UIRoatedAngle - (loop + 1) * 360;
                }
                else
                {
                    float curangle = Mathf.Abs(m_UIRoatedAngle);
                    float sub_degree = curangle - 3600;
                    int loop = (int)sub_degree / 360;
                    curangle = curangle - (loop + 1) * 360;
                    m_UIRoatedAngle = -curangle;
                }
            }
            m_ImageTrans.localEulerAngles = new Vector3(0, 0, m_UIRoatedAngle);
            m_LastPos = m_CurPos;
            // The steering value is the negated fraction of m_MaxAngle; +180 degrees with a
            // maximum of 360 gives turnAngle -0.5.
            m_RealRotateAngle = Mathf.Clamp(m_RealRotateAngle + rotateangle, -m_MaxAngle, m_MaxAngle);
            NFLSceneManager.player.turnAngle = Mathf.Clamp(-m_RealRotateAngle / m_MaxAngle, -1, 1);
        }
    }

    private void onEndDrag(GameObject obj, PointerEventData data)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (data.pointerId < 0)
            {
                return;
            }
        }
        Vector2 endPos = Vector2.zero;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_DragRegionTrans, data.position, null, out endPos);

        // Release centres the steering, but the wheel image keeps its current angle.
        NFLSceneManager.player.turnAngle = 0;

        this.m_CurPos = Vector2.zero;
        this.m_LastPos = Vector2.zero;
        m_RealRotateAngle = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Waits until the scene manager and the player exist before touching them.
        if (NFLSceneManager._instance != null)
        {
            if (NFLSceneManager.player != null)
            {
                // Runs once: it gives the ship speed 1 and tells listeners about it.
                if (m_IsFirstRun)
                {
                    m_IsFirstRun = false;
                    NFLSceneManager.player.objectSpeed = 1;
                    if (EventClass.OnDragUIPosChange != null)
                    {
                        EventClass.OnDragUIPosChange.Invoke(NFLSceneManager.player.objectSpeed);
                    }
                }
                // Drawing the ship at camera yaw minus ship yaw keeps it relative to the view;
                // camera 90 and ship 30 give 60.
                float shipdelta = UnityEngine.Camera.main.transform.eulerAngles.y -
                                   NFLSceneManager.player.transform.eulerAngles.y;
                this.m_ShipImageTrans.localEulerAngles = new Vector3(this.m_ShipImageTrans.localEulerAngles.x,
                    this.m_ShipImageTrans.localEulerAngles.y, shipdelta);
                this.m_BlueImageTrans.localEulerAngles = new Vector3(this.m_BlueImageTrans.localEulerAngles.x,
                    this.m_BlueImageTrans.localEulerAngles.y, UnityEngine.Camera.main.transform.eulerAngles.y);
            }
        }
    }
}
