// Stand-in for UnityEngine.KeyCode (Unity engine).
namespace UnityEngine
{
    public enum KeyCode { Escape = 27, Space = 32, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, J = 106, R = 114, T = 116, LeftAlt = 308, Mouse1 = 324 }
}
