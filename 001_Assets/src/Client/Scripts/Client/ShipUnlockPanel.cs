/*
 * Shows one ship class from the tech tree: its stats, the player's gold and silver, and an unlock
 * flow or a buy flow depending on whether the class is already unlocked. SetData stores the class
 * id, and SetVisible(true) then runs Init, which caches shipInfo before building buttons and
 * texts, so SetData must come first. Clicks open the unlock or buy window. Each window writes a
 * price and a remaining balance, and its confirm handler parses that balance text back before
 * sending a request through NetManager. Server replies come back through EventClass listeners,
 * which do nothing while the panel is inactive. m_UnLockType is shared between the
 * currency-selection handlers and the unlock confirm.
 */
using UnityEngine;
using UnityEngine.UI;
using NorneDor;


/// <summary>
/// UI panel built on BaseUIClass; it overrides SetVisible so that every show rebuilds the panel
/// from current player data.
/// </summary>
public class ShipUnlockPanel : BaseUIClass
{

    #region 公用 
    /// <summary>
    /// Message ids. Of these, NameIsEmptyMsg and IllegalNameMsg are passed to
    /// ErrorMessage.SetErrorMsg by the ship naming checks below.
    /// </summary>
    public const int BuyNewShipMsg = 2009;
    public const int NameIsEmptyMsg = 2130;
    public const int UseGoldMsg = 2147;
    public const int UseSilverMsg = 2148;
    public const int UseSilverBuyMsg = 2149;
    public const int CurGoldMsg = 2150;
    public const int CurSilverMsg = 2151;
    public const int CostMsg = 2152;
    public const int SurplusMsg = 2153;
    public const int UnlockMsg = 2154;
    public const int BuyMsg = 2155;
    public const int IllegalNameMsg = 2158;
    public const int ShipUnlockMsg = 2171;
    public const int ShipBuyMsg = 2172;
    public const int UnlockedMsg = 2173;
    public const int LockedMsg = 2174;
    public const int LowerLevelTipMsg = 2175;
    #endregion


    #region 页面上的物体 
    /* 顶部 */
    public GameObject m_ReturnBtn;
    public Text m_GoldValue;
    public Text m_SilverValue;

    /* 左侧 */
    public Text m_ShipClassName;
    /// <summary>
    /// InitShow writes indices 0 to 9 by fixed position, so a released ship needs at least ten
    /// entries here; the not-released branch loops over whatever length the array has.
    /// </summary>
    public Text[] m_ShipPropertyList; //0舰名     1耐久    2副炮  3高炮   4速度    5回转   6侦查  7稳定    8er  9eh
    public GameObject m_UnlockBtn;
    public GameObject m_BuyBtn;

    /*购买船的面板 */
    public GameObject m_BuyWinObj;
    public Text m_BuyWinTitle;
    public Text m_BuyWinNowHave;
    public Text m_BuyWinPrice;
    public Text m_BuyWinSurplus;
    public GameObject m_BuyWinCancel;
    public GameObject m_BuyWinClose;
    public GameObject m_BuyWinBuyBtn;

    /*解锁页面 */
    public GameObject m_UnlockWinObj;

    public Text m_UnlockWinTitle;
    public RectTransform m_UnlockGoldTrans;
    public GameObject m_UnlockSilverObj;
    public GameObject m_UnlockSilverTips;
    public Text m_UnlockWinPriceG;
    public Text m_UnlockWinSurplusG;
    public Text m_UnlockWinPriceNYuanText;
    public Text m_UnlockWinPriceNYuanValue;
    public Text m_UnlockWinSurplusN;
    public GameObject m_UnlockWinClose;
    public GameObject m_UnlockWinConfirmBtn;
    public RectTransform m_UnlockWinClickBkG;
    public RectTransform m_UnlockWinClickBkN;
    /* 解锁页面选择框 */
    public RectTransform m_UnlockSelectBkTrans;
    private float m_SelectBkLeftPosX = 204.5f;
    private float m_SelectBkRightPosX = 204.5f;
    public GameObject m_UnlockBtn_Gray;
    public Text m_Prompt;
    #endregion

    #region 类内部需要用到的数据
    /// <summary>
    /// Set only in InitData. Click handlers read it, so they depend on the panel having been shown
    /// through SetVisible(true) for the current m_ShipClass.
    /// </summary>
    private Wars_ObjectData shipInfo;
    /// <summary>
    /// Stays -1 until SetData is called. It is the key for every name, path, info and unlock lookup
    /// in this class.
    /// </summary>
    private int m_ShipClass = -1;                  //当前选中船的类型
    public int Get_m_ShipClass { get { return m_ShipClass; } }
    /// <summary>
    /// Sent as moneyType in the unlock request. It is set to 1 when a gold-capable unlock window
    /// opens and by the gold pick, and to 2 by the silver pick. The prompt-only branch leaves it
    /// unchanged, but its confirm button is hidden.
    /// </summary>
    private int m_UnLockType = 0;           //0默认值         2银币解锁         1金币解锁 
    private Color MWhiteColor = new Color(1, 1, 1, 1);              // 0xffffffff
    private Color MGrayColor = new Color(0.3765f, 0.3608f, 0.3608f, 1);              // 0x606060ff
    private float MCenterPosX = 184.98f;
    /// <summary>
    /// X position given to the gold price group each time the unlock window opens.
    /// </summary>
    private float MLeftPosX = -5.30f;
    #endregion




    #region 事件监听
    // Use this for initialization
    void Start()
    {
        // Start runs on the first activation only, so button and server bindings exist from that
        // point until OnDestroy, whether or not the panel is visible.
        AddDelegate();
    }

    /// <summary>
    /// 绑定按钮及服务器事件
    /// </summary>
    private void AddDelegate()
    {
        // Uses the no-sound variant because OnClickReturnBtn plays its own "Click2" sound.
        UGUIListener.Get(m_ReturnBtn).onClickNoSound = OnClickReturnBtn;

        UGUIListener.Get(m_UnlockBtn).onClick = OnClickUnlockBtn;
        UGUIListener.Get(m_BuyBtn).onClick = OnClickBuyBtn;

        UGUIListener.Get(m_UnlockWinClose).onClick = OnClickUnlockWinClose;
        UGUIListener.Get(m_UnlockWinConfirmBtn).onClick = OnClickUnlockWinConfirmBtn;
        UGUIListener.Get(m_UnlockWinClickBkG.gameObject).onClick = OnClickUnlockWinClickBkG;
        UGUIListener.Get(m_UnlockWinClickBkN.gameObject).onClick = OnClickUnlockWinClickBkN;

        UGUIListener.Get(m_BuyWinCancel).onClick = OnClickBuyWinCancel;
        UGUIListener.Get(m_BuyWinClose).onClick = OnClickBuyWinCancel;
        UGUIListener.Get(m_BuyWinBuyBtn).onClick = OnClickBuyWinBuyBtn;

        // These listeners live as long as the object rather than while it is visible, which is why
        // each handler first checks activeSelf.
        EventClass.AddListener(SToCEventCode.PlayerWarsInfoChg, _receivePlayerWarsInfoChg);
        EventClass.AddListener(SToCEventCode.ResponseNewShipUnLock, _receiveUnLockNewShip);
        EventClass.AddListener(SToCEventCode.ResponseCreateNewShip, _receiveBuyNewShip);
    }

    /// <summary>
    /// Mirrors AddDelegate entry for entry, so any new binding there needs a matching removal here.
    /// </summary>
    private void RemoveDelegate()
    {
        UGUIListener.Get(m_ReturnBtn).onClickNoSound = null;
        UGUIListener.Get(m_UnlockBtn).onClick = null;
        UGUIListener.Get(m_BuyBtn).onClick = null;

        UGUIListener.Get(m_UnlockWinClose).onClick = null;
        UGUIListener.Get(m_UnlockWinConfirmBtn).onClick = null;
        UGUIListener.Get(m_UnlockWinClickBkG.gameObject).onClick = null;
        UGUIListener.Get(m_UnlockWinClickBkN.gameObject).onClick = null;

        UGUIListener.Get(m_BuyWinCancel).onClick = null;
        UGUIListener.Get(m_BuyWinClose).onClick = null;
        UGUIListener.Get(m_BuyWinBuyBtn).onClick = null;

        EventClass.RemoveListener(SToCEventCode.PlayerWarsInfoChg, _receivePlayerWarsInfoChg);
        EventClass.RemoveListener(SToCEventCode.ResponseNewShipUnLock, _receiveUnLockNewShip);
        EventClass.RemoveListener(SToCEventCode.ResponseCreateNewShip, _receiveBuyNewShip);
    }

    private void OnDestroy()
    {
        RemoveDelegate();
    }

    /// <summary>
    /// Only stores the id and refreshes nothing; the change takes effect at the next
    /// SetVisible(true).
    /// </summary>
    public void SetData(int shipClass)
    {
        m_ShipClass = shipClass;
    }
    #endregion  


    #region 初始化界面

    /// <summary>
    /// Showing always reruns Init, so currencies, buttons and stats are refreshed on each show.
    /// Hiding only deactivates the object, so sub-window state is left as it was.
    /// </summary>
    public override void SetVisible(bool isVisible)
    {
        if (isVisible)
        {
            base.gameObject.SetActive(true);
            Init();
        }
        else
        {
            base.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 重新进入界面时的初始化
    /// </summary>
    private void Init()
    {
        // InitData must run before InitShow, because InitShow and GetMaxProperty read the shipInfo
        // that InitData assigns.
        InitData();
        InitBtns();
        InitShow();
    }

    /// <summary>
    /// 界面初始化时的数据
    /// </summary>
    private void InitData()
    {
        // Caches the ship definition for the current class and restarts the main menu's ship view
        // camera on it.
        shipInfo = Wars_Values.ShipInfo(m_ShipClass);
        UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").ShipViewCamera.SetShipViewRestart(shipInfo);
    }

    //根据是否已解锁显示解锁按键或购买按键
    private void InitBtns()
    {
        // The unlock and buy buttons are mutually exclusive. A class present in UnLockTechDic
        // shows Buy, and any other class shows Unlock.
        m_UnlockBtn.SetActive(!Wars_Values.p_data.UnLockTechDic.ContainsKey(m_ShipClass));
        m_BuyBtn.SetActive(Wars_Values.p_data.UnLockTechDic.ContainsKey(m_ShipClass));
    }


    /// <summary>
    /// 顶部货币数值
    /// 主界面左侧属性
    /// </summary>
    private void InitShow()
    {
        //顶部
        m_GoldValue.text = Wars_Values.p_data.p_moneyG.ToString();
        m_SilverValue.text = Wars_Values.p_data.p_moneyN.ToString();
        //主界面左侧 属性
        m_ShipClassName.text = Wars_Values.typesShipNameDic[m_ShipClass];
        // Not-released ships hide every stat, including slot 0, behind "???".
        if (shipInfo.commonType == Wars_ObjectData.CommonType.NotReleased)
        { 
            for (int i = 0; i < m_ShipPropertyList.Length; i += 1)
            {
                m_ShipPropertyList[i].text = "???";
            }
        }
        else
        {
            // Slot 0 shows the highest damage among default guns of type 0, or string 509 when the
            // ship has none.
            GetMaxPropertyText(m_ShipPropertyList[0], new int[] { 0 });           
            //0舰名     1耐久     
            m_ShipPropertyList[1].text = shipInfo.maxHp.ToString();
            //副炮  
            GetMaxPropertyText(m_ShipPropertyList[2], new int[] { 1, 4, 5 });
            //高炮
            GetMaxPropertyText(m_ShipPropertyList[3], new int[] { 3 });
            //速度    
            m_ShipPropertyList[4].text = shipInfo.expectSpeed.ToString();
            //回转        
            m_ShipPropertyList[5].text = shipInfo.shipData[0].maxDisplace.ToString() + Wars_Values.stringsDic[127];//effect

            //侦查        
            m_ShipPropertyList[6].text = shipInfo.sightRange.ToString() + Wars_Values.stringsDic[128]; // distance

            //稳定度        
            m_ShipPropertyList[7].text = shipInfo.shipData[0].maxturnAngle.ToString();
            //er  
            GetMaxPropertyText(m_ShipPropertyList[8], new int[] { 0 }, Wars_Values.stringsDic[128], false); //distance 
            //eh        
            GetMaxPropertyText(m_ShipPropertyList[9], new int[] { 1, 4, 5 }, Wars_Values.stringsDic[128], false);//distance 
        }

        UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").ShowTheShipModelByID(m_ShipClass, -1);
    }


    /// <summary>
    /// Writes the maximum value followed by unitName, or string 509 when no default gun matches any
    /// requested type.
    /// </summary>
    private void GetMaxPropertyText(Text propertyText, int[] gunType, string unitName = "", bool isDamage = true)
    {
        bool isHasThisProperty;
        float theMayMaxProperty = GetMaxProperty(out isHasThisProperty, gunType, isDamage);
        propertyText.text = isHasThisProperty ? (theMayMaxProperty.ToString() + unitName) : (Wars_Values.stringsDic[509]);
    }




    /// <summary>
    /// 返回是否有该类型的炮
    /// </summary>
    /// <param name="isHasThisProperty"></param>
    /// <param name="gunType">炮的类型</param>
    /// <param name="isDamage">是否是反属性 false:表示是反属性</param>
    /// <returns></returns>
    private float GetMaxProperty(out bool isHasThisProperty, int[] gunType, bool isDamage)
    {
        // Scans the default gun slots of shipData[0], skipping -1 and ids with no GunInfo. For
        // each gun whose gunType is in gunType, it takes damage or Range and keeps the largest.
        // Example: guns of type 1 with damage 30 and type 4 with damage 45, with gunType {1,4,5},
        // give 45 and a true flag. The max starts at 0, so matching guns whose values are all 0 or
        // less still set the flag but return 0.
        isHasThisProperty = false;
        float maxProperty = 0;
        for (int i = 0; i < shipInfo.shipData[0].defaultGunMounted.Length; i++)
        {
            if (shipInfo.shipData[0].defaultGunMounted[i] != -1 && Wars_Values.GunInfo(shipInfo.shipData[0].defaultGunMounted[i]) != null)
            {
                for (int j = 0; j < gunType.Length; j++)
                {
                    if (Wars_Values.GunInfo(shipInfo.shipData[0].defaultGunMounted[i]).gunType == gunType[j])
                    {
                        isHasThisProperty = true;
                        float gunProperty = isDamage ? Wars_Values.GunInfo(shipInfo.shipData[0].defaultGunMounted[i]).damage : Wars_Values.GunInfo(shipInfo.shipData[0].defaultGunMounted[i]).Range;
                        if (gunProperty > maxProperty)
                        {
                            maxProperty = gunProperty;
                        }
                    }
                }
            }
        }
        return maxProperty;
    }





    #endregion

    #region  点击事件
    /// <summary>
    /// Hides this panel, returns to the tech tree and switches the main menu model back with
    /// ShowTheShipModel(0, 0).
    /// </summary>
    private void OnClickReturnBtn(GameObject obj)
    {
        SetVisible(false);
        UIManager.ins.GetCompByName<TechTreePanel>("TechTreePanel").ShowFromUnlockPanel();
        UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").ShowTheShipModel(0, 0);
        SourceManager2.ins.PlayAudioSound("Click2");
    }

    private void OnClickUnlockBtn(GameObject obj)
    {
        // Destroyer and battleship classes are gated by player level. When a check fails, the
        // handler returns without opening the unlock window.
        if (Wars_Values.ShipInfo(m_ShipClass).type == HULLClASSIFICATION.DD && !LvLimitPanel.IsLevelEnough(WarsLvLimitType.Destroyer))
        {
            return;
        }

        if (Wars_Values.ShipInfo(m_ShipClass).type == HULLClASSIFICATION.BB && !LvLimitPanel.IsLevelEnough(WarsLvLimitType.Battleship))
        {
            return;
        }

        // The Unlock button is hidden while the window is open; OnClickUnlockWinClose restores it.
        m_UnlockBtn.SetActive(false);
        m_UnlockWinObj.SetActive(true);
        m_UnlockSilverTips.SetActive(false);
        m_UnlockWinTitle.text = Wars_Values.typesShipNameDic[m_ShipClass];

        // These three kinds cannot be unlocked here. The window shows the class's path text as a
        // prompt and the gray button instead of confirm.
        if (shipInfo.commonType == Wars_ObjectData.CommonType.NotReleased ||
            shipInfo.commonType == Wars_ObjectData.CommonType.ActGetted ||
            shipInfo.commonType == Wars_ObjectData.CommonType.Premium)
        {
            InitSecondUnLockPanel(1);
            m_Prompt.text = Wars_Values.typesShipPathDic[m_ShipClass];
        }
        //只能金币解锁
        else if (shipInfo.commonType == Wars_ObjectData.CommonType.TempGoldOnly)
        {
            // Gold-only ships: mode 0 enables both currency groups, and the lines below then hide
            // the silver group, show the tips and move the gold group to MLeftPosX.
            InitSecondUnLockPanel(0);
            m_UnlockSilverTips.SetActive(true);
            m_UnLockType = 1;
            m_UnlockGoldTrans.gameObject.SetActive(true);
            m_UnlockGoldTrans.anchoredPosition = new Vector2(MLeftPosX, m_UnlockGoldTrans.anchoredPosition.y);
            m_UnlockSilverObj.SetActive(false);
            // Reparent, normalize, then set x to the clicked area's x. The same three steps place
            // the selection frame in every spot that moves it.
            m_UnlockSelectBkTrans.SetParent(m_UnlockGoldTrans.transform);
            Singleton<CommonFunc>.Instance.NormalizeTrans(m_UnlockSelectBkTrans);
            m_UnlockSelectBkTrans.anchoredPosition = new Vector2(m_UnlockWinClickBkG.anchoredPosition.x, m_UnlockSelectBkTrans.anchoredPosition.y);   //新的位置修改
            m_UnlockSelectBkTrans.gameObject.SetActive(true);
            //使用金币的数量
            m_UnlockWinPriceG.text = shipInfo.unlockCostGold.ToString();
            // Can go negative. OnClickUnlockWinConfirmBtn parses this text back and refuses to
            // send when it is below 0.
            m_UnlockWinSurplusG.text = (Wars_Values.p_data.p_moneyG - shipInfo.unlockCostGold).ToString();
        }
        //可以通过金币或银币解锁 
        else
        {
            // Both currencies are offered, and gold is preselected with the frame under the gold
            // group.
            InitSecondUnLockPanel(0);
            m_UnLockType = 1;                                                            //默认是金币解锁
            m_UnlockGoldTrans.gameObject.SetActive(true);
            m_UnlockGoldTrans.anchoredPosition = new Vector2(MLeftPosX, m_UnlockGoldTrans.anchoredPosition.y);
            m_UnlockSilverObj.SetActive(true);
            m_UnlockSelectBkTrans.SetParent(m_UnlockGoldTrans.transform);
            Singleton<CommonFunc>.Instance.NormalizeTrans(m_UnlockSelectBkTrans);
            m_UnlockSelectBkTrans.anchoredPosition = new Vector2(m_UnlockWinClickBkG.anchoredPosition.x, m_UnlockSelectBkTrans.anchoredPosition.y);   //新的位置修改
            m_UnlockSelectBkTrans.gameObject.SetActive(true);
            int surplusYear = shipInfo.year - (1900 + Wars_Values.p_data.p_nationData[shipInfo.nationID].nationLevel);
            m_UnlockWinPriceG.text = shipInfo.unlockCostGold.ToString();
            m_UnlockWinSurplusG.text = (Wars_Values.p_data.p_moneyG - shipInfo.unlockCostGold).ToString();
            // Silver price comes from unlockCostSilver, labeled with string 134, and its balance
            // feeds the silver check in the confirm handler.
            int silver_year = shipInfo.unlockCostSilver;
            m_UnlockWinPriceNYuanText.text = Wars_Values.stringsDic[134];
            m_UnlockWinPriceNYuanValue.text = silver_year.ToString();
            m_UnlockWinSurplusN.text = (Wars_Values.p_data.p_moneyN - (silver_year)).ToString();
        }
    }

    /// <summary>
    /// The buy window prices in silver using shipInfo.cost. The surplus written here is later
    /// parsed by OnClickBuyWinBuyBtn.
    /// </summary>
    private void OnClickBuyBtn(GameObject obj)
    {
        this.m_BuyBtn.SetActive(false);
        this.m_BuyWinObj.SetActive(true);
        m_BuyWinTitle.text = Wars_Values.typesShipNameDic[m_ShipClass];
        m_BuyWinNowHave.text = Wars_Values.p_data.p_moneyN.ToString();
        m_BuyWinPrice.text = shipInfo.cost.ToString();
        m_BuyWinSurplus.text = (Wars_Values.p_data.p_moneyN - shipInfo.cost).ToString();
    }
    #endregion

    #region 金币解锁及银币解锁 
    /// <summary>
    /// Mode 0 shows both currency groups and confirm, and hides the gray button and prompt. Mode 1
    /// does the reverse and also hides the silver tips and selection frame. Any other value changes
    /// nothing.
    /// </summary>
    private void InitSecondUnLockPanel(int type)                    //0可解锁     1不可解锁，显示提示
    {
        if (type == 0)
        {
            this.m_UnlockBtn_Gray.SetActive(false);
            m_Prompt.gameObject.SetActive(false);
            this.m_UnlockGoldTrans.gameObject.SetActive(true);
            this.m_UnlockSilverObj.SetActive(true);
            this.m_UnlockWinConfirmBtn.SetActive(true);
        }
        else if (type == 1)
        {
            this.m_UnlockBtn_Gray.SetActive(true);
            m_Prompt.gameObject.SetActive(true);
            this.m_UnlockGoldTrans.gameObject.SetActive(false);
            this.m_UnlockSilverObj.SetActive(false);
            this.m_UnlockWinConfirmBtn.SetActive(false);
            this.m_UnlockSilverTips.SetActive(false);
            m_UnlockSelectBkTrans.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Closing only swaps visibility back; no selection or price state is reset.
    /// </summary>
    private void OnClickUnlockWinClose(GameObject obj)
    {
        this.m_UnlockWinObj.SetActive(false);
        this.m_UnlockBtn.SetActive(true);
    }
    /// <summary>
    /// Checks the parsed balance for the chosen currency only, so an m_UnLockType of 0 skips both
    /// checks. It then shows the sending box and sends the target class with the currency type.
    /// </summary>
    private void OnClickUnlockWinConfirmBtn(GameObject obj)
    {
        if (m_UnLockType == 1)
        {
            if (int.Parse(m_UnlockWinSurplusG.text) < 0)
            {
                string moneyStr = Wars_Values.stringsDic[711];//Gold
                Singleton<CommonFunc>.Instance.ShowMsgBox(moneyStr);
                return;
            }
        }
        else if (m_UnLockType == 2)
        {
            if (int.Parse(m_UnlockWinSurplusN.text) < 0)
            {
                string moneyStr = Wars_Values.stringsDic[107];  //money
                Singleton<CommonFunc>.Instance.ShowMsgBox(moneyStr);
                return;
            }
        }

        DebugHandler.Log("解锁类型:" + m_UnLockType + (m_UnLockType == 1 ? "金币解锁" : "银币解锁"));


        Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.UnLockClassType);
        MsgClass.Req_UnLockClassType unLockClassReq = new MsgClass.Req_UnLockClassType();
        unLockClassReq.targetClass = m_ShipClass;
        unLockClassReq.moneyType = m_UnLockType;                                        //类型为收费类型
        // When the player's progress is exactly 5, the request carries progress 6; otherwise the
        // field is left at its default.
        if (Wars_Values.p_data.progress == 5)
            unLockClassReq.progress = 6;

        NetManager.Send(unLockClassReq, CToSEventCode.RequestNewShipUnlock, null);
    }


    /// <summary>
    /// Choosing gold always re-enables confirm, undoing any block set by a silver pick.
    /// </summary>
    private void OnClickUnlockWinClickBkG(GameObject obj)
    {
        m_UnLockType = 1;
        m_UnlockBtn_Gray.SetActive(false);
        m_UnlockWinConfirmBtn.SetActive(true);
        m_UnlockSelectBkTrans.SetParent(m_UnlockGoldTrans.transform);
        Singleton<CommonFunc>.Instance.NormalizeTrans(m_UnlockSelectBkTrans);
        m_UnlockSelectBkTrans.anchoredPosition = new Vector2(m_UnlockWinClickBkG.anchoredPosition.x, m_UnlockSelectBkTrans.anchoredPosition.y);   //新的位置修改
    }

    private void OnClickUnlockWinClickBkN(GameObject obj)
    {
        m_UnLockType = 2;
        // Silver needs the nation to be far enough along. Example: ship year 1920 with nationLevel
        // 15 gives 1920 - 1915 = 5, which is above 0, so the gray button shows and confirm hides.
        // With nationLevel 20 the result is 0, so confirm shows.
        int surplusYear = shipInfo.year - (1900 + Wars_Values.p_data.p_nationData[shipInfo.nationID].nationLevel);
        m_UnlockBtn_Gray.SetActive(surplusYear > 0);
        m_UnlockWinConfirmBtn.SetActive(surplusYear <= 0);
        m_UnlockSelectBkTrans.SetParent(m_UnlockSilverObj.transform);
        Singleton<CommonFunc>.Instance.NormalizeTrans(m_UnlockSelectBkTrans);
        m_UnlockSelectBkTrans.anchoredPosition = new Vector2(m_UnlockWinClickBkN.anchoredPosition.x, m_UnlockSelectBkTrans.anchoredPosition.y);   //新的位置修改
    }
    #endregion

    #region 购买船只弹窗


    /// <summary>
    /// Bound to both the cancel and close buttons, and restores the Buy button that OnClickBuyBtn
    /// hid.
    /// </summary>
    private void OnClickBuyWinCancel(GameObject obj)
    {
        this.m_BuyWinObj.SetActive(false);
        this.m_BuyBtn.SetActive(true);
    }

    /// <summary>
    /// Set by outside code. It affects only the next buy click, which clears it after use.
    /// </summary>
    private bool m_IsTutorialGuide = false;
    public void SetIsTutorialGuide()
    {
        m_IsTutorialGuide = true;
    }
    private void OnClickBuyWinBuyBtn(GameObject obj)
    {
        // Checks silver affordability first, then whether any of the first p_dockOwned slots has
        // shipClass -1. Message 109 is shown when no slot is free.
        if (int.Parse(m_BuyWinSurplus.text) < 0)
        {
            string moneyStr = Wars_Values.stringsDic[107];  //money
            Singleton<CommonFunc>.Instance.ShowMsgBox(moneyStr);
            return;
        }
        bool isHasEmptyCell = false;
        for (int i = 0; i < Wars_Values.p_data.p_dockOwned; i++)
        {
            if (Wars_Values.p_data.p_ships[i].shipClass == -1)
            {
                isHasEmptyCell = true;
                break;
            }
        }
        if (!isHasEmptyCell)
        {
            MessageBox.Show(new MessageBoxInfo() { contentStr = Wars_Values.stringsDic[109] });
            return;
        }

        // In tutorial mode the ship gets a random configured name and the request goes out without
        // asking the player. Otherwise an input box with a 16-character limit and a random-name
        // button hands the entry to ConfirmBuyShip.
        if (m_IsTutorialGuide == true)
        {
            //随机安名字
            var shipNameDic = Singleton<CfgMgr>.Instance.GetUniqueDic<RandomShipNameCfg>(CfgType.RandomShipName);
            // Integer Random.Range excludes its upper bound, so keys run from 1 to Count. Example:
            // 50 names give keys 1 to 50. This assumes the config dictionary is keyed 1 to Count.
            int rand = UnityEngine.Random.Range(1, shipNameDic.Count + 1);
            string tmpName = shipNameDic[rand].Name;
            SendBuyShip(tmpName);
            shipNameDic = null;
            MessageBox.GotoNext(MessageBoxType.UnLockClassType);
            m_IsTutorialGuide = false;
        }
        else
        {
            MessageBox.Show(new MessageBoxInfo() { isShowInput = true, isShowContent = false, inputTipsStr = Wars_Values.stringsDic[101], okDelegate = ConfirmBuyShip, isShowCancel = true, inputLengthLimit = 16, randomNameType = CreateNameType.Ship, isShowRandomBtn = true });
            MessageBox.GotoNext(MessageBoxType.UnLockClassType);
        }
    }

    /// <summary>
    /// Okay callback of the name input box. It returns false when the name is rejected and true
    /// otherwise, including when no dock is found. The filtered nameToSend is what gets sent, not
    /// the raw input.
    /// </summary>
    bool ConfirmBuyShip()
    {
        var name = MessageBox.GetInputStr();
        if (name.Equals(string.Empty))//输入为空
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(NameIsEmptyMsg);
            return false;
        }

        // Rejects leading or trailing whitespace. Example: "  Ark" trims to length 3 against 5.
        // The error text is shown only if the config entry exists, but the result is false either
        // way.
        if (name.Trim().Length != name.Length)
        {
            var errCfg = Singleton<CfgMgr>.Instance.GetFromUniqueDic<CommonErrCodeCfg>(CfgType.CommonErrCode, (int)CommonErrCode.NameHasSpace);
            if (errCfg != null)
            {
                MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(errCfg.Value);
            }
            return false;
        }

        string nameToSend;
        if (!GamePlayUtility.BadWorldsFilter(name, out nameToSend))
        {
            // A filtered name clears the input field before reporting it.
            MessageBox.ins.m_InputField.text = string.Empty;
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(IllegalNameMsg); //非法名称，请重新输入
            return false;
        }
        //Req_CreateNewShip --> [dockid,targetid,m_shipName]
        MsgClass.Req_CreateNewShip createNewShipReq = new MsgClass.Req_CreateNewShip();
        var buyIndex = GetEmptyDock();
        // -3 is GetEmptyDock's sentinel for no empty owned dock.
        if (buyIndex == -3)
        {
            MessageBox.Show(new MessageBoxInfo() { contentStr = Wars_Values.stringsDic[109] });
        }
        else
        {
            createNewShipReq.dockID = buyIndex;
            createNewShipReq.targetShipClass = m_ShipClass;
            createNewShipReq.shipName = nameToSend;

            NetManager.Send(createNewShipReq, CToSEventCode.RequestCreateNewShip, null);
            DebugHandler.Log("已发送购买船请求到服务器->shipName:" + createNewShipReq.shipName + ",dockID:" + createNewShipReq.dockID + ",targetClass:" + createNewShipReq.targetShipClass);

            Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.CreateNewShip);
        }
        return true;
    }

    /// <summary>
    /// Same flow as ConfirmBuyShip without the whitespace check and with no return value; the
    /// tutorial path uses it for a generated name.
    /// </summary>
    void SendBuyShip(string shipName)
    {
        if (shipName.Equals(string.Empty))//输入为空
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(NameIsEmptyMsg);
            return;
        }
        string name;
        if (!GamePlayUtility.BadWorldsFilter(shipName, out name))
        {
            MessageBox.ins.m_InputField.text = string.Empty;
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(IllegalNameMsg); //非法名称，请重新输入
            return;
        }
        //Req_CreateNewShip --> [dockid,targetid,m_shipName]
        MsgClass.Req_CreateNewShip createNewShipReq = new MsgClass.Req_CreateNewShip();
        var buyIndex = GetEmptyDock();
        if (buyIndex == -3)
        {
            MessageBox.Show(new MessageBoxInfo() { contentStr = Wars_Values.stringsDic[109] });
            return;
        }

        createNewShipReq.dockID = buyIndex;
        createNewShipReq.targetShipClass = m_ShipClass;
        createNewShipReq.shipName = name;

        NetManager.Send(createNewShipReq, CToSEventCode.RequestCreateNewShip, null);
        DebugHandler.Log("已发送购买船请求到服务器->shipName:" + createNewShipReq.shipName + ",dockID:" + createNewShipReq.dockID + ",targetClass:" + createNewShipReq.targetShipClass);
        Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.CreateNewShip);
    }


    /// <summary>
    /// 得到第一个空船坞，找不到返回-3
    /// </summary>
    /// <returns>dockID</returns>
    int GetEmptyDock()
    {
        // Prefers the currently selected dock when it is not -1, lies within p_dockOwned and holds
        // no ship. Otherwise it returns the first empty owned slot, or -3. Example: selected dock
        // 2 is occupied and slot 0 is empty, so the result is 0.
        if (Wars_Values.p_data.GetDockSelected() != -1 && Wars_Values.p_data.GetDockSelected() < Wars_Values.p_data.p_dockOwned && Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].shipClass == -1)
        {
            return Wars_Values.p_data.GetDockSelected();
        }

        for (int i = 0; i < Wars_Values.p_data.p_dockOwned; i++)
        {
            if (Wars_Values.p_data.p_ships[i].shipClass == -1)
            {
                return i;
            }
        }
        return -3;
    }
    #endregion

    #region 服务器事件监听回调
    /// <summary>
    /// Updates only the top currency texts. Open windows keep the prices and balances computed when
    /// they opened.
    /// </summary>
    private void _receivePlayerWarsInfoChg(SessionData sd)
    {
        if (!this.gameObject.activeSelf)
        {
            return;
        }
        DebugHandler.Log(("2015 ShipUnlockPanel._receivePlayerWarsInfoChg"));
        m_GoldValue.text = Wars_Values.p_data.p_moneyG.ToString();
        m_SilverValue.text = Wars_Values.p_data.p_moneyN.ToString();
    }

    private void _receiveUnLockNewShip(SessionData sd)
    {
        if (!this.gameObject.activeSelf)
        {
            return;
        }
        // Acts only when player progress is 2 or more. It advances the unlock message box, shows
        // success text 140, closes the window and reruns InitBtns so the buttons match
        // UnLockTechDic.
        if (Wars_Values.p_data.progress >= 2)
        {
            MessageBox.GotoNext(MessageBoxType.UnLockClassType);
            MessageBox.Show(new MessageBoxInfo() { contentStrId = 140 });     //船只解锁成功提示 
            m_UnlockWinObj.SetActive(false);
            InitBtns();
        }
    }

    private void _receiveBuyNewShip(SessionData sd)
    {
        if (!this.gameObject.activeSelf)
        {
            return;
        }
        // Shows text 110, closes the buy window and makes the main menu visible. This panel itself
        // stays active.
        MessageBox.Show(new MessageBoxInfo() { contentStr = Wars_Values.stringsDic[110] });
        MessageBox.GotoNext(MessageBoxType.CreateNewShip);

        m_BuyWinObj.SetActive(false);
        m_BuyBtn.SetActive(true);
        UIManager.ins.SetUIVisible<MainMenuPanel>("MainMenuPanel", true);
        UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").DestroyTechtreeShipClass();
    }
    #endregion

    #region 查看新船等级
    /// <summary>
    /// Shows the model and activates the panel without Init, so texts, buttons and shipInfo keep
    /// their previous values.
    /// </summary>
    public void SetVisibleForShipView(bool visible)
    {
        if (visible)
        {
            UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").ShowTheShipModelByID(m_ShipClass, -1);
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    #endregion
}
