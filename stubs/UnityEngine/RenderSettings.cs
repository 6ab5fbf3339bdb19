// Stand-in for UnityEngine.RenderSettings and DynamicGI (Unity engine): the scene's lighting settings, kept as set; nothing is lit.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public static class RenderSettings
    {
        public static Material skybox { get; set; }
        public static AmbientMode ambientMode { get; set; }
        public static Color ambientSkyColor { get; set; }
        public static Color ambientEquatorColor { get; set; }
        public static Color ambientGroundColor { get; set; }
        public static bool fog { get; set; }
        public static Color fogColor { get; set; }
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
        public static DefaultReflectionMode defaultReflectionMode { get; set; }
        public static Cubemap customReflection { get; set; }
    }

    public static class DynamicGI
    {
        public static bool synchronousMode { get; set; }
        /// <summary>
        /// Does nothing here; in Unity it updates the environment lighting.
        /// </summary>
        public static void UpdateEnvironment() { }
    }
}
