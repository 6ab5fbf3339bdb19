/*
 * A top bar shown over a sub-panel: the caller picks a panel type and passes the panel it opened,
 * and the bar shows a localized title plus the player's gold, silver and medal counts.
 * SetOpenTypeAndOpen stores the type, the panel and an optional callback, then calls
 * SetVisible(true), which runs Init to build the title and refresh the money. The return button
 * hides the stored panel. It then either goes back to MainMenuPanel or, when a callback was given,
 * hides the bar and runs that callback. The money texts are refreshed again when GetPlayerWars or
 * GetPlayerWarsChg events arrive, through listeners registered in Awake and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReturnPanel : BaseUIClass
{
    /// <summary>
    /// Selects the title key that Init looks up. None, and any value without a case, falls to
    /// Init's default branch, which leaves the title empty.
    /// </summary>
    public enum OpenPanelType
    {
        None,
        Inventory,
        ScienceTree,
        Task,
        Activity,
        Mail,
        ShipView,
        UserInfo,
        ShipDetail,
        Coating,
        Team,
        ShipPart,
        OfficerInventory,
        CollectionBook,
        ShipOfficer,
        Aircraft,
    }

    public delegate void ReturnDelegate();

    /// <summary>
    /// Integer keys into Wars_Values.stringsDic. Init picks one per OpenPanelType, and Awake uses
    /// the coin, medal and notice keys for the fixed labels.
    /// </summary>
    public const int ShipDetaiTitlelMsg = 801;
    public const int MyOfficerMsg = 2092;
    public const int CollectionBookMsg = 2098;
    public const int ShipOfficerMsg = 2100;
    public const int MailTitleMsg = 2111;
    public const int NoticeMsg = 2116;
    public const int ShipViewTitleMsg = 2170;
    public const int ScienceTreeMsg = 2207;
    public const int InventoryMsg = 2210;   //背包
    public const int ActivityMsg = 2197;    //榜单
    public const int TaskMsg = 2199;    //任务
    public const int GoldCoinMsg = 2195;    //金币
    public const int SilverCoinMsg = 2196;  //银币
    public const int MedalCoinMsg = 2216;   //奖牌
    public const int UserInfoMsg = 5601;

    /// <summary>
    /// Same key as ShipViewTitleMsg, so the Coating and ShipView types show the same title text.
    /// </summary>
    public const int  CoatingMsg= 2170;  //战船外观
    public const int TeamMsg = 10001;    //编队
    public const int ShipPartMsg = 10101;    //教学配件
    public const int Aircraft = 2263;   //载机

    /// <summary>
    /// The *Label texts are filled once in Awake, the *Num texts by _updateMoney, and the *Object
    /// roots are toggled in Init and used as click targets.
    /// </summary>
    public Text TitleText;
    public Text GoldLabel;
    public Text SilverLabel;
    public Text MedalLabel;
    public Text NoticeLabel;
    public Text GoldNum;
    public Text SilverNum;
    public Text MedalNum;
    public GameObject ReturnBtn;
    public GameObject GoldObject;
    public GameObject SilverObject;
    public GameObject MedalObject;
    public GameObject MailObject;

    /// <summary>
    /// Type chosen by the last SetOpenTypeAndOpen call; it decides the title on each Init.
    /// </summary>
    private OpenPanelType _nowType = OpenPanelType.None;
    /// <summary>
    /// Panel opened alongside this bar. _onReturn hides it, and a gold click passes it to the
    /// store.
    /// </summary>
    BaseUIClass _nowOpenPanel;
    /// <summary>
    /// When set, closing the bar runs this callback instead of returning to MainMenuPanel. Each
    /// SetOpenTypeAndOpen call replaces or clears it.
    /// </summary>
    ReturnDelegate _returnCallback;
    /// <summary>
    /// Last object passed to _onReturn, kept so OnCloseEvent can replay the return with the same
    /// argument.
    /// </summary>
    private GameObject ObjClicked;

    #region override methods.
    /// <summary>
    /// Showing rebuilds the title and money through Init before activation. Hiding with a callback
    /// set only acts while the bar is active, so a second hide does not run the callback twice.
    /// Without a callback, hiding just deactivates the bar. The PVP check runs on every hide call
    /// in both cases.
    /// </summary>
    public override void SetVisible(bool isVisible)
    {
        if (isVisible)
        {
            Init();
            gameObject.SetActive(isVisible);
        }
        else
        {
            if (_returnCallback != null)
            {
                if (gameObject.activeSelf)
                {
                    gameObject.SetActive(isVisible);
                    _returnCallback();
                }
            }
            else
            {
                gameObject.SetActive(isVisible);
            }
            CommonFunc.Instance.CheckPvpTimeAtClose(true);
        }
    }
    #endregion

    #region public methods.

    /// <summary>
    /// Rebuilds the title from _nowType and refreshes the money. Every branch shows gold and silver
    /// and hides medal and mail, so the branches differ only in the title; types without a case
    /// keep an empty title.
    /// </summary>
    public void Init()
    {
        string title = string.Empty;
        switch (_nowType)
        {
            case OpenPanelType.Inventory:
                // Capacity counts 12 slots per ItemList entry, and used slots are capacity minus
                // empty ITEM slots. For example, 3 entries with 10 empty slots give 36 and the
                // suffix (26/36).
                int bag = Wars_Values.p_data.ItemList.Count * 12;
                int empty = Wars_Values.p_data.GetEmptySlotByType(NorneDor.GoodsType.ITEM);
                Wars_Values.stringsDic.TryGetValue(InventoryMsg, out title);
                title += "(" + (bag - empty).ToString() + "/" + bag.ToString() + ")";
                GoldObject.SetActive(true);
                SilverObject.SetActive(true);
                MedalObject.SetActive(false);
                MailObject.SetActive(false);
                break;
            case OpenPanelType.ScienceTree:
                Wars_Values.stringsDic.TryGetValue(ScienceTreeMsg, out title);
                GoldObject.SetActive(true);
                SilverObject.SetActive(true);
                MedalObject.SetActive(false);
                MailObject.SetActive(false);
                break;
            case OpenPanelType.Task:
                Wars_Values.stringsDic.TryGetValue(TaskMsg, out title);
                GoldObject.SetActive(true);
                SilverObject.SetActive(true);
                MedalObject.SetActive(false);
                MailObject.SetActive(false);
                break;
            case OpenPanelType.Activity:
                Wars_Values.stringsDic.TryGetValue(ActivityMsg, out title);
                GoldObject.SetActive(true);
                SilverObject.SetActive(true);
                MedalObject.SetActive(false);
                MailObject.SetActive(false);
                break;
            case OpenPanelType.Mail:
                Wars_Values.stringsDic.TryGetValue(MailTitleMsg, out title);
                // Appends the mail count over a fixed 50; for example, 12 mails give (12/50).
                title += "(" + Wars_Values.p_data.MailDic.Count.ToString() + "/" + 50 + ")";
                GoldObject.SetActive(true);
                SilverObject.SetActive(true);
                MedalObject.SetActive(false);
                MailObject.SetActive(false);
                break;
            case OpenPanelType.ShipView:
                Wars_Values.stringsDic.TryGetValue(ShipViewTitleMsg, out title);
                GoldObject.SetActive(true);
                SilverObject.SetActive(true);
                MedalObject.SetActive(false);
                MailObject.SetActive(false);
                break;
            case OpenPanelType.UserInfo:
                Wars_Values.stringsDic.TryGetValue(UserInfoMsg, out title);
                GoldObject.SetActive(true);
                SilverObject.SetActive(true);
                MedalObject.SetActive(false);
                MailObject.SetActive(false);
                break;
            case OpenPanelType.ShipDetail:
                Wars_Values.stringsDic.TryGetValue(ShipDetaiTitlelMsg, out title);
                GoldObject.SetActive(true);
                SilverObject.SetActive(true);
                MedalObject.SetActive(false);
                MailObject.SetActive(false);
                break;
            case OpenPanelType.Coating:
                Wars_Values.stringsDic.TryGetValue(CoatingMsg, out title);
                GoldObject.SetActive(true);
                SilverObject.SetActive(true);
                MedalObject.SetActive(false);
                MailObject.SetActive(false);
                break;
            case OpenPanelType.Team:
                Wars_Values.stringsDic.TryGetValue(TeamMsg, out title);
                GoldObject.SetActive(true);
                SilverObject.SetActive(true);
                MedalObject.SetActive(false);
                MailObject.SetActive(false);
                break;
            case OpenPanelType.ShipPart:
                Wars_Values.stringsDic.TryGetValue(ShipPartMsg, out title);
                GoldObject.SetActive(true);
                SilverObject.SetActive(true);
                MedalObject.SetActive(false);
                MailObject.SetActive(false);
                break;
            case OpenPanelType.OfficerInventory:
                Wars_Values.stringsDic.TryGetValue(MyOfficerMsg, out title);
                GoldObject.SetActive(true);
                SilverObject.SetActive(true);
                MedalObject.SetActive(false);
                MailObject.SetActive(false);
                break;
            case OpenPanelType.CollectionBook:
                Wars_Values.stringsDic.TryGetValue(CollectionBookMsg, out title);
                GoldObject.SetActive(true);
                SilverObject.SetActive(true);
                MedalObject.SetActive(false);
                MailObject.SetActive(false);
                break;
            case OpenPanelType.ShipOfficer:
                Wars_Values.stringsDic.TryGetValue(ShipOfficerMsg, out title);
                GoldObject.SetActive(true);
                SilverObject.SetActive(true);
                MedalObject.SetActive(false);
                MailObject.SetActive(false);
                break;
            case OpenPanelType.Aircraft:
                Wars_Values.stringsDic.TryGetValue(Aircraft, out title);
                GoldObject.SetActive(true);
                SilverObject.SetActive(true);
                MedalObject.SetActive(false);
                MailObject.SetActive(false);
                break;
            default:
                GoldObject.SetActive(true);
                SilverObject.SetActive(true);
                MedalObject.SetActive(false);
                MailObject.SetActive(false);
                break;
        }

        // Set after the switch, so each Init overwrites any text set earlier by SetTitle.
        TitleText.text = title;
        _updateMoney();
    }

    /// <summary>
    /// Opens the bar with no callback, so the return button goes back to MainMenuPanel.
    /// SetVisible(true) must come last because Init reads the fields set just above.
    /// </summary>
    public void SetOpenTypeAndOpen(OpenPanelType type, BaseUIClass panel)
    {
        _nowType = type;
        _nowOpenPanel = panel;
        _returnCallback = null;
        SetVisible(true);
    }

    /// <summary>
    /// Same as the two-argument overload but keeps func. Return then hides the bar through
    /// SetVisible(false) and invokes func.
    /// </summary>
    public void SetOpenTypeAndOpen(OpenPanelType type, BaseUIClass panel, ReturnDelegate func)
    {
        _nowType = type;
        _nowOpenPanel = panel;
        _returnCallback = func;
        SetVisible(true);
    }

    /// <summary>
    /// Overrides the title until the next Init, which any later SetOpenTypeAndOpen triggers.
    /// </summary>
    public void SetTitle(string title)
    {
        TitleText.text = title;
    }

    public OpenPanelType GetNowType()
    {
        return _nowType;
    }

    /// <summary>
    /// Registered in Awake and removed in OnDestroy with the same method references, so the
    /// listeners live as long as the component.
    /// </summary>
    void _addNetworkEvent()
    {
        EventClass.AddListener(SToCEventCode.GetPlayerWars, _receiveGetPlayerWarsInfo);
        EventClass.AddListener(SToCEventCode.GetPlayerWarsChg, _receivePlayerWarsInfoChg);
    }

    void _removeNetworkEvent()
    {
        EventClass.RemoveListener(SToCEventCode.GetPlayerWars, _receiveGetPlayerWarsInfo);
        EventClass.RemoveListener(SToCEventCode.GetPlayerWarsChg, _receivePlayerWarsInfoChg);
    }

    void _addDelegate()
    {
        // The return button uses the no-sound click hook because _onReturn plays its own Click2
        // sound.
        UGUIListener.Get(ReturnBtn).onClickNoSound = _onReturn;
        UGUIListener.Get(GoldObject).onClick = _onClickGold;
        UGUIListener.Get(SilverObject).onClick = _onClickSilver;
    }

    void _removeDelegate()
    {
        UGUIListener.Get(ReturnBtn).onClickNoSound = null;
        UGUIListener.Get(GoldObject).onClick = null;
        UGUIListener.Get(SilverObject).onClick = null;
    }

    /// <summary>
    /// Hides the tracked panel first. With no callback, the bar deactivates directly and
    /// MainMenuPanel is shown; this bypasses SetVisible, so CheckPvpTimeAtClose is not called on
    /// that path. With a callback, SetVisible(false) hides the bar and runs it.
    /// </summary>
    void _onReturn(GameObject obj)
    {
        if (_nowOpenPanel != null)
        {
            _nowOpenPanel.SetVisible(false);
        }
        if (_returnCallback == null)
        {
            gameObject.SetActive(false);
            UIManager.ins.SetUIVisible<MainMenuPanel>("MainMenuPanel", true);
        }
        else
        {
            SetVisible(false);
        }
        // Stored for OnCloseEvent, which repeats this return with the same object.
        ObjClicked = obj;
        SourceManager2.ins.PlayAudioSound("Click2");
    }

    /// <summary>
    /// Opens the store's fast gold purchase, passing the panel currently under the bar.
    /// </summary>
    void _onClickGold(GameObject obj)
    {
        GameStorePanel panel = UIManager.ins.GetCompByName<GameStorePanel>("GameStorePanel");
        panel.FastBuyGold(_nowOpenPanel,true);
    }

    void _onClickSilver(GameObject obj)
    {

    }

    /// <summary>
    /// Lets other code trigger the same close as the return button, reusing the last clicked object
    /// (null if return was never clicked).
    /// </summary>
    public void OnCloseEvent()
    {
        _onReturn(ObjClicked);
    }

    /// <summary>
    /// Both events only refresh the money texts; the session data is not read.
    /// </summary>
    void _receiveGetPlayerWarsInfo(SessionData sd)
    {
        _updateMoney();
    }

    void _receivePlayerWarsInfoChg(SessionData sd)
    {
        _updateMoney();
    }

    /// <summary>
    /// Reads the three balances from Wars_Values.p_data. The medal text is updated even though Init
    /// keeps its object hidden.
    /// </summary>
    void _updateMoney()
    {
        GoldNum.text = Wars_Values.p_data.p_moneyG.ToString();
        SilverNum.text = Wars_Values.p_data.p_moneyN.ToString();
        MedalNum.text = Wars_Values.p_data.p_Medal.ToString();
    }
    #endregion

    #region unity methods.
    /// <summary>
    /// Fills the fixed currency and notice labels once, then subscribes to events and clicks; these
    /// stay until OnDestroy.
    /// </summary>
    void Awake()
    {
        string title;
        Wars_Values.stringsDic.TryGetValue(GoldCoinMsg,out title);
        GoldLabel.text = title;
        Wars_Values.stringsDic.TryGetValue(SilverCoinMsg, out title);
        SilverLabel.text = title;
        Wars_Values.stringsDic.TryGetValue(MedalCoinMsg, out title);
        MedalLabel.text = title;
        Wars_Values.stringsDic.TryGetValue(NoticeMsg, out title);
        NoticeLabel.text = title;
        _addNetworkEvent();
        _addDelegate();
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Undoes Awake's registrations so events and click hooks no longer reach a destroyed panel.
    /// </summary>
    void OnDestroy()
    {
        _removeDelegate();
        _removeNetworkEvent();
    }

    #endregion
    public const string UIName = "ReturnPanel";
}
