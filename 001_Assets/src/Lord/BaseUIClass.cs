/*
 * Base for panels that fade in: each subclass supplies SetVisible, and OnActivityFadeInEvent
 * resets the fade counters to 0/255/0 and zeroes every nested UICanvasGroup. It then sets the root
 * group's alpha from a 0–255 value, activates the object, and sets UIManager's fade-in flag.
 */
using UnityEngine;

/// <summary>
/// 所有界面类都要继承此类
/// </summary>
public abstract class BaseUIClass : MonoBehaviour {

    //渐显
    protected float m_frontNum = 0;
    protected float m_behindNum = 255;
    protected float m_flag = 0;//标记，当渐变值小时设置界面可见，当渐变值大于255时设置界面失效
    public bool m_isInit = false; //确保area1,area2,area3这些UI对象被执行一次

    /// <summary>
    /// 设置可见/不可见的虚函数
    /// </summary>
    /// <param name="isVisible"></param>
    public abstract void SetVisible(bool isVisible);


    //开始渐显
    public void OnActivityFadeInEvent()
    {
        setInitCanvaGroup();
        gameObject.SetActive(true);
		UIManager.ins.m_curUIType = E_UI_TYPE.NONO;
		UIManager.ins.isRunFadIn = true;
    }

    //生成该预设后执行渐变优化算法
    public void setInitCanvaGroup()
    {
        m_frontNum = 0;
        m_behindNum = 255;
        m_flag = 0;

        setUIAlpha(m_frontNum);
    }

    /// <summary>
    /// 设置界面UI元素（包括子元素）的alpha值
    /// </summary>
    /// <param name="val"></param>
    public void setUIAlpha(float val)
    {
        //将子层的alpha值设置为0【如果不使用子层，会出现和渐变算法不兼容的情况】
        _setChildUIAlpha();
        // This runs after the child pass because GetComponentsInChildren also returns the root's
        // own group, which that pass zeroes.
        UICanvasGroup uiCanvasGroup = this.gameObject.GetComponent<UICanvasGroup>();
        // Converts 0–255 to 0–1 but caps at 0.99, so 127.5 gives 0.5 while 255 or more gives 0.99.
        uiCanvasGroup.alpha = ((val / 255.0f) >= 1) ? 0.99f : (val / 255.0f);
    }

    //设置子层的初始值都为0
    private void _setChildUIAlpha()
    {
        UICanvasGroup[] childGroups = this.gameObject.transform.GetComponentsInChildren<UICanvasGroup>();
        foreach (UICanvasGroup uiGroup in childGroups)
        {
            if (uiGroup.alpha != 0)
            {
                uiGroup.alpha = 0f;
            }
        }
    }
}
