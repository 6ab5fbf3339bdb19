/*
 * A tutorial cinema step that, when started, clears the targeting system's targets and, if a scene
 * player exists, registers the ship component of CL1 as a lockable target. While it runs, each
 * frame keeps that target's marker showing its HP bar and unregisters its click event.
 */
using UnityEngine;

public class AttachMaker : CinemaPlayer
{
    public ShipPlayer CL1;

    public void Awake()
    {

    }

    void OnDestroy()
    {

    }

    void OnEnable()
    {
        ResetCinema();
    }

    void OnDisable()
    {

    }
    
    public override void EndCinema()
    {        
        base.EndCinema();
    }

    void Update()
    {
        CheckPlay();
    }

    public override void ResetCinema()
    {
        
    }

    public override void StartCinema()
    {
        base.StartCinema();
        TargetingSystem._ins.ClearTargets();
        if (NFLSceneManager.player != null && CL1 != null && CL1.GetShipComp() != null)
        {
            TargetingSystem.RegistLockableTarget(CL1.GetShipComp());
        }
    }

    public override void ProcessCinema()
    {
        TargetMarker marker;
        marker = TargetingSystem._ins._targets[CL1.GetShipComp()];
        // This runs on every processing frame, so the HP bar is switched back on if it gets hidden
        // while the step plays.
        if (marker != null && !marker.HPBAR.gameObject.activeSelf)
        {
            marker.HPBAR.gameObject.SetActive(true);
        }
        if (marker != null)
        {
            marker.UnRegisterClickEvent();
        }
    }
}
