/*
 * Fades the logo in, holds it for 0.2 seconds, fades it out, then loads the Logo scene. Each fade
 * is awaited before the next step begins.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LogoPanelNew : MonoBehaviour
{
    [SerializeField]
    GameObject m_LogoObj;

    void Start()
    {
        StartCoroutine(Show());
    }
    IEnumerator Show()
    {
        yield return StartCoroutine(UITween.ins.ShowA_Cor(m_LogoObj, 0.0f, 1.0f, 2.0f));
        yield return new WaitForSeconds(0.2f);
        yield return StartCoroutine(UITween.ins.ShowA_Cor(m_LogoObj, 1.0f, 0.0f, 2.0f));

        SceneManager.LoadScene("Logo");
    }
}
