/*
 * Reads a two-column row into a ServerRegionCfg: the integer ID and the Name text. A row with more
 * than two cells is still read, then reported by path.
 */
using System;

namespace NorneDor
{
    public class ServerRegionCfg : BaseCfg
    {
        public string Name;

        public ServerRegionCfg()
        {
        }

        override public void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is ServerRegionCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是ServerRegionCfg");
            }

            ServerRegionCfg config = item as ServerRegionCfg;
            int index = 0;
            config.ID = System.Convert.ToInt32(str[index++]);
            config.Name = str[index++];

            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
