/*
 * Parses one row of the random-choice package table into a WarsRandomPackageGoodsCfg. It reads the
 * same seven-column layout as WarsPackageGoodsCfg: ID, name, GoodsType, goods ID, minimum and
 * maximum quantity, then Rate. Any other column count logs the path.
 */
using System;

namespace NorneDor
{
	/// <summary>
    /// 《战区海军》随机选择类礼包发放的物品
	/// </summary>
	public class WarsRandomPackageGoodsCfg : BaseCfg
	{
		
		public string GoodsName;            //物品名
		/// <summary>
		/// 物品种类
		/// </summary>
		public GoodsType Type;			
	
		/// <summary>
		/// 物品编号
		/// </summary>
		public int GoodsID;
		
		/// <summary>
		/// 物品数量下限
		/// </summary>
		public int MinNum;                               
		
		/// <summary>
		/// 物品数量上限
		/// </summary>
		public int MaxNum;
		
		/// <summary>
        /// 1/Rate的概率掉落礼包
		/// </summary>
		public int Rate;
		
		
		public override void string2Item<T>( string path, T item, string[] str)
		{
			if (!(item is WarsRandomPackageGoodsCfg))
			{
				DebugHandler.LogError("错误:传的参数类型不是WarsRandomPackageGoodsCfg");
			}
			WarsRandomPackageGoodsCfg data = item as WarsRandomPackageGoodsCfg;
			
			int i = 0;
			data.ID = Convert.ToInt32(str[i++]);
			data.GoodsName = str[i++];
			// A plain integer cast, so a value with no GoodsType member still loads.
			data.Type = (GoodsType)Convert.ToInt32(str[i++]);
			data.GoodsID = Convert.ToInt32(str[i++]);
			data.MinNum = Convert.ToInt32(str[i++]);
			data.MaxNum = Convert.ToInt32(str[i++]);
			data.Rate = Convert.ToInt32(str[i++]);
			
			if (str.Length != i)
			{
				DebugHandler.LogError(path + "行列结构出错");
			}
		}
		
	}
}
