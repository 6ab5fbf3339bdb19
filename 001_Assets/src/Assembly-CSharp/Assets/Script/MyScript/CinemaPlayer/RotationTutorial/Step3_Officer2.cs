/*
 * Runs a second narrator step for the speed tutorial. OnEnable subscribes to officer clicks and
 * resets: it hides the officer and shows both speed masks. StartCinema shows the officer with
 * fixed panel arguments. A click hides the officer, places Condition2 near the player, removes the
 * second mask, shows the speed-button check, and sets both ship speed and target speed to 25. It
 * then deactivates this object, which runs OnDisable and drops the click handler.
 */
using UnityEngine;
using NorneDor;

public class Step3_Officer2 : CinemaPlayer
{
    /// <summary>
    /// 教學旁白的物件
    /// </summary>
    public GameObject TutorialOfficer;

    /// <summary>
    /// 負責控制教學旁白物件的顯示、隱藏及講話內容
    /// </summary>
    private OfficerPanelCtrl officerPanelCtrl;

    public GameObject SpeedControlMask;

    public GameObject SpeedControl2Mask;

    public GameObject Condition2;

    public GameObject SpeedButtonCheck;

    public GameObject FadeOut;

    public SpeedControl speedCtrl;


    public void Awake()
    {
        officerPanelCtrl = TutorialOfficer.GetComponent<OfficerPanelCtrl>();
    }

    void OnDestroy()
    {

    }

    private void OnOfficerClick(GameObject ob)
    {
        TutorialOfficer.SetActive(false);
        Condition2.SetActive(true);
        Vector3 player = NFLSceneManager.player.transform.position;
        // Condition2 sits 190 units along x and 120 along z from the player. A player at (10, 0,
        // 0) gives (200, 0, 120).
        Vector3 Speedtem = new Vector3(player.x + 190, player.y, player.z + 120);
        Condition2.transform.position = Speedtem;
        SpeedControl2Mask.SetActive(false);
        SpeedButtonsCheck speedButCheck = SpeedButtonCheck.GetComponent<SpeedButtonsCheck>();
        SpeedButtonCheck.SetActive(true);
        // The ship speed and the speed control's target both get 25, so the control starts out
        // matching the ship.
        NFLSceneManager.player.shipManager.ChangeShipSpeed(25f);
        if(speedCtrl!=null)speedCtrl.SetTargetSpeed(25);
        

        // Deactivating here ends the step by disabling itself, not through EndCinema, and
        // unsubscribes the click via OnDisable.
        this.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        UGUIListener.Get(TutorialOfficer).onClick += OnOfficerClick;
        ResetCinema();
    }

    public override void ResetCinema()
    {
        if (TutorialOfficer.activeSelf) TutorialOfficer.SetActive(false);
        if (!SpeedControlMask.activeSelf) SpeedControlMask.SetActive(true);
        if (!SpeedControl2Mask.activeSelf) SpeedControl2Mask.SetActive(true);

    }

    // Update is called once per frame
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
            officerPanelCtrl.SetOfficer(1, 4004, 4504);
            TutorialOfficer.SetActive(true);
        }
    }



    public override void ProcessCinema()
    {

    }
}
