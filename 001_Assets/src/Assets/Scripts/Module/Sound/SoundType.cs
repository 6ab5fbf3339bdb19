/*
 * Serializable sound categories with implicit values, where None is zero.
 */
using System;
using UnityEngine;
[Serializable]
public enum SoundType
{
	None,
	Bullet,
	Gun,
	Audio,
	Music,
	other
}
