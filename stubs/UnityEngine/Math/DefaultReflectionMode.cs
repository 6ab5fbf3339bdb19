// Stand-in for UnityEngine.Rendering.DefaultReflectionMode (Unity engine).
namespace UnityEngine.Rendering
{
    public enum DefaultReflectionMode { Custom = 1 }
}
