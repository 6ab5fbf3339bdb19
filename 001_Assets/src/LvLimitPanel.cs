/*
 * Shows a popup of features unlocked at a new player level and starts that level's guide when the
 * popup closes. A level change fills _ShowStringList from WarsLvLimit config and sets _needShow.
 * Update then shows or hides the popup depending on whether the main menu is active. Guide checks
 * are also deferred until the main menu is active, and the static checks compare the player level
 * with a feature's configured limit.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

using NorneDor;

public class LvLimitPanel : BaseUIClass
{
    public GameObject UIBody;
    public GameObject CloseBtn;
    public GameObject ConfirmBtn;

    public Text TitleText;
    public Text ConfirmText;

    /// <summary>
    /// Template that Init clones for each unlocked item, under the same parent and with the same
    /// scale.
    /// </summary>
    public GameObject ReleasedItemProtoType;

    [SerializeField]
    private GuidePlayManager _guidePlayManger;
    [SerializeField]
    private WarGuidePlayManager _warGuidePlayManger;

    /// <summary>
    /// Set by a level change that unlocked something and cleared on close. While it is set,
    /// CheckGuide and StartWarGuide do nothing.
    /// </summary>
    private bool _needShow = false;
    /// <summary>
    /// Set when a guide check came in while the main menu was hidden. Update repeats the check once
    /// the menu is visible.
    /// </summary>
    private bool _needCheckContinue = false;

    private List<string> _ShowStringList = new List<string>();
    private List<ReleasedItem> _ShowItemList = new List<ReleasedItem>();

    /// <summary>
    /// TitleMsg and ConfirmMsg are keys looked up in Wars_Values.stringsDic in Awake. LevelLimitMsg
    /// is passed with the limit to StringReplaceDigit.
    /// </summary>
    public const int LevelLimitMsg = 2176;
    public const int TitleMsg = 2177;
    public const int ConfirmMsg = 4902;

    public override void SetVisible(bool isVisible)
    {
        if (isVisible)
        {
            Init();
            SourceManager2.ins.PlayAudioSound("New_Function");
        }
        UIBody.SetActive(isVisible);
    }
    public void Init()
    {
        // Clones are reused, so the pool grows only to the largest list shown. For example, three
        // names with two existing items add one clone.
        while (_ShowItemList.Count < _ShowStringList.Count)
        {
            ReleasedItem temp = Instantiate(ReleasedItemProtoType).GetComponent<ReleasedItem>();
            temp.gameObject.transform.SetParent(ReleasedItemProtoType.transform.parent);
            temp.gameObject.transform.localScale = ReleasedItemProtoType.transform.localScale;
            _ShowItemList.Add(temp);
        }

        for (int i = 0; i < _ShowItemList.Count; ++i)
        {
            if (i < _ShowStringList.Count)
            {
                _ShowItemList[i].SetContentText(_ShowStringList[i]);
                _ShowItemList[i].gameObject.SetActive(true);
            }
            else
            {
                _ShowItemList[i].gameObject.SetActive(false);
            }
        }

        // The names are consumed here, so a later showing lists only names added by later level
        // changes.
        _ShowStringList.Clear();
    }

    public bool IsNowInGuide()
    {
        if (_guidePlayManger.IsInGuide() || _warGuidePlayManger.IsInGuide())
        {
            return true;
        }
        return false;
    }
    public void StartGuide()
    {
        if (_guidePlayManger != null)
            _guidePlayManger.StartGuide(Wars_Values.p_data.p_level);
    }

    public void CheckGuide()
    {
        if (!_needShow)
        {
            _checkContinueGuide();
        }
    }

    public void StartWarGuide()
    {
        if (_warGuidePlayManger != null && !_needShow)
        {
            _warGuidePlayManger.StartGuide(Wars_Values.p_data.p_level);
        }
    }

    void Awake()
    {
        string tempStr;
        // A missing key sets tempStr to null, and that null becomes the text.
        Wars_Values.stringsDic.TryGetValue(TitleMsg, out tempStr);
        TitleText.text = tempStr;
        Wars_Values.stringsDic.TryGetValue(ConfirmMsg, out tempStr);
        ConfirmText.text = tempStr;
    }

	// Use this for initialization
	void Start () 
    {
        AddDelegate();
        // These p_data flags record a level change or guide check that happened before this panel
        // started. At most one is handled here, and only that one is cleared.
        if (Wars_Values.p_data.NeedChgHandler)
        {
            _playerLevelChg(Wars_Values.p_data.p_level);
            Wars_Values.p_data.NeedChgHandler = false;
        }
        else if (Wars_Values.p_data.NeedCheckGuideHandler)
        {
            _checkContinueGuide();
            Wars_Values.p_data.NeedCheckGuideHandler = false;
        }
	}

    void AddDelegate()
    {
        UGUIListener.Get(CloseBtn).onClick = this._onClose;
        UGUIListener.Get(ConfirmBtn).onClick = this._onClose;

        Wars_Values.p_data.SetLevelChgCallback(_playerLevelChg);
        Wars_Values.p_data.SetCheckGuideCallback(_checkContinueGuide);
    }
    void RemoveDelegate()
    {
        UGUIListener.Get(CloseBtn).onClick = null;
        UGUIListener.Get(ConfirmBtn).onClick = null;

        Wars_Values.p_data.RemoveLevelChgCallback(_playerLevelChg);
        Wars_Values.p_data.RemoveCheckGuideCallback(_checkContinueGuide);
    }

    private void _setNeedShow(bool isShow)
    {
        _needShow = isShow;
    }

    private void _onClose(GameObject obj)
    {
        // Clearing _needShow keeps Update from reopening the popup, and then the level's guide
        // starts.
        SetVisible(false);
        _needShow = false;
        StartGuide();
    }

    private void _playerLevelChg(int level)
    {
        // Collects the name of every WarsLvLimit entry whose limit equals the new level. The popup
        // is flagged only if at least one entry matched.
        Dictionary<int, WarsLvLimitCfg> end = Singleton<CfgMgr>.Instance.GetUniqueDic<WarsLvLimitCfg>(CfgType.WarsLvLimit);
        List<int> list = new List<int>(end.Keys);
        for (int i = 0; i < list.Count; ++i)
        {
            if (end[list[i]].LevelLimit == level)
            {
                _ShowStringList.Add(end[list[i]].ItemName);
            }
        }

        if (_ShowStringList.Count > 0)
        {
            _setNeedShow(true);
        }
    }

    public static bool IsLevelEnough(WarsLvLimitType type)
    {
        // Shows the level-limit message with the required level filled in and returns false when
        // the player is below that level. IsLevelEnoughNoMsg does the same check without a
        // message.
        WarsLvLimitCfg lvLimitCfg = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsLvLimitCfg>(CfgType.WarsLvLimit, (int)type);
        if ( Wars_Values.p_data.p_level < lvLimitCfg.LevelLimit)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(GamePlayUtility.StringReplaceDigit(LevelLimitMsg, lvLimitCfg.LevelLimit.ToString()));
            return false;
        }
        return true;
    }

    public static bool IsLevelEnoughNoMsg(WarsLvLimitType type)
    {
        WarsLvLimitCfg lvLimitCfg = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsLvLimitCfg>(CfgType.WarsLvLimit, (int)type);
        if (Wars_Values.p_data.p_level < lvLimitCfg.LevelLimit)
        {
            return false;
        }
        return true;
    }

    private void _checkContinueGuide()
    {
        if (!UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").gameObject.activeSelf)
        {
            _needCheckContinue = true;
            return;
        }

        // Progress below 2 skips the resume. With GuidePlayManager's offset of 2, a value of 2
        // means no paragraph is done yet.
        if (Wars_Values.p_data.progress >= 2)
        {
            if (_guidePlayManger != null)
            {
                _guidePlayManger.CheckAndStartGuideByProgress();
            }
        }
    }

	// Update is called once per frame
	void Update () 
    {
        // Hides the popup whenever the main menu is hidden, and shows it again once the menu
        // returns while _needShow is still set.
        if (UIBody.activeSelf && 
            !UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").gameObject.activeSelf)
        {
            SetVisible(false);
        }
        else if (!UIBody.activeSelf &&
            UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").gameObject.activeSelf &&
            _needShow)
        {
            SetVisible(true);
        }
        if (UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").gameObject.activeSelf &&
            _needCheckContinue)
        {
            _checkContinueGuide();
            _needCheckContinue = false;
        }
	}


    void OnDestroy()
    {
        RemoveDelegate();
    }
}
