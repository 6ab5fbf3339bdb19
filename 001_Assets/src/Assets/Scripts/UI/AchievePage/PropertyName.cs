using UnityEngine;
	public enum PropertyName
	{
        /// <summary>
        /// Zero is unused, so a default PropertyName matches no member.
        /// </summary>
        DeathRate = 1,
        ReloadRateAll = 2,/// 全向主炮装填（所有炮塔同时开火）
        AccuracyMainGun = 3,
        TurnRateMainGun=4,
        MoveSpeed=5,   /// 恒速度
		Acceleration=6,
        Stability=7, /// 稳定性
		Morale = 8, /// 士气
		MaxTurn = 9, /// 军舰最大转速
		Maneuverability = 10, /// 机动性
		/// <summary>
		/// From here values are implicit, continuing from 10, so MaxHP is 11.
		/// </summary>
		MaxHP,
		ArmorHP,   /// 装甲血量
		Repair, /// 维修
		SightRange, /// 视野
        RangeMainGun,/// 射程
		PumpRate,  /// 最大排水量
		ExtinguishRate,  /// 最大灭火量
		Sonar,    /// 声纳值
		ReduceFlooding,  /// 减少进水时间百分比
		ReduceOnFire, /// 减少火焰时间百分比
		RangeTorp, /// 鱼雷射程
		ReloadRateMainGun, // 主炮装填
		ReloadRateSubGun, /// 副炮装填
		ReloadRateTorp, /// 鱼雷装填
		Conceal, // 隐蔽
		MainGunDmg,  // 主炮伤害
		TorpDmg, /// 鱼雷伤害
		AntisubDmg, /// 反潜伤害
        Displacement,//排水量
		ScoreRank, // 评分评级

		/// <summary>
		/// Blank lines leave numbering unbroken; this is 31, after ScoreRank at 30.
		/// </summary>
		ArmorStrength, //装甲

		Acceleration_reaction_time, //战舰加速反应时间

		Steering_reaction_time, //战舰转向反应时间

		Artillery_fire_rate,//舰炮射速

		Fire_time,//火焰燃烧时间

		Armor_piercing_action,//穿甲作用

		Water_bomb_incidence,//炸弹近失判定

		Torpedo_speed,//鱼雷航速

		Torpedo_launcher_rotates_speed,//鱼雷发射器转向角速度

		Torpedo_feed_rate,//鱼雷发射进给时间

		Torpedo_time,//鱼雷燃烧时间

		Telescope_ratio,//望远镜距离差值比例

		Absolute_detection_range,//绝对探测范围

		Air_defense_vision,

		Reverse_acceleration,//反向加速度

		Turning_point_to_force,//转向力矩

		Turning_resistance,//转向阻力

		Torpedoes,//损坏等级鱼雷

		Suffered_from_High_explosive_damage,//受高爆弹伤害

		Wear_armor_damage,//穿甲弹伤害

		Suffered_from_Wear_armor_damage,//受穿甲弹伤害

		Deputy_range,//强制存活距离

		Steering_gear_damage_rate,//方向舵损坏概率

		Engine_damage_rate,	//引擎口径损坏概率

		Weapon_damage_rate,//武装损坏概率

		Ammunition_explode_rate,//引爆弹药概率

		/// <summary>
		/// Last value is 57; inserting a member above shifts every later number.
		/// </summary>
		Ammunition_explode_damage,//引爆弹药时伤害
	}
