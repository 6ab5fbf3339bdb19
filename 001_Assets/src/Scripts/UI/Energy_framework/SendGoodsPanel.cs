/*
 * Lets the player buy a store item for another player, with an adjustable amount, a recipient ID,
 * a title and a message. Init clears the inputs and amount. UpdateShow recomputes the currency and
 * total into m_CurBuyCost after every amount change. Sending passes three gates in order:
 * sensitive-word filtering of title and content, the balance check, then parsing the recipient ID.
 * Only then is Req_BuyProduct sent. The panel closes on close or cancel, or when the server's
 * unlock-screen answer names that request.
 */
using NorneDor;
using UnityEngine;
using UnityEngine.UI;
using System;

public class SendGoodsPanel : MonoBehaviour {

    /// <summary>
    /// 金钱道具图标
    /// </summary>
    public Sprite m_GoldSprite;
    public Sprite m_MedalSprite;
    public Sprite m_SilverSprite;

    public GameObject m_LeftObj;
    public GameObject m_RightObj;
    public GameObject m_RightClose;
    public GameObject m_CancelBtn;
    public Text m_NameText;
    public Text m_DescText;
    public RawImage m_Icon;
    public GameObject m_MinusBtn;
    public GameObject m_AddBtn;
    public Text m_AmountText;
    public Text m_NeedMontyText;
    public GameObject m_SentBtn;
    public InputField m_ToIDInput;
    public InputField m_TitleInput;
    public InputField m_ContentInput;
    public Image m_MoneyTypeImage;
    /// <summary>
    /// Kept at least 1 by the minus button and no higher than the remaining purchase allowance by
    /// the add button.
    /// </summary>
    private int m_CurAmount = 1;
    private WarsStoreCfg m_PropCfg;
    /// <summary>
    /// Read by OnClickSendBtn, so it must match the amount last shown by UpdateShow.
    /// </summary>
    private BuyCost m_CurBuyCost = new BuyCost();

    public class BuyCost {
        public GoodsType type;
        public float value;
    }

    void Awake() {
        AddDelegate();
    }

    private void AddDelegate() {
        UGUIListener.Get(m_MinusBtn).onClick = OnClickMinusBtn;
        UGUIListener.Get(m_AddBtn).onClick = OnClickAddBtn;
        UGUIListener.Get(m_RightClose).onClick = OnClickCloseBtn;
        UGUIListener.Get(m_CancelBtn).onClick = OnClickCloseBtn;
        UGUIListener.Get(m_SentBtn).onClick = OnClickSendBtn;
        EventClass.AddListener(SToCEventCode.Ans_UnlockScreen, _receiveUnlockScreen);
    }

    private void RemoveDelegate() {
        UGUIListener.Get(m_MinusBtn).onClick = null;
        UGUIListener.Get(m_AddBtn).onClick = null;
        UGUIListener.Get(m_RightClose).onClick = null;
        UGUIListener.Get(m_CancelBtn).onClick = null;
        UGUIListener.Get(m_SentBtn).onClick = null;
        EventClass.RemoveListener(SToCEventCode.Ans_UnlockScreen, _receiveUnlockScreen);
    }

    void OnDestroy() {
        RemoveDelegate();
    }

    /// <summary>
    /// m_PropCfg is set before InitShow reads it. Each reopen empties the three inputs and resets
    /// the amount to 1.
    /// </summary>
    public void Init(WarsStoreCfg propCfg) {
        gameObject.SetActive(true);
        m_PropCfg = propCfg;
        InitData();
        InitShow();
    }

    private void ResetInputTexts() {
        m_ToIDInput.text = string.Empty;
        m_TitleInput.text = string.Empty;
        m_ContentInput.text = string.Empty;
    }

    private void InitData() {
        m_CurAmount = 1;
    }

    private void InitShow() {
        ResetInputTexts();
        var itemCfg = Singleton<CfgMgr>.Instance.
            GetFromUniqueDic<WarsItemCfg>(CfgType.WarsItem, m_PropCfg.ItemID);
        string iconName = itemCfg.ItemData.IconID;
        m_Icon.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, iconName)
            as Texture;
        UpdateShow();
    }

    /// <summary>
    /// Runs after each amount change, so the shown amount and total match m_CurBuyCost. For
    /// example, 3 units at 50 each shows "150".
    /// </summary>
    private void UpdateShow() {
        m_NameText.text = m_PropCfg.Name;
        m_DescText.text = m_PropCfg.Describe;
        m_AmountText.text = m_CurAmount.ToString();
        StoreGroup propGroupType = (StoreGroup)m_PropCfg.GroupType;
        // Real-money entries get type RMB. The send handler has no RMB case, so they fall into its
        // default branch and are refused there.
        if (propGroupType == StoreGroup.VIP || propGroupType == StoreGroup.Recharge) {
            m_CurBuyCost.type = GoodsType.RMB;
            m_CurBuyCost.value = m_CurAmount * m_PropCfg.RmbPrice;
            m_NeedMontyText.text = m_CurBuyCost.value.ToString("F1");
        }
        else {
            GoodsType moneyType = GoodsType.None;
            Sprite costMoneySprite = null;
            // The result is not read. A rejected config leaves the type None, which the send
            // handler refuses.
            CheckIsCfgCorrect(ref moneyType, ref costMoneySprite);
            m_MoneyTypeImage.sprite = costMoneySprite;
            m_CurBuyCost.type = moneyType;
            m_CurBuyCost.value = m_CurAmount *
                Singleton<CommonFunc>.Instance.CountStorePropPrice(m_PropCfg);
            m_NeedMontyText.text = m_CurBuyCost.value.ToString("F0");
        }
    }

    /// <summary>
    /// Same rule as the other store panels: -1 means unused. A config is rejected if none of the
    /// three is -1 or if any is negative other than -1. Otherwise the first positive price wins, in
    /// the order gold, medal, normal.
    /// </summary>
    private bool CheckIsCfgCorrect(ref GoodsType moneyType, ref Sprite costMoneySprite) {
        if (m_PropCfg.goldPrice != -1 && m_PropCfg.MedalPrice != -1 && m_PropCfg.NormalPrice != -1) {
            DebugHandler.LogError("WarsStoreCfg配置中ID为" + m_PropCfg.ID.ToString() + "的货币配置出错,可使用类型数量超过1");
            return false;
        }
        if((m_PropCfg.goldPrice < 0 && m_PropCfg.goldPrice != -1) 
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
    /// At amount 1, 1 - 1 = 0 is below the minimum, so the amount never drops under 1.
    /// </summary>
    private void OnClickMinusBtn(GameObject obj) {
        int minCount = 1;
        if (m_CurAmount - 1 < minCount) {
            return;
        }
        m_CurAmount--;
        UpdateShow();
    }

    /// <summary>
    /// The buy record counts only when BuyLimitParam exists and either the daily or the total limit
    /// is not -1. Both branches take the same buyNum. With no record, or both limits at -1, the cap
    /// is simply MaxBuyNum.
    /// </summary>
    private void OnClickAddBtn(GameObject obj) {
        int hasBuyCount = 0;//已购买物品数量
        if (m_PropCfg.BuyLimitParam != null) {
            var productBuyData = Wars_Values.p_data.productBuyDataList.Find(t => t.productID == m_PropCfg.ID);
            if (productBuyData != null) {
                if (m_PropCfg.BuyLimitParam.buyCountOfDay != -1) {
                    hasBuyCount = productBuyData.buyNum;
                }
                else if (m_PropCfg.BuyLimitParam.buyCountOfSum != -1) {
                    hasBuyCount = productBuyData.buyNum;
                }
            }
        }
        // For example, MaxBuyNum 5 with 3 already bought gives a cap of 2, so pressing add at
        // amount 2 does nothing.
        int maxCount = m_PropCfg.MaxBuyNum - hasBuyCount;//可购买量
        if (m_CurAmount + 1 > maxCount) {
            return;
        }
        m_CurAmount++;
        UpdateShow();
    }

    private void OnClickSendBtn(GameObject obj) {
        string titleStr = string.Empty;
        string contentStr = string.Empty;
        // When a sensitive word is found, the filtered strings replace the inputs and nothing is
        // sent. The player must press send again with the changed text.
        if (CheckSensitivityWords(out titleStr, out contentStr)) {
            string str = Wars_Values.stringsDic[728];//里面包含了敏感词汇
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(str);
            m_TitleInput.text = titleStr;
            m_ContentInput.text = contentStr;
            return;
        }
        bool isMeetCondition = false;
        string errorStr = string.Empty;
        // Same balance test as the quick-buy panel: the balance minus the total must not go below
        // zero. The None and RMB types both fail it.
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
            default: {
                    errorStr = Wars_Values.stringsDic[715];
                    DebugHandler.LogError("错误:商城里暂未使用到该货币购买商品!");
                    break;
                }
        }
        if (isMeetCondition == false) {
            Singleton<CommonFunc>.Instance.ShowMsgBox(errorStr);
            return;
        }
        //发送购买请求
        MsgClass.Req_BuyProduct buyProduct = new MsgClass.Req_BuyProduct();
        // Convert.ToInt32 throws on text that is not an integer or is outside Int32 range, such as
        // an empty field or letters. The catch shows an error and returns, so nothing is sent.
        try {
            buyProduct.givePlayerID = System.Convert.ToInt32(m_ToIDInput.text);
        }
        catch {
            DebugHandler.Log("错误:ID输入错误!");
            string errorStr2 = Wars_Values.stringsDic[713];
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(errorStr2);
            return;
        }
        // These are the texts the sensitive-word filter has just passed.
        buyProduct.title = m_TitleInput.text;
        buyProduct.content = m_ContentInput.text;
        buyProduct.count = m_CurAmount;
        buyProduct.moneyType = (int)m_CurBuyCost.type;
        buyProduct.productID = m_PropCfg.ID;
        NetManager.Send(buyProduct, CToSEventCode.Req_BuyProduct);
        Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.BuyProduct);
    }

    /// <summary>
    /// Returns true when either BadWorldsFilter call returns false. Both calls always run, so both
    /// out strings are always filled.
    /// </summary>
    private bool CheckSensitivityWords(out string titleStr, out string contentStr) {
        bool flag1 = GamePlayUtility.BadWorldsFilter(m_TitleInput.text, out titleStr);
        bool flag2 = GamePlayUtility.BadWorldsFilter(m_ContentInput.text, out contentStr);
        if (!flag1 || !flag2) {
            return true;
        }
        return false;
    }

    private void OnClickCloseBtn(GameObject obj) {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Does nothing while hidden. It closes only for the unlock answer to Req_BuyProduct.
    /// </summary>
    private void _receiveUnlockScreen(SessionData sd) {
        if (gameObject.activeSelf == false) {
            return;
        }
        MsgClass.Ans_UnlockScreen msg = sd.getData<MsgClass.Ans_UnlockScreen>();
        if (msg.srcCmd == (int)CToSEventCode.Req_BuyProduct) {
            DebugHandler.Log("2501 SendGoodsPanel._receiveUnlockScreen");
            gameObject.SetActive(false);
        }
    }
}
