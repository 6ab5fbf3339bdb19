/*
 * Draws one store entry as a list cell and routes its buttons. Show fills in name, icon, nation,
 * price, layout, gift button, original price and sale window from a WarsStoreCfg. It chooses a
 * real-money or in-game-currency layout by group type. Buy sends real-money entries to the web
 * order coroutine and opens ConfirmBuyPanel for the rest. Give opens the store's SendGoodsPanel,
 * and a long press shows an item tip until release.
 */
using NorneDor;
using UnityEngine;
using UnityEngine.UI;

public class StoreProp : MonoBehaviour {
    public Sprite m_GoldSprite;
    public Sprite m_MedalSprite;
    public Sprite m_SilverSprite;
    public Text m_NameText;
    public RawImage m_IconImage;
    public RectTransform m_BuyBtnTrans;
    public GameObject m_GiveBtn;
    public RectTransform m_ItemClickTrans;
    public Image m_MoneyTypeImage;
    public Text m_MoneyCostText;
    public Text m_NationText;
    public Text m_InitPriceText;
    public Text m_TimeText;
    private WarsStoreCfg m_PropCfg;
    /// <summary>
    /// Set by CheckIsCfgCorrect during Show. It stays None for real-money entries.
    /// </summary>
    private GoodsType m_CostMoneyType = GoodsType.None;

    void Awake() {
        UGUIListener.Get(m_BuyBtnTrans.gameObject).onClick = OnClickBuyBtn;
        UGUIListener.Get(m_GiveBtn).onClick = OnClickGiveBtn;
        UGUIListener.Get(m_ItemClickTrans.gameObject).onLongPress = OnClickDownItem;
        UGUIListener.Get(m_ItemClickTrans.gameObject).onLongPressUp = OnClickUpItem;
    }

    void OnDestroy() {
        UGUIListener.Get(m_BuyBtnTrans.gameObject).onClick = null;
        UGUIListener.Get(m_GiveBtn).onClick = null;
        UGUIListener.Get(m_ItemClickTrans.gameObject).onLongPress = null;
        UGUIListener.Get(m_ItemClickTrans.gameObject).onLongPressUp = null;
    }

    public void Show(WarsStoreCfg propCfg) {
        m_PropCfg = propCfg;
        m_NameText.text = propCfg.Name;
        m_IconImage.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, propCfg.Icon)
            as Texture;
        // -1 hides the label. Any other value must index the Nation config: with 4 nations only 0
        // to 3 show a name, and anything else hides the label and logs an error.
        if (m_PropCfg.Nation == -1) {
            m_NationText.gameObject.SetActive(false);
        }
        else {
            var cfgs = Singleton<CfgMgr>.Instance.GetUniqueDic<NationCfg>(CfgType.Nation);
            if (m_PropCfg.Nation >= 0 && m_PropCfg.Nation < cfgs.Count) {
                m_NationText.gameObject.SetActive(true);
                m_NationText.text = Singleton<CfgMgr>.Instance.
                    GetFromUniqueDic<NationCfg>(CfgType.Nation, m_PropCfg.Nation).Name;
            }
            else {
                m_NationText.gameObject.SetActive(false);
                DebugHandler.LogError("错误:国家的编号不在NationCfg的配置范围内!");
            }
        }
        StoreGroup propGroupType = (StoreGroup)propCfg.GroupType;
        // Real-money layout: no currency icon, cost text at x 0 in bold with two decimals plus a
        // suffix string, and the buy button at x -150.
        if (propGroupType == StoreGroup.VIP || propGroupType == StoreGroup.Recharge) {
            m_MoneyTypeImage.gameObject.SetActive(false);
            m_MoneyCostText.rectTransform.anchoredPosition =
                new Vector2(0, m_MoneyCostText.rectTransform.anchoredPosition.y);
            m_MoneyCostText.fontStyle = FontStyle.Bold;
            m_MoneyCostText.text = m_PropCfg.RmbPrice.ToString("F2") + Wars_Values.stringsDic[730];
            m_BuyBtnTrans.anchoredPosition = new Vector2(-150, m_BuyBtnTrans.anchoredPosition.y);
        }
        else {
            Sprite costMoneySprite = null;
            // A rejected config returns here. The cost text, icon, give button, original price and
            // time rows then keep their previous state.
            if (CheckIsCfgCorrect(ref m_CostMoneyType, ref costMoneySprite) == false) {
                return;
            }
            m_MoneyCostText.fontStyle = FontStyle.Normal;
            // Currency layout: buy button at x -58, currency icon shown, cost text shifted to x
            // 29.
            m_BuyBtnTrans.anchoredPosition = new Vector2(-58, m_BuyBtnTrans.anchoredPosition.y);
            m_MoneyTypeImage.sprite = costMoneySprite;
            m_MoneyTypeImage.gameObject.SetActive(true);
            m_MoneyCostText.rectTransform.anchoredPosition =
                new Vector2(29, m_MoneyCostText.rectTransform.anchoredPosition.y);
            m_MoneyCostText.text =
                Singleton<CommonFunc>.Instance.CountStorePropPrice(m_PropCfg).ToString();
        }
        // Bit 0 of BitFlag decides whether gifting is offered. Without it, the buy button moves to
        // x -150, overriding the -58 set above.
        GamePlayUtility.BitFlagObject bitFlagObj = new GamePlayUtility.BitFlagObject();
        bitFlagObj.BitFlagValue = m_PropCfg.BitFlag;
        bool isShowGive = bitFlagObj.GetBitStatus(0);
        m_GiveBtn.gameObject.SetActive(isShowGive);
        if (isShowGive == false) {
            m_BuyBtnTrans.anchoredPosition = new Vector2(-150, m_BuyBtnTrans.anchoredPosition.y);
        }
        //显示初始价格
        if (m_PropCfg.InitPrice > 0.0001f) {
            // The 0.0001 threshold treats a float near zero as no original price. The parent is
            // toggled so the whole row shows or hides.
            m_InitPriceText.transform.parent.gameObject.SetActive(true);
            m_InitPriceText.text = m_PropCfg.InitPrice.ToString("F2") + Wars_Values.stringsDic[730];
        }
        else {
            m_InitPriceText.transform.parent.gameObject.SetActive(false);
        }
        //显示上架时间
        bool isShowTime = false;
        // A missing bound shows as this placeholder, so an entry with only an end time shows the
        // placeholder, " - ", then the end time. With neither bound, the row is hidden.
        string beginTime = "  --  ";
        string endTime = "  --  ";
        if (m_PropCfg.BuyLimitParam != null) {
            if (m_PropCfg.BuyLimitParam.isHasBeginTime) {
                isShowTime = true;
                beginTime = m_PropCfg.BuyLimitParam.beginTime.ToString("yy/MM/dd HH:mm");
            }
            if (m_PropCfg.BuyLimitParam.isHasEndTime) {
                isShowTime = true;
                endTime = m_PropCfg.BuyLimitParam.endTime.ToString("yy/MM/dd HH:mm");
            }
        }
        if (isShowTime) {
            m_TimeText.gameObject.SetActive(true);
            m_TimeText.text = beginTime + " - " + endTime;
        }
        else {
            m_TimeText.gameObject.SetActive(false);
        }
    }

    private bool CheckIsCfgCorrect(ref GoodsType moneyType, ref Sprite costMoneySprite) {
        if (m_PropCfg.goldPrice != -1 && m_PropCfg.MedalPrice != -1 && m_PropCfg.NormalPrice != -1) {
            DebugHandler.LogError("WarsStoreCfg配置中ID为" + m_PropCfg.ID.ToString() + "的货币配置出错,可使用类型数量超过1");
            return false;
        }
        if ((m_PropCfg.goldPrice < 0 && m_PropCfg.goldPrice != -1)
            || (m_PropCfg.MedalPrice < 0 && m_PropCfg.MedalPrice != -1)
            || (m_PropCfg.NormalPrice < 0 && m_PropCfg.NormalPrice != -1)) {
            DebugHandler.LogError("WarsStoreCfg配置中ID为" + m_PropCfg.ID.ToString() + "的货币配置出错,货币价格为负数且不为-1");
            return false;
        }
        if (m_PropCfg.goldPrice > 0) {
            moneyType = GoodsType.GOLD_MONEY;
            costMoneySprite = m_GoldSprite;
        }
        else if (m_PropCfg.MedalPrice > 0) {
            moneyType = GoodsType.MEDAL;
            costMoneySprite = m_MedalSprite;
        } else if (m_PropCfg.NormalPrice > 0) {
            moneyType = GoodsType.NORMAL_MONEY;
            costMoneySprite = m_SilverSprite;
        }
        return true;
    }

    /// <summary>
    /// Refreshes only the currency price text by re-reading CountStorePropPrice. Entries with
    /// RmbPrice above 1e-05 are skipped, so real-money text stays as Show set it.
    /// </summary>
    public void UpdatePriceShow() {
        if (m_PropCfg.RmbPrice > 1e-05f) {
            return;
        }
        m_MoneyCostText.rectTransform.anchoredPosition =
                new Vector2(29, m_MoneyCostText.rectTransform.anchoredPosition.y);
        m_MoneyCostText.text =
            Singleton<CommonFunc>.Instance.CountStorePropPrice(m_PropCfg).ToString();
    }

    /// <summary>
    /// A negative ItemID has no item config, so no tip appears. Otherwise the tip uses the item
    /// config's icon and is placed relative to m_ItemClickTrans.
    /// </summary>
    private void OnClickDownItem(GameObject obj) {
        //显示对应的提示
        if (m_PropCfg.ItemID < 0) {
            return;
        }
        var itemCfg = Singleton<CfgMgr>.Instance.
            GetFromUniqueDic<WarsItemCfg>(CfgType.WarsItem, m_PropCfg.ItemID);
        string iconName = itemCfg.ItemData.IconID;
        TipPanel.Instance.SetItemInfo(
            m_PropCfg.Name, m_PropCfg.Describe, iconName, m_ItemClickTrans);
    }

    private void OnClickUpItem(GameObject obj) {
        TipPanel.Instance.SetVisible(false);
    }

    /// <summary>
    /// The coroutine runs on this cell, so it stops if the cell is deactivated or destroyed before
    /// it finishes.
    /// </summary>
    private void OnClickBuyBtn(GameObject obj) {
        StoreGroup propGroupType = (StoreGroup)m_PropCfg.GroupType;
        if (propGroupType == StoreGroup.VIP || propGroupType == StoreGroup.Recharge) {
            StartCoroutine(MonoSingleton<Purchaser>.Instance.SendOrderToWeb(m_PropCfg.ID));
            return;
        }
        var confirmPanel = UIManager.ins.GetCompByName<ConfirmBuyPanel>(
            "ConfirmBuyPanel");
        confirmPanel.Init(m_PropCfg);
    }

    /// <summary>
    /// Gifting goes through the SendGoodsPanel held by GameStorePanel, which Init opens for this
    /// entry.
    /// </summary>
    private void OnClickGiveBtn(GameObject obj) {
        var storePanel = UIManager.ins.GetCompByName<GameStorePanel>(
            "GameStorePanel");
        storePanel.m_SendGoodsPanel.Init(m_PropCfg);
    }
}
