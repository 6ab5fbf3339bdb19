/*
 * Second officer dialog of step 4, activated by Step4_Officer's click: while the cinema runs it
 * keeps the officer panel shown, and a click hides the panel and the zoom button mask, enables
 * ZoomChecker and disables this object. Enabling it resets that UI, showing the zoom button mask
 * and hiding the panel, ZoomChecker and Step4Officer.
 */
using UnityEngine;

public class Step4_Officer2 : CinemaPlayer
{
    public GameObject TutorialOfficer;

    OfficerPanelCtrl officerPanelCtrl;

    public GameObject ZoomChecker;

    public GameObject ZoomButtonMask;

    public GameObject Step4Officer;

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
        ZoomButtonMask.SetActive(false);
        ClickZoom tempZoomScript = ZoomChecker.GetComponent<ClickZoom>();
        ZoomChecker.SetActive(true);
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

        if(ZoomChecker.activeSelf)
        {
            ZoomChecker.SetActive(false);
        }

        if(!ZoomButtonMask.activeSelf)
        {
            ZoomButtonMask.SetActive(true);
        }
        if(Step4Officer.activeSelf)
        {
            Step4Officer.SetActive(false);
        }
    }
    
    /// <summary>
    /// Polled on the fixed physics step, like the other step 4 dialogs.
    /// </summary>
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
        if (!TutorialOfficer.activeSelf)
        {
            officerPanelCtrl.SetOfficer(1, 4006, 4505);

            TutorialOfficer.SetActive(true);
        }

    }

    public override void ProcessCinema()
    {
        // Reshows the panel on each tick if something hid it, calling SetOfficer again first.
        if (!TutorialOfficer.activeSelf)
        {
            officerPanelCtrl.SetOfficer(1, 4006, 4505);

            TutorialOfficer.SetActive(true);
        }

    }



}
