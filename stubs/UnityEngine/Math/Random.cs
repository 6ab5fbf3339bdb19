// Stand-in for UnityEngine.Random (Unity engine).
namespace UnityEngine
{
    /// <summary>
    /// Draws from System.Random.Shared rather than Unity's own seedable generator.
    /// </summary>
    public static class Random
    {
        public static float value { get { return System.Random.Shared.Next(0x1000001) / (float)0x1000000; } }

        public static float Range(float min, float max) { return min + (max - min) * value; }

        public static int Range(int min, int max)
        {
            if (min == max) return min;
            return min < max ? min + System.Random.Shared.Next(max - min) : min - System.Random.Shared.Next(min - max);
        }
    }
}
