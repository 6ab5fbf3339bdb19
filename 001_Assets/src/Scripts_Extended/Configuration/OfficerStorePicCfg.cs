/*
 * Reads a three-column row into an OfficerStorePicCfg: the integer ID, a float Scale and the
 * integer OfficerID. Scale is parsed with InvariantCulture, so a cell such as "0.85" reads as 0.85
 * whatever the device locale's decimal separator is.
 */
using System;

namespace NorneDor
{
    public class OfficerStorePicCfg : BaseCfg
    {
        public float Scale;
        public int OfficerID;
        public OfficerStorePicCfg()
        {
        }

        override public void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is OfficerStorePicCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是OfficerStorePicCfg");
            }

            OfficerStorePicCfg config = item as OfficerStorePicCfg;
            int index = 0;
            config.ID = System.Convert.ToInt32(str[index++]);
            config.Scale = System.Convert.ToSingle(str[index++], System.Globalization.CultureInfo.InvariantCulture);
            config.OfficerID = System.Convert.ToInt32(str[index++]);
            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
