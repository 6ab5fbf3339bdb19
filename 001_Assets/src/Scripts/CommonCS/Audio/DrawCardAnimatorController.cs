/*
 * Replays a chosen Animator state from its start whenever the object is enabled, lets callers seek
 * within it, and hides the object when ToEnd is called.
 */
using UnityEngine;

public class DrawCardAnimatorController : MonoBehaviour {
    public Animator animator;
    private string targetAnimationState;

    private void Start() {
        
    }

    /// <summary>
    /// True after OnEnable replays a state; SetTargetAnimationState clears it, so ToEnd deactivates
    /// the object only if a new state has been set since that enable.
    /// </summary>
    bool _isJustEnable;
    void OnEnable() {
        if(!string.IsNullOrEmpty(targetAnimationState)) {
            _isJustEnable = true;
            animator.PlayInFixedTime(targetAnimationState, 0, 0);
        }
    }
    public void SetTargetAnimationState(string animationState) {
        _isJustEnable = false;
        targetAnimationState = animationState;
    }
    public void JumpTo(float time) {
        animator.PlayInFixedTime(targetAnimationState, 0, time);
    }
    public void ToEnd() {
        if(!_isJustEnable)
            gameObject.SetActive(false);
    }
}
