// Stand-in for UnityEngine.Material (Unity engine): keeps the shader properties set on it; draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();

        internal Material() { }
        internal Material(Material source)
        {
            name = source.name + " (Instance)";
            renderQueue = source.renderQueue;
            m_Properties = new Dictionary<string, object>(source.m_Properties);
        }

        /// <summary>
        /// Starts at 2000 here; Unity gives the shader's own queue until one is set.
        /// </summary>
        public int renderQueue { get; set; } = 2000;
        public void SetFloat(string name, float value) { m_Properties[name] = value; }
        public void SetColor(string name, Color value) { m_Properties[name] = value; }
        public void SetTexture(string name, Texture value) { m_Properties[name] = value; }
        public Texture GetTexture(string name) { return m_Properties.TryGetValue(name, out object v) ? v as Texture : null; }
    }
}
