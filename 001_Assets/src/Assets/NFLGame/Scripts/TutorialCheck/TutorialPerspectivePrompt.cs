/*
 * A gesture hint that plays its "PerspectivePrompt" animation each time it is enabled and hides
 * itself at the first press on it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 转动视角手势操作提示
/// </summary>
public class TutorialPerspectivePrompt : MonoBehaviour
{
    //本组件物体的动画
    private Animation perspectivePromptAni;

    void OnEnable()
    {
        // Looked up again on each enable. PlayPerspectivePromptAni needs an Animation component on
        // this object.
        perspectivePromptAni = transform.GetComponent<Animation>();
        PlayPerspectivePromptAni();
        // Rebound on every enable and cleared only on destroy, so the hint closes on any press
        // each time it is shown.
        UGUIListener.Get(gameObject).onDown = onDownEvent;
    }

    void OnDestroy()
    {
        UGUIListener.Get(gameObject).onDown = null;
    }

    /// <summary>
    /// 触摸俯下物体的事件
    /// </summary>
    private void onDownEvent(GameObject ob)
    {
        Debug.Log("玩家触摸了屏幕，关闭转动视角手势操作提示图标！");
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 播放方向提示动画
    /// </summary>
    private void PlayPerspectivePromptAni()
    {
        if (!perspectivePromptAni.enabled) perspectivePromptAni.enabled = true;
        perspectivePromptAni.Play("PerspectivePrompt");
    }


}
