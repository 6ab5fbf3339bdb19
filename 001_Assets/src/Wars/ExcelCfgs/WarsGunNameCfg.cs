/*
 * Parses one row into WarsGunNameCfg: an integer ID and two raw strings, Name and Desc. A row
 * whose length is not three is logged with the file path.
 */
using System;
using UnityEngine;


namespace NorneDor
{
    public class WarsGunNameCfg : BaseCfg
    {
        public string Name;
        public string Desc;

        public override void string2Item<T>(string path, T item, string[] str)
        {
            bool test = item is WarsGunNameCfg;
            if (!test)
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsGunNameCfg");
            }
            WarsGunNameCfg temp = item as WarsGunNameCfg;
            int index = 0;
            temp.ID = Convert.ToInt32(str[index++]);
            temp.Name = str[index++];
            temp.Desc = str[index++];

            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
