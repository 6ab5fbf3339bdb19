/*
 * Parses one row of the package contents table. After the ID come a goods name, a GoodsType, a
 * goods ID, a minimum and a maximum quantity, and an integer Rate, in that order. Seven columns
 * are expected, and any other count logs the path.
 */
using System;

namespace NorneDor
{
	/// <summary>
    /// 《战区海军》礼包发放的物品
	/// </summary>
	public class WarsPackageGoodsCfg : BaseCfg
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
         /// 与同一个礼包的其他物品的比例
		/// </summary>
		public int Rate;
		
		
		public override void string2Item<T>( string path, T item, string[] str)
		{
			if (!(item is WarsPackageGoodsCfg))
			{
				DebugHandler.LogError("错误:传的参数类型不是WarsPackageGoodsCfg");
			}
			WarsPackageGoodsCfg data = item as WarsPackageGoodsCfg;
			
			int i = 0;
			data.ID = Convert.ToInt32(str[i++]);
			data.GoodsName = str[i++];
			// The type column is cast straight from an integer, so a value with no GoodsType
			// member still loads.
			data.Type = (GoodsType)Convert.ToInt32(str[i++]);
			data.GoodsID = Convert.ToInt32(str[i++]);
			data.MinNum = Convert.ToInt32(str[i++]);
			// MinNum and MaxNum are stored exactly as read; this method does not compare them with
			// each other.
			data.MaxNum = Convert.ToInt32(str[i++]);
			data.Rate = Convert.ToInt32(str[i++]);
			
			if (str.Length != i)
			{
				DebugHandler.LogError(path + "行列结构出错");
			}
		}
		
	}
}
