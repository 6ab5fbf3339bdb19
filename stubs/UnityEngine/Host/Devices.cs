// Stand-in for the device under the Unity player (Unity engine): the host presses keys, moves the mouse, touches and sizes the screen.
namespace UnityEngine.Host
{
    public static class Devices
    {
        public static void PressKey(KeyCode key) { Input.Press(key.ToString()); }
        public static void ReleaseKey(KeyCode key) { Input.Release(key.ToString()); }
        /// <summary>0 left, 1 right, 2 middle (the same as KeyCode.Mouse0...).</summary>
        public static void PressMouse(int button) { Input.Press("Mouse" + button); }
        public static void ReleaseMouse(int button) { Input.Release("Mouse" + button); }
        public static void MoveMouse(Vector3 position) { Input.mousePosition = position; }
        /// <summary>The fingers now on the screen (they stay until set again).</summary>
        public static void SetTouches(params Touch[] touches) { Input.s_Touches = (Touch[])touches.Clone(); }
        /// <summary>A raw axis value ("Mouse X", "Zoom Control", ...) until set again.</summary>
        public static void SetAxis(string name, float value) { Input.s_Axes[name] = value; }
        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
        /// <summary>Lets go of everything (a new start of the player, for tests).</summary>
        public static void Reset()
        {
            Input.s_Held.Clear(); Input.s_Released.Clear(); Input.s_Axes.Clear();
            Input.s_Touches = new Touch[0];
            Input.mousePosition = Vector3.zero;
            SetScreen(1280, 720);
        }
    }
}
