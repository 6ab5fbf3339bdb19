/*
 * Tutorial step that teaches the direction button while the ship runs at speed 100. StartCinema
 * sets that speed on the player's ship manager and on the SpeedControl if present, pauses time,
 * highlights the direction button and puts the finger on it. It also shows the arrow, hides the
 * blocker and registers EndCinema for entry into TargetZone. Clicking the button resumes time and
 * removes the finger, blocker and highlight. Entering the zone ends the step, resetting the
 * visuals, keeping time scale 1 and unregistering the callback.
 */
using UnityEngine;

public class TurningCheck : CinemaPlayer {

    public GameObject FingerObj;
	public GameObject CtrlBlock;
    public GameObject Arrow;
    public GameObject DirectionBtn;
    public TargetCheckZone TargetZone;
    public SpeedControl speedCtrl;
    public override void StartCinema()
    {
        base.StartCinema();
        NFLSceneManager.player.shipManager.ChangeShipSpeed(100f);
        if (speedCtrl != null)
        {
            speedCtrl.SetTargetSpeed(100f);
        }
        Time.timeScale = 0;
        RectTransform tfm_DirectionBtn = DirectionBtn.transform as RectTransform;
        HighLightEffectWidget.Instance.SetHighLight(tfm_DirectionBtn);
        if (FingerObj != null)
        {
            FingerObj.SetActive(true);
            RectTransform fingerTrans = FingerObj.transform as RectTransform;
            if (fingerTrans != null)
            {
                // The finger takes the direction button's world position, so it sits on the button
                // however the two are parented.
                fingerTrans.position = tfm_DirectionBtn.position;
            }
        }
        if (Arrow != null)
        {
            Arrow.SetActive(true);
        }
        if (CtrlBlock != null)
        {
			CtrlBlock.SetActive(false);
        }
        TargetZone.AddZoneEnterCallback(EndCinema);
    }
    public override void EndCinema()
    {
        ResetCinema();
        Time.timeScale = 1;
        // The callback added in StartCinema is removed here, so each run adds and removes exactly
        // one.
        TargetZone.RemoveZoneEnterCallback(EndCinema);
        base.EndCinema();
    }
    public override void ProcessCinema()
    {
    
    }
    public override void ResetCinema()
    {
        if (FingerObj != null)
        {
            FingerObj.SetActive(false);
        }
        if (Arrow != null)
        {
            Arrow.SetActive(false);
        }
        if (CtrlBlock != null)
        {
			CtrlBlock.SetActive(true);
        }
        RectTransform trans = DirectionBtn.transform as RectTransform;
        HighLightEffectWidget.Instance.CancelHighLight(trans);
    }
    /// <summary>
    /// Bound to onClick in Awake, this handler only unpauses and clears the guide visuals. The step
    /// keeps running until the zone callback calls EndCinema.
    /// </summary>
    void _onDirectionBtnDown(GameObject ob)
    {
        Time.timeScale = 1;
        if (FingerObj != null)
        {
            FingerObj.SetActive(false);
        }
        if (CtrlBlock != null)
        {
            CtrlBlock.SetActive(true);
        }
        RectTransform trans = DirectionBtn.transform as RectTransform;
        HighLightEffectWidget.Instance.CancelHighLight(trans);
    }
    void _onDirectionBtnUp(GameObject ob)
    {
    }
    void Awake()
    {
        UGUIListener.Get(DirectionBtn).onClick += _onDirectionBtnDown;
    }
    void OnDestroy()
    {
        if (DirectionBtn != null)
        {
            UGUIListener.Get(DirectionBtn).onClick -= _onDirectionBtnDown;
        }
    }
    void OnEnable()
    {
        ResetCinema();
    }
    void Update()
    {
        CheckPlay();
    }
}
