/*
 * On enable, takes the tutorial manager from the scene manager, shows an officer prompt and all
 * ship markers, then sets the scene's player to the ship found under the name
 * "HuaShengDun(USA)(Clone)".
 */
using UnityEngine;

/// <summary>
/// 阶段16控制器：显示行驶操控按钮和所有船标牌；
/// 为了确保过渡到阶段17，从阶段16开始将沃尔克号玩家船对象换成华盛顿号玩家船对象
/// </summary>

public class Step16Ctrl : MonoBehaviour
{
    private TutorialManager m_tutorialManager;

    private void OnEnable()
    {
        Reset();
    }

    private void Reset()
    {
        Debug.Log("阶段16初始化:显示行驶操控按钮！");
        m_tutorialManager = NFLSceneManager._instance as TutorialManager;
        UIManager.ins.ShowOfficerPrompt(12, 11);
        m_tutorialManager.DisplyAllShipMakers(true);

        /// 将沃尔克号玩家船对象替换为华盛顿号玩家船对象
        NFLSceneManager.player = m_tutorialManager.GetShip("HuaShengDun(USA)(Clone)");
        Debug.Log("阶段16中设置当前华盛顿号玩家船对象===============" + NFLSceneManager.player);
    }
}
