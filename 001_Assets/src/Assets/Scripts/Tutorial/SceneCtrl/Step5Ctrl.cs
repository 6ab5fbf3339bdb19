/*
 * Each frame, compares the crosshair's screen position with the projected position of the ship
 * named "NeiChuan(JAPAN)(Clone)". When they are close enough, the controller restores the dialog,
 * hides the gun-direction prompt and moves the tutorial to Step6. On enable it finds the crosshair
 * and shows the prompt. On disable it resets the camera's step-five touch input.
 */
using UnityEngine;

public class Step5Ctrl : MonoBehaviour
{
    private TutorialManager m_tutorialManager;
    private TutorialCrossShair m_tutorialCrossShair;
    private bool isLocked;

    private void OnEnable()
    {
        Reset();
    }

    private void Reset()
    {
        m_tutorialManager = NFLSceneManager._instance as TutorialManager;
        m_tutorialCrossShair = UIManager.ins.GetCompByName<TutorialCrossShair>("Crosshair_Main");

        isLocked = false;

        /// 官员旁白恢复初始状态
        UIManager.ins.ShowOfficerPrompt(5, 4);
    }

    private void Update()
    {
        Wars_ShipLocalValue enemyNeiChuan = m_tutorialManager.GetShip("NeiChuan(JAPAN)(Clone)");
        Vector3 targetPosition = Camera.main.WorldToScreenPoint(enemyNeiChuan.transform.position);

        // The tolerance is 5% of the target's own coordinates, not of the screen. A target at x
        // 1000 accepts 950 to 1050, but one at x 100 accepts only 95 to 105.
        if (m_tutorialCrossShair.transform.position.y >= targetPosition.y * 0.95f
                && m_tutorialCrossShair.transform.position.y <= targetPosition.y * 1.05f
                    && m_tutorialCrossShair.transform.position.x >= targetPosition.x * 0.95f
                        && m_tutorialCrossShair.transform.position.x <= targetPosition.x * 1.05f)
        {
            isLocked = true;
        }

        if (isLocked)
        {
            Debug.Log("已经锁定目标敌舰，因此阶段5过渡到阶段6！");
            TutorialDialog dialog = UIManager.ins.GetCompByName<TutorialDialog>("Dialog");
            dialog.SetDialogBack();
            /// 销毁瞄准方向调整提示预制件
            TutorialGunDirPrompt gunDirPrompt = UIManager.ins.GetCompByName<TutorialGunDirPrompt>("GunDirPrompt");
            gunDirPrompt.gameObject.SetActive(false);
            
            isLocked = false;
            m_tutorialManager.CurrentStep = Step.Step6;
        }
    }

    private void OnDisable()
    {
        /// 临时解除允许瞄准敌舰后才能调整视角摄像机触屏锁定
        TutorialCamera._instance.ResetStep5CameraTouchInput();
    }
}
