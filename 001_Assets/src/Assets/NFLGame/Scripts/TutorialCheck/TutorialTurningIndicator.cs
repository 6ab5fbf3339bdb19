/*
 * Shows the player's turn value by rotating Indicator about Z and fading a CanvasGroup. A change
 * in trueTurn of more than 0.01 rotates the indicator and keeps it visible for DisapearTime
 * seconds. The group fades in over ShowTime seconds and fades out over HideTime seconds, and
 * nothing updates while there is no player. If Indicator is unset, the visibility state is never
 * set, but any alpha left above 0 still fades out.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 转向指示器
/// </summary>
public class TutorialTurningIndicator : MonoBehaviour
{
    /// <summary>
    /// 转换标量
    /// </summary>
    private const float _angleScaleValue = 37;

    public GameObject Indicator;
    public CanvasGroup CGroup;

    /// <summary>
    /// All three are durations in seconds.
    /// </summary>
    public float ShowTime = 0.3f;
    public float HideTime = 0.7f;
    public float DisapearTime = 2;

    //计时器
    private float _timer;
    private float previousValue;

    private TutorialManager m_tutorialManager;
    private Vector3 axisZ = new Vector3(0, 0, 1);
    //是否显示
    private bool _isShow;

    void OnEnable()
    {
        m_tutorialManager = (TutorialManager)NFLSceneManager._instance;
    }

    void OnDisable()
    {
        m_tutorialManager = null;
    }

    void Update()
    {
        if (NFLSceneManager.player != null)
        {
            if (Indicator != null)
            {
                //计时器刷新
                if (_timer > 0)
                {
                    _timer -= Time.deltaTime;
                }

                //判断当前的转角是否发生改变
                if (Mathf.Abs(previousValue - NFLSceneManager.player.trueTurn) > 0.01f)
                {
                    // The angle is trueTurn times 37, negated: trueTurn 1 gives -37 degrees about
                    // Z.
                    previousValue = NFLSceneManager.player.trueTurn;

                    //对船的指示圈进行旋转
                    Indicator.transform.eulerAngles = new Vector3(0, 0, NFLSceneManager.player.trueTurn * _angleScaleValue * -1);

                    if (!_isShow)
                    {
                        _isShow = true;
                    }
                    // Every change restarts the countdown, so steady steering keeps the indicator
                    // shown.
                    _timer = DisapearTime;
                }


                //判断当前的停滞时间
                if (_timer <= 0 && _isShow)
                {
                    // The countdown runs out and the fade-out starts.
                    _timer = 0;
                    _isShow = false;
                }
            }

            if (!_isShow && CGroup.alpha != 0)
            {
                // Alpha drops by deltaTime / HideTime. With HideTime 0.7 at 60 fps, that is about
                // 0.024 a frame, so a full fade takes 0.7 seconds. The last step is clamped to 0.
                float currentValue = Time.deltaTime * (1 / HideTime);
                if (CGroup.alpha > currentValue)
                {
                    CGroup.alpha -= currentValue;
                }
                else
                {
                    CGroup.alpha = 0;
                }
            }
            else if (_isShow && CGroup.alpha != 1)
            {
                // With ShowTime 0.3 at 60 fps, alpha rises about 0.056 a frame and is clamped to
                // 1.
                float currentValue = Time.deltaTime * (1 / ShowTime);
                if (CGroup.alpha + currentValue < 1)
                {
                    CGroup.alpha += currentValue;
                }
                else
                {
                    CGroup.alpha = 1;
                }
            }
        }
    }
}
