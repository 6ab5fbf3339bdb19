/*
 * Parses a three-column row into a WarsScrollBar: an integer ID, a description string and an
 * integer Weight. The end check logs the path when the row has any other column count.
 */
using System;
namespace NorneDor
{
    /// <summary>
    /// 《战区海军》拉弓配置
    /// </summary>
    public class WarsScrollBar:BaseCfg
    {
        public string Desc;
        public int Weight;
        public override void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is WarsScrollBar))
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsScrollBar");
            }
            WarsScrollBar warsScrollBar = item as WarsScrollBar;
            int i = 0;
            warsScrollBar.ID = Convert.ToInt32(str[i++]);
            warsScrollBar.Desc = str[i++];
            warsScrollBar.Weight = Convert.ToInt32(str[i++]);
            if (str.Length != i)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
       }
    }
