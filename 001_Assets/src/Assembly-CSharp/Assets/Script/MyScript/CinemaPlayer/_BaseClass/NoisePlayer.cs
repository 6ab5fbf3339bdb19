/*
 * Drives a NoiseAndScratches image effect from start values to final values over the step.
 * ResetCinema enables the effect at the original intensities. StartCinema enables it.
 * ProcessCinema interpolates both intensities by the base class's timeValue.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class NoisePlayer : CinemaPlayer {

    /// <summary>
    /// 顆粒雜訊數值
    /// </summary>
    public float OriginalGrain;
    public float FinalGrain;

    /// <summary>
    /// 破損雜訊數值
    /// </summary>
    public float OriginalScratch;
    public float FinalScratch;
    /// <summary>
    /// 雜訊控制
    /// </summary>
    public NoiseAndScratches NoiseControl;


	// Use this for initialization
	void Start () {
	
	}

    void OnEnable()
    {
        ResetCinema();
    }
	// Update is called once per frame
	void Update () {
        CheckPlay();
	}

    public override void StartCinema()
    {
        base.StartCinema();
        NoiseControl.enabled = true;
    }

    public override void EndCinema()
    {
        base.EndCinema();
    }

    public override void ProcessCinema()
    {
        // Min and max are set equal, so each intensity is one fixed value, not a random range.
        // Mathf.Lerp clamps t to 0..1, so with grain 0 to 2 and timeValue 0.25, the grain is 0.5.
        NoiseControl.grainIntensityMin = NoiseControl.grainIntensityMax = Mathf.Lerp(OriginalGrain, FinalGrain, timeValue);
        NoiseControl.scratchIntensityMin = NoiseControl.scratchIntensityMax = Mathf.Lerp(OriginalScratch, FinalScratch, timeValue);
    }
    public override void ResetCinema()
    {
        NoiseControl.enabled = true;
        NoiseControl.grainIntensityMin = NoiseControl.grainIntensityMax = OriginalGrain;
        NoiseControl.scratchIntensityMin = NoiseControl.scratchIntensityMax = OriginalScratch;
    }
}
