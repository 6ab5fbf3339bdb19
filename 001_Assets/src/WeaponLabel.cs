/*
 * A numbered label whose icon and background share one tint, and whose background spins once Show
 * has run.
 */
using UnityEngine;
using UnityEngine.UI;
public class WeaponLable : MonoBehaviour
{
    public Image m_BK;
    public Image m_Icon;
   
    public Text m_Num;
    public int Num;
    Transform m_Trans;
    bool m_IsBeginRotate = false;
    Transform m_BKTrans;
    private float m_RotateSpeed = 10f;

    /// <summary>
    /// The colour from Show, which ShowLast restores after ShowSelect tints the label.
    /// </summary>
    Color Lastcol;
    public void Show(Color col, ref Sprite icon,Vector3 localScale,float rotateSpeed,int Num)
    {
        Lastcol = col;
        m_Trans = transform;
        this.m_BKTrans = this.m_BK.transform;
        m_Trans.localPosition = new Vector3(-5000, 5000, 0);
        m_RotateSpeed = rotateSpeed;
        m_Icon.sprite = icon;
        m_Icon.color = col;
        m_BK.color = col;
        m_BK.transform.localScale = localScale;
        m_Icon.transform.localScale = localScale;
        // The parameter hides the Num field, which stays unchanged. The text is one-based.
        m_Num.text = (Num+1).ToString();
        m_IsBeginRotate = true;
    }
    public void ShowSelect(Color col)
    {
        m_Icon.color = col;
        m_BK.color = col;
    }
    public void ShowLast()
    {

        m_Icon.color = Lastcol;
        m_BK.color = Lastcol;
    }
    void Update()
    {
        if (m_IsBeginRotate)
        {
            // Turns about the local z axis at m_RotateSpeed degrees per second, whatever the frame
            // rate.
            m_BKTrans.Rotate(Vector3.forward, m_RotateSpeed * Time.deltaTime, Space.Self);
        }
    }
}
