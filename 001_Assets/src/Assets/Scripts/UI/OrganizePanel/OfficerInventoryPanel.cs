/*
 * Shows the player's officers as a pooled grid of icons, filtered by job and nation bit flags and
 * sorted by rank, level or publish date, and runs a multi-select dismissal flow. Data flows from
 * Wars_Values.p_data.OfficerDic through _filterShowList into _listForShow, then _sortByType
 * reorders it, and the SetAllItem coroutine copies it into the pooled OfficerIcon objects one
 * every 0.03 seconds. Two filter and sort states are kept: OfficerFInfo and OfficerSInfo for the
 * normal list, and AboardFInfo and AboardSInfo when the open type set by SetType is an aboard
 * mode. Server replies for officer info, officer modification and rank change each rebuild the
 * list through _updateInventoryUI, which does nothing while PanelBody is hidden. Dismissal
 * collects up to MaxDismissAtOnce officers, previews the combined refund, warns when a high
 * RankLimit officer is included, and then sends one modify request.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using NorneDor;

public class OfficerInventoryPanel : BaseUIClass
{
    /// <summary>
    /// StringMsg Id
    /// </summary>
    public const int ConfirmMsg = 34;
    public const int CancelMsg = 102;
    public const int NoneMsg = 509;
    public const int NationMsg = 700;
    public const int JobMsg = 2104;
    public const int OfficerListMsg = 2025;
    public const int OfficerNumberMsg = 2026;
    public const int RankMsg = 2028;
    public const int FilterMsg = 2030;
    public const int SortMsg = 2031;
    public const int HaveRareMsg = 2089;
    public const int DismissMsg = 2090;
    public const int DismissSelectMsg = 2091;
    public const int CollectionBookMsg = 2098;
    public const int LvMsg = 2102;
    public const int GetTimeMsg = 2103;
    public const int GoDrawMsg = 2252;
    public const int TheAllMsg = 15002;
    /// <summary>
    /// The constants above are keys into Wars_Values.stringsDic. Job names are looked up at
    /// OfficerJobOffset plus the job index, so job 0 reads key 2033 and job 9 reads key 2042, in
    /// the filter menu and in both filter labels.
    /// </summary>
    public const int OfficerJobOffset = 2033;

    /// <summary>
    /// Values
    /// </summary>
    public const int OneColumnNumber = 5;
    public const float BasicPropertyMax = 1000f;
    /// <summary>
    /// Cap on officers selected in one dismissal. The click handler ignores the selection that
    /// would exceed it, and DismissNumber shows the count as n/20.
    /// </summary>
    public const int MaxDismissAtOnce = 20;

    /// <summary>
    /// 介面用物件
    /// </summary>
    public Text Dismiss;
    public Text DismissSelect;
    public Text DismissNumber;

    public Text FilterJobText;
    public Text FilterCountryText;
    public Text FilterJobText2;
    public Text NowSortText;
    public Text NowSortText2;

    public Text GoDrawCardText;
    public Text GoCollectionBookText;

    public Text DismissConfirmBtnText;
    public Text DismissCancelBtnText;

    /// <summary>
    /// Template cloned by Init and _receiveOfficerInfo; each clone is parented beside it, copies
    /// its local scale and starts inactive.
    /// </summary>
    public OfficerIcon IconPrototype;
    public FilterMenu FilterMenuUI;
    public FilterMenu FilterMenuUI2;
    public SortMenu SortMenuUI;
    public SortMenu SortMenuUI2;
    public DismissPanel DismissUI;

    /// <summary>
    /// Its active state is the panel's visibility flag: _updateInventoryUI skips all work while it
    /// is inactive.
    /// </summary>
    public GameObject PanelBody;
    public GameObject FilterField;
    public GameObject FilterField2;
    public GameObject SortField;
    public GameObject SortField2;
    public GameObject FilterButton;
    public GameObject FilterButton2;
    public GameObject SortButton;
    public GameObject SortButton2;
    public GameObject GoDraw;
    public GameObject GoCollectionBook;
    public GameObject GoDismissBtn;
    public GameObject DismissConfirmBtn;
    public GameObject DismissCancelBtn;

    /// <summary>
    /// _setBottomType keeps exactly one of these two bottom bars active, matching _nowBottomType.
    /// </summary>
    public GameObject NormalBottomUI;
    public GameObject DismissBottomUI;

    /// <summary>
    /// 介面開啟來源類型
    /// </summary>
    public enum OpenFromType
    {
        /// <summary>
        /// 一般
        /// </summary>
        Normal,
        /// <summary>
        /// 艦船上乘員
        /// </summary>
        AboardOfficer,
        /// <summary>
        /// 艦載機上乘員
        /// </summary>
        AboardPilot,
        /// <summary>
        /// 圖鑑
        /// </summary>
        CollectionBook,
        /// <summary>
        /// 艦船配置
        /// </summary>
        ShipOfficerDetail
    }

    /// <summary>
    /// 底部介面狀態
    /// </summary>
    public enum BottomType
    {
        /// <summary>
        /// 一般狀態
        /// </summary>
        Normal,
        /// <summary>
        /// 解雇狀態
        /// </summary>
        Dismiss,
        /// <summary>
        /// 算個數用的
        /// </summary>
        Count
    }

    /// <summary>
    /// 排序種類
    /// </summary>
    public enum SortType
    {
        /// <summary>
        /// 排階級
        /// </summary>
        Rank,
        /// <summary>
        /// 排等級
        /// </summary>
        Level,
        /// <summary>
        /// 排時間
        /// </summary>
        PublishDate,
        /// <summary>
        /// 算個數用的
        /// </summary>
        Count
    }

    /// <summary>
    /// 過濾條件種類枚舉
    /// </summary>
    public enum FilterType
    {
        /// <summary>
        /// 全部通過
        /// </summary>
        None,
        /// <summary>
        /// 炮術長
        /// </summary>
        Gunner,
        /// <summary>
        /// 輪機長
        /// </summary>
        Engineer,
        /// <summary>
        /// 觀測長
        /// </summary>
        Observer,
        /// <summary>
        /// 通訊長
        /// </summary>
        Signaller,
        /// <summary>
        /// 戰術長
        /// </summary>
        Commander,
        /// <summary>
        /// 救護長
        /// </summary>
        Medic,
        /// <summary>
        /// 損管長
        /// </summary>
        DamageControl,
        /// <summary>
        /// 航務長
        /// </summary>
        AirBoss,
        /// <summary>
        /// 一般美國
        /// </summary>
        American,
        /// <summary>
        /// 一般日本
        /// </summary>
        Japan,
        /// <summary>
        /// 一般英國
        /// </summary>
        Britain,
        /// <summary>
        /// 一般德國
        /// </summary>
        Germany,
        /// <summary>
        /// 一般蘇聯
        /// </summary>
        Soviet,
        /// <summary>
        /// 一般義大利
        /// </summary>
        Italy,
        /// <summary>
        /// 一般法國
        /// </summary>
        France,
        /// <summary>
        /// 算個數用的
        /// </summary>
        Count
    }

    /// <summary>
    /// 軍官列表類型
    /// </summary>
    public enum OfficerInventoryType
    {
        /// <summary>
        /// 軍官列表
        /// </summary>
        Inventory = 1,
        /// <summary>
        /// 軍官圖鑑
        /// </summary>
        CollectionBook
    }

    /// <summary>
    /// Values are cast to int and sent as modifyType in Req_ModifyOfficer, so these explicit
    /// numbers are what the server receives; this panel only sends Dismiss.
    /// </summary>
    public enum OfficerModifyType
    {
        /// <summary>
        /// 下船
        /// </summary>
        Disembark = 1,
        /// <summary>
        /// 解雇
        /// </summary>
        Dismiss = 2,
        /// <summary>
        /// 增加
        /// </summary>
        New = 3
    }

    /// <summary>
    /// 介面開啟來源類型
    /// </summary>
    private OpenFromType _openType = OpenFromType.Normal;

    /// <summary>
    /// 協程用
    /// </summary>
    private IEnumerator _setItemCoroutine = null;

    /// <summary>
    /// Prefab的clone體
    /// </summary>
    private List<OfficerIcon> _officerList = new List<OfficerIcon>();
    /// <summary>
    /// 用來顯示的List
    /// </summary>
    private List<WarsOfficerInfo> _listForShow = new List<WarsOfficerInfo>();
    /// <summary>
    /// 暫存用的list
    /// </summary>
    private List<WarsOfficerInfo> _listTmp = new List<WarsOfficerInfo>();
    /// <summary>
    /// 解雇用的list
    /// </summary>
    private List<WarsOfficerInfo> _dismissList = new List<WarsOfficerInfo>();
    /// <summary>
    /// 解雇用的id list
    /// </summary>
    private List<int> _dismissIDList = new List<int>();

    /// <summary>
    /// 排序用到的list
    /// </summary>
    private List<KeyValuePair<object, int>> _sortList = new List<KeyValuePair<object, int>>();

    /// <summary>
    /// 底部介面目前狀態
    /// </summary>
    private BottomType _nowBottomType = BottomType.Normal;

    /// <summary>
    /// 是否要去圖鑑介面
    /// </summary>
    private bool _goCollectionBook = false;

    /// <summary>
    /// 初始化軍官介面
    /// </summary>
    public void Init()
    {
        //每次打開介面都預設直接關閉篩選介面
        FilterMenuUI.SetVisible(false);
        FilterMenuUI2.SetVisible(false);
        SortMenuUI.SetVisible(false);
        SortMenuUI2.SetVisible(false);
        _goCollectionBook = false;

        //初始化兩個filter還有兩個sort的值
        Wars_Values.p_data.OfficerFInfo.Clear();
        // Both filter states are cleared and both sort states reset on every open, so a previous
        // filter or sort never carries over. This also wipes an aboard filter set before
        // SetVisible(true), so SetAboardFilter has to be called after the panel is shown.
        Wars_Values.p_data.AboardFInfo.Clear();
        Wars_Values.p_data.OfficerSInfo.ResetBitStatus();
        Wars_Values.p_data.AboardSInfo.ResetBitStatus();
        // Setting the Rank bit after the reset makes Rank the selected sort, and it is the lowest
        // bit, so _sortByType picks it first.
        Wars_Values.p_data.OfficerSInfo.SetBitStatus((int)SortType.Rank, true);
        Wars_Values.p_data.AboardSInfo.SetBitStatus((int)SortType.Rank, true);

        // Any dismissal selection from an earlier visit is dropped here.
        _dismissList.Clear();
        _dismissIDList.Clear();

        // Grows the icon pool up to the owned slot count and never shrinks it; with 30 icons and
        // 40 slots, ten clones are made. SetAllItem indexes this pool by position in _listForShow,
        // so the pool must be at least as large as the shown list.
        for (int i = _officerList.Count; i < Wars_Values.p_data.p_officerSlotsOwned; ++i)
        {
            OfficerIcon o = GameObject.Instantiate<OfficerIcon>(IconPrototype).GetComponent<OfficerIcon>();
            o.gameObject.SetActive(false);
            o.gameObject.transform.SetParent(IconPrototype.transform.parent);
            o.gameObject.transform.localScale = IconPrototype.transform.localScale;
            // Every clone reports clicks to _officerIconClickCallback, which then branches on the
            // current bottom state.
            o.RegistClickCallback(_officerIconClickCallback);
            _officerList.Add(o);
        }
    }

    /// <summary>
    /// 設定軍官介面類型
    /// </summary>
    /// <param name="type">類型</param>
    public void SetType(OfficerInventoryPanel.OpenFromType type)
    {
        // The stored type is later read by _updateInventoryUI, OpenIDCard and _onReturn. Normal
        // mode shows shop, book, dismiss and the first filter and sort; aboard officer swaps to
        // the second filter and sort; aboard pilot keeps only the second sort; book and
        // ship-detail modes hide all of them.
        _openType = type;
        switch (_openType)
        {
            case OfficerInventoryPanel.OpenFromType.Normal:
                GoDraw.SetActive(true);
                GoCollectionBook.SetActive(true);
                GoDismissBtn.SetActive(true);
                FilterField.SetActive(true);
                SortField.SetActive(true);
                FilterField2.SetActive(false);
                SortField2.SetActive(false);
                break;
            case OfficerInventoryPanel.OpenFromType.AboardOfficer:
                GoDraw.SetActive(false);
                GoCollectionBook.SetActive(false);
                GoDismissBtn.SetActive(false);
                FilterField.SetActive(false);
                SortField.SetActive(false);
                FilterField2.SetActive(true);
                SortField2.SetActive(true);
                break;
            case OfficerInventoryPanel.OpenFromType.AboardPilot:
                GoDraw.SetActive(false);
                GoCollectionBook.SetActive(false);
                GoDismissBtn.SetActive(false);
                FilterField.SetActive(false);
                SortField.SetActive(false);
                FilterField2.SetActive(false);
                SortField2.SetActive(true);
                break;
            case OfficerInventoryPanel.OpenFromType.CollectionBook:
            case OfficerInventoryPanel.OpenFromType.ShipOfficerDetail:
                GoDraw.SetActive(false);
                GoCollectionBook.SetActive(false);
                GoDismissBtn.SetActive(false);
                FilterField.SetActive(false);
                SortField.SetActive(false);
                FilterField2.SetActive(false);
                SortField2.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// 上船的介面呼叫用 選項會依開啟介面類型而有變化
    /// </summary>
    /// <param name="type">開啟的介面類型</param>
    /// <param name="country">國家</param>
    public void SetAboardFilter(ShipOfficerPanel.OpenPanelType type, int country)
    {
        // After clearing, choose-all is turned off for job (index 0) and nation (index 1), so only
        // the bits set below let officers through.
        Wars_Values.p_data.AboardFInfo.Clear();
        Wars_Values.p_data.AboardFInfo.IsChooseAll[0] = false;
        Wars_Values.p_data.AboardFInfo.IsChooseAll[1] = false;
        switch (type)
        {
            case ShipOfficerPanel.OpenPanelType.Ship:
                // For a ship, job bits 0 through 8 are set and bit 9 is skipped; for an aircraft
                // only bit 9 is set, so the two crew lists admit disjoint jobs. Any other panel
                // type leaves the job flag empty and no officer passes.
                for (int i = 0; i < 10; ++i)
                {
                    if (i != 9)
                    {
                        Wars_Values.p_data.AboardFInfo.OptionBitFlag[0].SetBitStatus(i, true);
                    }
                }
                break;
            case ShipOfficerPanel.OpenPanelType.Aircraft:
                Wars_Values.p_data.AboardFInfo.OptionBitFlag[0].SetBitStatus(9, true);
                break;
        }
        // The nation flag admits the given country and also bit 9, so an officer whose Nation is 9
        // passes alongside officers of that country.
        Wars_Values.p_data.AboardFInfo.OptionBitFlag[1].SetBitStatus(country, true);
        Wars_Values.p_data.AboardFInfo.OptionBitFlag[1].SetBitStatus(9, true);
        // Takes effect only if PanelBody is already active; otherwise nothing is rebuilt until the
        // next _updateInventoryUI call.
        _updateInventoryUI();
    }

    /// <summary>
    /// 顯示或隱藏本軍官介面
    /// </summary>
    /// <param name="isVisible">true為顯示，false為隱藏</param>
    public override void SetVisible(bool isVisible)
    {
        // PanelBody is activated before Init and _updateInventoryUI run, because the update
        // returns early while the body is inactive.
        PanelBody.SetActive(isVisible);

        if (isVisible)
        {
            string content;
            // The title is the looked-up text followed by "(owned/slots)", e.g. 12 officers with
            // 40 slots gives "(12/40)". If the key is missing, content is null and only the count
            // appears.
            Wars_Values.stringsDic.TryGetValue(OfficerListMsg, out content);
            // Registers _onReturn so the return button routes back according to this panel's open
            // type.
            UIManager.ins.GetCompByName<ReturnPanel>("ReturnPanel").SetOpenTypeAndOpen(ReturnPanel.OpenPanelType.OfficerInventory, this, _onReturn);
            UIManager.ins.GetCompByName<ReturnPanel>("ReturnPanel").SetTitle(content + "(" + Wars_Values.p_data.OfficerDic.Count + "/" + Wars_Values.p_data.p_officerSlotsOwned + ")");

            Init();
            _updateInventoryUI();
        }
    }

    /// <summary>
    /// 註冊上船事件回呼給軍官證介面
    /// </summary>
    /// <param name="del">回呼事件</param>
    public void RegistAboardCallbackToIDCard(IDCardPanel.AboardDel del)
    {
        // Does nothing when the IDCardPanel component is not found.
        IDCardPanel idCard = UIManager.ins.GetCompByName<IDCardPanel>("IDCardPanel");
        if (idCard != null)
            idCard.RegistAboardCallback(del);
    }

    /// <summary>
    /// 開啟軍官證
    /// </summary>
    /// <param name="serverID">軍官DB的Id</param>
    public void OpenIDCard(int serverID)
    {
        // Unknown IDs are ignored. The card receives the open type before it is shown, and the
        // officer data after SetVisible(true).
        if (Wars_Values.p_data.OfficerDic.ContainsKey(serverID))
        {
            IDCardPanel idCard = UIManager.ins.GetCompByName<IDCardPanel>("IDCardPanel");
            if (idCard != null)
            {
                idCard.SetOpenType(_openType);
                idCard.SetVisible(true);
                idCard.SetOfficerInfo(Wars_Values.p_data.OfficerDic[serverID]);
            }
        }
    }

    /// <summary>
    /// 執行一般軍官的篩選
    /// </summary>
    private void _doNormalFilter()
    {
        //再來是用兩個bitflag分別作過濾兵科跟國籍的工作
        _filterShowList(Wars_Values.p_data.OfficerFInfo);

        //最後設定兩個Text
        _setFilterText();
    }

    /// <summary>
    /// 執行上艦軍官的篩選
    /// </summary>
    private void _doAboardFilter()
    {
        //再來是用兩個bitflag分別作過濾兵科跟國籍的工作
        _filterShowList(Wars_Values.p_data.AboardFInfo);

        //設定Text
        _setFilterText2();
    }

    /// <summary>
    /// 依filter指定內容作篩選
    /// </summary>
    /// <param name="bitFlagInfo">filter指定內容</param>
    private void _filterShowList(GamePlayUtility.FilterBitFlagInfo bitFlagInfo)
    {
        // Stops any running fill first, because _listForShow is about to be cleared while
        // SetAllItem reads it by index.
        if(_setItemCoroutine != null)
            StopCoroutine(_setItemCoroutine);

        _listTmp.Clear();
        _listForShow.Clear();

        // Copies references to every officer; the filters below only rebuild the scratch lists and
        // never change OfficerDic.
        foreach (var item in Wars_Values.p_data.OfficerDic)
        {
            _listTmp.Add(item.Value);
        }

        // Index 0 of IsChooseAll and OptionBitFlag is the job filter and index 1 is the nation
        // filter.
        if (!bitFlagInfo.IsChooseAll[0])
        {
            //先排除不滿足兵科的
            for (int i = _listTmp.Count - 1; i >= 0; --i)
            {
                // An officer passes when its job's bit is set: Job 3 gives 1 << 3 = 8, and a flag
                // value of 9 (bits 0 and 3) ANDs to 8, which is nonzero. A zero flag with
                // choose-all off passes nobody. The backward loop reverses the copied order;
                // _sortByType settles the order afterwards.
                if (((1 << (int)_listTmp[i].Job) & bitFlagInfo.OptionBitFlag[0].BitFlagValue) != 0)
                {
                    _listForShow.Add(_listTmp[i]);
                }
            }
        }
        else{
            _listForShow.AddRange(_listTmp);
        }


        // The nation pass only sees the job pass's survivors, so both conditions must hold. When
        // nation choose-all is set, the job result is kept as it is.
        if (!bitFlagInfo.IsChooseAll[1])
        {
            _listTmp.Clear();
            _listTmp.AddRange(_listForShow);
            _listForShow.Clear();

            //剩下滿足兵科的再篩一次國籍的
            for (int i = _listTmp.Count - 1; i >= 0; --i)
            {
                if (((1 << (int)_listTmp[i].Nation) & bitFlagInfo.OptionBitFlag[1].BitFlagValue) != 0)
                {
                    _listForShow.Add(_listTmp[i]);
                }
            }
        }

        // _listTmp is scratch space only and is left empty between calls.
        _listTmp.Clear();
    }

    /// <summary>
    /// 設定篩選的Text
    /// </summary>
    private void _setFilterText()
    {
        if (Wars_Values.p_data.OfficerFInfo == null)
        {
            Debug.LogError("The officer filter info is null!!");
            return;
        }

        string sTmp = string.Empty;

        // Choose-all takes priority over the individual bits. With choose-all off and no bit set,
        // the loop finds nothing and the label keeps its previous text.
        if (Wars_Values.p_data.OfficerFInfo.IsChooseAll[0])
        {
            //兵科全選
            if (Wars_Values.stringsDic.TryGetValue(TheAllMsg, out sTmp))
                FilterJobText.text = sTmp;
        }
        else
        {
            //逐個檢查要選到兵科
            for (int i = 0; i < 10; ++i)
            {
                // The label shows the lowest selected job, with "..." appended when other bits are
                // also set. Example: bits 2 and 5 give 36, which differs from 1 << 2 = 4, so the
                // text is the name at key 2035 plus "..."; bit 2 alone gives 4 and the plain name.
                bool b = Wars_Values.p_data.OfficerFInfo.OptionBitFlag[0].GetBitStatus(i);
                if (b)
                {
                    // If the name key is missing the label is left unchanged, but the loop still
                    // stops at the first set bit.
                    if (Wars_Values.stringsDic.ContainsKey(i + OfficerJobOffset))
                    {
                        if (Wars_Values.p_data.OfficerFInfo.OptionBitFlag[0].BitFlagValue != (1 << i))
                        {
                            sTmp = Wars_Values.stringsDic[i + OfficerJobOffset] + "...";
                        }
                        else
                        {
                            sTmp = Wars_Values.stringsDic[i + OfficerJobOffset];
                        }
                        FilterJobText.text = sTmp;
                    }

                    break;
                }
            }
        }

        sTmp = string.Empty;

        if (Wars_Values.p_data.OfficerFInfo.IsChooseAll[1])
        {
            //國籍全選
            if (Wars_Values.stringsDic.TryGetValue(TheAllMsg, out sTmp))
                FilterCountryText.text = sTmp;
        }
        else
        {
            NationCfg nation;
            //逐個檢查要選到國籍
            for (int i = 0; i < 10; ++i)
            {
                bool b = Wars_Values.p_data.OfficerFInfo.OptionBitFlag[1].GetBitStatus(i);
                if (b)
                {
                    // Nation names come from the Nation config keyed by the bit index, so bit i is
                    // shown as NationCfg i; a missing config entry leaves the label unchanged.
                    nation = Singleton<CfgMgr>.Instance.GetFromUniqueDic<NationCfg>(CfgType.Nation, i);
                    if (nation != null)
                    {
                        if (Wars_Values.p_data.OfficerFInfo.OptionBitFlag[1].BitFlagValue != (1 << i))
                        {
                            sTmp = nation.Name + "...";
                        }
                        else
                        {
                            sTmp = nation.Name;
                        }
                        FilterCountryText.text = sTmp;
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 設定篩選的Text
    /// </summary>
    private void _setFilterText2()
    {
        // The aboard filter has only a job label here; its nation flag is set by SetAboardFilter
        // and has no text on this panel.
        if (Wars_Values.p_data.AboardFInfo == null)
        {
            Debug.LogError("The officer filter info is null!!");
            return;
        }

        string sTmp = string.Empty;

        if (Wars_Values.p_data.AboardFInfo.IsChooseAll[0])
        {
            //兵科全選
            if (Wars_Values.stringsDic.TryGetValue(TheAllMsg, out sTmp))
                FilterJobText2.text = sTmp;
        }
        else if (Wars_Values.p_data.AboardFInfo.OptionBitFlag[0].BitFlagValue == 0)
        {
            //兵科不選
            if (Wars_Values.stringsDic.TryGetValue(NoneMsg, out sTmp))
                FilterJobText2.text = sTmp;
        }
        else
        {
            //逐個檢查要選到兵科
            for (int i = 0; i < 10; ++i)
            {
                bool b = Wars_Values.p_data.AboardFInfo.OptionBitFlag[0].GetBitStatus(i);
                if (b)
                {
                    if (Wars_Values.stringsDic.ContainsKey(i + OfficerJobOffset))
                    {
                        if (Wars_Values.p_data.AboardFInfo.OptionBitFlag[0].BitFlagValue != (1 << i))
                        {
                            sTmp = Wars_Values.stringsDic[i + OfficerJobOffset] + "...";
                        }
                        else
                        {
                            sTmp = Wars_Values.stringsDic[i + OfficerJobOffset];
                        }
                        FilterJobText2.text = sTmp;
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 依bitFlagInfo的內容定的類型排序
    /// </summary>
    /// <param name="bitInfo">排序用的bitFlaginfo</param>
    /// <param name="nowSort">排序文字UI</param>
    private void _sortByType(GamePlayUtility.BitFlagObject bitInfo, Text nowSort)
    {
        // Rank is the fallback when no bit in the sort flag is set.
        int sortIndex = (int)SortType.Rank;
        bool selectedBit = false;
        string sort = string.Empty;

        if (_setItemCoroutine != null)
            StopCoroutine(_setItemCoroutine);

        // Picks the lowest set bit below SortType.Count; with only bit 2 set this yields
        // PublishDate.
        for (int i = 0; i < (int)SortType.Count; ++i)
        {
            selectedBit = bitInfo.GetBitStatus(i);
            if (selectedBit)
            {
                sortIndex = i;
                break;
            }
        }

        switch ((SortType)sortIndex)
        {
            // Every pass pairs each officer with an int key in _sortList, runs
            // GamePlayUtility.MergeSort, and copies the officers back into _listForShow in the
            // returned order.
            case SortType.PublishDate:
                _sortList.Clear();
                for (int i = 0; i < _listForShow.Count; ++i)
                {
                    _sortList.Add(new KeyValuePair<object, int>(_listForShow[i], _listForShow[i].PublishDate));
                }
                _sortList = GamePlayUtility.MergeSort(_sortList);
                _listForShow.Clear();
                for (int i = 0; i < _sortList.Count; ++i)
                {
                    _listForShow.Add((WarsOfficerInfo)_sortList[i].Key);
                }
                Wars_Values.stringsDic.TryGetValue(GetTimeMsg, out sort);
                break;
            case SortType.Level:
                //先照時間排序
                _sortList.Clear();
                for (int i = 0; i < _listForShow.Count; ++i)
                {
                    _sortList.Add(new KeyValuePair<object, int>(_listForShow[i], _listForShow[i].PublishDate));
                }
                _sortList = GamePlayUtility.MergeSort(_sortList);
                _listForShow.Clear();
                for (int i = 0; i < _sortList.Count; ++i)
                {
                    _listForShow.Add((WarsOfficerInfo)_sortList[i].Key);
                }

                //再來是等級
                _sortList.Clear();
                for (int i = 0; i < _listForShow.Count; ++i)
                {
                    _sortList.Add(new KeyValuePair<object, int>(_listForShow[i], _listForShow[i].Lv));
                }
                _sortList = GamePlayUtility.MergeSort(_sortList);
                _listForShow.Clear();
                for (int i = 0; i < _sortList.Count; ++i)
                {
                    _listForShow.Add((WarsOfficerInfo)_sortList[i].Key);
                }
                Wars_Values.stringsDic.TryGetValue(LvMsg, out sort);
                break;
            case SortType.Rank:
            default:
                //先照時間排序
                _sortList.Clear();
                for (int i = 0; i < _listForShow.Count; ++i)
                {
                    _sortList.Add(new KeyValuePair<object, int>(_listForShow[i], _listForShow[i].PublishDate));
                }
                _sortList = GamePlayUtility.MergeSort(_sortList);
                _listForShow.Clear();
                for (int i = 0; i < _sortList.Count; ++i)
                {
                    _listForShow.Add((WarsOfficerInfo)_sortList[i].Key);
                }

                //再排rank
                _sortList.Clear();
                for (int i = 0; i < _listForShow.Count; ++i)
                {
                    _sortList.Add(new KeyValuePair<object, int>(_listForShow[i], _listForShow[i].Rank));
                }
                _sortList = GamePlayUtility.MergeSort(_sortList);
                _listForShow.Clear();
                for (int i = 0; i < _sortList.Count; ++i)
                {
                    _listForShow.Add((WarsOfficerInfo)_sortList[i].Key);
                }
                // Because the final Reverse below flips everything again, this extra flip leaves
                // rank inside each RankLimit group running in the opposite direction to RankLimit
                // itself, given a MergeSort that keeps ties in order.
                _listForShow.Reverse();

                //再來分稀有度
                _sortList.Clear();
                for (int i = 0; i < _listForShow.Count; ++i)
                {
                    // RankLimit is sorted last, so it is the primary key; the earlier passes only
                    // order officers that share a RankLimit.
                    _sortList.Add(new KeyValuePair<object, int>(_listForShow[i], _listForShow[i].RankLimit));
                }
                _sortList = GamePlayUtility.MergeSort(_sortList);
                _listForShow.Clear();
                for (int i = 0; i < _sortList.Count; ++i)
                {
                    _listForShow.Add((WarsOfficerInfo)_sortList[i].Key);
                }

                Wars_Values.stringsDic.TryGetValue(RankMsg, out sort);
                break;
        }

        // Every branch ends reversed here, flipping the direction MergeSort produced.
        _listForShow.Reverse();
        // If the sort name key is missing, TryGetValue leaves sort null and the label is set to
        // null.
        nowSort.text = sort;
    }

    /// <summary>
    /// 設定底部UI架構
    /// </summary>
    /// <param name="type">架構類型</param>
    private void _setBottomType(BottomType type)
    {
        switch (type)
        {
            case BottomType.Normal:
                NormalBottomUI.SetActive(true);
                DismissBottomUI.SetActive(false);
                // Returning to normal rebuilds the list from OfficerDic, which brings back
                // officers hidden for dismissal.
                _updateInventoryUI();
                break;
            case BottomType.Dismiss:
                NormalBottomUI.SetActive(false);
                DismissBottomUI.SetActive(true);

                //移除掉已搭載在艦船上的軍官
                if (_setItemCoroutine != null)
                    StopCoroutine(_setItemCoroutine);

                // Dismiss mode edits the current list in place instead of refiltering, removing
                // officers whose Dock is 0 or more, so only officers with a negative Dock can be
                // selected.
                _listForShow.RemoveAll(x => (x.Dock >= 0));
                _setItemCoroutine = SetAllItem();
                StartCoroutine(_setItemCoroutine);
                break;
        }

        // The click callback reads this state to choose between opening the ID card and toggling a
        // dismissal selection.
        _nowBottomType = type;
    }


    #region 網路相關

    private void _addNetworkEvent()
    {
        // Each answer handler rebuilds the list. These are added in Start and removed in
        // OnDestroy, so the two lists must stay matched.
        EventClass.AddListener(SToCEventCode.Ans_GetPlayerOfficerInfo, _receiveOfficerInfo);
        EventClass.AddListener(SToCEventCode.Ans_ModifyOfficer, _receiveModifyOfficer);
        EventClass.AddListener(SToCEventCode.Ans_TransRank, _receiveTransRank);
    }

    private void _removeNetworkEvent()
    {
        EventClass.RemoveListener(SToCEventCode.Ans_GetPlayerOfficerInfo, _receiveOfficerInfo);
        EventClass.RemoveListener(SToCEventCode.Ans_ModifyOfficer, _receiveModifyOfficer);
        EventClass.RemoveListener(SToCEventCode.Ans_TransRank, _receiveTransRank);
    }

    /// <summary>
    /// 向Server請求軍官資料
    /// </summary>
    private void _requestOfficerInfo()
    {
        try
        {
            // The answer is handled by _receiveOfficerInfo.
            MsgClass.Req_GetPlayerOfficerInfo data = new MsgClass.Req_GetPlayerOfficerInfo();
            NetManager.Send(data, CToSEventCode.Req_GetPlayerOfficerInfo, null);
        }
        catch (System.Exception e)
        {
            throw e;
        }
    }

    /// <summary>
    /// 向Server請求消除軍官是新的
    /// </summary>
    /// <param name="serverID">要說新的軍官serverID</param>
    private void _requestClickOfficer(int serverID)
    {
        try
        {
            MsgClass.Req_ClickOfficer data = new MsgClass.Req_ClickOfficer();
            data.id = serverID;
            // Tells the server which list the click came from, using the Inventory value 1.
            data.uiType = (int)OfficerInventoryType.Inventory;
            NetManager.Send(data, CToSEventCode.Req_ClickOfficer, null);
        }
        catch (System.Exception e)
        {
            throw e;
        }
    }

    /// <summary>
    /// 向Server請求修改軍官狀態
    /// </summary>
    /// <param name="serverIDArray">serveriD陣列</param>
    /// <param name="type">修改的類型</param>
    private void _requestModifyOfficer(int[] serverIDArray, OfficerModifyType type)
    {
        // The waiting box is shown before sending; the answer arrives at _receiveModifyOfficer.
        Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.ModifyOfficerWaiting);
        try
        {
            MsgClass.Req_ModifyOfficer data = new MsgClass.Req_ModifyOfficer();
            // All selected IDs go in one request, so a dismissal of up to 20 officers is a single
            // send.
            data.dataIDs.AddRange(serverIDArray);
            data.modifyType = (int)type;
            NetManager.Send(data, CToSEventCode.Req_ModifyOfficer, null);
        }
        catch (System.Exception e)
        {
            throw e;
        }
    }

    /// <summary>
    /// 接收到Server回傳的軍官資料
    /// </summary>
    /// <param name="sd">Server回傳的封包</param>
    private void _receiveOfficerInfo(SessionData sd)
    {
        MsgClass.Ans_GetPlayerOfficerInfo reply = sd.getData<MsgClass.Ans_GetPlayerOfficerInfo>();
        // A null payload is logged and ignored, so neither the list nor the title changes.
        if (reply == null)
        {
            UnityEngine.Debug.LogWarning("The _receiveOfficerInfo data is null!!");
            return;
        }

        // Grows the pool the same way Init does, since the slot count may have risen; nothing is
        // added when the pool is already large enough.
        for (int i = _officerList.Count; i < Wars_Values.p_data.p_officerSlotsOwned; ++i)
        {
            OfficerIcon o = GameObject.Instantiate<OfficerIcon>(IconPrototype).GetComponent<OfficerIcon>();
            o.gameObject.SetActive(false);
            o.gameObject.transform.SetParent(IconPrototype.transform.parent);
            o.gameObject.transform.localScale = IconPrototype.transform.localScale;
            o.RegistClickCallback(_officerIconClickCallback);
            _officerList.Add(o);
        }

        // Rebuilds only if the panel body is active.
        _updateInventoryUI();

        ReturnPanel returnPanel = UIManager.ins.GetCompByName<ReturnPanel>("ReturnPanel");
        // The title count is refreshed only while the return panel is showing the officer list, so
        // another screen's title is left alone.
        switch (returnPanel.GetNowType())
        {
            case ReturnPanel.OpenPanelType.OfficerInventory:
                string content;
                Wars_Values.stringsDic.TryGetValue(OfficerListMsg, out content);
                returnPanel.SetTitle(content + "(" + Wars_Values.p_data.OfficerDic.Count + "/" + Wars_Values.p_data.p_officerSlotsOwned + ")");
                break;
        }
    }

    /// <summary>
    /// 接收到Server回傳的修改軍官狀態資料
    /// </summary>
    /// <param name="sd">Server回傳的封包</param>
    private void _receiveModifyOfficer(SessionData sd)
    {
        MsgClass.Ans_ModifyOfficer reply = sd.getData<MsgClass.Ans_ModifyOfficer>();
        if (reply == null)
        {
            UnityEngine.Debug.LogWarning("The _receiveModifyOfficer data is null!!");
            return;
        }

        // The list and the title both read OfficerDic, so they reflect whatever that dictionary
        // holds when this reply is handled.
        _updateInventoryUI();

        ReturnPanel returnPanel = UIManager.ins.GetCompByName<ReturnPanel>("ReturnPanel");
        switch (returnPanel.GetNowType())
        {
            case ReturnPanel.OpenPanelType.OfficerInventory:
                string content;
                Wars_Values.stringsDic.TryGetValue(OfficerListMsg, out content);
                returnPanel.SetTitle(content + "(" + Wars_Values.p_data.OfficerDic.Count + "/" + Wars_Values.p_data.p_officerSlotsOwned + ")");
                break;
        }
    }

    /// <summary>
    /// 接收到Server回傳的訓練軍官訊息
    /// </summary>
    /// <param name="sd">Server傳來的訊息</param>
    private void _receiveTransRank(SessionData sd)
    {
        MsgClass.Ans_TransRank reply = sd.getData<MsgClass.Ans_TransRank>();
        if (reply == null)
        {
            UnityEngine.Debug.LogWarning("The _receiveTransRank data is null!!");
            return;
        }

        // Rebuilds the list so changed ranks re-sort; unlike the other two handlers it leaves the
        // title alone.
        _updateInventoryUI();
    }

    #endregion

    /// <summary>
    /// 軍官Icon的Clicked回呼
    /// </summary>
    /// <param name="icon">被點到的軍官Icon</param>
    private void _officerIconClickCallback(OfficerIcon icon)
    {
        int serverID = icon.GetServerID();
        // Icons whose ID is 0 or less hold no officer, and their clicks are ignored.
        if (icon.GetServerID() > 0)
        {
            switch (_nowBottomType)
            {
                case BottomType.Normal:
                    //把新的狀態拿掉
                    WarsOfficerInfo tmpOfficer = null;
                    Wars_Values.p_data.OfficerDic.TryGetValue(serverID, out tmpOfficer);
                    if (tmpOfficer != null)
                    {
                        // The new flag is cleared on the icon, on the local officer and on the
                        // server together; the ID card then opens whether or not the officer was
                        // new.
                        if (tmpOfficer.IsNew)
                        {
                            icon.SetIsNew(false);
                            tmpOfficer.IsNew = false;
                            _requestClickOfficer(serverID);
                        }
                    }
                    OpenIDCard(serverID);
                    break;
                case BottomType.Dismiss:
                    // A click on an officer already in the list removes it, so each click toggles
                    // the selection.
                    WarsOfficerInfo listOfficer = _dismissList.Find(x => (x.ServerID == serverID));
                    //已存在list内
                    if (listOfficer != null)
                    {
                        _dismissList.Remove(listOfficer);
                        icon.SetSelectedEffect(false);
                        DismissNumber.text = _dismissList.Count.ToString() + "/" + MaxDismissAtOnce.ToString();
                    }
                    else
                    {
                        // The officer is taken from OfficerDic, not the icon, so an ID missing
                        // from the dictionary cannot be selected.
                        Wars_Values.p_data.OfficerDic.TryGetValue(serverID, out listOfficer);
                        if (listOfficer != null)
                        {
                            // At the cap the click is ignored without feedback and the counter
                            // stays at 20/20.
                            if (_dismissList.Count >= MaxDismissAtOnce)
                            {
                                //超過數量
                                return;
                            }
                            _dismissList.Add(listOfficer);
                            icon.SetSelectedEffect(true);
                            DismissNumber.text = _dismissList.Count.ToString() + "/" + MaxDismissAtOnce.ToString();
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// 解雇內容OK回呼
    /// </summary>
    private void _dismissResultOKCallback()
    {
        // Builds the ID list and flags the batch as rare if any officer has RankLimit 4 or more;
        // one such officer is enough to require the warning.
        bool haveRare = false;
        _dismissIDList.Clear();
        for (int i = 0; i < _dismissList.Count; ++i)
        {
            if (_dismissList[i].RankLimit >= 4)
            {
                haveRare = true;
            }
            _dismissIDList.Add(_dismissList[i].ServerID);
        }

        // With the warning, the send waits for _dismissWarningOK, which reuses the _dismissIDList
        // built here; cancelling the box sends nothing and keeps both lists.
        if (haveRare)
        {
            //含有超稀有
            MessageBox.Show(new MessageBoxInfo()
            {
                isShowWarning = true,
                contentStrId = HaveRareMsg,
                isShowCancel = true,
                okDelegate = _dismissWarningOK
            });
        }
        else
        {
            // Sends, then clears both lists and every highlight, hides the result panel and
            // returns to normal mode, which rebuilds the list.
            _requestModifyOfficer(_dismissIDList.ToArray(), OfficerModifyType.Dismiss);
            _dismissList.Clear();
            _dismissIDList.Clear();
            for (int i = 0; i < _officerList.Count; ++i)
            {
                _officerList[i].SetSelectedEffect(false);
            }

            DismissUI.SetVisible(false);
            _setBottomType(BottomType.Normal);
        }
    }

    /// <summary>
    /// 含有超稀有的警告OK回呼
    /// </summary>
    /// <returns>true為關閉對話盒，false為不關閉</returns>
    private bool _dismissWarningOK()
    {
        // Same send-and-reset steps as the non-rare branch of _dismissResultOKCallback; returning
        // true closes the message box.
        _requestModifyOfficer(_dismissIDList.ToArray(), OfficerModifyType.Dismiss);
        _dismissList.Clear();
        _dismissIDList.Clear();
        for (int i = 0; i < _officerList.Count; ++i)
        {
            _officerList[i].SetSelectedEffect(false);
        }

        DismissUI.SetVisible(false);
        _setBottomType(BottomType.Normal);

        return true;
    }

    /// <summary>
    /// 返回的回呼函式
    /// </summary>
    private void _onReturn()
    {
        // Normal mode goes back to the main menu unless the collection book was opened from here.
        // Aboard modes reopen ShipOfficerPanel with the open type it already had. The book and
        // ship-detail modes do nothing here.
        switch (_openType)
        {
            case OfficerInventoryPanel.OpenFromType.Normal:
                //沒有去圖鑑畫面時
                if (!_goCollectionBook)
                {
                    _openType = OpenFromType.Normal;
                    // Leaving resets the bottom bar to normal, which also rebuilds the list.
                    _setBottomType(OfficerInventoryPanel.BottomType.Normal);
                    UIManager.ins.SetUIVisible<MainMenuPanel>("MainMenuPanel", true);
                }
                break;
            case OfficerInventoryPanel.OpenFromType.AboardOfficer:
            case OfficerInventoryPanel.OpenFromType.AboardPilot:
                ShipOfficerPanel shipOfficer = UIManager.ins.GetCompByName<ShipOfficerPanel>("ShipOfficerPanel");
                ShipOfficerPanel.OpenPanelType type = shipOfficer.GetOpenType();
                UIManager.ins.SetUIVisible(shipOfficer, true);
                shipOfficer.SetOpenTypeAndShipClass(type);
                break;
        }
    }

    #region 排序篩選按鈕回呼

    private void _onOpenFilter(GameObject obj)
    {
        FilterMenuUI.SetVisible(true);
    }
    private void _onOpenFilter2(GameObject obj)
    {
        FilterMenuUI2.SetVisible(true);
    }
    private void _onOpenSort(GameObject obj)
    {
        SortMenuUI.SetVisible(true);
    }
    private void _onOpenSort2(GameObject obj)
    {
        SortMenuUI2.SetVisible(true);
    }
    private void _onOpenShop(GameObject obj)
    {
        // The return bar is hidden before the shop opens on its officer group.
        UIManager.ins.GetCompByName<ReturnPanel>("ReturnPanel").SetVisible(false);
        UIManager.ins.SetUIVisible<GameStorePanel>("GameStorePanel", true);
        UIManager.ins.GetCompByName<GameStorePanel>("GameStorePanel").Init(StoreGroup.Officer);
    }
    private void _onOpenCollectionBook(GameObject obj)
    {
        // This flag stops _onReturn from sending the player to the main menu while the book is on
        // top; Init clears it on the next open.
        _goCollectionBook = true;
        UIManager.ins.SetUIVisible<CollectionBookPanel>("CollectionBookPanel", true);
    }

    private void _onDismiss(GameObject obj)
    {
        // Switches to dismiss mode first, then sets the counter to 0/20; the list is empty here
        // because Init, confirm and cancel all clear it.
        _setBottomType(BottomType.Dismiss);
        DismissNumber.text = "0/" + MaxDismissAtOnce.ToString();
    }

    private void _onDismissOK(GameObject obj)
    {
        // Confirming with nothing selected does nothing.
        if (_dismissList.Count <= 0)
        {
            return;
        }

        _setDismissResultInfo();
    }

    /// <summary>
    /// 設定解雇結果資訊
    /// </summary>
    private void _setDismissResultInfo()
    {
        // Merges every selected officer's dismissal package: items with the same ItemID add their
        // counts and money is summed. Example: two officers each returning 2 of item 7 and 100
        // money show 4 of item 7 and 200 money.
        DismissUI.SetVisible(true);

        List<ItemInfo> recycleList = new List<ItemInfo>();
        ItemInfo unionItem;
        List<ItemInfo> allRecycleList = new List<ItemInfo>();

        int itemID, money, exp;
        int allMoney = 0;
        for (int i = 0; i < _dismissList.Count; ++i)
        {
            recycleList = ItemInfo.GetPackageItemAndMoneyInfo(_dismissList[i].DismissalPackage, out itemID, out money, out exp);
            for (int j = 0; j < recycleList.Count; ++j)
            {
                // The first occurrence of an item is added as it is, and later ones add into its
                // Count, so that ItemInfo object carries the running total.
                unionItem = allRecycleList.Find((x) => { return x.ItemID == recycleList[j].ItemID; });

                if (unionItem != null)
                {
                    unionItem.Count += recycleList[j].Count;
                }
                else
                {
                    allRecycleList.Add(recycleList[j]);
                }
            }


            allMoney += money;
        }

        // Only a preview; the request is sent when DismissUI's OK calls _dismissResultOKCallback.
        DismissUI.SetDismissResultInfo(allRecycleList, allMoney);
    }

    /// <summary>
    /// 解雇結果取消回呼
    /// </summary>
    private void _onDismissCancel(GameObject obj)
    {
        // Returning to normal rebuilds the list; the highlights and both lists are then cleared so
        // the next dismiss starts empty.
        _setBottomType(BottomType.Normal);
        for (int i = 0; i < _officerList.Count; ++i)
        {
            _officerList[i].SetSelectedEffect(false);
        }
        _dismissList.Clear();
        _dismissIDList.Clear();
    }

    #endregion

    #region 更新軍官列表，減少重複碼

    /// <summary>
    /// 更新軍官列表
    /// </summary>
    private void _updateInventoryUI()
    {
        // Callers such as SetAboardFilter, the filter and sort menus and network replies only take
        // effect while the panel is visible.
        if (!PanelBody.gameObject.activeSelf)
        {
            return;
        }

        // Aboard modes use the aboard filter and sort state and then drop officers with Dock 0 or
        // more; the other modes use the normal state and keep them.
        if (_openType == OpenFromType.AboardOfficer || _openType == OpenFromType.AboardPilot)
        {
            _doAboardFilter();
            _sortByType(Wars_Values.p_data.AboardSInfo, NowSortText2);
            //移除掉已搭載在艦船上的軍官
            _listForShow.RemoveAll(x => (x.Dock >= 0));
        }
        else
        {
            _doNormalFilter();
            _sortByType(Wars_Values.p_data.OfficerSInfo, NowSortText);
        }

        // A running fill is stopped before a new one starts, so two coroutines never write into
        // the same icons.
        if (_setItemCoroutine != null)
            StopCoroutine(_setItemCoroutine);
        _setItemCoroutine = SetAllItem();
        StartCoroutine(_setItemCoroutine);
    }

    /// <summary>
    /// 設定所有軍官
    /// </summary>
    /// <returns>運行狀態</returns>
    private IEnumerator SetAllItem()
    {
        // Every pooled icon is reset first, so icons past the new list length no longer show
        // earlier officers.
        for (int i = 0; i < _officerList.Count; ++i)
        {
            _officerList[i].Init();
        }

        for (int i = 0; i < _listForShow.Count; ++i)
        {
            // Icon i gets the i-th shown officer, with a 0.03 second wait after each; 40 officers
            // take about 1.2 seconds. Needs at least as many icons as shown officers.
            _officerList[i].SetItem(_listForShow[i]);
            yield return new WaitForSeconds(0.03f);
        }

        // Clearing the handle marks the fill as finished, so later StopCoroutine checks skip it.
        _setItemCoroutine = null;
    }

    #endregion


    #region MonoBehavior

    private void Awake()
    {
        string sTmp;

        // Static button and label texts are filled once from the string table; missing keys leave
        // null text.
        Wars_Values.stringsDic.TryGetValue(DismissMsg, out sTmp);
        Dismiss.text = sTmp;
        Wars_Values.stringsDic.TryGetValue(DismissSelectMsg, out sTmp);
        DismissSelect.text = sTmp;

        Wars_Values.stringsDic.TryGetValue(GoDrawMsg, out sTmp);
        GoDrawCardText.text = sTmp;
        Wars_Values.stringsDic.TryGetValue(CollectionBookMsg, out sTmp);
        GoCollectionBookText.text = sTmp;

        Wars_Values.stringsDic.TryGetValue(ConfirmMsg, out sTmp);
        DismissConfirmBtnText.text = sTmp;
        Wars_Values.stringsDic.TryGetValue(CancelMsg, out sTmp);
        DismissCancelBtnText.text = sTmp;

        // With no known slot count, the officer info is requested from the server; its answer
        // grows the icon pool and rebuilds the list.
        if (Wars_Values.p_data.p_officerSlotsOwned <= 0)
        {
            _requestOfficerInfo();
        }
    }
    /// <summary>
    /// 初始化軍官介面
    /// </summary>
    private void Start()
    {
        string content = string.Empty;

        #region 設定篩選
        // The normal filter menu gets two groups, job then nation, matching indexes 0 and 1 of the
        // bit flags, and shares the OfficerFInfo object. It calls _updateInventoryUI when the
        // filter changes.
        if (FilterMenuUI != null)
        {
            FilterMenu.FilterData data = new FilterMenu.FilterData();
            List<string> Jobnames = new List<string>();
            List<string> nationnames = new List<string>();

            data.FilterBitFlag = Wars_Values.p_data.OfficerFInfo;

            content = string.Empty;
            if (Wars_Values.stringsDic.TryGetValue(JobMsg, out content))
                data.TitleType.Add(content);
            if (Wars_Values.stringsDic.TryGetValue(NationMsg, out content))
                data.TitleType.Add(content);

            NationCfg nation;
            //兵科(10個)
            for (int i = 0; i < 10; ++i)
            {
                // Option i is the name at key i plus OfficerJobOffset, the same key _setFilterText
                // reads for bit i.
                if (Wars_Values.stringsDic.ContainsKey(i + OfficerJobOffset))
                {
                    Jobnames.Add(Wars_Values.stringsDic[i + OfficerJobOffset]);
                }
            }
            data.OptionNames.Add(Jobnames);
            //國籍(10個)
            for (int i = 0; i < 10; ++i)
            {
                // Nation i comes from the Nation config, matching the bit index that
                // _filterShowList tests against Nation.
                nation = Singleton<CfgMgr>.Instance.GetFromUniqueDic<NationCfg>(CfgType.Nation, i);
                nationnames.Add(nation.Name);
            }
            data.OptionNames.Add(nationnames);

            FilterMenuUI.SetFilterPanel(data, _updateInventoryUI);
        }

        // The aboard menu has only the job group; its nation bits come from SetAboardFilter.
        if (FilterMenuUI2 != null)
        {
            FilterMenu.FilterData data = new FilterMenu.FilterData();
            List<string> Jobnames = new List<string>();

            data.FilterBitFlag = Wars_Values.p_data.AboardFInfo;

            content = string.Empty;
            if (Wars_Values.stringsDic.TryGetValue(JobMsg, out content))
                data.TitleType.Add(content);

            //兵科(10個)
            for (int i = 0; i < 10; ++i)
            {
                if (Wars_Values.stringsDic.ContainsKey(i + OfficerJobOffset))
                {
                    Jobnames.Add(Wars_Values.stringsDic[i + OfficerJobOffset]);
                }
            }
            data.OptionNames.Add(Jobnames);

            FilterMenuUI2.SetFilterPanel(data, _updateInventoryUI);
        }
        #endregion

        #region 設定排序
        // Rank is set as the default before the menus are built, the same default Init restores on
        // each open.
        Wars_Values.p_data.OfficerSInfo.SetBitStatus((int)SortType.Rank, true);
        Wars_Values.p_data.AboardSInfo.SetBitStatus((int)SortType.Rank, true);

        if (SortMenuUI != null)
        {
            List<string> titles = new List<string>();

            content = string.Empty;
            if (Wars_Values.stringsDic.TryGetValue(RankMsg, out content))
                titles.Add(content);
            if (Wars_Values.stringsDic.TryGetValue(LvMsg, out content))
                titles.Add(content);
            if (Wars_Values.stringsDic.TryGetValue(GetTimeMsg, out content))
                titles.Add(content);

            // The title order Rank, Level, PublishDate follows the SortType values, so title i
            // stands for sort bit i when every key is found.
            SortMenuUI.SetSortPanel(Wars_Values.p_data.OfficerSInfo, NowSortText, titles, _updateInventoryUI);

            if (SortMenuUI2 != null)
            {
                // The second sort menu shares the same titles and is set up only when the first
                // menu exists.
                SortMenuUI2.SetSortPanel(Wars_Values.p_data.AboardSInfo, NowSortText2, titles, _updateInventoryUI);
            }
        }
        #endregion

        // Network listeners and button handlers are registered after the menus are configured.
        _addNetworkEvent();
        _addDelegate();
    }

    private void OnDestroy()
    {
        // Unhooks the button handlers and network listeners added in Start.
        _removeDelegate();
        _removeNetworkEvent();
    }

    #endregion

    #region 介面加入的事件

    private void _addDelegate()
    {
        // Each assignment replaces any handler on that button rather than adding to it.
        UGUIListener.Get(FilterButton).onClick = _onOpenFilter;
        UGUIListener.Get(FilterButton2).onClick = _onOpenFilter2;
        UGUIListener.Get(SortButton).onClick = _onOpenSort;
        UGUIListener.Get(SortButton2).onClick = _onOpenSort2;
        UGUIListener.Get(GoDraw).onClick = _onOpenShop;
        UGUIListener.Get(GoCollectionBook).onClick = _onOpenCollectionBook;

        UGUIListener.Get(GoDismissBtn).onClick = _onDismiss;
        UGUIListener.Get(DismissConfirmBtn).onClick = _onDismissOK;
        UGUIListener.Get(DismissCancelBtn).onClick = _onDismissCancel;

        // DismissUI is given _dismissResultOKCallback as the action for its OK.
        DismissUI.RegistDismissCallback(_dismissResultOKCallback);
    }

    private void _removeDelegate()
    {
        // Setting each onClick to null removes the handlers assigned in _addDelegate.
        UGUIListener.Get(FilterButton).onClick = null;
        UGUIListener.Get(FilterButton2).onClick = null;
        UGUIListener.Get(SortButton).onClick = null;
        UGUIListener.Get(SortButton2).onClick = null;
        UGUIListener.Get(GoDraw).onClick = null;
        UGUIListener.Get(GoCollectionBook).onClick = null;

        UGUIListener.Get(GoDismissBtn).onClick = null;
        UGUIListener.Get(DismissConfirmBtn).onClick = null;
        UGUIListener.Get(DismissCancelBtn).onClick = null;

        DismissUI.RegistDismissCallback(_dismissResultOKCallback);
    }

    #endregion
    public const string UIName = "OfficerInventoryPanel";
}
