  /*
   * Fills a DialogueCfg from a two-column row, ID and Value text; CfgMgr copies every Value into a
   * static ID-keyed string lookup and then removes this table.
   */
  using System;

namespace NorneDor
{
    public class DialogueCfg : BaseCfg
    {
        //Value
        public string Value;

        public override void string2Item<T>(string path, T item, string[] str)
        {
            bool bSucceed = item is DialogueCfg;
            if (bSucceed == false)
            {
                DebugHandler.LogError("错误:传的参数类型不是" + "DialogueCfg");
            }
            DialogueCfg temp = (item as DialogueCfg);
            int iIndex = 0;
            temp.ID =  Convert.ToInt32(str[iIndex++]);
            // Text is taken verbatim; a tab inside it would split into an extra column and trip
            // the count check.
            temp.Value =  str[iIndex++];

            //配置表中列数与读取到的一行列数对比
            if (str.Length != iIndex)
            {
                DebugHandler.LogError(path + "行列结构出错");
            }
        }
    }
}
