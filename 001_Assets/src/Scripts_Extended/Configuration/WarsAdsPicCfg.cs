/*
 * Reads a two-column row into a WarsAdsPicCfg: the integer ID and the Value text. A row with more
 * than these two cells is still read, then logged as malformed by path.
 */
using System;

namespace NorneDor
{
    public class WarsAdsPicCfg : BaseCfg
    {
        public string Value;

        public WarsAdsPicCfg()
        {
        }

        override public void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is WarsAdsPicCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsAdsPicCfg");
            }

            WarsAdsPicCfg config = item as WarsAdsPicCfg;
            int index = 0;
            config.ID = System.Convert.ToInt32(str[index++]);
            config.Value = str[index++];//html路径
            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
