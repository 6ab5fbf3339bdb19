/*
 * Fills a GuideDialogCfg from one table row of five columns in fixed order: an integer ID, the
 * speaker name, a path, an integer position and the dialog text. A row with fewer columns throws
 * on the array index. A row with extra columns is still read, and an error is then logged with the
 * file path.
 */
using UnityEngine;
using System;

[Serializable]
public class GuideDialogCfg : NorneDor.BaseCfg
{
    public string Speakername;
    public string Path;
    public int Position;
    public string DialogContext;

    public GuideDialogCfg()
    {
    }

    override public void string2Item<T>(string path, T item, string[] str)
    {
        if (!(item is GuideDialogCfg))
        {
            DebugHandler.LogError("错误:传的参数类型不是GuideDialogCfg");
        }

        GuideDialogCfg config = item as GuideDialogCfg;
        int index = 0;
        config.ID = System.Convert.ToInt32(str[index++]);
        config.Speakername = str[index++];
        config.Path = str[index++];
        config.Position = System.Convert.ToInt32(str[index++]);
        config.DialogContext = str[index++];

        if (str.Length != index)
        {
            DebugHandler.LogError(path + "行列结构出错");
        }
    }
}
