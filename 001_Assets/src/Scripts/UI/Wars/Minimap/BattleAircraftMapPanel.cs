/*
 * Button layout of the aircraft map overlay: back, select-all, attack, fold, attack-mode and
 * weapon-config buttons, a weapon-count text and the squadron entries. Awake binds each button and
 * every entry in m_AircraftTroopsList to its click handler through UGUIListener, and OnDestroy
 * clears the same set. SetVisible(true) activates the object and runs Init, which calls InitData
 * before InitShow; SetVisible(false) only deactivates it.
 */
using UnityEngine;

public class BattleAircraftMapPanel : BaseUIClass
{
    // 地图-顶部返回按钮
    public GameObject m_BackBtn;

    // 地图-一键全选按钮
    public GameObject m_SelectAllBtn;

    // 地图-攻击按钮
    public GameObject m_AttackBtn;

    // 地图-折叠按钮
    public GameObject m_FoldBtn;

    // 地图-攻击模式按钮
    public GameObject m_AttackModeBtn;

    // 地图-武器配置按钮
    public GameObject m_WeaponBtn;

    // 地图-武器数量显示
    public UnityEngine.UI.Text m_WeaponCountText;

    // 中队列表
    public Transform[] m_AircraftTroopsList;

    void Awake()
    {
        AddDelegate();
    }

    #region 按钮监听
    private void AddDelegate()
    {
        UGUIListener.Get(m_BackBtn).onClick = OnClickBackBtn;
        UGUIListener.Get(m_SelectAllBtn).onClick = OnClickSelectAllBtn;
        UGUIListener.Get(m_AttackBtn).onClick = OnClickAttackBtn;
        UGUIListener.Get(m_FoldBtn).onClick = OnClickFoldBtn;
        UGUIListener.Get(m_AttackModeBtn).onClick = OnClickAttackModeBtn;
        UGUIListener.Get(m_WeaponBtn).onClick = OnClickWeaponBtn;
        // All entries share the one handler OnClickAircraftTroopBtn.
        for (int i = 0; i < m_AircraftTroopsList.Length; i++)
        {
            UGUIListener.Get(m_AircraftTroopsList[i].gameObject).onClick = OnClickAircraftTroopBtn;
        }
        
    }

    private void RemoveDelegate()
    {
        UGUIListener.Get(m_BackBtn).onClick = null;
        UGUIListener.Get(m_SelectAllBtn).onClick = null;
        UGUIListener.Get(m_AttackBtn).onClick = null;
        UGUIListener.Get(m_FoldBtn).onClick = null;
        UGUIListener.Get(m_AttackModeBtn).onClick = null;
        UGUIListener.Get(m_WeaponBtn).onClick = null;

        // Mirrors the loop in AddDelegate, so any button or entry bound there has to be cleared
        // here as well.
        for (int i = 0; i < m_AircraftTroopsList.Length; i++)
        {
            UGUIListener.Get(m_AircraftTroopsList[i].gameObject).onClick = null;
        }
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
        // Init runs on every show, so the panel redoes its data and display setup each time it
        // opens.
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
    }

    // 点击顶部返回按钮
    void OnClickBackBtn(GameObject obj)
    {

    }

    // 点击地图一键选择全部按钮按钮
    void OnClickSelectAllBtn(GameObject obj)
    {

    }

    // 点击地图攻击按钮
    void OnClickAttackBtn(GameObject obj)
    {

    }

    // 点击地图折叠按钮
    void OnClickFoldBtn(GameObject obj)
    {

    }

    // 点击地图攻击模式按钮
    void OnClickAttackModeBtn(GameObject obj)
    {

    }

    // 点击地图武器配置按钮
    void OnClickWeaponBtn(GameObject obj)
    {

    }

    // 点击左侧中队按钮
    void OnClickAircraftTroopBtn(GameObject obj)
    {

    }
    #endregion

}
