  /*
   * Fills an AudioPathCfg from one tab-split table row: integer ID, then Name, then Path. It logs
   * an error with the table path when the row's column count is not three.
   */
  using System;

namespace NorneDor
{
    public class AudioPathCfg : BaseCfg
    {
        //分类类
        public string Name;
		//分类类
        public string Path;

        public override void string2Item<T>(string path, T item, string[] str)
        {
            bool bSucceed = item is AudioPathCfg;
            if (bSucceed == false)
            {
                DebugHandler.LogError("错误:传的参数类型不是" + "AudioPathCfg");
            }
            AudioPathCfg temp = (item as AudioPathCfg);
            int iIndex = 0;
            // Convert.ToInt32 throws on a non-numeric ID column, so a malformed ID stops the whole
            // table load.
            temp.ID =  Convert.ToInt32(str[iIndex++]);
            temp.Name =  str[iIndex++];
            temp.Path =  str[iIndex++];

            //配置表中列数与读取到的一行列数对比
            if (str.Length != iIndex)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
