/*
 * Officer dialog for the bullet type lesson: while the cinema runs it shows the officer panel, and
 * a click hides the panel and the bullet type button mask, activates BulletTypeCheck and disables
 * this object. Enabling it shows the fire and bullet type button masks and hides the panel and
 * BulletTypeCheck, and the click handler is attached on enable and removed on disable.
 */
using UnityEngine;

public class Step5_Officer2 : CinemaPlayer
{
    public GameObject TutorialOfficer;

    OfficerPanelCtrl officerPanelCtrl;

    public GameObject FireButtonMask;

    public GameObject BulletTypeCheck;

    public GameObject BulletTypeButtonMask;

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
        // The bullet type mask and the check object switch together in this click, mask off and
        // check on.
        BulletTypeButtonMask.SetActive(false);
        BulletTypeButtonCheck tempCheck = BulletTypeCheck.GetComponent<BulletTypeButtonCheck>();
        BulletTypeCheck.SetActive(true);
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

        if(!FireButtonMask.activeSelf)
        {
            FireButtonMask.SetActive(true);
        }

        if(BulletTypeCheck.activeSelf)
        {
            BulletTypeCheck.SetActive(false);
        }

        if(!BulletTypeButtonMask.activeSelf)
        {
            BulletTypeButtonMask.SetActive(true);
        }
    }

    /// <summary>
    /// Unlike the step 4 dialogs, CheckPlay is polled every frame here.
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
            officerPanelCtrl.SetOfficer(1, 4010, 4507);

            TutorialOfficer.SetActive(true);
        }

    }

    public override void ProcessCinema()
    {
        if (!TutorialOfficer.activeSelf)
        {
            officerPanelCtrl.SetOfficer(1, 4010, 4507);

            TutorialOfficer.SetActive(true);
        }

    }



}
