/*
 * Parses one row of the mission stage table into a WarsMissionStageCfg: two integer IDs, three
 * integer lists and two float rates, read in column order through one cursor. Only the NextStage
 * column accepts the literal text null, which means an empty list. The end check expects exactly
 * seven columns.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace NorneDor
{
    public class WarsMissionStageCfg : BaseCfg
    {
        public int StageID;
        public List<int> Condition = new List<int>();
        public List<int> NextStage = new List<int>();
        public List<int> PlayerPos = new List<int>();
        public float HpRate;
        public float DamageRate;

        public override void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is WarsMissionStageCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsMissionStageCfg");
            }
            WarsMissionStageCfg goods = item as WarsMissionStageCfg;

            int i = 0;
            goods.ID = Convert.ToInt32(str[i++]);
            goods.StageID = Convert.ToInt32(str[i++]);
            string[] otherItems = GetItemsFromArray(str[i++]);
            for (int j = 0; j < otherItems.Length; j++)
            {
                if (!otherItems[j].Equals(string.Empty))
                {
                    int otherItem = Convert.ToInt32(otherItems[j]);
                    goods.Condition.Add(otherItem);
                }
            }
            string strTemp = str[i++];
            // The comparison with null is an exact, case-sensitive string match. When it matches,
            // the cell is never passed to GetItemsFromArray and NextStage stays empty.
            if (strTemp == "null")
            {
                goods.NextStage.Clear();
            }
            else
            {
                otherItems = GetItemsFromArray(strTemp);
                for (int j = 0; j < otherItems.Length; j++)
                {
                    if (!otherItems[j].Equals(string.Empty))
                    {
                        int otherItem = Convert.ToInt32(otherItems[j]);
                        goods.NextStage.Add(otherItem);
                    }
                }
            }
            // PlayerPos uses the same blank-skipping parse as Condition; only NextStage has the
            // null shortcut.
            otherItems = GetItemsFromArray(str[i++]);
            for (int j = 0; j < otherItems.Length; j++)
            {
                if (!otherItems[j].Equals(string.Empty))
                {
                    int otherItem = Convert.ToInt32(otherItems[j]);
                    goods.PlayerPos.Add(otherItem);
                }
            }
            goods.HpRate = Convert.ToSingle(str[i++], System.Globalization.CultureInfo.InvariantCulture);
            goods.DamageRate = Convert.ToSingle(str[i++], System.Globalization.CultureInfo.InvariantCulture);
            // There are seven reads in total: ID, StageID, Condition, NextStage, PlayerPos, HpRate
            // and DamageRate.
            if (str.Length != i)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
