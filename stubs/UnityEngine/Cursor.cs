// Stand-in for UnityEngine.Cursor (Unity engine): keeps whether the pointer is shown and locked.
namespace UnityEngine
{
    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }
}
