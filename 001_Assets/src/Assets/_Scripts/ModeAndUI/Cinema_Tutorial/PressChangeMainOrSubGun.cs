/*
 * Tutorial step that points the player at the second entry returned by a BattleWeaponIcon's
 * GetClickWeapon list. OnEnable takes that entry's Image and subscribes to its click. StartCinema
 * ends at once if the list is empty or no image was found. Otherwise it places the finger on the
 * button, highlights it and hides the mask. A click undoes those changes and ends the step, and
 * OnDisable drops the subscription.
 */
using UnityEngine;
using UnityEngine.UI;

public class PressChangeMainOrSubGun : CinemaPlayer 
{
    public BattleWeaponIcon WeapIcon;
    private Image UIButton;
    public GameObject UIButtonMask;
    public GameObject finger;
    void OnEnable()
    {

        // UIButton is cleared first so that, with fewer than two clickable weapons, it stays null.
        // StartCinema and OnDisable then both take their early-return paths.
        UIButton = null;
        if (WeapIcon != null && WeapIcon.GetClickWeapon().Count > 1)
        {
            // Index 1 is the second entry, which is why the guard above requires a count greater
            // than one.
            GameObject go = WeapIcon.GetClickWeapon()[1];
            UIButton = go.GetComponent<Image>();
            UGUIListener.Get(UIButton.gameObject).onClick += OnClickUIButton;
        }
        ResetCinema();
    }
    public override void ResetCinema()
    {
        if(!UIButtonMask.activeSelf)
        {
            UIButtonMask.SetActive(true);
        }
    }
    void OnDisable()
    {
        if(UIButton == null)
        {
            return;
        }
        UGUIListener.Get(UIButton.gameObject).onClick -= OnClickUIButton;
    }
    
    public override void EndCinema()
    {
        base.EndCinema();
    }
    public void OnClickUIButton(GameObject obj)
    {
        // The finger, mask and highlight are only undone while this object is active; EndCinema
        // runs either way.
        if(this.gameObject.activeSelf)
        {
            finger.SetActive(false);
            UIButtonMask.SetActive(true);
            RectTransform rect1 = UIButton.transform as RectTransform;
            HighLightEffectWidget.Instance.CancelHighLight(rect1);
        }
        EndCinema();
    }
    public override void StartCinema()
    {
        base.StartCinema();
        if (WeapIcon == null || WeapIcon.GetClickWeapon().Count <= 0)
        {
            EndCinema();
            return;
        }
        if (UIButton == null)
        {
            EndCinema();
            return;
        }
        
        if (finger != null)
        {
            finger.SetActive(true);
            RectTransform rect = finger.transform as RectTransform;
            if(rect != null)
            {
                rect.position = UIButton.rectTransform.position;
            }
        }
        RectTransform rect1 = UIButton.transform as RectTransform;
        HighLightEffectWidget.Instance.SetHighLight(rect1);
        UIButtonMask.SetActive(false);
    }
}
