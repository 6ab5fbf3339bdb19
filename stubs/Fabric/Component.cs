// Stand-in for Fabric.Component (Fabric audio): a sound component that plays nothing, so it has no length and does not loop.
namespace Fabric
{
    public class Component : UnityEngine.MonoBehaviour
    {
        public bool IsLooped() { return false; }

        public float GetLength() { return 0f; }

        public void SetComponentActive(bool isActive) { }
    }
}
