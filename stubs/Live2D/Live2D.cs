// Stand-in for live2d.Live2D (Live2D Cubism 2 SDK): the render-mode constants and init.
namespace live2d
{
    public static class Live2D
    {
        public const int L2D_RENDER_DRAW_MESH_NOW = 0;
        public const int L2D_RENDER_DRAW_MESH = 1;

        public static void init() { }
    }
}
