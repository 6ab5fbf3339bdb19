/*
 * Plays the gun-direction prompt clip each time the object is enabled and hooks a pointer-down
 * listener, so a touch on the prompt deactivates it. OnDestroy removes the listener.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialGunDirPrompt : MonoBehaviour
{
    private Animation gunDirPromptAni;

    void OnEnable()
    {
        gunDirPromptAni = transform.GetComponent<Animation>();
        PlayGunDirPromptAni();
        UGUIListener.Get(gameObject).onDown = onDownEvent;
    }

    private void OnDestroy()
    {
        UGUIListener.Get(gameObject).onDown = null;
    }

    private void onDownEvent( GameObject ob )
    {
        gameObject.SetActive( false );
    }

    private void PlayGunDirPromptAni()
    {
        if (!gunDirPromptAni.enabled)
        {
            gunDirPromptAni.enabled = true;
        }

        gunDirPromptAni.Play("GunDirPrompt");
    }

}
