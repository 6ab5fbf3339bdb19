/*
 * Reads a ten-column row into a WarsBattleEventCfg. It takes the ID, the begin and end time
 * strings, and a cycle type. Next come two range columns, then the experience, silver and medal
 * rates and the description. The two range columns go through the inherited ConvertStrArrayFromStr
 * and are then expanded by _passDatePeriod and _passTimePeriod. Those methods create their target
 * lists on first use, since the list fields have no initializer, and then append to them.
 */
using System;
using System.Collections.Generic;

namespace NorneDor
{
    public class WarsBattleEventCfg : BaseCfg
    {
        public string BeginTime;			//开始时间
        public string EndTime;				//结束时间
        /// <summary>
        /// A cell value is cast to this enum without range checking, and only the Week member
        /// changes how the day column is expanded.
        /// </summary>
        public EventTimeCycleType CycleType;//时间周期
        public List<int> CycleParams;		//周期参数列表
        public List<int> TimePeriod;			//时间段参数列表
        public List<KeyValuePair<int, int>> StartAndEndTime;     //开始和结束的小时
        public int ExpRate;					//经验倍数
        public int NormalRate;				//银币倍数
        public int MedalRate;				//勋章倍数
        public string Desc;					//事件描述

        public WarsBattleEventCfg()
        {

        }

        override public void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is WarsBattleEventCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsBattleEventCfg");
            }

            WarsBattleEventCfg config = item as WarsBattleEventCfg;
            int index = 0;
            config.ID = System.Convert.ToInt32(str[index++]);
            config.BeginTime = str[index++];
            config.EndTime = str[index++];
            config.CycleType = (EventTimeCycleType)System.Convert.ToInt32(str[index++]);
            // The cycle type must already be set, because it decides whether the days are reduced
            // modulo 7.
            _passDatePeriod(config.CycleType, str[index++], ref config.CycleParams);
            _passTimePeriod(str[index++], ref config.TimePeriod, ref config.StartAndEndTime);
            config.ExpRate = System.Convert.ToInt32(str[index++]);
            config.NormalRate = System.Convert.ToInt32(str[index++]);
            config.MedalRate = System.Convert.ToInt32(str[index++]);
            config.Desc = str[index++];

            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }

        /// <summary>
        /// Each item is either a single number or an "a-b" range, and ranges exclude the end. With
        /// Week, "5-9" gives c = 5, 6, 7, 8, which becomes 5, 6, 0, 1. A single "7" gives 0. Items
        /// with more than one dash use only the first two parts, and a range whose start is not
        /// below its end adds nothing.
        /// </summary>
        private void _passDatePeriod(EventTimeCycleType cycleType, string value, ref List<int> valueList)
        {
            if (null == valueList)
            {
                valueList = new List<int>();
            }
            List<string> cycleParams = new List<string>();
            ConvertStrArrayFromStr(value, ref cycleParams);

            for (int i = 0; i < cycleParams.Count; i++)
            {
                string stringToSplit = @"-";
                char[] charSplits = stringToSplit.ToCharArray();
                string[] normalParams = cycleParams[i].Split(charSplits);

                if (normalParams.Length > 1)
                {
                    // Both bounds are converted again on every pass, so a non-numeric bound throws
                    // before any value is added.
                    for (int c = System.Convert.ToInt32(normalParams[0]); c < System.Convert.ToInt32(normalParams[1]); c++)
                    {
                        if (cycleType == EventTimeCycleType.Week)
                        {
                            valueList.Add(c % 7);//模7
                        }
                        else
                        {
                            valueList.Add(c);
                        }
                    }
                }
                else if (normalParams.Length == 1)
                {
                    if (cycleType == EventTimeCycleType.Week)
                    {
                        valueList.Add(System.Convert.ToInt32(normalParams[0]) % 7);
                    }
                    else
                    {
                        valueList.Add(System.Convert.ToInt32(normalParams[0]));
                    }
                }
            }
        }

        /// <summary>
        /// TimePeriod gets every hour in each range with the end excluded, with no modulo.
        /// StartAndEndTime keeps one pair per item. For example, "10-12" adds 10 and 11 to
        /// TimePeriod and the pair (10,12). A single "20" adds 20 and the pair (20,21).
        /// </summary>
        private void _passTimePeriod(string value, ref List<int> valueList, ref List<KeyValuePair<int, int>> valueList2)
        {
            if (null == valueList)
            {
                valueList = new List<int>();
            }

            if (null == valueList2)
            {
                valueList2 = new List<KeyValuePair<int, int>>();
            }

            List<string> cycleParams = new List<string>();
            ConvertStrArrayFromStr(value, ref cycleParams);

            for (int i = 0; i < cycleParams.Count; i++)
            {
                string stringToSplit = @"-";
                char[] charSplits = stringToSplit.ToCharArray();
                string[] normalParams = cycleParams[i].Split(charSplits);

                if (normalParams.Length > 1)
                {
                    for (int c = System.Convert.ToInt32(normalParams[0]); c < System.Convert.ToInt32(normalParams[1]); c++)
                    {
                        valueList.Add(c);
                    }
                    // The pair keeps the exclusive end as written, so (10,12) matches the hours 10
                    // and 11 expanded above.
                    valueList2.Add(new KeyValuePair<int, int>(System.Convert.ToInt32(normalParams[0]), System.Convert.ToInt32(normalParams[1])));
                }
                else if (normalParams.Length == 1)
                {
                    valueList.Add(System.Convert.ToInt32(normalParams[0]));
                    // A single hour h becomes the pair (h, h+1), the same form a one-hour range
                    // "h-(h+1)" would produce.
                    valueList2.Add(new KeyValuePair<int, int>(System.Convert.ToInt32(normalParams[0]), System.Convert.ToInt32(normalParams[0]) + 1));
                }
            }
        }
    }
}
