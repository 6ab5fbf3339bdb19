/*
 * Parses a two-column row, an integer ID and a name, into a WarsPartTypeCfg. Any other column
 * count logs the path.
 */
using UnityEngine;
using System;

namespace NorneDor
{
	/// <summary>
    /// 战区海军 零件
	/// </summary>
	public class WarsPartTypeCfg : BaseCfg
	{
		/// <summary>
        /// 零件名称
		/// </summary>
        public string Name;  
        
        
		public override void string2Item<T>(string path, T item, string[] str)
		{
			if (!(item is WarsPartTypeCfg))
			{
				DebugHandler.LogError("错误:传的参数类型不是WarsPartTypeCfg");
			}

            WarsPartTypeCfg data = item as WarsPartTypeCfg;
			
			int i = 0;
			data.ID = Convert.ToInt32(str[i++]);
			data.Name = str[i++];
			if (str.Length != i)
			{
				DebugHandler.LogError(path + "行列结构出错");
			}
		}
	}
}
