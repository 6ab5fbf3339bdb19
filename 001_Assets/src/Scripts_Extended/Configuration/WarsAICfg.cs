/*
 * Reads a six-column row into a WarsAICfg. The columns are the ID, a ShipClass list, a UseDefault
 * marker, a Guns list, an AINames list and the integer AIShipName. Row order differs from field
 * order, because ShipClass comes before UseDefault. The three list columns are split by the
 * inherited GetItemsFromArray. Empty items are skipped, and every other item is converted to int
 * and appended to a list that already exists with the object.
 */
using System;
using System.Collections.Generic;

namespace NorneDor
{
    public class WarsAICfg : BaseCfg		
    {
        public bool UseDefault;
        public List<int> ShipClass = new List<int>();
        public List<int> Guns = new List<int>();
        public List<int> AINames = new List<int>();
        public int AIShipName;

        public WarsAICfg()
        {
        }

        override public void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is WarsAICfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsAICfg");
            }

            WarsAICfg config = item as WarsAICfg;
            int index = 0;
            config.ID = System.Convert.ToInt32(str[index++]);

            // Unlike Guns and AINames, this column has no literal "null" case, so it is always
            // passed to GetItemsFromArray.
            string[] ShipClassStr = GetItemsFromArray(str[index++]);
            for ( int i = 0; i < ShipClassStr.Length; i++ )
            {
                if ( ! ShipClassStr[i].Equals( string.Empty ) )
                {
                    int shipindex = System.Convert.ToInt32( ShipClassStr[i] );
                    config.ShipClass.Add(shipindex);
                }
            }
 
            string useDefaultStr = str[index++];
            // The match is exact and case-sensitive, so only "TRUE" sets the flag, and "true", "1"
            // or an empty cell all give false.
            if (useDefaultStr == "TRUE")
            {
                config.UseDefault = true;
            }
            else
            {
                config.UseDefault = false;
            }

            string arrGunStr = str[index++];
            // The literal text "null" means no guns. Otherwise each non-empty item must be
            // numeric, or Convert.ToInt32 throws.
            if (arrGunStr == "null")
            {
                config.Guns.Clear();
            }
            else
            {
                string[] GunsStr = GetItemsFromArray(arrGunStr);
                for (int i = 0; i < GunsStr.Length; i++)
                {
                    if (!GunsStr[i].Equals(string.Empty))
                    {
                        int guniIndex = System.Convert.ToInt32(GunsStr[i]);
                        config.Guns.Add(guniIndex);
                    }
                }
            }
	    
            string arrainamesStr = str[index++];
            if (arrainamesStr == "null")			
            {
                config.AINames.Clear();
            }
            else
            {
                string[] AINamesStr = GetItemsFromArray(arrainamesStr);
                for (int i = 0; i < AINamesStr.Length; i++)
                {
                    if (!AINamesStr[i].Equals(string.Empty))
                    {
                        int ainameIndex = System.Convert.ToInt32(AINamesStr[i]);
                        config.AINames.Add(ainameIndex);
                    }
                }
            }
            // Last of the six cells, so the length check below expects exactly six.
            config.AIShipName = System.Convert.ToInt32(str[index++]);

            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
