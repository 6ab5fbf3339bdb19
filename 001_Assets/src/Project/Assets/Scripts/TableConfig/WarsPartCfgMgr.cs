using System;

namespace NorneDor
{
	/// <summary>
    /// 《战区海军》零件
	/// </summary>
	public class WarsPartCfg : BaseCfg
	{
		public int PartPosID;                           //零件位置枚举编号
		
		public int PartType;                    //零件类型

		public int PartSet;                     //零件套装ID

		public bool IsSkill;                   //是否是技能零件
		
		/// <summary>
        /// 1 战期属性
        /// 2 战斗属性
        /// 3 大和属性
        /// 4 射击方式
        /// 5 货柜零件 
        /// 6 增益技能
        /// 7 海域增益技能
        /// 8 发射架变更零件
		/// </summary>
		public int PropertyType;	

		/// <summary>
		/// 当 propertytype 为 5 的时候 表示一个货柜打开后给予的奖励礼包的 id
        /// 当 propertytype 为 6 的时候 表示一个增益技能类型的id
        /// 当 propertytype 为 7 的时候 表示一个海域增益技能类型的id
        /// 当 propertytype 为 8 的时候 表示一个发射架变更类型的id
		/// </summary>
		public string PropertyValue;				
		
		/// <summary>
        /// 需要解锁该零件所在位置的军衔等级
		/// </summary>
		public int RequiredNationLv;		
		
		/// <summary>
        /// 安装零件的游戏币价格
		/// </summary>
		public int InstallNormalPrice;			
		
		/// <summary>
        /// 安装零件获得的开发点
		/// </summary>
		public int DevelopExp;
		
		/// <summary>
        /// 解锁零件的金钱价格
		/// </summary>
		public int UnlockGoldPrice;

        /// <summary>
        /// 零件加成率
        /// </summary>
        public float ExtraRate;
		
		
		public string PartName;
		public string Icon;					
		public string Desc;					

		
		/// <summary>
		/// Fifteen columns in field order, from ID through Desc. A different count is logged as a
		/// layout error for path.
		/// </summary>
		public override void string2Item<T>( string path, T item, string[] str)
		{
			if (!(item is WarsPartCfg))
			{
				DebugHandler.LogError("错误:传的参数类型不是WarsPartCfg");
			}
			WarsPartCfg data = item as WarsPartCfg;
			
			int i = 0;
			data.ID = Convert.ToInt32(str[i++]);
			data.PartPosID      = Convert.ToInt32(str[i++]);
			data.PartType = Convert.ToInt32(str[i++]);
			data.PartSet = Convert.ToInt32(str[i++]);
            // Only a cell of exactly 1 gives true. 0, 2 or any other number gives false, and a
            // non-number throws.
            data.IsSkill = 1 == Convert.ToInt32(str[i++]);
			data.PropertyType = Convert.ToInt32(str[i++]);
			// Kept as a raw string because its meaning depends on PropertyType. Callers must read
			// it according to that type.
			data.PropertyValue = str[i++];
			
			data.RequiredNationLv = Convert.ToInt32(str[i++]);
			data.InstallNormalPrice = Convert.ToInt32(str[i++]);
			data.DevelopExp = Convert.ToInt32(str[i++]);
			data.UnlockGoldPrice = Convert.ToInt32(str[i++]);
			// Convert.ToSingle uses the current culture's decimal separator, so a cell like "0.5"
			// depends on the machine locale.
			data.ExtraRate = Convert.ToSingle(str[i++]);
			data.PartName = str[i++];
			data.Icon = str[i++];
			data.Desc = str[i++];
			
			if (str.Length != i)
			{
				DebugHandler.LogError(path + "行列结构出错");
			}
		}
	}
}
