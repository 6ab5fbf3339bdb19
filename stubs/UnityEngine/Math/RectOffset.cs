// Stand-in for UnityEngine.RectOffset (Unity engine): the padding of a layout group.
namespace UnityEngine
{
    public class RectOffset
    {
        public int left { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
    }
}
