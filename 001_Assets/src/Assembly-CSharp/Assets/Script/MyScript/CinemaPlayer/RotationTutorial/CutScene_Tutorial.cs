/*
 * Plays one named clip on CutAniCtrl as a cutscene step and sets the step's Duration to that
 * clip's length. The clip index comes from the digits after the 17-character prefix in str. The
 * animator is hidden again on end unless NextStep is End.
 */
using UnityEngine;

public class CutSceneAnimationCut : CinemaPlayer {

    public Animator CutAniCtrl;
    public string Aniname=string.Empty;
    private string str = "CutScene_Tutorial";


    public override void StartCinema()
    {
        base.StartCinema();
        CutAniCtrl.gameObject.SetActive(true);
        // Aniname must be longer than str and end in digits, or Substring or Parse throws. For
        // example, "CutScene_Tutorial3" gives "3", so animationClips[2] supplies the duration.
        string resultFront = Aniname.Substring(str.Length, Aniname.Length - str.Length);
        int result = int.Parse(resultFront);
        RuntimeAnimatorController newA = CutAniCtrl.runtimeAnimatorController;

        Duration = newA.animationClips[result-1].length;
        CutAniCtrl.Play(Aniname);
    }
	
	// Update is called once per frame
	void Update () {
        CheckPlay();
	}

    public override void EndCinema()
    {
        if (NextStep != StepProcessType.End)
        {
            CutAniCtrl.gameObject.SetActive(false);
        }
        base.EndCinema();
    }
}
