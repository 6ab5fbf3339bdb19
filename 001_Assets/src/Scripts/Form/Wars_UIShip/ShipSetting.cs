/*
 * Drives the ship screen's main action button and its fan of sub-buttons. SetShipType picks the
 * mode. In buying mode the main button opens the science tree. In enhance mode it toggles the
 * sub-buttons with a staggered rotate tween, after which Update counts down the tween time and
 * shows a blocker button whose click closes the menu again. Each sub-button carries its list index
 * through UIContext, and OnShipCtrl maps that index to the detail, refit, armor or sell action.
 * Selling prices the selected dock's ship, confirms through MessageBox, sends Req_SellShip and
 * advances the waiting box when the server answers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using MsgClass;
using NorneDor;

public class ShipSetting : BaseUIClass {
	public enum ShipSettingType { Unknow = -1, Buying = 0, Enhance = 1, }
	/// <summary>
	/// Both constants are keys into Wars_Values.stringsDic, used to build the sell confirmation
	/// text around the computed price.
	/// </summary>
	public const int SilverCoinMsg = 1231;
	public const int SellPrice = 2020;

	public Text ShipSettingBtn; 
	public GameObject m_MainBtn; 
	public GameObject ShipSubBnParent;
	public GameObject InvisBlockBtn;
	public List<GameObject> ShipSubBns;
	
	public float MoveTime = 0.3f;
	public float RotateAndShowIntervalTime = 0.1f;
	
	/// <summary>
	/// Stays Unknow until SetShipType is called; in that state the main button click and the label
	/// change do nothing.
	/// </summary>
	ShipSettingType settingsType = ShipSettingType.Unknow;
	/// <summary>
	/// Together with _moveTimeCounter this delays showing InvisBlockBtn until the open tween time
	/// has run out; closing the menu clears both.
	/// </summary>
	bool _needInvisBlock = false;
	float _moveTimeCounter = 0;

	public override void SetVisible(bool isVisible) {
		if (isVisible) {
			gameObject.SetActive(true);
			// Each time the panel is shown, the main button is reactivated and the sub-button menu
			// and blocker are reset to closed.
			InitSettingBn();
		}
		else {
			gameObject.SetActive(false);
		}
	}

	void Awake() {
		// Handlers are bound once here and unbound in OnDestroy, so they stay attached while the
		// object is only hidden.
		AddDelegate();
		AddNetworkEvent();
	}

	void Start() {
		InitShow();
	}

	void Update() {
		// Counts down only while positive. Once it falls to 0.0001 or below it is clamped to 0 so
		// later frames skip this block, and the blocker is shown once, provided the menu was not
		// closed in the meantime.
		if (_moveTimeCounter > 0) {
			_moveTimeCounter -= Time.deltaTime;
			if (_moveTimeCounter <= 0.0001) {
				_moveTimeCounter = 0;
				if (_needInvisBlock) {
					InvisBlockBtn.SetActive(_needInvisBlock);
					_needInvisBlock = false;
				}
			}
		}
	}

	void InitShow() {
		m_MainBtn.SetActive(false);
		ShipSubBnParent.SetActive(false);
	}

	void OnDestroy() {
		RemoveDelegate();
		RemoveNetworkEvent();
	}

	public void SetShipType(ShipSettingType type) {
		settingsType = type;
		ChangeSettingBtnWord();
	}

	/// <summary>
	/// Sets the main button label from stringsDic according to the mode; for Unknow the text is
	/// left unchanged.
	/// </summary>
	public void ChangeSettingBtnWord() {
		switch (settingsType) {
			case ShipSettingType.Buying:
				ChangeWord(3551);
				break;
			case ShipSettingType.Enhance:
				ChangeWord(3560);
				break;
		}
	}

	void ChangeWord(int index) {
		ShipSettingBtn.GetComponent<Text>().text = Wars_Values.stringsDic[index];
	}

	void InitSettingBn() {
		m_MainBtn.SetActive(true);
		InvisBlockBtn.SetActive(false);
		_needInvisBlock = false;
		ShipSubBnParent.SetActive(false);
	}

	void AddNetworkEvent() {
		EventClass.AddListener(SToCEventCode.Ans_SellShip, _receiveSellShipSuccess);
		EventClass.AddErrorListener(SToCEventCode.Ans_SellShip, _receiveSellShipError);
	}

	void RemoveNetworkEvent() {
		EventClass.RemoveListener(SToCEventCode.Ans_SellShip, _receiveSellShipSuccess);
		EventClass.RemoveErrorListener(SToCEventCode.Ans_SellShip, _receiveSellShipError);
	}

	void _requestSellShip() {
		try {
			Req_SellShip req = new Req_SellShip();
			req.dockID = Wars_Values.p_data.GetDockSelected();
			NetManager.Send(req, CToSEventCode.Req_SellShip);
		}
		catch (System.Exception ex) {
			throw ex;
		}
	}

	/// <summary>
	/// Success and error answers both advance the SellShipWaiting box, so the waiting state ends
	/// whichever way the server replies.
	/// </summary>
	void _receiveSellShipSuccess(SessionData sd) {
		MessageBox.GotoNext(MessageBoxType.SellShipWaiting);
	}

	void _receiveSellShipError(SessionData sd) {
		MessageBox.GotoNext(MessageBoxType.SellShipWaiting);
	}

	#region btn

	void AddDelegate() {
		UGUIListener.Get(m_MainBtn).onClick += OnClickMainBtn;
		for (int i = 0; i < ShipSubBns.Count; i++) {
			UGUIListener.Get(ShipSubBns[i]).onClick += OnShipCtrl;
			// Stores the list index on each sub-button so OnShipCtrl can tell them apart; the
			// order of ShipSubBns therefore decides which action each button triggers.
			UIContext.Attach(ShipSubBns[i], i);
		}
		// Plain assignment replaces any handler already on the blocker, unlike the += used for the
		// other buttons.
		UGUIListener.Get(InvisBlockBtn).onClick = _clickInvisBtn;
	}

	void RemoveDelegate() {
		UGUIListener.Get(m_MainBtn).onClick -= OnClickMainBtn;
		for (int i = 0; i < ShipSubBns.Count; i++) {
			UGUIListener.Get(ShipSubBns[i]).onClick -= OnShipCtrl;
			UIContext.Dettach(ShipSubBns[i]);
		}
		UGUIListener.Get(InvisBlockBtn).onClick = null;
	}

	void OnShipCtrl(GameObject ob) {
		// Index 3 has no action, and indices outside 0 to 4 fall through the switch without
		// effect.
		int index = UIContext.Get<int>(ob);
		switch (index) {
			case 0:
				// 船舶详情
				ShowShipStatePanel();
				break;
			case 1:
				// 船舶改装
				Debug.Log("ShowRefitWeaponPanel");
				ShowRefitWeaponPanel();
				break;
			case 2:
				//船舶装甲
				 MessageBoxPanzerShip();
				break;
			case 3:
				// 乘员
				break;
			case 4:
				MessageBoxSell();
				Debug.Log("出售");
				break;
		}
	}

	void _clickInvisBtn(GameObject ob) {
		_processBtnAnimation(false);
	}

	// 0
	void ShowShipStatePanel() {
		UIManager.ins.SetUIVisible<ShipStatePanel>("ShipStatePanel", true);
	}

	// 1
	void ShowRefitWeaponPanel() {
		// When the level requirement for weapons is not met, the panel is not opened.
		if (!LvLimitPanel.IsLevelEnough(WarsLvLimitType.Weapon)) {
			return;
		}

		UIManager.ins.SetUIVisible<LookWeaponPanel>("LookWeaponPanel", true);
	}

	void OnClickMainBtn(GameObject obj) {
		switch (settingsType) {
			case ShipSettingType.Buying:
				print("买船");
				ShipSubBnParent.SetActive(false);
				UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").ShowScienceTree();
				break;
			case ShipSettingType.Enhance:
				print("战舰改装 科技树");
				// Toggles by the parent's current active state: a closed menu opens with the
				// tween, an open one closes at once.
				_processBtnAnimation(!ShipSubBnParent.activeSelf);
				break;
		}
	}

	#endregion


	void _processBtnAnimation(bool isOpen) {
		if (isOpen) {
			ShipSubBnParent.SetActive(true);
			RectTransform rect;
			Vector3 offRot = new Vector3(90, 0, 0);
			Vector3 onRot = new Vector3(0, 0, 0);
			// The last tween argument grows by RotateAndShowIntervalTime per button, so with 0.1
			// and five buttons it runs 0, 0.1, 0.2, 0.3, 0.4, and the counter below is set to 0.1
			// × 5 = 0.5.
			for (int i = 0; i < ShipSubBns.Count; i++) {
				rect = ShipSubBns[i].gameObject.GetComponent<RectTransform>();
				UITween.ins.TweenRotate(
					rect, offRot, onRot, RotateAndShowIntervalTime, RotateAndShowIntervalTime * i);
			}
			_needInvisBlock = true;
			_moveTimeCounter = RotateAndShowIntervalTime * ShipSubBns.Count;
		}
		else {
			// Closing hides the menu and blocker immediately and cancels any blocker show still
			// pending in Update.
			ShipSubBnParent.SetActive(false);
			_needInvisBlock = false;
			InvisBlockBtn.SetActive(false);
		}
	}

	#region 出售船

	void MessageBoxSell() {
		// Price is the class's base sell value plus belt and deck armor. Each armor type is summed
		// over its F, M and R parts and multiplied by the per-point rate from the first shipData
		// entry. For example, base 1000, belt 10+20+10 at 5 and deck 5+5+5 at 2 gives 1000 + 200 +
		// 30 = 1230.
		int tmepShipClass = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].shipClass;
		int tempPrice = Wars_Values.ShipInfo(tmepShipClass).sell;
		int tempArmor1 =
			Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].armor.beltArmorF +
				Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].armor.beltArmorM +
				Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].armor.beltArmorR;
		int tempArmor2 =
			Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].armor.deckArmorF +
				Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].armor.deckArmorM +
				Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].armor.deckArmorR;
		tempPrice += Wars_Values.ShipInfo(tmepShipClass).shipData[0].armorSellBelt * tempArmor1;
		tempPrice += Wars_Values.ShipInfo(tmepShipClass).shipData[0].armorSellDeck * tempArmor2;

		// The message puts the price between the SellPrice and SilverCoinMsg strings, adds a
		// second line and offers cancel; only the OK path sends the request.
		MessageBox.Show(new MessageBoxInfo() {
			titleStrId = 3558,
			contentStr = Wars_Values.stringsDic[SellPrice] + tempPrice + Wars_Values.stringsDic[SilverCoinMsg] + "\n" + Wars_Values.stringsDic[3559],
			isShowCancel = true,
			okDelegate = OnSendSellRequest,
		});
	}

	/// <summary>
	/// Sends the sell request for the currently selected dock and opens the SellShipWaiting box.
	/// </summary>
	bool OnSendSellRequest() {
		_requestSellShip();
		Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.SellShipWaiting);
		return true;
	}

	int GetShipCoin()
	{
		int value = Wars_Values.p_data.GetDockSelected();
		PlayerData.PLAYERSHIP pship = Wars_Values.p_data.p_ships[value];
		Wars_ObjectData info = Wars_Values.ShipInfo(pship.shipClass);
		int coin = info.shipData[0].sell;
		return coin;
	}

	#endregion

	void MessageBoxPanzerShip() {
		// When the level requirement for armor is not met, the armor panel is not opened.
		if (!LvLimitPanel.IsLevelEnough(WarsLvLimitType.Armor)) {
			return;
		}
		UIManager.ins.SetUIVisible<ArmorPanel>("ArmorPanel", true);
	}


}
