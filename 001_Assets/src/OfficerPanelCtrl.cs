// 教學旁白物件: 顯示官士的頭貼、名字、對話及提示文字
using UnityEngine;
using UnityEngine.UI;

public class OfficerPanelCtrl : MonoBehaviour
{
    public RawImage[] Posts;
    public Text NameText;
    public Text DialogText;
    public Text TipText;

    /// <summary>
    /// Shows the portrait at postIndex with the texture it already has, and fills the dialog and
    /// tip texts from the string table by ID. NameText is left unchanged.
    /// </summary>
    public void SetOfficer(int postIndex, int dialogMsg, int tipMsg)
    {
        _showPost(postIndex, null);
        DialogText.text = _getString(dialogMsg);
        TipText.text = _getString(tipMsg);
    }

    /// <summary>
    /// Loads the portrait from the icons assets by cfg.Path and clears the tip. If the load or cast
    /// gives null, the portrait keeps its old texture.
    /// </summary>
    public void SetOfficer(GuideDialogCfg cfg)
    {
        _showPost(cfg.Position, Wars_Values.LoadObject(LoadAssetType.icons, cfg.Path) as Texture);
        NameText.text = cfg.Speakername;
        DialogText.text = cfg.DialogContext;
        TipText.text = string.Empty;
    }

    /// <summary>
    /// Only the matching index stays active, so an out-of-range index hides every portrait.
    /// </summary>
    private void _showPost(int postIndex, Texture post)
    {
        for (int i = 0; i < Posts.Length; i++)
        {
            Posts[i].gameObject.SetActive(i == postIndex);
            if (i == postIndex && post != null)
            {
                Posts[i].texture = post;
            }
        }
    }

    /// <summary>
    /// An unknown ID yields null, because TryGetValue sets the out value to its default.
    /// </summary>
    private string _getString(int msgID)
    {
        string text;
        Wars_Values.stringsDic.TryGetValue(msgID, out text);
        return text;
    }
}
