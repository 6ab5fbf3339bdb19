/*
 * Guide step that targets a ship part from the ship-part panel. If the part is not active yet, the
 * step polls each frame through _selfUpdate and starts the base step once the part appears.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

[Serializable]
public class PartGuide : GuideBase
{
    private GuidePlayManager _tmpMgr;

    private bool _isTargetReady = true;
    private float _maxWaitTime = 3f;

    public override void StartGuide(GuidePlayManager mgr)
    {
        gameObject.SetActive(true);
        ShipPartPanel shipPartPanel = UIManager.ins.GetCompByName<ShipPartPanel>("ShipPartPanel");
        TargetUI = shipPartPanel.GetAShipPartObj().transform as RectTransform;
        TargetButton = shipPartPanel.GetAShipPartObj().transform as RectTransform;
        if (TargetUI == null || !TargetUI.gameObject.activeInHierarchy)
        {
            _isTargetReady = false;
            _tmpMgr = mgr;
        }
        else
        {
            base.StartGuide(mgr);
        }
    }

    public override void EndGuide()
    {
        base.EndGuide();
    }

    protected override void _selfUpdate()
    {
        if (!_isTargetReady)
        {
            if (TargetUI != null && TargetUI.gameObject.activeInHierarchy)
            {
                _isTargetReady = true;
                base.StartGuide(_tmpMgr);
            }
            else
            {
                // Gives up after about 3 seconds, roughly 180 frames at 60 fps, by ending the
                // step. The wait is then reset to 5 seconds for the next time.
                _maxWaitTime -= Time.deltaTime;
                if (_maxWaitTime <= 0.0001f)
                {
                    _maxWaitTime = 5.0f;
                    _isTargetReady = true;
                    EndGuide();
                }
            }
        }
    }
}
