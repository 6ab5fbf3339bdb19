/*
 * Each frame, once the ship named "ChangLiang(JAPAN)(Clone)" is projected into the middle of the
 * screen, restores the dialog, hides the perspective prompt and moves the tutorial to Step10. On
 * enable it creates the friendly ships and the second enemy group, makes "WoErKe(USA)(Clone)" the
 * player, shows a prompt and sets the ChangLiang ship as the locked target.
 */
using UnityEngine;

public class Step9Ctrl : MonoBehaviour
{
    private TutorialManager m_tutorialManager;
    private bool isLocked;
    
    private void OnEnable()
    {
        Reset();
    }

    private void Update()
    {
        Wars_ShipLocalValue enemyChangLiang = m_tutorialManager.GetShip("ChangLiang(JAPAN)(Clone)");
        Vector3 targetPosition = Camera.main.WorldToScreenPoint(enemyChangLiang.transform.position);
        // The middle region is 35% to 65% of the width and height. On a screen 1080 high, y must
        // lie between 378 and 702, and a z above 0 keeps out points behind the camera.
        if (targetPosition.z > 0
                && targetPosition.x >= Screen.width * 0.35f && targetPosition.x <= Screen.width * 0.65f
                    && targetPosition.y >= Screen.height * 0.35f && targetPosition.y <= Screen.height * 0.65f)
        {
            isLocked = true;
        }

        if (isLocked)
        {
            isLocked = false;

            Debug.Log("玩家已经将视角转到敌舰长良号在屏幕中心区域，因此阶段9过渡到阶段10！");
            TutorialDialog dialog = UIManager.ins.GetCompByName<TutorialDialog>("Dialog");
            dialog.SetDialogBack();

            /// 删除视角调整提示预制件
            TutorialPerspectivePrompt perspectivePrompt = UIManager.ins.GetCompByName<TutorialPerspectivePrompt>("PerspectivePrompt");
            perspectivePrompt.gameObject.SetActive(false);
            
            m_tutorialManager.CurrentStep = Step.Step10;
        }
    }
    
    private void Reset()
    {
        isLocked = false;
        m_tutorialManager = NFLSceneManager._instance as TutorialManager;
        
        /// 生成友军舰队
        m_tutorialManager.InitFriendShips(0.15f);

        /// 生成第二批敌方船只
        m_tutorialManager.InitEnemyShipsSecond(m_tutorialManager.GetShip("WoErKe(USA)(Clone)"), 0.15f);

        /// 再次确保设置玩家船为沃尔克号对象
        NFLSceneManager.player = m_tutorialManager.GetShip("WoErKe(USA)(Clone)");
        Debug.Log("阶段9中设置当前沃尔克号玩家船对象===============" + NFLSceneManager.player);

        /// 恢复官员旁白初始状态
        UIManager.ins.ShowOfficerPrompt(8, 7);

        /// 设置阶段9炮火攻击的目标敌舰
        m_tutorialManager.SetLockedTarget(m_tutorialManager.GetShip("ChangLiang(JAPAN)(Clone)"));
        Debug.Log("设定玩家锁定的目标敌舰==================" + m_tutorialManager.GetShip("ChangLiang(JAPAN)(Clone)"));
    }

    /// <summary>
    /// Resets touch input with the same step-two camera call that the step-two controller makes on
    /// disable.
    /// </summary>
    private void OnDisable()
    {
        /// 临时解除已经战胜敌舰摄像机的触屏锁定
        TutorialCamera._instance.ResetStep2CameraTouchInput();
    }
}
