/*
 * Reads a six-column row into a ServerCfg: the integer ID, the Name text, the IP kept as unparsed
 * text, then the integer Port, Region and State. Each numeric cell goes through Convert.ToInt32,
 * so an empty or non-numeric cell throws instead of defaulting. Extra cells are only logged.
 */
using System;

namespace NorneDor
{
    public class ServerCfg : BaseCfg
    {
        public string Name;
        public string IP;
        public int Port;
        public int Region;
        public int State;

        public ServerCfg()
        {
        }

        override public void string2Item<T>(string path, T item, string[] str)
        {
            if (!(item is ServerCfg))
            {
                DebugHandler.LogError("错误:传的参数类型不是ServerCfg");
            }

            ServerCfg config = item as ServerCfg;
            int index = 0;
            config.ID = System.Convert.ToInt32(str[index++]);
            config.Name = str[index++];
            config.IP = str[index++];
            config.Port = System.Convert.ToInt32(str[index++]);
            config.Region = System.Convert.ToInt32(str[index++]);
            config.State = System.Convert.ToInt32(str[index++]);
            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
