/*
 * Guide step that points at the confirm button of a showing message box. Instead of the shared
 * highlight widget, it moves the manager's press finger onto the button, and a click ends the
 * step, puts the finger back and advances. With no message box showing it advances at once, and it
 * has no officer comment stage.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

[Serializable]
public class MsgBoxGuide : GuideBase
{
    private RectTransform _pressFinger;
    private Transform _fingerOldParent;
    private Vector3 _tmpVector3 = new Vector3(1, 1, 1);

    public override void StartGuide(GuidePlayManager mgr)
    {
        _setGuidePlayManager(mgr);
        gameObject.SetActive(true);

        if (MessageBox.ins.m_IsShowing)
        {
            TargetUI = MessageBox.ins.GetConfirmButton().transform as RectTransform;
            TargetButton = TargetUI;
            _pressFinger = mgr.PressFinger;
            if (TargetButton != null)
            {
                SetHighLight(TargetButton);
                UGUIListener.Get(TargetButton.gameObject).onClick += _onClickButton;
            }
            else
            {
                EndGuide();
            }
        }
        else
        {
            EndGuide();
        }
    }
    public override void EndGuide()
    {
        if (TargetButton != null)
        {
            CancelHighLight();
            UGUIListener.Get(TargetButton.gameObject).onClick -= _onClickButton;
        }

        gameObject.SetActive(false);
        _triggerNextGuide();
    }

    private void SetHighLight(RectTransform buttonToPress)
    {
        if (buttonToPress != null)
        if (_pressFinger != null)
        {
            _fingerOldParent = _pressFinger.parent;
            // worldPositionStays is false, so the finger keeps its local offset and appears
            // relative to the button.
            _pressFinger.SetParent(buttonToPress.transform, false);
            _pressFinger.gameObject.SetActive(true);
        }
    }

    private void CancelHighLight()
    {
        if (_pressFinger != null)
        if (_fingerOldParent != null)
        {
            _pressFinger.SetParent(_fingerOldParent,false);
            _pressFinger.gameObject.SetActive(false);
        }
    }

    protected override void _selfUpdate()
    {
        
    }
}
