// Stand-in for UnityEngine.PrimitiveType (Unity engine).
namespace UnityEngine
{
    public enum PrimitiveType { Cube = 3 }
}
