/*
 * Builds and drives a tech tree screen: a left column of nation tabs, one scrollable grid of ship
 * items per tab, gold and silver readouts, and a year slider. m_NationTransList,
 * m_NationOrderInfoList and m_NationGridList are read by the same index, so tab i always shows
 * grid i. Start binds the tabs once, and every SetVisible(true) refreshes years and currency,
 * clones the ship items from config on the first call only, and selects tab 0. Ship items report
 * clicks through EventClass delegates, which move the year slider and the selection frame.
 */
using NorneDor;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TechTreePanel : BaseUIClass
{
    /// <summary>
    /// m_NationGridList is also indexed by tab position, and the loops over m_NationTransList index
    /// this list too, so it needs at least as many entries as there are tabs.
    /// </summary>
    public List<NationOrderInfo> m_NationOrderInfoList;//这个list的顺序和下面的transitem的顺序是一样的，左侧导航tab的顺序

    public Text m_GoldValue;
    public Text m_SilverValue;
    public GameObject m_CloseBtn;

    public RectTransform m_NationSelectBK;
    public RectTransform m_NationSelectQuan;
    public Transform[] m_NationTransList;

    public ScrollRect m_ListScrollRect;

    public RectTransform[] m_NationGridList;

    public Slider m_YearSlider;
    public Text m_CurShipYear;
    private GameObject m_SecondCruiserObj;

    /// <summary>
    /// Anchored positions applied to the two selection markers after they are moved under the
    /// clicked tab.
    /// </summary>
    private Vector2 m_NationSelectBKPos = new Vector2(7.70f, 302.24f);
    private Vector2 m_NationSelectQuanPos = new Vector2(-101.5f, 301.50f);

    private Color MNationIconNormalColor = new Color(0.553f, 0.561f, 0.561f, 0.827f);
    private Color MNationIconSelectColor = new Color(1, 1, 1, 1);
    private Color MTextNormalColor = new Color(0.553f, 0.561f, 0.561f, 0.827f);
    private Color MTextSelectColor = new Color(1, 1, 1, 1);

    /// <summary>
    /// Set by the first InitCfgDataAndCloneItem call so the grid padding and item clones are built
    /// only once.
    /// </summary>
    private bool m_IsInited;

    /// <summary>
    /// Grid shown by the previous tab click; it is hidden before the next tab's grid is activated.
    /// </summary>
    private GameObject m_LastSeletedNationGrid;

    public RectTransform m_ShipSelectBKTrans;
    public GameObject m_FastGoldBtn;
    public GameObject m_FastSilverBtn;

    /// <summary>
    /// Compared with each item config's ShipIndexAtDataPath during cloning to choose which click
    /// target m_SecondCruiserObj holds.
    /// </summary>
    private int m_SecondCruiserShipIndex = 158;

    /// <summary>
    /// Returns null until the first SetVisible(true) has cloned the items, and stays null if no
    /// config entry has the matching index.
    /// </summary>
    public GameObject GetSecondCruiserObj()
    {
        return m_SecondCruiserObj;
    }

    void Start()
    {
        AddDelegate();
        StartShow();
    }

    /// <summary>
    /// The EventClass slots are assigned with =, so this panel replaces any handler already stored
    /// there.
    /// </summary>
    private void AddDelegate()
    {
        UGUIListener.Get(m_CloseBtn).onClickNoSound = OnClickCloseBtn;

        EventClass.OnClickedTechTreeShipItem = OnClickedTechTreeShipItem;
        EventClass.OnClickedTechTreeShipItemTrans = OnClickedTechTreeShipItemTrans;

        UGUIListener.Get(m_FastGoldBtn).onClick = OnClickFastGoldBtn;
        UGUIListener.Get(m_FastSilverBtn).onClick = OnClickFastSilverBtn;
    }

    /// <summary>
    /// Also clears the per-tab click handlers and UIContext entries that StartShow attached.
    /// </summary>
    private void RemoveDelegate()
    {
        UGUIListener.Get(m_CloseBtn).onClickNoSound = null;

        EventClass.OnClickedTechTreeShipItem = null;
        EventClass.OnClickedTechTreeShipItemTrans = null;

        for (int i = 0; i < m_NationTransList.Length; i++)
        {
            GameObject clickBK = m_NationTransList[i].Find("BK").gameObject;
            UGUIListener.Get(clickBK).onClick = null;
            UIContext.Dettach(clickBK);
        }

        UGUIListener.Get(m_FastGoldBtn).onClick = null;
        UGUIListener.Get(m_FastSilverBtn).onClick = null;
    }

    void OnDestroy()
    {
        RemoveDelegate();
    }

    /// <summary>
    /// Each show runs Init again, so years, currency and the tab-0 selection are reset every time;
    /// hiding only deactivates the object.
    /// </summary>
    public override void SetVisible(bool isVisible)
    {
        if (isVisible)
        {
            this.gameObject.SetActive(true);
            Init();
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    private void Init()
    {
        InitShow();
    }

    /// <summary>
    /// Tab 0 is selected last, so the selection markers, colors and visible grid start on the first
    /// tab, and any ship highlight from an earlier visit is hidden.
    /// </summary>
    private void InitShow()
    {
        UpdateShowNationYears();
        m_ShipSelectBKTrans.gameObject.SetActive(false);
        m_GoldValue.text = Wars_Values.p_data.p_moneyG.ToString();
        m_SilverValue.text = Wars_Values.p_data.p_moneyN.ToString();
        InitCfgDataAndCloneItem();
        OnClickLeftNation(m_NationTransList[0].Find("BK").gameObject);
    }

    private void UpdateShowNationYears()
    {
        for (int i = 0; i < m_NationTransList.Length; i++)
        {
            int nationId = m_NationOrderInfoList[i].nationID;
            // The year shown is 1900 plus the nation's level, so a nationLevel of 12 shows "1912".
            m_NationTransList[i].Find("Year").GetComponent<Text>().text = (1900 + Wars_Values.p_data.p_nationData[nationId].nationLevel).ToString();
        }
    }

    private void InitCfgDataAndCloneItem()
    {
        // Later calls return here, so items are never cloned twice.
        if (m_IsInited)
        {
            return;
        }
        m_IsInited = true;

        for (int i = 0; i < m_NationGridList.Length; i++)
        {
            VerticalLayoutGroup vLayout = m_NationGridList[i].GetComponent<VerticalLayoutGroup>();
            // Padding comes from the grid config keyed by the same index i as the grid.
            vLayout.padding.top = Singleton<CfgMgr>.Instance.GetFromUniqueDic<TechTreeNationGridCfg>(CfgType.TechTreeNationGrid, i).VLayoutTop;
            vLayout.padding.bottom = Singleton<CfgMgr>.Instance.GetFromUniqueDic<TechTreeNationGridCfg>(CfgType.TechTreeNationGrid, i).VLayoutBottom;
        }

        GameObject shipItemClone = Resources.Load("Prefabs/UI/TechTreeShipItem") as GameObject;

        Dictionary<int, TechTreeShipItemCfg> shipItemCfgDic = Singleton<CfgMgr>.Instance.GetUniqueDic<TechTreeShipItemCfg>(CfgType.TechTreeShipItem);

        foreach (KeyValuePair<int, TechTreeShipItemCfg> item in shipItemCfgDic)
        {
            RectTransform shipItemClonedTrans = Instantiate(shipItemClone).transform as RectTransform;
            TechTreeShipItem shipItem = shipItemClonedTrans.GetComponent<TechTreeShipItem>();
            shipItem.m_ShipIndexAtDataPath = item.Value.ShipIndexAtDataPath;
            // NationGridIndex picks the grid, and the item goes under that grid's first child; the
            // anchored position is set after parenting, so it is relative to that child.
            shipItemClonedTrans.SetParent(m_NationGridList[item.Value.NationGridIndex].GetChild(0));
            shipItemClonedTrans.localEulerAngles = Vector3.zero;
            shipItemClonedTrans.anchoredPosition = new Vector2(item.Value.PosX, item.Value.PosY);
            shipItemClonedTrans.localScale = Vector3.one;
            shipItemClonedTrans.name = item.Value.Name;
            shipItemClonedTrans.gameObject.SetActive(true);

            if (item.Value.ShipIndexAtDataPath == m_SecondCruiserShipIndex)
            {
                m_SecondCruiserObj = shipItem.m_ClickBK;
            }
        }
    }

    /// <summary>
    /// Reactivates without calling Init, so the selected tab, grids and highlight stay as they were
    /// and only the currency text is refreshed.
    /// </summary>
    public void ShowFromUnlockPanel()
    {
        this.gameObject.SetActive(true);
        m_GoldValue.text = Wars_Values.p_data.p_moneyG.ToString();
        m_SilverValue.text = Wars_Values.p_data.p_moneyN.ToString();
    }

    /// <summary>
    /// Runs once from Start and fills each tab's name, year and icon from config and the nation
    /// order list.
    /// </summary>
    private void StartShow()
    {
        m_YearSlider.value = 0;
        m_CurShipYear.text = "1900";
        m_ShipSelectBKTrans.gameObject.SetActive(false);

        for (int i = 0; i < m_NationTransList.Length; i++)
        {
            int nationId = m_NationOrderInfoList[i].nationID;
            m_NationTransList[i].Find("Name").GetComponent<Text>().text = Singleton<CfgMgr>.Instance.GetFromUniqueDic<NationCfg>(CfgType.Nation, nationId).Name;
            m_NationTransList[i].Find("Year").GetComponent<Text>().text = (1900 + Wars_Values.p_data.p_nationData[nationId].nationLevel).ToString();
            m_NationTransList[i].Find("Icon").GetComponent<Image>().sprite = m_NationOrderInfoList[i].nationIcon.sprite;

            GameObject clickBK = m_NationTransList[i].Find("BK").gameObject;
            UGUIListener.Get(clickBK).onClick = OnClickLeftNation;
            // The stored index i is what OnClickLeftNation reads back to choose the grid and the
            // highlighted tab.
            UIContext.Attach(clickBK, i);
        }
    }

    /// <summary>
    /// The button is registered with onClickNoSound, so the click sound is played here after the
    /// main menu is shown.
    /// </summary>
    private void OnClickCloseBtn(GameObject obj)
    {
        SetVisible(false);
        UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").SetVisible(true);
        UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").DestroyTechtreeShipClass();
        SourceManager2.ins.PlayAudioSound("Click2");
    }

    private void OnClickLeftNation(GameObject obj)
    {
        // The index comes from UIContext, attached in StartShow; InitShow passes tab 0's BK
        // directly.
        int nationGridIndex = UIContext.Get<int>(obj);

        if (m_LastSeletedNationGrid != null)
        {
            m_LastSeletedNationGrid.SetActive(false);
        }

        m_NationSelectBK.SetParent(obj.transform.parent);
        Singleton<CommonFunc>.Instance.NormalizeTrans(m_NationSelectBK);
        m_NationSelectBK.anchoredPosition = m_NationSelectBKPos;
        // The frame is placed right after the clicked BK among its siblings, while the ring is
        // drawn above every sibling.
        m_NationSelectBK.SetSiblingIndex(obj.transform.GetSiblingIndex() + 1);

        m_NationSelectQuan.SetParent(obj.transform.parent);
        Singleton<CommonFunc>.Instance.NormalizeTrans(m_NationSelectQuan);
        m_NationSelectQuan.anchoredPosition = m_NationSelectQuanPos;
        m_NationSelectQuan.SetAsLastSibling();

        OnClickLeftNationSetColor(nationGridIndex);

        // The scroll rect is pointed at the selected grid so scrolling moves that grid.
        m_ListScrollRect.content = m_NationGridList[nationGridIndex];
        m_NationGridList[nationGridIndex].gameObject.SetActive(true);
        m_LastSeletedNationGrid = m_NationGridList[nationGridIndex].gameObject;

        //设置滚动位置
        m_NationGridList[nationGridIndex].anchoredPosition = new Vector2(m_NationGridList[nationGridIndex].anchoredPosition.x, 404.7497f);
    }

    /// <summary>
    /// The tab at nationIndex gets full white icon and text; every other tab gets the grey, partly
    /// transparent colors.
    /// </summary>
    private void OnClickLeftNationSetColor(int nationIndex)
    {
        for (int i = 0; i < m_NationTransList.Length; i++)
        {
            m_NationTransList[i].Find("Icon").GetComponent<Image>().color = i == nationIndex ? MNationIconSelectColor : MNationIconNormalColor;
            m_NationTransList[i].Find("Name").GetComponent<Text>().color = i == nationIndex ? MTextSelectColor : MTextNormalColor;
            m_NationTransList[i].Find("Year").GetComponent<Text>().color = i == nationIndex ? MTextSelectColor : MTextNormalColor;
        }
    }

    private void OnClickedTechTreeShipItem(int shipClass)
    {
        int shipYear = Wars_Values.ShipInfo(shipClass).year;
        // Each year past 1900 adds 0.02 to the slider, so a 1925 ship sets it to 0.5.
        m_YearSlider.value = (shipYear - 1900) * 0.02f;
        m_CurShipYear.text = shipYear.ToString();
    }

    private void OnClickedTechTreeShipItemTrans(Transform trans)
    {
        // The highlight is moved under the clicked item's BK child, centered, and drawn last so it
        // sits over that item.
        m_ShipSelectBKTrans.SetParent(trans.Find("BK"));
        m_ShipSelectBKTrans.gameObject.SetActive(true);
        Singleton<CommonFunc>.Instance.NormalizeTrans(m_ShipSelectBKTrans);
        m_ShipSelectBKTrans.anchoredPosition = new Vector2(0, 0);
        m_ShipSelectBKTrans.SetAsLastSibling();
    }

    private void OnClickFastGoldBtn(GameObject obj)
    {
        UIManager.ins.GetCompByName<GameStorePanel>("GameStorePanel").FastBuyGold(this, false);
        return;
    }

    private void OnClickFastSilverBtn(GameObject obj)
    {
        return;
    }

    [System.Serializable]
    public class NationOrderInfo
    {
        public int nationID;
        public Image nationIcon;
    }
}
