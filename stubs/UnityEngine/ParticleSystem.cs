// Stand-in for UnityEngine.ParticleSystem and its emission module (Unity engine): it keeps its settings and whether it plays; no particles.
namespace UnityEngine
{
    /// <summary>
    /// Play and Stop only set isPlaying, on this system alone or by default on every ParticleSystem
    /// beneath it, inactive ones included; no particles exist.
    /// </summary>
    public class ParticleSystem : Component
    {
        internal bool m_EmissionEnabled = true;
        internal float m_EmissionRate = 10f;

        public bool isPlaying { get; private set; }
        public float duration { get; set; } = 5f;
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 5f;
        public float startSpeed { get; set; } = 5f;
        public Color startColor { get; set; } = Color.white;
        public float gravityModifier { get; set; }
        public float emissionRate { get { return m_EmissionRate; } set { m_EmissionRate = value; } }
        public bool enableEmission { get { return m_EmissionEnabled; } set { m_EmissionEnabled = value; } }
        public EmissionModule emission { get { return new EmissionModule(this); } }

        public void Play(bool withChildren = true) { foreach (ParticleSystem p in Systems(withChildren)) p.isPlaying = true; }
        public void Stop(bool withChildren = true) { foreach (ParticleSystem p in Systems(withChildren)) p.isPlaying = false; }
        public void Clear(bool withChildren = true) { }
        ParticleSystem[] Systems(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }

        public struct EmissionModule
        {
            readonly ParticleSystem m_System;

            internal EmissionModule(ParticleSystem system) { m_System = system; }

            public bool enabled { get { return m_System.m_EmissionEnabled; } set { m_System.m_EmissionEnabled = value; } }
            public MinMaxCurve rate { get { return new MinMaxCurve { curveMultiplier = m_System.m_EmissionRate }; } }
        }

        public struct MinMaxCurve
        {
            public float curveMultiplier { get; set; }
        }
    }
}
