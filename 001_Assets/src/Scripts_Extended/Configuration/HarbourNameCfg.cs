/*
 * Reads a two-column row into a HarbourNameCfg: the integer ID, then Value as raw text. A short
 * row throws on indexing, while a row with extra columns is read and then reported by path.
 */
using System;

namespace NorneDor
{
    public class HarbourNameCfg : BaseCfg
    {
        public string Value;

        public HarbourNameCfg()
        {
        }

        override public void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is HarbourNameCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是HarbourNameCfg");
            }

            HarbourNameCfg config = item as HarbourNameCfg;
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
