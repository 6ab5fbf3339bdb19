/*
 * A pop-up opened by TutorialProgressCtrl. Its two buttons both restore Time.timeScale to 1 and
 * hide the menu; only their log message differs.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 引导进度菜单，弹出式子节点菜单
/// </summary>

public class TutorialProgressMenu : MonoBehaviour
{
    private GameObject GoButton;

    private GameObject ExitButton;

    void OnEnable()
    {
        // Both children are looked up again on every enable; a missing child makes .gameObject
        // throw.
        GoButton = transform.FindChild("Button_GoingOn").gameObject;
        ExitButton = transform.FindChild("Button_Exit").gameObject;

        UGUIListener.Get(GoButton).onClick = GoButtonOnClick;
        UGUIListener.Get(ExitButton).onClick = ExitButtonOnClick;
    }

    void OnDestroy()
    {
        UGUIListener.Get(GoButton).onClick = null;
        UGUIListener.Get(ExitButton).onClick = null;
    }

    void Update()
    {

    }

    /// <summary>
    /// 继续响应事件
    /// </summary>
    private void GoButtonOnClick(GameObject ob)
    {
        // Resuming time comes first, since the watchdog paused the game when it opened this menu.
        Time.timeScale = 1;
        gameObject.SetActive(false);
        Debug.Log("继续教学！！！");
    }

    /// <summary>
    /// 退出菜单关闭响应事件
    /// </summary>
    private void ExitButtonOnClick(GameObject ob)
    {
        Time.timeScale = 1;
        gameObject.SetActive(false);
        Debug.Log("退出教学！");
    }
}
