// Stand-in for UnityEngine.Camera (Unity engine): keeps its settings, maps world to screen by a plain pinhole (or orthographic) projection; draws nothing.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        float? m_Aspect;

        /// <summary>
        /// Only the tag is checked here, where Unity's Camera.main also requires the camera to be
        /// enabled.
        /// </summary>
        public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); } }

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float aspect { get { return m_Aspect ?? (float)Width / Height; } set { m_Aspect = value; } }
        public RenderTexture targetTexture { get; set; }
        public Color backgroundColor { get; set; }
        public CameraClearFlags clearFlags { get; set; }
        public int cullingMask { get; set; } = -1;
        public float depth { get; set; }

        int Width { get { return targetTexture != null ? targetTexture.m_Width : Screen.width; } }
        int Height { get { return targetTexture != null ? targetTexture.m_Height : Screen.height; } }

        Vector2 Scale(float z)
        {
            float halfHeight = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
            return new Vector2(Width * 0.5f / (halfHeight * aspect), Height * 0.5f / halfHeight);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 s = Scale(v.z);
            return new Vector3(Width * 0.5f + v.x * s.x, Height * 0.5f + v.y * s.y, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector2 s = Scale(position.z);
            var v = new Vector3((position.x - Width * 0.5f) / s.x, (position.y - Height * 0.5f) / s.y, position.z);
            return transform.position + transform.rotation * v;
        }
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = WorldToScreenPoint(position);
            return new Vector3(p.x / Width, p.y / Height, p.z);
        }
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(origin, orthographic ? transform.forward : origin - transform.position);
        }
        public Ray ViewportPointToRay(Vector3 position) { return ScreenPointToRay(new Vector3(position.x * Width, position.y * Height, position.z)); }
    }
}
