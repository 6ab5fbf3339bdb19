// Stand-in for UnityEngine.Bounds (Unity engine): an axis-aligned box.
namespace UnityEngine
{
    public struct Bounds
    {
        internal Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

        public Vector3 center { get; set; }
        public Vector3 size { get; set; }
    }
}
