/*
 * On enable, hides the telescope button if it is active and shows the officer prompt for this
 * step.
 */
using UnityEngine;
using UnityEngine.UI;

public class Step4Ctrl : MonoBehaviour
{
    private TutorialManager m_tutorialManager;

    private void OnEnable()
    {
        Reset();
    }

	private void Reset ()
    {
        m_tutorialManager = NFLSceneManager._instance as TutorialManager;

        /// 使用望远镜按钮旋转复位调整
        TutorialTelescopeButCtrl tutorialTelescopeButCtrl = UIManager.ins.GetCompByName<TutorialTelescopeButCtrl>("TelescopeBut");
        // Because of the activeSelf check, enabling the step again leaves an already hidden button
        // as it is.
        if (tutorialTelescopeButCtrl.gameObject.activeSelf)
        {
            tutorialTelescopeButCtrl.gameObject.SetActive(false);
        }        

        /// 官员旁白恢复初始状态
        UIManager.ins.ShowOfficerPrompt(3, 2);
    }

    private void OnDisable()
    {
    }
}
