/*
 * Fills one crew entry on a battle result panel. Awake caches the child widgets by path, so Show
 * must run after it. Show looks up config by the info's data ID and level, sets the icon, the
 * level text and the gained amount, then slides the bar to show progress within the current level.
 */
using UnityEngine;
using NorneDor;
using MsgClass;
using UnityEngine.UI;

public class BattleResultSeamanItem : MonoBehaviour
{
    private RawImage m_Icon;
    private Text m_LevelText;
    private Text m_AddExpText;
    private RectTransform m_BarTrans;

    public float m_InitBarX = -106.6f;
    public float m_BarLength = 106.6f;

    private Transform m_Trans;

    void Awake()
    {
        m_Trans = this.transform;
        m_Icon = m_Trans.Find("Icon").GetComponent<RawImage>();
        m_LevelText = m_Trans.Find("Level").GetComponent<Text>();
        m_AddExpText = m_Trans.Find("AddValue").GetComponent<Text>();
        m_BarTrans = m_Trans.Find("BarParent/BarMask/Bar") as RectTransform;
    }

    public void Show(OfficerSettleInfo seamanInfo, float addValue)
    {
        this.gameObject.SetActive(true);

        WarsOfficerCfg seamanCfg = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsOfficerCfg>(CfgType.WarsOfficer, seamanInfo.dataID);

        string iconId = seamanCfg.OfficerData.MiniIconID;
        m_Icon.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Officer, iconId) as Texture;

        m_LevelText.text = "Lv." + seamanInfo.level.ToString();
        m_AddExpText.text = "+" + addValue.ToString();

        WarsGradeCfg seamanGradeCfg = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsGradeCfg>(CfgType.WarsGrade, seamanInfo.level);

        // Progress is exp over the level's required experience. For example, 50 of 100 gives 0.5,
        // so barX = -106.6 + 0.5 * 106.6 = -53.3. Zero exp sits at -106.6 and a full level sits at
        // 0.
        float fPercent = (float)seamanInfo.exp / (float)seamanGradeCfg.OfficerExp;
        float barX = m_InitBarX + fPercent * m_BarLength;
        m_BarTrans.anchoredPosition = new Vector2(barX, m_BarTrans.anchoredPosition.y);
    }
}
