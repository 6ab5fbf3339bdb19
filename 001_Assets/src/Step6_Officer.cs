/*
 * Final officer dialog: while the cinema runs it shows the officer panel, and a click hides it and
 * ends the tutorial by raising OnTutorialFinished and loading the Menu scene. Enabling it hides
 * the panel and disables weapon control.
 */
using UnityEngine;

public class Step6_Officer : CinemaPlayer
{
    public GameObject TutorialOfficer;

    OfficerPanelCtrl officerPanelCtrl;


    //火炮控制系统
    public WeaponControl weaponCtrl;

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
        SkipMenuScene();
    }


    /// <summary>
    /// Public, so the same end-of-tutorial path can be run without the officer click.
    /// </summary>
    public void SkipMenuScene()
    {

        Debug.Log("教学结束");
        // Raising the event with no subscribers would throw a NullReferenceException, hence the
        // check; listeners run before the scene change.
        if (EventClass.OnTutorialFinished != null)
        {
            EventClass.OnTutorialFinished();

        }
        DealTutorialOver();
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

        // Weapon control stays off while this dialog is reset.
        if (weaponCtrl.enabled)
        {
            weaponCtrl.enabled = false;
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
            officerPanelCtrl.SetOfficer(1, 4013, 4501);

            TutorialOfficer.SetActive(true);
        }
        //至此战斗结束！ID：4013

    }

    public override void ProcessCinema()
    {
        if (!TutorialOfficer.activeSelf)
        {
            officerPanelCtrl.SetOfficer(1, 4013, 4501);

            TutorialOfficer.SetActive(true);
        }

    }

    private void DealTutorialOver()
    {
        ChangeScenePanel.GoTo("Menu");

    }



}
