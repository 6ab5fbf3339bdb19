/*
 * Drives the panel for refitting the weapon in one gun set of the selected ship. It lists an empty
 * option, the installed gun and the guns that fit the set, lets the player preview one and edit
 * its two ammo counts, and sends a ModifyGun request. TransmitShipWeaponSets must run before
 * SetVisible(true), because it fills the set index, the installed data and the button list that
 * Init and InitShow read. Each button click updates m_SelectWeaponData and the stats, asks
 * MainMenuPanel for the model and tweens Camera.main to the set. Selections and ammo edits
 * recompute m_CurSettedShipDis, which the apply handler checks against the ship's maxDisplace
 * before sending, while Update swings the camera by mouse drag through a pivot parented on the
 * gun.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using MsgClass;

/// <summary>
/// 改造武器界面脚本
/// </summary>
public class RefitWeaponPanel : BaseUIClass
{
	public GameObject m_ReturnBtn;
	public GameObject m_PreBtn;
	public GameObject m_NextBtn;
	public GameObject m_CenterObj;
	public Text m_TypeItemNameText;
	public Text m_GoldText;
	public Text m_SilverText;
	public Text m_InstallBtnText;
	public GameObject m_InstalledObj;
	public GameObject m_ModifyBtn;
	public GameObject m_DismantleBtn;
	public Text m_WeaponNameText;
	public Text m_SellValueText;
	public Text m_WeightText;
	public Text m_OffstWeightText;
	public Text m_ShootDisText;
	public Text m_DamageText;
	public Text m_PackingText;//装填
	public Text m_DisplacementText;
	public Text m_ArmourPiercingBulletText;
	public Text m_HighExplosiveBulletText;
	public GameObject m_ArmorMinusBtn;
	public GameObject m_ArmorAddBtn;
	public GameObject m_HighMinusBtn;
	public GameObject m_HighAddBtn;
	public GameObject m_EmptyPrefab;
	public Transform m_WeaponListTrans;
	public GameObject m_WeaponPrefab;
	public Transform m_WeaponGridTrans;
	public RectTransform m_WeaponSelectBKTrans;
	public Text m_UsingText;
	public GameObject m_ShipInfoObj;
	public Text m_BulletATitle;
	public GameObject m_BulletBObj;

	private List<int> m_CurTypeSetsList;//当前所指向种类武器的，所有武器隶属的物理槽
	/// <summary>
	/// Candidate guns for the current set, excluding the installed one; button index N maps to
	/// entry N-1 with no installed gun and N-2 with one.
	/// </summary>
	private List<Wars_GlobalGunData> m_FitWeaponList = new List<Wars_GlobalGunData>();
	/// <summary>
	/// Buttons in display order: index 0 is the empty option, index 1 the installed gun when there
	/// is one, then one per m_FitWeaponList entry.
	/// </summary>
	private List<GameObject> m_WeaponBtnList = new List<GameObject>();//当前所有武器按钮列表
	private Wars_GlobalGunData m_InstalledData;//默认安装的武器；null表示当前没有安装的武器
	private Wars_GlobalGunData m_SelectWeaponData;//选择的武器数据；
	private int m_InitWeaponSets = -1;//本次安装武器前的sets
	private int m_CurWeaponSets = -1;//本次选择的将要安装武器的sets
	private int m_SelectType = -1;//当前选择的武器种类
	private int m_CurLabelIndex = -1;//当前选择的标签武器所有的按钮的List下标值
	private int m_CurWeaponIndex = -1000;//-1000表示未赋值,之后赋值为武器按钮的index
	private string m_TypeName = string.Empty;
	/// <summary>
	/// Ammo counts being edited in the UI; the add handlers keep their sum at or below the selected
	/// gun's magazine.
	/// </summary>
	private int m_aBombCount;
	private int m_bBombCount;
	/// <summary>
	/// Chooses the weight and displacement path: true uses the ship's stored ammo for the set,
	/// false the selected gun's default ammo.
	/// </summary>
	private bool m_IsShowingInstalled = true;
	private float m_CamInitNear;
	/// <summary>
	/// Guards m_CamInitNear so a second Init while already lowered does not overwrite the saved
	/// value with 0.01.
	/// </summary>
	private bool m_IsNearLowered;//近裁剪面是否已被调低
	/// <summary>
	/// Holds the gun ID that was installed when the set was loaded, or -1; OnClickReturn shows this
	/// model again.
	/// </summary>
	private int m_InitWeaponClass = -1;
	/// <summary>
	/// Displacement computed by ShowCurDisplacement for the current selection and ammo;
	/// CheckIsOverMaxDis compares it with maxDisplace.
	/// </summary>
	private int m_CurSettedShipDis;//当前选择状态下已设置的排水量
	/// <summary>
	/// Lets the first weapon click after loading pass even while UIMask is active; Show clears it.
	/// </summary>
	private bool m_IsAtFirstShow;//判断是否为第一次显示场景
	/// <summary>
	/// When true, the next ChangCamWhenClickBtn skips its camera move once and clears the flag.
	/// </summary>
	private bool m_IsFromLookWeaponPanel;//判断是否从细看武器界面跳转回来

	//前后摇屏角度幅度系数 
	public float m_LookWeaponTime = 1.0f;
	/// <summary>
	/// Degrees of swing per pixel of horizontal drag per second, clamped to ±MaxChangeAngle in
	/// Update.
	/// </summary>
	public float m_MoveSpeed = 10.0f;
	public float MaxChangeAngle = 30.0f;

	private Transform m_CamTrans;
	private Transform m_WeaponTrans;
	/// <summary>
	/// Pivot object created once in InitCamRotate and parented on the gun; the camera is its child,
	/// so rotating it orbits the camera around the gun.
	/// </summary>
	private Transform m_WeaponChidTrans;
	private Vector3 m_InitCamLocalPos;
	private Vector3 m_CamLookAtPos = Vector3.zero;
	private Vector3 m_LastMousePos = Vector2.zero;
	private float m_ChangedAngle = 0;
	/// <summary>
	/// Pivot rotation captured after reparenting; Update applies the drag angle on top of it, so a
	/// zero angle restores the starting view.
	/// </summary>
	private Quaternion m_WeaponChildInitQuat;
	private const int m_RotateDirection = 1;
	private bool m_IsBeginRotate = false;

	public GameObject m_AMainGunObj;//记录第一种可选武器的按钮
	public GameObject m_FastGoldBtn;
	public GameObject m_FastSilverBtn;

	/// <summary>
	/// 初始化
	/// </summary>
	/// <param name="list">传进来的武器sets列表</param>
	/// <param name="curSets">第一个武器所绑定的sets</param>
	/// <param name="selectType">选择种类</param>
	/// <param name="labelIndex">当前标签下标</param>
	public void TransmitShipWeaponSets(List<int> setsList, int curSets, int selectType, int labelIndex, bool isFromLook = false)
	{
		// Rebuilds the candidate list and buttons for a set. The result depends on the installed
		// gun read here: with none, buttons are [empty, fit0, fit1…]; with one, [empty, installed,
		// fit0…].
		DebugHandler.Log("TransmitShipWeaponSets");
		m_IsFromLookWeaponPanel = isFromLook;

		// Moves the selection background out of the grid first, so the loop below does not destroy
		// it with the old buttons.
		m_WeaponSelectBKTrans.SetParent(m_WeaponListTrans);
		m_WeaponSelectBKTrans.gameObject.SetActive(false);
		m_ChangedAngle = 0;
		// Resets to the sentinel so the next click on any index, including 1, is not ignored as a
		// repeat.
		m_CurWeaponIndex = -1000;
		m_CurTypeSetsList = setsList;
		for (int i = m_WeaponGridTrans.childCount - 1; i >= 0; i--)//清空武器list里原来的所有按钮
		{
			// Destroys the old buttons immediately rather than at end of frame, so the grid holds
			// only the buttons added below.
			UnityEngine.Object.DestroyImmediate(m_WeaponGridTrans.GetChild(i).gameObject, true);
		}
		m_WeaponBtnList.Clear();
		m_InitWeaponSets = m_CurWeaponSets = curSets;
		m_SelectType = selectType;
		m_CurLabelIndex = labelIndex;
		m_SelectWeaponData = m_InstalledData = Singleton<CommonFunc>.Instance.GetCurSetsWeaponData(m_CurWeaponSets);
		Wars_ShipLocalValue curShipLoacalValue = Singleton<CommonFunc>.Instance.GetCurShipLocalValue();
		m_FitWeaponList.Clear();
		Wars_GlobalGunData gunInfoData = null;//对应gunID的全局武器属性结构体
		// Adds the set's own AvailableWeapon IDs first, skipping null table entries and the
		// installed gun, so they lead the list ahead of the general matches.
		if (curShipLoacalValue.shipData.gunSets[curSets].AvailableWeapon != null)
		{
			for (int i = 0; i < curShipLoacalValue.shipData.gunSets[curSets].AvailableWeapon.Length; i++)
			{
				int gunidTemp = curShipLoacalValue.shipData.gunSets[curSets].AvailableWeapon[i];
				gunInfoData = Wars_Values.GunInfo(gunidTemp);
				if (gunInfoData != null)
				{
					if (m_InstalledData == null)//当前无安装武器,添加对应sets的专属武器信息
					{
						m_FitWeaponList.Add(gunInfoData);
					}
					else
					{
						if (gunInfoData.gunID != m_InstalledData.gunID)//若不为已安装武器,则添加对应sets的专属武器信息
						{
							m_FitWeaponList.Add(gunInfoData);
						}
					}
				}
			}
		}
		// Adds any other gun in the global table whose space lies within the set's min/max, whose
		// nation is -1 or the ship's nation, and whose gunType is allowed by the set. Contains
		// skips guns already added from AvailableWeapon, and the installed gun is excluded.
		for (int i = 0; i < Wars_Values.CheckGunInfoLength(); i++)
		{
			gunInfoData = Wars_Values.GunInfo(i);
			//判空,出现空判断指中跳过本次for循环
			if (gunInfoData == null)
			{
				continue;
			}
			if (m_FitWeaponList.Contains(gunInfoData))
			{
				continue;
			}
			if (curShipLoacalValue.shipData.gunSets[curSets].minSpace <= gunInfoData.space &&
				curShipLoacalValue.shipData.gunSets[curSets].maxSpace >= gunInfoData.space)//符合规格
			{
				if (gunInfoData.nation == -1 || gunInfoData.nation == curShipLoacalValue.shipData.nationID)//国籍匹配
				{
					if (curShipLoacalValue.shipData.gunSets[curSets].availableType[gunInfoData.gunType])//类型匹配
					{
						if (m_InstalledData == null)
						{
							m_FitWeaponList.Add(gunInfoData);
						}
						else
						{
							if (gunInfoData.gunID != m_InstalledData.gunID)//当前安装武器不显示在可安装武器列表中
							{
								m_FitWeaponList.Add(gunInfoData);
							}
						}
					}
				}
			}
		}

		// The empty option always exists as index 0, so the list is never empty even with no
		// candidates.
		GameObject empty = GameObject.Instantiate(m_EmptyPrefab) as GameObject;
		UIContext.Attach(empty, 0);
		empty.transform.SetParent(m_WeaponGridTrans);
		empty.transform.localScale = Vector3.one;
		empty.transform.localEulerAngles = Vector3.zero;
		empty.transform.SetAsLastSibling();
		empty.name = "Weapon" + 0;
		empty.transform.Find("Name").GetComponent<Text>().text = Wars_Values.stringsDic[409];
		empty.SetActive(true);
		UGUIListener.Get(empty).onClick = OnClickWeaponBtn;
		m_WeaponBtnList.Add(empty);

		//武器数量为0时，按钮也只有一个空置按钮
		if (m_InstalledData != null)
		{
			CloneWeaponBtn(m_InstalledData, 1);
		}
		// Example: with a gun installed and three fit guns, those guns get indices 2, 3 and 4;
		// with none installed they get 1, 2 and 3.
		int index = m_InstalledData == null ? 1 : 2;//Installed Weapon btn +2
		for (int i = 0; i < m_FitWeaponList.Count; i++)
		{
			CloneWeaponBtn(m_FitWeaponList[i], i + index);
		}
		// Scrolls the list back to its start for the newly loaded set.
		m_WeaponGridTrans.parent.GetComponent<ScrollRect>().horizontalNormalizedPosition = 0;

		m_InitWeaponClass = m_InstalledData != null ? m_InstalledData.gunID : -1;
		m_IsAtFirstShow = true;
		// Re-parents the camera pivot onto the new set's gun position.
		InitCamRotate();//初始化相机朝向
	}

	//克隆一个按钮
	private void CloneWeaponBtn(Wars_GlobalGunData gunData, int btnIndex)
	{
		GameObject go = GameObject.Instantiate(m_WeaponPrefab) as GameObject;
		// Stores the button index on the object; OnClickWeaponBtn reads it back with
		// UIContext.Get<int>.
		UIContext.Attach(go, btnIndex);
		go.transform.SetParent(m_WeaponGridTrans);
		go.transform.localScale = Vector3.one;
		go.transform.localEulerAngles = Vector3.zero;
		go.transform.SetAsLastSibling();
		go.name = "Weapon" + btnIndex;
		RawImage icon = go.transform.Find("Icon").GetComponent<RawImage>();
		icon.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Gun, gunData.iconPath) as Texture;
		go.SetActive(true);
		UGUIListener.Get(go).onClick = OnClickWeaponBtn;
		m_WeaponBtnList.Add(go);
		// Records whichever button receives index 2, which is the first fit gun when a gun is
		// installed and the second when none is; GetAMainGunObj returns it.
		if (btnIndex == 2)
		{
			m_AMainGunObj = go;
		}
	}

	public void ChangeCam(Transform camTrans, Vector3 targetPos, Vector3 targetEuler, float changeTime, Vector3 lookPos)
	{
		// Tweens the camera with ID 200; when it finishes, OnChangeCamOver clears the mask and
		// shows this panel. The look-at point is stored as the tween starts.
		UITween.ins.MoveToTargetTrans(camTrans, targetPos, targetEuler, 200, OnChangeCamOver, changeTime);
		m_CamLookAtPos = lookPos;
	}

	private void OnChangeCamOver(int changeID)
	{
		DebugHandler.Log("OnChangeCamOver");
		UIMask.ins.SetEnable(false);
		//重新初始化相机朝向
		InitCamRotate();
		UIManager.ins.SetUIVisible<RefitWeaponPanel>("RefitWeaponPanel", true);
	}

	private void OnClickWeaponOver(int changeID)
	{
		DebugHandler.Log("OnClickWeaponOver");
		UIMask.ins.SetEnable(false);
		//重新初始化相机朝向
		InitCamRotate();
	}

	/// <summary>
	/// Showing runs Init, which lowers the near clip plane; hiding runs ResetValues first to
	/// restore it and clear the candidate list.
	/// </summary>
	public override void SetVisible(bool isVisible)
	{
		if (isVisible)
		{
			gameObject.SetActive(true);
			Init();
			DebugHandler.Log("m_FitWeaponList.Count" + m_FitWeaponList.Count);
		}
		else
		{
			ResetValues();
			gameObject.SetActive(false);
		}
	}

	private void Init()
	{
		InitData();
		InitShow();
	}

	private void InitData()
	{
		m_CurWeaponIndex = -1000;
		if (!m_IsNearLowered)
		{
			// Saves the original near plane only once, then allows close-up views of small gun
			// models by lowering it to 0.01.
			m_CamInitNear = Camera.main.nearClipPlane;
			m_IsNearLowered = true;
		}
		Camera.main.nearClipPlane = 0.01f;
	}

	private void InitShow()
	{
		m_WeaponSelectBKTrans.gameObject.SetActive(false);
		m_OffstWeightText.gameObject.SetActive(false);
		InitShowTitle();
		// Types 0 and 1 use two ammo rows; every other type shows one row and zeroes the second
		// count so it adds no weight.
		if (m_SelectType == 0 || m_SelectType == 1)//主副炮
		{
			m_BulletATitle.text = Wars_Values.stringsDic[422];
			m_BulletBObj.SetActive(true);
		}
		else
		{
			m_BulletATitle.text = Wars_Values.stringsDic[411];
			m_BulletBObj.SetActive(false);
			m_bBombCount = 0;
		}
		// With no gun installed there is nothing to select by default, so it shows the empty model
		// (gun ID -1) and moves the camera; otherwise it simulates a click on button 1, the
		// installed gun.
		if (m_InstalledData == null)
		{
			m_ShipInfoObj.SetActive(false);
			m_CenterObj.SetActive(false);
			m_IsShowingInstalled = false;//现在展示的不是已安装中的武器而是空置状态
			m_ChangedAngle = 0;//重置角度,使展示的武器不会偏移
			InitCamRotate();
			UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").ShowWeaponModel(Wars_Values.p_data.GetDockSelected(), -1, m_CurWeaponSets);
			ChangCamWhenClickBtn(false);
		}
		else
		{
			OnClickWeaponBtn(m_WeaponBtnList[1]);
		}
	}

	/// <summary>
	/// 改变当前显示武器种类等
	/// </summary>
	private void InitShowTitle()
	{
		// Types 2, 3 and 4 map to string keys that are not in numeric order; an unknown type logs
		// an error and keeps the previous m_TypeName.
		switch (m_SelectType)
		{
			case 0:
				m_TypeName = Wars_Values.stringsDic[403];
				break;
			case 1:
				m_TypeName = Wars_Values.stringsDic[404];
				break;
			case 2:
				m_TypeName = Wars_Values.stringsDic[405];
				break;
			case 3:
				m_TypeName = Wars_Values.stringsDic[408];
				break;
			case 4:
				m_TypeName = Wars_Values.stringsDic[406];
				break;
			default:
				DebugHandler.LogError("错误:没有该种类型武器!");
				break;
		}
		// The label is one-based: label index 0 shows as the type name followed by 1.
		m_TypeItemNameText.text = m_TypeName + (m_CurLabelIndex + 1);
		m_GoldText.text = Wars_Values.p_data.p_moneyG.ToString();
		m_SilverText.text = Wars_Values.p_data.p_moneyN.ToString();
	}

	private void ResetValues()
	{
		// Restores the near plane saved in InitData and re-arms the save for the next show.
		Camera.main.nearClipPlane = m_CamInitNear;
		m_IsNearLowered = false;
		m_CenterObj.SetActive(false);
		m_FitWeaponList.Clear();
	}

	private void Awake()
	{
		// Listeners are added once per instance here and removed in OnDestroy, not on show and
		// hide, so network replies still reach a hidden panel.
		AddDelegate();
	}

	//添加消息委托
	private void AddDelegate()
	{
		UGUIListener.Get(m_ReturnBtn).onClickNoSound = OnClickReturn;
		UGUIListener.Get(m_PreBtn).onClick = OnClickPreBtn;
		UGUIListener.Get(m_NextBtn).onClick = OnClickNextBtn;
		UGUIListener.Get(m_ArmorMinusBtn).onClick = OnClickABombMinusBtn;
		UGUIListener.Get(m_ArmorAddBtn).onClick = OnClickABombAddBtn;
		UGUIListener.Get(m_HighMinusBtn).onClick = OnClickBBombMinusBtn;
		UGUIListener.Get(m_HighAddBtn).onClick = OnClickBBombAddBtn;
		UGUIListener.Get(m_ModifyBtn).onClick = OnClickApplyBtn;
		NetManager.AddListener(SToCEventCode.ModifyGun, new SessionCallBack(_receiveModifyGun));
		NetManager.AddErrorListener(SToCEventCode.ModifyGun, new SessionCallBack(_receiveModifyGunError));
		EventClass.AddListener(SToCEventCode.PlayerInfoReceive, new DelegateSessionData(_receivePlayerInfo));
		UGUIListener.Get(m_FastGoldBtn).onClick = OnClickFastGoldBtn;
		UGUIListener.Get(m_FastSilverBtn).onClick = OnClickFastSilverBtn;
	}

	private void RemoveDelegate()
	{
		UGUIListener.Get(m_ReturnBtn).onClickNoSound = null;
		UGUIListener.Get(m_PreBtn).onClick = null;
		UGUIListener.Get(m_NextBtn).onClick = null;
		UGUIListener.Get(m_ArmorMinusBtn).onClick = null;
		UGUIListener.Get(m_ArmorAddBtn).onClick = null;
		UGUIListener.Get(m_HighMinusBtn).onClick = null;
		UGUIListener.Get(m_HighAddBtn).onClick = null;
		UGUIListener.Get(m_ModifyBtn).onClick = null;
		NetManager.RemoveListener(SToCEventCode.ModifyGun, new SessionCallBack(_receiveModifyGun));
		NetManager.RemoveErrorListener(SToCEventCode.ModifyGun, new SessionCallBack(_receiveModifyGunError));
		EventClass.RemoveListener(SToCEventCode.PlayerInfoReceive, new DelegateSessionData(_receivePlayerInfo));
		UGUIListener.Get(m_FastGoldBtn).onClick = null;
		UGUIListener.Get(m_FastSilverBtn).onClick = null;
	}

	void OnDestroy()
	{
		RemoveDelegate();
	}

	private void OnClickApplyBtn(GameObject obj)
	{
		// Branches by selected button: 1 with an installed gun sends new ammo counts for it, 0
		// with an installed gun sends gunNum -1 to dismantle, and anything else installs
		// m_SelectWeaponData.
		if (UIMask.ins.IsActive)
		{
			return;
		}
		if (m_CurWeaponIndex == 1 && m_InstalledData != null)
		{
			// Rejects the request when the displacement from the last ShowCurDisplacement exceeds
			// the limit.
			if (CheckIsOverMaxDis())
			{
				return;
			}
			//修改子弹弹药数
			DebugHandler.Log("已发送修改当前武器子弹数的请求");
			Req_ModifyGun req_ModifyGun = new Req_ModifyGun();
			req_ModifyGun.dockID = Wars_Values.p_data.GetDockSelected();
			req_ModifyGun.setID = m_CurWeaponSets;
			req_ModifyGun.bulletA = m_aBombCount;
			req_ModifyGun.bulletB = m_bBombCount;
			req_ModifyGun.gunNum = m_InstalledData.gunID;
			DebugHandler.Log("dockID:" + req_ModifyGun.dockID + ",setID" + req_ModifyGun.setID +
				",sendData.bulletA" + req_ModifyGun.bulletA + ",sendData.bulletB" +
				req_ModifyGun.bulletB + ",sendData.gunNum" + req_ModifyGun.gunNum);
			NetManager.Send(req_ModifyGun, CToSEventCode.ModifyGun);
			Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.ModifyGun);
		}
		else if (m_CurWeaponIndex == 0 && m_InstalledData != null)//拆除武器
		{
			DebugHandler.Log("已发送拆除武器请求");
			Req_ModifyGun req_ModifyGun = new Req_ModifyGun();
			req_ModifyGun.dockID = Wars_Values.p_data.GetDockSelected();
			req_ModifyGun.setID = m_CurWeaponSets;
			req_ModifyGun.bulletA = m_aBombCount;
			req_ModifyGun.bulletB = m_bBombCount;
			req_ModifyGun.gunNum = -1;
			DebugHandler.Log("dockID:" + req_ModifyGun.dockID + ",setID" + req_ModifyGun.setID + ",bulletA"
				+ req_ModifyGun.bulletA + ",bulletB" + req_ModifyGun.bulletB +
				",gunNum" + req_ModifyGun.gunNum);
			NetManager.Send(req_ModifyGun, CToSEventCode.ModifyGun);
			Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.ModifyGun);
		}
		else//安装新武器
		{
			// Also catches index 0 with nothing installed: m_SelectWeaponData then equals the null
			// installed data, so nothing is sent.
			if (m_SelectWeaponData == null || CheckIsOverMaxDis())
			{
				return;
			}
			DebugHandler.Log("已发送安装或替换武器请求");
			Req_ModifyGun req_ModifyGun = new Req_ModifyGun();
			req_ModifyGun.dockID = Wars_Values.p_data.GetDockSelected();
			req_ModifyGun.setID = m_CurWeaponSets;
			req_ModifyGun.bulletA = m_aBombCount;
			req_ModifyGun.bulletB = m_bBombCount;
			req_ModifyGun.gunNum = m_SelectWeaponData.gunID;
			DebugHandler.Log("dockID:" + req_ModifyGun.dockID + ",setID" + req_ModifyGun.setID +
				",sendData.bulletA" + req_ModifyGun.bulletA + ",sendData.bulletB" +
				req_ModifyGun.bulletB + ",sendData.gunNum" + req_ModifyGun.gunNum);
			NetManager.Send(req_ModifyGun, CToSEventCode.ModifyGun);
			Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.ModifyGun);
		}
	}

	private bool CheckIsOverMaxDis()
	{
		int dock = Wars_Values.p_data.GetDockSelected();
		int curShipClass = Wars_Values.p_data.p_ships[dock].shipClass;
		Wars_ObjectData curShipData = Wars_Values.ShipInfo(curShipClass);//在这一步不应该产生对舰船排水量的影响
		// Compares the cached total with maxDisplace of the ship's first shipData entry; being
		// over shows error 4906 and blocks the send.
		if (m_CurSettedShipDis > curShipData.shipData[0].maxDisplace)
		{
			MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(4906);
			return true;
		}
		return false;
	}

	private void OnClickReturn(GameObject obj)
	{
		// Ignored while the mask is up; otherwise it hands control back to LookWeaponPanel and
		// restores the model of the gun installed at load time.
		if (!UIMask.ins.IsActive)
		{
			UIMask.ins.SetEnable(true);
			UIManager.ins.GetCompByName<LookWeaponPanel>("LookWeaponPanel").ReturnToThisPanel();
			UIManager.ins.SetUIVisible<RefitWeaponPanel>("RefitWeaponPanel", false);
			UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").ShowWeaponModel(Wars_Values.p_data.GetDockSelected(), m_InitWeaponClass, m_CurWeaponSets);
			//播放声音
			SourceManager2.ins.PlayAudioSound("Click2");
		}
	}

	private void OnClickPreBtn(GameObject obj)
	{
		if (UIMask.ins.IsActive)
		{
			return;
		}
		// Wraps to the last set: with three sets, going back from label 0 selects label 2.
		if (m_CurLabelIndex - 1 < 0)
		{
			m_CurLabelIndex = m_CurTypeSetsList.Count - 1;
		}
		else
		{
			--m_CurLabelIndex;
		}
		m_CurWeaponSets = m_CurTypeSetsList[m_CurLabelIndex];
		// Reloads the buttons for the new set, then runs the same steps as Init without re-showing
		// the panel.
		TransmitShipWeaponSets(m_CurTypeSetsList, m_CurWeaponSets, m_SelectType, m_CurLabelIndex);
		InitData();
		InitShow();
	}

	private void OnClickNextBtn(GameObject obj)
	{
		// Wraps forward: from the last label it returns to label 0.
		if (m_CurLabelIndex + 1 >= m_CurTypeSetsList.Count)
		{
			m_CurLabelIndex = 0;
		}
		else
		{
			m_CurLabelIndex++;
		}
		m_CurWeaponSets = m_CurTypeSetsList[m_CurLabelIndex];
		TransmitShipWeaponSets(m_CurTypeSetsList, m_CurWeaponSets, m_SelectType, m_CurLabelIndex);
		InitData();
		InitShow();
	}

	private void OnClickWeaponBtn(GameObject obj)
	{
		// Blocks clicks while a camera tween holds the mask, except for the first selection after
		// loading.
		if (!m_IsAtFirstShow && UIMask.ins.IsActive)
		{
			return;
		}
		int btnIndex = UIContext.Get<int>(obj);
		DebugHandler.Log("btnIndex" + btnIndex);
		// Clicking the already selected button does nothing, which avoids restarting the camera
		// tween.
		if (btnIndex == m_CurWeaponIndex)
		{
			return;
		}
		m_IsShowingInstalled = false;
		m_ChangedAngle = 0;//重置旋转角,防止镜头面对武器时转完
		InitCamRotate();

		//设置武器选择背景
		m_WeaponSelectBKTrans.SetParent(obj.transform);
		m_WeaponSelectBKTrans.SetAsFirstSibling();
		m_WeaponSelectBKTrans.localPosition = Vector3.zero;
		m_WeaponSelectBKTrans.localEulerAngles = Vector3.zero;
		m_WeaponSelectBKTrans.localScale = Vector3.one;
		m_WeaponSelectBKTrans.gameObject.SetActive(true);

		m_CurWeaponIndex = btnIndex;
		if (m_CurWeaponIndex == 0)//点击的是未装备
		{
			DebugHandler.Log("点击了空置");
			m_IsShowingInstalled = false;
			// Selecting empty with an installed gun previews a dismantle: it shows the installed
			// gun's sell value as a gain and hides the stats panel and model.
			m_SelectWeaponData = m_InstalledData;

			if (m_SelectWeaponData != null)
			{
				m_ShipInfoObj.SetActive(true);
				m_UsingText.gameObject.SetActive(false);
				m_SellValueText.transform.parent.gameObject.SetActive(true);
				m_SellValueText.text = "+" + m_InstalledData.sell;
				m_WeaponNameText.text = Wars_Values.stringsDic[424];
			}
			else
			{
				m_ShipInfoObj.SetActive(false);
			}
			UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").ShowWeaponModel(Wars_Values.p_data.GetDockSelected(), -1, m_CurWeaponSets);
			ChangCamWhenClickBtn(false);
			m_CenterObj.SetActive(false);
		}
		else if (m_CurWeaponIndex == 1 && m_InstalledData != null)//点击的是已装备的
		{
			DebugHandler.Log("点击的是当前武器");
			m_SelectWeaponData = m_InstalledData;
			m_ShipInfoObj.SetActive(true);
			m_IsShowingInstalled = true;
			m_UsingText.gameObject.SetActive(true);//“使用中”
			m_UsingText.text = Wars_Values.stringsDic[413];
			m_SellValueText.transform.parent.gameObject.SetActive(false);
			Show(m_InstalledData, m_IsShowingInstalled);
			ChangCamWhenClickBtn(false);
		}
		else if (m_CurWeaponIndex >= 1 && m_InstalledData == null)//点击的是可供选武器且当前武器为空
		{
			DebugHandler.Log("点击的是可供选武器且当前武器为空");
			m_ShipInfoObj.SetActive(true);
			m_SelectWeaponData = m_FitWeaponList[m_CurWeaponIndex - 1];
			m_IsShowingInstalled = false;
			m_UsingText.gameObject.SetActive(false);//不能为“使用中”
			m_SellValueText.transform.parent.gameObject.SetActive(true);
			Show(m_SelectWeaponData, m_IsShowingInstalled);
			ChangCamWhenClickBtn(false);
		}
		else if (m_CurWeaponIndex >= 2 && m_InstalledData != null)//点击的是可供选武器且当前武器不为空
		{
			DebugHandler.Log("点击的是可供选武器且当前武器不为空");
			m_ShipInfoObj.SetActive(true);
			m_SelectWeaponData = m_FitWeaponList[m_CurWeaponIndex - 2];
			m_IsShowingInstalled = false;
			m_UsingText.gameObject.SetActive(false);//不能为“使用中”
			m_SellValueText.transform.parent.gameObject.SetActive(true);
			Show(m_SelectWeaponData, m_IsShowingInstalled);
			ChangCamWhenClickBtn(false);
		}
	}

	/// <summary>
	/// 按钮点击后相机跳转，此时不能旋转相机
	/// </summary>
	private void ChangCamWhenClickBtn(bool isChangeCamOver)
	{
		// The mask blocks clicks and dragging until the tween callback clears it; every call here
		// passes false, so it is enabled.
		UIMask.ins.SetEnable(!isChangeCamOver);
		// Returning from the look-weapon view leaves the camera where it already is, so the move
		// is skipped once.
		if (m_IsFromLookWeaponPanel)
		{
			m_IsFromLookWeaponPanel = false;
			UIMask.ins.SetEnable(false);
			return;
		}
		Vector3 pos = Vector3.zero;
		Vector3 euler = Vector3.zero;
		Transform parentTrans = null;
		Vector3 lookPos = Vector3.zero;
		// Fills the target camera pose and look-at point for the current set.
		Singleton<CommonFunc>.Instance._getTargetCameraPos(m_CurWeaponSets, ref pos, ref euler, ref parentTrans, ref lookPos);
		if (m_CamTrans == null)
		{
			m_CamTrans = Camera.main.transform;
		}
		// When both position and euler angles are within 0.001 of the target, no tween starts, so
		// the mask is cleared here instead of in OnClickWeaponOver.
		if ((m_CamTrans.position - pos).magnitude < 0.001f)
		{
			if ((m_CamTrans.eulerAngles - euler).magnitude < 0.001f)
			{
				DebugHandler.Log("相机的目标Transform没变");
				DebugHandler.LogError("相机的目标Transform没变");
				UIMask.ins.SetEnable(false);
				return;
			}
		}
		//过度动画方法
		UITween.ins.MoveToTargetTrans(m_CamTrans, pos, euler, 1833, OnClickWeaponOver, m_LookWeaponTime);
		//记录相机跳转后看到的位置
		m_CamLookAtPos = lookPos;
	}

	#region 修改弹药数
	private void OnClickABombMinusBtn(GameObject obj)
	{
		if (m_aBombCount > 0)
		{
			// Removes one bind's worth and clamps at zero: with bind 3, a count of 2 becomes 0
			// instead of -1.
			m_aBombCount -= m_SelectWeaponData.bind;
			if (m_aBombCount < 0)
			{
				m_aBombCount = 0;
			}
			ShowABombCount(m_aBombCount);
			ShowCurDisplacement();
		}
	}
	private void OnClickABombAddBtn(GameObject obj)
	{
		//增加后量
		int aBombCountTemp = m_aBombCount + m_SelectWeaponData.bind;
		//读表获得对应武器的弹药上限
		int MaxBombCount = m_SelectWeaponData.magazine;
		//检查判断
		if (aBombCountTemp + m_bBombCount <= MaxBombCount)
		{
			m_aBombCount = aBombCountTemp;
			ShowABombCount(m_aBombCount);
			ShowCurDisplacement();
		}
	}
	private void OnClickBBombMinusBtn(GameObject obj)
	{
		if (m_bBombCount > 0)
		{
			m_bBombCount -= m_SelectWeaponData.bind;
			if (m_bBombCount < 0)
			{
				m_bBombCount = 0;
			}
			ShowBBombCount(m_bBombCount);
			ShowCurDisplacement();
		}
	}
	private void OnClickBBombAddBtn(GameObject obj)
	{
		//增加后量
		int bBombCountTemp = m_bBombCount + m_SelectWeaponData.bind;
		//读表获得对应武器的弹药上限
		int MaxBombCount = m_SelectWeaponData.magazine;
		//检查判断
		if (bBombCountTemp + m_aBombCount <= MaxBombCount)
		{
			m_bBombCount = bBombCountTemp;
			ShowBBombCount(m_bBombCount);
			ShowCurDisplacement();
		}
	}
	#endregion

	/// <summary>
	/// Fills the stat texts and ammo counts for a gun, loads its model, then refreshes overload and
	/// displacement, which read the counts set here.
	/// </summary>
	private void Show(Wars_GlobalGunData curData, bool isShowingInstalled)
	{
		m_IsAtFirstShow = false;
		m_CenterObj.SetActive(true);
		//武器名
		m_WeaponNameText.text = curData.gunName;
		//售价
		int sellValue = m_InstalledData == null ? -curData.cost : m_InstalledData.sell - curData.cost;
		string sellValueStr = string.Empty;
		sellValueStr = sellValue >= 0 ? "+" + sellValue.ToString() : sellValue.ToString();
		m_SellValueText.text = sellValueStr.ToString();
		//重量
		int weight = isShowingInstalled
			? Singleton<CommonFunc>.Instance.WeaponRealWeight(curData, m_CurWeaponSets)
			: Singleton<CommonFunc>.Instance.WeaponDefaultWeight(curData);
		m_WeightText.text = weight.ToString();
		//测距
		m_ShootDisText.text = Wars_Values.GunInfo(curData.gunID).Range.ToString() + Wars_Values.stringsDic[128];
		//伤害
		m_DamageText.text = curData.damage.ToString();
		//装填
		m_PackingText.text = curData.maxReload.ToString();
		//只有已安装的武器才显示真实的子弹数
		if (isShowingInstalled)
		{
			m_aBombCount = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].guns[m_CurWeaponSets].aBullets;
		}
		else
		{
			m_aBombCount = curData.defaultBulletCount[0] * curData.bind;
		}
		ShowABombCount(m_aBombCount);
		if (isShowingInstalled)
		{
			m_bBombCount = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].guns[m_CurWeaponSets].bBullets;
		}
		else
		{
			m_bBombCount = curData.defaultBulletCount[1] * curData.bind;
		}
		ShowBBombCount(m_bBombCount);
		LoadModelAndShow(curData);
		ShowOffsetWeight();
		ShowCurDisplacement();
	}

	private void ShowOffsetWeight()
	{
		// Warns about overload: current ship displacement plus the selected gun's default weight,
		// minus the installed gun's real weight, minus maxDisplace.
		Wars_ShipLocalValue curShipLoacalValue = Singleton<CommonFunc>.Instance.GetCurShipLocalValue();
		int curShipWeight = Singleton<CommonFunc>.Instance.GetCurrentShipDis(true);
		DebugHandler.Log("curShipWeight:" + curShipWeight);
		int dock = Wars_Values.p_data.GetDockSelected();
		int curShipClass = Wars_Values.p_data.p_ships[dock].shipClass;
		int maxDisplace = Wars_Values.ShipInfo(curShipClass).shipData[0].maxDisplace;
		int offsetWeight = 0;
		int installedWeaponWeight = 0;
		int selectWeaponWeight = Singleton<CommonFunc>.Instance.WeaponDefaultWeight(m_SelectWeaponData);
		if (m_InstalledData != null)
		{
			installedWeaponWeight = GetWeaponRealWeightFromSets(m_CurWeaponSets);
			// Example: ship 1000, selected 120, installed 100 and max 1010 gives 10, so the
			// over-weight text replaces the weight text.
			offsetWeight = curShipWeight + (selectWeaponWeight - installedWeaponWeight) - maxDisplace;
		}
		else
		{
			offsetWeight = curShipWeight + selectWeaponWeight - maxDisplace;
		}
		if (offsetWeight > 0)
		{
			DebugHandler.Log("超载");
			m_OffstWeightText.gameObject.SetActive(true);
			m_WeightText.gameObject.SetActive(false);
			m_OffstWeightText.text = "(" + Wars_Values.stringsDic[425] + offsetWeight + "T)";
		}
		else
		{
			DebugHandler.Log("未超载");
			m_OffstWeightText.gameObject.SetActive(false);
			m_WeightText.gameObject.SetActive(true);
		}
	}

	//根据sets获取对应武器真实重量
	private int GetWeaponRealWeightFromSets(int sets)
	{
		int gunID = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].guns[sets].gunID;
		Wars_GlobalGunData curGunData = Wars_Values.GunInfo(gunID);
		return Singleton<CommonFunc>.Instance.WeaponRealWeight(curGunData, sets);
	}

	private void LoadModelAndShow(Wars_GlobalGunData curData)
	{
		// A null gun maps to ID -1, the same value used for the empty option.
		int gunID = curData != null ? curData.gunID : -1;
		UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").ShowWeaponModel(Wars_Values.p_data.GetDockSelected(), gunID, m_CurWeaponSets);
	}

	/// <summary>
	/// 改变A类弹药显示
	/// </summary>
	private void ShowABombCount(int bombCount)
	{
		m_ArmourPiercingBulletText.text = bombCount.ToString();
	}

	/// <summary>
	/// 改变B类弹药显示
	/// </summary>
	private void ShowBBombCount(int bBombCount)
	{
		m_HighExplosiveBulletText.text = bBombCount.ToString();
	}
	//接收玩家信息
	private void _receivePlayerInfo(SessionData sd)
	{
		DebugHandler.Log("OnReceivePlayerInfo");
		m_GoldText.text = Wars_Values.p_data.p_moneyG.ToString();
		m_SilverText.text = Wars_Values.p_data.p_moneyN.ToString();

	}

	private void _receiveModifyGun(SessionData sd)
	{
		DebugHandler.Log("OnReceiveModifyGun");
		// On success, moves the send message box to its next step.
		MessageBox.GotoNext(MessageBoxType.ModifyGun);
	}

	private void _receiveModifyGunError(SessionData sd)
	{
		DebugHandler.Log("OnReceiveModifyGunError");
		ErrorMes errorMes = sd.getData<ErrorMes>();
		DebugHandler.LogError("OnReceiveModifyGunError:" + errorMes.errorCode);
		// On failure, shows the error code first and then moves the same message box on.
		Singleton<CommonFunc>.Instance.ShowErrorMsgBox(errorMes.errorCode);
		MessageBox.GotoNext(MessageBoxType.ModifyGun);
	}

	/// <summary>
	/// 初始化临时父亲子对
	/// </summary>
	private void InitCamRotate()
	{
		// Resets the drag angle, then rebuilds the pivot at the current set's gun and makes the
		// camera its child. The world pose is saved and re-applied so the camera does not jump.
		m_ChangedAngle = 0;
		if (m_CamTrans == null)
		{
			m_CamTrans = Camera.main.transform;
		}
		Vector3 curCamPosTemp = m_CamTrans.position;
		Vector3 curCamEulerTemp = m_CamTrans.eulerAngles;
		m_WeaponTrans = Singleton<CommonFunc>.Instance.GetCurShipLocalValue().shipElements.gunPos[m_CurWeaponSets];
		// Camera offset from the gun at rebuild time.
		m_InitCamLocalPos = m_CamTrans.position - m_WeaponTrans.position;
		if (m_WeaponChidTrans == null)
		{
			// The pivot is created only once and reused; later calls just re-parent it.
			GameObject weaponChildGO = new GameObject();
			m_WeaponChidTrans = weaponChildGO.transform;
		}
		SetWeaponChild(m_WeaponTrans);
		m_WeaponChildInitQuat = m_WeaponChidTrans.rotation;
		m_CamTrans.position = curCamPosTemp;
		m_CamTrans.eulerAngles = curCamEulerTemp;
		m_CamTrans.localScale = Vector3.one;
	}

	/// <summary>
	/// 临时设置武器子父亲关系
	/// </summary>
	private void SetWeaponChild(Transform parentTrans)
	{
		m_WeaponChidTrans.SetParent(parentTrans);
		m_WeaponChidTrans.localScale = Vector3.one;
		// The pivot sits exactly on the gun with zero local rotation, so its rotation starts from
		// the gun's orientation.
		m_WeaponChidTrans.localPosition = Vector3.zero;
		m_WeaponChidTrans.localEulerAngles = Vector3.zero;
		m_CamTrans.SetParent(m_WeaponChidTrans);
		m_CamTrans.localScale = Vector3.one;
	}

	private void Update()
	{
		// Dragging is ignored while the mask is active or before the pivot exists.
		if (m_WeaponChidTrans != null && !UIMask.ins.IsActive)
		{
			// A drag starts only when no UI element is selected, so clicks on buttons do not
			// rotate the view.
			if (Input.GetMouseButtonDown(0) && EventSystem.current.currentSelectedGameObject == null)
			{
				m_IsBeginRotate = true;
				m_LastMousePos = Input.mousePosition;
			}
			if (m_IsBeginRotate)
			{
				float mouseMoveX = Input.mousePosition.x - m_LastMousePos.x;
				// Example: MoveSpeed 10, a 6-pixel move and a 0.02 s frame add 1.2 degrees, then
				// the total is clamped to ±MaxChangeAngle.
				m_ChangedAngle += m_RotateDirection * m_MoveSpeed * mouseMoveX * Time.deltaTime;
				m_ChangedAngle = Mathf.Clamp(m_ChangedAngle, -MaxChangeAngle, MaxChangeAngle);
				Quaternion changedQuat = Quaternion.AngleAxis(m_ChangedAngle, Vector3.up);
				// Rotates about world up from the captured starting rotation, so the angle is
				// absolute rather than accumulating rotations.
				m_WeaponChidTrans.rotation = changedQuat * m_WeaponChildInitQuat;
				m_LastMousePos = Input.mousePosition;
			}
			if (Input.GetMouseButtonUp(0))
			{
				m_IsBeginRotate = false;
			}
		}
	}

	/// <summary>
	/// 刷新当前设置的排水量
	/// </summary>
	private void ShowCurDisplacement()
	{
		int dock = Wars_Values.p_data.GetDockSelected();
		PlayerData.PLAYERSHIP curPlayerShip = Wars_Values.p_data.p_ships[dock];
		int curShipClass = Wars_Values.p_data.p_ships[dock].shipClass;
		Wars_ObjectData curShipData = Wars_Values.ShipInfo(curShipClass);
		Wars_ShipLocalValue curShipLoacalValue = Singleton<CommonFunc>.Instance.GetCurShipLocalValue();
		int curCountDis = 0;
		int curWeaponData = 0;
		// Starts from the ship's current displacement and adds only the change this selection
		// would make.
		curWeaponData = Singleton<CommonFunc>.Instance.GetCurrentShipDis(true);
		curCountDis = curWeaponData;
		if (m_IsShowingInstalled)
		{
			int curGunNum = curPlayerShip.guns[m_CurWeaponSets].gunID;
			if (curGunNum != -1)
			{
				Wars_GlobalGunData gunData = Wars_Values.GunInfo(curGunNum);
				int bulletWeightOffset = 0;
				// For the installed gun, only the ammo change adds weight, at weightPerBind per
				// bind. Example: A from 10 to 14 with bind 2 and weightPerBind 3 adds (4/2)*3=6.
				// Each product is truncated to int.
				bulletWeightOffset += (int)((float)(m_aBombCount - curPlayerShip.guns[m_CurWeaponSets].aBullets) / (float)gunData.bind
				* gunData.weightPerBind);
				bulletWeightOffset += (int)((float)(m_bBombCount - curPlayerShip.guns[m_CurWeaponSets].bBullets) / (float)gunData.bind
					* gunData.weightPerBind);
				curCountDis += bulletWeightOffset;
			}
		}
		else
		{
			// For another gun, the weight of the gun first loaded in this set plus its stored ammo
			// is removed, and the selected gun plus its edited ammo is added. The empty option,
			// index 0, leaves the total unchanged.
			if (m_CurWeaponIndex != 0 && m_SelectWeaponData != null)
			{
				int initGunNum = curPlayerShip.guns[m_InitWeaponSets].gunID;
				int subInitWeight = 0;
				if (initGunNum != -1)
				{
					Wars_GlobalGunData gunData = Wars_Values.GunInfo(initGunNum);
					subInitWeight = gunData.weight;
					subInitWeight += (int)((float)curPlayerShip.guns[m_InitWeaponSets].aBullets / (float)gunData.bind
					* gunData.weightPerBind);
					subInitWeight += (int)((float)curPlayerShip.guns[m_InitWeaponSets].bBullets / (float)gunData.bind
						* gunData.weightPerBind);
					curCountDis -= subInitWeight;
				}
				int curUIGunNum = m_SelectWeaponData.gunID;
				int addPlusUIWeight = 0;
				if (curUIGunNum != -1)
				{
					Wars_GlobalGunData gunData = Wars_Values.GunInfo(curUIGunNum);
					addPlusUIWeight = gunData.weight;
					addPlusUIWeight += (int)((float)m_aBombCount / (float)gunData.bind * gunData.weightPerBind);
					addPlusUIWeight += (int)((float)m_bBombCount / (float)gunData.bind * gunData.weightPerBind);
					// Example: 1000 minus (50+15) for the old gun, plus 80+2+2 for the new one,
					// gives 1019.
					curCountDis += addPlusUIWeight;
				}
			}
		}
		// Cached for CheckIsOverMaxDis, so an apply uses the value from the last refresh.
		m_CurSettedShipDis = curCountDis;
		string curSettedText = curCountDis.ToString() + "/" + curShipData.shipData[0].maxDisplace;
		m_DisplacementText.text = curSettedText;
	}

	public GameObject GetAMainGunObj()
	{
		// Returns the button stored by CloneWeaponBtn at index 2, or the value assigned on the
		// object until that runs.
		return m_AMainGunObj;
	}

	private void OnClickFastGoldBtn(GameObject obj)
	{
		//快速跳转至金币充值界面
		UIManager.ins.GetCompByName<GameStorePanel>("GameStorePanel").FastBuyGold(this, false);
	}

	private void OnClickFastSilverBtn(GameObject obj)
	{
		//快速跳转至银币充值界面,没有
	}
}
