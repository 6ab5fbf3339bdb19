/*
 * Parses one row into WarsMapScaleCfg: ID, a MapName string, and the floats MaxDis and MinDis,
 * read in that order.
 */
using System;

namespace NorneDor
{
    public class WarsMapScaleCfg : BaseCfg
    {
        public string MapName;
        public float MaxDis;
        public float MinDis;

        public override void string2Item<T>(string path, T item, string[] str)
        {
            bool test = item is WarsMapScaleCfg;
            if (!test)
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsMapScaleCfg");
            }
            WarsMapScaleCfg temp = item as WarsMapScaleCfg;
            int index = 0;
            temp.ID = Convert.ToInt32(str[index++]);
            temp.MapName = str[index++];

            temp.MaxDis = Convert.ToSingle(str[index++]);
            temp.MinDis = Convert.ToSingle(str[index++]);
            // The fifth cell is stepped over unread, so a valid row has five cells; any other
            // count is logged with the file path.
            index++;
            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
