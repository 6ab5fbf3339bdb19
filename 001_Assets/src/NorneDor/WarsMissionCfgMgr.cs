/*
 * Parses one row of the mission table, already split into string columns, into a WarsMissionCfg.
 * It also defines VectorXZ, a plain pair of x and z floats used for the mission's battle area and
 * origin. string2Item walks the columns with a single cursor, so the order of reads in the method
 * must match the column order of the table exactly. Array columns go through GetItemsFromArray
 * from BaseCfg, and blank entries are dropped. A closing check compares the cursor with the column
 * count.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace NorneDor
{
    public class WarsMissionCfg : BaseCfg
    {
        public int NationID;
        /// <summary>
        /// These lists are created once per instance and string2Item only appends to them, so
        /// parsing the same instance twice would duplicate their entries.
        /// </summary>
        public List<int> NationAllow = new List<int>();
        public int MaxTonAllow;
        public int TipFuel;
        public int TipSweepFare;
        public float AwardRate;
        public int CostSilver;
        public List<int> WinConIDList = new List<int>();
        public int MaxTeamMember;
        public int RequiredPlayerLv;
        public List<int> PreMissionIDList = new List<int>();
        public int DropPackageID;
        public int DifficultyID;
        public string Name;
        public string IconPath;
        /// <summary>
        /// Allocated up front because string2Item writes x and z into this existing object instead
        /// of assigning a new one.
        /// </summary>
        public VectorXZ BattleArea = new VectorXZ();
        public VectorXZ Origin = new VectorXZ();
        public string BattleMapUse;
        public string Desc;
        public List<string> BGMs = new List<string>();
        public int WipeoutTime;

        public override void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is WarsMissionCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsMissionCfg");
            }
            WarsMissionCfg mission = item as WarsMissionCfg;

            // Cursor into str that each read advances by one, so adding a column to the table
            // means adding a read at the same position here.
            int i = 0;
            mission.ID = Convert.ToInt32(str[i++]);
            mission.NationID = Convert.ToInt32(str[i++]);
            string[] nations = GetItemsFromArray(str[i++]);
            for (int j = 0; j < nations.Length; j++)
            {
                // Blank entries are skipped, so an empty cell or a trailing separator adds no
                // element instead of making Convert.ToInt32 throw a FormatException.
                if (!nations[j].Equals(string.Empty))
                {
                    int nation = Convert.ToInt32(nations[j]);
                    mission.NationAllow.Add(nation);
                }
            }
            mission.MaxTonAllow = Convert.ToInt32(str[i++]);
            mission.TipFuel = Convert.ToInt32(str[i++]);
            mission.TipSweepFare = Convert.ToInt32(str[i++]);
            // Uses InvariantCulture so that a value like 1.5 parses the same way whatever the
            // device locale is.
            mission.AwardRate = Convert.ToSingle(str[i++], CultureInfo.InvariantCulture);
            mission.CostSilver = Convert.ToInt32(str[i++]);
            string[] winConIDs = GetItemsFromArray(str[i++]);
            for (int j = 0; j < winConIDs.Length; j++)
            {
                if (!winConIDs[j].Equals(string.Empty))
                {
                    int winConID = Convert.ToInt32(winConIDs[j]);
                    mission.WinConIDList.Add(winConID);
                }
            }
            mission.MaxTeamMember = Convert.ToInt32(str[i++]);
            mission.RequiredPlayerLv = Convert.ToInt32(str[i++]);
            string[] preMissionIDs = GetItemsFromArray(str[i++]);
            for (int j = 0; j < preMissionIDs.Length; j++)
            {
                if (!preMissionIDs[j].Equals(string.Empty))
                {
                    int preMissionID = Convert.ToInt32(preMissionIDs[j]);
                    mission.PreMissionIDList.Add(preMissionID);
                }
            }
            mission.DropPackageID = Convert.ToInt32(str[i++]);
            mission.DifficultyID = Convert.ToInt32(str[i++]);
            mission.Name = str[i++];
            mission.IconPath = str[i++];
            string[] battleArea = GetItemsFromArray(str[i++]);
            // The cell must split into exactly two parts, A and B, which become BattleArea.x = A
            // and BattleArea.z = B; Origin below follows the same layout.
            if (battleArea.Length != 2)
            {
                Debug.LogError("错误");
            }
            mission.BattleArea.x = Convert.ToSingle(battleArea[0], CultureInfo.InvariantCulture);
            mission.BattleArea.z = Convert.ToSingle(battleArea[1], CultureInfo.InvariantCulture);
            string[] origin = GetItemsFromArray(str[i++]);
            if (origin.Length != 2)
            {
                Debug.LogError("错误");
            }
            mission.Origin.x = Convert.ToSingle(origin[0], CultureInfo.InvariantCulture);
            mission.Origin.z = Convert.ToSingle(origin[1], CultureInfo.InvariantCulture);
            mission.BattleMapUse = str[i++];
            mission.Desc = str[i++];
            string[] bGMs = GetItemsFromArray(str[i++]);
            for (int j = 0; j < bGMs.Length; j++)
            {
                if (!bGMs[j].Equals(string.Empty))
                {
                    string bGM = bGMs[j];
                    mission.BGMs.Add(bGM);
                }
            }
            mission.WipeoutTime = Convert.ToInt32(str[i++]);
            // The row has 22 columns, so the cursor ends at 22. A row with more cells reaches this
            // log, while a shorter row stops at indexing before getting here.
            if (str.Length != i)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }

    public class VectorXZ
    {
        public float x;
	    public float z;
    }
}
