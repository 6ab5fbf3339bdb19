/*
 * Five bullet kinds with implicit values, from HE at zero through DC at four.
 */
using UnityEngine;
using UnityEngine.EventSystems;

	public enum BulletType
	{
		HE,
		AP,
		AA,
		TP,
		DC
	}
