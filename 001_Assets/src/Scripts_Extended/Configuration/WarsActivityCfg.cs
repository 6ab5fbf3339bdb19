/*
 * Reads a twenty-one-column row into a WarsActivityCfg and its ParamInfo entries. Most cells are
 * stored as text or converted to int. The four time cells are kept as raw strings. One cell holds
 * JSON that ParseParam turns into paramList. Four cells are item lists from GetItemsFromArray,
 * whose non-empty items are appended as strings to lists created with the object. Two cells after
 * the channel list are skipped but still counted by the length check.
 */
using System;
using System.Collections.Generic;
using SimpleJson;

namespace NorneDor
{
    /// <summary>
    /// One pairing built by ParseParam from the same position i of the JSON "paramArr" and
    /// "awardArr" arrays.
    /// </summary>
    public class ParamInfo
    {
        public string paramArr_Param;
        public int awardArr_Award;
    }

    public class WarsActivityCfg : BaseCfg
    {
        public int ActivityType;
        public string Name;
        public string Desc;
        public string Icon;
        public string BeginTime;
        public string EndTime;
        public string BeginReceiveTime;
        public string EndReceiveTime;
        public int BitFlag;
        public int IsAutoAward;
        public int ShowType;
        public int Weight;
        public string Logo;
        public List<ParamInfo> paramList = new List<ParamInfo>();
        public List<string> channelIDs = new List<string>();
        public List<string> rewardIconArr1 = new List<string>();
        public List<string> rewardIconArr2 = new List<string>();
        public List<string> LampParams = new List<string>();

        public WarsActivityCfg()
        {

        }

        override public void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is WarsActivityCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsActivityCfg");
            }

            WarsActivityCfg config = item as WarsActivityCfg;
            int index = 0;
            config.ID = System.Convert.ToInt32(str[index++]);
            config.ActivityType = System.Convert.ToInt32(str[index++]);
            config.Name = str[index++];

            config.Desc = str[index++];
            config.Icon = str[index++];
            config.BeginTime = str[index++];
            config.EndTime = str[index++];
            config.BeginReceiveTime = str[index++];
            config.EndReceiveTime = str[index++];
            config.BitFlag = System.Convert.ToInt32(str[index++]);

            // Cell 10 must hold JSON text, and its pairs are appended to paramList.
            ParseParam(ref config.paramList, str[index++]);

            // The channel IDs stay strings, and empty items are dropped.
            string[] channelStr = GetItemsFromArray(str[index++]);
            for (int i = 0; i < channelStr.Length; i++)
            {
                if (!channelStr[i].Equals(string.Empty))
                {
                    config.channelIDs.Add(channelStr[i]);
                }
            }
            // Cells 12 and 13 are stepped over, so IsAutoAward is read from cell 14.
            index++;
            index++;

            config.IsAutoAward = System.Convert.ToInt32(str[index++]);
            config.ShowType = System.Convert.ToInt32(str[index++]);
            config.Weight = System.Convert.ToInt32(str[index++]);

            // rewardIconArr1 and rewardIconArr2 are filled the same way from cells 17 and 18,
            // keeping only non-empty items.
            string[] rewardStr1 = GetItemsFromArray(str[index++]);
            for (int i = 0; i < rewardStr1.Length; i++)
            {
                if (!rewardStr1[i].Equals(string.Empty))
                {
                    config.rewardIconArr1.Add(rewardStr1[i]);
                }
            }

            string[] rewardStr2 = GetItemsFromArray(str[index++]);
            for (int i = 0; i < rewardStr2.Length; i++)
            {
                if (!rewardStr2[i].Equals(string.Empty))
                {
                    config.rewardIconArr2.Add(rewardStr2[i]);
                }
            }
            config.Logo = str[index++];

            // The lamp list in cell 20 is the last cell read, so a valid row has exactly 21 cells.
            string[] lampStr = GetItemsFromArray(str[index++]);

            for (int i = 0; i < lampStr.Length; i++)
            {
                if (!lampStr[i].Equals(string.Empty))
                {
                    config.LampParams.Add(lampStr[i]);
                }
            }

            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }

        /// <summary>
        /// The cell must deserialize to a JSON object, or the cast throws. When either key is
        /// missing, the list is left unchanged with no message. When a key holds something other
        /// than an array, an error is logged instead.
        /// </summary>
        private void ParseParam(ref List<ParamInfo> paramList, string paramStr)
        {
            JsonObject jsonObject = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(paramStr);
            if (jsonObject.ContainsKey("paramArr") && jsonObject.ContainsKey("awardArr"))
            {
                JsonArray jsonParam = jsonObject["paramArr"] as JsonArray;
                JsonArray jsonAward = jsonObject["awardArr"] as JsonArray;

                if (jsonParam != null && jsonAward != null)
                {
                    // The loop runs over paramArr's count, so awardArr must have at least as many
                    // entries. For example, {"paramArr":["a","b"],"awardArr":[10,20]} yields
                    // ("a",10) and ("b",20), and each award must print as an integer for
                    // int.Parse.
                    for (var i = 0; i < jsonParam.Count; i++)
                    {
                        ParamInfo info = new ParamInfo();
                        info.paramArr_Param = jsonParam[i].ToString();
                        info.awardArr_Award = int.Parse(jsonAward[i].ToString());

                        paramList.Add(info);
                    }
                }
                else
                {
                    UnityEngine.Debug.LogError("错误:解析成JsonArray出错");
                }
            }
        }
    }
}
