using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of battle stats. The values go in order into text1 to text5: total, wins, losses, ships
/// sunk, times sunk.
/// </summary>
public class StatisticItem : MonoBehaviour {

    /// <summary>
    /// 顺序为 总场次 胜利 失败 击破 受损
    /// </summary>
    public Text text1;

    /// <summary>
    /// 顺序为 总场次 胜利 失败 击破 受损
    /// </summary>
    public Text text2;

    /// <summary>
    /// 顺序为 总场次 胜利 失败 击破 受损
    /// </summary>
    public Text text3;

    /// <summary>
    /// 顺序为 总场次 胜利 失败 击破 受损
    /// </summary>
    public Text text4;

    /// <summary>
    /// 顺序为 总场次 胜利 失败 击破 受损
    /// </summary>
    public Text text5;

    /// <summary>
    /// 设置统计数据
    /// </summary>
    public void SetStatisticItem(int value1, int value2, int value3, int value4, int value5)
    {
        text1.text = value1.ToString();
        text2.text = value2.ToString();
        text3.text = value3.ToString();
        text4.text = value4.ToString();
        text5.text = value5.ToString();
    }
}
