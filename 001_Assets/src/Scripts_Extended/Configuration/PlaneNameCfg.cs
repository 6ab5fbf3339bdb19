/*
 * Reads a two-column row into a PlaneNameCfg: the integer ID and the Name text. A row longer than
 * two cells is logged as malformed after both fields are set.
 */
using System;

namespace NorneDor
{
    public class PlaneNameCfg : BaseCfg
    {
        public string Name;

        public PlaneNameCfg()
        {
        }

        override public void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is PlaneNameCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是PlaneNameCfg");
            }

            PlaneNameCfg config = item as PlaneNameCfg;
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
