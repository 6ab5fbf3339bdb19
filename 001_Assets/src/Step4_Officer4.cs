/*
 * Last officer dialog of step 4: while the cinema runs it shows the officer panel, and a click
 * closes the zoom, clears the current target lock on the CL1 ship, hides the marker and moves the
 * tutorial to its next step. Enabling it hides the panel and StepOfficer3.
 */
using UnityEngine;
using UnityEngine.UI;

public class Step4_Officer4 : CinemaPlayer
{
    public GameObject TutorialOfficer;

    OfficerPanelCtrl officerPanelCtrl;

    public Image Zoomer;
    private TelescopeControl telecopeControl;

    public GameObject StepOfficer3;

    public GameObject marker;//选中区

    public ShipPlayer CL1;

    public void Awake()
    {
        officerPanelCtrl = TutorialOfficer.GetComponent<OfficerPanelCtrl>();
        // May be null; OnOfficerClick checks it before touching the battle camera.
        telecopeControl = Zoomer.GetComponent<TelescopeControl>();
    }
    void OnDestroy()
    {
    }


    void OnOfficerClick(GameObject ob)
    {
        TutorialOfficer.SetActive(false);
        if(telecopeControl != null)
        {
            // Sets the battle camera zoom to the telescope's m_CloseValue before the tutorial
            // moves on.
            telecopeControl.m_BattleCam.zoomValue = telecopeControl.m_CloseValue;
        }
        TargetingSystem._ins.CancelCurrentLock();
        // After the current lock is cancelled, looks up the marker stored for the CL1 ship in the
        // targeting system and stops it reacting to clicks.
        TargetMarker tempMarker = TargetingSystem._ins._targets[CL1.GetShipComp()];
        if(tempMarker != null)
        {
            tempMarker.UnRegisterClickEvent();
        }
        marker.SetActive(false);
        TutorialPlayer.Tutorial.GoNextStep();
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
        if(StepOfficer3.activeSelf)
        {
            StepOfficer3.SetActive(false);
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
        if (!TutorialOfficer.activeSelf)
        {
            officerPanelCtrl.SetOfficer(1, 4008, 4505);

            TutorialOfficer.SetActive(true);
        }
    }

    public override void ProcessCinema()
    {
        if (!TutorialOfficer.activeSelf)
        {
            officerPanelCtrl.SetOfficer(1, 4008, 4505);

            TutorialOfficer.SetActive(true);
        }
    }



}
