/*
 * On enable, clears the scene's player, asks the tutorial manager to create the friendly ships
 * with 0.15, and starts the step-one camera movement if a tutorial camera exists.
 */
using UnityEngine;

public class Step1Ctrl : MonoBehaviour
{
    private TutorialManager m_tutorialManager;
    
    private void OnEnable()
    {
        Reset();
    }
    
    private void Update()
    {

    }

    private void Reset()
    {
        /// 清除上一场战斗中沃尔克号玩家船的生成
        NFLSceneManager.player = null;

        /// 生成友方三艘船
        m_tutorialManager = NFLSceneManager._instance as TutorialManager;
        m_tutorialManager.InitFriendShips(0.15f);

        if (TutorialCamera._instance != null)
        {
            TutorialCamera._instance.SetStep1CameraMovement(m_tutorialManager);
        }
    }
}
