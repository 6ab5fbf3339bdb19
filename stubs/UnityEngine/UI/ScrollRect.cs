// Stand-in for UnityEngine.UI.ScrollRect (Unity uGUI): the normalized position is worked out from where the content lies in the viewport (as Unity does, without elasticity); a drag moves the content, and so does the vertical scrollbar.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [SerializeField] RectTransform m_Content;
        [SerializeField] RectTransform m_Viewport;
        [SerializeField] Scrollbar m_VerticalScrollbar;

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public RectTransform viewport { get { return m_Viewport; } set { m_Viewport = value; } }
        public Scrollbar verticalScrollbar
        {
            get { return m_VerticalScrollbar; }
            set
            {
                if (m_VerticalScrollbar != null) m_VerticalScrollbar.onValueChanged.RemoveListener(SetVertical);
                m_VerticalScrollbar = value;
                if (m_VerticalScrollbar != null && isActiveAndEnabled) m_VerticalScrollbar.onValueChanged.AddListener(SetVertical);
            }
        }

        void OnEnable() { if (m_VerticalScrollbar != null) m_VerticalScrollbar.onValueChanged.AddListener(SetVertical); }
        void OnDisable() { if (m_VerticalScrollbar != null) m_VerticalScrollbar.onValueChanged.RemoveListener(SetVertical); }
        void SetVertical(float value) { verticalNormalizedPosition = value; }

        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; }
        }
        public float horizontalNormalizedPosition { get { return Get(0); } set { Set(0, value); } }
        public float verticalNormalizedPosition { get { return Get(1); } set { Set(1, value); } }

        RectTransform View { get { return m_Viewport != null ? m_Viewport : (RectTransform)transform; } }
        static float Min(RectTransform rt, int axis) { Rect r = rt.rect; return axis == 0 ? r.x : r.y; }
        static float Size(RectTransform rt, int axis) { Rect r = rt.rect; return axis == 0 ? r.width : r.height; }
        static float Pos(RectTransform rt, int axis) { return axis == 0 ? rt.anchoredPosition.x : rt.anchoredPosition.y; }

        float Get(int axis)
        {
            if (m_Content == null) return 0f;
            float contentMin = Pos(m_Content, axis) + Min(m_Content, axis), viewMin = Min(View, axis);
            float hidden = Size(m_Content, axis) - Size(View, axis);
            if (hidden <= 0f) return viewMin > contentMin ? 1f : 0f;
            return (viewMin - contentMin) / hidden;
        }
        void Set(int axis, float value)
        {
            if (m_Content == null) return;
            float hidden = Size(m_Content, axis) - Size(View, axis);
            float pos = Min(View, axis) - value * hidden - Min(m_Content, axis);
            Vector2 p = m_Content.anchoredPosition;
            m_Content.anchoredPosition = axis == 0 ? new Vector2(pos, p.y) : new Vector2(p.x, pos);
        }

        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData)
        {
            // The content moves by the raw screen delta on both axes, with no canvas scaling, axis
            // locks or clamping to the viewport, unlike Unity's drag.
            if (m_Content != null && IsActive()) m_Content.anchoredPosition += eventData.delta;
        }
        /// <summary>
        /// The drag stops at once on release here, while Unity's default inertia keeps the content
        /// moving and slows it down afterwards.
        /// </summary>
        public virtual void OnEndDrag(PointerEventData eventData) { }
    }
}
