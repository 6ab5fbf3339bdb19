/*
 * Fades a RawImage from OriginalColor to FinalColor over the cinema, showing it at start, hiding
 * it at end and resetting its color on enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class RawImagePlayer : CinemaPlayer {
    public Color OriginalColor;
    public Color FinalColor;

    public RawImage RawImg;
    // Use this for initialization
    void Awake()
    {

    }
    void OnEnable()
    {
        ResetCinema();
    }
    // Update is called once per frame
    void Update() {
        CheckPlay();
    }
    public override void StartCinema() {
        base.StartCinema();
        RawImg.color = OriginalColor;
        RawImg.gameObject.SetActive(true);
    }
    public override void EndCinema() {
        RawImg.gameObject.SetActive(false);
        base.EndCinema();
    }
    public override void ProcessCinema()
    {
        // Color.Lerp clamps timeValue to 0..1, so 0.5 gives the midpoint color.
        RawImg.color = Color.Lerp(OriginalColor, FinalColor, timeValue);
    }
    public override void ResetCinema()
    {
        RawImg.color = OriginalColor;
    }
}
