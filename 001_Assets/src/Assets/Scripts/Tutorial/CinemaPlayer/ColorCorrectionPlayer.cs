/*
 * Fades a ColorCorrectionCurves saturation from OriginalColor to FinalColor as the base timer's
 * progress rises, and puts OriginalColor back whenever the component is enabled.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class ColorCorrectionPlayer : CinemaPlayer
{
    public float OriginalColor;
    public float FinalColor;
    public ColorCorrectionCurves ColorControl;

    void Start()
    {
    }

    void OnEnable()
    {
        ResetCinema();
    }

    void Update()
    {
        CheckPlay();
    }

    public override void EndCinema()
    {
        base.EndCinema();
    }

    public override void ProcessCinema()
    {
        // At a timeValue of 0.5, going from 1 to 0, the saturation is 0.5.
        ColorControl.saturation = Mathf.Lerp(OriginalColor, FinalColor, timeValue);
    }

    public override void ResetCinema()
    {
        ColorControl.saturation = OriginalColor;
    }
}
