/*
 * Fills a WarsMissionAICfg from one table row split into strings, reading the columns strictly in
 * order: six integers, a list of spawn positions, then a float Rate. It logs the file path when
 * the row length differs.
 */
using System.Collections.Generic;
using System;


namespace NorneDor
{
    public class WarsMissionAICfg : BaseCfg
    {

        public int StageID;
        public int MissionAIID;
        public int UseAINumber;
        public int AiLevel;
        public int Team;
        public List<int> SpawnPosUse = new List<int>();
        public float Rate;

        public override void string2Item<T>(string path, T item, string[] str)
        {
            bool test = item is WarsMissionAICfg;
            if (!test)
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsMissionAICfg");
            }
            WarsMissionAICfg temp = item as WarsMissionAICfg;
            int index = 0;
            temp.ID = Convert.ToInt32(str[index++]);
            temp.StageID = Convert.ToInt32(str[index++]);
            temp.MissionAIID = Convert.ToInt32(str[index++]);
            temp.UseAINumber = Convert.ToInt32(str[index++]);
            temp.AiLevel = Convert.ToInt32(str[index++]);
            temp.Team = Convert.ToInt32(str[index++]);
            // Blank items are skipped, so an empty cell gives an empty SpawnPosUse instead of a
            // conversion error.
            string[] spawnPosUses = GetItemsFromArray(str[index++]);

            for (int i = 0; i < spawnPosUses.Length; i++)
            {
                if (!spawnPosUses[i].Equals(string.Empty))
                {
                    int temp1 = Convert.ToInt32(spawnPosUses[i]);
                    temp.SpawnPosUse.Add(temp1);
                }
            }
            temp.Rate = Convert.ToSingle(str[index++]);

            // Eight columns are expected. A shorter row fails earlier on indexing, so this check
            // reports rows with extra columns.
            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }


    }


}
