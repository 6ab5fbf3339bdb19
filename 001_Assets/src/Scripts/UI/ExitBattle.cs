/*
 * Opens the battle settings panel when this object is clicked. The click handler is attached in
 * Awake and cleared in OnDestroy.
 */
using UnityEngine;

/// <summary>
/// 弹出系统菜单
/// </summary>
public class ExitBattle : MonoBehaviour
{
    public GameObject SystemMenu;
    public GameObject SystemMenuBK;//背景
    public GameObject Exit;
    public GameObject RetrurnGame;

    public Wars_SceneManage m_SceneManage;
    void Awake()
    {
        UGUIListener.Get(gameObject).onClick = _onMoreClick;
    }
    private void Update()
    {
    }
    void OnDestroy()
    {
        UGUIListener.Get(gameObject).onClick = null;
    }

    void _onMoreClick(GameObject obj)
    {
        // Only shows the settings panel; this component does not hide anything itself.
        UIManager.ins.SetUIVisible<BattleSettingPanel>("BattleSettingPanel", true);
    }
}
