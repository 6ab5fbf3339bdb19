/*
 * Reads a five-column row into a StoreGroupCfg: the integer ID, Name, IconNameY, IconNameN, and a
 * flag column. IsShowFlag is true only when that cell converts to exactly 1. Values such as 0, 2
 * or -1 all give false, and a non-numeric cell throws.
 */
using System;

namespace NorneDor
{
    public class StoreGroupCfg : BaseCfg
    {
        public string Name;
        public string IconNameY;
        public string IconNameN;
        public bool IsShowFlag;

        public StoreGroupCfg()
        {
        }

        override public void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is StoreGroupCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是StoreGroupCfg");
            }

            StoreGroupCfg config = item as StoreGroupCfg;
            int index = 0;
            config.ID = System.Convert.ToInt32(str[index++]);
            config.Name = str[index++];
            config.IconNameY = str[index++];
            config.IconNameN = str[index++];
            config.IsShowFlag = (1 == System.Convert.ToInt32(str[index++]));

            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
