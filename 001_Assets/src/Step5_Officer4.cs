/*
 * Officer dialog for the weapon change lesson: while the cinema runs it shows the officer panel,
 * and a click hides it, lifts WeaponButtonMask, activates the weapon change check and disables
 * this object. Enabling it restores the mask and hides the panel and the check.
 */
using UnityEngine;

public class Step5_Officer4 : CinemaPlayer
{
    public GameObject TutorialOfficer;
    private OfficerPanelCtrl officerPanelCtrl;

    public GameObject WeaponButtonMask;

    public GameObject weaponChangeButCheck;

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
        WeaponButtonMask.SetActive(false);
        WeaponChangeButtonCheck wcbCheck = weaponChangeButCheck.GetComponent<WeaponChangeButtonCheck>();
        weaponChangeButCheck.SetActive(true);
        gameObject.SetActive(false);
    }
    void OnEnable()
    {

        // Added here and removed in OnDisable, so each enable cycle holds one subscription; the
        // click handler's own SetActive(false) triggers that removal.
        UGUIListener.Get(TutorialOfficer).onClick += OnOfficerClick;
        ResetCinema();
    }
    public override void ResetCinema()
    {
        if (TutorialOfficer.activeSelf)
        {
            TutorialOfficer.SetActive(false);
        }

        if(!WeaponButtonMask.activeSelf)
        {
            WeaponButtonMask.SetActive(true);
        }

        if(weaponChangeButCheck.activeSelf)
        {
            weaponChangeButCheck.SetActive(false);
        }
    }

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
            // Only called while the panel is hidden, both here and in ProcessCinema.
            officerPanelCtrl.SetOfficer(1, 4012, 4509);

            TutorialOfficer.SetActive(true);
        }
    }

    public override void ProcessCinema()
    {
        if (!TutorialOfficer.activeSelf)
        {
            officerPanelCtrl.SetOfficer(1, 4012, 4509);

            TutorialOfficer.SetActive(true);
        }
    }



}
