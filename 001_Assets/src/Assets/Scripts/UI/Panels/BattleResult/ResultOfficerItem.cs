/*
 * Shows one officer's result after battle: icon, frame colour, star row, level with an experience
 * bar, and a skill bar. Officer data comes from the officer config by officerID. The experience
 * needed comes from the grade config keyed by the officer's current level. The skill cap is read
 * from global setting entry 7. Bars show "Max" and fill fully once the cap is reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultOfficerItem : MonoBehaviour
{
    public RawImage m_Icon;
    public Image m_KuangImage;
    public Text m_LevelText;
    public Image[] m_StarImages;

    public Image m_ExpPercentImage;
    public Text m_ExpText;

    public Image m_SkillPercentImage;
    public Text m_SkillText;

    public Sprite m_BrightStar;
    public Sprite m_GrayStar;

    /// <summary>
    /// Indexed by RankLimit - 1, so RankLimit 1 uses the first colour and the array needs an entry
    /// for the highest RankLimit.
    /// </summary>
    public Color[] m_RankColors;

    public void Show(MsgClass.OfficerSettleInfo officerInfo, int officerID)
    {
        var officerData = Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.WarsOfficerCfg>(NorneDor.CfgType.WarsOfficer, officerID).OfficerData;

        m_Icon.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, officerData.MiniIconID) as Texture;

        m_KuangImage.color = m_RankColors[officerData.RankLimit - 1];

        // Shows RankLimit stars and hides the rest; with RankLimit 5 and Rank 3, stars 0 to 2 are
        // bright, 3 and 4 gray, and any further stars hidden.
        for (int i = 0; i < m_StarImages.Length; i++)
        {
            if (i < officerData.RankLimit)
            {
                m_StarImages[i].gameObject.SetActive(true);
                m_StarImages[i].sprite = i < officerData.Rank ? m_BrightStar : m_GrayStar;
            }
            else
            {
                m_StarImages[i].gameObject.SetActive(false);
            }
        }

        // A level at or above the cap shows the cap and a full bar instead of progress.
        var isMax = officerInfo.level >= officerData.LvLimit;
        var showLevel = isMax ? officerData.LvLimit : officerInfo.level;
        m_LevelText.text = "Lv." + showLevel.ToString();

        if (isMax)
        {
            m_ExpPercentImage.fillAmount = 1f;
            m_ExpText.text = "Max";
        }
        else
        {
            // Experience needed for the current level; the fill is exp divided by it, so 150 of
            // 300 gives 0.5.
            var expTable = Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.WarsGradeCfg>(NorneDor.CfgType.WarsGrade, officerInfo.level).OfficerExp;
            m_ExpPercentImage.fillAmount = (float)officerInfo.exp / expTable;
            m_ExpText.text = officerInfo.exp + "/" + expTable;
        }

        // The skill cap is parsed from the setting's text, so a non-integer value makes int.Parse
        // throw.
        var skillLimit = int.Parse(Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.GlobalSettingCfg>(NorneDor.CfgType.GlobalSetting, 7).Value);
        var isMaxSkill = officerInfo.skilful >= skillLimit;
        if (isMaxSkill)
        {
            m_SkillPercentImage.fillAmount = 1f;
            m_SkillText.text = "Max";
        }
        else
        {
            m_SkillPercentImage.fillAmount = (float)officerInfo.skilful / skillLimit;
            m_SkillText.text = officerInfo.skilful + "/" + skillLimit;
        }
    }
}
