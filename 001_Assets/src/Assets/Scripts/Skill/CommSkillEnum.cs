/*
 * Skill kinds, battle modes and skill phases, where CanPlay is -1, plus a callback that reports
 * the remaining skill time.
 */
using System;
using UnityEngine;

public enum SkillType
{
	ActiveSkill = 1,
	PassiveSkill = 2,
}

public enum BattleMode
{
	None = -1,
	Mission = 1,
	PVP = 2,
}

public enum SkillPhase
{
	CanPlay = -1,
	Guid = 0,
	Keep = 1,
	CD = 2,
	Moment = 3,
}

public delegate void SkillTimeDelegate(float LeftTime);
