/*
 * Reads a six-column row into a TechTreeShipItemCfg: the integer ID, NationGridIndex, the Name
 * text, the float PosX and PosY, and the integer ShipIndexAtDataPath. The positions use
 * float.Parse with InvariantCulture, so "12.5" always reads with a dot separator on any device
 * locale. Cells are consumed in exactly this order, and surplus cells only trigger a logged error.
 */
using System;

namespace NorneDor
{
    public class TechTreeShipItemCfg : BaseCfg
    {
        public int NationGridIndex;
        public string Name;
        public float PosX;
        public float PosY;
        public int ShipIndexAtDataPath;
        public TechTreeShipItemCfg()
        {
        }

        override public void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is TechTreeShipItemCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是TechTreeShipItemCfg");
            }

            TechTreeShipItemCfg config = item as TechTreeShipItemCfg;
            int index = 0;
            config.ID = System.Convert.ToInt32(str[index++]);
            config.NationGridIndex = System.Convert.ToInt32(str[index++]);
            config.Name = str[index++];
            config.PosX = float.Parse(str[index++], System.Globalization.CultureInfo.InvariantCulture);
            config.PosY = float.Parse(str[index++], System.Globalization.CultureInfo.InvariantCulture);
            config.ShipIndexAtDataPath = System.Convert.ToInt32(str[index++]);

            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
