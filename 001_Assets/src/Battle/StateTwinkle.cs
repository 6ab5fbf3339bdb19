/*
 * Pulses a CanvasGroup's alpha up and down at changeSpeed per second, so at the default of 5 each
 * half of the pulse lasts about 0.2 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class StateTwinkle : MonoBehaviour
{
    public CanvasGroup m_CanvasGroup;

    private bool isBegin;
    public float m_BeginAlpha = 0;
    //闪烁速度
    public float changeSpeed = 5;
    //是否变亮
    private bool isAdd = true;

    void Update()
    {
        if (isAdd == true)
        {
            float alpha = m_CanvasGroup.alpha + Time.deltaTime * changeSpeed;
            // The frame that would cross a bound only flips direction, leaving the previous alpha
            // in place.
            if (alpha > 1)
            {
                isAdd = false;
            }
            else
            {
                m_CanvasGroup.alpha = alpha;
            }
        }
        else
        {
            float alpha = m_CanvasGroup.alpha - Time.deltaTime * changeSpeed;
            if (alpha < 0.0001f)
            {
                isAdd = true;
            }
            else
            {
                m_CanvasGroup.alpha = alpha;
            }
        }
    }
}
