/*
 * Toggles the battle camera between two zoom levels from a clickable UI element, remembering the
 * last zoom used in each state. Opening saves the current zoomValue as m_CloseValue and applies
 * m_OpenValue; closing saves the current zoom as m_OpenValue and restores m_CloseValue. A click
 * also plays a sound, updates the BattleSettingPanel sector texture and sets IsCamtoNear. A static
 * instance pointer lets other scripts force the telescope closed or toggle it through the static
 * methods.
 */
using UnityEngine;
using UnityEngine.UI;


public class TelescopeControl : MonoBehaviour
{
    public BattleCamera m_BattleCam;    //战斗相机
    public float m_OpenValue = 1f;      //打开望远镜值
    public float m_ExpandValue = 1f;    //可理解为当前zoomValue，显示镜头值到大
    public float m_ShrinkValue= 0.5f;   //显示镜头值拉近

    private GameObject m_CurObj;         //当前对象
    private bool m_IsOpened;             //是否已经打开了
    public float m_CloseValue;

    //自身的静态指针，因为有的脚本需要改变镜头的拉伸，故把自身指针暴露给需要的脚本进行不能直接访问的调节。
    static TelescopeControl _ins;


    void Awake()
    {
        // The most recently awakened instance wins; OnDestroy clears the pointer only if it still
        // points here, and the static methods return quietly when it is null.
        _ins = this;

        m_CurObj = gameObject;
        UGUIListener.Get(m_CurObj).onClick += OnClickTelescope;
    }

    void OnDestroy()
    {
        UGUIListener.Get(m_CurObj).onClick -= OnClickTelescope;

        if (_ins == this)
        {
            _ins = null;
        }
    }

    public void SetCLoseTelescope()
    {
        m_IsOpened = false;
        // Setting 1 and then reading zoomValue back resets the remembered open zoom; the camera
        // then returns to m_CloseValue. Unlike a click, this plays no sound and does not update
        // the sector texture.
        m_BattleCam.zoomValue = 1f;
        m_OpenValue = m_BattleCam.zoomValue;
        m_BattleCam.zoomValue = m_CloseValue;

        m_BattleCam.IsCamtoNear = m_IsOpened;
    }

    /// <summary>
    /// 点击打开或关闭按钮
    /// </summary>
    /// <param name="obj"></param>
    void OnClickTelescope(GameObject obj)
    {
        // Clicks are ignored once the observed ship has sunk.
        if (NFLSceneManager.observer != null && NFLSceneManager.observer.sunk)
        {
            return;
        }
        m_IsOpened = !m_IsOpened;

        if (m_IsOpened == true)
        {
            // Example: closed at 0.8, opening saves 0.8 and applies an m_OpenValue of 1. If the
            // zoom is changed to 0.6 while open, closing saves 0.6 and returns to 0.8, and the
            // next open goes to 0.6.
            m_CloseValue = m_BattleCam.zoomValue;
            m_BattleCam.zoomValue = m_OpenValue;

            SourceManager2.ins.PlayAudioSound("UI_TelescopeOpen");
        }
        else
        {
            m_OpenValue = m_BattleCam.zoomValue;
            m_BattleCam.zoomValue = m_CloseValue;

            SourceManager2.ins.PlayAudioSound("UI_TelescopeClose");
        }

        //获取扇形顺序表
        BattleSettingPanel battSetPanel = UIManager.ins.GetCompByName<BattleSettingPanel>("BattleSettingPanel");
        if (battSetPanel != null && BattleCamera._ins != null)
        {
            battSetPanel.SetSectorTexture(CommonFunc.Instance.GetCurShipOperateType(), m_IsOpened);
        }

        m_BattleCam.IsCamtoNear = m_IsOpened;

    }

    /// <summary>
    /// 强制修改镜头远近，大部分是方便于操作的，和用户的操作不太一样
    /// 
    /// </summary>
    public static void SetTelescopeZoom2()
    {
        if (_ins == null)
        {
            return;
        }

        _ins.SetCLoseTelescope2();
    }

    public void SetCLoseTelescope2()
    {
        m_IsOpened = false;
        m_BattleCam.zoomValue = 1f;
        m_OpenValue = m_BattleCam.zoomValue;
        m_BattleCam.zoomValue = m_CloseValue;

        m_BattleCam.IsCamtoNear = m_IsOpened;

        // Same as SetCLoseTelescope, and it also hides the first entry of the camera's ZoomGroup.
        m_BattleCam.ZoomGroup[0].gameObject.SetActive(false);
    }

    /// <summary>
    /// 方便船员UI浮在望远镜上面
    /// </summary>
    public void SetUIonTop()
    {
        RectTransform trans = m_CurObj.transform as RectTransform;
        // As the first sibling, this element draws first, so later siblings render over it.
        trans.SetAsFirstSibling();
    }


    /// <summary>
    /// 强制修改镜头远近，大部分是方便于操作的，和用户的操作不太一样
    /// 
    /// </summary>
    public static void SetTelescopeZoom()
    {
        if (_ins == null)
        {
            return;
        }

        _ins.SetCLoseTelescope();
    }

    public static void PCTelescopeZoom()
    {
        if (_ins == null)
        {
            return;
        }

        // OnClickTelescope does not read obj, so passing null acts exactly like a click.
        _ins.OnClickTelescope(null);
    }
}
