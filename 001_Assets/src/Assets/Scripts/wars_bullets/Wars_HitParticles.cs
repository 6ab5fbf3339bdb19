/*
 * Moves a pooled hit effect to a point and turns its up axis to face a surface normal, then plays
 * every child particle system. After the longest child would finish, a coroutine hands the effect
 * back to HitParticlePoolSystem using its type and particleClass.
 */
using System.Collections;
using UnityEngine;

public class Wars_HitParticles : MonoBehaviour
{
    [HideInInspector]
    public HitParticlePoolSystem.HitParticleHitType type;
    [HideInInspector]
    public string particleClass;

    public void EmitParticlesWithPos(Vector3 pos)
    {
        EmitParticlesWithPos(pos, Vector3.up);
    }

    public void EmitParticlesWithPos(Vector3 pos, Vector3 normal)
    {
        transform.position = pos;
        transform.rotation = Quaternion.FromToRotation(Vector3.up, normal);
        float playTime = 0f;
        foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>(true))
        {
            particle.Play(false);
            // For example, a child with startDelay 0.2, duration 1 and startLifetime 1.5 needs 0.2
            // + 1.5 = 1.7 s; the largest such value across children becomes the return delay.
            playTime = Mathf.Max(playTime, particle.startDelay + Mathf.Max(particle.duration, particle.startLifetime));
        }
        StartCoroutine(BackToPool(playTime));
    }

    IEnumerator BackToPool(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (HitParticlePoolSystem.ins != null)
        {
            HitParticlePoolSystem.ins.ReturnToPool(type, particleClass, this);
        }
    }
}
