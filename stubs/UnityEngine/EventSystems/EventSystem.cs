// Stand-in for UnityEngine.EventSystems.EventSystem (Unity uGUI): the current one (made when the scene has none), the selection (OnSelect when it changes, OnUpdateSelected each frame), the pointers over UI (set by Host.Pointer), and the UI raycast of a screen point against the raycast targets as on an overlay canvas.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        static EventSystem s_Current;
        internal readonly Dictionary<int, GameObject> m_Over = new Dictionary<int, GameObject>();

        public static EventSystem current
        {
            // When no event system is enabled this stub makes one, whereas Unity returns null.
            get { return s_Current != null ? s_Current : new GameObject("EventSystem").AddComponent<EventSystem>(); }
        }
        GameObject m_Selected;
        public GameObject currentSelectedGameObject
        {
            get { return m_Selected; }
            // Only OnSelect goes to the new object; unlike Unity's SetSelectedGameObject, the old
            // one gets no OnDeselect.
            internal set
            {
                if (m_Selected == value) return;
                m_Selected = value;
                if (value != null) foreach (ISelectHandler h in value.GetComponents<ISelectHandler>()) h.OnSelect(new BaseEventData(this));
            }
        }

        void OnEnable() { if (s_Current == null) s_Current = this; }
        void OnDisable() { if (s_Current == this) s_Current = null; }
        void Update()
        {
            if (m_Selected != null) foreach (IUpdateSelectedHandler h in m_Selected.GetComponents<IUpdateSelectedHandler>()) h.OnUpdateSelected(new BaseEventData(this));
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return m_Over.TryGetValue(pointerId, out GameObject go) && go != null;
        }

        /// <summary>
        /// Hits come in reverse order of the object tree, not sorted by canvas and depth as in
        /// Unity.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            var drawn = new List<Graphic>();
            foreach (GameObject root in Host.Player.Roots()) drawn.AddRange(root.GetComponentsInChildren<Graphic>());
            for (int i = drawn.Count - 1; i >= 0; i--)
                if (Hit(drawn[i], eventData.position)) raycastResults.Add(new RaycastResult { gameObject = drawn[i].gameObject });
        }

        static bool Hit(Graphic g, Vector2 screen)
        {
            if (!g.isActiveAndEnabled || !g.raycastTarget || !CanvasGroup.Allows(g.transform, c => c.blocksRaycasts)) return false;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(g.rectTransform, screen, null, out Vector2 p)) return false;
            Rect r = g.rectTransform.rect;
            return p.x >= r.x && p.x <= r.x + r.width && p.y >= r.y && p.y <= r.y + r.height;
        }
    }
}
