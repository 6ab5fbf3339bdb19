/*
 * Reads a three-column row into an OfficerDialogCfg: the integer ID, the Motto text and the
 * SoundPath text. Only the ID is converted, and an empty or non-numeric ID cell makes
 * Convert.ToInt32 throw.
 */
using System;

namespace NorneDor
{
    public class OfficerDialogCfg : BaseCfg
    {
        public string Motto;
        public string SoundPath;

        public OfficerDialogCfg()
        {
        }

        override public void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is OfficerDialogCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是OfficerDialogCfg");
            }

            OfficerDialogCfg config = item as OfficerDialogCfg;
            int index = 0;
            config.ID = System.Convert.ToInt32(str[index++]);
            config.Motto = str[index++];
            config.SoundPath = str[index++];

            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
