/*
 * Reads a three-column row into a MoneyCfg: the integer ID, Name and RewardIconName, in that
 * order. A running index consumes the columns, so the final length check catches rows that carry
 * more cells than were read.
 */
using System;

namespace NorneDor
{
    public class MoneyCfg : BaseCfg
    {
        public string Name;
        public string RewardIconName;
        public MoneyCfg()
        {
        }

        override public void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is MoneyCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是MoneyCfg");
            }

            MoneyCfg config = item as MoneyCfg;
            int index = 0;
            config.ID = System.Convert.ToInt32(str[index++]);
            config.Name = str[index++];
            config.RewardIconName = str[index++];

            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
