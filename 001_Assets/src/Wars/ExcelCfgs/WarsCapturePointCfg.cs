/*
 * Turns one capture-point table row into WarsCapturePointCfg. Scalar columns come first, then a
 * position cell that becomes a point on the ground plane, then a JSON cell holding score and
 * extra-value arrays, then an icon name. A row must have exactly fourteen cells.
 * WarsCapturePointInfo copies the parsed object at runtime.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using SimpleJson;

namespace NorneDor
{
    public class WarsCapturePointCfg : BaseCfg
    {
        public int PointID;
        public int Type;
        public int TeamID;
        public int IsContend;
        public int Deployable;
        public int HasHQ;

        public int HP;
        public int Radius;
        public Vector3 Position = Vector3.zero;
        public List<int> scoreArr = new List<int>();
        public List<string> otherArr = new List<string>();
        public int CaptureTime;
        public int LoseTime;
        public string Icon;

        public override void string2Item<T>(string path, T item, string[] str)
        {
            bool test = item is WarsCapturePointCfg;
            if (!test)
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsCapturePointCfg");
            }
            WarsCapturePointCfg temp = item as WarsCapturePointCfg;
            int index = 0;
            temp.ID = Convert.ToInt32(str[index++]);
            temp.PointID = Convert.ToInt32(str[index++]);
            temp.Type = Convert.ToInt32(str[index++]);
            temp.TeamID = Convert.ToInt32(str[index++]);
            temp.IsContend = Convert.ToInt32(str[index++]);
            temp.Deployable = Convert.ToInt32(str[index++]);
            temp.HasHQ = Convert.ToInt32(str[index++]);
            temp.HP = Convert.ToInt32(str[index++]);
            temp.Radius = Convert.ToInt32(str[index++]);
            // The table puts CaptureTime and LoseTime before Position, which differs from the
            // field declaration order. Column order, not field order, decides what gets read.
            temp.CaptureTime = Convert.ToInt32(str[index++]);
            temp.LoseTime = Convert.ToInt32(str[index++]);

            string[] pos = GetItemsFromArray(str[index++]);
            // Only the first two items are used, as x and z, with y fixed at 0: items "10" and
            // "25" give (10, 0, 25). Fewer than two items throws.
            temp.Position = new Vector3(Convert.ToSingle(pos[0]), 0, Convert.ToSingle(pos[1]));

            // ParseParam appends to the existing lists rather than replacing them.
            ParseParam(ref temp.scoreArr, ref temp.otherArr, str[index++]);

            temp.Icon = str[index++];


            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }

        /// <summary>
        /// 解析分值参数
        /// </summary>
        private void ParseParam(ref List<int> scoreArr, ref List<string> otherArr, string value)
        {
            // The cell must be a JSON object, or the cast throws. Both keys must be present,
            // otherwise nothing is added and nothing is logged. For
            // {"scoreArr":[5,10],"otherArr":["a"]}, scoreArr gains 5 and 10 and otherArr gains
            // "a".
            JsonObject paramObj = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(value);

            if (paramObj.ContainsKey("scoreArr") && paramObj.ContainsKey("otherArr"))
            {
                JsonArray scoreRangeObj = paramObj["scoreArr"] as JsonArray;
                JsonArray ohterRangeObj = paramObj["otherArr"] as JsonArray;

                if (scoreRangeObj != null)
                {
                    for (int multiArrayIndex = 0; multiArrayIndex < scoreRangeObj.Count; ++multiArrayIndex)
                    {
                        // Each element goes through ToString and int.Parse, so a non-integer
                        // element such as 1.5 throws.
                        scoreArr.Add(int.Parse(scoreRangeObj[multiArrayIndex].ToString()));
                    }
                }
                else
                {
                    // Reached when the key exists but its value is not a JSON array; the other
                    // list is still processed.
                    UnityEngine.Debug.LogError("错误:解析成scoreArr Jsion格式数据出错");
                }


                if (ohterRangeObj != null)
                {
                    for (int multiArrayIndex = 0; multiArrayIndex < ohterRangeObj.Count; ++multiArrayIndex)
                    {
                        otherArr.Add(ohterRangeObj[multiArrayIndex].ToString());
                    }
                }
                else
                {
                    UnityEngine.Debug.LogError("错误:解析成otherArr Json格式数据出错");
                }
            }

        }

    }
}
