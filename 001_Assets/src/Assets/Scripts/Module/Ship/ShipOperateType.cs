/*
 * Default aliases Button, so both hold value zero.
 */
using UnityEngine;
	public enum ShipOperateType
	{
		Button,
		RockingBar,//摇杆
		Rudder, //摆舵
		Default = Button,
	}
