/*
 * Runs a guide step that picks, from paired lists of panels and buttons, the pair whose panel is
 * active, then continues the base guide flow or ends at once when none is active. A coroutine
 * keeps polling for such a pair while the main menu panel stays active. EndGuide removes the
 * officer comment, highlight and click handler, then returns control to the manager.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Object = UnityEngine.Object;

[Serializable]
public class ReturnGuide : GuideBase
{
    /// <summary>
    /// Index-matched with TargetButtonList, so entry i of each forms one pair.
    /// </summary>
    public List<RectTransform> TargetUIList;
    public List<RectTransform> TargetButtonList;
    public override void StartGuide(GuidePlayManager mgr)
    {
        _guidePlayManager = mgr;
        TargetUI = null;
        TargetButton = null;
        gameObject.SetActive(true);

        // A count mismatch is only logged; the loops below still index TargetButtonList by
        // TargetUIList's count.
        if (TargetUIList.Count != TargetButtonList.Count)
        {
            Debug.LogError("Error! the TargetUIList count is different from TargetButtonList count");
        }
        StartCoroutine(GetReturnUIandButton());
        // The last qualifying pair wins: if pairs 0 and 2 both have active panels, pair 2 is
        // chosen.
        for (int i = 0; i < TargetUIList.Count; i++)
        {
            if (TargetUIList[i] != null && TargetButtonList[i] != null && TargetUIList[i].gameObject.activeInHierarchy)
            {
                TargetUI = TargetUIList[i];
                TargetButton = TargetButtonList[i];
            }
        }
        if (TargetUI != null)
        {
            base.StartGuide(mgr);
        }
        else
        {
            base.EndGuide();
        }
    }
    public IEnumerator GetReturnUIandButton()
    {
        // Stops once a target is set or the main menu panel goes inactive, checking once per
        // frame.
        while (TargetUI == null && UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").gameObject.activeInHierarchy)
        {
            for (int i = 0; i < TargetUIList.Count; i++)
            {
                if (TargetUIList[i] != null && TargetButtonList[i] != null && TargetUIList[i].gameObject.activeInHierarchy)
                {
                    TargetUI = TargetUIList[i];
                    TargetButton = TargetButtonList[i];
                }
            }
            
            yield return null;
        }
    }
    public override void EndGuide()
    {
        if (!string.IsNullOrEmpty(_officerComment))
        {
            _guidePlayManager.OfficerCommentText.text = string.Empty;
            UGUIListener.Get(_guidePlayManager.OfficerCommentUI.gameObject).onClick -= _onClickOfficer;
            _guidePlayManager.OfficerCommentUI.gameObject.SetActive(false);
        }
        // TargetButton is set together with TargetUI, so the handler removed belongs to the
        // highlighted pair.
        if (TargetUI != null)
        {
            Singleton<HighLightEffectWidget>.Instance.CancelHighLight(TargetUI);
            UGUIListener.Get(TargetButton.gameObject).onClick -= _onClickButton;
        }
        gameObject.SetActive(false);
        _guidePlayManager.SpecialPlay();
    }
}
