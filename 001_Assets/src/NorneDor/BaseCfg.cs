/*
 * Base for every config row type. Load reads a whole tab-separated text table, skips its header
 * line, and turns each row into a new T through the subclass's string2Item override. It files the
 * rows by ID into either a one-per-ID dictionary or a list-per-ID dictionary, chosen by whether
 * the table's CfgType sorts below CfgType.Max_OneID, and stores that dictionary under the CfgType
 * in the caller's shared map. The Convert helpers and GetItemsFromArray parse bracketed,
 * comma-separated cell values for subclasses.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace NorneDor
{
    public class BaseCfg
    {
        /// <summary>
        /// Key under which ReadALine files the row; subclasses set it from column 0.
        /// </summary>
        public int ID;

        /// <summary>
        /// Overridden per row type to fill item from the row's cells; the base does nothing, so a
        /// type without an override keeps default fields and ID 0.
        /// </summary>
        public virtual void string2Item<T>(string path, T item, string[] str)
        {
        }

        /// <summary>
        /// The text comes from Wars_Values.LoadObject by fileName; path is only used in log and
        /// error messages. Windows line endings are normalised by dropping every carriage return
        /// before splitting on newline.
        /// </summary>
        public virtual void Load<T>(string fileName, string path,CfgType cfgType, Dictionary<CfgType, object> allCfgDic) where T : BaseCfg, new()
        {
            string cfgStr = string.Empty;
            TextAsset t = Wars_Values.LoadObject(LoadAssetType.cfg, fileName) as TextAsset;
            cfgStr = t.text;
            cfgStr = cfgStr.Replace("\r", string.Empty);
            string[] linesInFile = cfgStr.Split('\n');           

            //根据一级cfg表的实际情况，要么uniqueDic有一个值，要么multipleDic有一个值，要么两个都没有
            Dictionary<int, T> uniqueDic = new Dictionary<int, T>();
            Dictionary<int, List<T>> multipleDic = new Dictionary<int, List<T>>();

            //表中的小数总以点分隔，按不变区域读取
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Convert and parse calls in string2Item follow the current culture, so it is set to
            // invariant for the row loop and restored afterwards.
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            // Starting at 1 skips the first line, the header row; empty lines, such as the one
            // after a trailing newline, are skipped.
            for (int i = 1; i < linesInFile.Length; i++)
            {
                // 遇到空行就跳过
                if (linesInFile[i].Equals(string.Empty))
                {
                    continue;
                }
                ReadALine<T>(linesInFile[i], path, cfgType, allCfgDic, uniqueDic, multipleDic);
            }
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;

            //当uniqueDic有值的时候，加入到总字典里
            if (uniqueDic.Count > 0)
            {
                // Dictionary.Add throws if this CfgType is already in allCfgDic, so a table can be
                // loaded only once until the map is cleared; a table with no data rows adds
                // nothing at all.
                allCfgDic.Add(cfgType, uniqueDic);
            }
            uniqueDic = null;

            //当multipleDic有值的时候，加入到总字典里
            if(multipleDic.Count > 0)
            {
                allCfgDic.Add(cfgType, multipleDic);
            }
            multipleDic = null;

            #region Log调试相关
            DebugHandler.Log(path + "已加载完");
            #endregion

            cfgStr = null;
            linesInFile = null;
        }

        /// <summary>
        /// Splits on double quote, comma and square brackets and parses each non-empty piece, e.g.
        /// "[1,2,3]" gives {1,2,3} and "[]" gives an empty array with true. Returns false with a
        /// null array on null or empty input or on any unparsable piece.
        /// </summary>
        public bool ConvertIntArrayFromStr(string value, out int[] valueArray)
        {
            if (string.IsNullOrEmpty(value))
            {
                valueArray = null;
                return false;
            }

            string split_char = "\",[]";
            char[] split_char_2 = split_char.ToCharArray();
            string[] valueArrayFromStr = value.Split(split_char_2);
            if (valueArrayFromStr.Length <= 0)
            {
                valueArray = null;
                return true;
            }

            List<int> valueList = new List<int>();
            for (int i = 0; i < valueArrayFromStr.Length; i++)
            {
                if (!string.IsNullOrEmpty(valueArrayFromStr[i]))
                {
                    int tempValue;
                    if (int.TryParse(valueArrayFromStr[i], out tempValue) == false)
                    {
                        DebugHandler.LogError("the int array value is invalid");
                        valueArray = null;
                        return false;
                    }
                    valueList.Add(tempValue);
                }
            }

            valueArray = valueList.ToArray();
            return true;
        }

        /// <summary>
        /// Same parsing as the array overload, but appends to the given list, creating it when
        /// null; existing items are kept on success, and the list is cleared on empty input or a
        /// bad piece.
        /// </summary>
        public bool ConvertIntArrayFromStr(string value, ref List<int> valueList)
        {
            if (valueList == null)
            {
                valueList = new List<int>();
            }

            if (string.IsNullOrEmpty(value))
            {
                valueList.Clear();
                return false;
            }

            string split_char = "\",[]";
            char[] split_char_2 = split_char.ToCharArray();
            string[] valueArrayFromStr = value.Split(split_char_2);
            if (valueArrayFromStr.Length <= 0)
            {
                valueList.Clear();
                return true;
            }

            for (int i = 0; i < valueArrayFromStr.Length; i++)
            {
                if (!string.IsNullOrEmpty(valueArrayFromStr[i]))
                {
                    int tempValue;
                    if (int.TryParse(valueArrayFromStr[i], out tempValue) == false)
                    {
                        DebugHandler.LogError("the int array value is invalid");
                        valueList.Clear();
                        return false;
                    }
                    valueList.Add(tempValue);
                }
            }
            return true;
        }

        /// <summary>
        /// Floats are parsed with the invariant culture explicitly, so "1.5" reads as 1.5 whatever
        /// the current culture, and NumberStyles.Float also accepts a piece like "1e3".
        /// </summary>
        public bool ConvertFloatArrayFromStr(string value, ref List<float> valueList)
        {
            if (valueList == null)
            {
                valueList = new List<float>();
            }
            
            if (string.IsNullOrEmpty(value))
            {
                valueList.Clear();
                return false;
            }

            string split_char = "\",[]";
            char[] split_char_2 = split_char.ToCharArray();
            string[] valueArrayFromStr = value.Split(split_char_2);
            if (valueArrayFromStr.Length <= 0)
            {
                valueList.Clear();
                return true;
            }

            for (int i = 0; i < valueArrayFromStr.Length; i++)
            {
                if (!string.IsNullOrEmpty(valueArrayFromStr[i]))
                {
                    float tempValue;
                    if (float.TryParse(valueArrayFromStr[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out tempValue) == false)
                    {
                        DebugHandler.LogError("the float array value is invalid");
                        valueList.Clear();
                        return false;
                    }
                    valueList.Add(tempValue);
                }
            }
            return true;
        }

        /// <summary>
        /// Also splits on curly braces and keeps pieces as raw strings without trimming, e.g. "{a,
        /// b}" gives "a" and " b"; returns false only on null or empty input.
        /// </summary>
        public bool ConvertStrArrayFromStr(string value, ref List<string> valueList)
        {
            if (valueList == null)
            {
                valueList = new List<string>();
            }
            
            if (string.IsNullOrEmpty(value))
            {
                valueList.Clear();
                return false;
            }

            string split_char = "\",{}[]";
            char[] split_char_2 = split_char.ToCharArray();
            string[] valueArrayFromStr = value.Split(split_char_2);
            if (valueArrayFromStr.Length <= 0)
            {
                valueList.Clear();
                return true;
            }

            for (int i = 0; i < valueArrayFromStr.Length; i++)
            {
                if (!string.IsNullOrEmpty(valueArrayFromStr[i]))
                {
                    valueList.Add(valueArrayFromStr[i]);
                }
            }
            return true;
        }

        /// <summary>
        /// Every row is split on tabs and parsed into a fresh T. For one-per-ID types a repeated ID
        /// replaces the earlier row and logs an error; for list types, rows sharing an ID are
        /// appended in file order.
        /// </summary>
        private void ReadALine<T>(string line,string path, CfgType cfgType, Dictionary<CfgType, object> allCfgDic, Dictionary<int, T> uniqueDic, Dictionary<int, List<T>> multipleDic)where T:BaseCfg,new()
        {
            if (cfgType < CfgType.Max_OneID)//Value没有子项
            {
                string[] cfgString = line.Split('\t');
                T cfg = new T();
                string2Item(path, cfg, cfgString);

                if (!uniqueDic.ContainsKey(cfg.ID))
                {
                    uniqueDic.Add(cfg.ID, cfg);
                }
                else
                {
                    uniqueDic[cfg.ID] = cfg;
                    Debug.LogError("The ID:" + cfg.ID + "is used already!");
                }
            }
            else //Value有子项
            {
                string[] cfgString = line.Split('\t');
                T cfg = new T();
                string2Item(path, cfg, cfgString);

                if (!multipleDic.ContainsKey(cfg.ID))
                {
                    List<T> tempList = new List<T>();
                    tempList.Add(cfg);
                    multipleDic.Add(cfg.ID,tempList);
                }
                else
                {
                    multipleDic[cfg.ID].Add(cfg);
                }        
            }
        }

        /// <summary>
        /// Drops the first and last character and splits the rest on commas, e.g. "[1,2]" gives "1"
        /// and "2". Pieces are not trimmed, and input shorter than two characters makes Substring
        /// throw.
        /// </summary>
        protected string[]  GetItemsFromArray(string arrayStr)
        {
            arrayStr = arrayStr.Substring(1);
            arrayStr = arrayStr.Substring(0, arrayStr.Length - 1);
            string[] arrayItems = arrayStr.Split(',');
            return arrayItems;
        }
    }
}
