// Stand-in for UnityEngine.VerticalWrapMode (Unity engine).
namespace UnityEngine
{
    public enum VerticalWrapMode { Overflow = 1 }
}
