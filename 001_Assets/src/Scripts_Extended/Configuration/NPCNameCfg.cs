/*
 * Reads a two-column row into an NPCNameCfg: the integer ID and its Value text. Extra columns only
 * produce a logged error naming the path. Missing columns throw before that check.
 */
using System;

namespace NorneDor
{
    public class NPCNameCfg : BaseCfg
    {
        public string Value;

        public NPCNameCfg()
        {
        }

        override public void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is NPCNameCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是NPCNameCfg");
            }

            NPCNameCfg config = item as NPCNameCfg;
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
