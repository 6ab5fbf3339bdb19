/*
 * Each frame, checks whether the ship named "NeiChuan(JAPAN)(Clone)" is projected into the middle
 * of the screen. Once it is, the controller restores the dialog, hides the perspective prompt and
 * sets the tutorial to Step3. On enable it shows the ship markers, creates the first enemy group
 * around the "HuaShengDun(USA)(Clone)" ship, shows a prompt and makes that ship the player. On
 * disable it resets the camera's step-two touch input.
 */
using UnityEngine;

public class Step2Ctrl : MonoBehaviour
{
    private TutorialManager m_tutorialManager;
    private bool isLocked;

    private void OnEnable()
    {
        Reset();
    }

    private void Update()
    {
        Wars_ShipLocalValue enemyNeiChuan = m_tutorialManager.GetShip("NeiChuan(JAPAN)(Clone)");
        Vector3 targetPosition = Camera.main.WorldToScreenPoint(enemyNeiChuan.transform.position);
        // A z above 0 keeps out points behind the camera. The box is the central 30% on each axis,
        // for example x from 672 to 1248 on a screen 1920 wide.
        if (targetPosition.z > 0
                && targetPosition.x >= Screen.width * 0.35f && targetPosition.x <= Screen.width * 0.65f
                    && targetPosition.y >= Screen.height * 0.35f && targetPosition.y <= Screen.height * 0.65f)
        {
            isLocked = true;
        }

        if (isLocked)
        {
            isLocked = false;
            TutorialDialog dialog = UIManager.ins.GetCompByName<TutorialDialog>("Dialog");
            dialog.SetDialogBack();
            /// 删除视角调整提示预制件
            TutorialPerspectivePrompt perspectivePrompt = UIManager.ins.GetCompByName<TutorialPerspectivePrompt>("PerspectivePrompt");
            perspectivePrompt.gameObject.SetActive(false);

            Debug.Log("玩家已经将视角转到敌舰内川号在屏幕中心区域，因此阶段2过渡到阶段3！");
            m_tutorialManager.CurrentStep = Step.Step3;
        }
    }

    private void Reset()
    {
        isLocked = false;
        m_tutorialManager = NFLSceneManager._instance as TutorialManager;

        /// 显示所有的船标牌
        m_tutorialManager.DisplyAllShipMakers(true);

        /// 第一批敌方船只
        m_tutorialManager.InitEnemyShipsFirst(m_tutorialManager.GetShip("HuaShengDun(USA)(Clone)"), 0.15f);

        UIManager.ins.ShowOfficerPrompt(1, 0);

        /// 设置当前玩家船
        NFLSceneManager.player = m_tutorialManager.GetShip("HuaShengDun(USA)(Clone)");
        Debug.Log("阶段2中设置当前华盛顿号玩家船对象===============" + NFLSceneManager.player);
    }

    private void OnDisable()
    {
        /// 临时解除已经战胜敌舰摄像机的触屏锁定
        TutorialCamera._instance.ResetStep2CameraTouchInput();
    }
}
