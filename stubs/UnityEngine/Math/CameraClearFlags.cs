// Stand-in for UnityEngine.CameraClearFlags (Unity engine).
namespace UnityEngine
{
    public enum CameraClearFlags { Color = 2 }
}
