// Stand-in for UnityEngine.Texture, Texture2D, RenderTexture, Cubemap and Sprite (Unity engine): blank images that keep their size.
namespace UnityEngine
{
    public class Texture : Object
    {
        internal int m_Width = 64, m_Height = 64;
    }

    public class Texture2D : Texture { }

    public class Cubemap : Texture { }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { m_Width = width; m_Height = height; }
        public bool isPowerOfTwo { get; set; }
    }

    public class Sprite : Object { }
}
