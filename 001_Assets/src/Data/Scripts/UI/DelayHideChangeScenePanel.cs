/*
 * Hides this panel and any open message box while a scene change runs, then fades both back in
 * after one second. Start stores the instance in a static field so that the static
 * HideChangeSceneTexture can reach it. Nothing is hidden unless EventClass.OnChangeScene has a
 * handler.
 */
using UnityEngine;

public class DelayHideChangeScenePanel : MonoBehaviour
{
	public bool m_IsEnableAtStart = true;

	// Use this for initialization
    void Start()
    {
        // This must run before any call to HideChangeSceneTexture, because that method reads ins
        // without a null check.
        ins = this;
        if (m_IsEnableAtStart)
        {
            HideChangeSceneTexture();
        }
    }

    //在切換場景的使用中，暫時先以功能繞過的方式隱藏全螢幕的訊息盒
    public static void HideChangeSceneTexture()
    {
        if (EventClass.OnChangeScene != null)
        {
            if (ins.GetComponent<CanvasGroup>() != null)
            {
                ins.GetComponent<CanvasGroup>().alpha = 0f;
            }
            if (MessageBox.ins != null && MessageBox.ins.transform.GetChild(0).gameObject.activeSelf)
            {
                DebugHandler.Log("MessageBox is Show");
                MessageBox.ins.GetComponent<CanvasGroup>().alpha = 0f;
            }
            EventClass.OnChangeScene();
            // Invoke looks up DelayShowThisPanel by name and runs it on ins one second after the
            // scene-change handler has run.
            ins.Invoke("DelayShowThisPanel", 1f);
        }
    }

    //延時在切換場景後顯示畫面
    void DelayShowThisPanel()
    {
        // Without a message box, nothing fades back in, and that includes this panel.
        if (MessageBox.ins == null)
        {
            return;
        }

        if (ins.GetComponent<CanvasGroup>() != null)
        {
            UITween.ins.ShowA(gameObject, 1f, 0.5f);
        }
        UITween.ins.ShowA(MessageBox.ins.gameObject, 1f, 0.5f);
    }

    static DelayHideChangeScenePanel ins = null;
}
