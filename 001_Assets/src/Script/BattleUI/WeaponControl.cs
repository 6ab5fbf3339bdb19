/*
 * Runs the battle weapon panel for the player's ship. Each frame it sorts the ship's mounted guns
 * into five numbered gun groups, then turns key presses, touches on the fire button and a
 * targeting flag into shots from the selected group. It also keeps the ammo button, bullet count,
 * shoot-mode button and reload bar in step with that group. A second part turns server skill
 * messages and per-seat skill lists into remaining guide, keep and cooldown times, which it pushes
 * to the skill system, the skill icons and the guide bars. Update runs Initialize whenever the
 * scene's player object changes, and firing input waits until Initialize has run. The static
 * members reach the live component through _ins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The static helpers act on whichever instance last ran Awake.
/// </summary>
public class WeaponControl : MonoBehaviour
{
	/// <summary>
	/// Awake sets this. OnDestroy clears it only if it still points at this object, so destroying
	/// an older instance does not wipe a newer one.
	/// </summary>
	private static WeaponControl _ins;
	public GameObject FireButton;
	public GameObject ShootModeBtn;
	public GameObject AutoAim;
    public GameObject SkillShowAndHide;
	public Transform SkillParent;
	public Transform GuidParent;
	public Image BulletTypeBtn;
    public Image FireImage;
    public Image FireWeaponIcon;
	public Image reloader;
    public Sprite[] HEAP;
    public Sprite Torp;
	public Text BulletType;
	public Text BulletCount;
    public string BulletType_HE;
    public string BulletType_AP;
	/// <summary>
	/// Index by group: 0 main big guns, 1 other big guns, 2 mortar and AA mounts, 3 guns whose
	/// default bullet types include type 2, 4 torpedoes and depth charges. Initialize fills these
	/// lists.
	/// </summary>
	public List<Wars_NavalGun>[] _gunSets = new List<Wars_NavalGun>[5];// 記錄各個砲台陣列
	/// <summary>
	/// Holds the mount indices (positions in gunMounted) for each group, side by side with
	/// _gunSets. BulletCountConsume matches incoming fire events against the current group's
	/// entries.
	/// </summary>
	public List<int>[] _gunSetIDs = new List<int>[5];// 記錄各個砲台陣列
	/// <summary>
	/// ChangeCurrentWeapon turns this off for groups above 1 and restores it from
	/// _OriginalSalvoMode on return to group 0 or 1.
	/// </summary>
	public bool _useSalvo = true;// 使用齊射的選項
	/// <summary>
	/// Starts at 5, one past the last group, so Initialize can lower it to the smallest group index
	/// that receives a gun.
	/// </summary>
	public int _currentSet = 5;// 當前砲組陣列
	private Wars_ShipLocalValue _currentShip;// 主角艦艇
	public GunAimer AimerSystem;// 瞄準系統
	
	public Sprite ShootModeSingle;
	public Sprite ShootModeSalvo;
	public Sprite FireOffPic;
	public Sprite FireOnPic;
    public UnityEngine.UI.SpriteState ShootModeSingleState = new UnityEngine.UI.SpriteState();
    public UnityEngine.UI.SpriteState ShootModeSalvoState = new UnityEngine.UI.SpriteState();
	
	// 控制器狀態列
	public ControlStatus m_ControlStatus;
	
    /// <summary>
    /// Scratch colour that SetFirePic reuses to copy the icon's RGB while changing only its alpha.
    /// </summary>
    Color _fireWeaponIconAlpha = new Color();
	/// <summary>
	/// Per seat, set true when InitPlayerSkills starts handling that seat's battle info.
	/// SetSkillBtn reads it for the observer seat to decide whether skill icons are re-synced.
	/// </summary>
	private Dictionary<int, bool> IsReLineList = new Dictionary<int, bool>();
	/// <summary>
	/// Latest server skill states per seat. InitPlayerSkills replaces them as a whole, and they are
	/// replayed to set each skill's phase when icons are created or re-synced.
	/// </summary>
	private Dictionary<int, List<SkillInformaion>> DataList = new Dictionary<int, List<SkillInformaion>>();
	/// <summary>
	/// Guide bars created on demand by SetGuidProcess; a bar is reused by matching skill ID.
	/// </summary>
	List<SKillGuidProcess> GuidList = new List<SKillGuidProcess>();
	/// <summary>
	/// Icons for the observer seat's active skills, searched by skill ID in SetTimes and
	/// SetSkillBtn.
	/// </summary>
	List<SkillIcon> SkillIconList = new List<SkillIcon>();

	//設定中是否已經開啟自動開火
	public bool IsShooting {
		get {
			return _isShooting;
		}
		set {
			_isShooting = value;
		}
	}

	// Use this for initialization
	void Start()
	{
		// The two MesgerEvent registrations bind the three-argument overloads of ShowActiveSkill
		// and ShowPassiveSkill, because the event signature carries the skill message plus two
		// ints.
		NetManager.AddListener(SToCEventCode.ReceiveSkill, _receiveBattleSkill);
		NetManager.AddErrorListener(SToCEventCode.ReceiveSkill, _ErrorreceiveBattleSkill);
		MesgerEvent.AddEvent<MsgClass.Ans_UseSkill, int, int>(MesgerEvent.EventEnum.CallShowActiveSkill, ShowActiveSkill);
		MesgerEvent.AddEvent<MsgClass.Ans_UseSkill, int, int>(MesgerEvent.EventEnum.CallShowPassiveSkill, ShowPassiveSkill);
	}

	void Awake()
	{
		// All five group lists are created empty up front, so later code can index any group
		// without a null check.
		for (int i = 0; i < _gunSets.Length; i++) {
			_gunSets[i] = new List<Wars_NavalGun>(0);
			_gunSetIDs[i] = new List<int>(0);
		}
		// Only two entries, because ammo choice exists only for groups 0 and 1. Value 0 selects
		// the HE label and ammo set 0; value 1 selects AP and ammo set 1.
		this.UseType = new int[2];
        // If a localized string lookup throws, both labels fall back to the literal HE and AP.
        try
        {
            this.BulletType_HE = Wars_Values.stringsDic[5733];
            this.BulletType_AP = Wars_Values.stringsDic[5734];
        }
        catch
        {
            this.BulletType_HE = "HE";
            this.BulletType_AP = "AP";
        }
		this.UseType[0] = this.UseType[1] = 0;
        InitBulletTypeText(this.UseType[0]);
		// The enter and exit callbacks only set and clear _overFireBtn and fire once. Update does
		// the repeated firing while the pointer stays on the button.
		UGUIListener.Get(FireButton).onEnterData = EnterFireButton;
        UGUIListener.Get(FireButton).onExitData = ExitFireButton;
        UGUIListener.Get(this.ShootModeBtn).onClick = ChangeShootMode;
        UGUIListener.Get(SkillShowAndHide).onClick = OnSkillShowAndHide;
        UGUIListener.Get(this.AutoAim).onClick = AutoToShootAim;
		// The ammo button is optional; each use of BulletTypeBtn checks it for null first.
		if (this.BulletTypeBtn != null)
			UGUIListener.Get(this.BulletTypeBtn.gameObject).onClick = SwitchBulletType;

		// Remembers the salvo preference so it can be restored after visiting a group that forces
		// single fire.
		_OriginalSalvoMode = _useSalvo;
		_ins = this;
	}

	void OnDisable()
	{
		AimerSystem.HideAimer();
	}

	void OnDestroy()
	{
        // Clears each callback registered in Awake and Start, so the UI listeners, the network
        // manager and the message bus no longer call into this destroyed component.
        UGUIListener.Get(this.FireButton).onEnterData = null;
        UGUIListener.Get(this.FireButton).onExitData = null;
        UGUIListener.Get(this.ShootModeBtn).onClick = null;
        UGUIListener.Get(this.AutoAim).onClick = null;
        UGUIListener.Get(this.SkillShowAndHide).onClick = null;
        NetManager.RemoveListener(SToCEventCode.ReceiveSkill, this._receiveBattleSkill);
        NetManager.RemoveErrorListener(SToCEventCode.ReceiveSkill, this._ErrorreceiveBattleSkill);

        MesgerEvent.RemoveEvent<MsgClass.Ans_UseSkill, int, int>(MesgerEvent.EventEnum.CallShowActiveSkill, this.ShowActiveSkill);
        MesgerEvent.RemoveEvent<MsgClass.Ans_UseSkill, int, int>(MesgerEvent.EventEnum.CallShowPassiveSkill, this.ShowPassiveSkill);

		if (this.BulletTypeBtn != null)
			UGUIListener.Get(this.BulletTypeBtn.gameObject).onClick = null;
        if (WeaponControl._ins == this)
            WeaponControl._ins = null;
	}

    void AutoToShootAim(GameObject obj)
    {
        // Turns on the camera's automatic aim lock and restarts its timer. The marker HP display
        // is switched off at the same time.
        BattleCamera._ins.IsAutoAim = true;
        BattleCamera._ins.IsAutoToShowMakerHp = false;
        BattleCamera._ins.ResetTime();
        BattleCamera._ins.SetAutoLockAim();
    }

	public void ChangeShootMode(GameObject f)
	{
		// Shoot mode can be toggled only in groups 0 and 1; FireWeapons never salvoes groups 2 to
		// 4.
		if (_currentSet > 1)
			return;

		_useSalvo = !_useSalvo;
		// Stored as the preference that ChangeCurrentWeapon restores.
		_OriginalSalvoMode = _useSalvo;

        SetShootModeTexture();
	}

    public void SetShootModeTexture()
    {
        // Both the Image sprite and the Button sprite state are swapped, so the pressed and
        // highlighted visuals match the mode.
        if (_useSalvo)
        {
            this.ShootModeBtn.GetComponent<Image>().sprite = ShootModeSalvo;
            this.ShootModeBtn.GetComponent<UnityEngine.UI.Button>().spriteState = ShootModeSalvoState;
        }
        else
        {
            this.ShootModeBtn.GetComponent<Image>().sprite = ShootModeSingle;
            this.ShootModeBtn.GetComponent<UnityEngine.UI.Button>().spriteState = ShootModeSingleState;
        }
    }

	/// <summary>
	/// Forces salvo mode and its visuals without touching _OriginalSalvoMode. A later switch back
	/// to group 0 or 1 therefore restores the remembered preference, not this reset.
	/// </summary>
	public void ResetShootMode()
	{
		_useSalvo = true;
		this.ShootModeBtn.GetComponent<Image>().sprite = ShootModeSalvo;
		this.ShootModeBtn.GetComponent<UnityEngine.UI.Button>().spriteState = ShootModeSalvoState;
	}

    /// <summary>
    /// Keeps the icon's RGB and sets alpha to 1.0 when firing is available or to 0.4 when it is
    /// not, so the icon dims rather than changing colour.
    /// </summary>
    public void SetFirePic(bool isOn)
    {
        if (isOn)
        {
            this.FireImage.sprite = FireOnPic;
            _fireWeaponIconAlpha.r = FireWeaponIcon.color.r;
            _fireWeaponIconAlpha.g = FireWeaponIcon.color.g;
            _fireWeaponIconAlpha.b = FireWeaponIcon.color.b;
            _fireWeaponIconAlpha.a = 1.0f;
            FireWeaponIcon.color = _fireWeaponIconAlpha;
        }
        else
        {
            this.FireImage.sprite = FireOffPic;
            _fireWeaponIconAlpha.r = FireWeaponIcon.color.r;
            _fireWeaponIconAlpha.g = FireWeaponIcon.color.g;
            _fireWeaponIconAlpha.b = FireWeaponIcon.color.b;
            _fireWeaponIconAlpha.a = 0.4f;
            FireWeaponIcon.color = _fireWeaponIconAlpha;
        }
    }

	void EnterFireButton(GameObject f, PointerEventData data)
	{
		if (this._currentShip == null)
			return;
		// Unity reports mouse buttons with negative pointer IDs and touches with IDs of zero or
		// more, so only touches start hold-to-fire.
		if (data.pointerId < 0)
			return;
        if (NFLSceneManager.player != null && NFLSceneManager.player.sunk)
            return;

        // Resetting the countdown makes Update wait a full interval after this immediate attempt
        // before its first repeat shot.
        this._checkShot = 0.75f;
		// Only the first enter fires at once. If that shot fails, the player is told why.
		if (!this._overFireBtn && !this.FireWeapons())
			this.CheckCantFireReason();
		this._overFireBtn = true;
	}

	/// <summary>
	/// Counts the current group's guns that are blocked by a dead angle, not yet aimed, or have
	/// reloaded equal to 0. It then shows one message, checking in this order: out of bullets,
	/// every gun blocked, every gun still aiming, otherwise reloading. Example: with three guns,
	/// two blocked and none aiming, the blocked count 2 is below 3, so the reloading message is
	/// shown.
	/// </summary>
	void CheckCantFireReason()
	{
		int isDeadAngleGuns = 0;
		int isNotAtShootAngleGuns = 0;
		int isCoolDownGuns = 0;
		
		// Null entries are skipped in the counts but still add to the group size used in the
		// comparisons below.
		for (int j = 0; j < _gunSets[_currentSet].Count; ++j) {
			if (_gunSets[_currentSet][j] != null) {
				if(_gunSets[_currentSet][j].DeadAngle)
				{
					++isDeadAngleGuns;
				}
				if(_gunSets[_currentSet][j].NotAtShootAngle)
				{
					++isNotAtShootAngleGuns;
				}
				if(_gunSets[_currentSet][j].reloaded == 0)
				{
					++isCoolDownGuns;
				}
			}
		}
		// 沒有子彈了
		if(this.bullet<=0)
		{
			MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Wars_Values.stringsDic[5749]);
		}
		// 被砲塔擋住
		else if(isDeadAngleGuns >= _gunSets[_currentSet].Count)
		{
			MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(4903);
		}
		// 還在瞄準中
		else if(isNotAtShootAngleGuns >= _gunSets[_currentSet].Count)
		{
			MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(4904);
		}
		// 裝填中
		else
		{
			MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(4905);
		}
	}

	void ExitFireButton(GameObject f, PointerEventData data)
	{
		// Mouse pointers are ignored here as well, matching EnterFireButton.
		if (data.pointerId < 0)
			return;
        this._overFireBtn = false;
	}

	public int[] UseType;// 用於表示當前使用的子彈類型

	/// <summary>
	/// Flips the current group's ammo between 0 and 1 and saves the choice per group in
	/// PlayerPrefs. It then refreshes the button, applies the new set to each local gun and sends
	/// the server the changed gun numbers. It does nothing for groups above 1, without the button,
	/// or when the player is missing or sunk. The R key calls it with a null object.
	/// </summary>
	void SwitchBulletType(GameObject b)
	{
		if (this.BulletTypeBtn == null)
			return;
        if (this._currentSet > 1)
            return;
        if (NFLSceneManager.player == null || NFLSceneManager.player.sunk)
            return;

		if (UseType[_currentSet] == 0)
			UseType[_currentSet] = 1;
		else
			UseType[_currentSet] = 0;
		if (_currentSet == 0)
		{
			// Main and secondary groups use separate keys, which SetGunUseType reads back.
			PlayerPrefs.SetInt("NFLMainGunType", UseType[_currentSet]);
			PlayerPrefs.Save();
		}
		else if (_currentSet == 1)
		{
			PlayerPrefs.SetInt("NFLSecGunType", UseType[_currentSet]);
			PlayerPrefs.Save();
		}
        
		SetBulletTypeTexture();
		try
		{
			MsgClass.Req_ChangeAmmoSet SendMsg = new MsgClass.Req_ChangeAmmoSet();
			SendMsg.seatID = NFLSceneManager.player.seatID;
			SendMsg.ammoSetUsing = UseType[_currentSet];
			// Each local gun switches ammo and restarts its reload before the request is sent. No
			// reply callback is passed, so local state does not wait for the server.
			for (int j = 0; j < _gunSets[_currentSet].Count; ++j) {
				if(_gunSets[_currentSet][j] != null)
				{
					//本地
					_gunSets[_currentSet][j].gunL.UsingAmmoSet = UseType[_currentSet];
					_gunSets[_currentSet][j].ChangeAmmoSetReload();
					SendMsg.gunSetID.Add(_gunSets[_currentSet][j].gunNum);
				}
			}
			//戰艦只有 0 and 1 
            NetManager.Send(SendMsg, CToSEventCode.SendChangeGunAmmo, null);
        }
        catch(Exception ex)
        {
            throw ex;
        }
	}

    public void SetCurrentShipNull()
    {
        // Clearing the cached ship makes the next Update, with a player present, see a mismatch
        // and run Initialize again.
        this._currentShip = null;
    }

	void Update()
	{
        // Nothing runs until the scene has a player ship.
        if (NFLSceneManager.player == null)
            return;
        // A changed player reference triggers a full regrouping of the guns.
        if (_currentShip != NFLSceneManager.player)
			Initialize();
        // The fire icon follows the aimer every frame, even before Initialize has finished.
        if (AimerSystem.GetFireAvailable())
        {
            SetFirePic(true);
        }
        else
        {
            SetFirePic(false);
        }
		// Input handling waits until Initialize has run.
		if (!_init)
			return;

		if (Input.GetKeyDown(KeyCode.R))
			SwitchBulletType(null);
		if (Input.GetKeyDown(KeyCode.T))
			ChangeShootMode(null);
		// Space pressed: salvo fires all barrels at once. Single mode restarts the 0.75 countdown
		// and fires one barrel immediately.
		if (Input.GetKeyDown(KeyCode.Space))
		{
			if (_useSalvo)
                FireWeapons();
			else
			{
				_checkShot = 0.75f;
				FireWeapons();
			}
		}
		else if (Input.GetKey(KeyCode.Space))
		{
			// Space held: salvo tries a shot every frame. Single mode counts _checkShot down at
			// five times real time for every group except 2, and at real time for group 2.
			// Example: 0.75 / 5 gives a repeat shot about every 0.15 s, while group 2 repeats
			// every 0.75 s.
			if (_useSalvo)
                FireWeapons();
			else
			{
				if (_checkShot > 0.0001f)
					_checkShot -= Time.deltaTime * (_currentSet == 2 ? 1 : 5);
				if (_checkShot <= 0.0001f)
				{
					_checkShot = 0.75f;
					FireWeapons();
				}
			}
		}
		// Keys 1 to 3 select groups 0 to 2; groups 3 and 4 have no key here. The range refresh
		// runs even when ChangeCurrentWeapon ignores an empty group.
		if (Input.GetKeyDown(KeyCode.Alpha1))
		{
			ChangeCurrentWeapon(0);
            TargetingSystem.SetIsOverRangeMax();
		}
		else if (Input.GetKeyDown(KeyCode.Alpha2))
		{
			ChangeCurrentWeapon(1);
            TargetingSystem.SetIsOverRangeMax();
		}
		else if (Input.GetKeyDown(KeyCode.Alpha3))
		{
			ChangeCurrentWeapon(2);
            TargetingSystem.SetIsOverRangeMax();
		}

        // Touch hold-to-fire uses the same countdown as a held Space key in single mode, whatever
        // the shoot mode is.
        if (this._overFireBtn)
        {
            if (this._checkShot > 0.0001f)
                this._checkShot -= Time.deltaTime * (_currentSet == 2 ? 1 : 5);
            if (this._checkShot <= 0.0001f)
            {
                this._checkShot = 0.75f;
                this.FireWeapons();
            }
        }

		// Moves the reload bar forward between FireWeapons calls and clamps the fill at 1. While
		// both values still hold their initial 0, the bar is left untouched.
		if (reloader != null && reloadTime < reloadMax)
		{
			reloadTime += Time.deltaTime;
			if (reloadTime > reloadMax)
				reloadTime = reloadMax;
			reloader.fillAmount = reloadTime / reloadMax;
		}

		// While the control status reports a targeted area, a shot is tried every frame.
		if(m_ControlStatus != null && m_ControlStatus.IsTargetedArea){
			FireWeapons();
		}
	}



	/// <summary>
	/// Empties all five groups, caches the scene player and sorts each non-null mount into a group
	/// by gun type, recording its mount index in _gunSetIDs. _currentSet ends as the lowest group
	/// that received a gun; for example, a ship with only secondaries and torpedoes starts on group
	/// 1. Aimers, shoot-mode visuals, the ammo button and the weapon icon are then set for that
	/// group, and _init lets Update handle input.
	/// </summary>
	void Initialize()
	{
		int i;
		for (i = 0; i < _gunSets.Length; ++i) {
			this._gunSets[i].Clear();
		}

		this._currentShip = NFLSceneManager.player;
		if (this._currentShip == null)
			return;

		int param = -1;
		this._currentSet = 5;
		for (i = 0; i < this._currentShip.gunMounted.Length; ++i) {
			if (this._currentShip.gunMounted[i] != null)
			{
				// gunBig mounts go to group 0 or 1 by the mainGun flag of the ship data's gun set
				// at the same index, so gunMounted and shipData.gunSets must line up.
				if (this._currentShip.gunMounted[i].gunData.gunType == Wars_GunSetData.GunType.gunBig)// 大砲主砲
				{
					if (this._currentShip.shipData.gunSets[i].mainGun)
						param = 0;
					else
						param = 1;
				}
				// 臼砲
				else if(this._currentShip.gunMounted[i].gunData.gunType == Wars_GunSetData.GunType.gunMortar  || 
					this._currentShip.gunMounted[i].gunData.gunType == Wars_GunSetData.GunType.gunAAMount5 || 
					this._currentShip.gunMounted[i].gunData.gunType == Wars_GunSetData.GunType.gunAAMount10)
				{
					param = 2;
				}
				else if (this._currentShip.gunMounted[i].gunData.gunType == Wars_GunSetData.GunType.gunTorpedo || this._currentShip.gunMounted[i].gunData.gunType ==Wars_GunSetData.GunType.gunDepthCharge)
				{
					param = 4;
				}
				else if (this._currentShip.gunMounted[i].gunData.defaultBulletType[0] == 2 ||
				         this._currentShip.gunMounted[i].gunData.defaultBulletType[1] == 2)
				{
					// Any other gun with 2 as its first or second default bullet type goes to
					// group 3.
					param = 3;
				}
				else
					param = -1;

                // Mounts with param -1 join no group. Each placed mount lowers _currentSet if its
                // group index is smaller.
                if (param != -1)
                {
                    this._gunSets[param].Add(this._currentShip.gunMounted[i].GetComponent<Wars_NavalGun>());
                    _gunSetIDs[param].Add(i);
                    if (param < _currentSet)
                        _currentSet = param;
                }
                    
			}
		}
		// Aimers are rebuilt for the selected group. The flag is true only for group 2, the same
		// as in ChangeCurrentWeapon.
		this.AimerSystem.SetGunSetAimers(this._gunSets[this._currentSet], this._currentSet == 2);
        if (this._useSalvo)
        {
            this.ShootModeBtn.GetComponent<Image>().sprite = ShootModeSalvo;
            this.ShootModeBtn.GetComponent<UnityEngine.UI.Button>().spriteState = ShootModeSalvoState;
        }
        else
        {
            this.ShootModeBtn.GetComponent<Image>().sprite = ShootModeSingle;
            this.ShootModeBtn.GetComponent<UnityEngine.UI.Button>().spriteState = ShootModeSingleState;
        }
		this._init = true;

		if (_gunSets[_currentSet].Count > 0)
		{
			MinimapPanel minimap = UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel");
			// If the main group's first gun already uses ammo set 1, the main selection is set to
			// 1 to match; otherwise UseType keeps its earlier value.
			if (this._gunSets[_currentSet][0].gunL.UsingAmmoSet == 1 && _currentSet == 0)
			{
				this.UseType[_currentSet] = 1;
			}
		}
		SetBulletTypeTexture();

		if (UIManager.ins != null)
		{
			UIManager.ins.GetCompByName<BattleWeaponIcon>("WeaponIcon").InitWeaponType(_currentSet);
		}
	}

	void OnEnable()
	{
		
	}
	/// <summary>
	/// 取得登入前玩家選取之主砲,副砲子彈類型
	/// </summary>
	public void SetGunUseType()
	{
		// Restores the saved ammo choices for groups 0 and 1, using 0 when a key is missing, and
		// writes them into UseType and each gun's UsingAmmoSet. It does not refresh the button or
		// tell the server, and it does nothing without a UIManager.
		if (UIManager.ins == null)
			return;
		int playerPerfsMainGunType = 0;
		int playerPerfsSecondaryGunType = 0;
		if (PlayerPrefs.HasKey("NFLMainGunType"))
		{
			playerPerfsMainGunType = PlayerPrefs.GetInt("NFLMainGunType");
		}
		if (PlayerPrefs.HasKey("NFLSecGunType"))
		{
			playerPerfsSecondaryGunType = PlayerPrefs.GetInt("NFLSecGunType");
		}
		SetCurrentSetBulletType(0, playerPerfsMainGunType);
		SetCurrentSetBulletType(1, playerPerfsSecondaryGunType);
	}
	/// <summary>
	/// 變更武器子彈設定
	/// </summary>
	private void SetCurrentSetBulletType(int curGunSet, int gunType)
	{
		// Writes gunType into UseType for group 0 or 1 and copies it to each non-null gun of that
		// group. Other groups and a missing ammo button are ignored.
		if (this.BulletTypeBtn == null)
			return;
		if (curGunSet > 1)
			return;
		this.UseType[curGunSet] = gunType;
		if (curGunSet == 0)
		{
		}
		else if( curGunSet == 1)
		{
		}
		for (int j = 0; j < _gunSets[curGunSet].Count; ++j) {
			if(_gunSets[curGunSet][j] != null)
			{
				_gunSets[curGunSet][j].gunL.UsingAmmoSet = UseType[curGunSet];
			}
		}
	}

    //用來刷新Skill Icon 的時間顯示
    public static void ResetSkillIconTime()
    {
        // Refreshes each icon's time display on the live instance; does nothing when there is no
        // instance.
        if (_ins != null)
        {
            for (int i = 0; i < _ins.SkillIconList.Count; i++)
            {
                _ins.SkillIconList[i].ReSetTime();
            }
        }
    }

    /*設定技能按鈕*/
    private void SetSkillBtn()
    {
        // Looks up the ship's skill IDs, registers each one with the skill system for the observer
        // seat and rebuilds the UI for it. For active skills during a re-sync, an existing icon
        // replays its stored state and a missing icon is created through SetIconInfo. For passive
        // skills, the stored state is replayed; if none is stored and the player triggered the
        // skill, it shows the cooldown message or asks the skill to play.
        if (Singleton<CommonFunc>.Instance == null)
            return;
        if (NFLSceneManager.player == null)
            return;
        if (NFLSceneManager.player.shipData.objectNum < 0)
            return;

        //獲取當前船隻的技能ID
        List<int> SkillIDs = Singleton<CommonFunc>.Instance.GetShipPartSkill(NFLSceneManager.player.shipData.objectNum);
        bool m_ShowBottom = SkillIDs.Count > 0 ? true : false;
        bool IsHavActiveSkill = false;
        if (m_ShowBottom)
        {
            for (int i = 0; i < SkillIDs.Count; ++i)
            {
                // Skill is a shared scratch field, overwritten on each loop pass.
                Skill = Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.WarsSkillCfg>(NorneDor.CfgType.WarsSkill, SkillIDs[i]);
                SkillSystem.Ins.RegisterSkill(NFLSceneManager.observer.seatID, SkillIDs[i]);
                switch ((SkillType)Skill.SkillType)
                {
                    case SkillType.ActiveSkill:
                        {
                            IsHavActiveSkill = true;
                            //檢查重連線
                            if (IsReLineList[NFLSceneManager.observer.seatID])
                            {
                                if (SkillIconList.Count > 0)
                                {
                                    bool IsFind = false;
                                    // Once an icon with this ID is found, the search stops whether
                                    // or not DataList had a state to replay, so no second icon is
                                    // created.
                                    for (int j = 0; j < SkillIconList.Count; ++j)
                                    {
                                        if (SkillIconList[j].Skill.ID == SkillIDs[i])
                                        {
                                            MsgClass.Ans_UseSkill info = new MsgClass.Ans_UseSkill();
                                            info.seatID = NFLSceneManager.observer.seatID;
                                            for (int k = 0; DataList.ContainsKey(info.seatID) && k < DataList[info.seatID].Count; ++k)
                                            {
                                                if (DataList[info.seatID][k].m_SkillInfo.skillID == SkillIDs[i])
                                                {
                                                    info.skillInfo = DataList[info.seatID][k].m_SkillInfo;
                                                    this.ShowActiveSkill(info);
                                                    IsFind = true;
                                                    break;
                                                }
                                            }
                                            IsFind = true;
                                            break;
                                        }

                                    }
                                    if (!IsFind)
                                        SetIconInfo(SkillIDs[i]);
                                }
                                else
                                {
                                    SetIconInfo(SkillIDs[i]);
                                }
                            }
                        }
                        break;
                    case SkillType.PassiveSkill:
                        {
                            bool IsFind = false;
                            if (DataList.ContainsKey(NFLSceneManager.observer.seatID))
                            {
                                MsgClass.Ans_UseSkill info = new MsgClass.Ans_UseSkill();
                                info.seatID = NFLSceneManager.observer.seatID;
                                for (int k = 0; k < DataList[info.seatID].Count; ++k)
                                {
                                    if (DataList[info.seatID][k].m_SkillInfo.skillID == SkillIDs[i])
                                    {
                                        info.skillInfo = DataList[info.seatID][k].m_SkillInfo;
                                        this.ShowPassiveSkill(info);
                                        IsFind = true;
                                        break;
                                    }
                                }
                            }
                            if (!IsFind)
                            {
                                SkillTrigger temp = SkillSystem.Ins.GetSkill(NFLSceneManager.observer.seatID, SkillIDs[i]);
                                if (temp != null && temp.IsMypush)
                                {
                                    if (temp.IsCD())
                                    {
                                        MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Wars_Values.stringsDic[15021]);
                                        // This break leaves the switch, not the loop, so the
                                        // remaining skill IDs are still handled.
                                        break;
                                    }
                                    else
                                        temp.IsCanPlay();
                                }
                            }
                        }
                        break;
                }
            }
        }
        // The show/hide toggle is visible only when the ship has at least one active skill.
        SkillShowAndHide.SetActive(IsHavActiveSkill);
    }

    /// <summary>
    /// Creates an icon under SkillParent, wires press, release, enter and exit to the icon's own
    /// handlers, and adds it to SkillIconList so SetTimes can find it. If the observer seat has
    /// stored skill states, the matching one is replayed through ShowActiveSkill so the icon starts
    /// in the right phase.
    /// </summary>
    public void SetIconInfo(int SkillID)
    {
        SkillIcon temp = SkillIcon.CreatIcon(SkillID, SkillParent);
        UGUIListener2.Get(temp.gameObject).onDown = temp.ClickSkillDown;
        UGUIListener2.Get(temp.gameObject).onUp = temp.ClickSkillUp;
        UGUIListener.Get(temp.gameObject).onEnter = temp.ClickSkillEnter;
        UGUIListener.Get(temp.gameObject).onExit = temp.ClickSkillExit;
        SkillIconList.Add(temp);
        if (DataList.ContainsKey(NFLSceneManager.observer.seatID))
        {
            MsgClass.Ans_UseSkill info = new MsgClass.Ans_UseSkill();
            info.seatID = NFLSceneManager.observer.seatID;
            for (int k = 0; k < DataList[info.seatID].Count; ++k)
            {
                if (DataList[info.seatID][k].m_SkillInfo.skillID == SkillID)
                {
                    info.skillInfo = DataList[info.seatID][k].m_SkillInfo;
                    this.ShowActiveSkill(info);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Handles a live skill update. For the player's own seat, active and passive skills take their
    /// own paths. Every other seat's skill goes through the passive path, which updates the skill
    /// system without icons or guide bars. A skill ID with no config is ignored.
    /// </summary>
    public void _receiveBattleSkill(SessionData sd)
    {
        MsgClass.Ans_UseSkill data = sd.getData<MsgClass.Ans_UseSkill>();
        if (data == null)
        {
            return;
        }
        Skill = Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.WarsSkillCfg>(NorneDor.CfgType.WarsSkill, data.skillInfo.skillID);
        //如果是自己的技能
        if (data.seatID == NFLSceneManager.player.seatID)
        {
            if (Skill != null)
            {
                switch ((SkillType)Skill.SkillType)
                {
                    case SkillType.ActiveSkill:
                        this.ShowActiveSkill(data);
                        break;
                    case SkillType.PassiveSkill:
                        this.ShowPassiveSkill(data);
                        break;
                }
            }
        }
        //非自己技能
        else
        {
            if (Skill != null)
            {
                this.ShowPassiveSkill(data);
            }
        }

    }
    /*初始化雙方的資訊，GunSet和技能*/
    public void InitPlayerSkills(SessionData sd)
    {
        // Handles one seat's battle info. The seat is marked as re-syncing and its stored skill
        // states are replaced when the message carries any. The UI is then rebuilt: SetSkillBtn
        // for the player's own seat, or a passive replay of each stored state for other seats.
        MsgClass.Ans_PlayerBattleInfo data = sd.getData<MsgClass.Ans_PlayerBattleInfo>();
        if (data == null)
            return;
        SkillSystem.Ins.RegisterSkillType();
        MsgClass.Ans_UseSkill info = new MsgClass.Ans_UseSkill();
        info.seatID = data.seatID;
        if (!IsReLineList.ContainsKey(info.seatID))
        {
            IsReLineList.Add(info.seatID, true);
        }
        if (data.skillInfo != null && data.skillInfo.Count > 0)
        {
            SkillInformaion temp;
            // An empty or missing skill list leaves the earlier stored states in place.
            if (DataList.ContainsKey(info.seatID))
            {
                DataList[info.seatID].Clear();
                for (int i = 0; i < data.skillInfo.Count; ++i)
                {
                    temp = new SkillInformaion();
                    temp.m_SkillInfo = data.skillInfo[i];
                    DataList[info.seatID].Add(temp);
                }
            }
            else
            {
                DataList.Add(info.seatID,new List<SkillInformaion>());
                for (int i = 0; i < data.skillInfo.Count; ++i)
                {
                    temp = new SkillInformaion();
                    temp.m_SkillInfo = data.skillInfo[i];
                    DataList[info.seatID].Add(temp);
                }
            }

            if (IsReLineList.ContainsKey(info.seatID))
            {
                IsReLineList[info.seatID] = true;
            }
        }

        // Returning here leaves the seat marked as re-syncing.
        if (NFLSceneManager.player == null)
        {
            return;
        }
        //同步各方技能
        if (info.seatID == NFLSceneManager.player.seatID)
        {
            this.SetSkillBtn();
        }
        else if (DataList.ContainsKey(info.seatID))
        {
            for (int k = 0; k < DataList[info.seatID].Count; ++k)
            {
                MsgClass.Ans_UseSkill temp = new MsgClass.Ans_UseSkill();
                temp.seatID = info.seatID;
                temp.skillInfo = DataList[info.seatID][k].m_SkillInfo;
                this.ShowPassiveSkill(temp);
            }
        }
        // The re-sync mark is cleared after the rebuild, so later SetSkillBtn calls treat this
        // seat as already synced.
        if (IsReLineList.ContainsKey(info.seatID))
        {
            IsReLineList[info.seatID] = false;
        }
    }

    /*展示主動技能*/
    private void ShowActiveSkill(MsgClass.Ans_UseSkill Data)
    {
        // Finds the skill's trigger for the seat and works out remaining times from the server
        // time elapsed since skillStartTime, by the phase the server reports. It then drives the
        // skill system, the guide bar and the icon. SkillCD counts from the end of setup and
        // includes KeepTime. Example: SetupTime 2, KeepTime 5, SkillCD 20, with 4 s elapsed in
        // Keep: keep left is 5 - (4 - 2) = 3, and cooldown left is 3 + (20 - 5) = 18, which equals
        // 2 + 20 - 4.
        SkillTrigger SkillInfo = SkillSystem.Ins.GetSkill(Data.seatID, Data.skillInfo.skillID);
        
        if (SkillInfo == null)
        {
            Debug.LogError(string.Format("This SkillID  {0}  Is Null", Data.skillInfo.skillID));
            return;
        }
        SkillInfo.Setid = Data.seatID;
        ///取得現在時間
        double _nowTime = MonoSingleton<TimeSystem>.Instance.GetServerTime();
        ///取得剩餘時間
        double _leftTime = _nowTime - Data.skillInfo.skillStartTime;
        switch ((SkillPhase)Data.skillInfo.skillStatus)
        {
            // Guide phase: LeftTime is the setup time still to run, and the cooldown ends SkillCD
            // after that.
            case SkillPhase.Guid:
                LeftTime = (float)(SkillInfo.SkillInfo.SetupTime - _leftTime);
                SkillInfo.GuidTime = LeftTime;
                SkillInfo.SkillCDTime = LeftTime + SkillInfo.SkillInfo.SkillCD;
                SkillSystem.Ins.Guid(SkillInfo);
                SetGuidProcess(SkillInfo, true);
                break;
            case SkillPhase.Keep:
                LeftTime = (float)(SkillInfo.SkillInfo.KeepTime - (_leftTime - SkillInfo.SkillInfo.SetupTime));
                SkillInfo.GuidTime = 0;
                SkillInfo.KeepTime = LeftTime;
                SkillInfo.SkillCDTime = LeftTime + (SkillInfo.SkillInfo.SkillCD - SkillInfo.SkillInfo.KeepTime);
                SkillSystem.Ins.Play(SkillInfo);
                SetGuidProcess(SkillInfo, false);
                break;
            // Cooldown phase: the result equals SkillCD + SetupTime - elapsed. Example with the
            // numbers above at 10 s: 20 - 5 - (10 - 2 - 5) = 12.
            case SkillPhase.CD:
                LeftTime = (float)(SkillInfo.SkillInfo.SkillCD - SkillInfo.SkillInfo.KeepTime - (_leftTime - SkillInfo.SkillInfo.SetupTime - SkillInfo.SkillInfo.KeepTime));
                SkillInfo.GuidTime = 0;
                SkillInfo.KeepTime = 0;
                SkillInfo.SkillCDTime = LeftTime;
                SkillSystem.Ins.StopSkill(SkillInfo);
                SetGuidProcess(SkillInfo, false);
                break;
            // Moment skills are played and stopped at once, leaving only the cooldown.
            case SkillPhase.Moment:
                LeftTime = (float)(SkillInfo.SkillInfo.SkillCD + SkillInfo.SkillInfo.SetupTime - _leftTime);
                SkillInfo.GuidTime = 0;
                SkillInfo.KeepTime = 0;
                SkillInfo.SkillCDTime = LeftTime;
                SkillSystem.Ins.Play(SkillInfo);
                SkillSystem.Ins.StopSkill(SkillInfo);
                SetGuidProcess(SkillInfo, false);
                break;
        }
        this.SetTimes(SkillInfo);
    }

    /// <summary>
    /// Same phase handling as the one-argument overload, but it also stamps the event's gun set and
    /// barrel onto the trigger. This is the overload bound to CallShowActiveSkill.
    /// </summary>
    private void ShowActiveSkill(MsgClass.Ans_UseSkill Data, int gunSetID, int gunbarrelID)
    {
        SkillTrigger SkillInfo = SkillSystem.Ins.GetSkill(Data.seatID, Data.skillInfo.skillID);
        
        if (SkillInfo == null)
        {
            Debug.LogError(string.Format("This SkillID  {0}  Is Null", Data.skillInfo.skillID));
            return;
        }
        SkillInfo.Setid = Data.seatID;
        SkillInfo.gunSetID = gunSetID;
        SkillInfo.gunbarrelID = gunbarrelID;
        ///取得現在時間
        double _nowTime = MonoSingleton<TimeSystem>.Instance.GetServerTime();
        ///取得剩餘時間
        double _leftTime = _nowTime - Data.skillInfo.skillStartTime;
        switch ((SkillPhase)Data.skillInfo.skillStatus)
        {
            case SkillPhase.Guid:
                LeftTime = (float)(SkillInfo.SkillInfo.SetupTime - _leftTime);
                SkillInfo.GuidTime = LeftTime;
                SkillInfo.SkillCDTime = LeftTime + SkillInfo.SkillInfo.SkillCD;
                SkillSystem.Ins.Guid(SkillInfo);
                SetGuidProcess(SkillInfo, true);
                break;
            case SkillPhase.Keep:
                LeftTime = (float)(SkillInfo.SkillInfo.KeepTime - (_leftTime - SkillInfo.SkillInfo.SetupTime));
                SkillInfo.GuidTime = 0;
                SkillInfo.KeepTime = LeftTime;
                SkillInfo.SkillCDTime = LeftTime + (SkillInfo.SkillInfo.SkillCD - SkillInfo.SkillInfo.KeepTime);
                SkillSystem.Ins.Play(SkillInfo);
                SetGuidProcess(SkillInfo, false);
                break;
            case SkillPhase.CD:
                LeftTime = (float)(SkillInfo.SkillInfo.SkillCD - SkillInfo.SkillInfo.KeepTime - (_leftTime - SkillInfo.SkillInfo.SetupTime - SkillInfo.SkillInfo.KeepTime));
                SkillInfo.GuidTime = 0;
                SkillInfo.KeepTime = 0;
                SkillInfo.SkillCDTime = LeftTime;
                SkillSystem.Ins.StopSkill(SkillInfo);
                SetGuidProcess(SkillInfo, false);
                break;
            case SkillPhase.Moment:
                LeftTime = (float)(SkillInfo.SkillInfo.SkillCD + SkillInfo.SkillInfo.SetupTime - _leftTime);
                SkillInfo.GuidTime = 0;
                SkillInfo.KeepTime = 0;
                SkillInfo.SkillCDTime = LeftTime;
                SkillSystem.Ins.Play(SkillInfo);
                SkillSystem.Ins.StopSkill(SkillInfo);
                SetGuidProcess(SkillInfo, false);
                break;
        }
        this.SetTimes(SkillInfo);
    }

    /*顯示被動技能*/
    private void ShowPassiveSkill(MsgClass.Ans_UseSkill Data)
    {
        // Same timing as ShowActiveSkill, but it drives only the skill system: no guide bar and no
        // icon refresh.
        SkillTrigger SkillInfo = SkillSystem.Ins.GetSkill(Data.seatID, Data.skillInfo.skillID);
        if (SkillInfo == null)
        {
            Debug.LogError(string.Format("This SkillID  {0}  Is Null", Data.skillInfo.skillID));
            return;
        }
        SkillInfo.Setid = Data.seatID;
        ///取得現在時間
        double _nowTime = MonoSingleton<TimeSystem>.Instance.GetServerTime();
        ///取得剩餘時間
        double _leftTime = _nowTime - Data.skillInfo.skillStartTime;
        switch ((SkillPhase)Data.skillInfo.skillStatus)
        {
            case SkillPhase.Guid:
                LeftTime = (float)(SkillInfo.SkillInfo.SetupTime - _leftTime);
                SkillInfo.GuidTime = LeftTime;
                SkillInfo.SkillCDTime = LeftTime + SkillInfo.SkillInfo.SkillCD;
                SkillSystem.Ins.Guid(SkillInfo);
                break;
            case SkillPhase.Keep:
                LeftTime = (float)(SkillInfo.SkillInfo.KeepTime - (_leftTime - SkillInfo.SkillInfo.SetupTime));
                SkillInfo.GuidTime = 0;
                SkillInfo.KeepTime = LeftTime;
                SkillInfo.SkillCDTime = LeftTime + (SkillInfo.SkillInfo.SkillCD - SkillInfo.SkillInfo.KeepTime);
                SkillSystem.Ins.Play(SkillInfo);
                break;
            case SkillPhase.CD:
                LeftTime = (float)(SkillInfo.SkillInfo.SkillCD - SkillInfo.SkillInfo.KeepTime - (_leftTime - SkillInfo.SkillInfo.SetupTime - SkillInfo.SkillInfo.KeepTime));
                SkillInfo.GuidTime = 0;
                SkillInfo.KeepTime = 0;
                SkillInfo.SkillCDTime = LeftTime;
                SkillSystem.Ins.StopSkill(SkillInfo);
                break;
            case SkillPhase.Moment:
                LeftTime = (float)(SkillInfo.SkillInfo.SkillCD + SkillInfo.SkillInfo.SetupTime - _leftTime);
                SkillInfo.GuidTime = 0;
                SkillInfo.KeepTime = 0;
                SkillInfo.SkillCDTime = LeftTime;
                SkillSystem.Ins.Play(SkillInfo);
                SkillSystem.Ins.StopSkill(SkillInfo);
                break;
        }
    }

    /// <summary>
    /// Passive counterpart that also stamps the gun set and barrel; this is the overload bound to
    /// CallShowPassiveSkill.
    /// </summary>
    private void ShowPassiveSkill(MsgClass.Ans_UseSkill Data, int gunSetID, int gunbarrelID)
    {
        SkillTrigger SkillInfo = SkillSystem.Ins.GetSkill(Data.seatID, Data.skillInfo.skillID);
        if (SkillInfo == null)
        {
            Debug.LogError(string.Format("This SkillID  {0}  Is Null", Data.skillInfo.skillID));
            return;
        }
        SkillInfo.Setid = Data.seatID;
        SkillInfo.gunSetID = gunSetID;
        SkillInfo.gunbarrelID = gunbarrelID;
        ///取得現在時間
        double _nowTime = MonoSingleton<TimeSystem>.Instance.GetServerTime();
        ///取得剩餘時間
        double _leftTime = _nowTime - Data.skillInfo.skillStartTime;
        switch ((SkillPhase)Data.skillInfo.skillStatus)
        {
            case SkillPhase.Guid:
                LeftTime = (float)(SkillInfo.SkillInfo.SetupTime - _leftTime);
                SkillInfo.GuidTime = LeftTime;
                SkillInfo.SkillCDTime = LeftTime + SkillInfo.SkillInfo.SkillCD;
                SkillSystem.Ins.Guid(SkillInfo);
                break;
            case SkillPhase.Keep:
                LeftTime = (float)(SkillInfo.SkillInfo.KeepTime - (_leftTime - SkillInfo.SkillInfo.SetupTime));
                SkillInfo.GuidTime = 0;
                SkillInfo.KeepTime = LeftTime;
                SkillInfo.SkillCDTime = LeftTime + (SkillInfo.SkillInfo.SkillCD - SkillInfo.SkillInfo.KeepTime);
                SkillSystem.Ins.Play(SkillInfo);
                break;
            case SkillPhase.CD:
                LeftTime = (float)(SkillInfo.SkillInfo.SkillCD - SkillInfo.SkillInfo.KeepTime - (_leftTime - SkillInfo.SkillInfo.SetupTime - SkillInfo.SkillInfo.KeepTime));
                SkillInfo.GuidTime = 0;
                SkillInfo.KeepTime = 0;
                SkillInfo.SkillCDTime = LeftTime;
                SkillSystem.Ins.StopSkill(SkillInfo);
                break;
            case SkillPhase.Moment:
                LeftTime = (float)(SkillInfo.SkillInfo.SkillCD + SkillInfo.SkillInfo.SetupTime - _leftTime);
                SkillInfo.GuidTime = 0;
                SkillInfo.KeepTime = 0;
                SkillInfo.SkillCDTime = LeftTime;
                SkillSystem.Ins.Play(SkillInfo);
                SkillSystem.Ins.StopSkill(SkillInfo);
                break;
        }
    }

    /*顯示主動技Icon*/
    private void SetTimes(SkillTrigger SkillInfo)
    {
        // Icons belong to the observer seat only. Each icon with the same skill ID is handed the
        // trigger so it can show its timers.
        if (NFLSceneManager.observer.seatID == SkillInfo.Setid)
        {
            for (int i = 0; i < SkillIconList.Count; ++i)
            {
                if (SkillIconList[i].Skill.ID == SkillInfo.SkillInfo.ID)
                {
                    SkillIconList[i].ShowPlay(SkillInfo);
                }
            }
        }
    }
    /*顯示提示條*/
    private void SetGuidProcess(SkillTrigger SkillInfo, bool IsShow)
    {
        // Reuses the first guide bar with the same skill ID, restarting its progress coroutine
        // when IsShow is true and hiding it otherwise. A new bar is created and started only when
        // none exists and the guide time is positive, so hiding a skill that never had a bar
        // creates nothing.
        int CountIsFind = 0;
        for (int i = 0; i < GuidList.Count; ++i)
        {
            if (GuidList[i].Skillinfo.SkillInfo.ID == SkillInfo.SkillInfo.ID)
            {
                ++CountIsFind;
                if (IsShow)
                    StartCoroutine(GuidList[i].SetProcess());
                else
                    GuidList[i].HideProcess();
                break;
            }
        }
        if (CountIsFind <= 0 && SkillInfo.GuidTime > 0)
        {
            SKillGuidProcess temp = SKillGuidProcess.CreatProcess(SkillInfo, GuidParent);
            StartCoroutine(temp.SetProcess());
            GuidList.Add(temp);
        }
    }
    /*接收錯誤信息*/
    public void _ErrorreceiveBattleSkill(SessionData sd)
    {
        // Shows the server error code in a message box when the common helper exists; a message
        // without data is ignored.
        MsgClass.ErrorMes data = sd.getData<MsgClass.ErrorMes>();
        if (data == null)
        {
            return;
        }
        int errorcode = data.errorCode;
        if (Singleton<CommonFunc>.Instance != null)
        {
            Singleton<CommonFunc>.Instance.ShowErrorMsgBox(errorcode);
        }
    }
    /*接收雙方資訊 的錯誤信息*/
    public void _ErrorreceivePlayerBattleSkill(SessionData sd)
    {
        MsgClass.ErrorMes data = sd.getData<MsgClass.ErrorMes>();
        if (data == null)
        {
            return;
        }
        int errorcode = data.errorCode;
        if (Singleton<CommonFunc>.Instance != null)
        {
            Singleton<CommonFunc>.Instance.ShowErrorMsgBox(errorcode);
        }
    }
    /// <summary>
    /// Stored server skill state for a seat; the gun set and barrel IDs start at -1.
    /// </summary>
    [Serializable]
    /*技能列表**/
    public class SkillInformaion
    {
        public MsgClass.SkillInfo m_SkillInfo = new MsgClass.SkillInfo();
        public int GunsetID = -1;
        public int GunBarrID = -1;
    }
	#region private
	/// <summary>
	/// Set by Initialize; until then Update skips input and the static display helpers do nothing.
	/// </summary>
	private bool _init;
	/// <summary>
	/// True while a touch is over the fire button; Update uses it to repeat shots.
	/// </summary>
	public bool _overFireBtn;

	/// <summary>
	/// Reload bar state: the maxReload and timer of the barrel closest to ready. FireWeapons sets
	/// them and Update moves them forward.
	/// </summary>
	private float reloadMax;
	private float reloadTime;

	private int _BulletTypeMode = 0;// 0:高爆, 1:穿甲, 2:魚雷

	private bool _isShooting = false;
	
	/// <summary>
	/// Salvo preference to restore when returning to group 0 or 1.
	/// </summary>
	private bool _OriginalSalvoMode ;

	/// <summary>
	/// Displayed ammo total for the current group. CalBulletCount recomputes it and
	/// BulletCountConsume decrements it.
	/// </summary>
	private int bullet = 0;

	private float LeftTime;
	private NorneDor.WarsSkillCfg Skill;
	private string msg;

	/// <summary>
	/// Tries to fire the current group. Salvo, which is allowed for groups 0 and 1 only, tries
	/// every fire position of every gun. Single mode walks the _shootSet/_shootOrder cursor until
	/// one barrel fires or the try limit runs out. Afterwards it points the reload bar at the
	/// barrel with the least reload left.
	/// </summary>
	private bool FireWeapons()
	{
		if (_currentShip.sunk)
			return false;

		// Negative values mark the reload bar as unset for the search below.
		reloadMax = reloadTime = -1f;
		bool flag = false;

		bool m_useVolley = _useSalvo;
		if (_currentSet == 2 || _currentSet == 3 || _currentSet == 4) {
			m_useVolley = false;
		}

		// In salvo, flag keeps only the last barrel's result, while _isShooting records that any
		// barrel fired.
		if (m_useVolley)
		{
			for (int j = 0; j < _gunSets[_currentSet].Count; ++j) {
				for (int i = 0; i < _gunSets[_currentSet][j].gunL.data.firePosition.Length; ++i)
				{
					flag = CheckAndShootGuns(j, i);
					if (flag)
						_isShooting = true;
				}
			}
		}
		else
		{
			int counter = 0;
			
			// Both cursors are wrapped before use, because a group change can leave them past the
			// end of the new group.
			if (_shootSet >= _gunSets [_currentSet].Count)
				_shootSet = 0;
			if (_shootOrder >= _gunSets [_currentSet] [_shootSet].gunG.barrelCount)
				_shootOrder = 0;

			// The limit is the current gun's fire positions times the number of guns in the group.
			// Example: 3 guns with 2 positions each give up to 6 tries, starting where the
			// previous call stopped.
			while (counter < _gunSets[_currentSet][_shootSet].gunL.data.firePosition.Length * _gunSets[_currentSet].Count && !flag)
			{ 
				flag = CheckAndShootGuns(_shootSet, _shootOrder);
				if (flag)
					_isShooting = true;
				
				++counter;

				// The barrel cursor moves on even after a successful shot, so the next call starts
				// at the following barrel.
				++_shootOrder;
				if (_shootOrder >= _gunSets [_currentSet] [_shootSet].gunL.data.gunFire.Length)
				{
					_shootOrder = 0;
					++_shootSet;
				}

				if (_shootSet >= _gunSets[_currentSet].Count)
					_shootSet = 0;
			}
		}

		// Picks the barrel with the smallest maxReload minus reloadTimer and stops early once one
		// is fully loaded. Example: maxReload 10 with timers 4 and 7 leaves 6 and 3, so the bar
		// shows 7 / 10 = 0.7.
		for (int i = 0; i < _gunSets[_currentSet].Count; ++i) {
			for (int j = 0; j < _gunSets[_currentSet][i].reloadTimer.Length; ++j)
			{
				if (reloadMax < 0f && reloadTime < 0f)
				{
					reloadMax = _gunSets [_currentSet] [i].gunG.maxReload;
					reloadTime = _gunSets [_currentSet] [i].reloadTimer[j];
				}
				else if (reloadMax - reloadTime > _gunSets [_currentSet] [i].gunG.maxReload - _gunSets [_currentSet] [i].reloadTimer[j])
				{
					reloadMax = _gunSets [_currentSet] [i].gunG.maxReload;
					reloadTime = _gunSets [_currentSet] [i].reloadTimer[j];
				}
				if (Mathf.Abs(reloadMax - reloadTime) <= 0.0001f)
					break;
			}
			if (Mathf.Abs(reloadMax - reloadTime) <= 0.0001f)
				break;
		}
		reloader.fillAmount = reloadTime / reloadMax;
		return flag;
	}

	/// <summary>
	/// Refreshes the ammo button on the live instance, but only after it has initialized.
	/// </summary>
	public static void DisplayeBulletTypeTexture()
	{
		if (_ins == null)
			return;
		if (!_ins._init)
			return;
		_ins.SetBulletTypeTexture();
	}

	/// <summary>
	/// Shows or hides the auto-aim button on the live instance; does nothing when there is none.
	/// </summary>
	public static void ShowAutoAimBtn(bool IsShow)
	{
		if (_ins != null)
		{
			_ins.AutoAim.gameObject.SetActive(IsShow);
		}
	}

    /// <summary>
    /// Sets the label from the stored strings; if that throws, the literal HE or AP is used.
    /// </summary>
    void InitBulletTypeText(int useType)
    {
        try
        {
            if (useType == 0)
                this.BulletType.text = this.BulletType_HE;
            else
                this.BulletType.text = this.BulletType_AP;
        }
        catch 
        {
            if (useType == 0)
                this.BulletType.text = "HE";
            else
                this.BulletType.text = "AP";
        }
    }

    /// <summary>
    /// Same as InitBulletTypeText, but it reads the current group's UseType.
    /// </summary>
    void SwitchBulletTypeText()
    {
        try
        {
            if (UseType[this._currentSet] == 0)
                this.BulletType.text = this.BulletType_HE;
            else
                this.BulletType.text = this.BulletType_AP;
        }
        catch 
        {
            if (UseType[this._currentSet] == 0)
                this.BulletType.text = "HE";
            else
                this.BulletType.text = "AP";
        }
    }

	/// <summary>
	/// Groups 0 and 1 get a clickable ammo button with the HE/AP sprite and label. Group 2 shows
	/// the torpedo sprite with a fixed label and no click handler. Other groups hide the button.
	/// Outside groups 0 and 1, auto-aim is switched off on the button and the camera. The bullet
	/// count is recomputed at the end.
	/// </summary>
	public void SetBulletTypeTexture()
	{
		if (this.BulletTypeBtn == null)
			return;
        if (this._currentSet <= 1)
        {
            this.BulletTypeBtn.gameObject.SetActive(true);
            UGUIListener.Get(this.BulletTypeBtn.gameObject).onClick = SwitchBulletType;
            // HEAP is indexed by UseType, so it needs at least two sprites.
            BulletTypeBtn.sprite = this.HEAP[UseType[_currentSet]];
            if (Wars_Values.IsShowAutoAim == true)
            {
                AutoAim.SetActive(true);
            }
            this.SwitchBulletTypeText();
        }
        else
        {
            if (this._currentSet == 2)
            {
                this.BulletTypeBtn.gameObject.SetActive(true);
                UGUIListener.Get(this.BulletTypeBtn.gameObject).onClick = null;
                BulletTypeBtn.sprite = this.Torp;
                this.BulletType.text = Wars_Values.stringsDic[119];
            }
            else
            {
                this.BulletTypeBtn.gameObject.SetActive(false);
            }
            if (Wars_Values.IsShowAutoAim == true)
            {
                AutoAim.SetActive(false);
            }
            if (BattleCamera._ins != null)
            {
                BattleCamera._ins.IsAutoAim = false;
                BattleCamera._ins.IsAutoToShowMakerHp = false;
            }
        }
        this.CalBulletCount();
	}

	private void CalBulletCount()
	{
		bullet = 0;
        bool cond = false;
        if (this._currentSet <= 1)
            cond = true;
		for (int j = 0; j < this._gunSets[this._currentSet].Count; ++j) {
            if (cond)
            {
                // Groups 0 and 1 count the bullets of the selected ammo type; other groups count
                // slot 0. Example: two main guns holding 12 and 10 shells of type 0, with UseType
                // 0, show 22.
                bullet += this._gunSets[this._currentSet][j].gunL.bullets[UseType[this._currentSet]];
            }
            else
            {
                bullet += this._gunSets[this._currentSet][j].gunL.bullets[0];
            }
		}
		this.BulletCount.text = bullet.ToString ();
	}
	/// <summary>
	/// 更新顯示當前武器類型子彈數
	/// </summary>
	public static void DisplayBulletCount()
	{
		if (_ins == null)
			return;
		if(_ins._currentShip == null)
			return;
		_ins.CalBulletCount ();
    }

    /// <summary>
    /// Sets both groups back to ammo type 0 in UseType and refreshes the button; the guns' own
    /// UsingAmmoSet is not changed here.
    /// </summary>
    public static void ResetAmmoType()
    {
        if (_ins == null)
            return;
        if (_ins._currentShip == null)
            return;

        for (int i = 0; i < _ins.UseType.Length; ++i)
        {
            _ins.UseType[i] = 0;
        }

        _ins.SetBulletTypeTexture();
    }

    /// <summary>
    /// Forwards a fire event to the live instance once it has a ship.
    /// </summary>
    public static void ReceivePlayerFireGun(int setID)
    {
        if (_ins == null)
            return;
        if (_ins._currentShip == null)
            return;
        _ins.BulletCountConsume(setID);
    }

    public void BulletCountConsume(int setID)
    {
        // Counts down only when the fired mount index belongs to the current group; shots from
        // other groups leave the display unchanged.
        if (this._gunSetIDs[this._currentSet].Contains(setID))
        {
            bullet--;
            BulletCount.text = bullet.ToString();
        }

    }

	/// <summary>
	/// Single-fire cursor: the gun index within the group and the barrel index within that gun.
	/// </summary>
	public int _shootSet;
	public int _shootOrder;
	/// <summary>
	/// Countdown before the next repeat shot; it is reset to 0.75.
	/// </summary>
	public float _checkShot;

	/// <summary>
	/// Ignores indices outside 0 to 4 and empty groups. Groups above 1 force single fire, and
	/// groups 0 and 1 restore the saved salvo preference. The shoot-mode and ammo visuals, the
	/// aimers and the weapon icon are then updated for the new group.
	/// </summary>
	public void ChangeCurrentWeapon(int i)
	{
		if (i < 0 || i >= 5)
			return;
		if (this._gunSets[i] == null || this._gunSets[i].Count == 0)
			return;

		this._currentSet = i;
		if (this._currentSet > 1)
		{
			this._useSalvo = false;
			this.SetShootModeTexture ();
			this.SetBulletTypeTexture ();
		}
		else
		{
			this._useSalvo = this._OriginalSalvoMode;
			this.SetShootModeTexture ();
			this.SetBulletTypeTexture ();
		}
		this.AimerSystem.SetGunSetAimers (this._gunSets [i], this._currentSet == 2);
		UIManager.ins.GetCompByName<BattleWeaponIcon>("WeaponIcon").SetWeaponIcon(i);

	}

	bool CheckAndShootGuns(int shootSets, int shootOrder)
	{
		// Passes the barrel index to the selected gun and returns whether it fired.
		return this._gunSets[_currentSet][shootSets].ShootGuns (shootOrder);
	}
	/// <summary>
	/// 玩家當前砲之武器
	/// </summary>
	public static Wars_NavalGun GetCurrentSetGun()
	{
		// Returns the first gun of the current group, or null when there is no instance or the
		// group is empty.
		if (_ins == null)
			return null;
		if (_ins._gunSets == null || _ins._gunSets.Length == 0)
			return null;
        if (_ins._gunSets[_ins._currentSet] == null || _ins._gunSets[_ins._currentSet].Count==0)
			return null;
		return _ins._gunSets[_ins._currentSet][0];
	}
	/// <summary>
	/// 當前使用子彈類型
	/// </summary>
	public static int GetCurrentSetUseType()
	{
		// Expects a live instance and a current group of 0 or 1, since UseType has two entries.
		return _ins.UseType[_ins._currentSet];
	}
	/// <summary>
	/// 取得玩家當前武器最大射程
	/// </summary>
	public static float GetPlayerCurrentGunRange()
	{
		// Returns -1 for no range: no instance, not initialized, or an empty group. Otherwise the
		// first gun's maximum range stands for the whole group.
		if (_ins == null)
			return -1;
		if (!_ins._init)
			return -1;
		if (_ins._gunSets == null || _ins._gunSets.Length == 0)
			return -1;
        if (_ins._gunSets[_ins._currentSet] == null || _ins._gunSets[_ins._currentSet].Count == 0)
			return -1;
		return _ins._gunSets[_ins._currentSet][0].GetMaxFiringRange();
    }

    /// <summary>
    /// Uses the toggle's z rotation as its state: above 90 degrees it turns to 90 and hides the
    /// skill panel, otherwise it turns to 270 and shows it. Unity reports local Euler angles in the
    /// range 0 to 360, so 270 reads as open on the next click.
    /// </summary>
    public void OnSkillShowAndHide(GameObject Obj)
    {
        //獲取當前 旋轉的值
        float AngleZ = Obj.transform.localEulerAngles.z;
        //設定旋轉之後的效果
        if (AngleZ > 90)
        {
            Obj.transform.localEulerAngles = new Vector3(0,0,90);
            SkillParent.gameObject.SetActive(false);
        }
        else
        {
            Obj.transform.localEulerAngles = new Vector3(0, 0, 270);
            SkillParent.gameObject.SetActive(true);
        }

    }



	#endregion
}
