/*
 * Tutorial steps and the battle tutorial's player. Each step derives from GuideBase and overrides
 * StartGuide. Several steps aim TargetUI and TargetButton at an element on another panel. If that
 * element is not active yet, they defer the base start and poll in _selfUpdate until it appears or
 * a countdown runs out. WarGuidePlayManager walks paragraphs of steps using two indexes. Some
 * steps steer the manager that started them through GoNextGuide, GoSpecificGuide or SpecialPlay.
 */
using NorneDor;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;

[System.Serializable]
public class ShipBuyGuide : GuideBase
{

    public ShipBuyGuide()
    {
    }
    /// <summary>
    /// Puts ShipUnlockPanel in tutorial mode before the base start runs.
    /// </summary>
    public override void StartGuide(GuidePlayManager mgr)
    {
        base.gameObject.SetActive(true);

        ShipUnlockPanel _panel = UIManager.ins.GetCompByName<ShipUnlockPanel>("ShipUnlockPanel");
        _panel.SetIsTutorialGuide();

        base.StartGuide(mgr);
    }

    public override void EndGuide()
    {
        base.EndGuide();
    }
}

[System.Serializable]
public class ShipUnlockGuide : GuideBase
{

    /// <summary>
    /// Holds the manager when the start is deferred, so _selfUpdate can finish the start later.
    /// </summary>
    private GuidePlayManager _tmpMgr     = null;
    private bool _isTargetReady          = true;
    /// <summary>
    /// Seconds to wait for the target. After a timeout it is reset to 5, so a later deferral waits
    /// 5 seconds rather than 3.
    /// </summary>
    private float _maxWaitTime           = 3.0f;
    

    public ShipUnlockGuide()
    {
               
    }

    public override void StartGuide(GuidePlayManager mgr)
    {
        base.gameObject.SetActive(true);

        //unlock second crusier
        TechTreePanel _panel    = UIManager.ins.GetCompByName<TechTreePanel>("TechTreePanel");
        TargetUI                = _panel.GetSecondCruiserObj().transform as RectTransform;
        TargetButton            = _panel.GetSecondCruiserObj().transform as RectTransform;
        // If the target is missing or inactive, the base start is postponed, not skipped.
        if (TargetUI == null || !TargetUI.gameObject.activeInHierarchy)
        {
            _isTargetReady = false;
            _tmpMgr = mgr;
            return;
        }

        base.StartGuide(mgr);
    }

    public override void EndGuide()
    {
        base.EndGuide();
    }

    /// <summary>
    /// While waiting, each call either starts the guide once the target is active in the hierarchy,
    /// or subtracts Time.deltaTime. With 3.0 left and calls 0.5 s apart, the sixth call reaches
    /// zero and ends the guide without starting it.
    /// </summary>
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
[System.Serializable]
public class SpecialReturnGuide :  GuideBase
{

    public SpecialReturnGuide() 
    {
     
    }
    /// <summary>
    /// Neither activates this object nor calls the base start; control goes straight to the
    /// manager's SpecialPlay.
    /// </summary>
    public override void StartGuide(GuidePlayManager mgr)
    {
        mgr.SpecialPlay();
    }

    
}

[System.Serializable]
public class SpecialSkipGuide : GuideBase
{
    /// <summary>
    /// Index passed to GoSpecificGuide when the target is present; -1 unless set elsewhere.
    /// </summary>
    public int SkipToGuide = -1;
    public SpecialSkipGuide()
    {
       
    }
    public override void StartGuide(GuidePlayManager mgr)
    {
        base.gameObject.SetActive(true);

        // The object is hidden again in both branches, so this step draws nothing. An absent
        // target continues in order; a present target jumps to SkipToGuide.
        if (TargetUI == null || !TargetUI.gameObject.activeInHierarchy)
        {
            base.gameObject.SetActive(false);

            mgr.GoNextGuide();
            return;
        }

        base.gameObject.SetActive(false);

        mgr.GoSpecificGuide(SkipToGuide);
    }

    public override void EndGuide()
    {
        base.EndGuide();
    }

}

[System.Serializable]
public class WarGuidePlayManager : GuidePlayManager
{
    private List<GuideParagraph> _warNowParagraphList   = new List<GuideParagraph>();
    private int _warNowGuide                            = -1;
    private int _warNowParagraph                        = -1;
    /// <summary>
    /// Levels at or above this value get no battle tutorial.
    /// </summary>
    private int _forceWarLvMax                          = 4;

    public WarGuidePlayManager() 
    {

    }
    /// <summary>
    /// Levels 0 to 3 all play LvGuideList[0]; the level decides only whether it plays.
    /// </summary>
    public override void StartGuide(int lv)
    {
        if(lv >= _forceWarLvMax)
        {
            return;
        }

        _initialize();
        _warNowParagraphList = LvGuideList[0].ParagraphList;
        _startPlay();
    }

    /// <summary>
    /// Both indexes are -1 before the first start and after _endPlay.
    /// </summary>
    public override bool IsInGuide()
    {
        if (_warNowGuide == -1 && _warNowParagraph == -1)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Trace with two paragraphs of 2 and 1 steps: (0,0) goes to (0,1). The next call overflows
    /// paragraph 0, and GoNextParagraph gives (1,0). The call after that passes the last paragraph
    /// and ends play at (-1,-1).
    /// </summary>
    public override void GoNextGuide()
    {
        //go to next guide
        _warNowGuide++;
            
        if(_warNowGuide >=  _warNowParagraphList[_warNowParagraph].PlayList.Count)
        {
            _warNowGuide = -1;
            //end this anim and go to next paragraph
            GoNextParagraph();
        } 
        else
        {
            _startPlay();
        }
    }
    public override void GoNextParagraph()
    {
        // The step index is set to 0 here, overwriting the -1 from GoNextGuide.
        _warNowParagraph++;
        _warNowGuide = 0;
        if (_warNowParagraph >= _warNowParagraphList.Count)
        {
            _endPlay();
            return;
        }
        _startPlay();
    }

    private void _initialize()
    {
        _warNowGuide = 0;
        _warNowParagraph = 0;
    }

    private void _startPlay()
    {
        // Checks only the paragraph index; the step index is not checked here.
        if (_warNowParagraph >= _warNowParagraphList.Count)
        {
           return;
        }
        // Pop-up notices are closed before each step starts.
        _closePopNoticeUI();
        _warNowParagraphList[_warNowParagraph].PlayList[_warNowGuide].StartGuide(this);
    }

    private void _endPlay()
    {
        _warNowGuide = -1;
        _warNowParagraph = -1;

    }
        
    // Use this for initialization
    void Awake()
    {
        // Hands the highlight background and finger objects to the shared HighLightEffectWidget.
        // OnDestroy clears them, so the widget keeps no destroyed objects.
        if (BackgroundObj != null)
        {
            Singleton<HighLightEffectWidget>.Instance.Background = BackgroundObj;
        }

        if (PressFinger != null)
        {
            Singleton<HighLightEffectWidget>.Instance.PressFinger = PressFinger;
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    void OnDestroy()
    {
        Singleton<HighLightEffectWidget>.Instance.Background = null;
        Singleton<HighLightEffectWidget>.Instance.PressFinger = null;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void LateUpdate()
    {

    }
}

[System.Serializable]
public class WeaponBuyGuide : GuideBase
{
    private GuidePlayManager _tmpMgr    = null;
    private bool _isTargetReady         = true;
    private float _maxWaitTime          = 3.0f;

    public WeaponBuyGuide()
    {

    }
    public override void StartGuide(GuidePlayManager mgr)
    {
        base.gameObject.SetActive(true);

        // Same deferral as ShipUnlockGuide, but the target is the main gun object of the
        // RefitPanel inside LookWeaponPanel.
        RefitPanel _panel   = UIManager.ins.GetCompByName<LookWeaponPanel>("LookWeaponPanel").m_RefitPanel;
        TargetUI            = _panel.GetAMainGunObj().transform as RectTransform;
        TargetButton        = _panel.GetAMainGunObj().transform as RectTransform;
        if (TargetUI == null || !TargetUI.gameObject.activeInHierarchy)
        {
            _isTargetReady  = false;
            _tmpMgr         = mgr;
            return;
        }

        base.StartGuide(mgr);
    }

    public override void EndGuide()
    {
        base.EndGuide();
    }

    /// <summary>
    /// Same wait loop as ShipUnlockGuide: 3 seconds at first, 5 after a timeout.
    /// </summary>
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
[System.Serializable]
public class WeaponGuide : GuideBase
{
    private GuidePlayManager _tmpMgr    = null;
    private bool _isTargetReady         = true;
    private float _maxWaitTime          = 3.0f;

    public WeaponGuide()
    {

    }
    public override void StartGuide(GuidePlayManager mgr)
    {
        base.gameObject.SetActive(true);

        // Targets the main gun object of LookWeaponPanel itself, not the one in its RefitPanel.
        LookWeaponPanel _panel = UIManager.ins.GetCompByName<LookWeaponPanel>("LookWeaponPanel");
        TargetUI = _panel.GetAMainGunObj().transform as RectTransform;
        TargetButton = _panel.GetAMainGunObj().transform as RectTransform;
        if (TargetUI == null || !TargetUI.gameObject.activeInHierarchy)
        {
            _isTargetReady = false;
            _tmpMgr = mgr;
            return;
        }

        base.StartGuide(mgr);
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
