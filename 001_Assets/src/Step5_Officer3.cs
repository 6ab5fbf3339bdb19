/*
 * Officer dialog for the shoot mode lesson: while the cinema runs it shows the officer panel, and
 * a click hides it, lifts the shoot mode button mask, activates the shoot mode check and disables
 * this object. Enabling it restores the mask, hides the panel and the check, and attaches the
 * click handler that OnDisable removes.
 */
using UnityEngine;

public class Step5_Officer3 : CinemaPlayer
{
    public GameObject TutorialOfficer;

    OfficerPanelCtrl officerPanelCtrl;

    public GameObject shootModeButCheck;

    public GameObject shootModeButMask;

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
        shootModeButMask.SetActive(false);
        ShootModeButtonCheck simCheck = shootModeButCheck.GetComponent<ShootModeButtonCheck>();
        shootModeButCheck.SetActive(true);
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
        if (!shootModeButMask.activeSelf)
        {
            shootModeButMask.SetActive(true);
        }
        if(shootModeButCheck.activeSelf)
        {
            shootModeButCheck.SetActive(false);
        }
    }

    /// <summary>
    /// Polled every frame in Update.
    /// </summary>
    void Update()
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
        if (!TutorialOfficer.activeSelf)
        {
            officerPanelCtrl.SetOfficer(1, 4011, 4508);

            TutorialOfficer.SetActive(true);
        }
    }

    public override void ProcessCinema()
    {
        // Each tick reshows the panel with SetOfficer if it was hidden, so the dialog stays up
        // until the click disables this object and Update stops running.
        if (!TutorialOfficer.activeSelf)
        {
            officerPanelCtrl.SetOfficer(1, 4011, 4508);

            TutorialOfficer.SetActive(true);
        }
    }



}
