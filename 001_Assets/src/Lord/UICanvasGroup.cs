/*
 * Exposes the alpha of a CanvasGroup on the same object. The group is found or added on first use
 * and then cached, so alpha works without setting a group up beforehand.
 */
using UnityEngine;

public class UICanvasGroup : MonoBehaviour
{
    private CanvasGroup m_CanvasGroup;

    public float alpha
    {
        get { return Group.alpha; }
        set { Group.alpha = value; }
    }

    private CanvasGroup Group
    {
        get
        {
            if (m_CanvasGroup == null)
            {
                m_CanvasGroup = GetComponent<CanvasGroup>();
            }
            if (m_CanvasGroup == null)
            {
                m_CanvasGroup = gameObject.AddComponent<CanvasGroup>();
            }
            return m_CanvasGroup;
        }
    }
}
