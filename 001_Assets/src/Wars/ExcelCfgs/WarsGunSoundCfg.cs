/*
 * Parses one gun sound row into WarsGunSoundCfg: ID, an integer m_Type, a Path string, and integer
 * minimum and maximum distances, five cells in all.
 */
using System;


namespace NorneDor
{
    public class WarsGunSoundCfg : BaseCfg
    {
        public int m_Type;
        public string Path;
        public int MinDistance;
        public int MaxDistance;

        public override void string2Item<T>(string path, T item, string[] str)
        {
            bool test = item is WarsGunSoundCfg;
            if (!test)
            {
                DebugHandler.LogError("错误:传的参数类型不是WarsGunSoundCfg");
            }
            WarsGunSoundCfg temp = item as WarsGunSoundCfg;
            int index = 0;
            temp.ID = Convert.ToInt32(str[index++]);
            temp.m_Type = Convert.ToInt32(str[index++]);
            // The field Path differs from the parameter path; the parameter is the table file
            // named in the error message below.
            temp.Path = str[index++];

            temp.MinDistance = Convert.ToInt32(str[index++]);
            temp.MaxDistance = Convert.ToInt32(str[index++]);

            if (str.Length != index)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
