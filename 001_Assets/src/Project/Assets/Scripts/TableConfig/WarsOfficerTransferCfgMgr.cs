/*
 * Parses one row of the officer transfer cost table: the goods type, goods ID and quantity needed
 * for a transfer, keyed by the row ID. A row must have exactly four columns, or the path is
 * logged.
 */
using System;

namespace NorneDor
{
    /// <summary>
    /// 《战区海军》船员转职所花费的物品
    /// </summary>
    public class WarsOfficerTransferCfg : BaseCfg
    {
        /// <summary>
        /// 物品种类
        /// </summary>
        public GoodsType Type;			
	
        /// <summary>
        /// 物品编号
        /// </summary>
        public int GoodsID;                               
        
        /// <summary>
        /// 转职需要物品数量
        /// </summary>
        public int Number;

        public override void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is WarsOfficerTransferCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsOfficerTransferCfg");
            }
            WarsOfficerTransferCfg data = item as WarsOfficerTransferCfg;

            int i = 0;
            data.ID = Convert.ToInt32(str[i++]);
            // The cast has no range check, so an integer with no GoodsType member still loads as
            // that raw value.
            data.Type = (GoodsType)Convert.ToInt32(str[i++]);
            data.GoodsID = Convert.ToInt32(str[i++]);
            data.Number = Convert.ToInt32(str[i++]);

            if (str.Length != i)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }

    }
}
