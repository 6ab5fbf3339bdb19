/*
 * Guides the player through weapon control in three phases by pulsing button alpha. All three
 * pulses share flashTimer and dir. First, while FireButtonMask is active and no CorpButton has
 * been found, the weapon-change button pulses. Clicking it shows its mask and takes the fourth
 * child of WeaponIconParent as CorpButton, which then pulses. Clicking CorpButton hides
 * FireButtonMask, so the fire button pulses next. Once the WeaponControl reports shooting,
 * accumulated shooting time moves the tutorial to the next step. isAllowed false stops whichever
 * pulse is running.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// 控制武器開關及射擊
/// </summary>
public class WeaponChangeButtonCheck : CinemaPlayer
{
    public Image WeaponChangeButton;
    public Color WeaponChangeInitColor;
    public Image FireButton;
    public Color FireButtonInitColor;
    private float flashTimer = 0f;
    private int dir = 1;
    /// <summary>
    /// Taken in Awake from the weapon-change button's grandparent, so the button must stay two
    /// levels below a WeaponControl.
    /// </summary>
    private WeaponControl weaponControl;
    private bool isAllowed = true;
    /// <summary>
    /// Counts shooting time only. It is not cleared when shooting stops, so Timer measures total
    /// time spent shooting, not one continuous burst.
    /// </summary>
    private float time = 0f;

    public Transform FireButtonMask;
    public Transform WeaponChangeButtonMask;
    private Image CorpButton;
    public Color CorpButtonInitColor;
    public Transform WeaponIconParent;
    /// <summary>
    /// Seconds of shooting needed before the tutorial advances. With the default 15 s, three
    /// 5-second bursts are enough.
    /// </summary>
    public float Timer = 15;
    

    public void Awake()
    {
        weaponControl = WeaponChangeButton.transform.parent.parent.GetComponent<WeaponControl>();
        UGUIListener.Get(WeaponChangeButton.gameObject).onClick += OnWeaponChangeModeButton;
        UGUIListener.Get(FireButton.gameObject).onEnter += OnEnterFireButton;
    }

    void OnDestroy()
    {
        if (WeaponChangeButton == null)
        {
            return;
        }

        weaponControl = null;
        UGUIListener.Get(WeaponChangeButton.gameObject).onClick -= OnWeaponChangeModeButton;
        UGUIListener.Get(FireButton.gameObject).onEnter -= OnEnterFireButton;
    }

    void OnEnable()
    {
        WeaponChangeButtonMask.gameObject.SetActive(false);
        // Clearing CorpButton puts ProcessCinema back in the first phase, where the weapon-change
        // button pulses.
        CorpButton = null;
        ResetCinema();
    }

    public override void ResetCinema()
    {
        flashTimer = 0f;
        isAllowed = true;
        time = 0f;
        if (weaponControl != null)
        {
            weaponControl.IsShooting = false;
        }
    }

    // Update is called once per frame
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
        if (WeaponChangeButton != null)WeaponChangeButton.color = WeaponChangeInitColor;
        base.EndCinema();
    }

    
    public void OnWeaponChangeModeButton(GameObject obj)
    {
        WeaponChangeButtonMask.gameObject.SetActive(true);
        WeaponChangeButton.color = WeaponChangeInitColor;
        isAllowed = false;
        // Unity's Invoke calls a method named ResetStep on this component after 1.5 s of scaled
        // time.
        Invoke("ResetStep", 1.5f);
        GetCorpButtonObj();
        if (CorpButton != null)
        {
            UGUIListener.Get(CorpButton.gameObject).onClick += OnCorpButton;
        }
    }

    private void GetCorpButtonObj()
    {
        // GetChild(3) is the fourth child and throws if WeaponIconParent has fewer than four
        // children.
        Transform trans = WeaponIconParent.GetChild(3);
        CorpButton = trans.GetComponent<Image>();
    }

    public void OnCorpButton(GameObject obj)
    {
        CorpButton.color = CorpButtonInitColor;
        isAllowed = false;
        Invoke("ResetStep", 1.5f);
        // Hiding this mask moves ProcessCinema into the fire-button phase.
        FireButtonMask.gameObject.SetActive(false);
    }

    public void OnEnterFireButton(GameObject obj)
    {
        // Pointer entry on the fire button stops its pulse and restores its initial color.
        isAllowed = false;
        FireButton.color = FireButtonInitColor;
    }

    /// <summary>
    /// 負責發光及射擊控制
    /// </summary>
    public override void ProcessCinema()
    {
        if (isAllowed && FireButtonMask.gameObject.activeSelf && CorpButton == null)
        {
            // flashTimer changes by 10 × deltaTime per frame, so it sweeps 0 to 1 in about 0.1 s.
            // At 60 fps each step is about 0.167, and it can overshoot past 0 or 1 by one step
            // before dir flips.
            flashTimer += Time.deltaTime * dir * 10;
            if (flashTimer >= 1f)
            {
                dir = -1;
            }
            else if (flashTimer <= 0f)
            {
                dir = 1;
            }
            WeaponChangeButton.color = new Color(WeaponChangeButton.color.r, WeaponChangeButton.color.g, WeaponChangeButton.color.b, flashTimer);
        }

        if (isAllowed && CorpButton != null && FireButtonMask.gameObject.activeSelf)
        {
            flashTimer += Time.deltaTime * dir * 10;
            if (flashTimer >= 1f)
            {
                dir = -1;
            }
            else if (flashTimer <= 0f)
            {
                dir = 1;
            }
            CorpButton.color = new Color(CorpButton.color.r, CorpButton.color.g, CorpButton.color.b, flashTimer);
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
                if (flashTimer >= 1f)
                {
                    dir = -1;
                }
                else if (flashTimer <= 0f)
                {
                    dir = 1;
                }
                FireButton.color = new Color(FireButton.color.r, FireButton.color.g, FireButton.color.b, flashTimer);
            }


            // The time check runs whether or not isAllowed is set, so hovering over the fire
            // button stops the pulse but not the progress.
            if (weaponControl.IsShooting)
            {
                time += Time.deltaTime;
                if (time >= Timer)
                {
                    time = 0f;
                    // time is cleared before advancing, so a later re-entry starts the count from
                    // zero.
                    TutorialPlayer.Tutorial.GoNextStep();
                }   
            }
        }
    }
}
