/*
 * Copies the world positions of each formation's slot transforms into a cached array per
 * formation, so the positions can be read later without touching the transforms.
 */
using System;
using UnityEngine;

public class NFL_PlaneFormation : MonoBehaviour
{
	[Serializable]
	public class FormationPos
	{
		public Transform[] Trans;

		[HideInInspector]
		public Vector3[] pos;
	}

	public FormationPos[] Formations;

	public void SetPos()
	{
		if (Formations == null)
		{
			return;
		}
		for (int i = 0; i < Formations.Length; i++)
		{
			if (Formations[i] != null && Formations[i].Trans != null)
			{
				// The cache is reallocated only when it is missing or its length differs from
				// Trans. Null slots keep their earlier value, or zero in a new array.
				if (Formations[i].pos == null || Formations[i].pos.Length != Formations[i].Trans.Length)
				{
					Formations[i].pos = new Vector3[Formations[i].Trans.Length];
				}
				for (int j = 0; j < Formations[i].Trans.Length; j++)
				{
					if (Formations[i].Trans[j] != null)
					{
						Formations[i].pos[j] = Formations[i].Trans[j].position;
					}
				}
			}
		}
	}
}
