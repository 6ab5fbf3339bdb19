/*
 * Parses one row into WarsLvLimitCfg: ID, an integer LevelLimit and an ItemName string, three
 * cells in all. It logs the file path when the row length differs.
 */
using System;


namespace NorneDor
{
    public class WarsLvLimitCfg : BaseCfg
    {
        public int LevelLimit;
        public string ItemName;
        public override void string2Item<T>(string path, T item, string[] str)
        {
            bool test = item is WarsLvLimitCfg;
            if (!test)
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsLvLimitCfg");
            }
            WarsLvLimitCfg temp = item as WarsLvLimitCfg;
            int index = 0;
            temp.ID = Convert.ToInt32(str[index++]);

            temp.LevelLimit = Convert.ToInt32(str[index++]);
            temp.ItemName = str[index++];

            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
