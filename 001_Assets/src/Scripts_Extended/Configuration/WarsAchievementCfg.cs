/*
 * Reads a sixteen-column row into a WarsAchieveCfg. It takes the ID and four text cells (Name,
 * Descr, Detail, Icon), then Event and Num. It skips three cells, reads AchieveType, skips one
 * more, and ends with PackageID, CycleFlags, PreCondition and Weight. The skipped cells still
 * count toward the length check, so they must be present in every row.
 */
using System;

namespace NorneDor
{
    public class WarsAchieveCfg : BaseCfg
    {
        public string Name;
        public string Descr;
        public string Detail;
        public string Icon;
        public int Event;
        public int Num;
        public int AchieveType;
        public int PackageID;
        public int CycleFlags;
        public int PreCondition;
        public int Weight;



        public WarsAchieveCfg()
        {

        }
        override public void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is WarsAchieveCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsAchieveCfg");
            }

            WarsAchieveCfg config = item as WarsAchieveCfg;
            int index = 0;
            config.ID = System.Convert.ToInt32(str[index++]);
            config.Name = str[index++];
            config.Descr = str[index++];
            config.Detail = str[index++];
            config.Icon = str[index++];
            config.Event = System.Convert.ToInt32(str[index++]);
            config.Num = System.Convert.ToInt32(str[index++]);
            // These three increments step over cells 7 to 9 without reading them, so AchieveType
            // comes from cell 10.
            index++;
            index++;
            index++;
            config.AchieveType = System.Convert.ToInt32(str[index++]);
            // Cell 11 is passed over, so PackageID is read from cell 12.
            index++;
            config.PackageID = System.Convert.ToInt32(str[index++]);
            config.CycleFlags = System.Convert.ToInt32(str[index++]);
            config.PreCondition = System.Convert.ToInt32(str[index++]);
            config.Weight = System.Convert.ToInt32(str[index++]);

            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
