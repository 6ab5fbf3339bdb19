/*
 * Runs the store's quantity-and-confirm dialog for one WarsStoreCfg entry. Init activates the
 * panel, resets the amount to 1 and draws the icon, texts and cost. The plus and minus buttons
 * keep the amount between 1 and the remaining buy limit, and every change recomputes the cost in
 * UpdateShow. Confirm either hands a JSON payment order to SDKHandler for recharge goods, or
 * checks the player's balance in the chosen currency and then sends Req_BuyProduct or passes the
 * amount to the caller's delegate. An Ans_UnlockScreen answer for Req_BuyProduct closes the
 * dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using NorneDor;
using MsgClass;
using SimpleJson;

public class ConfirmBuyPanel : MonoBehaviour {
	public Sprite m_GoldSprite = null;
	public Sprite m_MedalSprite = null;
	public Sprite m_SilverSprite = null;
	public Text m_NameText = null;
	public Text m_DescText = null;
	public RawImage m_Icon = null;//道具图標
	public GameObject m_MinusBtn = null;
	public GameObject m_AddBtn = null;
	public Text m_AmountText = null;
	public Text m_NeedMoneyText = null;
	public GameObject m_ConfirmBtn = null;
	public GameObject m_CancelBtn = null;
	public GameObject m_CloseBtn = null;
	public Image m_MoneyTypeImage = null;

	private WarsStoreCfg m_PropCfg = null;
	private int m_CurAmount = 1;
	/// <summary>
	/// Filled by UpdateShow and read by OnClickConfirmBtn, which branches on its currency type;
	/// value is the amount times the unit price.
	/// </summary>
	private BuyCost m_CurBuyCost = new BuyCost();
	/// <summary>
	/// When Init is given a delegate, confirm passes the amount here instead of sending
	/// Req_BuyProduct itself.
	/// </summary>
	private DelegateInt m_DelegateFunc = null;
	public class BuyCost {
		public GoodsType type;
		public float value;
	}

	void Awake() {
		AddDelegate();
	}

	void AddDelegate() {
		UGUIListener.Get(m_MinusBtn).onClick = OnClickMinusBtn;
		UGUIListener.Get(m_AddBtn).onClick = OnClickAddBtn;
		UGUIListener.Get(m_ConfirmBtn).onClick = OnClickConfirmBtn;
		UGUIListener.Get(m_CancelBtn).onClick = OnClickCancelBtn;
		UGUIListener.Get(m_CloseBtn).onClick = OnClickCancelBtn;
		// 网络事件
		EventClass.AddListener(SToCEventCode.Ans_UnlockScreen, _receiveUnlockScreen);
	}

	void RemoveDelegate() {
		UGUIListener.Get(m_MinusBtn).onClick = null;
		UGUIListener.Get(m_AddBtn).onClick = null;
		UGUIListener.Get(m_ConfirmBtn).onClick = null;
		UGUIListener.Get(m_CancelBtn).onClick = null;
		UGUIListener.Get(m_CloseBtn).onClick = null;
		EventClass.RemoveListener(SToCEventCode.Ans_UnlockScreen, _receiveUnlockScreen);
	}

	void OnDestroy() {
		RemoveDelegate();
	}


	public void Init(WarsStoreCfg propCfg, DelegateInt func = null) {
		m_DelegateFunc = func;

		gameObject.SetActive(true);
		m_PropCfg = propCfg;
		InitData();
		InitShow();
	}

	void InitData() {
		m_CurAmount = 1;
	}

	void InitShow() {
		// The store entry only holds an ItemID, so the icon id is read from the item config it
		// points to.
		string strIconID = CfgMgr.Instance.GetFromUniqueDic<WarsItemCfg>(CfgType.WarsItem, m_PropCfg.ItemID).ItemData.IconID;
		m_Icon.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, strIconID) as Texture;
		UpdateShow();
	}

	void UpdateShow() {
		m_NameText.text = m_PropCfg.Name;
		m_DescText.text = m_PropCfg.Describe;
		m_AmountText.text = m_CurAmount.ToString();
		// Group 0 and Recharge are priced in real money and shown with one decimal. Every other
		// group uses the currency chosen by CheckIsCfgCorrect, is priced through
		// CountStorePropPrice and is shown without decimals.
		StoreGroup group = (StoreGroup)m_PropCfg.GroupType;
		switch (group) {
			case 0:
			case StoreGroup.Recharge: {//金额充值改动  -----sdk
					m_CurBuyCost.type = GoodsType.RMB;
					m_CurBuyCost.value = m_CurAmount * m_PropCfg.RmbPrice;
					m_NeedMoneyText.text = m_CurBuyCost.value.ToString("F1");
					break;
				}
			default: {
					GoodsType type = GoodsType.None;
					Sprite sprite = null;
					// If the check fails or no price is positive, type stays GoodsType.None and
					// the sprite stays null; confirm then shows string 715 instead of buying.
					CheckIsCfgCorrect(ref type, ref sprite);
					m_MoneyTypeImage.sprite = sprite;
					m_CurBuyCost.type = type;
					m_CurBuyCost.value = m_CurAmount * CommonFunc.Instance.CountStorePropPrice(m_PropCfg);
					m_NeedMoneyText.text = m_CurBuyCost.value.ToString("F0");
					break;
				}
		}

	}
	/// <summary>
	/// -1 marks an unused currency. The first check rejects only when all three prices are set, and
	/// any other negative value is rejected next. Otherwise the first positive price in the order
	/// gold, medal, normal wins; for example, gold -1, medal 50, normal -1 selects MEDAL with the
	/// medal sprite.
	/// </summary>
	bool CheckIsCfgCorrect(ref GoodsType moneyType, ref Sprite costMoneySprite) {
		if (m_PropCfg.goldPrice != -1
		&& m_PropCfg.MedalPrice != -1
				&& m_PropCfg.NormalPrice != -1) {
			DebugHandler.LogError("WarsStoreCfg配置中ID为"
				+ m_PropCfg.ID + "的货币配置出错,可使用类型数量超过1");
			return false;
		}

		if (m_PropCfg.goldPrice < 0 && m_PropCfg.goldPrice != -1
			|| m_PropCfg.MedalPrice < 0 && m_PropCfg.MedalPrice != -1
			   || m_PropCfg.NormalPrice < 0 && m_PropCfg.NormalPrice != -1
		   ) {
			DebugHandler.LogError("WarsStoreCfg配置中ID为" + m_PropCfg.ID + "的货币配置出错,货币价格为负数且不为-1");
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
	void OnClickMinusBtn(GameObject obj) {
		// The amount never drops below 1.
		if (m_CurAmount - 1 >= 1) {
			m_CurAmount -= 1;
			UpdateShow();
		}
	}

	void OnClickAddBtn(GameObject obj) {
		int hasBuyedNum = 0;
		// The already-bought count comes from the player's purchase record only when the entry has
		// a daily or a total limit; otherwise it stays 0.
		if (m_PropCfg.BuyLimitParam != null) {
			ProductBuyData data = Wars_Values.p_data.productBuyDataList.Find(
					t => t.productID == m_PropCfg.ID
					);
			if (m_PropCfg.BuyLimitParam.buyCountOfDay != -1) {
				hasBuyedNum = data.buyNum;
			}
			else if (m_PropCfg.BuyLimitParam.buyCountOfSum != -1) {
				hasBuyedNum = data.buyNum;
			}
		}

		int maxNum = m_PropCfg.MaxBuyNum;
		// For example, MaxBuyNum 5 with 3 already bought leaves 2, so the amount can reach 2 and
		// the next click shows error 735.
		int leaveNum = maxNum - hasBuyedNum;

		if (m_CurAmount + 1 <= leaveNum) {
			m_CurAmount += 1;
			UpdateShow();
		}
		else {
			MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(735);
		}
	}

	void OnClickConfirmBtn(GameObject obj) {
		// The JSON sends the per-unit RmbPrice as price and the amount as goodscount; this path
		// does no balance check and sends no server buy request.
		if (m_CurBuyCost.type == GoodsType.RMB) {//充值界面 sdk
			var jsonData = new JsonObject();
			jsonData.Add("itemtype", 10000);
			jsonData.Add("personalized", false);
			jsonData.Add("priorityMoney", 0);
			jsonData.Add("coin", 10000);
			jsonData.Add("preprice", 10000);
			jsonData.Add("userid", Wars_Values.playerSDKInfo.userId);
			jsonData.Add("positive_scene", true);
			jsonData.Add("gameid", LoginPanel.MGameId);
			jsonData.Add("goodscount", m_CurAmount);
			jsonData.Add("goodsname", m_PropCfg.Name);
			jsonData.Add("goodtype", 10000);
			jsonData.Add("price", m_PropCfg.RmbPrice);
			jsonData.Add("flag", 0);
			jsonData.Add("pay_scene_id", "10000");
			jsonData.Add("goodsid", m_PropCfg.ID);
			jsonData.Add("goodsdesc", m_PropCfg.Describe);
			jsonData.Add("scene_detail", string.Empty);
			jsonData.Add("goodsfile", string.Empty);
			jsonData.Add("note", string.Empty);
			jsonData.Add("goodsType", 0);
			string str = SimpleJson.SimpleJson.SerializeObject(jsonData);
			SDKHandler.ins.Pay(str);
		}
		else {
			bool isEnough = false;
			string lackMoneyHintStr = string.Empty;
			switch (m_CurBuyCost.type) {
				case GoodsType.GOLD_MONEY: {
						// Each case compares the balance in that currency with the float total and
						// picks the matching hint string.
						isEnough = Wars_Values.p_data.p_moneyG - m_CurBuyCost.value >= 0;
						lackMoneyHintStr = Wars_Values.stringsDic[711];
						break;
					}
				case GoodsType.MEDAL: {
						isEnough = Wars_Values.p_data.p_Medal - m_CurBuyCost.value >= 0;
						lackMoneyHintStr = Wars_Values.stringsDic[712];
						break;
					}
				case GoodsType.NORMAL_MONEY: {
						isEnough = Wars_Values.p_data.p_moneyN - m_CurBuyCost.value >= 0;
						lackMoneyHintStr = Wars_Values.stringsDic[107];
						break;
					}
				default: {
						lackMoneyHintStr = Wars_Values.stringsDic[715];
						DebugHandler.LogError("错误:商城暂未使用到该货币购买商品!");
						break;
					}
			}
			if (!isEnough) {
				CommonFunc.Instance.ShowMsgBox(lackMoneyHintStr);
				return;
			}

			// After the request is sent, the dialog stays open until _receiveUnlockScreen sees the
			// unlock answer for it.
			if (m_DelegateFunc == null) {
				Req_BuyProduct req = new Req_BuyProduct();
				req.givePlayerID = -1;
				req.moneyType = (int)m_CurBuyCost.type;
				req.productID = m_PropCfg.ID;
				req.count = m_CurAmount;
				NetManager.Send(req, CToSEventCode.Req_BuyProduct);
				DebugHandler.Log("已发送购买商品请求");
				DebugHandler.Log("givePlayerID: " + req.givePlayerID);
				DebugHandler.Log("moneyType: " + req.moneyType);
				DebugHandler.Log("productID: " + req.productID);
				DebugHandler.Log("count: " + req.count);

				CommonFunc.Instance.ShowSendMsgBox(MessageBoxType.BuyProduct);
			}
			else {
				m_DelegateFunc(m_CurAmount);
			}
		}

	}

	void OnClickCancelBtn(GameObject obj) {
		gameObject.SetActive(false);
	}

	void _receiveUnlockScreen(SessionData sd) {
		// Answers that arrive while the dialog is hidden are ignored, and only unlocks whose
		// source command is Req_BuyProduct close it.
		if (!gameObject.activeSelf) {
			return;
		}
		Ans_UnlockScreen ans = sd.getData<Ans_UnlockScreen>();
		if (ans.srcCmd == (int)CToSEventCode.Req_BuyProduct) {
			DebugHandler.Log("2501 ConfirmBuyPanel._receiveUnlockScreen");
			gameObject.SetActive(false);
		}
	}
}
