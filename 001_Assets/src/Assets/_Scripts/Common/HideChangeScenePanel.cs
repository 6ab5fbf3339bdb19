/*
 * Runs once when the new scene starts. If OnChangeScene has listeners, it hides a visible
 * MessageBox by zeroing its alpha, then fires the event. Half a second later it fades the
 * MessageBox back in.
 */
using UnityEngine;

/// <summary>
/// 切换场景时，隐藏场景的黑色遮罩效果
/// </summary>
public class HideChangeScenePanel : MonoBehaviour
{
	void Start ()
	{
        Debug.Log("HideChangeScenePanel.Start");

        HideChangeSceneTexture();
	}

    /// <summary>
    /// 隐藏场景切换时出现的texture
    /// </summary>
    private void HideChangeSceneTexture()
    {
        if (EventClass.OnChangeScene != null)
        {
            if (MessageBox.ins.transform.GetChild(0).gameObject.activeSelf)
            {
                Debug.Log("MessageBox is Show");
                MessageBox.ins.GetComponent<CanvasGroup>().alpha = 0;
            }
            EventClass.OnChangeScene();

            Invoke("DelayShowThisPanel", 0.5f);
            Debug.Log("OnChangeScene");
        }
    }

    private void DelayShowThisPanel()
    {
        UITween.ins.ShowA(MessageBox.ins.gameObject, 1, 0.5f, null);
    }
}
