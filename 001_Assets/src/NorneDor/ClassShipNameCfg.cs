/*
 * Fills a ClassShipNameCfg from a three-column row of ID, name and description; CfgMgr copies both
 * text fields into two static lookups keyed by ID and then drops the table.
 */
using System;

namespace NorneDor
{
    public class ClassShipNameCfg : BaseCfg
    {
        //编制名称
        public string ClassShipName;
        //编制描述
        public string Describe;

        public override void string2Item<T>(string path, T item, string[] str)
        {
            bool bSucceed = item is ClassShipNameCfg;
            if (bSucceed == false)
            {
                DebugHandler.LogError("错误:传的参数类型不是" + "ClassShipNameCfg");
            }
            ClassShipNameCfg temp = (item as ClassShipNameCfg);
            int iIndex = 0;
            // Column order here must match the table file: 0 is the ID, 1 the name, 2 the
            // description.
            temp.ID =  Convert.ToInt32(str[iIndex++]);
            temp.ClassShipName =  str[iIndex++];
			temp.Describe =  str[iIndex++];
            //配置表中列数与读取到的一行列数对比
            if (str.Length != iIndex)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
