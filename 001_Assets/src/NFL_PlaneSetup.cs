/*
 * Holds setup data for a plane prefab: animated parts, stages, propeller tuning, and weapon, fuel
 * tank and machine-gun objects, with hidden fields for their positions, angles and parents. On
 * Awake, it detaches the water-hit, fire and explosion particle systems from the plane, hides them
 * from the hierarchy and deactivates them. After that, these effects no longer follow the plane's
 * transform.
 */
using System;
using UnityEngine;

public class NFL_PlaneSetup : NFL_AireolObjectAnimationSetUp
{
	/// <summary>
	/// Groups one weapon's objects. The hidden arrays, named to pair with Weapon and WeaponObject,
	/// are not set in this class and do not appear in the Inspector.
	/// </summary>
	[Serializable]
	public class PlaneWeapon
	{
		public int WeaponID;

		public GameObject[] Weapon;

		[HideInInspector]
		public Vector3[] pos;

		[HideInInspector]
		public Vector3[] angle;

		[HideInInspector]
		public Transform[] parent;

		public GameObject[] WeaponObject;

		[HideInInspector]
		public Vector3[] obj_parentPos;

		[HideInInspector]
		public Vector3[] obj_parentAngle;

		[HideInInspector]
		public Vector3[] obj_rootPos;

		[HideInInspector]
		public Vector3[] obj_rootRot;

		[HideInInspector]
		public Transform[] obj_parent;
	}

	public NFL_AireolObjectAnimationSetUp.NFL_PlaneAnimatedPart[] AnimatedParts;

	public NFL_AireolObjectAnimationSetUp.NFL_PlaneStage[] PlaneStages;

	public Transform PropellorModel;

	public Transform PropellorBlur;

	public float PropellorMaxSpeed = 30f;

	public float PropellorBlurSpeed = 25f;

	public float PropellorAccel = 0.3f;

	public float FlyingStageSpeed = 120f;

	public GameObject FuelTankObj;

	[HideInInspector]
	public Vector3 FuekTankPos;

	[HideInInspector]
	public Vector3 FuekTankAngle;

	[HideInInspector]
	public Transform FuekTankParent;

	public GameObject MachineGun;

	[HideInInspector]
	public Vector3 mgPos;

	[HideInInspector]
	public Vector3 mgAngle;

	[HideInInspector]
	public Transform mgParent;

	public PlaneWeapon[] Weapons;

	public ParticleSystem HitWater;

	public ParticleSystem OnFire;

	[HideInInspector]
	public Vector3 firePos;

	public ParticleSystem Explosion;

	[HideInInspector]
	public Vector3 explosionPos;

	public void Awake()
	{
		Initialize();
	}

	/// <summary>
	/// Each effect is handled only when it is assigned. Because the method is public it can run
	/// again, and reparenting an object that is already detached to null changes nothing.
	/// </summary>
	public void Initialize()
	{
		if (HitWater != null)
		{
			HitWater.gameObject.transform.SetParent(null);
			// HideInHierarchy keeps the detached effect out of the Hierarchy window, and
			// SetActive(false) leaves it dormant until something re-enables it.
			HitWater.gameObject.hideFlags = HideFlags.HideInHierarchy;
			HitWater.gameObject.SetActive(false);
		}
		if (OnFire != null)
		{
			OnFire.gameObject.transform.SetParent(null);
			OnFire.gameObject.hideFlags = HideFlags.HideInHierarchy;
			OnFire.gameObject.SetActive(false);
		}
		if (Explosion != null)
		{
			Explosion.gameObject.transform.SetParent(null);
			Explosion.gameObject.hideFlags = HideFlags.HideInHierarchy;
			Explosion.gameObject.SetActive(false);
		}
	}
}
