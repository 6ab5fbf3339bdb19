/*
 * Parses one row into WarsMailCfg: an ID, then Title and Content strings stored verbatim. Each row
 * must have exactly three cells, or the file path is logged.
 */
using System;
using UnityEngine;


namespace NorneDor
{
    public class WarsMailCfg : BaseCfg
    {
        public string Title;
        public string Content;

        public override void string2Item<T>(string path, T item, string[] str)
        {
            bool test = item is WarsMailCfg;
            if (!test)
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsMailCfg");
            }
            WarsMailCfg temp = item as WarsMailCfg;
            int index = 0;
            temp.ID = Convert.ToInt32(str[index++]);
            temp.Title = str[index++];
            temp.Content = str[index++];

            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
