/*
 * Reads a three-column row into a TechTreeNationGridCfg, where all three cells are integers: the
 * ID, VLayoutTop and VLayoutBottom. Every cell goes through Convert.ToInt32, so an empty or
 * non-numeric cell throws. A row longer than three cells is logged as malformed.
 */
using System;

namespace NorneDor
{
    public class TechTreeNationGridCfg : BaseCfg
    {
        public int VLayoutTop;
        public int VLayoutBottom;

        public TechTreeNationGridCfg()
        {
        }

        override public void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is TechTreeNationGridCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是TechTreeNationGridCfg");
            }

            TechTreeNationGridCfg config = item as TechTreeNationGridCfg;
            int index = 0;
            config.ID = System.Convert.ToInt32(str[index++]);
            config.VLayoutTop = System.Convert.ToInt32(str[index++]);
            config.VLayoutBottom = System.Convert.ToInt32(str[index++]);

            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
