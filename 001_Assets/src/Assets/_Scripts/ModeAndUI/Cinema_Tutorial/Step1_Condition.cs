/*
 * Tutorial step with no visuals. StartCinema skips the base start and tells
 * TutorialPlayer.Tutorial to go to the next step. The other overrides are empty or call straight
 * through to the base.
 */
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class Step1_Condition : CinemaPlayer 
{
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
    public override void ResetCinema()
    {

    }
    void Update()
    {
        CheckPlay();
    }
    void OnDisable()
    {

    }
    public override void EndCinema()
    {
        base.EndCinema();
    }

    public override void StartCinema()
    {
        TutorialPlayer.Tutorial.GoNextStep();
    }

    public override void ProcessCinema()
    {
    }
}
