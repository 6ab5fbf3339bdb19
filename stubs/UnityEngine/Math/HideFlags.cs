// Stand-in for UnityEngine.HideFlags (Unity engine).
namespace UnityEngine
{
    [System.Flags] public enum HideFlags { HideInHierarchy = 1, DontSave = 52 }
}
