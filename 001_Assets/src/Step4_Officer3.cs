/*
 * Third officer dialog of step 4: while the cinema runs it shows the officer panel, and a click
 * hides the panel, activates the LockTarget collider and disables this object. Enabling it hides
 * the panel, ZoomChecker and LockTarget, and the click handler is attached only while the object
 * is enabled.
 */
using UnityEngine;

public class Step4_Officer3 : CinemaPlayer
{
    public GameObject TutorialOfficer;

    OfficerPanelCtrl officerPanelCtrl;

    public GameObject ZoomChecker;

    public ShipPlayer CL1;

    public GameObject LockTarget;//选中区碰撞体，锁定用

    public void Awake()
    {
        officerPanelCtrl = TutorialOfficer.GetComponent<OfficerPanelCtrl>();
    }
    void OnDestroy()
    {
    }


    void OnOfficerClick(GameObject ob)
    {
        TutorialOfficer.SetActive(false);
        LockTarget tempLockScript = LockTarget.GetComponent<LockTarget>();
        // The lock collider appears only after the player dismisses this dialog.
        LockTarget.SetActive(true);
        gameObject.SetActive(false);
    }
    void OnEnable()
    {

        UGUIListener.Get(TutorialOfficer).onClick += OnOfficerClick;
        ResetCinema();
    }
    public override void ResetCinema()
    {
        if (TutorialOfficer.activeSelf)
        {
            TutorialOfficer.SetActive(false);
        }

        if (ZoomChecker.activeSelf)
        {
            ZoomChecker.SetActive(false);
        }

        if(LockTarget.activeSelf)
        {
            LockTarget.SetActive(false);
        }
    }

    void FixedUpdate()
    {
        CheckPlay();
    }
    void OnDisable()
    {
        UGUIListener.Get(TutorialOfficer).onClick -= OnOfficerClick;
    }
    public override void EndCinema()
    {

        base.EndCinema();

    }
    public override void StartCinema()
    {
        base.StartCinema();
        // SetOfficer runs only when the panel is hidden; ProcessCinema repeats this check each
        // tick.
        if (!TutorialOfficer.activeSelf)
        {
            officerPanelCtrl.SetOfficer(1, 4007, 4510);

            TutorialOfficer.SetActive(true);
        }
    }

    public override void ProcessCinema()
    {
        if (!TutorialOfficer.activeSelf)
        {
            officerPanelCtrl.SetOfficer(1, 4007, 4510);

            TutorialOfficer.SetActive(true);
        }
    }



}
