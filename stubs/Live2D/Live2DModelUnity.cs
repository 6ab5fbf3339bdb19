// Stand-in for live2d.Live2DModelUnity (Live2D Cubism 2 SDK): a model that draws nothing and keeps the render mode set on it.
using UnityEngine;

namespace live2d
{
    public class Live2DModelUnity
    {
        private int _renderMode = Live2D.L2D_RENDER_DRAW_MESH_NOW;

        private Live2DModelUnity() { }

        public static Live2DModelUnity loadModel(byte[] buf) { return new Live2DModelUnity(); }

        public void setRenderMode(int renderMode) { _renderMode = renderMode; }

        public int getRenderMode() { return _renderMode; }

        public void setTexture(int textureNo, Texture2D texture) { }

        public void setLayer(int layer) { }

        public float getCanvasWidth() { return 0f; }

        public void setMatrix(Matrix4x4 matrix) { }

        public void update() { }

        public void draw() { }

        public void releaseModel() { }
    }
}
