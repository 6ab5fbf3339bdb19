// Stand-in for UnityEngine.UI.Slider (Unity uGUI): value is kept within min and max and raises onValueChanged when it changes; a finger put
// down on it moves the value to where it lands along it (left to right).
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float m_MinValue;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] float m_Value;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value); } }
        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value); } }
        public float value { get { return m_Value; } set { Set(value); } }

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            RectTransform area = (RectTransform)transform;
            if (IsInteractable() && RectTransformUtility.ScreenPointToLocalPointInRectangle(area, eventData.position, null, out Vector2 at))
                value = Mathf.Lerp(m_MinValue, m_MaxValue, (at.x - area.rect.x) / area.rect.width);
        }

        void Set(float input)
        {
            float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (m_Value == v) return;
            m_Value = v;
            onValueChanged.Invoke(v);
        }
    }
}
