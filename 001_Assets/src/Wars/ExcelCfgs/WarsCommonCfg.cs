/*
 * Converts one ship-class row into WarsCommonCfg. Four list cells follow the same rule: the
 * literal text null means an empty list; otherwise the cell is split with GetItemsFromArray and
 * each non-blank item becomes an int. The other cells are plain integers or floats read in a fixed
 * order, nineteen cells in all. A different row length is logged with the file path.
 */
using System.Collections.Generic;
using System;
using UnityEngine;


namespace NorneDor
{
    public class WarsCommonCfg : BaseCfg
    {
        public int ClassType;
        public List<int> CamoGold = new List<int>();
        public List<int> CamoREXP = new List<int>();
        public int MaxHp;
        public float MaxSpeed;
        public float MinSpeed;
        public int UnLockNormal;
        public int UnLockGold;
        public int CostNormal;
        public int Sell;
        public int BattleRating;
        public int RequiredLevel;
        public int Score;
        public int RespawnTime;
        public List<int> RequiredUpgrades = new List<int>();
        public List<int> Upgradables = new List<int>();
        public int CommonType;
        /// <summary>
        /// string2Item never reads a column into TypeShipName or Describe, so parsing leaves both
        /// null.
        /// </summary>
        public string TypeShipName;
        public string Describe;
        public float unlockNormalRate;

        public override void string2Item<T>(string path, T item, string[] str)
        {
            bool test = item is WarsCommonCfg;
            if (!test)
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsCommonCfg");
            }
            WarsCommonCfg temp = item as WarsCommonCfg;
            int index = 0;
            temp.ID = Convert.ToInt32(str[index++]);
            temp.ClassType = Convert.ToInt32(str[index++]);

            // Only the exact lowercase text null marks an empty list; any other text, including
            // Null, goes through splitting.
            string s = str[index++];
            if (s == "null")
            {
                temp.CamoGold.Clear();
            }
            else
            {
                // Items are appended in cell order, and a non-numeric item makes Convert.ToInt32
                // throw.
                string[] camoGold = GetItemsFromArray(s);

                for (int i = 0; i < camoGold.Length; i++)
                {
                    if (!camoGold[i].Equals(string.Empty))
                    {
                        int temp1 = Convert.ToInt32(camoGold[i]);
                        temp.CamoGold.Add(temp1);
                    }
                }
            }

            string s1 = str[index++];
            if (s1 == "null")
            {
                temp.CamoREXP.Clear();
            }
            else
            {
                string[] camoREXP = GetItemsFromArray(s1);

                for (int i = 0; i < camoREXP.Length; i++)
                {
                    if (!camoREXP[i].Equals(string.Empty))
                    {
                        int temp1 = Convert.ToInt32(camoREXP[i]);
                        temp.CamoREXP.Add(temp1);
                    }
                }
            }

            // MaxSpeed and MinSpeed are floats parsed with Convert.ToSingle, which uses the
            // current culture's decimal separator; the rest here are integers.
            temp.MaxHp = Convert.ToInt32(str[index++]);
            temp.MaxSpeed = Convert.ToSingle(str[index++]);
            temp.MinSpeed = Convert.ToSingle(str[index++]);
            temp.UnLockNormal = Convert.ToInt32(str[index++]);
            temp.UnLockGold = Convert.ToInt32(str[index++]);
            temp.CostNormal = Convert.ToInt32(str[index++]);
            temp.Sell = Convert.ToInt32(str[index++]);
            temp.BattleRating = Convert.ToInt32(str[index++]);
            temp.RequiredLevel = Convert.ToInt32(str[index++]);
            temp.Score = Convert.ToInt32(str[index++]);
            temp.RespawnTime = Convert.ToInt32(str[index++]);

            // The same null rule as for the camo lists, applied to required upgrades and then to
            // upgradables.
            string s2 = str[index++];
            if (s2 == "null")
            {
                temp.RequiredUpgrades.Clear();
            }
            else
            {
                string[] requiredUpgrades = GetItemsFromArray(s2);

                for (int i = 0; i < requiredUpgrades.Length; i++)
                {
                    if (!requiredUpgrades[i].Equals(string.Empty))
                    {
                        int temp1 = Convert.ToInt32(requiredUpgrades[i]);
                        temp.RequiredUpgrades.Add(temp1);
                    }
                }
            }

            string s3 = str[index++];
            if (s3 == "null")
            {
                temp.Upgradables.Clear();
            }
            else
            {
                string[] upgradables = GetItemsFromArray(s3);

                for (int i = 0; i < upgradables.Length; i++)
                {
                    if (!upgradables[i].Equals(string.Empty))
                    {
                        int temp1 = Convert.ToInt32(upgradables[i]);
                        temp.Upgradables.Add(temp1);
                    }
                }
            }
            temp.CommonType = Convert.ToInt32(str[index++]);
            temp.unlockNormalRate = Convert.ToSingle(str[index++]);

            // The row must hold exactly nineteen cells: ID, ClassType, two camo lists, eleven
            // scalars, two upgrade lists, CommonType and unlockNormalRate.
            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
