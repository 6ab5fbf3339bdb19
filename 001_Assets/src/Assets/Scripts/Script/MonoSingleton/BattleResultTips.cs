using UnityEngine;

/// <summary>
/// battle结束结果提示界面
/// </summary>
public class BattleResultTips : MonoBehaviour
{
    /// <summary>
    /// 失败对象
    /// </summary>
	public  GameObject m_FailObj;
    /// <summary>
    /// 成功对象
    /// </summary>
	public  GameObject m_SuccessObj;

    /// <summary>
    /// 展示界面
    /// </summary>
    /// <param name="isSuccess"></param>
    public void Show(bool isSuccess)
	{
		// Each branch turns on one result object and plays its clip; nothing here turns either
		// object off again.
		if(isSuccess)
		{
			m_SuccessObj.SetActive(true);
            SourceManager2.ins.PlayAudioSound("Victory00");
		}
		else
		{
			m_FailObj.SetActive(true);
            SourceManager2.ins.PlayAudioSound("Defeat00");
		}
    }

    /// <summary>
    /// 成功特效
    /// </summary>
    private void _successEffect()
    {

    }
}
