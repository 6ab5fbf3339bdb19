/*
 * Drives the refit panel, where the player picks a weapon for one gun set of the docked ship, sets
 * its two ammunition counts, and sends the change to the server. InitPanel builds the candidate
 * list and a pooled row of ShipGunWeap buttons, then auto-selects the installed weapon, or the
 * empty entry when nothing is installed. Each selection runs OnClickWeaponBtn, which fills the
 * attribute rows and then calls CheckCanSetGun and ShowCurDisplacement. The ammo buttons and the
 * apply-to-all toggle change m_aBombCount, m_bBombCount or SetIDList, and each change recomputes
 * the projected displacement kept in m_CurSettedShipDis. CurClickCallBack checks that value and
 * sends a ModifyGun request, and the reply updates the player's ship data and calls InitPanel
 * again to rebuild the panel.
 */
#region using
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
#endregion


public class RefitPanel : MonoBehaviour 
{
	#region Reference
	public Text Tittle;
	public Button CloseBtn;
    public GameObject Bbtn;
	public Text AttriTitle;
	
	/// <summary>
	/// Template rows that Awake clones under the template's own parent; the templates themselves
	/// are never added to the row lists.
	/// </summary>
	public Text LeftWeapAttritexNamePrefab;
	public Text LeftWeapAttritexValuePrefab;


	public Text ExcisionNameText;
	public Text ExcisionValueTex;


	public Text HighexplosiveName;
	public Text HighexplosiveValue;
	public Button HighexplosiveAdd;
	public Button HighexplosiveMinus;


	public Text ArmourpiercingName;
	public Text ArmourpiercingValue;
	public Button ArmourpiercingAdd;
	public Button ArmourpiercingMinus;

	public Toggle AllSetbtn;

	public Text AllSetbtnName;

	public Text AllSetDescribe;

	/// <summary>
	/// Template for the weapon buttons; InitPanel clones it under the same parent, keeping the
	/// local transform.
	/// </summary>
	public ShipGunWeap ShipGunPrefab;
	
	public Text WeaponName;
	public Text UsingText;
	public Text Pricetex;
	public Text SellValue;

	/// <summary>
	/// Single highlight object that ShowSelectBk re-parents under whichever weapon button is
	/// selected.
	/// </summary>
	public Transform SelectGunBKTrans;
	public Button SureClick;
    #endregion


	#region Property
	/// <summary>
	/// Awake fills both lists in lockstep with nine entries each, so name row i and value row i
	/// describe the same attribute; OnClickWeaponBtn writes fixed indices 0 to 8.
	/// </summary>
	private List<Text> LeftWeapAttritexNamelist = new List<Text>();
	private List<Text> LeftWeapAttritexValuelist =new List<Text>();

	/// <summary>
	/// Rebuilt on every InitPanel. Index 0 is the empty entry (Guninfo null), and button i in
	/// m_shipbuttonList shows entry i.
	/// </summary>
	private List<WeaponGunWithLock> m_FitWeaponList = new List<WeaponGunWithLock>();
	/// <summary>
	/// Button pool that only grows; InitPanel hides buttons past the current list length instead of
	/// destroying them.
	/// </summary>
	private List<ShipGunWeap> m_shipbuttonList =new List<ShipGunWeap>();
	/// <summary>
	/// Argument of the last InitPanel call, kept so _receiveModifyGun can rebuild the panel for the
	/// same gun set.
	/// </summary>
	private ShipGunWeap CurGlobalGunData;
	/// <summary>
	/// Button selected last. Most handlers dereference it without a null check, so they rely on
	/// InitPanel having already selected a button through SetBkTrans.
	/// </summary>
	private ShipGunWeap CurClickGunInfo;
	/// <summary>
	/// Gun set index and type from the InitPanel argument; both stay -1 until InitPanel has run.
	/// </summary>
	private int curSets = -1;
	private int curtype = -1;

	/// <summary>
	/// One-shot flag: when it is true, the next ToggleCallBack skips the click sound and clears it.
	/// </summary>
	[HideInInspector]
	public bool SoundIsOne;
	/// <summary>
	/// Scratch string shared by most methods for dictionary lookups; its value is only meaningful
	/// right after the lookup that set it.
	/// </summary>
	private string str= string.Empty;

    /// <summary>
    /// Holds the third weapon button, but only when that button is created inside InitPanel, so
    /// later calls that reuse the pooled button leave it as it was.
    /// </summary>
    public GameObject m_AMainGunObj = null;
    #endregion

	#region INIT
	/// <summary>
	/// Wires the button and toggle handlers, fills the fixed labels, and creates the nine attribute
	/// rows. It must run before InitPanel, because selecting a weapon indexes those rows.
	/// </summary>
	void Awake()
    {
		UGUIListener.Get(SureClick.gameObject).onClick = CurClickCallBack;
		UGUIListener.Get(CloseBtn.gameObject).onClick = CloseRefitPanel;


		UGUIListener.Get(HighexplosiveAdd.gameObject).onClick = OnClickABombAddBtn;

		UGUIListener.Get(HighexplosiveMinus.gameObject).onClick = OnClickABombMinusBtn;


		UGUIListener.Get(ArmourpiercingAdd.gameObject).onClick = OnClickBBombAddBtn;

		UGUIListener.Get(ArmourpiercingMinus.gameObject).onClick = OnClickBBombMinusBtn;

		AllSetbtn.onValueChanged.AddListener(ToggleCallBack);




        Wars_Values.stringsDic.TryGetValue(427,out str);
		Tittle.text =str;

		Wars_Values.stringsDic.TryGetValue(415,out str);
		SureClick.GetComponentInChildren<Text>().text =str;



		Wars_Values.stringsDic.TryGetValue(421,out str);
		ArmourpiercingName.text=str;

		Wars_Values.stringsDic.TryGetValue(215,out str);
		ExcisionNameText.text =str;

		Wars_Values.stringsDic.TryGetValue(434,out str);
		AllSetbtnName.text =str;



		Wars_Values.stringsDic.TryGetValue(426,out str);
		AttriTitle.text =str;


		// The order of these nine calls fixes the row indices used later: value row 0 takes Range,
		// 1 weight, 2 damage, 3 maxReload, 4 rotateSpeed, 5 elevation or speed, and rows 6 to 8
		// are only shown for GunType.Gun.
		Wars_Values.stringsDic.TryGetValue(417,out str);
		CloneWeapAttritexName(str);

		Wars_Values.stringsDic.TryGetValue(416,out str);
		CloneWeapAttritexName(str);

		Wars_Values.stringsDic.TryGetValue(418,out str);
		CloneWeapAttritexName(str);

		Wars_Values.stringsDic.TryGetValue(419,out str);
		CloneWeapAttritexName(str);

		Wars_Values.stringsDic.TryGetValue(428,out str);
		CloneWeapAttritexName(str);

		Wars_Values.stringsDic.TryGetValue(429,out str);
		CloneWeapAttritexName(str);

		Wars_Values.stringsDic.TryGetValue(430,out str);
		CloneWeapAttritexName(str);

		Wars_Values.stringsDic.TryGetValue(431,out str);
		CloneWeapAttritexName(str);

		Wars_Values.stringsDic.TryGetValue(432,out str);
		CloneWeapAttritexName(str);

		// Value rows start blank and are filled once a weapon is selected.
		str= string.Empty;
		CloneWeapAttritexValue(str);
		CloneWeapAttritexValue(str);
		CloneWeapAttritexValue(str);
		CloneWeapAttritexValue(str);
		CloneWeapAttritexValue(str);
		CloneWeapAttritexValue(str);
		CloneWeapAttritexValue(str);
		CloneWeapAttritexValue(str);
		CloneWeapAttritexValue(str);
		


	}

	/// <summary>
	/// The ModifyGun handlers are registered only while the panel is enabled, so replies that
	/// arrive while it is hidden are not handled here.
	/// </summary>
	void OnEnable()
	{
		NetManager.AddListener(SToCEventCode.ModifyGun, _receiveModifyGun);
		NetManager.AddErrorListener (SToCEventCode.ModifyGun, _receiveModifyGunError);
	}
	void OnDisable()
	{
		NetManager.RemoveListener(SToCEventCode.ModifyGun, _receiveModifyGun);
		NetManager.RemoveErrorListener (SToCEventCode.ModifyGun, _receiveModifyGunError);
	}

	/// <summary>
	/// Clones one name row, parents it beside the template, resets its scale after parenting, and
	/// appends it, so the order of calls equals the order of the list.
	/// </summary>
	void CloneWeapAttritexName(string s)
	{
		Text text =Instantiate(LeftWeapAttritexNamePrefab);
		text.transform.SetParent(LeftWeapAttritexNamePrefab.transform.parent);
		text.text =s;
		LeftWeapAttritexNamelist.Add(text);
		text.transform.localScale = Vector3.one;
		text.gameObject.SetActive(true);
	}

	void CloneWeapAttritexValue(string s)
	{
		Text text =Instantiate(LeftWeapAttritexValuePrefab);
		text.transform.SetParent(LeftWeapAttritexValuePrefab.transform.parent);
		text.text =s;
		LeftWeapAttritexValuelist.Add(text);
		text.transform.localScale = Vector3.one;
		text.gameObject.SetActive(true);
	}


	/// <summary>
	/// Rebuilds the candidate list for gun set CurGunNumID, syncs the button pool to it, and
	/// auto-selects a button. _receiveModifyGun calls it again after each server reply.
	/// </summary>
	public void InitPanel(ShipGunWeap m_Wars_GlobalGunData)
	{
		CurGlobalGunData =m_Wars_GlobalGunData;
        if (!this.gameObject.activeSelf)
            this.gameObject.SetActive(true);

		shipLocalValue =  Singleton<CommonFunc>.Instance.GetCurShipLocalValue();
		Wars_GlobalGunData info = null;
		m_FitWeaponList.Clear();
		curSets = m_Wars_GlobalGunData.CurGunNumID;
		curtype = m_Wars_GlobalGunData.CurGunType;
		m_InstalledData = Singleton<CommonFunc>.Instance.GetCurSetsWeaponData(curSets);
		// Entry with no gun; selecting it stands for an empty slot, and it stays at index 0.
		WeaponGunWithLock t = new WeaponGunWithLock();

		m_FitWeaponList.Add(t);


		// First come the weapons listed for this set, in listed order. RequiredParts[i] pairs with
		// AvailableWeapon[i] and becomes PartPosID, which stays 0 when the parts array is missing
		// or too short. Unknown gun IDs are skipped.
		if (shipLocalValue.shipData.gunSets[curSets].AvailableWeapon != null)
			for (int i =0;i< shipLocalValue.shipData.gunSets[curSets].AvailableWeapon.Length;i++)
			{
				int t2 = shipLocalValue.shipData.gunSets[curSets].AvailableWeapon[i];
				info = Wars_Values.GunInfo(t2);
				if (info != null)
				{
					t = new WeaponGunWithLock();
					t.Guninfo = info;
					if ((shipLocalValue.shipData.gunSets[curSets].RequiredParts != null) && (i < shipLocalValue.shipData.gunSets[curSets].RequiredParts.Length) && (shipLocalValue.shipData.gunSets[curSets].RequiredParts.Length > 0))
					{
						int t3 = shipLocalValue.shipData.gunSets[curSets].RequiredParts[i];
						t.PartPosID = t3;
					}
					m_FitWeaponList.Add(t);
				}
			}

		// Then comes every other gun that passes the generic fit rule: space within [minSpace,
		// maxSpace] inclusive, nation -1 or the ship's nation, and the set's availableType flag
		// for its gunType. A gun already in the list is skipped by gunID.
		for (int i =0;i< Wars_Values.CheckGunInfoLength();i++)
		{
			info = Wars_Values.GunInfo(i);
			if (info != null)
			{
				bool isHavaGun = false;
				for (int h = 0; h < m_FitWeaponList.Count; h++)
				{
					if (m_FitWeaponList[h].Guninfo != null&&m_FitWeaponList[h].Guninfo.gunID == info.gunID)
					{
						isHavaGun = true;
						break;
					}
				}
				if (isHavaGun)
					continue;

				if (shipLocalValue.shipData.gunSets[curSets].minSpace <= info.space && shipLocalValue.shipData.gunSets[curSets].maxSpace >= info.space)
				{
					if (info.nation == -1 || info.nation == shipLocalValue.shipData.nationID)
					{
						if (shipLocalValue.shipData.gunSets[curSets].availableType[info.gunType])
						{
							t = new WeaponGunWithLock();
							t.Guninfo = info;
							m_FitWeaponList.Add(t);
						}
					}
				}
			}
		}

		// Final candidate count; the remove-then-insert below leaves it unchanged.
		int temlIndex = m_FitWeaponList.Count;


		// Moves the installed weapon to index 1, right after the empty entry, as a fresh entry
		// with PartPosID 0. For example [empty, A, B, C] with C installed becomes [empty, C, A,
		// B]. If the installed gun is not among the candidates, the order stays as built.
		if(m_InstalledData!=null)
		{
			for (int h = 0; h < temlIndex; h++)
			{
				if ( m_FitWeaponList[h].Guninfo!=null&&m_InstalledData.gunID == m_FitWeaponList[h].Guninfo.gunID)
				{
					t = new WeaponGunWithLock();
					t.Guninfo = m_InstalledData;
					t.PartPosID = 0;
					m_FitWeaponList.Remove(m_FitWeaponList[h]);
					m_FitWeaponList.Insert(1, t);
					break;
				}
			}
		}



		// When the pool is no larger than the list, existing buttons are refreshed and the rest
		// are created; otherwise the first temlIndex buttons are refreshed and the surplus is
		// hidden. The click handler is attached only at creation, since pooled buttons keep it.
		if(m_shipbuttonList.Count <=temlIndex)
		{
			for (int i =0; i < m_shipbuttonList.Count;i++)
			{
				m_shipbuttonList[i].gameObject.SetActive(true);
				m_shipbuttonList[i].SetInfo(m_FitWeaponList[i].Guninfo,-1, curSets, curtype, m_Wars_GlobalGunData.m_typeSetInfo, m_FitWeaponList[i]);
				SetBkTrans(m_shipbuttonList[i]);
			}
			for (int i = m_shipbuttonList.Count; i < temlIndex;i++)
			{
				ShipGunWeap sgw = Instantiate(ShipGunPrefab);
				sgw.transform.SetParent(ShipGunPrefab.transform.parent,false);
				sgw.name = i.ToString();
				m_shipbuttonList.Add(sgw);
				sgw.gameObject.SetActive(true);
				UGUIListener.Get(sgw.gameObject).onClick = OnClickWeaponBtn;
				m_shipbuttonList[i].SetInfo(m_FitWeaponList[i].Guninfo,-1, curSets, curtype, m_Wars_GlobalGunData.m_typeSetInfo, m_FitWeaponList[i]);
				SetBkTrans(sgw);
                if (i == 2)
                    m_AMainGunObj = sgw.gameObject;
            }
		}
		else
		{
			for (int i =0; i < temlIndex;i++)
			{
				m_shipbuttonList[i].gameObject.SetActive(true);
				m_shipbuttonList[i].SetInfo(m_FitWeaponList[i].Guninfo,-1, curSets, curtype, m_Wars_GlobalGunData.m_typeSetInfo, m_FitWeaponList[i]);
				SetBkTrans(m_shipbuttonList[i]);
			}
			for (int i =temlIndex; i < m_shipbuttonList.Count;i++)
			{
				m_shipbuttonList[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Called for each refreshed button. It selects the button whose gun matches the installed one,
	/// or the button with no gun when nothing is installed, so the panel opens on the current state
	/// of the slot.
	/// </summary>
	void SetBkTrans(ShipGunWeap go)
	{
		if(m_InstalledData!=null)
		{
			if(go.CurGunData!=null&& m_InstalledData.gunID==go.CurGunData.gunID)
			{
				OnClickWeaponBtn(go.gameObject);
			}
		}
		else
		{
			if(go.CurGunData==null)
			{
				OnClickWeaponBtn(go.gameObject);
			}
		}
	}
	#endregion

   /// <summary>
   /// Maps the raw gunType to a display group: 0 is Gun, 1, 4 and 5 are Torpedo, 2 and 3 are
   /// Antisubmarine. Any other value, or no gun data, falls back to Gun.
   /// </summary>
   private GunType WhichGunType()
	{
        if (CurClickGunInfo.CurGunData == null)
            return GunType.Gun;
		int type = CurClickGunInfo.CurGunData.gunType;
		if(type == 0)
            return GunType.Gun;
        if (type == 1|| type == 4|| type == 5)
            return GunType.Torpedo;
        if (type == 2|| type == 3)
            return GunType.Antisubmarine;
		return GunType.Gun;
	}
    /// <summary>
    /// Base weight plus weightPerBind for each whole bind of each ammo type, truncating the bind
    /// count first. Example: weight 100, bind 2, weightPerBind 5, counts 7 and 4 give 3 and 2
    /// binds, so 100 + 15 + 10 = 125.
    /// </summary>
    public int WeaponWeight(Wars_GlobalGunData globalData)
    {
        int weight = 0;
        int weightBase = globalData.weight;
        int bind = (int)((float)m_aBombCount / (float)globalData.bind);
        int weightBindA = bind * globalData.weightPerBind;
        int bind1 = (int)((float)m_bBombCount / (float)globalData.bind);
        int weightBindB = (bind1 * globalData.weightPerBind);
        weight = weightBase + weightBindA + weightBindB;
        return weight;
    }

    public GameObject GetAMainGunObj()
    {
        return m_AMainGunObj;
    }
    /// <summary>
    /// Ship configuration fetched in InitPanel; ShowCurDisplacement and CheckCanSetGun fetch their
    /// own local copies under the same name.
    /// </summary>
    Wars_ShipLocalValue shipLocalValue;
    #region 当前展示武器界面切换，显示内容变更
    /// <summary>
    /// Counts of the two ammo types for the selected weapon. They are reset on each selection and
    /// changed in steps of bind by the plus and minus buttons.
    /// </summary>
    int m_aBombCount;
    int m_bBombCount;

    /// <summary>
    /// Set IDs that the apply-to-all option covers, rebuilt by CheckCanSetGun on every selection.
    /// </summary>
    private List<int> SetIDList=new List<int>();
	public enum GunType
	{
		Gun,
		Torpedo,
		Antisubmarine
	}

    string s;
	/// <summary>
	/// Handles a weapon button click, whether from the player or from SetBkTrans. It moves the
	/// highlight, makes the button current, fills the name, price and attribute rows, sets the ammo
	/// counts, recomputes SetIDList and the displacement, and warns when the weapon is locked
	/// behind a ship part.
	/// </summary>
	void OnClickWeaponBtn(GameObject obj)
	{
        ShowSelectBk(obj.transform);
		ShipGunWeap shipGun = obj.GetComponent<ShipGunWeap>();
		bool isInstal = m_InstalledData != null;
		bool isInstaling = false;
		CurClickGunInfo = shipGun;

		UsingText.text=string.Empty;
		Pricetex.text=string.Empty;
		SellValue.text=string.Empty;


		// The row 5 label and the visibility of rows 6 to 8 are switched only when the label
		// actually changes. Gun shows rows 6 to 8 and Bbtn, while Torpedo and Antisubmarine hide
		// both, leaving only the first ammo control.
		switch (WhichGunType())
		{
			case GunType.Gun:
                Wars_Values.stringsDic.TryGetValue(429, out s);
                if (!LeftWeapAttritexNamelist[5].text.Equals(s))
				{
					LeftWeapAttritexNamelist[5].text =s;
					for(int i =6; i< LeftWeapAttritexNamelist.Count;i++)
					{
						LeftWeapAttritexNamelist[i].gameObject.SetActive(true);
						LeftWeapAttritexValuelist[i].gameObject.SetActive(true);
					}
				}
                Wars_Values.stringsDic.TryGetValue(422, out s);
				HighexplosiveName.text =s;
			    Bbtn.SetActive (true);
				break;
			case GunType.Torpedo:
                Wars_Values.stringsDic.TryGetValue(433, out s);
                if (!LeftWeapAttritexNamelist[5].text.Equals(s))
				{
					LeftWeapAttritexNamelist[5].text =s;
					for(int i =6; i< LeftWeapAttritexNamelist.Count;i++)
					{
						LeftWeapAttritexNamelist[i].gameObject.SetActive(false);
						LeftWeapAttritexValuelist[i].gameObject.SetActive(false);
					}
				}

				HighexplosiveName.text =Wars_Values.stringsDic[814]+ Wars_Values.stringsDic[411];
			    Bbtn.SetActive (false);
				break;
			case GunType.Antisubmarine:
				Wars_Values.stringsDic.TryGetValue(433, out s);
				if (!LeftWeapAttritexNamelist[5].text.Equals(s))
				{
					LeftWeapAttritexNamelist[5].text =s;
					for(int i =6; i< LeftWeapAttritexNamelist.Count;i++)
					{
						LeftWeapAttritexNamelist[i].gameObject.SetActive(false);
						LeftWeapAttritexValuelist[i].gameObject.SetActive(false);
					}
				}
				HighexplosiveName.text =Wars_Values.stringsDic[815]+ Wars_Values.stringsDic[411];
			    Bbtn.SetActive (false);
				break;
		}

		if(shipGun!=null)
		{
			if(shipGun.CurGunData!=null)
			{
                // isInstaling is true only when the selected gun has the same gunID as the weapon
                // already in this set.
                if (isInstal)
				{
					isInstaling = shipGun.CurGunData.gunID == m_InstalledData.gunID;
				}

				LeftWeapAttritexValuelist[0].text = shipGun.CurGunData.Range.ToString() + Wars_Values.stringsDic[128];


				LeftWeapAttritexValuelist[2].text = shipGun.CurGunData.damage.ToString();
                WeaponName.rectTransform.anchoredPosition = Vector2.zero;
                WeaponName.text =shipGun.CurGunData.gunName;


				if(isInstaling)
				{
					Wars_Values.stringsDic.TryGetValue(413,out str);
					UsingText.text =str;
					Pricetex.gameObject.SetActive(false);

                    SureClick.gameObject.SetActive(!shipGun.IsLock);

					// For the installed weapon, the counts come from the player's saved slot on
					// the selected dock, so the panel shows what is really loaded.
					m_aBombCount =Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].guns[shipGun.CurGunNumID].aBullets;
					m_bBombCount =Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].guns[shipGun.CurGunNumID].bBullets;
				}
				else
				{
					// Net cost of swapping: the installed weapon's sell value minus the new cost,
					// or minus the cost when the slot is empty. Sell 300 and cost 500 show "-200";
					// sell 600 and cost 500 show "+100".
					int t = isInstal ? m_InstalledData.sell - shipGun.CurGunData.cost : - shipGun.CurGunData.cost;
					str = t >= 0 ? "+" + t.ToString() : t.ToString();

					SellValue.text =str;

					Wars_Values.stringsDic.TryGetValue(412,out str);
					Pricetex.text =str;
					Pricetex.gameObject.SetActive(true);

                    SureClick.gameObject.SetActive(!shipGun.IsLock);

					// A weapon not yet installed starts from its defaults multiplied by bind. For
					// example defaultBulletCount [3, 1] with bind 2 gives 6 and 2.
					m_aBombCount =shipGun.CurGunData.defaultBulletCount[0] * shipGun.CurGunData.bind;
					m_bBombCount =shipGun.CurGunData.defaultBulletCount[1] * shipGun.CurGunData.bind;
				}
				ShowABombCount(m_aBombCount);
				ShowBBombCount(m_bBombCount);


				Wars_Values.stringsDic.TryGetValue(610, out str);
				LeftWeapAttritexValuelist[3].text =shipGun.CurGunData.maxReload+str;

				LeftWeapAttritexValuelist[4].text =shipGun.CurGunData.rotateSpeed +Wars_Values.stringsDic[2232]+"/"+str;

				// Row 5 shows elevation for guns and speed for the other groups. Only guns fill
				// rows 6 to 8, with armorPiercing and both spread components scaled by 100.
				switch (WhichGunType())
				{
					case GunType.Gun:
						//仰角
						LeftWeapAttritexValuelist[5].text = shipGun.CurGunData.maxShootAngle +Wars_Values.stringsDic[2232];
					
						LeftWeapAttritexValuelist[6].text =(shipGun.CurGunData.armorPiercing*100).ToString();
						//散布
						LeftWeapAttritexValuelist[7].text =(shipGun.CurGunData.spread.x*100).ToString();
						LeftWeapAttritexValuelist[8].text =(shipGun.CurGunData.spread.y*100).ToString();
						break;
					case GunType.Torpedo:
						//速度
						LeftWeapAttritexValuelist[5].text =shipGun.CurGunData.TorpSpeed +Wars_Values.stringsDic[1116]+"/"+Wars_Values.stringsDic[810];
						break;
					case GunType.Antisubmarine:
							//速度
						LeftWeapAttritexValuelist[5].text =shipGun.CurGunData.TorpSpeed +Wars_Values.stringsDic[1116]+"/"+Wars_Values.stringsDic[810];
						break;
				}
			}
            else
            {
                // The empty entry counts as current when nothing is installed. Confirm then
                // appears only while the apply-to-all toggle is on, and the name is shifted down
                // 20 units.
                isInstaling = isInstal == false;
                Wars_Values.stringsDic.TryGetValue(2101, out str);
                WeaponName.text = str;

                if (isInstaling)
                {
                    WeaponName.rectTransform.anchoredPosition = new Vector2(0, -20);
                    Wars_Values.stringsDic.TryGetValue(413, out str);
                    Pricetex.gameObject.SetActive(false);

                    SureClick.gameObject.SetActive(AllSetbtn.isOn);
                }
                else
                {
                    WeaponName.rectTransform.anchoredPosition = Vector2.zero;
                    // Removing a weapon returns its sell value; with nothing installed the value
                    // shows as "+0".
                    int t = isInstal ? m_InstalledData.sell : 0;
                    str = t >= 0 ? "+" + t.ToString() : t.ToString();

                    SellValue.text = str;
                    Wars_Values.stringsDic.TryGetValue(412, out str);
                    Pricetex.text = str;
                    Pricetex.gameObject.SetActive(true);

                    SureClick.gameObject.SetActive(!shipGun.IsLock);
                }
                str = "0";

                // Only rows active after the group switch are set to "0", then the unit suffixes
                // are appended; hidden rows keep their earlier text.
                for (int i = 0; i < LeftWeapAttritexValuelist.Count; i++)
                {
                    if (LeftWeapAttritexValuelist[i].gameObject.activeSelf)
                        LeftWeapAttritexValuelist[i].text = str;
                }

                LeftWeapAttritexValuelist[0].text += Wars_Values.stringsDic[128];
                LeftWeapAttritexValuelist[1].text += Wars_Values.stringsDic[127];

                LeftWeapAttritexValuelist[3].text += Wars_Values.stringsDic[610];

                LeftWeapAttritexValuelist[4].text += Wars_Values.stringsDic[2232] + "/" + Wars_Values.stringsDic[610];

                switch (WhichGunType())
                {
                    case GunType.Gun:
                        //仰角
                        LeftWeapAttritexValuelist[5].text += Wars_Values.stringsDic[2232];
                        break;
                    case GunType.Torpedo:
                        //速度
                        LeftWeapAttritexValuelist[5].text += Wars_Values.stringsDic[1116] + "/" + Wars_Values.stringsDic[810];
                        break;
                    case GunType.Antisubmarine:
                        //速度
                        LeftWeapAttritexValuelist[5].text += Wars_Values.stringsDic[1116] + "/" + Wars_Values.stringsDic[810];
                        break;
                }

                HighexplosiveValue.text = str;
                ArmourpiercingValue.text = str;
            }

			// CheckCanSetGun must run first, because ShowCurDisplacement reads SetIDList when the
			// toggle is on.
			CheckCanSetGun();
			ShowCurDisplacement();
		}


		// A locked weapon shows a message naming the required part, found from the docked ship's
		// class and the entry's PartPosID.
		if(CurClickGunInfo.IsLock)
		{
			NorneDor.WarsPartCfg partInfo = Singleton<CommonFunc>.Instance.GetShipWarsPartInfo(Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].shipClass,CurClickGunInfo.m_WeaponGunWithLock.PartPosID);

			MessageBox.Show(new MessageBoxInfo()
				{
					isShowOk = true,
					contentStr = string.Format(Wars_Values.stringsDic[10116],partInfo.PartName)
				});
		}
	}

	/// <summary>
	/// Position is zeroed after re-parenting so the highlight sits on the new button's origin.
	/// </summary>
	void ShowSelectBk(Transform Parent)
	{
		SelectGunBKTrans.SetParent(Parent);
        SelectGunBKTrans.gameObject.SetActive(true);
        SelectGunBKTrans.localPosition = Vector3.zero;
	}

	void CloseRefitPanel(GameObject Obj)
	{
		gameObject.SetActive(false);
	}

	void ShowABombCount(int bombCount)
	{
		HighexplosiveValue.text = bombCount.ToString();
	}
	void ShowBBombCount(int bBombCount)
	{
		ArmourpiercingValue.text = bBombCount.ToString();
	}

	/// <summary>
	/// Removes one bind of the first ammo type and clamps at 0. With bind 3 and count 2, the count
	/// becomes 0. Nothing happens for the empty entry.
	/// </summary>
	void OnClickABombMinusBtn(GameObject obj)
	{
        if (CurClickGunInfo.CurGunData==null)return;

		if (m_aBombCount > 0)
		{

            m_aBombCount -= CurClickGunInfo.CurGunData.bind;

            if (m_aBombCount < 0)
                m_aBombCount = 0;

			ShowABombCount(m_aBombCount);
			ShowCurDisplacement();
		}
	}
	/// <summary>
	/// Adds one bind only if both types together stay within magazine. With bind 2, magazine 10 and
	/// counts 6 and 2, a press gives 8, and the next would reach 12 and is refused.
	/// </summary>
	void OnClickABombAddBtn(GameObject obj)
	{
        if (CurClickGunInfo.CurGunData == null) return;
        int temA = m_aBombCount + CurClickGunInfo.CurGunData.bind;
		int allCount = CurClickGunInfo.CurGunData.magazine;
		if (temA + m_bBombCount <= allCount)
		{
			m_aBombCount = temA;
			ShowABombCount(m_aBombCount);
			ShowCurDisplacement();
		}
	}

	void OnClickBBombMinusBtn(GameObject obj)
	{
        if (CurClickGunInfo.CurGunData == null) return;
        if (m_bBombCount > 0)
		{

            m_bBombCount -= CurClickGunInfo.CurGunData.bind;

            if (m_bBombCount < 0)
                m_bBombCount = 0;

			ShowBBombCount(m_bBombCount);
			ShowCurDisplacement();
		}
	}
	void OnClickBBombAddBtn(GameObject obj)
	{
        if (CurClickGunInfo.CurGunData == null) return;
        int temB = m_bBombCount + CurClickGunInfo.CurGunData.bind;
		int allCount = CurClickGunInfo.CurGunData.magazine;
		if (temB + m_aBombCount <= allCount)
		{
			m_bBombCount = temB;
			ShowBBombCount(m_bBombCount);
			ShowCurDisplacement();
		}
	}
	int m_CurSettedShipDis;
	Wars_GlobalGunData m_InstalledData;
	/// <summary>
	/// Projects the ship's displacement after the pending change, starting from the current
	/// displacement and subtracting or adding weapon weights for the affected sets. It stores the
	/// result for CheckIsOverMaxDis, shows it against maxDisplace, and updates weight row 1.
	/// </summary>
	void ShowCurDisplacement()
	{
		int selectIndex = Wars_Values.p_data.GetDockSelected();
		PlayerData.PLAYERSHIP localplayerData = Wars_Values.p_data.p_ships[selectIndex];
		int shipid = Wars_Values.p_data.p_ships[selectIndex].shipClass;
		Wars_ObjectData shipInfo= Wars_Values.ShipInfo(shipid);
		Wars_ShipLocalValue shipLocalValue = Singleton<CommonFunc>.Instance.GetCurShipLocalValue();
		int aCount = 0;
		int curDis = Singleton<CommonFunc>.Instance.GetCurrentShipDis(true);
		aCount = curDis;

		// With apply-to-all on, for every set in SetIDList the mounted gun's weight, including its
		// saved ammo, is removed, and the selected gun's weight with the current counts is added
		// when a gun is selected. Each ammo term truncates after multiplying: 7 rounds, bind 2 and
		// weightPerBind 5 give (int)17.5 = 17.
		if(AllSetbtn.isOn)
		{
			for(int i =0; i <SetIDList.Count;i++)
			{
                if (CurClickGunInfo.CurGunData != null)
                {
                    int removeWeight = 0;
                    int removeGunId = localplayerData.guns[SetIDList[i]].gunID;
                    if (removeGunId >= 0)
                    {
                        Wars_GlobalGunData globalGunData = Wars_Values.GunInfo(removeGunId);
                        if (globalGunData != null)
                        {
                            removeWeight = globalGunData.weight;
                            removeWeight += (int)(((float)localplayerData.guns[SetIDList[i]].aBullets / (float)globalGunData.bind) * globalGunData.weightPerBind);
                            removeWeight += (int)(((float)localplayerData.guns[SetIDList[i]].bBullets / (float)globalGunData.bind) * globalGunData.weightPerBind);
                            aCount -= removeWeight;
                        }
                    }

                    int gunId = CurClickGunInfo.CurGunData.gunID;
                    int addWeight = 0;
                    if (gunId != -1)
                    {
                        Wars_GlobalGunData globalGunData = Wars_Values.GunInfo(gunId);
                        addWeight = globalGunData.weight;
                        addWeight += (int)(((float)m_aBombCount / (float)globalGunData.bind) * globalGunData.weightPerBind);
                        addWeight += (int)(((float)m_bBombCount / (float)globalGunData.bind) * globalGunData.weightPerBind);
                        aCount += addWeight;
                    }
                }
                else
                {
                    int removeWeight = 0;
                    int removeGunId = localplayerData.guns[SetIDList[i]].gunID;
                    if (removeGunId >= 0)
                    {
                        Wars_GlobalGunData globalGunData = Wars_Values.GunInfo(removeGunId);
                        if (globalGunData != null)
                        {
                            removeWeight = globalGunData.weight;
                            removeWeight += (int)(((float)localplayerData.guns[SetIDList[i]].aBullets / (float)globalGunData.bind) * globalGunData.weightPerBind);
                            removeWeight += (int)(((float)localplayerData.guns[SetIDList[i]].bBullets / (float)globalGunData.bind) * globalGunData.weightPerBind);
                            aCount -= removeWeight;
                        }
                    }
                }
			}

		}
		else
		{
            // With apply-to-all off, only this set changes. The cases are: same gun installed,
            // where only the ammo change counts; a different gun, where one weight is swapped for
            // the other; the empty entry, where the installed gun is removed; and an empty slot,
            // where the selected gun is added.
            if (m_InstalledData != null)
            {
                if (CurClickGunInfo.CurGunData != null)
                {
                    // Same gun: only the change in ammo counts, which may be negative. With bind 2
                    // and weightPerBind 3, going from 4 to 8 rounds adds (int)(2 * 3) = 6.
                    if (CurClickGunInfo.CurGunData.gunID == m_InstalledData.gunID)
                    {
                        int curSetID = CurClickGunInfo.CurGunNumID;
                        int gunId = localplayerData.guns[curSetID].gunID;
                        if (gunId != -1)
                        {
                            Wars_GlobalGunData globalGunData = Wars_Values.GunInfo(gunId);
                            int addWeight = 0;
                            addWeight += (int)(((float)(m_aBombCount - localplayerData.guns[curSetID].aBullets) / (float)globalGunData.bind) * globalGunData.weightPerBind);
                            addWeight += (int)(((float)(m_bBombCount - localplayerData.guns[curSetID].bBullets) / (float)globalGunData.bind) * globalGunData.weightPerBind);
                            aCount += addWeight;
                        }
                    }
                    else
                    {
                        int gunId1 = m_InstalledData.gunID;
                        int removeWeight = 0;
                        if (gunId1 != -1)
                        {
                            Wars_GlobalGunData globalGunData = Wars_Values.GunInfo(gunId1);
                            removeWeight = globalGunData.weight;
                            removeWeight += (int)(((float)localplayerData.guns[CurClickGunInfo.CurGunNumID].aBullets / (float)globalGunData.bind) * globalGunData.weightPerBind);
                            removeWeight += (int)(((float)localplayerData.guns[CurClickGunInfo.CurGunNumID].bBullets / (float)globalGunData.bind) * globalGunData.weightPerBind);
                            aCount -= removeWeight;
                        }
                        int gunId = CurClickGunInfo.CurGunData.gunID;
                        int addWeight = 0;
                        if (gunId != -1)
                        {
                            Wars_GlobalGunData globalGunData = Wars_Values.GunInfo(gunId);
                            addWeight = globalGunData.weight;
                            addWeight += (int)(((float)m_aBombCount / (float)globalGunData.bind) * globalGunData.weightPerBind);
                            addWeight += (int)(((float)m_bBombCount / (float)globalGunData.bind) * globalGunData.weightPerBind);
                            aCount += addWeight;
                        }
                    }
                }
                else
                {
                    int removeWeight = m_InstalledData.weight;
                    removeWeight += (int)(((float)localplayerData.guns[CurClickGunInfo.CurGunNumID].aBullets / (float)m_InstalledData.bind) * m_InstalledData.weightPerBind);
                    removeWeight += (int)(((float)localplayerData.guns[CurClickGunInfo.CurGunNumID].bBullets / (float)m_InstalledData.bind) * m_InstalledData.weightPerBind);
                    aCount -= removeWeight;
                }
            }
            else
            {
                if (CurClickGunInfo.CurGunData != null)
                {
                    int gunId = CurClickGunInfo.CurGunData.gunID;
                    int addWeight = 0;
                    if (gunId != -1)
                    {
                        Wars_GlobalGunData globalGunData = Wars_Values.GunInfo(gunId);
                        addWeight = globalGunData.weight;
                        addWeight += (int)(((float)m_aBombCount / (float)globalGunData.bind) * globalGunData.weightPerBind);
                        addWeight += (int)(((float)m_bBombCount / (float)globalGunData.bind) * globalGunData.weightPerBind);
                        aCount += addWeight;
                    }
                }
            }
		}

		// Stored for CheckIsOverMaxDis, and compared against the maximum from the first shipData
		// entry of the docked ship's class.
		m_CurSettedShipDis = aCount;
		string displaceStr = aCount+"/"+shipInfo.shipData[0].maxDisplace;
		ExcisionValueTex.text = displaceStr;

        // Row 1 shows the selected weapon's total weight; with the empty entry it keeps the "0"
        // written by OnClickWeaponBtn.
        if(CurClickGunInfo.CurGunData!=null)
        {
            int weight = WeaponWeight(CurClickGunInfo.CurGunData);
            Wars_Values.stringsDic.TryGetValue(127, out str);
            LeftWeapAttritexValuelist[1].text = string.Format("{0}{1}", weight, str);
        }
	}
	/// <summary>
	/// Sends one ModifyGun request for the current selection. With a weapon installed there are
	/// three cases: the same gun (ammo only, gunNum is the installed ID), a different gun (its ID),
	/// or the empty entry (gunNum -1). With the slot empty it installs the selection, or sends -1
	/// for the empty entry.
	/// </summary>
	void CurClickCallBack(GameObject Obj)
	{
		if(m_InstalledData!=null)
		{
			if(CurClickGunInfo.CurGunData != null)
			{
                    // Refuses to send if the projected displacement exceeds the ship's maximum;
                    // the check uses the value from the last ShowCurDisplacement.
                    if (CheckIsOverMaxDis())
                        return;
                    if (CurClickGunInfo.CurGunData.gunID == m_InstalledData.gunID)
                    {

                        DebugHandler.Log("已发送修改当前武器子弹数的请求");
                        MsgClass.Req_ModifyGun sendData = new MsgClass.Req_ModifyGun();
                        sendData.dockID = Wars_Values.p_data.GetDockSelected();
                        sendData.setID = CurClickGunInfo.CurGunNumID;
                        sendData.bulletA = m_aBombCount;
                        sendData.bulletB = m_bBombCount;
                        sendData.gunNum = m_InstalledData.gunID;
                        // option 1 asks for the change on every set in the group, matching what
                        // the displacement preview counted.
                        sendData.option = AllSetbtn.isOn ? 1 : 0;
                        sendData.gunType = UIManager.ins.GetCompByName<LookWeaponPanel>("LookWeaponPanel").GetSelectedGunType(); //武器位置类型
                        DebugHandler.Log("dockID:" + sendData.dockID + ",setID" + sendData.setID + ",sendData.bulletA" + sendData.bulletA + ",sendData.bulletB" + sendData.bulletB + ",sendData.gunNum" + sendData.gunNum);
                        NetManager.Send(sendData, CToSEventCode.ModifyGun);
                        Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.ModifyGun);
                    }
                    else
                    {
                        DebugHandler.Log("已发送修改武器的请求");
                        MsgClass.Req_ModifyGun sendData = new MsgClass.Req_ModifyGun();
                        sendData.dockID = Wars_Values.p_data.GetDockSelected();
                        sendData.setID = CurClickGunInfo.CurGunNumID;
                        sendData.bulletA = m_aBombCount;
                        sendData.bulletB = m_bBombCount;
                        sendData.gunNum = CurClickGunInfo.CurGunData.gunID;
                        sendData.option = AllSetbtn.isOn ? 1 : 0;
                        sendData.gunType = UIManager.ins.GetCompByName<LookWeaponPanel>("LookWeaponPanel").GetSelectedGunType(); //武器位置类型
                        DebugHandler.Log("dockID:" + sendData.dockID + ",setID" + sendData.setID + ",sendData.bulletA" + sendData.bulletA + ",sendData.bulletB" + sendData.bulletB + ",sendData.gunNum" + sendData.gunNum);
                        NetManager.Send(sendData, CToSEventCode.ModifyGun);
                        Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.ModifyGun);
                    }
			}
			else
			{
                    // Removal path: gunNum -1 and no displacement check.
                    DebugHandler.Log("已发送拆除武器请求");
                    MsgClass.Req_ModifyGun sendData = new MsgClass.Req_ModifyGun();
                    sendData.dockID = Wars_Values.p_data.GetDockSelected();
                    sendData.setID = CurClickGunInfo.CurGunNumID;
                    sendData.bulletA = m_aBombCount;
                    sendData.bulletB = m_bBombCount;
                    sendData.gunNum = -1;
                    sendData.option = AllSetbtn.isOn ? 1 : 0;
                    sendData.gunType = UIManager.ins.GetCompByName<LookWeaponPanel>("LookWeaponPanel").GetSelectedGunType(); //武器位置类型

                    DebugHandler.Log("dockID:" + sendData.dockID + ",setID" + sendData.setID + ",bulletA" + sendData.bulletA + ",bulletB" + sendData.bulletB + ",gunNum" + sendData.gunNum);

                    NetManager.Send(sendData, CToSEventCode.ModifyGun);

                    Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.ModifyGun);
			}

		}
		else
		{
                // With the slot empty, displacement is checked only when a real weapon is chosen.
                if (CurClickGunInfo.CurGunData != null)
                {
                    if (CheckIsOverMaxDis())
                        return;
                }
                DebugHandler.Log("已发送安装或替换武器请求");

                MsgClass.Req_ModifyGun sendData = new MsgClass.Req_ModifyGun();
                sendData.dockID = Wars_Values.p_data.GetDockSelected();
                sendData.setID = CurClickGunInfo.CurGunNumID;
                sendData.bulletA = m_aBombCount;
                sendData.bulletB = m_bBombCount;
                if (CurClickGunInfo.CurGunData == null)
                    sendData.gunNum = -1;
                else
                    sendData.gunNum = CurClickGunInfo.CurGunData.gunID;

                sendData.option = AllSetbtn.isOn ? 1 : 0;
                sendData.gunType = UIManager.ins.GetCompByName<LookWeaponPanel>("LookWeaponPanel").GetSelectedGunType(); //武器位置类型

                DebugHandler.Log("dockID:" + sendData.dockID + ",setID" + sendData.setID + ",sendData.bulletA" + sendData.bulletA + ",sendData.bulletB" + sendData.bulletB + ",sendData.gunNum" + sendData.gunNum);

                NetManager.Send(sendData, CToSEventCode.ModifyGun);

                Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.ModifyGun);

		}
	}

	/// <summary>
	/// True, with an error message, only when the projected displacement is strictly above
	/// maxDisplace, so a value equal to the maximum passes.
	/// </summary>
	private bool CheckIsOverMaxDis()
	{
		int selectIndex = Wars_Values.p_data.GetDockSelected();
		int shipid = Wars_Values.p_data.p_ships[selectIndex].shipClass;
		Wars_ObjectData shipInfo= Wars_Values.ShipInfo(shipid);

		if (m_CurSettedShipDis > shipInfo.shipData[0].maxDisplace)
		{
			MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(4906);
			return true;
		}
		return false;
	}
    /// <summary>
    ///  接收替换武器返回
    /// </summary>
    /// <param name="sd"></param>
    void _receiveModifyGun(SessionData sd)
    {
        // GotoNext runs before parsing, so the waiting box opened by CurClickCallBack advances
        // even when the reply carries no data.
        DebugHandler.Log("OnReceiveModifyGun");

		MessageBox.GotoNext(MessageBoxType.ModifyGun);

        MsgClass.Ans_ModifyGun receiveData = sd.getData<MsgClass.Ans_ModifyGun>();

        if (receiveData == null)
            return;



		int dockID = receiveData.dockID;



		// Applies each returned set to the local ship data and refreshes its model. With
		// apply-to-all there can be several entries.
		for (int i =0;i<receiveData.shipGunInfo.Count;i++)
		{
			int setID = receiveData.shipGunInfo[i].setsID;
			MsgClass.PlayerShipGunInfo shipGunInfo = receiveData.shipGunInfo[i];
			Wars_Values.p_data.p_ships[dockID].guns[setID].gunID = shipGunInfo.gunNum;
			Wars_Values.p_data.p_ships[dockID].guns[setID].aBullets = shipGunInfo.bulletA;
			Wars_Values.p_data.p_ships[dockID].guns[setID].bBullets = shipGunInfo.bulletB;

			UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").ShowWeaponModel(dockID,shipGunInfo.gunNum,setID);
		}


		// Refreshes LookWeaponPanel, then rebuilds this panel so the new weapon moves to index 1
		// and is selected again.
		UIManager.ins.GetCompByName<LookWeaponPanel>("LookWeaponPanel").SetShipGunInfo(CurGlobalGunData.CurGunType);
		InitPanel(CurGlobalGunData);
    }
	/// <summary>
	/// Receives the modify gun error.
	/// </summary>
	/// <param name="sd">Sd.</param>
	void _receiveModifyGunError(SessionData sd)
	{
		// On error the local ship data is left unchanged; the handler logs and shows the error
		// code, then advances the waiting box.
		DebugHandler.Log("OnReceiveModifyGunError");
		MsgClass.ErrorMes receiveData = sd.getData<MsgClass.ErrorMes>();
		DebugHandler.LogError("OnReceiveModifyGunError:" + receiveData.errorCode);
		Singleton<CommonFunc>.Instance.ShowErrorMsgBox(receiveData.errorCode);
		MessageBox.GotoNext(MessageBoxType.ModifyGun);
	}

	/// <summary>
	/// Collects the set IDs in the current type group that can take the selected weapon, and shows
	/// their count. With the empty entry every set in the group qualifies.
	/// </summary>
	void CheckCanSetGun()
	{
		SetIDList.Clear();
		if(CurClickGunInfo.CurGunData!=null)
		{
			Wars_ShipLocalValue shipLocalValue = Singleton<CommonFunc>.Instance.GetCurShipLocalValue();
			for (int i= 0; i< CurClickGunInfo.m_typeSetInfo.setsList.Count;i++)
			{
				int curSetID = CurClickGunInfo.m_typeSetInfo.setsList[i];
				if (shipLocalValue.shipData.gunSets[curSetID].AvailableWeapon != null)
					for(int  j=0; j< shipLocalValue.shipData.gunSets[curSetID].AvailableWeapon.Length;j++)
					{
						if(shipLocalValue.shipData.gunSets[curSetID].AvailableWeapon[j] == CurClickGunInfo.CurGunData.gunID)
						{
							// An explicitly listed weapon qualifies when the set has no parts
							// array, or when its paired part ID is 0 or less, or when that part is
							// installed on the docked ship's class. An index past the end of a
							// non-empty parts array adds nothing here.
							if ((shipLocalValue.shipData.gunSets[curSetID].RequiredParts != null) && (shipLocalValue.shipData.gunSets[curSetID].RequiredParts.Length > 0))
							{
								if (j < shipLocalValue.shipData.gunSets[curSetID].RequiredParts.Length)
								{
									int t3 = shipLocalValue.shipData.gunSets[curSetID].RequiredParts[j];
									if (t3 > 0)
									{
										//该部件是够安装
										int ShipClass = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].shipClass;
										bool isInstalled = Singleton<CommonFunc>.Instance.IsShipPartInstalled(ShipClass, t3);
										if (isInstalled)
											SetIDList.Add(curSetID);
									}
									else
									{
										SetIDList.Add(curSetID);
									}
								}
							}
							else
							{
								SetIDList.Add(curSetID);
							}
						}
					}

				// A set also qualifies through the same generic fit rule InitPanel uses, and the
				// Contains check keeps this rule from adding it twice.
				Wars_GlobalGunData info = CurClickGunInfo.CurGunData;
				if (shipLocalValue.shipData.gunSets[curSetID].minSpace <= info.space && shipLocalValue.shipData.gunSets[curSetID].maxSpace >= info.space)
				{
					if (info.nation == -1 || info.nation == shipLocalValue.shipData.nationID)
					{
						if (shipLocalValue.shipData.gunSets[curSetID].availableType[info.gunType]&&!SetIDList.Contains(curSetID))
						{
							SetIDList.Add(curSetID);
						}
					}
				}
			}
		}
		else
		{
			SetIDList.AddRange(CurClickGunInfo.m_typeSetInfo.setsList);
		}
		AllSetDescribe.text = string.Format(Wars_Values.stringsDic[435],SetIDList.Count);
	}

	/// <summary>
	/// Plays the click sound unless SoundIsOne suppresses it once, adjusts the confirm button for
	/// the empty entry, and recomputes the displacement for the new scope.
	/// </summary>
	void ToggleCallBack(bool on)
	{
		if (!SoundIsOne)
		{
			SourceManager2.ins.PlayAudioSound("Click1");
		}
		else
		{
			SoundIsOne = false;
		}

		bool _bIsTemp = on;

        
        if(_bIsTemp)
		{
			// Turning the toggle on lets the empty entry be confirmed across the group, unless it
			// is locked.
			if (CurClickGunInfo.CurGunData == null)
			{
				SureClick.gameObject.SetActive(!CurClickGunInfo.IsLock);
			}
		}
		else
		{
			// Turning it off with nothing installed and the empty entry selected leaves nothing to
			// apply, so confirm is hidden.
			if(m_InstalledData==null && CurClickGunInfo.CurGunData==null)
				SureClick.gameObject.SetActive(false);
		}
		ShowCurDisplacement();
	}
    #endregion

    [SerializeField]
    public class WeaponGunWithLock
    {
        /// <summary>
        /// Guninfo is null for the empty entry. PartPosID comes from RequiredParts, is 0 for
        /// generic-fit and installed entries, and is used to name the required part in the lock
        /// message.
        /// </summary>
        public Wars_GlobalGunData Guninfo;
        public int PartPosID;
    }
}
