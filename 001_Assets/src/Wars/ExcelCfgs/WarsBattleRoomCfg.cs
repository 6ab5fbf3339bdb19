/*
 * Parses one battle-room table row into WarsBattleRoomCfg by walking a column index forward. It
 * reads level and wait-time limits, a list of prop IDs, per-class ship caps, a list of AI ship IDs
 * kept as strings, a rating range, a description and a list of event IDs. A final column is
 * stepped over unread, so a valid row has eighteen cells. Any other length is logged with the file
 * path.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using SimpleJson;

namespace NorneDor
{
    public class WarsBattleRoomCfg : BaseCfg
    {
        public int Battletype;
        public int PlayerMinLevel;
        public int PlayerMaxLevel;
        public float MaxWaitTime;

        public int MinLevel;
        public int MaxLevel;
        public List<int> PropID = new List<int>();
        public int MaxDestoryerNum;
        public int MaxCruiserNum;
        public int MaxBattleShipNum;
        public int MaxSubmarineNum;
        public int MaxAircraftCarrierNum;
        public List<string> AIShipIDList = new List<string>();
        public int BattleRatingRange;
        public string Description;
        public List<int> BattleEventIDList;

        public override void string2Item<T>(string path, T item, string[] str)
        {
            bool test = item is WarsBattleRoomCfg;
            if (!test)
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsBattleRoomCfg");
            }
            WarsBattleRoomCfg temp = item as WarsBattleRoomCfg;
            int index = 0;
            temp.ID = Convert.ToInt32(str[index++]);
            temp.Battletype = Convert.ToInt32(str[index++]);
            temp.PlayerMinLevel = Convert.ToInt32(str[index++]);
            temp.PlayerMaxLevel = Convert.ToInt32(str[index++]);
            temp.MaxWaitTime = Convert.ToSingle(str[index++]);
            temp.MinLevel = Convert.ToInt32(str[index++]);
            temp.MaxLevel = Convert.ToInt32(str[index++]);

            // Empty entries are dropped before integer conversion.
            string[] propIds = GetItemsFromArray(str[index++]);
            for (int i = 0; i < propIds.Length; i++)
            {
                if (!propIds[i].Equals(string.Empty))
                {
                    int temp1 = Convert.ToInt32(propIds[i]);
                    temp.PropID.Add(temp1);
                }
            }

            temp.MaxDestoryerNum = Convert.ToInt32(str[index++]);
            temp.MaxCruiserNum = Convert.ToInt32(str[index++]);
            temp.MaxBattleShipNum = Convert.ToInt32(str[index++]);
            temp.MaxSubmarineNum = Convert.ToInt32(str[index++]);
            temp.MaxAircraftCarrierNum = Convert.ToInt32(str[index++]);

            // Unlike PropID, AI ship IDs stay as strings; only blank entries are filtered out.
            string[] AIShipIds = GetItemsFromArray(str[index++]);
            for (int i = 0; i < AIShipIds.Length; i++)
            {
                if (!AIShipIds[i].Equals(string.Empty))
                {
                    temp.AIShipIDList.Add(AIShipIds[i]);
                }
            }
            temp.BattleRatingRange = Convert.ToInt32(str[index++]);
            temp.Description = str[index++];

            // BattleEventIDList has no initializer, so it starts null; passing it by ref lets
            // ConvertIntArrayFromStr assign the field itself.
            temp.ConvertIntArrayFromStr(str[index++], ref temp.BattleEventIDList);

            // Skips the eighteenth column without reading it, which keeps the count check in line
            // with the table layout.
            index++;

            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }

}
