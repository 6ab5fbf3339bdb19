/*
 * Parses one row of the multiplayer PvP table into a WarsMultiPvpCfg, reading columns in a fixed
 * order through one cursor. The integer list columns and the BGM list are split by
 * GetItemsFromArray, with blank entries dropped. Battle area and origin each come from a single
 * cell holding two numbers, for x and z. The end check expects exactly ten columns.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace NorneDor
{
    public class WarsMultiPvpCfg : BaseCfg
    {
        public List<int> Condition = new List<int>();
        public VectorXZ BattleArea = new VectorXZ();
        public VectorXZ Origin = new VectorXZ();
        public int MapUse;
        public List<int> CapturePoint = new List<int>();
        public List<int> AIShipClass = new List<int>();
        public List<int> WinCondition = new List<int>();	
        public string BattleMapUse;
        public List<string> BGMs = new List<string>();

        public override void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is WarsMultiPvpCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsMultiPvpCfg");
            }
            WarsMultiPvpCfg goods = item as WarsMultiPvpCfg;

            int i = 0;
            goods.ID = Convert.ToInt32(str[i++]);
            string[] conditions = GetItemsFromArray(str[i++]);
            for (int j = 0; j < conditions.Length; j++)
            {
                // Blank entries are dropped, so separators with nothing between them add no
                // condition.
                if (!string.Empty.Equals(conditions[j]))
                {
                    int condition = Convert.ToInt32(conditions[j]);
                    goods.Condition.Add(condition);
                }
            }
            string[] battleArea = GetItemsFromArray(str[i++]);
            if (battleArea.Length != 2)
            {
                Debug.LogError("错误");
            }
            // These Convert.ToSingle calls pass no culture, unlike the mission table's, so the
            // decimal separator the cell needs follows the current locale.
            goods.BattleArea.x =Convert.ToSingle(battleArea[0]);
            goods.BattleArea.z = Convert.ToSingle(battleArea[1]);
            string[] origin = GetItemsFromArray(str[i++]);
            if (origin.Length != 2)
            {
                Debug.LogError("错误");
            }
            goods.Origin.x = Convert.ToSingle( origin[0] );
            goods.Origin.z = Convert.ToSingle(origin[1]);
            // MapUse is parsed as an integer, while BattleMapUse, read later as the ninth column,
            // is kept as raw text.
            goods.MapUse = Convert.ToInt32(str[i++]);
            string[] capturePoints = GetItemsFromArray(str[i++]);
            for (int j = 0; j < capturePoints.Length; j++)
            {
                if (!string.Empty.Equals(capturePoints[j]))
                {
                    int capturePoint = Convert.ToInt32(capturePoints[j]);
                    goods.CapturePoint.Add(capturePoint);
                }
            }
            string[] aiShipClass = GetItemsFromArray(str[i++]);
            for (int j = 0; j < aiShipClass.Length; j++)
            {
                if (!string.Empty.Equals(aiShipClass[j]))
                {
                    int aiShip = Convert.ToInt32(aiShipClass[j]);
                    goods.AIShipClass.Add(aiShip);
                }
            }
            string[] winConditions = GetItemsFromArray(str[i++]);
            for (int j = 0; j < winConditions.Length; j++)
            {
                if (!string.Empty.Equals(winConditions[j]))
                {
                    int winCondition = Convert.ToInt32(winConditions[j]);
                    goods.WinCondition.Add(winCondition);
                }
            }
            goods.BattleMapUse = str[i++];
            string[] bGMs = GetItemsFromArray(str[i++]);
            for (int j = 0; j < bGMs.Length; j++)
            {
                if (!string.Empty.Equals(bGMs[j]))
                {
                    string bGM = bGMs[j];
                    goods.BGMs.Add(bGM);
                }
            }
            // There are ten reads: ID, Condition, BattleArea, Origin, MapUse, CapturePoint,
            // AIShipClass, WinCondition, BattleMapUse and BGMs.
            if (str.Length != i)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }		
    }
}
