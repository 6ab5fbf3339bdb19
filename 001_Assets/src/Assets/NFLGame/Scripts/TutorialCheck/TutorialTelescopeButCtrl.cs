/*
 * The periscope button: each click sets the camera's zoomValue to 1, sets the dialog back and asks
 * the tutorial manager to move to Step4. The handler stays until destroy, so repeated clicks
 * repeat all of this.
 */
using UnityEngine;

/// <summary>
/// 潜望镜按钮
/// </summary>
public class TutorialTelescopeButCtrl : MonoBehaviour
{

    private TutorialManager m_tutorialManager;

    void Start()
    {
        UGUIListener.Get(gameObject).onClick = OnClickEvent;
        m_tutorialManager = (TutorialManager)NFLSceneManager._instance;
    }

    void Update()
    {

    }

    void OnDestroy()
    {
        UGUIListener.Get(gameObject).onClick = null;
    }

    private void OnClickEvent(GameObject go)
    {

        Debug.Log("潜望镜按钮被点击,开启潜望镜后并且过渡到阶段4");

        // Setting zoomValue on the camera singleton starts the periscope view.
        TutorialCamera._instance.zoomValue = 1f;

        //关闭对话背景
        var Dialog = UIManager.ins.GetCompByName<TutorialDialog>("Dialog");
        Dialog.SetDialogBack();

        //设置阶段为阶段4
        m_tutorialManager.SetCurrentStep(1f, Step.Step4);
    }
}
