/*
 * Serializable bullet settings: path type, dropping force, three hit particle IDs, and particle
 * names for water, ship and mountain hits.
 */
using System;
using UnityEngine;

[Serializable]
public class Wars_BulletData
{
	public int pathType;

	[HideInInspector]
	public string name = string.Empty;

	public float droppingForce = 1f;

	public int[] hitParticlesID = new int[3];

	public string HitWaterParticle = string.Empty;

	public string HitShipParticle = string.Empty;

	public string HitMountainParticle = string.Empty;
}
