using UnityEngine;
	/// <summary>
	/// Values run 0 to 5 implicitly, so insertion shifts every later member.
	/// </summary>
	public enum GunTypeShortForm
	{
        gun,//舰炮
        tpd,//鱼雷
        aaa,//高射炮
        asw,//深水炸弹
        stpd,//潜艇鱼雷
        wtpd,//废鱼雷
	}
