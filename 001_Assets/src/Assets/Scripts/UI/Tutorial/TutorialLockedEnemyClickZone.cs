//辅助类
using UnityEngine;
using UnityEngine.UI;

public class TutorialLockedEnemyClickZone : MonoBehaviour
{
    private TutorialManager m_tutorialManager;
    void OnEnable()
    {
        UGUIListener.Get(gameObject).onClick = OnClick;
        // Fetched again on every enable; null if the scene manager is not a TutorialManager.
        m_tutorialManager = NFLSceneManager._instance as TutorialManager;
    }

    private void OnDestroy()
    {
        UGUIListener.Get(gameObject).onClick = null;
    }

    /// <summary>
    /// Locks the NeiChuan ship as the target, retracts the dialog, hides the finger's parent object
    /// and advances to Step5. It then deactivates this zone so the click cannot repeat.
    /// </summary>
    void OnClick(GameObject ob)
    {
        Debug.Log("选中了敌船,显示被锁定敌舰内川号相关的信息,并隐藏提示手指图标,然后进入下一个阶段5");
        m_tutorialManager.SetLockedTarget(m_tutorialManager.GetShip("NeiChuan(JAPAN)(Clone)"));

        var dialog = UIManager.ins.GetCompByName<TutorialDialog>("Dialog");
        dialog.SetDialogBack();

        UIManager.ins.GetCompByName<TutorialFingerCtrl>("Finger").transform.parent.gameObject.SetActive(false);

        m_tutorialManager.CurrentStep= Step.Step5;
        gameObject.SetActive(false);
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
