/*
 * Base guide step driven by GuidePlayManager. StartGuide shows an officer comment if one exists
 * for MsgID, and a click on that comment highlights the target and waits for a click on the target
 * button. That click calls EndGuide, which undoes the UI changes, hides the step and asks the
 * manager for the next step. The manager reference set in StartGuide is used by every later call,
 * so StartGuide must run first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GuideBase : MonoBehaviour
{
    /// <summary>
    /// Key into Wars_Values.stringsDic for the officer comment. With no matching entry the comment
    /// stage is skipped.
    /// </summary>
    public int MsgID = -1;
    public RectTransform TargetUI;
    public RectTransform TargetButton;
    public bool NeedClone = false;
    /// <summary>
    /// When true, the step advances with GoNextGuideNoProgressUpdate, so finishing its paragraph
    /// sends no server progress request.
    /// </summary>
    public bool NoSendProgress = false;
    protected GuidePlayManager _guidePlayManager = null;
    protected string _officerComment = null;

    public virtual void StartGuide(GuidePlayManager mgr)
    {
        _setGuidePlayManager(mgr);
        gameObject.SetActive(true);
        _officerComment = string.Empty;
        // On a miss TryGetValue sets _officerComment to null, so the Empty assigned above does not
        // survive and EndGuide skips the comment cleanup.
        if (Wars_Values.stringsDic.TryGetValue(MsgID, out _officerComment))
        {
            _guidePlayManager.OfficerCommentText.text = _officerComment;
            UGUIListener.Get(_guidePlayManager.OfficerCommentUI.gameObject).onClick += _onClickOfficer;
            _guidePlayManager.OfficerCommentUI.gameObject.SetActive(true);
        }
        else
        {
            _onClickOfficer(null); 
        }
    }

    protected virtual void _onClickOfficer(GameObject obj)
    {
        _guidePlayManager.OfficerCommentUI.gameObject.SetActive(false);
        if (TargetButton != null)
        {
            Singleton<HighLightEffectWidget>.Instance.SetHighLight(NeedClone, TargetUI, TargetButton);
            UGUIListener.Get(TargetButton.gameObject).onClick += _onClickButton;
        }
        else
        {
            // With no target button there is nothing to wait for, so the step ends at once and the
            // next one starts.
            EndGuide();
        }
    }
    public virtual void _onClickButton(GameObject obj)
    {
        EndGuide();
    }
    public virtual void EndGuide()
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
            UGUIListener.Get(TargetButton.gameObject).onClick -= _onClickButton;
        }
        gameObject.SetActive(false);
        _triggerNextGuide();
    }

    protected virtual void _selfUpdate()
    {
        
    }

    protected void _setGuidePlayManager(GuidePlayManager mgr)
    {
        _guidePlayManager = mgr;
    }
    protected void _triggerNextGuide()
    {
        if (NoSendProgress)
        {
            _guidePlayManager.GoNextGuideNoProgressUpdate();
        }
        else
        {
            _guidePlayManager.GoNextGuide();
        }
    }

    void Awake()
    {

    }
    void Update()
    {
        _selfUpdate();
    }
    void OnDestroy()
    {
        if (TargetButton == null)
            return;
    }
}
