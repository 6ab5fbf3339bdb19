// Stand-in for UnityEngine.LODGroup (Unity engine): keeps its size.
namespace UnityEngine
{
    public class LODGroup : Component
    {
        public float size { get; set; } = 1f;
    }
}
