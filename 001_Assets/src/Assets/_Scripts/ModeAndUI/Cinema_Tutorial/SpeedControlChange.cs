/*
 * Tutorial step that finishes as soon as it starts. StartCinema enables the speed slider and calls
 * EndCinema. EndCinema applies SpeedControl.SetSpeedSliderValue, disables the slider again and
 * then calls the base end.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedControlChange : CinemaPlayer 
{
    public SpeedControl speedControl;


    public override void StartCinema()
    {
        base.StartCinema();
        speedControl.m_SpeedSlider.interactable = true;
        EndCinema();
    }

    public override void EndCinema()
    {
        ResetCinema();
        speedControl.SetSpeedSliderValue();
        speedControl.m_SpeedSlider.interactable = false;
        base.EndCinema();
    }
}
