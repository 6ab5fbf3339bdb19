// Stand-in for UnityEngine.RenderTextureFormat (Unity engine).
namespace UnityEngine
{
    public enum RenderTextureFormat { ARGB32 = 0 }
}
