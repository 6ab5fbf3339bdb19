/*
 * Popup with a mask, a close button and an equipped-state button. Awake binds the three clicks
 * through UGUIListener and OnDestroy clears them. Showing runs InitData then InitShow, while both
 * the mask and the close button hide the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using NorneDor;

public class AircraftTipsPanel : BaseUIClass
{
    // 遮罩
    public GameObject m_MaskObj;
    // 关闭
    public GameObject m_CloseBtn;
    // 已装备
    public GameObject m_LeftBtn;
    public Text m_LeftText;

    void Awake()
    {
        AddDelegate();
    }

    #region 按钮监听
    private void AddDelegate()
    {
        // 遮罩
        UGUIListener.Get(m_MaskObj).onClick = OnClickClose;
        // 关闭按钮
        UGUIListener.Get(m_CloseBtn).onClick = OnClickClose;
        // 已装备按钮
        UGUIListener.Get(m_LeftBtn).onClick = OnClickLeftBtn;
    }

    private void RemoveDelegate()
    {
        UGUIListener.Get(m_MaskObj).onClick = null;
        UGUIListener.Get(m_CloseBtn).onClick = null;
        UGUIListener.Get(m_LeftBtn).onClick =  null;
    }

    private void OnDestroy()
    {
        RemoveDelegate();
    }
    #endregion

    #region 控制显隐
    // 显示
    public override void SetVisible(bool isVisible)
    {
        // Init runs on every show, so the label is reset each time the panel opens; hiding only
        // deactivates.
        if (isVisible)
        {
            this.gameObject.SetActive(true);
            Init();
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }
    #endregion

    #region 数据显示
    // 初始化
    void Init()
    {
        InitData();
        InitShow();
    }

    // 重置数据
    void InitData()
    {
    }

    // 显示
    void InitShow()
    {
        m_LeftText.text = "已装备";
    }
    #endregion

    // 点击关闭
    void OnClickClose(GameObject obj)
    {
        // Goes through the same override, so closing never runs Init.
        SetVisible(false);
    }

    // 点击左侧按钮
    void OnClickLeftBtn(GameObject obj)
    {
    }
}
