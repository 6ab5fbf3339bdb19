// Stand-in for UnityEngine.Rendering.AmbientMode (Unity engine).
namespace UnityEngine.Rendering
{
    public enum AmbientMode { Trilight = 1 }
}
