// Stand-in for UnityEngine.Renderer, MeshRenderer, SpriteRenderer and TrailRenderer (Unity engine): they keep what is set, "visible" while enabled and active; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] Material m_Material;
        bool m_Instanced;

        [field: SerializeField] public bool enabled { get; set; } = true;
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        /// <summary>
        /// Bounds here have zero size at the transform's position, unlike Unity, where they enclose
        /// the drawn mesh or sprite.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        public Material sharedMaterial { get { return m_Material; } set { m_Material = value; m_Instanced = false; } }
        public Material material
        {
            get
            {
                if (!m_Instanced) { m_Material = m_Material == null ? new Material() : new Material(m_Material); m_Instanced = true; }
                return m_Material;
            }
            set { sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public Vector2 size { get; set; } = Vector2.one;
    }
}
