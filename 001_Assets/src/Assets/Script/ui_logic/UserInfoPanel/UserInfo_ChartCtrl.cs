/*
 * Shows the player's win and loss shares as two percentage labels and two filled images, choosing
 * a label layout by system language.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserInfo_ChartCtrl : MonoBehaviour
{
    /// <summary>
    /// 语言道理为 胜率 败率
    /// </summary>
    public GameObject Type1;
    public Text Type1_VT;
    public Text Type1_DT;


    /// <summary>
    /// 语言道理为 败率 胜率 
    /// </summary>
    public GameObject Type2;
    public Text Type2_VT;
    public Text Type2_DT;

    /// <summary>
    /// 胜场饼图
    /// </summary>
    public Image VP;

    /// <summary>
    /// 败场饼图
    /// </summary>
    public Image DP;

    /// <summary>
    /// 设置饼图数据
    /// </summary> 
    public void SetUserInfoChart(int victory, int total)
    {
        float victoryProbability = (float)((float)victory / (float)total);
        float defeatProbability = 1 - victoryProbability;

        // A total of zero is shown as 100% wins and 0% losses. This branch replaces the values
        // computed above, which are not numbers when the total is zero. For example, 3 wins of 4
        // give 0.75 and 0.25.
        if (total == 0)
        {
            victoryProbability = 1.0f;
            defeatProbability = 0.0f;
        }
        else
        {
            victoryProbability = (float)((float)victory / (float)total);
            defeatProbability = 1 - victoryProbability;
        }

        if (Application.systemLanguage == SystemLanguage.Chinese)
        {
            Type2.SetActive(false);
            Type1.SetActive(true);
            // "P" formats with two decimals in the current culture, for example 0.75 as 75.00 with
            // a percent sign.
            Type1_VT.text = victoryProbability.ToString("P");
            Type1_DT.text = defeatProbability.ToString("P");
        }
        else
        {
            Type1.SetActive(false);
            Type2.SetActive(true);
            Type2_VT.text = victoryProbability.ToString("P");
            Type2_DT.text = defeatProbability.ToString("P");
        }


        VP.fillAmount = victoryProbability;
        DP.fillAmount = defeatProbability;
    }
}
