/*
 * Reads a fifteen-column row into a WarsAppearanceCfg. It takes the ID, AppearanceID,
 * AppearanceType and BitFlag as integers, five text cells from Name to FCSpath, then UseTime,
 * NormalPrice and GoldPrice. Two list cells go through the inherited ConvertIntArrayFromStr, and
 * Weight comes last. The two list fields have no initializer here and are passed by ref to that
 * helper.
 */
using System;
using System.Collections.Generic;

namespace NorneDor
{
    public class WarsAppearanceCfg : BaseCfg
    {
        public int AppearanceID;
        public int AppearanceType;
        public int BitFlag;
        public string Name;
        public string Icon;
        public string AppearancePath;
        public string DetailsPath;
        public string FCSpath;
        public int UseTime;
        public int NormalPrice;
        public int GoldPrice;
        public List<int> PropertyType;
        public List<int> PropertyValue;
        public int Weight;

        public WarsAppearanceCfg()
        {
        }

        override public void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is WarsAppearanceCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsAppearanceCfg");
            }

            WarsAppearanceCfg config = item as WarsAppearanceCfg;
            int index = 0;
            config.ID = System.Convert.ToInt32(str[index++]);

            config.AppearanceID = System.Convert.ToInt32(str[index++]);
            config.AppearanceType = System.Convert.ToInt32(str[index++]);
            config.BitFlag = System.Convert.ToInt32(str[index++]);
            config.Name = str[index++];
            config.Icon = str[index++];
            config.AppearancePath = str[index++];
            config.DetailsPath = str[index++];
            config.FCSpath = str[index++];
            config.UseTime = System.Convert.ToInt32(str[index++]);
            config.NormalPrice = System.Convert.ToInt32(str[index++]);
            config.GoldPrice = System.Convert.ToInt32(str[index++]);

            // A false result from the helper only logs an error, and parsing goes on to the next
            // cell, so the row is still read to the end.
            if (!ConvertIntArrayFromStr(str[index++], ref config.PropertyType))
            {
                DebugHandler.LogError("The PropertyID array arguments wrong!! file: WarsOfficerCfg");
            }
            if (!ConvertIntArrayFromStr(str[index++], ref config.PropertyValue))
            {
                DebugHandler.LogError("The PropertyID array arguments wrong!! file: WarsOfficerCfg");
            }
            config.Weight = System.Convert.ToInt32(str[index++]);

            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
