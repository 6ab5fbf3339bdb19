/// <summary>
/// Battle option keys with explicit values from 0 to 5.
/// </summary>
public enum BattleSettings
{
	NotSlowDown = 0,
	UsePreAim = 1,
	BuffPerformance = 2,
	FullSight = 3,
	DisplayHP = 4,
	AimingAssist = 5,
}
