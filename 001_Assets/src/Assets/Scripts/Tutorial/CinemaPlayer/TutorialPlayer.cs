// 教学步骤播放器: 依次打开各步骤物体(其 StepHelper 开始该步骤的 CinemaPlayer), 记录玩家教学进度; 结束时交给场景的结束流程
using System.Collections.Generic;
using UnityEngine;

public class TutorialPlayer : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared on destroy only if it still points here.
    /// </summary>
    public static TutorialPlayer Tutorial = null;

    public List<GameObject> StepList;

    /// <summary>
    /// -1 means no step is open yet, so the first GoSpecificStep hides nothing.
    /// </summary>
    private int _curStep = -1;

    void Awake()
    {
        Tutorial = this;
    }

    void Start()
    {
        // Resumes from the step saved for this player, or from step 0 if none is saved.
        GoSpecificStep(PlayerPrefs.GetInt(_stepKey(), 0));
    }

    void OnDestroy()
    {
        if (Tutorial == this)
        {
            Tutorial = null;
        }
    }

    public void GoNextStep()
    {
        GoSpecificStep(_curStep + 1);
    }

    public void GoSpecificStep(int step)
    {
        // Stepping past the end finishes the tutorial without saving. For example, with 5 steps,
        // GoNextStep from step 4 asks for step 5 and ends.
        if (step >= StepList.Count)
        {
            EndTutorial();
            return;
        }
        if (_curStep >= 0)
        {
            StepList[_curStep].SetActive(false);
        }
        _curStep = step;
        // Progress is saved before the step opens, so a restart resumes at this step.
        PlayerPrefs.SetInt(_stepKey(), step);
        PlayerPrefs.Save();
        StepList[step].SetActive(true);
    }

    public void EndTutorial()
    {
        // Time scale is reset to normal before the end handlers run.
        Time.timeScale = 1f;
        if (EventClass.OnTutorialFinished != null)
        {
            EventClass.OnTutorialFinished();
        }
        (NFLSceneManager._instance as TutorialManager).SceneToEnd();
    }

    private string _stepKey()
    {
        // The key is per player. For example, id 1234 gives "1234Step".
        return Wars_Values.p_data.id.ToString() + "Step";
    }
}
