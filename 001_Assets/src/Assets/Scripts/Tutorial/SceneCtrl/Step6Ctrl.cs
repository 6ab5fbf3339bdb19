/*
 * On enable, takes the tutorial manager from the scene manager and shows this step's officer
 * prompt.
 */
using UnityEngine;

public class Step6Ctrl : MonoBehaviour
{
    private TutorialManager m_tutorialManager;

    private void OnEnable()
    {
        Reset();
    }

    private void Reset()
    {
        m_tutorialManager = NFLSceneManager._instance as TutorialManager;

        /// 官员旁白恢复初始状态
        UIManager.ins.ShowOfficerPrompt(6, 5);
    }
}
