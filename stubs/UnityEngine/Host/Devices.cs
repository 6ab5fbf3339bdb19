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
        /// <summary>The fingers now on the screen, as they begin, move or end in the next frame; after it they are held still there, and those ended gone.</summary>
        public static void SetTouches(params Touch[] touches) { Input.s_Touches = (Touch[])touches.Clone(); Input.s_TouchFrame = Time.frameCount + 1; }
        /// <summary>A finger put down at position and held still until lifted; mouse button 0 goes with it, as Unity's Input.simulateMouseWithTouches has it.</summary>
        public static void PutFinger(Vector2 position) { SetTouches(new Touch { phase = TouchPhase.Began, position = position }); MoveMouse(position); PressMouse(0); }
        public static void MoveFinger(Vector2 position, Vector2 delta) { SetTouches(new Touch { phase = TouchPhase.Moved, position = position, deltaPosition = delta }); MoveMouse(position); }
        public static void LiftFinger(Vector2 position) { SetTouches(new Touch { phase = TouchPhase.Ended, position = position }); ReleaseMouse(0); }
        /// <summary>A raw axis value ("Mouse X", "Zoom Control", ...) until set again.</summary>
        public static void SetAxis(string name, float value) { Input.s_Axes[name] = value; }
        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
        /// <summary>Lets go of everything (a new start of the player, for tests).</summary>
        public static void Reset()
        {
            Input.s_Held.Clear(); Input.s_Released.Clear(); Input.s_Axes.Clear();
            Input.s_Touches = new Touch[0];
            Input.s_TouchFrame = 0;
            Input.mousePosition = Vector3.zero;
            SetScreen(1280, 720);
        }
    }
}
