/*
 * Pops up a tutorial dialog. Awake caches this object's Animation and first child Text.
 * SetDialogTextContent re-enables the animation, plays the pop-in clip and sets the text, while
 * SetDialogBack plays the retract clip.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialDialog : MonoBehaviour
{
    private Animation DialogAni;

    private Text DialogText;

    private void Awake()
    {
        DialogAni = transform.GetComponent<Animation>();
        DialogText = transform.GetComponentInChildren<Text>();
    }

    //播放时弹出会话框
    public void SetDialogTextContent(string content)
    {
        if (!DialogAni.enabled)
        {
            DialogAni.enabled = true;
        }

        DialogAni.Play("TutorialDialog");

        DialogText.text = content;
    }

    public void SetDialogBack()
    {
        DialogAni.Play("TutorialDialogBack");
    }
}
