// Stand-in for UnityEngine.Time (Unity engine): simulated time, one step per frame of the stand-in player loop.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            // Each step is a fixed interval, 1/30 s when no target frame rate is set, unlike
            // Unity, which measures real frame time.
            unscaledDeltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
            deltaTime = unscaledDeltaTime * timeScale;
            unscaledTime += unscaledDeltaTime;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
            frameCount++;
        }
        internal static void Reset()
        {
            time = unscaledTime = deltaTime = unscaledDeltaTime = timeSinceLevelLoad = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
