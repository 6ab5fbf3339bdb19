/*
 * Reads a three-column row into a TypesShipNameCfg: the integer ID, ShipName and GetPath. The two
 * text cells are stored untouched, and the length check flags rows with any other cell count.
 */
using System;

namespace NorneDor
{
    public class TypesShipNameCfg : BaseCfg
    {
        public string ShipName;
        public string GetPath;

        public TypesShipNameCfg()
        {
        }

        override public void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is TypesShipNameCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是TypesShipNameCfg");
            }

            TypesShipNameCfg config = item as TypesShipNameCfg;
            int index = 0;
            config.ID = System.Convert.ToInt32(str[index++]);
            config.ShipName = str[index++];
            config.GetPath = str[index++];

            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
