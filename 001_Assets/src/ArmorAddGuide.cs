/*
 * Runs a guide step like GuideBase, except that the target button ends the step when the pointer
 * enters it rather than when it is clicked. Both the subscription and its removal use the
 * listener's onEnter event.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

[Serializable]
public class ArmorAddGuide : GuideBase
{
    protected override void _onClickOfficer(GameObject obj)
    {
        _guidePlayManager.OfficerCommentUI.gameObject.SetActive(false);
        if (TargetButton != null)
        {
            Singleton<HighLightEffectWidget>.Instance.SetHighLight(NeedClone, TargetUI, TargetButton);
            // Entering the button calls _onClickButton, which ends the step. EndGuide below
            // removes this same onEnter handler.
            UGUIListener.Get(TargetButton.gameObject).onEnter += _onClickButton;
        }
        else
        {
            EndGuide();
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
        if (TargetUI != null)
        {
            Singleton<HighLightEffectWidget>.Instance.CancelHighLight(TargetUI);
            UGUIListener.Get(TargetButton.gameObject).onEnter -= _onClickButton;
        }
        gameObject.SetActive(false);
        _triggerNextGuide();
    }   
}
