// Stand-in for UnityEngine.Input (Unity engine): keys, mouse and touches as the host sets them (Host.Devices); "down"/"up" for the one frame after.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Press and Release date a key's down and up to the next frame, and never before its down, so
    /// GetKeyDown and GetKeyUp hold for one frame; touches turn Stationary after s_TouchFrame.
    /// </summary>
    public static class Input
    {
        internal static readonly Dictionary<string, int> s_Held = new Dictionary<string, int>();
        internal static readonly Dictionary<string, int> s_Released = new Dictionary<string, int>();
        internal static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        internal static Touch[] s_Touches = new Touch[0];
        internal static int s_TouchFrame;   // the frame the host's touches begin, move or end in: after it they are held still, or gone once ended

        public static Vector3 mousePosition { get; internal set; }
        public static bool anyKey { get { return s_Held.Count > 0; } }
        public static int touchCount { get { return Touches().Length; } }
        public static Touch[] touches { get { return Touches(); } }
        public static Touch GetTouch(int index) { return Touches()[index]; }

        public static bool GetKey(KeyCode key) { return s_Held.ContainsKey(key.ToString()); }
        public static bool GetKeyDown(KeyCode key) { return Down(key.ToString()); }
        public static bool GetKeyUp(KeyCode key) { return Up(key.ToString()); }
        public static bool GetMouseButton(int button) { return s_Held.ContainsKey("Mouse" + button); }
        public static bool GetMouseButtonDown(int button) { return Down("Mouse" + button); }
        public static bool GetMouseButtonUp(int button) { return Up("Mouse" + button); }
        /// <summary>
        /// An axis the host never set gives 0 here; Unity throws for one its Input Manager lacks.
        /// </summary>
        public static float GetAxisRaw(string axisName) { return s_Axes.TryGetValue(axisName, out float v) ? v : 0f; }

        static Touch[] Touches()
        {
            if (Time.frameCount <= s_TouchFrame) return (Touch[])s_Touches.Clone();
            return s_Touches.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                .Select(t => new Touch { fingerId = t.fingerId, position = t.position, phase = TouchPhase.Stationary }).ToArray();
        }

        static bool Down(string key) { return s_Held.TryGetValue(key, out int frame) && frame == Time.frameCount; }
        static bool Up(string key) { return s_Released.TryGetValue(key, out int frame) && frame == Time.frameCount; }

        internal static void Press(string key)
        {
            if (!s_Held.ContainsKey(key)) s_Held[key] = Time.frameCount + 1;
        }
        internal static void Release(string key)
        {
            if (!s_Held.TryGetValue(key, out int down)) return;
            s_Held.Remove(key);
            s_Released[key] = System.Math.Max(Time.frameCount + 1, down + 1);
        }
    }
}
