/*
 * Runs a narrator step that starts the camera-rotation tutorial. OnEnable subscribes to clicks on
 * the officer and resets everything: it hides the officer, prompt, conditions, speed check and
 * finger, shows the speed mask, and sets the target speed to zero. StartCinema shows the officer
 * with fixed panel arguments. A click then hides the officer, starts the camera rotation, shows
 * Prompt, removes the speed mask and places Condition1 near the player. ProcessCinema does
 * nothing, so progress past this point is not driven from here.
 */
using UnityEngine;

public class Step3_Officer : CinemaPlayer
{

    /// <summary>
    /// 教學旁白的物件
    /// </summary>
    public GameObject TutorialOfficer;
    
    /// <summary>
    /// 負責控制教學旁白物件的顯示、隱藏及講話內容
    /// </summary>
    private OfficerPanelCtrl officerPanelCtrl;

    public GameObject Prompt;

    public GameObject SpeedControlMask;

    public GameObject Condition1;

    public GameObject Condition2;
    public GameObject speedButCheck;
    public TurningIndicator turningIndicator;
    public SpeedControl speedCtrl;
    public GameObject Finger;

    public void Awake()
    {
        officerPanelCtrl = TutorialOfficer.GetComponent<OfficerPanelCtrl>();
    }

    void OnDestroy()
    {
    }

    private void OnOfficerClick(GameObject ob)
    {
        BattleCamera._ins.StartCameraRotate();
        TutorialOfficer.SetActive(false);
        Prompt.SetActive(true);
        SpeedSlider speedSlider = Prompt.GetComponent<SpeedSlider>();
        SpeedControlMask.SetActive(false);

        Condition1.SetActive(true);
        Vector3 player = NFLSceneManager.player.transform.position;
        // Condition1 is placed 160 units along x and 40 along z from the player. A player at (0,
        // 0, 0) puts it at (160, 0, 40).
        Vector3 Speedtem = new Vector3(player.x + 160, player.y, player.z + 40);
        Condition1.transform.position = Speedtem;
    }


    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps one handler per enabled period, so
        // repeated enables do not stack clicks.
        UGUIListener.Get(TutorialOfficer).onClick += OnOfficerClick;
        ResetCinema();
    }

    public override void ResetCinema()
    {
        if (TutorialOfficer.activeSelf) TutorialOfficer.SetActive(false);
        if (Prompt.activeSelf) Prompt.SetActive(false);
        if (Condition1.activeSelf) Condition1.SetActive(false);
        if (!SpeedControlMask.activeSelf) SpeedControlMask.SetActive(true);
        if (Condition2.activeSelf) Condition2.SetActive(false);
        if (speedButCheck.activeSelf) speedButCheck.SetActive(false);
        // The indicator is reset only once a player exists in the scene.
        if (NFLSceneManager.player != null)
        {
            turningIndicator.Reset();
        }
        if (speedCtrl != null)
        {
            speedCtrl.SetTargetSpeed(0f);
        }
        if (Finger.activeSelf) Finger.SetActive(false);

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

    /// <summary>
    /// 在教學旁白這個步驟
    /// </summary>
    public override void StartCinema()
    {
        base.StartCinema();
        // The panel is filled and shown only if the officer is not already visible.
        if (!TutorialOfficer.activeSelf)
        {
            officerPanelCtrl.SetOfficer(1, 4003, 4503);
            TutorialOfficer.SetActive(true);
        }
    }



    public override void ProcessCinema()
    {

    }
}
