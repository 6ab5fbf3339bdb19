/*
 * Reads a two-column row into a SecondNameCfg: the integer ID and the SecondName text. The ID must
 * be numeric for Convert.ToInt32, and the length check flags any extra cells.
 */
using System;

namespace NorneDor
{
    public class SecondNameCfg : BaseCfg
    {
        public string SecondName;

        public SecondNameCfg()
        {
        }

        override public void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is SecondNameCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是SecondNameCfg");
            }

            SecondNameCfg config = item as SecondNameCfg;
            int index = 0;
            config.ID = System.Convert.ToInt32(str[index++]);
            config.SecondName = str[index++];

            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
