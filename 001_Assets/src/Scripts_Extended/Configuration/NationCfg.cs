/*
 * Reads a three-column row into a NationCfg: the integer ID, Name and Desc. Text cells are stored
 * as given. The final check logs any row whose length differs from the three columns consumed.
 */
using System;

namespace NorneDor
{
    public class NationCfg : BaseCfg
    {
        public string Name;
        public string Desc;

        public NationCfg()
        {
        }

        override public void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is NationCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是NationCfg");
            }

            NationCfg config = item as NationCfg;
            int index = 0;
            config.ID = System.Convert.ToInt32(str[index++]);
            config.Name = str[index++];
            config.Desc = str[index++];

            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
