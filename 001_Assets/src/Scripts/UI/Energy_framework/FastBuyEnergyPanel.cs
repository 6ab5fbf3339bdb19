/*
 * Shows one store item in a confirm dialog and buys it at a quantity of one. Init stores the
 * config and an optional callback, resets the amount, then fills the view. UpdateShow works out
 * the currency and total into m_CurBuyCost, which the confirm handler reads later. On confirm,
 * real-money items go to the SDK as a JSON order. Currency items are checked against the player's
 * balance, then either sent to the server as Req_BuyProduct or handed to the callback.
 */
using NorneDor;
using UnityEngine;
using UnityEngine.UI;

public class FastBuyEnergyPanel : MonoBehaviour {
    public Sprite m_GoldSprite;
    public Sprite m_MedalSprite;
    public Sprite m_SilverSprite;

    public Text m_NameText;
    public Text m_DescText;
    public Text m_HasBuyCountText;
    public RawImage m_Icon;
    public Text m_NeedMoneyText;
    public GameObject m_ConfirmBtn;
    public GameObject m_CancelBtn;
    public GameObject m_CloseBtn;
    public Image m_MoneyTypeImage;
    /// <summary>
    /// InitData sets this back to 1 on every Init, and nothing else in this panel changes it, so
    /// each total is one unit's price.
    /// </summary>
    private int m_CurAmount = 1;
    /// <summary>
    /// Filled by UpdateShow and read by OnClickConfirmBtn, so the confirm path depends on Init
    /// having run first.
    /// </summary>
    private BuyCost m_CurBuyCost = new BuyCost();

    private WarsStoreCfg m_PropCfg;
    /// <summary>
    /// Optional callback from Init. When set, a currency purchase that passes the balance check is
    /// handed to it with the amount, and no request is sent from here.
    /// </summary>
    private DelegateInt m_DelegateFunc;

    public class BuyCost {
        public GoodsType type = GoodsType.None;
        public float value;
    }

    /// <summary>
    /// Handlers are wired once here and released only in OnDestroy. The unlock-screen listener
    /// therefore stays registered while the panel is merely hidden.
    /// </summary>
    void Awake() {
        AddDelegate();
    }

    private void AddDelegate() {
        UGUIListener.Get(m_ConfirmBtn).onClick = OnClickConfirmBtn;
        UGUIListener.Get(m_CancelBtn).onClick = OnClickCancelBtn;
        UGUIListener.Get(m_CloseBtn).onClick = OnClickCancelBtn;
        EventClass.AddListener(SToCEventCode.Ans_UnlockScreen, _receiveUnlockScreen);
    }

    private void RemoveDelegate() {
        UGUIListener.Get(m_ConfirmBtn).onClick = null;
        UGUIListener.Get(m_CancelBtn).onClick = null;
        UGUIListener.Get(m_CloseBtn).onClick = null;
        EventClass.RemoveListener(SToCEventCode.Ans_UnlockScreen, _receiveUnlockScreen);
    }

    void OnDestroy() {
        RemoveDelegate();
    }

    /// <summary>
    /// m_PropCfg must be assigned before InitShow, which reads its ItemID and prices. The amount is
    /// reset before any total is computed.
    /// </summary>
    public void Init(WarsStoreCfg propCfg, DelegateInt func = null) {
        m_DelegateFunc = func;
        gameObject.SetActive(true);
        m_PropCfg = propCfg;
        InitData();
        InitShow();
    }

    private void InitData() {
        m_CurAmount = 1;
    }

    private void InitShow() {
        // The icon name comes from the item config found by ItemID, not from the store entry
        // itself.
        var itemCfg = Singleton<CfgMgr>.Instance.
            GetFromUniqueDic<WarsItemCfg>(CfgType.WarsItem, m_PropCfg.ItemID);
        string iconName = itemCfg.ItemData.IconID;
        m_Icon.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, iconName)
            as Texture;
        UpdateShow();
    }

    private void UpdateShow() {
        m_NameText.text = m_PropCfg.Name;
        m_DescText.text = m_PropCfg.Describe;
        // The count shown comes from the buy record whose productID is 1301, whatever m_PropCfg.ID
        // is. With no such record it shows 0.
        MsgClass.ProductBuyData m_Data =
            Wars_Values.p_data.productBuyDataList.Find(t => t.productID == 1301);
        int todayCount = 0;
        if (m_Data != null) {
            todayCount = m_Data.buyNum;
        }
        m_HasBuyCountText.text = Wars_Values.stringsDic[734] + ": <color=#ffe40d>" + todayCount + "</color>";
        StoreGroup propGroupType = (StoreGroup)m_PropCfg.GroupType;
        // VIP and Recharge entries cost real money: amount times RmbPrice, shown with one decimal,
        // so a price of 6 shows "6.0". The currency icon is left as it was.
        if (propGroupType == StoreGroup.VIP || propGroupType == StoreGroup.Recharge) {
            m_CurBuyCost.type = GoodsType.RMB;
            m_CurBuyCost.value = m_CurAmount * m_PropCfg.RmbPrice;
            m_NeedMoneyText.text = m_CurBuyCost.value.ToString("F1");
        }
        else {
            GoodsType moneyType = GoodsType.None;
            Sprite costMoneySprite = null;
            // The returned bool is not read. If the check fails or no price is positive, the type
            // stays None and the sprite null, and confirm then refuses through its default branch.
            CheckIsCfgCorrect(ref moneyType, ref costMoneySprite);
            m_MoneyTypeImage.sprite = costMoneySprite;
            m_CurBuyCost.type = moneyType;
            m_CurBuyCost.value = m_CurAmount *
                Singleton<CommonFunc>.Instance.CountStorePropPrice(m_PropCfg);
            m_NeedMoneyText.text = m_CurBuyCost.value.ToString("F0");
        }
    }

    /// <summary>
    /// Picks the currency from three price fields, where -1 means unused. A config is rejected,
    /// with the entry ID logged and the outs untouched, when none of the three is -1 or when any is
    /// negative other than -1. Otherwise the first positive price wins, in the order gold, medal,
    /// normal. For example, gold -1, medal 50, normal -1 selects MEDAL with m_MedalSprite. If no
    /// price is positive, it returns true and sets nothing.
    /// </summary>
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
        }
        else if (m_PropCfg.NormalPrice > 0) {
            moneyType = GoodsType.NORMAL_MONEY;
            costMoneySprite = m_SilverSprite;
        }
        return true;
    }


    /// <summary>
    /// Real-money items skip the balance check and the callback. The order fields are serialized to
    /// JSON and passed to the SDK's Pay.
    /// </summary>
    private void OnClickConfirmBtn(GameObject obj) {
        if (m_CurBuyCost.type == GoodsType.RMB) {
            var order = new SimpleJson.JsonObject();
            order.Add("itemtype", 10000);
            order.Add("personalized", false);
            order.Add("priorityMoney", 0);
            order.Add("coin", 10000);
            order.Add("preprice", 10000);
            order.Add("userid", Wars_Values.playerSDKInfo.userId);
            order.Add("positive_scene", true);
            order.Add("gameid", LoginPanel.MGameId);

            //购买数量，默认1
            order.Add("goodscount", m_CurAmount);
            //商品名字
            order.Add("goodsname", m_PropCfg.Name);
            order.Add("goodtype", 10000);
            order.Add("price", m_PropCfg.RmbPrice);
            order.Add("flag", 0);
            order.Add("pay_scene_id", "10000");
            //商品ID
            order.Add("goodsid", m_PropCfg.ID);
            //商品描述
            order.Add("goodsdesc", m_PropCfg.Describe);
            order.Add("scene_detail", string.Empty);
            order.Add("goodsfile", string.Empty);
            order.Add("note", string.Empty);
            order.Add("goodsType", 0);

            var json = SimpleJson.SimpleJson.SerializeObject(order);

            SDKHandler.ins.Pay(json);
            return;
        }
        // The balance must cover the total. For example, 100 gold against 120 leaves -20, so the
        // gold error text is shown and nothing is sent.
        bool isMeetCondition = false;
        string errorStr = string.Empty;
        switch (m_CurBuyCost.type) {
            case GoodsType.GOLD_MONEY: {
                    isMeetCondition = (Wars_Values.p_data.p_moneyG - m_CurBuyCost.value) >= 0;
                    errorStr = Wars_Values.stringsDic[711];
                    break;
                }
            case GoodsType.MEDAL: {
                    isMeetCondition = (Wars_Values.p_data.p_Medal - m_CurBuyCost.value) >= 0;
                    errorStr = Wars_Values.stringsDic[712];
                    break;
                }
            case GoodsType.NORMAL_MONEY: {
                    isMeetCondition = (Wars_Values.p_data.p_moneyN - m_CurBuyCost.value) >= 0;
                    errorStr = Wars_Values.stringsDic[107];
                    break;
                }
            // Reached for None, which includes configs that CheckIsCfgCorrect rejected, and for
            // any other type. isMeetCondition stays false, so the purchase is refused.
            default: {
                    errorStr = Wars_Values.stringsDic[715];
                    DebugHandler.LogError("错误:商城暂未使用到该货币购买商品!");
                    break;
                }
        }
        if (isMeetCondition == false) {
            Singleton<CommonFunc>.Instance.ShowMsgBox(errorStr);
            return;
        }
        // With no callback, the request goes to the server with givePlayerID -1. SendGoodsPanel
        // instead fills that field from its recipient input.
        if (m_DelegateFunc == null) {
            //发送购买请求
            MsgClass.Req_BuyProduct buyProduct = new MsgClass.Req_BuyProduct();
            buyProduct.givePlayerID = -1;
            buyProduct.moneyType = (int)m_CurBuyCost.type;
            buyProduct.productID = m_PropCfg.ID;
            buyProduct.count = m_CurAmount;
            NetManager.Send(buyProduct, CToSEventCode.Req_BuyProduct);
            DebugHandler.Log("已发送购买商品请求");
            DebugHandler.Log("givePlayerID: " + buyProduct.givePlayerID);
            DebugHandler.Log("moneyType: " + buyProduct.moneyType);
            DebugHandler.Log("productID: " + buyProduct.productID);
            DebugHandler.Log("count: " + buyProduct.count);
            Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.BuyProduct);
        }
        else {
            m_DelegateFunc(m_CurAmount);
        }
    }

    private void OnClickCancelBtn(GameObject obj) {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Does nothing while the panel is hidden. It closes the panel only when the unlocked command
    /// was Req_BuyProduct, so answers to other requests leave it open.
    /// </summary>
    private void _receiveUnlockScreen(SessionData sd) {
        if (gameObject.activeSelf == false) {
            return;
        }
        MsgClass.Ans_UnlockScreen msg = sd.getData<MsgClass.Ans_UnlockScreen>();
        if (msg.srcCmd == (int)CToSEventCode.Req_BuyProduct) {
            DebugHandler.Log("2501 FastBuyEnergyPanel._receiveUnlockScreen");
            gameObject.SetActive(false);
        }
    }
}
