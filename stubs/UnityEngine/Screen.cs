// Stand-in for UnityEngine.Screen (Unity engine): a phone-like 1280x720 screen unless the host sets another (Host.Devices.SetScreen).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
    }
}
