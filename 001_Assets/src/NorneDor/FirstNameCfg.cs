  /*
   * Fills a FirstNameCfg from a two-column row, an integer ID and a surname string, loaded from a
   * per-language table file.
   */
  using System;

namespace NorneDor
{
    public class FirstNameCfg : BaseCfg
    {
        //first（姓）
        public string FirstName;

        public override void string2Item<T>(string path, T item, string[] str)
        {
            bool bSucceed = item is FirstNameCfg;
            if (bSucceed == false)
            {
                DebugHandler.LogError("错误:传的参数类型不是" + "FirstCfg");
            }
            FirstNameCfg temp = (item as FirstNameCfg);
            int iIndex = 0;
            temp.ID =  Convert.ToInt32(str[iIndex++]);
            // The surname text is stored exactly as read, including any surrounding spaces.
            temp.FirstName =  str[iIndex++];

            //配置表中列数与读取到的一行列数对比
            if (str.Length != iIndex)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
