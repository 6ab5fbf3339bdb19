// Stand-in for a finger on the screen (Unity's touch input module): a tap, a drag or typing on a named object, its events delivered as Unity's EventSystem delivers them.
using System;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.Host
{
    public static class Pointer
    {
        static PointerEventData s_Held;
        static GameObject s_HeldOn;
        static bool s_Touching;
        static Vector2 s_Middle;
        const float DragThreshold = 10f;   // pixels, Unity's EventSystem.pixelDragThreshold

        /// <summary>Taps the object: enter, down, up, click, exit. False when the tap cannot land on it.</summary>
        public static bool Click(GameObject target) { return Down(target) && Release(); }

        /// <summary>Puts the finger down on the object (enter, down) and keeps it there until Release, a touch held still at its middle, or
        /// offset pixels from it (Host.Devices.PutFinger). False when it cannot land on it.</summary>
        public static bool Press(GameObject target, Vector2 offset = default)
        {
            if (!Down(target, offset)) return false;
            Devices.PutFinger(s_Held.position);
            s_Touching = true;
            return true;
        }

        /// <summary>Moves the finger put down by Press to offset pixels from the middle it was put down by. Once it has gone Unity's drag
        /// threshold from where it was put down, the drag handler above that object is sent begin drag (the down cancelled when another object
        /// took it), then a drag at each move; Release ends the drag. False when none is down.</summary>
        public static bool Move(Vector2 offset)
        {
            PointerEventData data = s_Held;
            if (data == null) return false;
            Vector2 to = s_Middle + offset;
            data.delta = to - data.position;
            data.position = to;
            if (s_Touching) Devices.MoveFinger(to, data.delta);
            if (data.pointerDrag == null || data.delta.magnitude == 0f) return true;   // Unity drags a pointer that moved
            if (!data.dragging && (to - data.pressPosition).magnitude >= DragThreshold)
            {
                Send<IBeginDragHandler>(data.pointerDrag, h => h.OnBeginDrag(data));
                data.dragging = true;
            }
            if (!data.dragging) return true;
            if (data.pointerPress != data.pointerDrag)
            {
                Send<IPointerUpHandler>(data.pointerPress, h => h.OnPointerUp(data));
                data.pointerPress = null;
            }
            Send<IDragHandler>(data.pointerDrag, h => h.OnDrag(data));
            return true;
        }

        static bool Down(GameObject target, Vector2 offset = default)
        {
            if (!Reachable(target)) return false;
            EventSystem es = EventSystem.current;
            RectTransform rt = (RectTransform)target.transform;
            Rect r = rt.rect;
            s_Middle = rt.TransformPoint(new Vector3(r.x + r.width / 2f, r.y + r.height / 2f, 0f));
            Vector2 at = s_Middle + offset;
            var data = new PointerEventData(es) { pointerId = 0, position = at, pressPosition = at, clickCount = 1 };
            es.m_Over[0] = target;
            if (HandlerOf<Selectable>(target) != es.currentSelectedGameObject) es.currentSelectedGameObject = null;
            for (Transform t = target.transform; t != null; t = t.parent) Send<IPointerEnterHandler>(t.gameObject, h => h.OnPointerEnter(data));
            data.pointerPress = SendUp<IPointerDownHandler>(target, h => h.OnPointerDown(data)) ?? HandlerOf<IPointerClickHandler>(target);
            data.pointerDrag = HandlerOf<IDragHandler>(target);
            s_Held = data;
            s_HeldOn = target;
            return true;
        }

        /// <summary>Lifts the finger put down by Press: up, click, end drag, exit. False when none is down.</summary>
        public static bool Release()
        {
            PointerEventData data = s_Held;
            if (data == null) return false;
            s_Held = null;
            if (s_Touching) Devices.LiftFinger(data.position);
            s_Touching = false;
            GameObject target = s_HeldOn, press = data.pointerPress;
            Send<IPointerUpHandler>(press, h => h.OnPointerUp(data));
            if (press != null && press == HandlerOf<IPointerClickHandler>(target)) Send<IPointerClickHandler>(press, h => h.OnPointerClick(data));
            data.pointerPress = null;
            if (data.dragging) Send<IEndDragHandler>(data.pointerDrag, h => h.OnEndDrag(data));
            data.dragging = false;
            SendUp<IPointerExitHandler>(target, h => h.OnPointerExit(data));
            EventSystem.current.m_Over.Remove(0);
            return true;
        }

        /// <summary>Types into the object's InputField: onValueChanged for each key, then onEndEdit. False when it can't take input.</summary>
        public static bool Type(GameObject target, string text)
        {
            InputField field = target == null ? null : target.GetComponent<InputField>();
            if (!Reachable(target) || field == null || !field.IsActive() || !field.IsInteractable()) return false;
            EventSystem.current.currentSelectedGameObject = target;
            field.Type(text ?? "");
            return true;
        }

        static bool Reachable(GameObject go)
        {
            if (go == null || !go.activeInHierarchy || !CanvasGroup.Allows(go.transform, g => g.blocksRaycasts)) return false;
            Graphic[] graphics = go.GetComponents<Graphic>();
            return graphics.Length == 0 || graphics.Any(g => g.isActiveAndEnabled && g.raycastTarget);
        }

        static T[] Handlers<T>(GameObject go)
        {
            return go == null ? new T[0] : go.GetComponents<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToArray();
        }
        static GameObject HandlerOf<T>(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent) if (Handlers<T>(t.gameObject).Length > 0) return t.gameObject;
            return null;
        }
        static bool Send<T>(GameObject go, Action<T> call)
        {
            T[] handlers = Handlers<T>(go);
            foreach (T h in handlers)
            {
                try { call(h); }
                catch (Exception e) { Player.Report(e); }
            }
            return handlers.Length > 0;
        }
        static GameObject SendUp<T>(GameObject go, Action<T> call)
        {
            for (Transform t = go.transform; t != null; t = t.parent) if (Send(t.gameObject, call)) return t.gameObject;
            return null;
        }
    }
}
