/*
 * Singleton, kept across scene loads, that shows or hides one mask object and reports whether it
 * is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMask : MonoBehaviour
{
    public static UIMask ins = null;
    public GameObject m_MaskObj;

    void Awake()
    {
        ins = this;
        DontDestroyOnLoad(gameObject);
    }

    public void SetEnable(bool isShow)
    {
        m_MaskObj.SetActive(isShow);
    }

    public bool IsActive
    {
        get
        {
            return m_MaskObj.activeSelf;
        }
    }
}
