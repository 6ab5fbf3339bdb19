/*
 * Reads a two-column row into a TypesShipDescCfg: the integer ID and the Value text. Surplus cells
 * are reported by path after both fields are set.
 */
using System;

namespace NorneDor
{
    public class TypesShipDescCfg : BaseCfg
    {
        public string Value;

        public TypesShipDescCfg()
        {
        }

        override public void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is TypesShipDescCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是TypesShipDescCfg");
            }

            TypesShipDescCfg config = item as TypesShipDescCfg;
            int index = 0;
            config.ID = System.Convert.ToInt32(str[index++]);
            config.Value = str[index++];

            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
