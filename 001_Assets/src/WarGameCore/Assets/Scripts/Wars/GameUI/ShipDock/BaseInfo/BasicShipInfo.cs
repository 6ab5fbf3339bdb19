/*
 * Shows the base stats of the ship selected in the dock, both as numbers and as bars scaled
 * against configured maxima. Awake fills the fixed row titles, reads the maxima once and makes the
 * whole panel open the detail panel on click. UpdateShipInfo reads the selected ship and has
 * _checkAllProperty compute hp, displacement, speed and the best damage per weapon group into
 * fields. It then writes the texts, chooses which optional damage rows appear and sizes the
 * background to match. EnableDetailButton switches the click-through and its icon on or off.
 */
using NorneDor;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BasicShipInfo : BaseUIClass
{
	public Text ShipName;

	public Text[] InfoTitleText;

	// hp, dis, spd, main, tor, anti
	public Text[] InfoValueText;
	
	// 1 ~ 6 items
	public RectTransform[] InfoBar;

	public GameObject OpenShipDetail;

	public RectTransform BGPic;	

	/// <summary>
	/// Values that _checkAllProperty computes for the current ship; each bar divides one of these
	/// by the matching Max field below.
	/// </summary>
	private int _hp = 0;
	private int _displacement = 0;
	private float _moveSpeed = 0f;
	private int _mainGunDmg = 0;
	private int _torpedoDmg = 0;
	private int _antisubDmg = 0;

	private int _hpMax = 0;
	private int _displacementMax = 0;
	private float _moveSpeedMax = 0f;
	private int _mainGunDmgMax = 0;
	private int _torpedoDmgMax = 0;
	private int _antisubDmgMax = 0;
	

	private WeaponInfoType _weaponInfoType = WeaponInfoType.None;
	/// <summary>
	/// Which optional damage rows to show: None hides rows 4 and 5, Torpedo or Antisub uses row 4
	/// alone, and Both uses rows 4 and 5.
	/// </summary>
	private enum WeaponInfoType
	{
		None = 0,
		Torpedo = 1,
		Antisub = 2,
		Both = 3
	}

	/// <summary>
	/// Background heights for four, five and six visible rows, picked per WeaponInfoType.
	/// </summary>
	private float _height1 = 297;
	private float _height2 = 352;
	private float _height3 = 407;

	/// <summary>
	/// Scratch vectors refilled before each sizeDelta and localScale assignment.
	/// </summary>
	private Vector2 _tmpVec2 = new Vector2();
	private Vector3 _tmpVec3 = new Vector3();

	public void Init()
	{
	}

	public override void SetVisible(bool isVisible)
	{
		gameObject.SetActive(isVisible);

		if (isVisible)
			Init();
	}

	public void EnableDetailButton(bool enable)
	{
		OpenShipDetail.SetActive(enable);

		// Sets the click on the panel's own GameObject, the same handler Awake installs, not on
		// the icon.
		if (!enable)
			UGUIListener.Get(gameObject).onClick = null;
		else
			UGUIListener.Get(gameObject).onClick = _onOpenShipDetail;
	}

	public void UpdateShipInfo()
	{
		// A negative dock selection or ship class hides the panel; a class missing from ShipInfo
		// deactivates it without going through SetVisible.
		if (Wars_Values.p_data.GetDockSelected() < 0)
		{
			SetVisible(false);

			return;
		}

		int shipClassID = (int)Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].shipClass;
		
		// no selected
		if (shipClassID < 0)
		{
			SetVisible(false);
			
			return;
		}

		SetVisible(true);

		Wars_ObjectData shipClassData = Wars_Values.ShipInfo(shipClassID);
		Dictionary<int, float> partPropertyDic = null;

		Wars_Values.p_data.shipsPartPropertyDic.TryGetValue((int)shipClassID, out partPropertyDic);

		if (shipClassData == null)
		{
			gameObject.SetActive(false);

			return;
		}

		// Must run before the texts below, because it fills every value field and _weaponInfoType.
		_checkAllProperty(shipClassData, partPropertyDic);

		string shipName;
		Wars_Values.typesShipNameDic.TryGetValue(shipClassID, out shipName);
		ShipName.text = shipName;

		InfoValueText[0].text = _hp.ToString();
		InfoValueText[1].text = _displacement.ToString();
		InfoValueText[2].text = _moveSpeed.ToString("f1");
		InfoValueText[3].text = _mainGunDmg.ToString();

		WarsPropertyCfg warsPropertyCfg = null;

		switch (_weaponInfoType)
		{
		case WeaponInfoType.None:

			InfoTitleText[4].transform.parent.gameObject.SetActive(false);
			InfoTitleText[5].transform.parent.gameObject.SetActive(false);

			_tmpVec2.x = BGPic.sizeDelta.x;
			_tmpVec2.y = _height1;

			BGPic.sizeDelta = _tmpVec2;

			break;

		case WeaponInfoType.Torpedo:
				
			// Torpedo and Antisub both use row 4, so its title is read from config here for each
			// ship rather than once in Awake.
			warsPropertyCfg = CfgMgr.Instance.GetFromUniqueDic<WarsPropertyCfg>(CfgType.WarsProperty, (int)NFLProto.P_SHIP_PROP.P_Tor);
			InfoTitleText[4].text = warsPropertyCfg.PropertyName;
			
			InfoValueText[4].text = _torpedoDmg.ToString();
			
			InfoTitleText[4].transform.parent.gameObject.SetActive(true);
			InfoTitleText[5].transform.parent.gameObject.SetActive(false);

			_tmpVec2.x = BGPic.sizeDelta.x;
			_tmpVec2.y = _height2;
			
			BGPic.sizeDelta = _tmpVec2;

			break;

		case WeaponInfoType.Antisub:
				
			warsPropertyCfg = CfgMgr.Instance.GetFromUniqueDic<WarsPropertyCfg>(CfgType.WarsProperty, (int)NFLProto.P_SHIP_PROP.P_ATK);
			InfoTitleText[4].text = warsPropertyCfg.PropertyName;
			
			InfoValueText[4].text = _antisubDmg.ToString();
			
			InfoTitleText[4].transform.parent.gameObject.SetActive(true);
			InfoTitleText[5].transform.parent.gameObject.SetActive(false);

			_tmpVec2.x = BGPic.sizeDelta.x;
			_tmpVec2.y = _height2;
			
			BGPic.sizeDelta = _tmpVec2;
			
			break;

		case WeaponInfoType.Both:
				
			warsPropertyCfg = CfgMgr.Instance.GetFromUniqueDic<WarsPropertyCfg>(CfgType.WarsProperty, (int)NFLProto.P_SHIP_PROP.P_Tor);
			InfoTitleText[4].text = warsPropertyCfg.PropertyName;
			
			warsPropertyCfg = CfgMgr.Instance.GetFromUniqueDic<WarsPropertyCfg>(CfgType.WarsProperty, (int)NFLProto.P_SHIP_PROP.P_ATK);
			InfoTitleText[5].text = warsPropertyCfg.PropertyName;
			
			InfoValueText[4].text = _torpedoDmg.ToString();
			InfoValueText[5].text = _antisubDmg.ToString();
			
			InfoTitleText[4].transform.parent.gameObject.SetActive(true);
			InfoTitleText[5].transform.parent.gameObject.SetActive(true);
			
			_tmpVec2.x = BGPic.sizeDelta.x;
			_tmpVec2.y = _height3;
			
			BGPic.sizeDelta = _tmpVec2;
			
			break;
		}

		// Bars scale on x only, by value over max: hp 3000 against a max of 6000 gives 0.5. Bars 4
		// and 5 are scaled even when their rows are hidden, and a zero value gives scale 0.
		_tmpVec3.y = 1f;
		_tmpVec3.z = 1f;

		_tmpVec3.x = (float)_hp / _hpMax;
		InfoBar[0].localScale = _tmpVec3;

		_tmpVec3.x = (float)_displacement / _displacementMax;
		InfoBar[1].localScale = _tmpVec3;

		_tmpVec3.x = _moveSpeed / _moveSpeedMax;
		InfoBar[2].localScale = _tmpVec3;

		_tmpVec3.x = (float)_mainGunDmg / _mainGunDmgMax;
		InfoBar[3].localScale = _tmpVec3;

		_tmpVec3.x = (float)_torpedoDmg / _torpedoDmgMax;
		InfoBar[4].localScale = _tmpVec3;

		_tmpVec3.x = (float)_antisubDmg / _antisubDmgMax;
		InfoBar[5].localScale = _tmpVec3;
	}

	public void UpdateUI()
	{
	}

	private void _addNetworkEvent()
	{
	}

	private void _removeNetworkEvent()
	{
	}

	private void _addDelegate()
	{
		UGUIListener.Get(OpenShipDetail).onClick = _onOpenShipDetail;
	}

	private void _removeDelegate()
	{
		UGUIListener.Get(OpenShipDetail).onClick = null;
	}

	private void _onOpenShipDetail(GameObject obj)
	{
		UIManager.ins.SetUIVisible<DetailShipInfoPanel>("DetailShipInfoPanel", true);
	}

	private void _checkAllProperty(Wars_ObjectData shipInfo, Dictionary<int, float> partPropertyDic)
	{
		// Zeroing first matters because the damage fields below keep the highest value found
		// across all guns.
		_clearOldValue();

			if (shipInfo == null)
				return;

			PlayerData.PLAYERSHIP.GUN[] guns = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].guns;
			
			Wars_GlobalGunData globalGunData = null;
			
			int tempDmg = 0;

			// Empty gun slots (gunID below 0) and guns without global data are skipped. Main guns
			// feed the main gun value; Tor, AntiHeavy and AntiLight feed the torpedo value; Atk
			// feeds the antisub value.
			for (int i = 0; i < guns.Length; i++)
			{
				if (guns[i].gunID < 0)
					continue;

			globalGunData = Wars_Values.GunInfo(guns[i].gunID);

			if (globalGunData == null)
					continue;
	
			if ((eWeaponType)globalGunData.gunType == eWeaponType.Main)
			{
				tempDmg = Wars_Values.GunInfo(guns[i].gunID).damage;
				
				if (tempDmg > _mainGunDmg)
					_mainGunDmg = tempDmg;
			}
			else if ((eWeaponType)globalGunData.gunType == eWeaponType.Tor ||
					(eWeaponType)globalGunData.gunType == eWeaponType.AntiHeavy ||
					(eWeaponType)globalGunData.gunType == eWeaponType.AntiLight)
			{
				tempDmg = globalGunData.damage;
				
				if (tempDmg > _torpedoDmg)
					_torpedoDmg = tempDmg;
			}
				else if ((eWeaponType)globalGunData.gunType == eWeaponType.Atk)
			{
				tempDmg = globalGunData.damage;

				if (tempDmg > _antisubDmg)
					_antisubDmg = tempDmg;
			}
		}

		PlayerData.PLAYERSHIP temp_Ship = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()];

		// Each bonus is a percent from CommonFunc.GetTotalPropertyValue: damage 200 with a total
		// of 15 becomes 200 + 30 = 230, truncated to int.
		if(temp_Ship.shipClass > -1)
		{
			_mainGunDmg += (int)(_mainGunDmg * (CommonFunc.GetTotalPropertyValue((int)NFLProto.P_SHIP_PROP.P_NORMALCOM,temp_Ship.camouflage , shipInfo.objectNum, partPropertyDic, Wars_Values.p_data.GetDockSelected()) * 0.01f));
			
			_torpedoDmg += (int)(_torpedoDmg * (CommonFunc.GetTotalPropertyValue((int)NFLProto.P_SHIP_PROP.P_Tor, temp_Ship.camouflage, shipInfo.objectNum, partPropertyDic, Wars_Values.p_data.GetDockSelected()) * 0.01f));
			
			_antisubDmg += (int)(_antisubDmg * (CommonFunc.GetTotalPropertyValue((int)NFLProto.P_SHIP_PROP.P_ATK, temp_Ship.camouflage, shipInfo.objectNum, partPropertyDic, Wars_Values.p_data.GetDockSelected()) * 0.01f));
			
			_hp = (int)shipInfo.maxHp;
			
			_hp += (int)(_hp * (CommonFunc.GetTotalPropertyValue((int)NFLProto.P_SHIP_PROP.P_HP, temp_Ship.camouflage, shipInfo.objectNum, partPropertyDic, Wars_Values.p_data.GetDockSelected()) * 0.01));
			
			// Speed is maxSpeed*(1 - fullLoadSpeed) plus the part of maxSpeed*fullLoadSpeed left
			// by where current displacement sits between min and max. With maxSpeed 30 and
			// fullLoadSpeed 0.2, that gives 30 at minimum displacement and 24 at maximum, before
			// the percent bonus.
			_moveSpeed = (shipInfo.maxSpeed * (1.0f - shipInfo.shipData[0].fullLoadSpeed)) + (1.0f - (Singleton<CommonFunc>.Instance.GetCurrentShipDis(true) - shipInfo.shipData[0].minDisplace) / (float)(shipInfo.shipData[0].maxDisplace - shipInfo.shipData[0].minDisplace)) * shipInfo.maxSpeed * shipInfo.shipData[0].fullLoadSpeed;
			
			_moveSpeed += _moveSpeed * (CommonFunc.GetTotalPropertyValue((int)NFLProto.P_SHIP_PROP.P_FORWARD, temp_Ship.camouflage, shipInfo.objectNum, partPropertyDic, Wars_Values.p_data.GetDockSelected()) * 0.01f);
		}

		// The row choice uses damage after bonuses, so a group counts as present only if its final
		// value is above 0.
		bool hasTorpedo = _torpedoDmg > 0 ? true : false;
		bool hasAntisub = _antisubDmg > 0 ? true : false;

		if (hasTorpedo && hasAntisub)
			_weaponInfoType = WeaponInfoType.Both;
		else if (hasTorpedo)
			_weaponInfoType = WeaponInfoType.Torpedo;
		else if (hasAntisub)
			_weaponInfoType = WeaponInfoType.Antisub;
		else
			_weaponInfoType = WeaponInfoType.None;

		// Taken from CommonFunc.GetCurrentShipDis(true), the same figure the speed formula uses,
		// not from shipInfo.
		_displacement = Singleton<CommonFunc>.Instance.GetCurrentShipDis(true);
	}

	private void _checkAllPropertyMax()
	{
		// Reads each stat's ceiling by property ID. Awake calls this once, so the maxima stay
		// fixed for the panel's life.
		WarsShipMaxValueCfg warsShipMaxValueCfg = null;

		warsShipMaxValueCfg = CfgMgr.Instance.GetFromUniqueDic<WarsShipMaxValueCfg>(CfgType.WarsShipMaxValue, (int)NFLProto.P_SHIP_PROP.P_HP);
		_hpMax = (int)warsShipMaxValueCfg.Max;

		warsShipMaxValueCfg = CfgMgr.Instance.GetFromUniqueDic<WarsShipMaxValueCfg>(CfgType.WarsShipMaxValue, (int)NFLProto.P_SHIP_PROP.P_NOWADD);
		_displacementMax = (int)warsShipMaxValueCfg.Max;

		warsShipMaxValueCfg = CfgMgr.Instance.GetFromUniqueDic<WarsShipMaxValueCfg>(CfgType.WarsShipMaxValue, (int)NFLProto.P_SHIP_PROP.P_FORWARD);
		_moveSpeedMax = warsShipMaxValueCfg.Max;

		warsShipMaxValueCfg = CfgMgr.Instance.GetFromUniqueDic<WarsShipMaxValueCfg>(CfgType.WarsShipMaxValue, (int)NFLProto.P_SHIP_PROP.P_NORMALCOM);
		_mainGunDmgMax = (int)warsShipMaxValueCfg.Max;

		warsShipMaxValueCfg = CfgMgr.Instance.GetFromUniqueDic<WarsShipMaxValueCfg>(CfgType.WarsShipMaxValue, (int)NFLProto.P_SHIP_PROP.P_Tor);
		_torpedoDmgMax = (int)warsShipMaxValueCfg.Max;

		warsShipMaxValueCfg = CfgMgr.Instance.GetFromUniqueDic<WarsShipMaxValueCfg>(CfgType.WarsShipMaxValue, (int)NFLProto.P_SHIP_PROP.P_ATK);
		_antisubDmgMax = (int)warsShipMaxValueCfg.Max;
	}

	private void _clearOldValue()
	{
		_hp = 0;
		_displacement = 0;
		_moveSpeed = 0f;
		_mainGunDmg = 0;
		_torpedoDmg = 0;
		_antisubDmg = 0;
	}

	private void Awake()
	{
		WarsPropertyCfg warsPropertyCfg = null;

		// Titles for rows 0 to 3 never change, so they are set once; rows 4 and 5 get their titles
		// in UpdateShipInfo.
		warsPropertyCfg = CfgMgr.Instance.GetFromUniqueDic<WarsPropertyCfg>(CfgType.WarsProperty, (int)NFLProto.P_SHIP_PROP.P_HP);
		InfoTitleText[0].text = warsPropertyCfg.PropertyName;

		warsPropertyCfg = CfgMgr.Instance.GetFromUniqueDic<WarsPropertyCfg>(CfgType.WarsProperty, (int)NFLProto.P_SHIP_PROP.P_NOWADD);
		InfoTitleText[1].text = warsPropertyCfg.PropertyName;

		warsPropertyCfg = CfgMgr.Instance.GetFromUniqueDic<WarsPropertyCfg>(CfgType.WarsProperty, (int)NFLProto.P_SHIP_PROP.P_FORWARD);
		InfoTitleText[2].text = warsPropertyCfg.PropertyName;

		warsPropertyCfg = CfgMgr.Instance.GetFromUniqueDic<WarsPropertyCfg>(CfgType.WarsProperty, (int)NFLProto.P_SHIP_PROP.P_NORMALCOM);
		InfoTitleText[3].text = warsPropertyCfg.PropertyName;

		_checkAllPropertyMax();

		// A click anywhere on the panel opens DetailShipInfoPanel until EnableDetailButton(false)
		// clears it.
		UGUIListener.Get(gameObject).onClick = _onOpenShipDetail;

		_addNetworkEvent();
	}

	void Update ()
	{
	}

	void OnDestroy()
	{
		_removeNetworkEvent();

		// Clears the panel-wide click set by Awake or EnableDetailButton.
		UGUIListener.Get(gameObject).onClick = null;

	}
}
