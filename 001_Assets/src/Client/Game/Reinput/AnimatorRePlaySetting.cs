/*
 * Rewinds the Animator to a stored state on layer 0 each time this object is enabled, so that
 * animation replays from its start.
 */
using UnityEngine;

public class AnimatorRePlaySetting : MonoBehaviour
{
    public Animator animator;
    private string targetAnimationState = null;

    void Start()
    {

    }

    void OnEnable()
    {
        if (targetAnimationState != null && targetAnimationState != "")
        {
            animator.Play(targetAnimationState, 0, 0); //把原本的 Animator 倒带到开头，重新播放
        }
    }

    public void SetTargetAnimationState(string animationState)
    {
        //使用此参数表示倒带的对象
        targetAnimationState = animationState;
    }

    /// <summary>
    /// The time is Animator.Play's normalized time: 0 is the start and 1 the end.
    /// </summary>
    public void JumpTo(float time)
    {
        animator.Play(targetAnimationState, 0, time); //跳到指定的时间位置
    }
}
