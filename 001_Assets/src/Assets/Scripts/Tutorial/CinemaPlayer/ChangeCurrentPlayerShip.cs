/*
 * A cinema step that, on start, turns on the listed objects and makes the configured ship both the
 * scene's player and its observer, then sets the battle camera's facing and zoom. While it is
 * enabled the base timer runs through CheckPlay, and each enable resets the zoom to 0 and clears
 * the player.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChangeCurrentPlayerShip : CinemaPlayer
{
    public Wars_ShipLocalValue ship;
    public bool UseShipDir = true;
    public float CameraStartDir;
    public bool UseCamZoom;
    public float zoomValue;

    public List<GameObject> NeedToShowObj;

    void OnEnable()
    {
        ResetCinema();
    }

    void Update()
    {
        CheckPlay();
    }

    public override void StartCinema()
    {
        base.StartCinema();
        for (int i = 0;i < NeedToShowObj.Count;i++)
        {
            if(NeedToShowObj[i] != null)
            {
                NeedToShowObj[i].SetActive(true);
            }
        }
        NFLSceneManager.player = ship;
        NFLSceneManager.observer = ship;
        BattleCamera._ins.StopCameraRotate();
        if (UseShipDir)
        {
            BattleCamera.SetCameraFaceAngle(ship.transform.eulerAngles.y);
        }
        else
        {
            // When useStartStatus is set, the fixed start direction is skipped and the camera
            // keeps its current angle.
            if (!useStartStatus)
            {
                BattleCamera.SetCameraFaceAngle(CameraStartDir);
            }
        }
        // Clamping keeps the zoom within 0..1, so 1.4 becomes 1.
        zoomValue = Mathf.Clamp01(zoomValue);
        if (UseCamZoom && !useStartStatus)
        {
            BattleCamera.SetZoomValue(zoomValue);
        }
    }

    public override void EndCinema()
    {
        base.EndCinema();
    }

    public override void ProcessCinema()
    {

    }

    public override void ResetCinema()
    {
        BattleCamera.SetZoomValue(0.0f);
        NFLSceneManager.player = null;
    }
}
