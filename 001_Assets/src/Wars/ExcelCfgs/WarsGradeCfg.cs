/*
 * Parses one grade row into WarsGradeCfg: an ID followed by four integer experience values for
 * player, nation, fleet and officer, in that column order. The row must have exactly five cells,
 * or the file path is logged.
 */
using System;


namespace NorneDor
{
    public class WarsGradeCfg : BaseCfg
    {
        public int PlayerExp;
        public int NationExp;
        public int FleetExp;
        public int OfficerExp;

        public override void string2Item<T>(string path, T item, string[] str)
        {
            bool test = item is WarsGradeCfg;
            if (!test)
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsGradeCfg");
            }
            WarsGradeCfg temp = item as WarsGradeCfg;
            int index = 0;
            temp.ID = Convert.ToInt32(str[index++]);
            temp.PlayerExp = Convert.ToInt32(str[index++]);
            temp.NationExp = Convert.ToInt32(str[index++]);
            temp.FleetExp = Convert.ToInt32(str[index++]);
            temp.OfficerExp = Convert.ToInt32(str[index++]);

            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
