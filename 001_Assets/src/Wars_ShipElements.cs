/*
 * A MonoBehaviour that holds inspector references to one ship's parts: gun mounts, rudders,
 * propellers, periscope, effects, fire-control rotators, anti-aircraft guns and renderer groups.
 * It has no logic of its own.
 */
using UnityEngine;
using SYRITRA_AntiAirGunPlacer = NFL_AntiAirGunPlacer;

public class ShipElements : MonoBehaviour
{
    public Transform[] gunPos;
    public Collider clickBox;
    public GameObject DetailParts;
    public Transform[] rudders;
    /// <summary>
    /// Propellers are split into two groups, so code that spins them can turn each group in its own
    /// direction.
    /// </summary>
    public Transform[] cwPropellers;
    public Transform[] acPropellers;
    public Transform[] hydroplane;
    public Transform periscopePos;
    public Wars_ShipParticles[] shipSteam;
    public ParticleSystem[] surfacePartS;
    /// <summary>
    /// The fire-control parts are RotatingObject components and turn on their own.
    /// </summary>
    public RotatingObject[] FCS;
    public SYRITRA_AntiAirGunPlacer[] AAguns;
    public GameObject ShipExplosion;
    public GameObject[] ShipFire;
    public Renderer[] ShipBodyRenderers;
    public MeshRenderer[] ShipRenderers;
    public MeshRenderer[] FSC_Renderers;
    public MeshRenderer[] Details_Renderers;
}
