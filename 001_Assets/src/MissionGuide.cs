/*
 * Guide step that targets the task panel's reward button. It waits until the panel's reward is
 * ready, uses that button as both the highlight and the click target, then runs the base step.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Object = UnityEngine.Object;

[Serializable]
public class MissionGuide : GuideBase
{
    public override void StartGuide(GuidePlayManager mgr)
    {
        gameObject.SetActive(true);

        StartCoroutine(_startGuide(mgr));
    }

    public override void EndGuide()
    {
        base.EndGuide();
    }


    IEnumerator _startGuide(GuidePlayManager mgr)
    {
        TasksPanel panel = UIManager.ins.GetCompByName<TasksPanel>("TasksPanel");
        yield return StartCoroutine(panel.WaitRewardReady());
        TargetUI = panel.GetRewardBut().transform as RectTransform;
        TargetButton = TargetUI;
        base.StartGuide(mgr);
    }
}
