/*
 * Parses a two-column row, an integer ID and one float RandomValue, into a WarsRandomTableCfg. Any
 * other column count logs the path.
 */
using UnityEngine;
using System;

namespace NorneDor
{
    public class WarsRandomTableCfg : BaseCfg
    {
        /// <summary>
        /// 随机值
        /// </summary>
        public float RandomValue;


        public override void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is WarsRandomTableCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsMissionCfg");
            }
            WarsRandomTableCfg warsRandomTableCfg = item as WarsRandomTableCfg;

            int i = 0;
            warsRandomTableCfg.ID = Convert.ToInt32(str[i++]);
            // No culture argument is passed, so the decimal separator expected here follows the
            // current locale, unlike the invariant-culture floats in the mission table.
            warsRandomTableCfg.RandomValue = Convert.ToSingle(str[i++]);
            if (str.Length != i)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
	}
}
