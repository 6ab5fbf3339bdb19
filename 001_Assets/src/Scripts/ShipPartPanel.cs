/*
 * Drives the ship parts screen for the ship class of the currently selected dock ship. The screen
 * has a grid of four part types by five sets, a left column of summed property bonuses with skill
 * icons, and pop-up boxes for developing a part, installing it and exchanging experience.
 * SetVisible(true) runs Init, which builds the grid once, reads the player's tech data into the
 * developed and installed flag arrays, and redraws every slot from the part configs. Slot clicks
 * choose a box from those flags, confirm buttons send requests, and the EventClass reply handlers
 * call Init(false) to redraw. A part can be developed or installed only after every lower set of
 * the same type has been.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Fabric;
using System;

/// <summary>
/// Panel component; most public fields are scene references wired in the inspector, while the grid
/// items are created at runtime by InitAtAwake.
/// </summary>
public class ShipPartPanel : BaseUIClass
{
    //********************************leftInfo***************************
    public GameObject m_ReturnObj;

    public Text m_GoldExpValue;

    public Text m_GoldValue;

    public Text m_SilverValue;

    public ScrollRect m_LeftScrollRect;

    public GameObject m_LeftObj;

    public Text m_ShipClassName;

    /// <summary>
    /// Name labels for the left property rows; the grandparent of each label is the row that gets
    /// shown or hidden.
    /// </summary>
    public Text[] m_PropertyNameList;


    /// <summary>
    /// Distinct non-skill property types of the current class, sorted ascending; position j here
    /// selects both m_PropertyNameList[j] and m_PropertyValueList[j].
    /// </summary>
    public List<int> m_PropertyIdSortList = new List<int>();


    /// <summary>
    /// Value labels aligned by index with m_PropertyIdSortList, so this array must be at least as
    /// long as that list.
    /// </summary>
    public Text[] m_PropertyValueList;

    public Transform m_ClassShipTrans;

    public Text m_ShipExpValueText;

    public Image m_InstalledLevelImage;

    /// <summary>
    /// Part-name color for slots that are not installed.
    /// </summary>
    private Color m_BlackColor = new Color(200 / 255f, 215 / 255f, 222 / 255f, 255 / 255f);
    /// <summary>
    /// Used for installed part names and for property values the player has bonuses in.
    /// </summary>
    private Color m_OtherColor = new Color(106 / 255f, 192 / 255f, 224 / 255f, 255 / 255f);
    /// <summary>
    /// Used for property values that read "0".
    /// </summary>
    private Color m_WhiteColor = new Color(255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);

    //********************************rightInfo***************************
    public ScrollRect m_RightScrollRect;

    public GameObject m_RightObj;

    public Text[] m_TypeNames;

    /// <summary>
    /// Slot transforms indexed by PartType * 5 + PartSet, so entries 0-4 are type 0, 5-9 are type
    /// 1, and so on; filled by InitAtAwake rather than the inspector.
    /// </summary>
    public RectTransform[] m_AllPartItems;

    /// <summary>
    /// True when the ship's commonType is Premium; such ships develop parts with the player's gold
    /// experience instead of class experience.
    /// </summary>
    private bool m_IsGoldShip;
    /// <summary>
    /// Ship class of the selected dock ship, reloaded by InitData on every Init; it is the key for
    /// the part configs, the tech data and every request sent.
    /// </summary>
    private int m_CurShipClass;

    /// <summary>
    /// Twenty flags each, indexed like m_AllPartItems and filled from the tech data bit masks by
    /// UpdatePartsBool.
    /// </summary>
    private bool[] m_DevelopedPartsBool;
    private bool[] m_InstalledPartsBool;

    /// <summary>
    /// Class experience captured by InitData at the last Init.
    /// </summary>
    private int m_CurClassShipExp;

    //经验交换的比例
    private int m_ExpExchangeRate;

    /// <summary>
    /// Its constraint count is set to 4 in InitAtAwake, so the instantiated items fill rows of
    /// four.
    /// </summary>
    public GridLayoutGroup m_ItemGrid;
    /// <summary>
    /// Template cloned twenty times; each clone needs a "ClickBK" child with Icon, Name, Installed,
    /// Lock, Mask and JinDu/Image, JinDu/Text below it, because ShowPartItems looks them up by
    /// path.
    /// </summary>
    public GameObject m_ShipPartItemPrefab;
    public Transform m_ShipItemParent;
    /// <summary>
    /// Guard that keeps the grid build and listener registration in InitAtAwake to one run per
    /// component.
    /// </summary>
    private bool m_IsInitedAtAwake = false;


    //********************************bottomInfo***************************

    public GameObject m_InstallPartBox;


    public Image m_InstallPartGoldIcon;

    /// <summary>
    /// Only its sprite is read, as the currency icon placed in the install box.
    /// </summary>
    public Image m_InstallPartSilverIcon;

    public Text m_InstallPartName;

    public RawImage m_InstallPartIcon;

    public Text m_InstallPartPropertyName;

    public Text m_InstallPartDesc;

    public Image m_InstallPartMoneyIcon;

    public Text m_InstallPartMoneyValue;

    public GameObject m_InstallPartCancel;

    public GameObject m_InstallPartClose;

    public GameObject m_InstallPartConfirm;


    public GameObject m_PartInfoBox;
    public GameObject m_PartInfoOtherBK;

    public RawImage m_PartInfoIcon;

    public Text m_PartInfoName;

    public Text m_PartInfoDesc;

    public GameObject m_PartInfoDevelopBeforeTips;
    public GameObject m_PartInfoInstallBeforeTips;

    /// <summary>
    /// Hidden holder of template sprites found by path: "InstalledLevel/0" to "InstalledLevel/5",
    /// "Exp/Gold" and "Exp/Normal".
    /// </summary>
    public Transform m_NotShowTrans;

    /// <summary>
    /// Indexed by ship type minus one, so ship type values are expected to start at 1.
    /// </summary>
    public Image[] m_ShipTypesImageList;


    /// <summary>
    /// Marker moved under the first grid item by InitAtAwake.
    /// </summary>
    public RectTransform m_LevelTrans;


    public GameObject m_GoldExpExchangeBtn;


    public GameObject m_ExchangeExpsObj;

    public GameObject m_ExchangeExpsMinus1;

    public GameObject m_ExchangeExpsAdd1;

    public GameObject m_ExchangeExpsMinus10;

    public GameObject m_ExchangeExpsAdd10;

    public GameObject m_ExchangeExpsMin;

    public GameObject m_ExchangeExpsMax;

    public Text m_ExchangeExpsInput;

    /// <summary>
    /// Gold amount currently chosen in the exchange box; the experience shown is this times
    /// m_ExpExchangeRate, and the reply handler subtracts the same product from class experience.
    /// </summary>
    private int m_ExchangeExpsGoldValue;
    public GameObject m_ExchangeExpsClose;


    public GameObject m_ExchangeExpsCancel;

    public GameObject m_ExchangeExpsConfirm;

    public Text m_ExchangeExpsCostValue;


    public GameObject m_DevelopPartObj;

    public GameObject m_DevelopPartClose;

    public GameObject m_DevelopPartCancel;

    public GameObject m_DevelopPartConfirm;

    public Text m_DevelopPartTitle;

    public RawImage m_DevelopPartIcon;

    public Text m_DevelopPartDesc;

    public Image m_NeedCostIcon;

    public Text m_NeedCostValue;

    public GameObject m_NowCostObj;

    public Image m_NowCostIcon1;

    public Text m_NowCostValue1;

    public Image m_NowCostIcon2;

    public Text m_NowCostValue2;


    public GameObject m_ExpLessTips;

    /// <summary>
    /// Part last opened in the develop or install box; both confirm buttons and the unlock reply
    /// read it.
    /// </summary>
    private NorneDor.WarsPartCfg m_CurSelectedPartCfg;

    /// <summary>
    /// If left empty in the inspector, InitAtAwake fills it with the first item's ClickBK;
    /// GetAShipPartObj hands it out.
    /// </summary>
    [SerializeField]
    public GameObject m_AShipPartObj;

    public GameObject m_FastGoldBtn;

    public GameObject m_FastSilverBtn;

    /// <summary>
    /// Original parent and sibling index of the info box, saved by ShowPartInfoBoxActive so
    /// HidePartInfoBox can put the box back.
    /// </summary>
    private Transform m_PartInfoBoxParentTrans;
    private int m_PartInfoBoxShowIndex;

    /// <summary>
    /// Same save-and-restore pair for the install box.
    /// </summary>
    private Transform m_InstallPartBoxParentTrans;
    private int m_InstallPartBoxShowIndex;


    public GameObject m_SkillSmallObj;
    /// <summary>
    /// Small layout icons used when there are 1 to 4 skill parts; the big layout holds up to 8.
    /// </summary>
    public RawImage[] m_SkillSmallIcons;
    public GameObject m_SkillBigObj;
    public RawImage[] m_SkillBigIcons;

    public GameObject m_SkillInfoBox;
    public RawImage m_SkillInfoIcon;
    public Text m_SkillInfoName;
    public Text m_SkillInfoDesc;
    public GameObject m_SkillInfoBoxMask;

    /// <summary>
    /// Reads the exchange rate from global setting 5; if the Value does not convert to int, the
    /// error is logged and the rate stays at its default 0.
    /// </summary>
    void Awake()
    {
        try
        {
            m_ExpExchangeRate = Convert.ToInt32(Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.GlobalSettingCfg>(NorneDor.CfgType.GlobalSetting, 5).Value);
        }
        catch
        {
            Debug.LogError("错误:GlobalSettingCfg配置表ID为5这项的Value转换成int出错");
        }
    }

    /// <summary>
    /// One-time setup on first open: type labels, flag arrays, the twenty grid items, the level
    /// marker, then listener registration.
    /// </summary>
    void InitAtAwake()
    {
        if (m_IsInitedAtAwake)
        {
            return;
        }


        // Type labels are looked up by position, so WarsPartType ids are used as 0, 1, 2 and so
        // on.
        for (int i = 0; i < m_TypeNames.Length; i++)
        {
            m_TypeNames[i].text = Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.WarsPartTypeCfg>(NorneDor.CfgType.WarsPartType, i).Name;
        }

        // Four part types times five sets gives twenty slots.
        int totalPartCount = 4 * 5;
        m_InstalledPartsBool = new bool[totalPartCount];
        m_DevelopedPartsBool = new bool[totalPartCount];


        m_AllPartItems = new RectTransform[totalPartCount];

        m_ItemGrid.constraintCount = 4;

        Transform oneItemTrans = null;
        // Items are added in grid order, and with four columns item i lands at column i % 4 and
        // row i / 4, so columns are types and rows are sets.
        for (int i = 0; i < totalPartCount; i++)
        {
            GameObject newShipPartItem = Instantiate(m_ShipPartItemPrefab);
            newShipPartItem.transform.SetParent(m_ShipItemParent);
            newShipPartItem.transform.SetAsLastSibling();
            newShipPartItem.SetActive(true);
            Singleton<CommonFunc>.Instance.NormalizeTrans(newShipPartItem.transform as RectTransform);


            if (oneItemTrans == null)
            {
                oneItemTrans = newShipPartItem.transform;
            }

            // The grid position is mapped to a slot index: for i = 6, typeIndex = 2 and lineIndex
            // = 1, so index = 11, which is type 2 set 1.
            int typeIndex = i % 4;
            int lineIndex = (i - typeIndex) / 4;
            int index = typeIndex * 5 + lineIndex;
            newShipPartItem.name = "PartItem" + index.ToString();

            m_AllPartItems[index] = newShipPartItem.GetComponent<RectTransform>();


            // Only the first created item's ClickBK is taken, and only when no object was
            // assigned.
            if (m_AShipPartObj == null)
            {
                m_AShipPartObj = newShipPartItem.transform.Find("ClickBK").gameObject;
            }

        }

		// The marker goes under the first created item, the top-left slot (type 0, set 0);
		// rotation and scale are reset because reparenting keeps world values.
		m_LevelTrans.SetParent(oneItemTrans);
        m_LevelTrans.SetAsLastSibling();
        m_LevelTrans.localScale = Vector3.one;
        m_LevelTrans.localEulerAngles = Vector3.zero;
        m_LevelTrans.anchoredPosition = new Vector2(-381.4f, -7.8f);



        // Listeners are added here, inside the one-time block, so each handler is attached once;
        // OnDestroy removes them.
        AddDelegate();
        m_IsInitedAtAwake = true;
    }



    /// <summary>
    /// Rebuilds the sorted property list from the current class's non-skill parts and labels the
    /// left rows; only the open path of InitShow calls it, and Init(false) refreshes reuse the list
    /// from the last open.
    /// </summary>
    void ShowLeftProperties()
    {
        m_PropertyIdSortList.Clear();
        List<NorneDor.WarsPartCfg> tempCfgList = Singleton<NorneDor.CfgMgr>.Instance.GetFromMultipleDic<NorneDor.WarsPartCfg>(NorneDor.CfgType.WarsPart, m_CurShipClass);
        for (int i = 0; i < tempCfgList.Count; i++)
        {
            // The Exists check skips duplicates, so a property shared by several parts gets one
            // row.
            if (!tempCfgList[i].IsSkill && !m_PropertyIdSortList.Exists(delegate (int t) { return t == tempCfgList[i].PropertyType; }))
            {
                m_PropertyIdSortList.Add(tempCfgList[i].PropertyType);
            }
        }
        m_PropertyIdSortList.Sort();


        //显示部分属性的名字
        for (int i = 0; i < m_PropertyNameList.Length; i++)
        {
            // Extra label rows beyond the property count are hidden; properties beyond the label
            // count are not shown.
            if (i < m_PropertyIdSortList.Count)
            {
                m_PropertyNameList[i].transform.parent.parent.gameObject.SetActive(true);
                m_PropertyNameList[i].text = Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.WarsPropertyCfg>(NorneDor.CfgType.WarsProperty, m_PropertyIdSortList[i]).PropertyName;
            }
            else
            {
                m_PropertyNameList[i].transform.parent.parent.gameObject.SetActive(false);
            }

        }
    }


    /// <summary>
    /// Wires every button and the three server reply events to this panel; RemoveDelegate mirrors
    /// it entry for entry.
    /// </summary>
    void AddDelegate()
    {
        // The return button uses the silent click because OnClickReturn plays its own sound.
        UGUIListener.Get(m_ReturnObj).onClickNoSound = OnClickReturn;

        for (int i = 0; i < m_AllPartItems.Length; i++)
        {
            // Every slot shares one handler; OnClickPartIcon tells slots apart by the PartBoxInfo
            // attached to the clicked object.
            UGUIListener.Get(m_AllPartItems[i].Find("ClickBK").gameObject).onClick = OnClickPartIcon;
        }

        UGUIListener.Get(m_InstallPartCancel).onClick = OnClickInstallPartCancel;
        UGUIListener.Get(m_InstallPartClose).onClick = OnClickInstallPartCancel;
        UGUIListener.Get(m_InstallPartConfirm).onClick = OnClickInstallPartConfirm;
        UGUIListener.Get(m_PartInfoOtherBK).onClick = OnClickPartInfoOtherBK;

        UGUIListener.Get(m_GoldExpExchangeBtn).onClick = OnClickGoldExpExchangeBtn;
        UGUIListener.Get(m_ExchangeExpsClose).onClick = OnClickExchangeExpsClose;
        UGUIListener.Get(m_ExchangeExpsMinus1).onClick = OnClickExchangeExpsMinus1;
        UGUIListener.Get(m_ExchangeExpsAdd1).onClick = OnClickExchangeExpsAdd1;
        UGUIListener.Get(m_ExchangeExpsMinus10).onClick = OnClickExchangeExpsMinus10;
        UGUIListener.Get(m_ExchangeExpsAdd10).onClick = OnClickExchangeExpsAdd10;
        UGUIListener.Get(m_ExchangeExpsMin).onClick = OnClickExchangeExpsMin;
        UGUIListener.Get(m_ExchangeExpsMax).onClick = OnClickExchangeExpsMax;

        // Cancel and close both lead to the same handler, which only hides the exchange box.
        UGUIListener.Get(m_ExchangeExpsCancel).onClick = OnClickExchangeExpsClose;
        UGUIListener.Get(m_ExchangeExpsConfirm).onClick = OnClickExchangeExpsConfirm;


        UGUIListener.Get(m_DevelopPartClose).onClick = OnClickDevelopPartClose;
        UGUIListener.Get(m_DevelopPartCancel).onClick = OnClickDevelopPartClose;
        UGUIListener.Get(m_DevelopPartConfirm).onClick = OnClickDevelopPartConfirm;

        EventClass.AddListener(SToCEventCode.ANS_PlayerWarsInfoChg, _receivePlayerWarsInfoChg);
        EventClass.AddListener(SToCEventCode.ANS_UnlockParts, _receiveUnlockParts);
        EventClass.AddListener(SToCEventCode.ANS_ExchangeExp, _receiveExchangeExp);

        UGUIListener.Get(m_FastGoldBtn).onClick = OnClickFastGoldBtn;
        UGUIListener.Get(m_FastSilverBtn).onClick = OnClickFastSilverBtn;

        for (int i = 0; i < m_SkillSmallIcons.Length; i++)
        {
            UGUIListener.Get(m_SkillSmallIcons[i].gameObject).onClick = OnClickSkillIcon;
        }
        for (int i = 0; i < m_SkillBigIcons.Length; i++)
        {
            UGUIListener.Get(m_SkillBigIcons[i].gameObject).onClick = OnClickSkillIcon;
        }
        UGUIListener.Get(m_SkillInfoBoxMask).onClick = OnClickSkillInfoBoxMask;

    }

    /// <summary>
    /// Clears every click handler set by AddDelegate and unregisters the three server events.
    /// </summary>
    private void RemoveDelegate()
    {
        UGUIListener.Get(m_ReturnObj).onClickNoSound = null;

        for (int i = 0; i < m_AllPartItems.Length; i++)
        {
            UGUIListener.Get(m_AllPartItems[i].Find("ClickBK").gameObject).onClick = null;
        }

        UGUIListener.Get(m_InstallPartCancel).onClick = null;
        UGUIListener.Get(m_InstallPartClose).onClick = null;
        UGUIListener.Get(m_InstallPartConfirm).onClick = null;
        UGUIListener.Get(m_PartInfoOtherBK).onClick = null;

        UGUIListener.Get(m_GoldExpExchangeBtn).onClick = null;
        UGUIListener.Get(m_ExchangeExpsClose).onClick = null;
        UGUIListener.Get(m_ExchangeExpsMinus1).onClick = null;
        UGUIListener.Get(m_ExchangeExpsAdd1).onClick = null;
        UGUIListener.Get(m_ExchangeExpsMinus10).onClick = null;
        UGUIListener.Get(m_ExchangeExpsAdd10).onClick = null;
        UGUIListener.Get(m_ExchangeExpsMin).onClick = null;
        UGUIListener.Get(m_ExchangeExpsMax).onClick = null;

        UGUIListener.Get(m_ExchangeExpsCancel).onClick = null;
        UGUIListener.Get(m_ExchangeExpsConfirm).onClick = null;


        UGUIListener.Get(m_DevelopPartClose).onClick = null;
        UGUIListener.Get(m_DevelopPartCancel).onClick = null;
        UGUIListener.Get(m_DevelopPartConfirm).onClick = null;

        EventClass.RemoveListener(SToCEventCode.ANS_PlayerWarsInfoChg, _receivePlayerWarsInfoChg);
        EventClass.RemoveListener(SToCEventCode.ANS_UnlockParts, _receiveUnlockParts);
        EventClass.RemoveListener(SToCEventCode.ANS_ExchangeExp, _receiveExchangeExp);

        UGUIListener.Get(m_FastGoldBtn).onClick = null;
        UGUIListener.Get(m_FastSilverBtn).onClick = null;

        for (int i = 0; i < m_SkillSmallIcons.Length; i++)
        {
            UGUIListener.Get(m_SkillSmallIcons[i].gameObject).onClick = null;
        }
        for (int i = 0; i < m_SkillBigIcons.Length; i++)
        {
            UGUIListener.Get(m_SkillBigIcons[i].gameObject).onClick = null;
        }
        UGUIListener.Get(m_SkillInfoBoxMask).onClick = null;
    }

    void OnDestroy()
    {
        RemoveDelegate();
    }

    /// <summary>
    /// Each show runs a full Init(true), so the panel is rebuilt from current player data on every
    /// open; hiding only deactivates it.
    /// </summary>
    public override void SetVisible(bool isVisible)
    {
        if (isVisible)
        {
            gameObject.SetActive(true);
            Init(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The order is required: the arrays from InitAtAwake must exist before InitData fills the
    /// flags, and InitShow draws from those flags.
    /// </summary>
    void Init(bool isFromPanelOpen)
    {
        InitAtAwake();
        InitData();
        InitShow(isFromPanelOpen);
    }

    /// <summary>
    /// Ties the panel to the ship class of the selected dock ship and reloads its experience and
    /// part flags.
    /// </summary>
    void InitData()
    {
        m_CurShipClass = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].shipClass;

        m_CurClassShipExp = Wars_Values.p_data.UnLockTechDic[m_CurShipClass].Exp;

        UpdatePartsBool();
    }

    /// <summary>
    /// Redraws everything; isFromPanelOpen also resets scroll positions, rebuilds the property list
    /// and refreshes the ship card, which other refreshes leave as they are.
    /// </summary>
    void InitShow(bool isFromPanelOpen)
    {
        // All slots are hidden first, and ShowPartItems shows only those with a config, so slots
        // the class has no part for stay empty.
        ResetPartsShow();
        if (isFromPanelOpen)
        {
            // A normalized position of 1 scrolls both lists to the top.
            m_LeftScrollRect.verticalNormalizedPosition = 1;
            m_RightScrollRect.verticalNormalizedPosition = 1;
            ShowLeftProperties();
        }

        m_GoldExpValue.text = Wars_Values.p_data.p_goldExp.ToString();
        m_GoldValue.text = Wars_Values.p_data.p_moneyG.ToString();
        m_SilverValue.text = Wars_Values.p_data.p_moneyN.ToString();

        int shipClassType = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].shipClass;
        Wars_ObjectData shipInfoTemp = Wars_Values.ShipInfo(shipClassType);

        // Skill icons read m_InstalledPartsBool, which InitData has already filled.
        ShowPartSkills();


        m_IsGoldShip = (shipInfoTemp.commonType == Wars_ObjectData.CommonType.Premium) ? true : false;

        if (isFromPanelOpen)
        {
            // Premium ships hide the class experience display, because their parts use gold
            // experience.
            m_ShipExpValueText.transform.parent.gameObject.SetActive(!m_IsGoldShip);


            m_ClassShipTrans.Find("GoldShip").gameObject.SetActive(m_IsGoldShip);
            m_ClassShipTrans.Find("ShipMod").GetComponent<RawImage>().texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Ship, shipInfoTemp.objectIcon) as Texture;
            m_ClassShipTrans.Find("ClassName").GetComponent<Text>().text = Wars_Values.typesShipNameDic[shipClassType];
            m_ClassShipTrans.Find("Year").GetComponent<Text>().text = shipInfoTemp.year.ToString();
            int shipTypeIndex = (int)shipInfoTemp.type;
            // The ship type enum is used minus one as the sprite index.
            m_ClassShipTrans.Find("ShipType").GetComponent<Image>().sprite = m_ShipTypesImageList[shipTypeIndex - 1].sprite;
        }


        if (!m_IsGoldShip)
        {
            m_ShipExpValueText.text = Wars_Values.p_data.UnLockTechDic[shipClassType].Exp.ToString();
        }




        // Cleared by ShowPartItems as soon as any part is found uninstalled.
        bool isTopShip = true;

        List<NorneDor.WarsPartCfg> curClassAllPartCfgs = Singleton<NorneDor.CfgMgr>.Instance.GetFromMultipleDic<NorneDor.WarsPartCfg>(NorneDor.CfgType.WarsPart, m_CurShipClass);

        List<int> validPartIndexList = new List<int>();

        for (int i = 0; i < curClassAllPartCfgs.Count; i++)
        {
            // Slot index from the config: PartType 3 with PartSet 2 gives 17.
            int partIndex = curClassAllPartCfgs[i].PartType * 5 + curClassAllPartCfgs[i].PartSet;

            validPartIndexList.Add(partIndex);

            ShowPartItems(partIndex, curClassAllPartCfgs[i].PartType, curClassAllPartCfgs[i].PartSet, curClassAllPartCfgs[i], ref isTopShip);


            // The left value labels are rewritten on each pass of the part loop; the text depends
            // only on the class and property, so the final result is the same.
            for (int j = 0; j < m_PropertyIdSortList.Count; j++)
            {
                int propertyType = m_PropertyIdSortList[j];

                if (Wars_Values.p_data.shipsPartPropertyDic.ContainsKey(m_CurShipClass)
                    && Wars_Values.p_data.shipsPartPropertyDic[m_CurShipClass].ContainsKey(propertyType))
                {
                    // Positive values get a "+", so 5 shows as "+5%" and -3 as "-3%"; a value of 0
                    // or below the 0.0001 cutoff gets no sign.
                    string beforeStr = (Wars_Values.p_data.shipsPartPropertyDic[m_CurShipClass][propertyType] > 0.0001f) ? "+" : string.Empty;
                    m_PropertyValueList[j].text = beforeStr + Wars_Values.p_data.shipsPartPropertyDic[m_CurShipClass][propertyType].ToString() + "%";
                    m_PropertyValueList[j].color = m_OtherColor;
                }
                else
                {
                    // A missing class or property entry reads "0" in white.
                    m_PropertyValueList[j].text = "0";
                    m_PropertyValueList[j].color = m_WhiteColor;
                }
            }
        }

        // The list of configured slot indexes is passed by ref; the callee clears it and sets the
        // caller's variable to null.
        ShowShipInstalledLevel(ref validPartIndexList);
    }

    /// <summary>
    /// Draws one slot from its config and the two flag arrays, then attaches a PartBoxInfo to
    /// ClickBK for the click handler.
    /// </summary>
    void ShowPartItems(int partIndex, int type, int line, NorneDor.WarsPartCfg curPartCfg, ref bool isTopShip)
    {
        Transform itemTrans = m_AllPartItems[partIndex];

        // Undoes the hide from ResetPartsShow for slots that have a config.
        itemTrans.GetChild(0).gameObject.SetActive(true);

        itemTrans.Find("ClickBK/Icon").GetComponent<RawImage>().texture = Wars_Values.LoadObject(LoadAssetType.icons, curPartCfg.Icon) as Texture;



        bool isInstalled = m_InstalledPartsBool[partIndex];

        itemTrans.Find("ClickBK/Installed").gameObject.SetActive(isInstalled);

        Text nameText = itemTrans.Find("ClickBK/Name").GetComponent<Text>();
        nameText.text = curPartCfg.PartName;
        nameText.color = isInstalled ? this.m_OtherColor : this.m_BlackColor;


        // Installed slots show only the installed mark; the others are masked and show either a
        // lock or a progress bar.
        if (isInstalled)
        {
            itemTrans.Find("ClickBK/Installed").gameObject.SetActive(true);
            itemTrans.Find("ClickBK/Lock").gameObject.SetActive(false);
            itemTrans.Find("ClickBK/Mask").gameObject.SetActive(false);
            itemTrans.Find("ClickBK/JinDu").gameObject.SetActive(false);
        }
        else
        {
            if (isTopShip)
            {
                isTopShip = false;
            }

            itemTrans.Find("ClickBK/Installed").gameObject.SetActive(false);
            itemTrans.Find("ClickBK/Mask").gameObject.SetActive(true);

            // Developed but not installed: the mask shows with neither lock nor progress bar.
            if (m_DevelopedPartsBool[partIndex])
            {
                itemTrans.Find("ClickBK/Lock").gameObject.SetActive(false);
                itemTrans.Find("ClickBK/JinDu").gameObject.SetActive(false);
            }
            else
            {
                // Same rule as IsUpAllDeveloped: every lower set of this type must be developed;
                // set 0 never needs any.
                bool isAllDeveloped = true;
                if (partIndex != type * 5)
                {
                    for (int j = type * 5; j < partIndex; j++)
                    {
                        if (!m_DevelopedPartsBool[j])
                        {
                            isAllDeveloped = false;
                            break;
                        }
                    }
                }

                // Blocked parts show a lock; developable parts show progress toward their develop
                // cost.
                if (!isAllDeveloped)
                {
                    itemTrans.Find("ClickBK/Lock").gameObject.SetActive(true);
                    itemTrans.Find("ClickBK/JinDu").gameObject.SetActive(false);
                }
                else
                {
                    itemTrans.Find("ClickBK/Lock").gameObject.SetActive(false);
                    itemTrans.Find("ClickBK/JinDu").gameObject.SetActive(true);

                    // Premium ships measure progress against the player's gold experience, others
                    // against this class's experience.
                    int curCostExp = m_IsGoldShip ? Wars_Values.p_data.p_goldExp : Wars_Values.p_data.UnLockTechDic[m_CurShipClass].Exp;

                    // With 30 experience and a cost of 120 the bar fills to 0.25 and reads
                    // "30/120"; at 120 or more it is full and reads "Max", and a cost of 0 always
                    // lands here when experience is not negative.
                    if (curCostExp >= curPartCfg.DevelopExp)
                    {
                        itemTrans.Find("ClickBK/JinDu/Image").GetComponent<Image>().fillAmount = 1f;
                        itemTrans.Find("ClickBK/JinDu/Text").GetComponent<Text>().text = "Max";
                    }
                    else
                    {
                        itemTrans.Find("ClickBK/JinDu/Image").GetComponent<Image>().fillAmount = (float)curCostExp / (float)curPartCfg.DevelopExp;
                        itemTrans.Find("ClickBK/JinDu/Text").GetComponent<Text>().text = curCostExp.ToString() + "/" + curPartCfg.DevelopExp;
                    }
                }
            }

        }

        // The click handler reads this back through UIContext.Get, so the install state it sees is
        // the one from the last redraw.
        PartBoxInfo clickPartBoxInfo = new PartBoxInfo();
        clickPartBoxInfo.isInstalled = isInstalled;
        clickPartBoxInfo.partCfg = curPartCfg;
        UIContext.Attach(itemTrans.Find("ClickBK").gameObject, clickPartBoxInfo);
    }



    /// <summary>
    /// Shows the installed-level badge by loading the sprite named "InstalledLevel/&lt;level&gt;"
    /// from the hidden holder.
    /// </summary>
    void ShowShipInstalledLevel(ref List<int> partIndexList)
    {
        int level = FindShipInstalledLevel(ref partIndexList);
        string installedLevelObjName = "InstalledLevel/" + level.ToString();
        m_InstalledLevelImage.sprite = m_NotShowTrans.Find(installedLevelObjName).GetComponent<Image>().sprite;
    }


    /// <summary>
    /// Counts how many set rows, from set 0 up, have all their configured parts installed, and
    /// returns 5 once the run reaches the last row that has any parts.
    /// </summary>
    int FindShipInstalledLevel(ref List<int> partIndexList)
    {
        int retValue = 0;

        // hasPartList[s] is true when the class has at least one part in set s.
        bool[] hasPartList = new bool[5];
        for (int i = 0; i < 5; i++)
        {
            hasPartList[i] = partIndexList.Exists(delegate (int t) { return t % 5 == i; });
        }


        // fullList[s] is true when every configured part in set s is installed; slots without a
        // config do not count against it.
        bool[] fullList = new bool[5];
        for (int beginTra = 0; beginTra < 5; beginTra++)
        {
            bool isFull = true;
            for (int beginType = 0; beginType < 4; beginType++)
            {
                int index = beginType * 5 + beginTra;
                if (!m_InstalledPartsBool[index])
                {
                    if (partIndexList.Contains(index))
                    {
                        isFull = false;
                        break;
                    }
                }
            }
            fullList[beginTra] = isFull;
        }

        // Walks rows from set 0 and stops at the first row that is missing or not full; if sets
        // 0-2 are configured and all installed, then at i = 2 set 3 has no parts, so the result is
        // 5.
        for (int i = 0; i < hasPartList.Length; i++)
        {
            if (hasPartList[i] && fullList[i])
            {
                // When the next row has no parts, or at the last row, the level jumps to 5 instead
                // of i + 1; if set 1 is not full, the loop breaks there and the level stays 1.
                if (i + 1 < 5 && !hasPartList[i + 1])
                {
                    retValue = 5;
                }
                else
                {
                    retValue = i + 1;
                }
            }
            else
            {
                break;
            }
        }

        // Because the list is passed by ref, this empties the caller's list and leaves the
        // caller's variable null.
        partIndexList.Clear();
        partIndexList = null;

        return retValue;
    }

    /// <summary>
    /// Hides the first child of every slot so that ShowPartItems can reveal only the configured
    /// ones.
    /// </summary>
    void ResetPartsShow()
    {
        for (int i = 0; i < m_AllPartItems.Length; i++)
        {
            m_AllPartItems[i].transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Expands the class's per-type bit masks into the two flag arrays: bit j of entry i becomes
    /// slot i * 5 + j.
    /// </summary>
    void UpdatePartsBool()
    {
        // Both arrays are cleared first, so slots that get no bit read stay false.
        int loop = 20;
        for (int i = 0; i < loop; i++)
        {
            m_InstalledPartsBool[i] = false;
            m_DevelopedPartsBool[i] = false;
        }

        // With no tech entry for the class, an error is logged and every part reads as not
        // developed and not installed.
        if (Wars_Values.p_data.UnLockTechDic.ContainsKey(m_CurShipClass))
        {
            PlayerData.TechInfo testValue = Wars_Values.p_data.UnLockTechDic[m_CurShipClass];
            // Any exception while reading stops the filling, and entries not yet reached stay
            // false.
            try
            {
                for (int i = 0; i < testValue.installPart.Count; i++)
                {
                    GamePlayUtility.BitFlagObject installFlag = new GamePlayUtility.BitFlagObject(testValue.installPart[i]);
                    for (int j = 0; j < 5; j++)
                    {
                        // A mask with bits 0 and 2 set in entry 1 marks slots 5 and 7 as
                        // installed.
                        m_InstalledPartsBool[i * 5 + j] = installFlag.GetBitStatus(j);
                    }
                }

                for (int i = 0; i < testValue.installPart.Count; i++)
                {
                    GamePlayUtility.BitFlagObject developFlag = new GamePlayUtility.BitFlagObject(testValue.developPart[i]);
                    for (int j = 0; j < 5; j++)
                    {
                        m_DevelopedPartsBool[i * 5 + j] = developFlag.GetBitStatus(j);
                    }
                }
            }
            catch
            {

            }
        }
        else
        {
            DebugHandler.LogError("错误:Wars_Values.p_data.UnLockTechDic中无" + m_CurShipClass + "这项");
        }
    }


    /// <summary>
    /// Leaves for the main menu and plays the click sound itself, since this button was wired with
    /// the silent click.
    /// </summary>
    void OnClickReturn(GameObject obj)
    {
        SetVisible(false);
        UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").SetVisible(true);

        SourceManager2.ins.PlayAudioSound("Click2");
    }

    /// <summary>
    /// Chooses a box from the slot's state: installed opens the info box; developed opens install
    /// if every lower set is installed, else info with the install tip; undeveloped opens develop
    /// if every lower set is developed, else info with the develop tip.
    /// </summary>
    void OnClickPartIcon(GameObject obj)
    {
        PartBoxInfo clickPartBoxInfo = UIContext.Get<PartBoxInfo>(obj);

        bool isInstalled = clickPartBoxInfo.isInstalled;

        if (isInstalled)
        {
            ShowPartInfoBox(clickPartBoxInfo.partCfg, false, false);

        }
        else
        {
            int whichType = clickPartBoxInfo.partCfg.PartType;
            // The index is rebuilt from the config rather than taken from the slot, so it must
            // agree with the PartType * 5 + PartSet layout.
            int curPartIndex = whichType * 5 + clickPartBoxInfo.partCfg.PartSet;

            if (m_DevelopedPartsBool[curPartIndex])
            {
                bool isUpAllInstalled = IsUpAllInstalled(whichType, curPartIndex);

                if (isUpAllInstalled)
                {
                    ShowInstallPartBox(clickPartBoxInfo.partCfg);
                }
                else
                {
                    ShowPartInfoBox(clickPartBoxInfo.partCfg, false, true);
                }

            }
            else
            {
                bool isUpAllDeveloped = IsUpAllDeveloped(whichType, curPartIndex);
                if (isUpAllDeveloped)
                {
                    ShowDevelopPartBox(clickPartBoxInfo.partCfg);
                }
                else
                {
                    ShowPartInfoBox(clickPartBoxInfo.partCfg, true, false);
                }
            }

        }
    }

    /// <summary>
    /// True when every lower set of the same type is installed; for type 2 set 3 (index 13) it
    /// checks slots 10, 11 and 12, and set 0 always passes.
    /// </summary>
    bool IsUpAllInstalled(int whichType, int curPartIndex)
    {
        bool isUpAllInstalled = true;
        if (curPartIndex != whichType * 5)
        {
            for (int i = whichType * 5; i < curPartIndex; i++)
            {
                if (!m_InstalledPartsBool[i])
                {
                    isUpAllInstalled = false;
                    break;
                }
            }
        }

        return isUpAllInstalled;
    }

    /// <summary>
    /// Same check as IsUpAllInstalled against the developed flags.
    /// </summary>
    bool IsUpAllDeveloped(int whichType, int curPartIndex)
    {
        bool isUpAllDeveloped = true;
        if (curPartIndex != whichType * 5)
        {
            for (int i = whichType * 5; i < curPartIndex; i++)
            {
                if (!m_DevelopedPartsBool[i])
                {
                    isUpAllDeveloped = false;
                    break;
                }
            }
        }

        return isUpAllDeveloped;
    }


    //Install*******************

    void ShowInstallPartBox(NorneDor.WarsPartCfg partCfg)
    {
        // Remembered so the confirm button and the unlock reply know which part to act on.
        m_CurSelectedPartCfg = partCfg;

        // Moves the box above the return panel before its contents are filled.
        ShowInstallPartBoxActive();

        m_InstallPartName.text = partCfg.PartName;
        m_InstallPartIcon.texture = Wars_Values.LoadObject(LoadAssetType.icons, partCfg.Icon) as Texture;

        NorneDor.WarsPropertyCfg tempCfg = Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.WarsPropertyCfg>(NorneDor.CfgType.WarsProperty, partCfg.PropertyType);
        m_InstallPartPropertyName.text = tempCfg.PropertyName;
        m_InstallPartDesc.text = partCfg.Desc;
        // The install price is always shown with the silver icon and the config's normal install
        // price.
        m_InstallPartMoneyIcon.sprite = m_InstallPartSilverIcon.sprite;
        m_InstallPartMoneyValue.text = partCfg.InstallNormalPrice.ToString();

    }

    void OnClickInstallPartCancel(GameObject obj)
    {
        HideInstallPartBox();
    }

    /// <summary>
    /// Requests an install (option 1) of the selected part; the reply arrives in
    /// _receiveUnlockParts, which closes the box and redraws.
    /// </summary>
    void OnClickInstallPartConfirm(GameObject obj)
    {
        MsgClass.Req_UnLockParts installPartInfo = new MsgClass.Req_UnLockParts()
        {
            classType = m_CurShipClass,
            partType = m_CurSelectedPartCfg.PartType,
            partSet = m_CurSelectedPartCfg.PartSet,
            option = 1
        };

        NetManager.Send(installPartInfo, CToSEventCode.REQ_UnLockParts);

        Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.UnLockParts);
    }



    //ItemInfo*******************


    void ShowPartInfoBox(NorneDor.WarsPartCfg partCfg, bool isShowDevelopBeforeTips, bool isShowInstallBeforeTips)
    {
        ShowPartInfoBoxActive();

        m_PartInfoName.text = partCfg.PartName;
        m_PartInfoIcon.texture = Wars_Values.LoadObject(LoadAssetType.icons, partCfg.Icon) as Texture;
        m_PartInfoDesc.text = partCfg.Desc;


        m_PartInfoDevelopBeforeTips.SetActive(isShowDevelopBeforeTips);
        m_PartInfoInstallBeforeTips.SetActive(isShowInstallBeforeTips);
    }

    void OnClickPartInfoOtherBK(GameObject obj)
    {
        HidePartInfoBox();
    }



    //GoldExpExchange*******************



    void OnClickGoldExpExchangeBtn(GameObject obj)
    {
        m_ExchangeExpsObj.SetActive(true);
        m_ExchangeExpsGoldValue = FindMaxCanExchangeCostGoldValue(0);
        m_ExchangeExpsCostValue.text = m_ExchangeExpsGoldValue.ToString();
        int exchangedValue = m_ExchangeExpsGoldValue * m_ExpExchangeRate;
        m_ExchangeExpsInput.text = exchangedValue.ToString();
    }

    void OnClickExchangeExpsClose(GameObject obj)
    {
        m_ExchangeExpsObj.SetActive(false);
    }

    /// <summary>
    /// Gives error 10120 when the amount is already 0; otherwise steps down by one, never below 0.
    /// </summary>
    void OnClickExchangeExpsMinus1(GameObject obj)
    {
        if (m_ExchangeExpsGoldValue == 0)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(10120);
            return;
        }

        m_ExchangeExpsGoldValue = ((m_ExchangeExpsGoldValue - 1) < 0) ? 0 : (m_ExchangeExpsGoldValue - 1);

        m_ExchangeExpsCostValue.text = m_ExchangeExpsGoldValue.ToString();
        int exchangedValue = m_ExchangeExpsGoldValue * m_ExpExchangeRate;
        m_ExchangeExpsInput.text = exchangedValue.ToString();
    }

    void OnClickExchangeExpsMinus10(GameObject obj)
    {
        if (m_ExchangeExpsGoldValue == 0)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(10120);
            return;
        }

        // Clamps at 0: from 3, minus 10 gives 0.
        m_ExchangeExpsGoldValue = ((m_ExchangeExpsGoldValue - 10) < 0) ? 0 : (m_ExchangeExpsGoldValue - 10);
        m_ExchangeExpsCostValue.text = m_ExchangeExpsGoldValue.ToString();
        int exchangedValue = m_ExchangeExpsGoldValue * m_ExpExchangeRate;
        m_ExchangeExpsInput.text = exchangedValue.ToString();
    }

    /// <summary>
    /// Steps up only when the new gold amount fits the player's gold and the new amount times the
    /// rate fits this class's experience; otherwise it gives error 10119 and leaves the amount
    /// unchanged.
    /// </summary>
    void OnClickExchangeExpsAdd1(GameObject obj)
    {
        if ((m_ExchangeExpsGoldValue + 1) > Wars_Values.p_data.p_moneyG)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(10119);
            return;
        }

        int totalCost = (m_ExchangeExpsGoldValue + 1) * m_ExpExchangeRate;
        if (totalCost > Wars_Values.p_data.UnLockTechDic[m_CurShipClass].Exp)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(10119);
            return;
        }

        m_ExchangeExpsGoldValue = m_ExchangeExpsGoldValue + 1;

        m_ExchangeExpsCostValue.text = m_ExchangeExpsGoldValue.ToString();

        m_ExchangeExpsInput.text = totalCost.ToString();
    }

    /// <summary>
    /// All or nothing: with a maximum of 9 and an amount of 5, adding 10 is refused with error
    /// 10119 instead of being clamped to 9.
    /// </summary>
    void OnClickExchangeExpsAdd10(GameObject obj)
    {
        int afterAddCost = 0;
        if ((m_ExchangeExpsGoldValue + 10) > Wars_Values.p_data.p_moneyG)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(10119);
            return;
        }
        int totalCost = (m_ExchangeExpsGoldValue + 10) * m_ExpExchangeRate;
        if (totalCost > Wars_Values.p_data.UnLockTechDic[m_CurShipClass].Exp)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(10119);
            return;
        }

        afterAddCost = m_ExchangeExpsGoldValue + 10;

        m_ExchangeExpsGoldValue = afterAddCost;
        m_ExchangeExpsCostValue.text = m_ExchangeExpsGoldValue.ToString();
        int exchangedValue = m_ExchangeExpsGoldValue * m_ExpExchangeRate;
        m_ExchangeExpsInput.text = exchangedValue.ToString();
    }

    /// <summary>
    /// Scans gold amounts upward from beginGoldValue up to the player's gold and keeps the last one
    /// whose amount times the rate fits this class's experience.
    /// </summary>
    private int FindMaxCanExchangeCostGoldValue(int beginGoldValue)
    {
        int goldValue = beginGoldValue;

        // With rate 10, class experience 95 and 20 gold, amounts 0 to 9 fit (90 at most) and 10
        // needs 100, so the scan stops and returns 9.
        for (int i = beginGoldValue; i <= Wars_Values.p_data.p_moneyG; i++)
        {

            // With a rate of 0 every amount fits, so the scan runs to the player's full gold.
            int totalCost = i * m_ExpExchangeRate;

            if (totalCost <= Wars_Values.p_data.UnLockTechDic[m_CurShipClass].Exp)
            {
                goldValue = i;
            }
            else
            {
                break;
            }
        }

        return goldValue;
    }

    /// <summary>
    /// Gives error 10120 when already at 0; otherwise resets the amount and both labels to 0.
    /// </summary>
    void OnClickExchangeExpsMin(GameObject obj)
    {
        if (m_ExchangeExpsGoldValue == 0)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(10120);
            return;
        }
        m_ExchangeExpsGoldValue = 0;

        m_ExchangeExpsCostValue.text = "0";
        m_ExchangeExpsInput.text = "0";
    }

    /// <summary>
    /// Recomputes the maximum from current data, and gives error 10119 if the amount is already
    /// there.
    /// </summary>
    void OnClickExchangeExpsMax(GameObject obj)
    {
        int maxCanExchangeGoldvalue = FindMaxCanExchangeCostGoldValue(0);
        if (maxCanExchangeGoldvalue == m_ExchangeExpsGoldValue)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(10119);
            return;
        }

        m_ExchangeExpsGoldValue = maxCanExchangeGoldvalue;

        m_ExchangeExpsCostValue.text = m_ExchangeExpsGoldValue.ToString();
        int exchangedValue = m_ExchangeExpsGoldValue * m_ExpExchangeRate;
        m_ExchangeExpsInput.text = exchangedValue.ToString();
    }

    /// <summary>
    /// An amount of 0 sends nothing; otherwise it requests amount times rate experience for this
    /// class and waits for _receiveExchangeExp.
    /// </summary>
    void OnClickExchangeExpsConfirm(GameObject obj)
    {
        if (m_ExchangeExpsGoldValue == 0)
        {
            return;
        }

        MsgClass.Req_ExchangeExp ExpInfo = new MsgClass.Req_ExchangeExp()
        {
            exp = m_ExchangeExpsGoldValue * m_ExpExchangeRate,
            shipClass = m_CurShipClass
        };

        NetManager.Send(ExpInfo, CToSEventCode.REQ_ExchangeExp, null);
    }


    //Develop*******************

    void ShowDevelopPartBox(NorneDor.WarsPartCfg partCfg)
    {
        m_CurSelectedPartCfg = partCfg;

        m_DevelopPartObj.SetActive(true);

        m_DevelopPartTitle.text = partCfg.PartName;
        m_DevelopPartIcon.texture = Wars_Values.LoadObject(LoadAssetType.icons, partCfg.Icon) as Texture;
        m_DevelopPartDesc.text = partCfg.Desc;
        m_NeedCostIcon.sprite = m_IsGoldShip ? m_NotShowTrans.Find("Exp/Gold").GetComponent<Image>().sprite : m_NotShowTrans.Find("Exp/Normal").GetComponent<Image>().sprite;
        m_NeedCostValue.text = partCfg.DevelopExp.ToString();

        // Premium ships never show the second cost line.
        if (m_IsGoldShip)
        {
            m_NowCostIcon2.transform.parent.gameObject.SetActive(false);

            if ((Wars_Values.p_data.p_goldExp - partCfg.DevelopExp) >= 0)
            {
                m_NowCostObj.SetActive(true);
                m_ExpLessTips.SetActive(false);
                m_NowCostIcon1.sprite = m_NotShowTrans.Find("Exp/Gold").GetComponent<Image>().sprite;
                m_NowCostValue1.text = partCfg.DevelopExp.ToString();
            }
            else
            {
                m_NowCostObj.SetActive(false);
                m_ExpLessTips.SetActive(true);
            }
        }
        else
        {
            // Class experience alone covers the cost, so one line shows the full cost with the
            // normal icon.
            if ((Wars_Values.p_data.UnLockTechDic[m_CurShipClass].Exp - partCfg.DevelopExp) >= 0)
            {
                m_NowCostObj.SetActive(true);
                m_ExpLessTips.SetActive(false);
                m_NowCostIcon2.transform.parent.gameObject.SetActive(false);
                m_NowCostIcon1.sprite = m_NotShowTrans.Find("Exp/Normal").GetComponent<Image>().sprite;
                m_NowCostValue1.text = partCfg.DevelopExp.ToString();
            }
            else if ((Wars_Values.p_data.UnLockTechDic[m_CurShipClass].Exp + Wars_Values.p_data.p_goldExp - partCfg.DevelopExp) >= 0)
            {
                m_NowCostObj.SetActive(true);
                m_ExpLessTips.SetActive(false);
                m_NowCostIcon2.transform.parent.gameObject.SetActive(true);
                m_NowCostIcon1.sprite = m_NotShowTrans.Find("Exp/Normal").GetComponent<Image>().sprite;
                m_NowCostValue1.text = Wars_Values.p_data.UnLockTechDic[m_CurShipClass].Exp.ToString();
                m_NowCostIcon2.sprite = m_NotShowTrans.Find("Exp/Gold").GetComponent<Image>().sprite;
                m_NowCostValue2.text = (partCfg.DevelopExp - Wars_Values.p_data.UnLockTechDic[m_CurShipClass].Exp).ToString();
            }
            else
            {
                m_NowCostObj.SetActive(false);
                m_ExpLessTips.SetActive(true);
            }
        }
    }

    void OnClickDevelopPartClose(GameObject obj)
    {
        m_DevelopPartObj.SetActive(false);
    }

    /// <summary>
    /// Requests development (option 0) of the selected part; the reply may chain straight into the
    /// install box.
    /// </summary>
    void OnClickDevelopPartConfirm(GameObject obj)
    {
        MsgClass.Req_UnLockParts installPartInfo = new MsgClass.Req_UnLockParts()
        {
            classType = m_CurShipClass,
            partType = m_CurSelectedPartCfg.PartType,
            partSet = m_CurSelectedPartCfg.PartSet,
            option = 0
        };
        NetManager.Send(installPartInfo, CToSEventCode.REQ_UnLockParts);

        Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.UnLockParts);
    }

    //Event*******************


    void _receivePlayerWarsInfoChg(SessionData sd)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        DebugHandler.Log("2015 ShipPartPanel._receivePlayerWarsInfoChg");
        MsgClass.Ans_PlayerWarsInfoChg temp = sd.getData<MsgClass.Ans_PlayerWarsInfoChg>();

        if (temp.goodsType == 16)
        {
            // Redraws with false, keeping the scroll positions and the property list from the last
            // open.
            Init(false);
            if (m_DevelopPartObj.activeSelf)
            {
                m_DevelopPartObj.SetActive(false);
            }

            if (m_InstallPartBox.activeSelf)
            {
                HideInstallPartBox();
            }
        }
    }

    /// <summary>
    /// Handles the develop or install result by option, shows the matching message, closes the box
    /// that is still open, redraws, and after a develop offers the install box right away.
    /// </summary>
    void _receiveUnlockParts(SessionData sd)
    {
        DebugHandler.Log("2202 ShipPartPanel._receiveUnlockParts");


        // Advances the message box opened when the request was sent.
        MessageBox.GotoNext(MessageBoxType.UnLockParts);
        MsgClass.Ans_UnlockParts unLockInfo = sd.getData<MsgClass.Ans_UnlockParts>();

        if (unLockInfo.option == 0)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(10111);

            if (m_DevelopPartObj.activeSelf)
            {
                m_DevelopPartObj.SetActive(false);
                SourceManager2.ins.PlayAudioSound("UI_Component_development");
            }
        }
        else if (unLockInfo.option == 1)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(10112);

            if (m_InstallPartBox.activeSelf)
            {
                HideInstallPartBox();
                SourceManager2.ins.PlayAudioSound("UI_Component_Installation");
            }
        }

        // Must run before the check below so m_InstalledPartsBool reflects the latest data.
        Init(false);


        // After a develop, if every lower set of the same type is installed, the install box opens
        // for the same part without another click.
        if (unLockInfo.option == 0)
        {
            int whichType = m_CurSelectedPartCfg.PartType;
            int curPartIndex = whichType * 5 + m_CurSelectedPartCfg.PartSet;

            bool isUpAllInstalled = IsUpAllInstalled(whichType, curPartIndex);

            if (isUpAllInstalled)
            {
                ShowInstallPartBox(m_CurSelectedPartCfg);
            }
        }



    }

    /// <summary>
    /// Applies the exchange locally by subtracting the box's current amount times the rate from
    /// class experience, so the amount must still be the one that was sent; then it closes the box
    /// and redraws.
    /// </summary>
    void _receiveExchangeExp(SessionData sd)
    {
        DebugHandler.Log("2203 ShipPartPanel._receiveExchangeExp");
        Wars_Values.p_data.UnLockTechDic[m_CurShipClass].Exp -= m_ExchangeExpsGoldValue * m_ExpExchangeRate;

        m_ExchangeExpsObj.SetActive(false);

        Init(false);
    }



    /// <summary>
    /// Returns the first part slot's click area, or the object assigned in the inspector.
    /// </summary>
    public GameObject GetAShipPartObj()
    {
        return m_AShipPartObj;
    }

    void OnClickFastGoldBtn(GameObject obj)
    {

        // Opens the store's quick gold purchase and passes this panel to it.
        UIManager.ins.GetCompByName<GameStorePanel>("GameStorePanel").FastBuyGold(this);

    }
    void OnClickFastSilverBtn(GameObject obj)
    {

    }

    /// <summary>
    /// Lifts the info box out of this panel to become the sibling right after the ReturnPanel, so
    /// it draws above it; the old parent and index are saved first for HidePartInfoBox.
    /// </summary>
    void ShowPartInfoBoxActive()
    {
        m_PartInfoBox.SetActive(true);
        m_PartInfoBoxParentTrans = m_PartInfoBox.transform.parent;
        m_PartInfoBoxShowIndex = m_PartInfoBox.transform.GetSiblingIndex();

        Transform parentPanel = UIManager.ins.GetCompByName<ReturnPanel>("ReturnPanel").transform;
        m_PartInfoBox.transform.SetParent(parentPanel.parent);
        m_PartInfoBox.transform.SetSiblingIndex(parentPanel.GetSiblingIndex() + 1);

        // Reparenting keeps world values, so local rotation and scale are reset.
        m_PartInfoBox.transform.localEulerAngles = Vector3.zero;
        m_PartInfoBox.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Returns the box to its saved place; Show must have run first, because the saved parent is
    /// only set there.
    /// </summary>
    void HidePartInfoBox()
    {
        m_PartInfoBox.transform.SetParent(m_PartInfoBoxParentTrans);
        m_PartInfoBox.transform.SetSiblingIndex(m_PartInfoBoxShowIndex);
        m_PartInfoBox.transform.localEulerAngles = Vector3.zero;
        m_PartInfoBox.transform.localScale = Vector3.one;

        m_PartInfoBox.SetActive(false);
    }

    /// <summary>
    /// Same lift above the ReturnPanel as the info box, with its own saved parent and index.
    /// </summary>
    void ShowInstallPartBoxActive()
    {
        m_InstallPartBox.SetActive(true);
        m_InstallPartBoxParentTrans = m_InstallPartBox.transform.parent;
        m_InstallPartBoxShowIndex = m_InstallPartBox.transform.GetSiblingIndex();

        Transform parentPanel = UIManager.ins.GetCompByName<ReturnPanel>("ReturnPanel").transform;
        m_InstallPartBox.transform.SetParent(parentPanel.parent);
        m_InstallPartBox.transform.SetSiblingIndex(parentPanel.GetSiblingIndex() + 1);

        m_InstallPartBox.transform.localEulerAngles = Vector3.zero;
        m_InstallPartBox.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Puts the install box back where ShowInstallPartBoxActive found it and hides it.
    /// </summary>
    void HideInstallPartBox()
    {
        m_InstallPartBox.transform.SetParent(m_InstallPartBoxParentTrans);
        m_InstallPartBox.transform.SetSiblingIndex(m_InstallPartBoxShowIndex);
        m_InstallPartBox.transform.localEulerAngles = Vector3.zero;
        m_InstallPartBox.transform.localScale = Vector3.one;

        m_InstallPartBox.SetActive(false);
    }

    /// <summary>
    /// Shows the class's skill parts as icons: 1 to 4 use the small group, 5 to 8 the big group,
    /// and any more log an error and show only the first 8.
    /// </summary>
    void ShowPartSkills()
    {
        m_SkillSmallObj.SetActive(false);
        m_SkillBigObj.SetActive(false);

        for (int i = 0; i < m_SkillSmallIcons.Length; i++)
        {
            m_SkillSmallIcons[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < m_SkillBigIcons.Length; i++)
        {
            m_SkillBigIcons[i].gameObject.SetActive(false);
        }

        List<NorneDor.WarsPartCfg> skillCfgList = new List<NorneDor.WarsPartCfg>();
        List<NorneDor.WarsPartCfg> curClassAllPartCfgs = Singleton<NorneDor.CfgMgr>.Instance.GetFromMultipleDic<NorneDor.WarsPartCfg>(NorneDor.CfgType.WarsPart, m_CurShipClass);
        for (int i = 0; i < curClassAllPartCfgs.Count; i++)
        {
            if (curClassAllPartCfgs[i].IsSkill)
            {
                skillCfgList.Add(curClassAllPartCfgs[i]);
            }
        }

        if (skillCfgList.Count > 8)
        {
            Debug.LogError("错误:技能数大于8");
        }

        if (skillCfgList.Count > 4)
        {
            m_SkillBigObj.SetActive(true);
            int showCountBig = skillCfgList.Count > 8 ? 8 : skillCfgList.Count;
            for (int i = 0; i < showCountBig; i++)
            {
                m_SkillBigIcons[i].gameObject.SetActive(true);
                try
                {
                    // PropertyValue of a skill part holds the skill id; if it does not parse, the
                    // error is logged and the icon stays visible with whatever texture it had.
                    int skillId = int.Parse(skillCfgList[i].PropertyValue);
                    // The config is attached so OnClickSkillIcon can read it back from the clicked
                    // icon.
                    UIContext.Attach(m_SkillBigIcons[i].gameObject, skillCfgList[i]);
                    string iconStr = Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.WarsSkillCfg>(NorneDor.CfgType.WarsSkill, skillId).Icon;
                    bool isInstall = m_InstalledPartsBool[skillCfgList[i].PartType * 5 + skillCfgList[i].PartSet];
                    // Uninstalled skill parts load the icon name with "gray" appended.
                    iconStr = isInstall ? iconStr : (iconStr + "gray");

                    m_SkillBigIcons[i].texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, iconStr) as Texture;
                }
                catch
                {
                    Debug.LogError("错误:PropertyValue" + skillCfgList[i].PropertyValue + "转换成int出错");
                }
            }
        }
        else if (skillCfgList.Count > 0)
        {
            m_SkillSmallObj.SetActive(true);
            for (int i = 0; i < skillCfgList.Count; i++)
            {
                // Small layout assumes at least four icons in m_SkillSmallIcons, since up to four
                // skills reach this loop.
                m_SkillSmallIcons[i].gameObject.SetActive(true);
                try
                {
                    int skillId = int.Parse(skillCfgList[i].PropertyValue);
                    UIContext.Attach(m_SkillSmallIcons[i].gameObject, skillCfgList[i]);
                    string iconStr = Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.WarsSkillCfg>(NorneDor.CfgType.WarsSkill, skillId).Icon;
                    bool isInstall = m_InstalledPartsBool[skillCfgList[i].PartType * 5 + skillCfgList[i].PartSet];
                    iconStr = isInstall ? iconStr : (iconStr + "gray");
                    m_SkillSmallIcons[i].texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, iconStr) as Texture;
                }
                catch
                {
                    Debug.LogError("错误:PropertyValue" + skillCfgList[i].PropertyValue + "转换成int出错");
                }
            }
        }



    }

    void OnClickSkillIcon(GameObject obj)
    {
        NorneDor.WarsPartCfg clickPartBoxInfo = UIContext.Get<NorneDor.WarsPartCfg>(obj);

        ShowSkillInfoBox(clickPartBoxInfo);
    }

    /// <summary>
    /// Shows the skill's icon, name and description; when the part is not installed the name gets a
    /// smaller red suffix made of stringsDic entry 415 and the part name.
    /// </summary>
    void ShowSkillInfoBox(NorneDor.WarsPartCfg curPartCfg)
    {
        m_SkillInfoBox.SetActive(true);

        int skillId = int.Parse(curPartCfg.PropertyValue);
        NorneDor.WarsSkillCfg skillCfg = Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.WarsSkillCfg>(NorneDor.CfgType.WarsSkill, skillId);
        m_SkillInfoIcon.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, skillCfg.Icon) as Texture;
        bool isInstall = m_InstalledPartsBool[curPartCfg.PartType * 5 + curPartCfg.PartSet];
        string txtTemp = skillCfg.SkillName;
        if (!isInstall)
        {
            txtTemp += "<size=28><color=#ff0000>(" + Wars_Values.stringsDic[415] + " " + curPartCfg.PartName + ")</color></size>";
        }
        m_SkillInfoName.text = txtTemp;
        m_SkillInfoDesc.text = skillCfg.SkillDesc;
    }

    /// <summary>
    /// Closing by the mask only hides the box; its contents are rewritten on the next open.
    /// </summary>
    void OnClickSkillInfoBoxMask(GameObject obj)
    {
        m_SkillInfoBox.SetActive(false);
    }



}
