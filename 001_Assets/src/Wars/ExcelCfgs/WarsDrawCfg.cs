/*
 * Reads one draw-pool row into WarsDrawCfg: thirteen cells in a fixed order, all integers except
 * the raw Description text in the third cell. Nothing is checked beyond conversion, so a
 * non-numeric cell throws and a row of another length is reported with the file path.
 */
using System;
using SimpleJson;
using UnityEngine;


namespace NorneDor
{
    /// <summary>
    /// 随机奖池配置
    /// </summary>
    public class WarsDrawCfg : BaseCfg
    {
        public int DrawType;
        public string Description;
        public int CostNum;
        public int DrawCount;
        public int RandomPackageID;
        public int FirstPotID;
        public int PotID;
        public int CycleNodeCount;
        public int CycleNodePotID;
        public int ResetType;
        public int RefreshInterval;
        public int RefreshLimit;

        public override void string2Item<T>(string path, T item, string[] str)
        {
            bool test = item is WarsDrawCfg;
            if (!test)
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsDrawCfg");
            }
            WarsDrawCfg temp = item as WarsDrawCfg;
            int index = 0;
            temp.ID = Convert.ToInt32(str[index++]);
            temp.DrawType = Convert.ToInt32(str[index++]);
            // Description is kept verbatim, with no trimming or conversion.
            temp.Description = str[index++];
            temp.CostNum = Convert.ToInt32(str[index++]);
            temp.DrawCount = Convert.ToInt32(str[index++]);
            temp.RandomPackageID = Convert.ToInt32(str[index++]);
            temp.FirstPotID = Convert.ToInt32(str[index++]);
            temp.PotID = Convert.ToInt32(str[index++]);
            temp.CycleNodeCount = Convert.ToInt32(str[index++]);
            temp.CycleNodePotID = Convert.ToInt32(str[index++]);
            temp.ResetType = Convert.ToInt32(str[index++]);
            temp.RefreshInterval = Convert.ToInt32(str[index++]);
            temp.RefreshLimit = Convert.ToInt32(str[index++]);

            // Thirteen cells are expected. A shorter row fails earlier on indexing, so this mainly
            // reports extra cells.
            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
