// Stand-in for UnityEngine.RigidbodyConstraints (Unity engine).
namespace UnityEngine
{
    public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }
}
