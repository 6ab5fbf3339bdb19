/*
 * Shows the detailed stats of the ship in the currently selected dock and handles selling it.
 * Awake fills the fixed row titles and unit suffixes once and registers the sell button and the
 * network listeners; OnDestroy removes them. Each time SetVisible(true) runs, UpdateShipInfo calls
 * _checkAllProperty, which fills the private stat fields; it then writes them into the value
 * labels and resizes the scroll content to fit the optional weapon rows. Selling runs from the
 * button, through a level check and a confirm box with the computed price, to a server request;
 * the response handlers then close the waiting box.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using NorneDor;

public class DetailShipInfoPanel : BaseUIClass
{
	/// <summary>
	/// Chooses which of the optional weapon rows (title and value index 12 to 14) are shown, and
	/// the matching content height.
	/// </summary>
	private enum WeaponInfoType
	{
		None,
		Torpedo,
		Antisub,
		Both
	}

	/// <summary>
	/// Keys into Wars_Values.stringsDic for labels and messages; SellLimitLv is the player level at
	/// which selling is allowed.
	/// </summary>
	public const int SellText = 822;
	public const int SilverCoinMsg = 1231;
	public const int SellPrice = 2020;
	public const int WinTitle = 2211;
	public const int SunkTitle = 2212;
	public const int GameTimeTitle = 2213;
	public const int GetTimeTitle = 2214;
	public const int TonMsg = 127;
	public const int ThousandMeterMsg = 1116;
	public const int DayMsg = 1042;
	public const int HrMsg = 1043;
	public const int MinMsg = 1044;
	public const int DegreeMsg = 2232;
	public const int RemoveOfficerMsg = 2269;
	public const int SellLimitMsg = 2176;
	public const int SellLimitLv = 4;

	public Text ShipName;
	public Text ShipBtnText;
	/// <summary>
	/// Parallel arrays of at least 15 labels: the same index holds a row's title and its value.
	/// Rows 0 to 11 are always shown; rows 12 to 14 are toggled through their parent GameObject.
	/// </summary>
	public Text[] InfoTitleText;
	public Text[] InfoValueText;
	public RectTransform ContentSize;
	public ScrollRect ScrollContent;
	public GameObject SellBtn;

	/// <summary>
	/// Results of _checkAllProperty for the current ship; _clearOldValue resets them at the start
	/// of each recompute.
	/// </summary>
	private int _win;
	private int _shipSunk;
	private int _hp;
	private int _displacement;
	private float _moveSpeed;
	private int _mainGunDmg;
	private float _mainGunRng;
	private float _fieldOfView;
	private int _turnSpeed;
	private int _scoreRank;
	private int _torpedoDmg;
	private float _torpedoRng;
	private int _antisubDmg;
	private WeaponInfoType _weaponInfoType;
	/// <summary>
	/// Content heights for zero, one, two and three optional weapon rows, 46 units apart. Antisub
	/// alone uses _height2, Torpedo uses _height3 and Both uses _height4.
	/// </summary>
	private float _height1 = 599f;
	private float _height2 = 645f;
	private float _height3 = 691f;
	private float _height4 = 737f;
	/// <summary>
	/// Scratch vector; sizeDelta is a struct property, so it is built here and assigned as a whole.
	/// </summary>
	private Vector2 _tmpVec2 = new Vector2();
	/// <summary>
	/// Unit suffixes are read from the strings dictionary in Awake and stay empty until then.
	/// </summary>
	private string _buildDate = string.Empty;
	private string _serviceTime = string.Empty;
	private string _dayTitle = string.Empty;
	private string _hrTitle = string.Empty;
	private string _minTitle = string.Empty;
	private string _tonTitle = string.Empty;
	private string _thousandMeterTitle = string.Empty;
	private string _degreeTitle = string.Empty;

	#region Public
	public void Init()
	{
		UpdateShipInfo();
	}

	/// <summary>
	/// Hiding only deactivates the panel. Showing recomputes the stats and registers this panel
	/// with ReturnPanel, so the back action returns from the ship detail view.
	/// </summary>
	public override void SetVisible(bool isVisible)
	{
		gameObject.SetActive(isVisible);
		if (isVisible)
		{
			Init();
			// 更新返回事件
			UIManager.ins.GetCompByName<ReturnPanel>("ReturnPanel").SetOpenTypeAndOpen(ReturnPanel.OpenPanelType.ShipDetail, this);
		}
	}

	public void UpdateShipInfo()
	{
		// A negative dock index means no dock is selected; the labels keep whatever they showed
		// before.
		int curDockSelectedID = Wars_Values.p_data.GetDockSelected();
		if (curDockSelectedID < 0)
			return;
		// A negative shipClass is treated as an empty dock and also leaves the panel unchanged.
		int shipID = Wars_Values.p_data.p_ships[curDockSelectedID].shipClass;
		if (shipID < 0)
			return;

		Wars_ObjectData shipInfo = Wars_Values.ShipInfo(shipID);
		Dictionary<int, float> partPropertyDic = null;
		// partPropertyDic stays null when the ship class has no entry and is passed on as null.
		Wars_Values.p_data.shipsPartPropertyDic.TryGetValue(shipID, out partPropertyDic);
		// An unknown ship class hides the whole panel instead of showing stale values.
		if (shipInfo == null)
		{
			gameObject.SetActive(false);
			return;
		}
		_checkAllProperty(shipInfo, partPropertyDic);

		string shipName;
		// If the class has no name entry, shipName stays null and is assigned as is.
		Wars_Values.typesShipNameDic.TryGetValue(shipID, out shipName);
		ShipName.text = shipName;
		InfoValueText[0].text = _buildDate;
		InfoValueText[1].text = _serviceTime;
		InfoValueText[2].text = _win.ToString();
		InfoValueText[3].text = _shipSunk.ToString();
		InfoValueText[4].text = _hp.ToString();
		InfoValueText[5].text = _displacement.ToString() + _tonTitle;
		// Speed is shown with one decimal, so 27.25 becomes "27.3", followed by the distance
		// suffix, "/" and the hour suffix.
		InfoValueText[6].text = _moveSpeed.ToString("f1") + _thousandMeterTitle + "/" + _hrTitle;
		InfoValueText[7].text = _mainGunDmg.ToString();
		InfoValueText[8].text = _mainGunRng.ToString("f1") + _thousandMeterTitle;
		InfoValueText[9].text = _fieldOfView.ToString("f1") + _thousandMeterTitle;
		InfoValueText[10].text = _turnSpeed.ToString() + _degreeTitle;
		InfoValueText[11].text = _scoreRank.ToString();
		WarsPropertyCfg property = null;
		// Each case sets the titles and values only for the rows it shows and hides the rest, then
		// sets the content height from the row count.
		switch (_weaponInfoType)
		{
			case WeaponInfoType.None:
				InfoTitleText[12].transform.parent.gameObject.SetActive(false);
				InfoTitleText[13].transform.parent.gameObject.SetActive(false);
				InfoTitleText[14].transform.parent.gameObject.SetActive(false);
				_tmpVec2.x = ContentSize.sizeDelta.x;
				_tmpVec2.y = _height1;
				ContentSize.sizeDelta = _tmpVec2;
				break;
			case WeaponInfoType.Torpedo:
				// The optional row titles come from the property config. They are looked up on
				// every refresh because rows 12 to 14 change meaning with the weapon type.
				property = CfgMgr.Instance.GetFromUniqueDic<WarsPropertyCfg>(CfgType.WarsProperty, (int)Wars_PartPropertyType.TorpedoDamage);
				InfoTitleText[12].text = property.PropertyName;
				property = CfgMgr.Instance.GetFromUniqueDic<WarsPropertyCfg>(CfgType.WarsProperty, (int)Wars_PartPropertyType.TorpedoRange);
				InfoTitleText[13].text = property.PropertyName;
				InfoValueText[12].text = _torpedoDmg.ToString();
				InfoValueText[13].text = _torpedoRng.ToString("f1") + _thousandMeterTitle;
				InfoTitleText[12].transform.parent.gameObject.SetActive(true);
				InfoTitleText[13].transform.parent.gameObject.SetActive(true);
				InfoTitleText[14].transform.parent.gameObject.SetActive(false);
				_tmpVec2.x = ContentSize.sizeDelta.x;
				_tmpVec2.y = _height3;
				ContentSize.sizeDelta = _tmpVec2;
				break;
			case WeaponInfoType.Antisub:
				property = CfgMgr.Instance.GetFromUniqueDic<WarsPropertyCfg>(CfgType.WarsProperty, (int)Wars_PartPropertyType.AntisubDamage);
				InfoTitleText[12].text = property.PropertyName;
				InfoValueText[12].text = _antisubDmg.ToString();
				InfoTitleText[12].transform.parent.gameObject.SetActive(true);
				InfoTitleText[13].transform.parent.gameObject.SetActive(false);
				InfoTitleText[14].transform.parent.gameObject.SetActive(false);
				_tmpVec2.x = ContentSize.sizeDelta.x;
				_tmpVec2.y = _height2;
				ContentSize.sizeDelta = _tmpVec2;
				break;
			case WeaponInfoType.Both:
				property = CfgMgr.Instance.GetFromUniqueDic<WarsPropertyCfg>(CfgType.WarsProperty, (int)Wars_PartPropertyType.TorpedoDamage);
				InfoTitleText[12].text = property.PropertyName;
				property = CfgMgr.Instance.GetFromUniqueDic<WarsPropertyCfg>(CfgType.WarsProperty, (int)Wars_PartPropertyType.TorpedoRange);
				InfoTitleText[13].text = property.PropertyName;
				property = CfgMgr.Instance.GetFromUniqueDic<WarsPropertyCfg>(CfgType.WarsProperty, (int)Wars_PartPropertyType.AntisubDamage);
				InfoTitleText[14].text = property.PropertyName;
				InfoValueText[12].text = _torpedoDmg.ToString();
				InfoValueText[13].text = _torpedoRng.ToString("f1") + _thousandMeterTitle;
				InfoValueText[14].text = _antisubDmg.ToString();
				InfoTitleText[12].transform.parent.gameObject.SetActive(true);
				InfoTitleText[13].transform.parent.gameObject.SetActive(true);
				InfoTitleText[14].transform.parent.gameObject.SetActive(true);
				_tmpVec2.x = ContentSize.sizeDelta.x;
				_tmpVec2.y = _height4;
				ContentSize.sizeDelta = _tmpVec2;
				break;
		}
		// Scrolls back to the top after the content height changes.
		ScrollContent.verticalNormalizedPosition = 1f;
	}

	public void UpdateUI()
	{
	}
	#endregion

	#region Private
	/// <summary>
	/// These are registered in Awake and removed in OnDestroy, not on enable or disable, so sell
	/// responses are still handled while the panel is inactive.
	/// </summary>
	private void _addNetworkEvent()
	{
		EventClass.AddListener(SToCEventCode.SToC_Req_SellShip, _receiveSellShipSuccess);
		EventClass.AddErrorListener(SToCEventCode.SToC_Req_SellShip, _receiveSellShipError);
	}

	private void _removeNetworkEvent()
	{
		// Removal passes the same methods as registration, so the delegates compare equal and the
		// listeners are detached.
		EventClass.RemoveListener(SToCEventCode.SToC_Req_SellShip, _receiveSellShipSuccess);
		EventClass.RemoveErrorListener(SToCEventCode.SToC_Req_SellShip, _receiveSellShipError);
	}

	private void _addDelegate()
	{
		// Assigning onClick replaces any earlier handler on the button instead of adding one.
		UGUIListener.Get(SellBtn).onClick = _onSellShip;
	}

	private void _removeDelegate()
	{
		UGUIListener.Get(SellBtn).onClick = null;
	}

	/// <summary>
	/// On success the waiting box is advanced and ReturnPanel's close event runs to leave the
	/// detail view.
	/// </summary>
	private void _receiveSellShipSuccess(SessionData sd)
	{
		MessageBox.GotoNext(MessageBoxType.SellShipWaiting);
		UIManager.ins.GetCompByName<ReturnPanel>("ReturnPanel").OnCloseEvent();
	}

	/// <summary>
	/// On error only the waiting box is advanced, and the panel stays open.
	/// </summary>
	private void _receiveSellShipError(SessionData sd)
	{
		MessageBox.GotoNext(MessageBoxType.SellShipWaiting);
	}

	/// <summary>
	/// Below level SellLimitLv the level is substituted into the limit message and shown. For
	/// example, level 3 shows the error, while level 4 opens the confirm box.
	/// </summary>
	private void _onSellShip(GameObject obj)
	{
		if (Wars_Values.p_data.p_level < SellLimitLv)
		{
			MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(GamePlayUtility.StringReplaceDigit(SellLimitMsg, SellLimitLv.ToString()));
		}
		else
		{
			MessageBoxSell();
		}
	}

    /// <summary>
    /// The price is the base sell value plus per-point armor rates times the summed front, middle
    /// and rear armor. For example, sell 1000, belt 2+3+1=6 at rate 50 gives +300, and deck 1+1+0=2
    /// at rate 20 gives +40, for 1340. Only shipData[0] supplies the rates.
    /// </summary>
    private void MessageBoxSell()
    {
        int shipType = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].shipClass;
        int sellPrice = Wars_Values.ShipInfo(shipType).sell;
        int curBeltArmor = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].armor.beltArmorF + Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].armor.beltArmorM + Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].armor.beltArmorR;
        int curDeckArmor = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].armor.deckArmorF + Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].armor.deckArmorM + Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].armor.deckArmorR;
        sellPrice += Wars_Values.ShipInfo(shipType).shipData[0].armorSellBelt * curBeltArmor;
        sellPrice += Wars_Values.ShipInfo(shipType).shipData[0].armorSellDeck * curDeckArmor;        
        MessageBox.Show(new MessageBoxInfo
        {
            titleStrId = 3558,
            contentStr = Wars_Values.stringsDic[SellPrice] + sellPrice + Wars_Values.stringsDic[SilverCoinMsg] + "\n" + Wars_Values.stringsDic[3559],
            isShowCancel = true,
            isShowWarning = true,
            okDelegate = _onSendSellRequest
        });
    }

	/// <summary>
	/// Runs when the confirm box is accepted. Each non-null officer on the selected ship gets Dock
	/// and SetID set to -1 locally, before the request is sent and whatever its result.
	/// </summary>
	private bool _onSendSellRequest()
	{
		bool shipOfficerBackToLeave = false;
		List<WarsOfficerInfo> dockOfficerSet = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].officers;
		for (int i = 0; i < dockOfficerSet.Count; ++i)
		{
			if (dockOfficerSet[i] != null)
			{
				dockOfficerSet[i].Dock = -1;
				dockOfficerSet[i].SetID = -1;
				shipOfficerBackToLeave = true;
			}
		}

		// The officer notice is shown once, however many officers were detached.
		if (shipOfficerBackToLeave)
		{
			MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(RemoveOfficerMsg);
		}
		_requestSellShip();
		// The waiting box opened here is later advanced by _receiveSellShipSuccess or
		// _receiveSellShipError.
		CommonFunc.Instance.ShowSendMsgBox(MessageBoxType.SellShipWaiting);
		return true;
	}

	private void _requestSellShip()
	{
		try
		{
			// The request carries only the dock index, read at send time through GetDockSelected.
			NetManager.Send(new MsgClass.Req_SellShip
			{
				dockID = Wars_Values.p_data.GetDockSelected()
			}, CToSEventCode.CToS_SellShip, null);
		}
		catch (System.Exception e)
		{
			throw e;
		}
	}

	/// <summary>
	/// Returns sightRange scaled by the percent bonus from property 14, truncated to an int. For
	/// example, 10 with a bonus of 15 gives 11.5, which becomes "11".
	/// </summary>
	private string _getFieldOfView(Wars_ObjectData shipInfo, Dictionary<int, float> partPropertyDic)
	{
		PlayerData.PLAYERSHIP playerShip = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()];
		int tmpFovValue = 0;
		if (playerShip.shipClass > -1)
		{
			// 偵查範圍(動態)=固定值物件_偵查範圍*(1+CommonFunc.GetTotalPropertyValue(偵查範圍【14】，所有槍砲映射值，固定值物件編號，固定值物件部位累計紀錄表，港口編號))
			tmpFovValue = (int)(shipInfo.sightRange * (1 + (CommonFunc.GetTotalPropertyValue(14, playerShip.camouflage, shipInfo.objectNum, partPropertyDic, Wars_Values.p_data.GetDockSelected()) * 0.01f)));
		}
		return tmpFovValue.ToString();
	}

	/// <summary>
	/// Same pattern with maxturnAngle and property 4. For example, 30 degrees with a bonus of 10
	/// gives 33.
	/// </summary>
	private string _getTurnSpeed(Wars_ObjectData shipInfo, Dictionary<int, float> partPropertyDic)
	{
		PlayerData.PLAYERSHIP playerShip = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()];
		int tmpTurnValue = 0;
		if (playerShip.shipClass > -1)
		{
			// 豐動轉向(動態)=固定值物件_最大轉向角度*(1+CommonFunc.GetTotalPropertyValue(轉向角度【4】，所有槍砲映射值，固定值物件編號，固定值物件部位累計紀錄表，港口編號))
			tmpTurnValue = (int)(shipInfo.shipData[0].maxturnAngle * (1 + (CommonFunc.GetTotalPropertyValue(4, playerShip.camouflage, shipInfo.objectNum, partPropertyDic, Wars_Values.p_data.GetDockSelected()) * 0.01f)));
		}
		return tmpTurnValue.ToString();
	}

	/// <summary>
	/// Takes the longest range among Main guns, then adds the percent bonus from property 15, with
	/// the increase truncated to a whole number. For example, 12.0 with 10 percent adds 1, giving
	/// "13.0", while 12.0 with 5 percent adds 0.6, truncated to 0.
	/// </summary>
	private string _getGunRange(Wars_ObjectData shipInfo, Dictionary<int, float> partPropertyDic)
	{
		PlayerData.PLAYERSHIP playerShip = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()];
		PlayerData.PLAYERSHIP.GUN[] playerShipGuns = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].guns;
		float tmpCompValue = 0f;
		Wars_GlobalGunData gunData = null;
		for (int i = 0; i < playerShipGuns.Length; ++i)
		{
			// A negative gunID marks an empty gun slot.
			if (playerShipGuns[i].gunID < 0)
				continue;
			gunData = Wars_Values.GunInfo(playerShipGuns[i].gunID);
			if (gunData == null)
				continue;
			// 玩家船隻以一般炮矩離來比較計算 //Main 0	
			if (gunData.gunType != (int)Wars_GunType.Main)
				continue;
			float tmpRange = gunData.Range;
			if (tmpRange > tmpCompValue)
				tmpCompValue = tmpRange;
		}

		// 砲彈射程(動態)=max(炮射程)*(1+CommonFunc.GetTotalPropertyValue(炮射程【15】，所有槍砲映射值，固定值物件編號，固定值物件部位累計紀錄表，港口編號))
		if (playerShip.shipClass > -1)
		{
			tmpCompValue += (int)(tmpCompValue * (CommonFunc.GetTotalPropertyValue(15, playerShip.camouflage, shipInfo.objectNum, partPropertyDic, Wars_Values.p_data.GetDockSelected()) * 0.01f));
		}
		return tmpCompValue.ToString("f1");
	}

	/// <summary>
	/// Same as _getGunRange, but over the three torpedo gun types and with property 21.
	/// </summary>
	private string _getTorpedoRange(Wars_ObjectData shipInfo, Dictionary<int, float> partPropertyDic)
	{
		PlayerData.PLAYERSHIP playerShip = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()];
		PlayerData.PLAYERSHIP.GUN[] playerShipGuns = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].guns;
		float tmpCompValue = 0f;
		Wars_GlobalGunData gunData = null;
		for (int i = 0; i < playerShipGuns.Length; ++i)
		{
			if (playerShipGuns[i].gunID < 0)
				continue;
			gunData = Wars_Values.GunInfo(playerShipGuns[i].gunID);
			if (gunData == null)
				continue;
			// 玩家船隻以魚雷全域設定來最為魚雷射程 //TorpedoQuad 1 //TorpedoTwin 4 //TorpedoSub 5	
			if (gunData.gunType == (int)Wars_GunType.TorpedoQuad || gunData.gunType == (int)Wars_GunType.TorpedoTwin || gunData.gunType == (int)Wars_GunType.TorpedoSubMarine)
			{
				float tmpRange = gunData.Range;
				if (tmpRange > tmpCompValue)
					tmpCompValue = tmpRange;
			}
		}
		// 魚雷射程(動態)=魚雷射程*(1+CommonFunc.GetTotalPropertyValue(魚雷射程【21】，所有槍砲映射值，固定值物件編號，固定值物件部位累計紀錄表，港口編號))
		if (playerShip.shipClass > -1)
		{
			tmpCompValue += (int)(tmpCompValue * (CommonFunc.GetTotalPropertyValue(21, playerShip.camouflage, shipInfo.objectNum, partPropertyDic, Wars_Values.p_data.GetDockSelected()) * 0.01f));
		}
		return tmpCompValue.ToString("f1");
	}

	/// <summary>
	/// Resets the cached stats, then scans the fitted guns for the highest damage and range in each
	/// weapon category. It applies the percent bonuses, derives HP, speed, sight and turn rate,
	/// picks the weapon row layout and formats service time.
	/// </summary>
	private void _checkAllProperty(Wars_ObjectData shipInfo, Dictionary<int, float> partPropertyDic)
	{
		_clearOldValue();

		if (shipInfo == null)
			return;

		PlayerData.PLAYERSHIP playerShip = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()];
		PlayerData.PLAYERSHIP.GUN[] playerShipGuns = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].guns;

		Wars_GlobalGunData gunData = null;
		int tmpDmg = 0;
		float tmpRange = 0f;
		// Damage and range maxima are tracked separately per category, so the best damage and the
		// best range may come from different guns.
		for (int i = 0; i < playerShipGuns.Length; ++i)
		{
			if (playerShipGuns[i].gunID < 0)
				continue;
			gunData = Wars_Values.GunInfo(playerShipGuns[i].gunID);
			if (gunData == null)
				continue;

			// 玩家船隻以一般炮來比較最大傷害與一般炮矩離 //Main 0
			if (gunData.gunType == (int)Wars_GunType.Main)
			{
				tmpDmg = Wars_Values.GunInfo(playerShipGuns[i].gunID).damage;
				if (tmpDmg > _mainGunDmg)
					_mainGunDmg = tmpDmg;

				tmpRange = gunData.Range;
				if (tmpRange > _mainGunRng)
					_mainGunRng = tmpRange;
			}
			// 玩家船隻以魚雷全域設定來最為魚雷比較 //TorpedoQuad 1 //TorpedoTwin 4 //TorpedoSub 5
			else if (gunData.gunType == (int)Wars_GunType.TorpedoQuad || gunData.gunType == (int)Wars_GunType.TorpedoTwin || gunData.gunType == (int)Wars_GunType.TorpedoSubMarine)
			{
				tmpDmg = gunData.damage;
				if (tmpDmg > _torpedoDmg)
					_torpedoDmg = tmpDmg;

				tmpRange = gunData.Range;
				if (tmpRange > _torpedoRng)
					_torpedoRng = tmpRange;
			}
			// 玩家船隻以反潛炮全域設定來最為反潛炮比較 //AntiSubMarine 3
			else if (gunData.gunType == (int)Wars_GunType.AntiSubMarine)
			{
				tmpDmg = gunData.damage;
				if (tmpDmg > _antisubDmg)
					_antisubDmg = tmpDmg;
			}
		}

		PlayerData.PLAYERSHIP playerShipInfo = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()];

		// 炮火威力(動態)=max(炮火威力)*(1+CommonFunc.GetTotalPropertyValue(火砲威力【26】，所有槍砲映射值，固定值物件編號，固定值物件部位累計紀錄表，港口編號))
		// 砲彈射程(動態)=max(炮射程)*(1+CommonFunc.GetTotalPropertyValue(炮射程【15】，所有槍砲映射值，固定值物件編號，固定值物件部位累計紀錄表，港口編號))
		// 魚雷威力(動態)=魚雷威力*(1+CommonFunc.GetTotalPropertyValue(魚雷威力【27】，所有槍砲映射值，固定值物件編號，固定值物件部位累計紀錄表，港口編號))
		// 魚雷射程(動態)=魚雷射程*(1+CommonFunc.GetTotalPropertyValue(魚雷射程【21】，所有槍砲映射值，固定值物件編號，固定值物件部位累計紀錄表，港口編號))
		// 反潛炮威力(動態)=反潛炮威力*(1+CommonFunc.GetTotalPropertyValue(反潛炮威力【28】，所有槍砲映射值，固定值物件編號，固定值物件部位累計紀錄表，港口編號))
		// 偵查範圍(動態)=固定值物件_偵查範圍*(1+CommonFunc.GetTotalPropertyValue(偵查範圍【14】，所有槍砲映射值，固定值物件編號，固定值物件部位累計紀錄表，港口編號))
		if (playerShipInfo.shipClass > -1)
		{
			// Each bonus is added as a truncated whole number. For example, damage 100 with a 12.5
			// percent bonus gets +12, giving 112. The float ranges also only gain whole units.
			_mainGunDmg += (int)(_mainGunDmg * (CommonFunc.GetTotalPropertyValue(26, playerShipInfo.camouflage, shipInfo.objectNum, partPropertyDic, Wars_Values.p_data.GetDockSelected()) * 0.01f));
			_mainGunRng += (int)(_mainGunRng * (CommonFunc.GetTotalPropertyValue(15, playerShipInfo.camouflage, shipInfo.objectNum, partPropertyDic, Wars_Values.p_data.GetDockSelected()) * 0.01f));
			_torpedoDmg += (int)(_torpedoDmg * (CommonFunc.GetTotalPropertyValue(27, playerShipInfo.camouflage, shipInfo.objectNum, partPropertyDic, Wars_Values.p_data.GetDockSelected()) * 0.01f));
			_torpedoRng += (int)(_torpedoRng * (CommonFunc.GetTotalPropertyValue(21, playerShipInfo.camouflage, shipInfo.objectNum, partPropertyDic, Wars_Values.p_data.GetDockSelected()) * 0.01f));
			_antisubDmg += (int)(_antisubDmg * (CommonFunc.GetTotalPropertyValue(28, playerShipInfo.camouflage, shipInfo.objectNum, partPropertyDic, Wars_Values.p_data.GetDockSelected()) * 0.01f));
			// HP uses property 11, and its percent factor is a double (0.01) rather than a float.
			_hp = shipInfo.maxHp;
			_hp += (int)(_hp * (CommonFunc.GetTotalPropertyValue(11, playerShipInfo.camouflage, shipInfo.objectNum, partPropertyDic, Wars_Values.p_data.GetDockSelected()) * 0.01));
			// The (1 - fullLoadSpeed) share of maxSpeed is always kept; the fullLoadSpeed share
			// scales with how far current displacement lies below maxDisplace. For example,
			// maxSpeed 30, fullLoadSpeed 0.2, min 1000, max 2000 and current 1500 give 24 + 0.5*6
			// = 27.
			_moveSpeed = shipInfo.maxSpeed * (1 - shipInfo.shipData[0].fullLoadSpeed) + (1 - (float)(CommonFunc.Instance.GetCurrentShipDis(true) - shipInfo.shipData[0].minDisplace) / (float)(shipInfo.shipData[0].maxDisplace - shipInfo.shipData[0].minDisplace)) * shipInfo.maxSpeed * shipInfo.shipData[0].fullLoadSpeed;
			// The speed and sight bonuses are kept as floats, without truncation.
			_moveSpeed += _moveSpeed * (CommonFunc.GetTotalPropertyValue(5, playerShipInfo.camouflage, shipInfo.objectNum, partPropertyDic, Wars_Values.p_data.GetDockSelected()) * 0.01f);
			_fieldOfView = shipInfo.sightRange;
			_fieldOfView += _fieldOfView * (CommonFunc.GetTotalPropertyValue(14, playerShipInfo.camouflage, shipInfo.objectNum, partPropertyDic, Wars_Values.p_data.GetDockSelected()) * 0.01f);
			// The turn rate uses property 9 here and truncates both the base angle and the
			// increase.
			_turnSpeed = (int)shipInfo.shipData[0].maxturnAngle;
			_turnSpeed += (int)(_turnSpeed * (CommonFunc.GetTotalPropertyValue(9, playerShipInfo.camouflage, shipInfo.objectNum, partPropertyDic, Wars_Values.p_data.GetDockSelected()) * 0.01f));
		}

		// The layout depends only on damage. A ship whose torpedoes have range but no damage shows
		// no torpedo rows; antisub damage 50 alone selects Antisub.
		bool isShowTorpedo = _torpedoDmg > 0 ? true : false;
		bool isShowAntisub = _antisubDmg > 0 ? true : false;
		if (isShowTorpedo && isShowAntisub)
			_weaponInfoType = WeaponInfoType.Both;
		else if (isShowTorpedo)
			_weaponInfoType = WeaponInfoType.Torpedo;
		else if (isShowAntisub)
			_weaponInfoType = WeaponInfoType.Antisub;
		else
			_weaponInfoType = WeaponInfoType.None;

		_buildDate = playerShip.buildDate;
		// serviceTime is in seconds. For example, 90061 gives 1 day with 3661 left over, then 1
		// hour with 61 left over, then 1 minute.
		int tmpSecond = playerShip.serviceTime;
		int tmpDay = 0, tmpHour = 0, tmpMin = 0;
		tmpDay = tmpSecond / 24 / 60 / 60;
		tmpSecond %= 24 * 60 * 60;
		tmpHour = tmpSecond / 60 / 60;
		tmpSecond %= 60 * 60;
		tmpMin = tmpSecond / 60;
		// Any service time from 1 to 59 seconds shows as 1 minute; zero or negative shows 0
		// minutes.
		if (playerShip.serviceTime < 60 && playerShip.serviceTime > 0)
			tmpMin = 1;
		else if (playerShip.serviceTime <= 0)
			tmpMin = 0;
		_serviceTime = tmpDay.ToString() + _dayTitle + tmpHour.ToString() + _hrTitle + tmpMin.ToString() + _minTitle;
		_win = playerShip.win;
		_shipSunk = playerShip.shipSunk;
		// This is the same displacement value used in the speed formula above.
		_displacement = CommonFunc.Instance.GetCurrentShipDis(true);
		_scoreRank = shipInfo.score;
	}

	/// <summary>
	/// _weaponInfoType is not reset here; _checkAllProperty always reassigns it when shipInfo is
	/// non-null.
	/// </summary>
	private void _clearOldValue()
	{
		_buildDate = string.Empty;
		_serviceTime = string.Empty;
		_win = 0;
		_shipSunk = 0;
		_hp = 0;
		_displacement = 0;
		_moveSpeed = 0f;
		_mainGunDmg = 0;
		_mainGunRng = 0f;
		_fieldOfView = 0f;
		_turnSpeed = 0;
		_scoreRank = 0;
		_torpedoDmg = 0;
		_torpedoRng = 0f;
		_antisubDmg = 0;
	}

	/// <summary>
	/// Rows 0 to 3 take their titles from the strings dictionary and rows 4 to 11 from the property
	/// config. Rows 12 to 14 are titled on each refresh. PropertyName is read directly, so each of
	/// these config entries must exist.
	/// </summary>
	private void Awake()
	{
		string tmpString;

		Wars_Values.stringsDic.TryGetValue(SellText, out tmpString);
		ShipBtnText.text = tmpString;
		Wars_Values.stringsDic.TryGetValue(GetTimeTitle, out tmpString);
		InfoTitleText[0].text = tmpString;
		Wars_Values.stringsDic.TryGetValue(GameTimeTitle, out tmpString);
		InfoTitleText[1].text = tmpString;
		Wars_Values.stringsDic.TryGetValue(WinTitle, out tmpString);
		InfoTitleText[2].text = tmpString;
		Wars_Values.stringsDic.TryGetValue(SunkTitle, out tmpString);
		InfoTitleText[3].text = tmpString;

		WarsPropertyCfg property = null;
		property = CfgMgr.Instance.GetFromUniqueDic<WarsPropertyCfg>(CfgType.WarsProperty, (int)Wars_PartPropertyType.HP);
		InfoTitleText[4].text = property.PropertyName;
		property = CfgMgr.Instance.GetFromUniqueDic<WarsPropertyCfg>(CfgType.WarsProperty, (int)Wars_PartPropertyType.Displacement);
		InfoTitleText[5].text = property.PropertyName;
		property = CfgMgr.Instance.GetFromUniqueDic<WarsPropertyCfg>(CfgType.WarsProperty, (int)Wars_PartPropertyType.Speed);
		InfoTitleText[6].text = property.PropertyName;
		property = CfgMgr.Instance.GetFromUniqueDic<WarsPropertyCfg>(CfgType.WarsProperty, (int)Wars_PartPropertyType.GunDamage);
		InfoTitleText[7].text = property.PropertyName;
		property = CfgMgr.Instance.GetFromUniqueDic<WarsPropertyCfg>(CfgType.WarsProperty, (int)Wars_PartPropertyType.GunRange);
		InfoTitleText[8].text = property.PropertyName;
		property = CfgMgr.Instance.GetFromUniqueDic<WarsPropertyCfg>(CfgType.WarsProperty, (int)Wars_PartPropertyType.Sight);
		InfoTitleText[9].text = property.PropertyName;
		property = CfgMgr.Instance.GetFromUniqueDic<WarsPropertyCfg>(CfgType.WarsProperty, (int)Wars_PartPropertyType.TurnSpeed);
		InfoTitleText[10].text = property.PropertyName;
		property = CfgMgr.Instance.GetFromUniqueDic<WarsPropertyCfg>(CfgType.WarsProperty, (int)Wars_PartPropertyType.Score);
		InfoTitleText[11].text = property.PropertyName;

		Wars_Values.stringsDic.TryGetValue(DayMsg, out tmpString);
		_dayTitle = tmpString;
		Wars_Values.stringsDic.TryGetValue(HrMsg, out tmpString);
		_hrTitle = tmpString;
		Wars_Values.stringsDic.TryGetValue(MinMsg, out tmpString);
		_minTitle = tmpString;
		Wars_Values.stringsDic.TryGetValue(TonMsg, out tmpString);
		_tonTitle = tmpString;
		Wars_Values.stringsDic.TryGetValue(ThousandMeterMsg, out tmpString);
		_thousandMeterTitle = tmpString;
		Wars_Values.stringsDic.TryGetValue(DegreeMsg, out tmpString);
		_degreeTitle = tmpString;

		// Registration happens once per instance and is paired with the removals in OnDestroy.
		_addDelegate();
		_addNetworkEvent();
	}

	void Update()
	{

	}

	/// <summary>
	/// Unregistering here keeps the static event tables from calling into a destroyed panel.
	/// </summary>
	void OnDestroy()
	{
		_removeNetworkEvent();
		_removeDelegate();
	}
	#endregion
}
