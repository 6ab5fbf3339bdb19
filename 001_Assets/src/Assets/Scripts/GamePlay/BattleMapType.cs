/*
 * Land aliases Ship, so both have value zero, and Plane is one.
 */
using UnityEngine;
	public enum BattleMapType
	{
		Ship,  //默认出战方位计算规则
		Plane,
		Land = Ship,
	}
