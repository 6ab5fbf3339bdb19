/*
 * Holds emission, speed, lifetime and transparency ranges for a ship's particle system. backToList
 * stops emission and deactivates the object.
 */
using UnityEngine;

public class Wars_ShipParticles : MonoBehaviour
{
    public ParticleSystem wParticles;
    public float minEmit;
    public float maxEmit;
    public float emitDiff;
    public float minSpeed;
    public float speedDiff;
    public float minLife;
    public float maxLife;
    public float liftDiff;
    public float minTransparent;
    public float transDiff;

    public void backToList()
    {
        wParticles.emissionRate = 0;
        gameObject.SetActive(false);
    }
}
