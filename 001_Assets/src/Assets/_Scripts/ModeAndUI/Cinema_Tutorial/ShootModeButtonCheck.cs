/*
 * Two-stage tutorial step for the shoot-mode and fire buttons. While the fire-button mask is up,
 * ProcessCinema blinks the shoot-mode button. Clicking that button masks it, restores its colour
 * and lowers the fire-button mask. The fire button then blinks until the pointer enters it. Once
 * the WeaponControl reports IsShooting for Timer seconds in total, the step shows Step5Officer4,
 * raises the fire mask and deactivates itself. Both blinks share isAllowed, flashTimer and dir.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShootModeButtonCheck : CinemaPlayer 
{
    public Image ShootModeButton;
    public Color ShootModeButtonInitColor;

    public Image FireButton;
    public Color FireButtonInitColor;
    public Transform FireButtonMask;
    public Transform ShootModeButtonMask;
    public Step5_Officer4 Step5Officer4;
    private int dir = 1;
    private float flashTimer;
    private bool isAllowed = true;
    public  float Timer = 10.0f;
    private WeaponControl weaponControl;
    private float time;
    public void Awake()
    {
        // The WeaponControl comes from the shoot-mode button's parent. ProcessCinema reads
        // IsShooting from it without a null check.
        weaponControl = ShootModeButton.transform.parent.GetComponent<WeaponControl>();
        UGUIListener.Get(ShootModeButton.gameObject).onClick += OnClickSootModeButton;
        UGUIListener.Get(FireButton.gameObject).onEnter += OnEnterFireButton;
    }
    void OnDestroy()
    {
        if (ShootModeButton == null)
        {
            return;
        }
        weaponControl = null;
        UGUIListener.Get(ShootModeButton.gameObject).onClick -= OnClickSootModeButton;
        UGUIListener.Get(FireButton.gameObject).onEnter -= OnEnterFireButton;
    }
    void OnEnable()
    {
        ShootModeButtonMask.gameObject.SetActive(false);
        ResetCinema();
    }
    public override void ResetCinema()
    {
        flashTimer = 0.0f;
        isAllowed = true;
        time = 0.0f;
        if (weaponControl != null)
        {
            weaponControl.IsShooting = false;
        }
    }
    void Update()
    {
        CheckPlay();
    }
    void OnDisable()
    {
    }
    public override void EndCinema()
    {
        isAllowed = true;
        if (ShootModeButton != null)
        {
            ShootModeButton.color = ShootModeButtonInitColor;
        }
        base.EndCinema();
    }
    public void OnClickSootModeButton(GameObject obj)
    {
        ShootModeButtonMask.gameObject.SetActive(true);
		ShootModeButton.color = ShootModeButtonInitColor;
        // Clearing isAllowed stops the shoot-mode blink, so the colour restored above stays.
        isAllowed = false;
        Invoke("ResetStep", 1.5f);
        FireButtonMask.gameObject.SetActive(false);
    }
    public void OnEnterFireButton(GameObject obj)
    {
        isAllowed = false;
        FireButton.color = FireButtonInitColor;
    }
    public override void ProcessCinema()
    {
        if (isAllowed && FireButtonMask.gameObject.activeSelf)
        {
            // flashTimer moves 10 units per second, so alpha sweeps from 0 to 1 in about 0.1 s;
            // for example, a 0.016 s frame adds 0.16. At the bound dir flips, and the value can
            // overshoot past 0 or 1 for one frame.
            flashTimer += Time.deltaTime * dir * 10;
            if (flashTimer >=1)
            {
                dir = -1;
            } 
            else if (flashTimer <= 0)
            {
                dir = 1;
            }
            ShootModeButton.color = new Color(ShootModeButton.color.r, ShootModeButton.color.g, ShootModeButton.color.b, flashTimer);
        }
        if (FireButtonMask == null)
        {
            return;
        }
        if (!FireButtonMask.gameObject.activeSelf)
        {
            if (isAllowed)
            {
                flashTimer += Time.deltaTime * dir * 10;
                if (flashTimer >= 1)
                {
                    dir = -1;
                }
                else if (flashTimer <= 0)
                {
                    dir = 1;
                }
                FireButton.color = new Color(FireButton.color.r, FireButton.color.g, FireButton.color.b, flashTimer);
                
               
            }
            // time advances only on frames where IsShooting is true, and only ResetCinema clears
            // it. With Timer at 10, the limit is ten seconds of shooting in total, not ten in a
            // row.
            if (weaponControl.IsShooting)
            {
                time += Time.deltaTime;
                if (time >= Timer)
                {
                    time = 0;
                    EnableStep5Officer4();
                }
            }
        }
    }
    private void EnableStep5Officer4()
    {
        Step5Officer4.gameObject.SetActive(true);
        FireButtonMask.gameObject.SetActive(true);
        // Deactivating this object stops its Update, so CheckPlay no longer runs for this step.
        this.gameObject.SetActive(false);
    }
}
