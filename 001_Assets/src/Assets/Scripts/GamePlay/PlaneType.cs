using UnityEngine;
	public enum PlaneType
	{
		FT = 1,
		DB,
		TB,
		RP,
		LB
	}
	public enum PlaneWeaponType
	{
		NONE = 0,
		BM,//炸弹
		TP,//鱼雷
		RL,//火箭
		AC,//航炮
		EM,//放射器
		/// <summary>
		/// Fighter equals NONE, 0, so the two cannot be told apart at runtime.
		/// </summary>
		Fighter = NONE,
	}
