/*
 * Parses one row of the ship property table into a WarsPropertyCfg: a name, three integer caps
 * (Max, Limit and OfficerLimit) and the Extent list, six columns in all. Extent has no
 * initializer, so it starts as null. In this code it gets a value only through
 * ConvertIntArrayFromStr, which receives it by ref.
 */
using System;
using System.Collections.Generic;

namespace NorneDor
{
    /// <summary>
    /// 《战区海军》船只属性信息
    /// </summary>
    public class WarsPropertyCfg : BaseCfg
    {
        /// <summary>
        /// 属性名称
        /// </summary>
        public string PropertyName;

        /// <summary>
        /// 战区海军支持的最大属性值
        /// </summary>
        public int Max;

        /// <summary>
        /// 在广通，火灾等无海
        /// 域的地方属性不能超过它
        /// Limit是一个数值
        /// </summary>
        public int Limit;

        /// <summary>
        /// 普通船员只能让某项属性增到OfficerLimit的值
        /// 该常量标识船员能让属性增加到的最大值
        /// </summary>
        public int OfficerLimit;

        /// <summary>
        /// 当满足了什么条件以后
        /// 某个属性可以超过Limit的值
        /// 见《战区海军设计文档》
        /// </summary>
        public List<int> Extent;

        public override void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is WarsPropertyCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsPropertyCfg");
            }
            WarsPropertyCfg data = item as WarsPropertyCfg;
            int i = 0;
            data.ID = Convert.ToInt32(str[i++]);
            data.PropertyName = str[i++];
            data.Max = Convert.ToInt32(str[i++]);
            data.Limit = Convert.ToInt32(str[i++]);
            data.OfficerLimit = Convert.ToInt32(str[i++]);
            // A false result only logs an error; the cursor has already moved past the column, so
            // the following column check still counts correctly.
            if (!ConvertIntArrayFromStr(str[i++], ref data.Extent))
            {
                DebugHandler.LogError("The Extent array arguments wrong!! file: WarsPropertyCfg");
            }
            if (str.Length != i)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
	}
}
