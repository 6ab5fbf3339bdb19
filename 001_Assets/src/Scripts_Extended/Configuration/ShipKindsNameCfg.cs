/*
 * Reads a two-column row into a ShipKindsNameCfg: the integer ID and its Value text. Too few cells
 * throw on the index, and too many produce a logged structure error.
 */
using System;

namespace NorneDor
{
    public class ShipKindsNameCfg : BaseCfg
    {
        public string Value;

        public ShipKindsNameCfg()
        {
        }

        override public void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is ShipKindsNameCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是ShipKindsNameCfg");
            }

            ShipKindsNameCfg config = item as ShipKindsNameCfg;
            int index = 0;
            config.ID = System.Convert.ToInt32(str[index++]);
            config.Value = str[index++];

            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
