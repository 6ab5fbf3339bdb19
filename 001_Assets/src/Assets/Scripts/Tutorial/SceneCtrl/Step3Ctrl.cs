/*
 * On enable, shows an officer prompt and turns on the crosshair. This step takes the tutorial
 * manager from its parent's components rather than from the scene manager.
 */
using UnityEngine;

public class Step3Ctrl : MonoBehaviour
{
    private TutorialManager m_tutorialManager;

    private void OnEnable()
    {
        Reset();
    }

	private void Reset ()
    {
        m_tutorialManager = transform.parent.GetComponent<TutorialManager>();
        
        /// 官员旁白二恢复初始状态
        UIManager.ins.ShowOfficerPrompt(2, 1);

        /// 显示机炮瞄准星
        TutorialCrossShair tutorialCrossShair = UIManager.ins.GetCompByName<TutorialCrossShair>("Crosshair_Main");
        tutorialCrossShair.gameObject.SetActive(true);
    }
}
