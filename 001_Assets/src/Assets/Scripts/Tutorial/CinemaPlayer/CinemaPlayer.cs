/*
 * Base class for timed tutorial cinema steps. Subclasses call CheckPlay from Update: it waits
 * until StartTime, then calls ProcessCinema each frame with a 0..1 progress in timeValue, and when
 * Duration runs out it either resets or ends the step. EndCinema reports the step to analytics
 * when one is set, deactivates the object and uses TriggerNextPlay to start follow-up players or
 * move the tutorial on. StartCinema only activates the object, so subclasses override it to do
 * their own setup.
 */
using System.Collections.Generic;
using UnityEngine;

public class CinemaPlayer : MonoBehaviour
{
    public float StartTime;
    /// <summary>
    /// A negative Duration means the step never finishes on its own, and ProcessCinema runs every
    /// frame until something else ends it.
    /// </summary>
    public float Duration = -1.0f;
    public bool useStartStatus = true;
    public bool useGiveValueAtStart;

    public bool NeedReset;

    public enum StepProcessType
    {
        Continue = 0,
        Next = 1,
        Specific = 2,
        End = 3,
    }
    public StepProcessType NextStep;
    public int GoToStep = -1;
    public List<CinemaPlayer> NextPlayList;

    [SerializeField]
    private GameAnalysticsHandler.TutorialEnum ThisStep;

    protected float _playTimer = 0.0f;
    protected float timeValue;

    protected void CheckPlay()
    {
        if (TutorialPlayer.Tutorial == null)
        {
            return;
        }

        if (_playTimer >= StartTime)
        {
            if (Duration < 0)
            {
                ProcessCinema();
                return;
            }
            else
            {
                if (_playTimer < Duration + StartTime)
                {
                    // With StartTime 2, Duration 4 and a timer of 3, timeValue is 0.25.
                    timeValue = (_playTimer - StartTime) / Duration;
                    ProcessCinema();
                }
                else
                {
                    // The timer is cleared here, so a step with NeedReset set starts its wait
                    // again and loops. Without NeedReset, EndCinema hides the object and moves on
                    // to the next step.
                    _playTimer = 0.0f;
                    timeValue = 0.0f;
                    if (NeedReset)
                    {
                        ResetCinema();
                    }
                    else
                    {
                        EndCinema();
                    }
                }
            }
        }
        // The timer also advances before StartTime is reached. The checks run before this
        // increment, so the first frame sees 0.
        _playTimer += Time.deltaTime;
    }

    protected void TriggerNextPlay()
    {
        switch (NextStep)
        {
            case StepProcessType.Continue:
                for (int i = 0; i < NextPlayList.Count; i++)
                {
                    NextPlayList[i].StartCinema();
                }
                break;
            case StepProcessType.Next:
                if (TutorialPlayer.Tutorial == null)
                {
                    return;
                }
                TutorialPlayer.Tutorial.GoNextStep();
                break;
            case StepProcessType.Specific:
                if (TutorialPlayer.Tutorial == null)
                {
                    return;
                }
                if (GoToStep >= 0)
                {
                    TutorialPlayer.Tutorial.GoSpecificStep(GoToStep);
                }

                break;
            case StepProcessType.End:
                if (TutorialPlayer.Tutorial == null)
                {
                    return;
                }
                TutorialPlayer.Tutorial.EndTutorial();
                break;
        }
    }

    public virtual void StartCinema()
    {
        gameObject.SetActive(true);
    }

    public virtual void EndCinema()
    {
        if (ThisStep != GameAnalysticsHandler.TutorialEnum.None)
        {
            GameAnalysticsHandler._ins.SetTutorialStepFinished(ThisStep);
        }
        gameObject.SetActive(false);
        TriggerNextPlay();
    }

    public virtual void ProcessCinema()
    {

    }

    public virtual void ResetCinema()
    {

    }
}
