/*
 * Steps a full-opacity highlight through images 0, 1 and 2 in a loop while the other images stay
 * at 0.31 alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class StateStair : MonoBehaviour
{
    public Image[] m_Imges;

    int curShowIndex;
    float m_Time;
    public float m_DeltaTime = 0.1f;

    /// <summary>
    /// Every activation restarts the cycle at image 0.
    /// </summary>
    void OnEnable()
    {
        SetBegin();
    }

    private void SetBegin()
    {
        curShowIndex = 0;
        m_Time = Time.realtimeSinceStartup;
        ShowImage(curShowIndex);
    }

    /// <summary>
    /// Advances one step whenever more than m_DeltaTime real seconds have passed;
    /// realtimeSinceStartup ignores Time.timeScale, so the cycle keeps running when the time scale
    /// is zero. Images beyond index 2 are never highlighted.
    /// </summary>
    void Update()
    {
        switch (curShowIndex)
        {
            case 0:
                if (Time.realtimeSinceStartup - m_Time > m_DeltaTime)
                {
                    m_Time = Time.realtimeSinceStartup;
                    curShowIndex = 1;
                    ShowImage(curShowIndex);
                }
                break;
            case 1:
                if (Time.realtimeSinceStartup - m_Time > m_DeltaTime)
                {
                    m_Time = Time.realtimeSinceStartup;
                    curShowIndex = 2;
                    ShowImage(curShowIndex);
                }
                break;
            case 2:
                if (Time.realtimeSinceStartup - m_Time > m_DeltaTime)
                {
                    m_Time = Time.realtimeSinceStartup;
                    curShowIndex = 0;
                    ShowImage(curShowIndex);
                }
                break;
        }
    }

    private void ShowImage(int showIndex)
    {
        for (int i = 0; i < m_Imges.Length; i++)
        {
            if (i == showIndex)
            {
                m_Imges[i].color = new Color(1, 1, 1, 1);
            }
            else
            {
                m_Imges[i].color = new Color(1, 1, 1, 0.31f);
            }
        }
    }
}
