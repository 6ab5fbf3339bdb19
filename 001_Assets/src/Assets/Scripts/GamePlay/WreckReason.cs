/*
 * Wreck causes numbered from one: debuff, collision or shells.
 */
using UnityEngine;

public enum WreckReason
{
	Debuff = 1,
	Collision = 2,
	Shells = 3,
}
