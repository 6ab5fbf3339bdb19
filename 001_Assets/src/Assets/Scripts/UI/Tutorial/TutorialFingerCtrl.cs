/*
 * Plays one of two pointing-hand animation clips on request. The Animation component is fetched on
 * first enable; before that, both play methods do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialFingerCtrl : MonoBehaviour
{
    private Animation FingerAnimation;


    void OnEnable()
    {
        if (FingerAnimation == null)
        {
            FingerAnimation = transform.GetComponent<Animation>();
        }
    }


    public void SetFingerMoveToRight()
    {
        if (FingerAnimation != null)
        {
            FingerAnimation.Play("FingerHorizontal");                
        }
    }

    public void SetFingerMoveUpAndDown()
    {
        if (FingerAnimation != null)
        {
            FingerAnimation.Play("FingerVertical");
        }
    }
}
