/*
 * Turns its Animation back on and plays the default clip each time the object is activated.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 锁定区域方向提示
/// </summary>
public class TutorialTargetZoneDirectPrompt : MonoBehaviour
{
    private Animation DirectPromptAni;

    void OnEnable()
    {
        DirectPromptAni = transform.GetComponent<Animation>();
        DirectPromptAni.enabled = true;
        DirectPromptAni.Play();
    }
}
