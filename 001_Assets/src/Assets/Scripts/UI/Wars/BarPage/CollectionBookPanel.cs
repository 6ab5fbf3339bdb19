/*
 * Shows a collection book of officers. On Start it reads the officer config table, makes one
 * clickable icon per entry from a prototype, and keeps every officer with a non-zero ID as the
 * full list. Each refresh filters that list by job and nation bit flags held in the shared
 * Wars_Values.p_data.CollectionFInfo; the FilterMenu edits these flags and then calls back into
 * _updateBookUI. The refresh fills the first icons with the result and hides the rest. Clicking an
 * icon clears its new mark, notifies the server the first time, and opens the ID card panel for
 * that officer.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CollectionBookPanel : BaseUIClass
{
    public const int NationMsg = 700;
    public const int OfficerJobOffset = 2033;
    public const int TitleMsg = 2098;
    public const int JobMsg = 2104;
    public const int  UnlockedMsg = 2173;
    public const int TheAllMsg = 15002;
    /// <summary>
    /// Opening registers this panel with the ReturnPanel so that returning reopens the officer
    /// inventory. It then calls Clear on the shared filter info and redraws under whatever filter
    /// state that leaves.
    /// </summary>
    public override void SetVisible(bool isVisible)
    {
        Body.SetActive(isVisible);
        if (isVisible)
        {
            UIManager.ins.GetCompByName<ReturnPanel>("ReturnPanel").SetOpenTypeAndOpen(ReturnPanel.OpenPanelType.CollectionBook, this, _onReturn);
            Wars_Values.p_data.CollectionFInfo.Clear();
            _updateBookUI();
        }
    }

    public Text Unlocked;

    public Text UnlockedNumber;

    public Text FilterJobText;

    public Text FilterCountryText;

    public FilterMenu OptionMenu;

    public GameObject Body;
    public GameObject IconPrototype;

    public GameObject FilterButton;

    /// <summary>
    /// Officer config keyed by ID, fetched once in Start. It is null until then, so the click
    /// callback and _loadBookIcon must not run earlier.
    /// </summary>
    private Dictionary<int, NorneDor.WarsOfficerCfg> _officerDic = null;

    private List<NorneDor.WarsOfficerInfo> _allOfficerList = new List<NorneDor.WarsOfficerInfo>();
    /// <summary>
    /// Icon pool with one icon per config entry. It is never shorter than _allOfficerList, so
    /// _updateBookUI can index it with positions from the filtered list.
    /// </summary>
    private List<OfficerIcon> _allIconList = new List<OfficerIcon>();
    /// <summary>
    /// Result of the latest filter pass. _listTmp is scratch space for building it and is emptied
    /// at the end of each pass.
    /// </summary>
    private List<NorneDor.WarsOfficerInfo> _listForShow = new List<NorneDor.WarsOfficerInfo>();
    private List<NorneDor.WarsOfficerInfo> _listTmp = new List<NorneDor.WarsOfficerInfo>();



    /// <summary>
    /// One instance reused for every click and handed to the ID card panel, so its contents change
    /// each time an icon is clicked.
    /// </summary>
    NorneDor.WarsOfficerInfo _showOfficer = new NorneDor.WarsOfficerInfo();

    private void _loadBookIcon()
    {
        var tmpIter = _officerDic.GetEnumerator();
        // The build runs only while the list is smaller than the table, so a second call does not
        // double the icons. Entries whose officer data has ID 0 still get an icon but are left out
        // of the list, which leaves spare hidden icons.
        if (_allOfficerList.Count < _officerDic.Count) //艦長數量不符時
        {
            while (tmpIter.MoveNext())
            {
                var iconInstance = GameObject.Instantiate(IconPrototype).GetComponent<OfficerIcon>();
                iconInstance.gameObject.SetActive(true);
                iconInstance.gameObject.transform.SetParent(IconPrototype.transform.parent);
                iconInstance.gameObject.transform.localScale = IconPrototype.transform.localScale;
                iconInstance.RegistClickCallback(_officerIconClickCallback);
                _allIconList.Add(iconInstance);
                if (tmpIter.Current.Value.OfficerData.ID != 0)
                {
                    _allOfficerList.Add(tmpIter.Current.Value.OfficerData);
                }
            }
            tmpIter.Dispose();
        }
       
        // Runs even when no icons were built, so the view is refreshed on every call.
        _updateBookUI();
    }

    private void _addDelegate()
    {
        UGUIListener.Get(FilterButton).onClick = _onOpenFilter;
    }

    private void _removeDelegate()
    {
        UGUIListener.Get(FilterButton).onClick = null;
    }


    private void _onOpenFilter(GameObject obj)
    {
        OptionMenu.SetVisible(true);
    }

    private void _onReturn()
    {
        UIManager.ins.SetUIVisible<OfficerInventoryPanel>("OfficerInventoryPanel", true);
    }

    /// <summary>
    /// Acts only for IDs present in the config table. The first click on a new officer sends the
    /// click request and clears the mark on the icon and in NewCollectionedOfficer, so later clicks
    /// only open the card.
    /// </summary>
    private void _officerIconClickCallback(OfficerIcon icon)
    {
        if (_officerDic.ContainsKey(icon.GetOfficerID()))
        {
            if (icon.GetIsNew())
            {
                _requestClickOfficer(icon.GetOfficerID());
                icon.SetIsNew(false);
                Wars_Values.p_data.NewCollectionedOfficer.Remove(icon.GetOfficerID());
            }
            IDCardPanel cardPanel = UIManager.ins.GetCompByName<IDCardPanel>("IDCardPanel");
            if (cardPanel != null)
            {
                cardPanel.SetOpenType(OfficerInventoryPanel.OpenFromType.CollectionBook);
                cardPanel.SetVisible(true);
                _showOfficer.SetItem( icon.GetOfficerID(), -1, 1, 0, 10, -1, -1, 0, -1);
                cardPanel.SetOfficerInfo(_showOfficer);
            }
        }
    }

    /// <summary>
    /// Sends a click notice with uiType 2 and no reply handler. Any exception goes up to the
    /// caller, which then skips clearing the new mark.
    /// </summary>
    private void _requestClickOfficer(int officerID)
    {
        try
        {
            MsgClass.Req_ClickOfficer pkt = new MsgClass.Req_ClickOfficer();
            pkt.id = officerID;
            pkt.uiType = 2;
            NetManager.Send(pkt, CToSEventCode.ClickOfficer_2307, null);
        }
        catch (System.Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// Two passes: job bits (index 0), then nation bits (index 1). A side is skipped when its
    /// IsChooseAll entry is true. Each pass walks backwards, so one active pass reverses the order
    /// and two passes restore it.
    /// </summary>
    private void _filterShowList()
    {
        _listTmp.Clear();
        _listForShow.Clear();
        _listTmp.AddRange(_allOfficerList);

        if (!Wars_Values.p_data.CollectionFInfo.IsChooseAll[0])
        {
            for (int i = _listTmp.Count - 1; i >= 0; i--)
            {
                // Shift binds tighter than &, so the job value selects a bit. Job 3 gives 1 << 3 =
                // 8, and a flag of 10 (bits 1 and 3) keeps the officer because 8 & 10 = 8.
                if ((1 << (int)_listTmp[i].Job & Wars_Values.p_data.CollectionFInfo.OptionBitFlag[0].BitFlagValue) != 0)
                {
                    _listForShow.Add(_listTmp[i]);
                }
            }
        }
        else
        {
            _listForShow.AddRange(_listTmp);
        }

        if (!Wars_Values.p_data.CollectionFInfo.IsChooseAll[1])
        {
            // Copies the job result back into scratch so the nation test reads it while
            // _listForShow is rebuilt.
            _listTmp.Clear();
            _listTmp.AddRange(_listForShow);
            _listForShow.Clear();
            for (int i = _listTmp.Count - 1; i >= 0; i--)
            {
                if ((1 << (int)_listTmp[i].Nation & Wars_Values.p_data.CollectionFInfo.OptionBitFlag[1].BitFlagValue) != 0)
                {
                    _listForShow.Add(_listTmp[i]);
                }
            }
        }

        _listTmp.Clear();
        _setFilterText();
    }

    /// <summary>
    /// Labels each filter button with the all-text when everything is chosen. Otherwise it uses the
    /// name of the lowest set bit among 0..9 and adds "..." when more bits are set. Example: job
    /// flag 6 stops at bit 1, and 6 != 2, so it shows that job's name plus "...". If no listed bit
    /// is set or the name is missing, the label keeps its old text.
    /// </summary>
    private void _setFilterText()
    {
        if (Wars_Values.p_data.CollectionFInfo == null)
        {
            Debug.LogError("The officer filter info is null!!");
            return;
        }

        string text = string.Empty;
        if (Wars_Values.p_data.CollectionFInfo.IsChooseAll[0])
        {
            if (Wars_Values.stringsDic.TryGetValue(TheAllMsg, out text))
            {
                FilterJobText.text = text;
            }
        }
        else
        {
            for (int i = 0; i < 10; i++)
            {
                bool value = Wars_Values.p_data.CollectionFInfo.OptionBitFlag[0].GetBitStatus(i);
                if (value)
                {
                    if (Wars_Values.stringsDic.ContainsKey(i + OfficerJobOffset))
                    {
                        if (Wars_Values.p_data.CollectionFInfo.OptionBitFlag[0].BitFlagValue != (1 << i))
                        {
                            text = Wars_Values.stringsDic[i + OfficerJobOffset] + "...";
                        }
                        else
                        {
                            text = Wars_Values.stringsDic[i + OfficerJobOffset];
                        }
                        FilterJobText.text = text;
                    }
                    break;
                }
            }
        }

        text = string.Empty;
        if (Wars_Values.p_data.CollectionFInfo.IsChooseAll[1])
        {
            if (Wars_Values.stringsDic.TryGetValue(TheAllMsg, out text))
            {
                FilterCountryText.text = text;
            }
        }
        else
        {
            NorneDor.NationCfg cfg;
            for (int i = 0; i < 10; i++)
            {
                bool value = Wars_Values.p_data.CollectionFInfo.OptionBitFlag[1].GetBitStatus(i);
                if (value)
                {
                    // Nation names come from the Nation config by bit index, not from the string
                    // table.
                    cfg = Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.NationCfg>(NorneDor.CfgType.Nation, i);
                    if (cfg != null)
                    {
                        if (Wars_Values.p_data.CollectionFInfo.OptionBitFlag[1].BitFlagValue != (1 << i))
                        {
                            text = cfg.Name + "...";
                        }
                        else
                        {
                            text = cfg.Name;
                        }
                        FilterCountryText.text = text;
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Every icon is reset and hidden, then the first _listForShow.Count icons are filled in filter
    /// order. The collected state is passed as SetItem's IsOpen flag, so uncollected officers show
    /// only the cover. SetLevelString then replaces the level text with the officer code.
    /// </summary>
    private void _updateBookUI()
    {
        _filterShowList();
        for (int i = 0; i < _allIconList.Count; i++)
        {
            _allIconList[i].Init();
            _allIconList[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < _listForShow.Count; i++)
        {
            bool isCollected = false;
            bool isNew = false;


            isNew = Wars_Values.p_data.NewCollectionedOfficer.Contains(_listForShow[i].ID);
            isCollected = Wars_Values.p_data.CollectionedOfficer.Contains(_listForShow[i].ID);

            _allIconList[i].gameObject.SetActive(true);
            _allIconList[i].SetItem(_listForShow[i], isCollected);
            _allIconList[i].SetLevelString(_listForShow[i].Code);
            _allIconList[i].SetIsNew(isNew);

            // Collected count over the unfiltered total, e.g. 12 collected of 80 gives "12/80".
            // When the filtered list is empty the loop never runs and the old text stays.
            UnlockedNumber.text = Wars_Values.p_data.CollectionedOfficer.Count.ToString() + "/" + _allOfficerList.Count.ToString();
        }
    }

    #region init

    /// <summary>
    /// Localizes the unlocked label and hooks the filter button; OnDestroy unhooks it.
    /// </summary>
    void Awake()
    {
        string text = string.Empty;
        Wars_Values.stringsDic.TryGetValue(UnlockedMsg, out text);
        Unlocked.text = text;
        _addDelegate();
    }

    /// <summary>
    /// The config must be loaded before _loadBookIcon enumerates it. The filter menu receives the
    /// same CollectionFInfo object and _updateBookUI as its callback, so choices made there change
    /// the shared flags and trigger a redraw.
    /// </summary>
    void Start()
    {
        if (_officerDic == null)
        {
            _officerDic = Singleton<NorneDor.CfgMgr>.Instance.GetUniqueDic<NorneDor.WarsOfficerCfg>(NorneDor.CfgType.WarsOfficer);
        }
        _loadBookIcon();

        if (OptionMenu != null)
        {
            FilterMenu.FilterData filterData = new FilterMenu.FilterData();
            List<string> tmpJobList = new List<string>();
            List<string> tmpCountryList = new List<string>();

            filterData.FilterBitFlag = Wars_Values.p_data.CollectionFInfo;

            string text = string.Empty;
            if (Wars_Values.stringsDic.TryGetValue(JobMsg, out text))
            {
                filterData.TitleType.Add(text);
            }
            if (Wars_Values.stringsDic.TryGetValue(NationMsg, out text))
            {
                filterData.TitleType.Add(text);
            }

            // Job names come from string IDs OfficerJobOffset to OfficerJobOffset + 9, one per
            // bit. Only IDs present in the table are added.
            for (int i = 0; i < 10; i++)
            {
                if (Wars_Values.stringsDic.ContainsKey(i + OfficerJobOffset))
                {
                    tmpJobList.Add(Wars_Values.stringsDic[i + OfficerJobOffset]);
                }
            }
            filterData.OptionNames.Add(tmpJobList);
            NorneDor.NationCfg cfg;
            // Ten nation names for ids 0..9, in bit order, matching the ten bits _setFilterText
            // scans.
            for (int i = 0; i < 10; i++)
            {
                cfg = Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.NationCfg>(NorneDor.CfgType.Nation, i);
                tmpCountryList.Add(cfg.Name);
            }
            filterData.OptionNames.Add(tmpCountryList);

            OptionMenu.SetFilterPanel(filterData, _updateBookUI);
        }
        // Sets the initial labels once the menu and flags are ready.
        _setFilterText();
    }

    void OnDestroy()
    {
        _removeDelegate();
    }

    #endregion
}
