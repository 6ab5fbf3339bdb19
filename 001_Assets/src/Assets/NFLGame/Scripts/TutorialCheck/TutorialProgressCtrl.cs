/*
 * An idle watchdog: after TimeUint seconds (10 by default) with no key or mouse button held, it
 * opens ProgressMenu and pauses the game by setting Time.timeScale to 0.
 */
using UnityEngine;

/// <summary>
/// 引导进度按钮控制
/// </summary>
public class TutorialProgressCtrl : MonoBehaviour
{
    public float TimeUint = 10f;
    private float m_timer;

    private bool isShowing;

    void Start()
    {
        isShowing = false;
    }

    void Update()
    {
        // Time.deltaTime is 0 while timeScale is 0, so the timer stops during the pause until the
        // menu restores the time scale.
        m_timer += Time.deltaTime;

        if (Input.anyKey)
        {
            // Input.anyKey also covers mouse buttons, so any held input restarts the countdown.
            m_timer = 0;
        }

        if (m_timer >= TimeUint)
        {
            m_timer = 0;
            isShowing = true;
        }

        if (isShowing)
        {
            isShowing = false;
            // The menu is found by name each time; when it is missing, the game is still paused
            // below.
            var ProgressMenu = UIManager.ins.GetCompByName<TutorialProgressMenu>("ProgressMenu");
            if (ProgressMenu != null)
            {
                ProgressMenu.gameObject.SetActive(true);
            }

            //暂停时间
            Time.timeScale = 0;
        }


    }

}
