/*
 * End-of-tutorial menu: its single button hides the menu and loads the scene named "Logo".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 教学场景结束菜单
/// </summary>
public class TutorialSceneEndMenu : MonoBehaviour
{
    private GameObject EnterGameButton;

    void OnEnable()
    {
        EnterGameButton = transform.FindChild("Button_EnterGame").gameObject;

        // Rebound on each enable and cleared in OnDisable.
        UGUIListener.Get(EnterGameButton).onClick = OnEnterGameButClick;
    }

    void OnDisable()
    {
        UGUIListener.Get(EnterGameButton).onClick = null;
    }

    /// <summary>
    /// 进入游戏
    /// </summary>
    /// <param name="ob"></param>
    private void OnEnterGameButClick(GameObject ob)
    {
        Debug.Log("进入游戏！");
        // Loading by name only works if "Logo" is in the build's scene list.
        gameObject.SetActive(false);
        //进入游戏
        SceneManager.LoadScene("Logo");
    }
}
