/*
 * Colours the nine hull armour sections of the observed ship and shows its HP bar and percentage.
 * It also shows fire and flooding markers with countdowns, all driven by server messages and local
 * events. Hit and HP-change messages are copied into a shared snapshot, `_tmpBattleStatus`, and
 * then `_checkArmor` redraws from `NFLSceneManager.observer`. Debuff messages start `TimeSystem`
 * alarm clocks; their per-second ticks record the total time and update the labels, and `Update`
 * drains the marker images frame by frame. A static instance lets other code request a redraw
 * through `UpdateArmorSystem`.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using MsgClass;
using SToCEvent = SToCEventCode;
public class ArmorSystem:MonoBehaviour{ 
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so `UpdateArmorSystem` does nothing while no instance
	/// is alive.
	/// </summary>
	private static ArmorSystem _ins;
	/// <summary>
	/// Each array is indexed 0 = front, 1 = middle, 2 = rear, and `_checkArmor` writes indices 0–2,
	/// so each needs at least three images.
	/// </summary>
	public Image[] Deck;
    public Image[] BeltLeft;
    public Image[] BeltRight;
	public Image Fire_breaking_out; //发出起火标记	
	public Text Left_time_fire; //离消除起火标记剩余时间
	public Image Flooding_Water; //发出进水标记
	public Text Left_time_Water;//离消除进水标记剩余时间
	public Image Player_HPUI; //玩家底盘通知露出对应颜色的罩子表示
	public Text HPtext;  //玩家HP
	
	/// <summary>
	/// A section at exactly half of its full armour HP is drawn pure red, and at zero or below it
	/// is drawn black.
	/// </summary>
	public const float RedArmorPercentage = 0.5f;
	public const float BlackArmorPercentage = 0f;

	public Color Red = new Color(1,0,0);
	public Color Black = new Color(0,0,0);

	private Wars_ObjectData _playerShip;
    private float _PlayerLastHPPercent = 0;
    /// <summary>
    /// When a hit on the player destroys a section, `_soundCD` is set to 10 seconds, and `Update`
    /// counts it down. While it is above 0.0001, `_receiveHit` skips the section-destroyed check.
    /// </summary>
    private const float _maxSoundCD = 10f;
    private float _soundCD = 0f;
    private Image Fire_img;
    private Image Water_Imag;
	/// <summary>
	/// Last known part HP, ship HP and seats; `_receiveHit` compares incoming part HP against it
	/// before overwriting it.
	/// </summary>
	private Wars_SceneManage.BattleStatus _tmpBattleStatus= new Wars_SceneManage.BattleStatus();
	private int m_hp;

    public int BaseHpPerArmor {
        get {
            // Divisor scale for armour ratios; falls back to 50 only when there is no observer,
            // and `_checkArmor` returns early in that case.
            return NFLSceneManager.observer == null ? 50 : NFLSceneManager.observer.ArmorHP;
        }
	}

    /// <summary>
    /// 显示底盘装甲
    /// </summary>
    public void RefreshAromr()
	{
		// Seeds the snapshot from the local player's deck, left-belt and right-belt values (front,
		// middle, rear) so the next hit has a baseline to compare against.
		_tmpBattleStatus.deckf = NFLSceneManager.player.deck[0];
		_tmpBattleStatus.deckm = NFLSceneManager.player.deck[1];
		_tmpBattleStatus.deckr = NFLSceneManager.player.deck[2];
		_tmpBattleStatus.blf = NFLSceneManager.player.beltLeft[0];
		_tmpBattleStatus.blm = NFLSceneManager.player.beltLeft[1];
		_tmpBattleStatus.blr = NFLSceneManager.player.beltLeft[2];
		_tmpBattleStatus.brf = NFLSceneManager.player.beltRight[0];
		_tmpBattleStatus.brm = NFLSceneManager.player.beltRight[1];
		_tmpBattleStatus.brr = NFLSceneManager.player.beltRight[2];
		_tmpBattleStatus.hp = NFLSceneManager.player.hp;
		_tmpBattleStatus.s = 0;
		_tmpBattleStatus.p = NFLSceneManager.player.seatID;
		// The redraw reads from the observer, not from the snapshot filled above.
		_checkArmor();
	}

	/// <summary>
	/// Handles a confirmed hit: it may start the sound cooldown, refreshes the snapshot, and
	/// redraws only when the observed ship was the target. `partHP` is read at indices 0–8 and
	/// `shipHP` at 0 without a length check.
	/// </summary>
	private void _receiveHit(SessionData sd)
	{
        Ans_ConfirmHit data = sd.getData(typeof(Ans_ConfirmHit)) as Ans_ConfirmHit;
		if (data == null)
		{
            Debug.LogError("the ConfirmHit data is null!!");
			return;
		}

        // Only hits on the local player's seat, and only once the cooldown has run out, can
        // trigger the section-destroyed check.
        if (NFLSceneManager.player != null && data.targetSeatID == NFLSceneManager.player.seatID && _soundCD <= 0.0001f) {
            // True when any section that had HP above 0 in the snapshot is at 0 or below in this
            // message. Example: `blm` was 40 and `partHP[4]` is now 0.
            if (
                (_tmpBattleStatus.deckf > 0 && data.partHP[0] <= 0) ||
                (_tmpBattleStatus.deckm > 0 && data.partHP[1] <= 0) ||
                (_tmpBattleStatus.deckr > 0 && data.partHP[2] <= 0) ||

                (_tmpBattleStatus.blf > 0 && data.partHP[3] <= 0) ||
                (_tmpBattleStatus.blm > 0 && data.partHP[4] <= 0) ||
                (_tmpBattleStatus.blr > 0 && data.partHP[5] <= 0) ||

                (_tmpBattleStatus.brf > 0 && data.partHP[6] <= 0) ||
                (_tmpBattleStatus.brm > 0 && data.partHP[7] <= 0) ||
                (_tmpBattleStatus.brr > 0 && data.partHP[8] <= 0)
                ) {
                _soundCD = _maxSoundCD;
            }
        }
		// The overwrite must come after the comparison above, because the comparison needs the
		// previous values. It happens for every hit, whichever seat was struck.
		_tmpBattleStatus.deckf = data.partHP[0];
		_tmpBattleStatus.deckm = data.partHP[1];
		_tmpBattleStatus.deckr = data.partHP[2];
		_tmpBattleStatus.blf = data.partHP[3];
		_tmpBattleStatus.blm = data.partHP[4];
		_tmpBattleStatus.blr = data.partHP[5];
		_tmpBattleStatus.brf = data.partHP[6];
		_tmpBattleStatus.brm = data.partHP[7];
		_tmpBattleStatus.brr = data.partHP[8];
		_tmpBattleStatus.hp = data.shipHP[0];
		_tmpBattleStatus.s = (int)data.shooterSeatID;
		_tmpBattleStatus.p = (int)data.targetSeatID;

		// The observer's HP is updated from the message, but its part values are not;
		// `_checkArmor` reads those from the observer as they already stand.
		if (NFLSceneManager.observer != null && data.targetSeatID == NFLSceneManager.observer.seatID)
		{
            NFLSceneManager.observer.hp = data.shipHP[0];
            _checkArmor();
		}
	}
	/// <summary>
	/// Like `_receiveHit`, but with no sound check. Part HP is copied only when the message carries
	/// all nine entries; ship HP and seat are always taken.
	/// </summary>
	private void _receiveHPChange(SessionData sd)
	{
		Ans_ShipHPChange data = sd.getData<Ans_ShipHPChange>();
		if (data == null)
		{
            DebugHandler.LogError("the ShipHPChange data is null!!");
			return;
		}
		if (data.partHP != null && data.partHP.Count >= 9)
		{
			_tmpBattleStatus.deckf = data.partHP[0];
			_tmpBattleStatus.deckm = data.partHP[1];
			_tmpBattleStatus.deckr = data.partHP[2];
			_tmpBattleStatus.blf = data.partHP[3];
			_tmpBattleStatus.blm = data.partHP[4];
			_tmpBattleStatus.blr = data.partHP[5];
			_tmpBattleStatus.brf = data.partHP[6];
			_tmpBattleStatus.brm = data.partHP[7];
			_tmpBattleStatus.brr = data.partHP[8];
		}
		// `shipHP[0]` is read even when `partHP` was null or short.
		_tmpBattleStatus.hp = data.shipHP[0];
		_tmpBattleStatus.p = (int)data.seatID;

		if (NFLSceneManager.observer != null && _tmpBattleStatus.p == NFLSceneManager.observer.seatID)
		{
            NFLSceneManager.observer.hp = data.shipHP[0];
            _checkArmor();
		}
	}

	//设置HP进度条
	public static void UpdateArmorSystem()
	{
		// Safe to call before Awake or after OnDestroy; it then does nothing.
		if (_ins == null)
		{
			return;
		}
		_ins._checkArmor();
	}

	/// <summary>
	/// Redraws the HP bar, the percentage text and the nine section colours from the observer. It
	/// does nothing when there is no observer.
	/// </summary>
	private void _checkArmor()
	{
        if (NFLSceneManager.observer != null)
        {
            m_hp = NFLSceneManager.observer.hp;
            // Example: hp 370 of MaxHP 1000 gives a fill of 0.37.
            Player_HPUI.fillAmount = (float)m_hp / (float)NFLSceneManager.observer.MaxHP;
            // Any live ship below 1% is raised to 0.01, so a nearly dead ship still shows a sliver
            // and reads "1%". For example, hp 5 of 1000 gives 0.005, which becomes 0.01. Negative
            // HP is clamped to 0.
            if (Player_HPUI.fillAmount <= 0.01 && Player_HPUI.fillAmount > 0)
            {
                Player_HPUI.fillAmount = 0.01f;
            }
            else if (Player_HPUI.fillAmount <= 0f)
            {
                Player_HPUI.fillAmount = 0f;
            }
            // Format F0 rounds, so a fill of 0.375 shows as "38%".
            HPtext.text = (Player_HPUI.fillAmount * 100).ToString("F0") + "%";
            if (_PlayerLastHPPercent >= Mathf.Abs(0.299999f  * 100) && Player_HPUI.fillAmount * 100 < Mathf.Abs(0.299999f * 100))
            {
                
            }
            // Stores the percent shown now, for comparison on the next call.
            _PlayerLastHPPercent = Player_HPUI.fillAmount * 100;
        }

        // Ends here when there is no observer, so the section images are never touched in that
        // case.
        if (NFLSceneManager.observer == null)
        {
            return;
        }

        //计算甲板颜色显示
        float tmpDeckArmor0 = NFLSceneManager.observer.temdeckArmor[0] == 0 ? 1 : NFLSceneManager.observer.temdeckArmor[0];
        // An armour rating of 0 is treated as 1 so the ratio below never divides by zero.
        float tmpDeckArmor1 = NFLSceneManager.observer.temdeckArmor[1] == 0 ? 1 : NFLSceneManager.observer.temdeckArmor[1];
        float tmpDeckArmor2 = NFLSceneManager.observer.temdeckArmor[2] == 0 ? 1 : NFLSceneManager.observer.temdeckArmor[2];

        float tmpBeltLeftArmor0 = NFLSceneManager.observer.tembeltArmor[0] == 0 ? 1 : NFLSceneManager.observer.tembeltArmor[0];
        float tmpBeltLeftArmor1 = NFLSceneManager.observer.tembeltArmor[1] == 0 ? 1 : NFLSceneManager.observer.tembeltArmor[1];
        float tmpBeltLeftArmor2 = NFLSceneManager.observer.tembeltArmor[2] == 0 ? 1 : NFLSceneManager.observer.tembeltArmor[2];

        // The right belt reuses the left belt's ratings, because `tembeltArmor` holds one rating
        // per position for both sides.
        float tmpBeltRightArmor0 = tmpBeltLeftArmor0;
        float tmpBeltRightArmor1 = tmpBeltLeftArmor1;
        float tmpBeltRightArmor2 = tmpBeltLeftArmor2;

        // Ratio of current section HP to its full value (rating × BaseHpPerArmor). Example: HP 150
        // with rating 4 and base 50 gives 150 / 200 = 0.75.
        float _deckArmoryR = NFLSceneManager.observer.deck[0] / (tmpDeckArmor0 * BaseHpPerArmor);
        float _deckArmoryG = NFLSceneManager.observer.deck[1] / (tmpDeckArmor1 * BaseHpPerArmor);
        float _deckArmoryB = NFLSceneManager.observer.deck[2] / (tmpDeckArmor2 * BaseHpPerArmor);

        float _BeltLeftArmory0 = NFLSceneManager.observer.beltLeft[0] / (tmpBeltLeftArmor0 * BaseHpPerArmor);
        float _BeltLeftArmory1 = NFLSceneManager.observer.beltLeft[1] / (tmpBeltLeftArmor1 * BaseHpPerArmor);
        float _BeltLeftArmory2 = NFLSceneManager.observer.beltLeft[2] / (tmpBeltLeftArmor2 * BaseHpPerArmor);

        float _BeltRightArmory0 = NFLSceneManager.observer.beltRight[0] / (tmpBeltRightArmor0 * BaseHpPerArmor);
        float _BeltRightArmory1 = NFLSceneManager.observer.beltRight[1] / (tmpBeltRightArmor1 * BaseHpPerArmor);
        float _BeltRightArmory2 = NFLSceneManager.observer.beltRight[2] / (tmpBeltRightArmor2 * BaseHpPerArmor);

        //甲板前
        if (_deckArmoryR > RedArmorPercentage)
        {
			// Above half, red stays 1 and green and blue are 2·ratio − 1. So 1.0 is white, 0.75
			// gives (1, 0.5, 0.5), and values just over 0.5 are almost pure red.
			Deck[0].color = new Color((1),1-((1-_deckArmoryR)/RedArmorPercentage),1-((1-_deckArmoryR)/RedArmorPercentage));
        }
        else if (_deckArmoryR == RedArmorPercentage)
        {
			// The equality case is kept separate, so exactly 0.5 uses the `Red` field, which can
			// be changed in the inspector.
			Deck[0].color = Red;
        }
        else if (_deckArmoryR > BlackArmorPercentage)
        {
			// Below half, red fades toward black as ratio / 0.5. Example: 0.25 gives (0.5, 0, 0).
			Deck[0].color = new Color(_deckArmoryR / RedArmorPercentage, 0, 0);
        }
        else if (_deckArmoryR <= BlackArmorPercentage)
        {
			// Zero or negative HP gives the `Black` field.
			Deck[0].color =  Black;
        }

        //甲板中
        if (_deckArmoryG > RedArmorPercentage)
        {
			// The middle and rear deck sections use the same four bands as the front.
			Deck[1].color = new Color(1, 1 - ((1 - _deckArmoryG) / RedArmorPercentage), 1 - ((1 - _deckArmoryG) / RedArmorPercentage));
        }
        else if (_deckArmoryG == RedArmorPercentage)
        {
			Deck[1].color = Red;
        }
        else if (_deckArmoryG > BlackArmorPercentage)
        {
			Deck[1].color = new Color(_deckArmoryG / RedArmorPercentage, 0, 0);
        }
        else if (_deckArmoryG <= BlackArmorPercentage)
        {
			Deck[1].color = Black;
        }

        //甲板后
        if (_deckArmoryB > RedArmorPercentage)
        {
			Deck[2].color = new Color(1, 1 - ((1 - _deckArmoryB) / RedArmorPercentage), 1 - ((1 - _deckArmoryB) / RedArmorPercentage));
        }
        else if (_deckArmoryB == RedArmorPercentage)
        {
			Deck[2].color = Red;
        }
        else if (_deckArmoryB > BlackArmorPercentage)
        {
			Deck[2].color = new Color(_deckArmoryB / RedArmorPercentage, 0, 0);
        }
        else if (_deckArmoryB <= BlackArmorPercentage)
        {
			Deck[2].color = Black;
        }

        //左舷前
        if (_BeltLeftArmory0 > RedArmorPercentage)
        {
			// The belt sections repeat the deck banding, using the belt ratios computed above.
			BeltLeft[0].color = new Color(1, 1 - ((1 - _BeltLeftArmory0) / RedArmorPercentage), 1 - ((1 - _BeltLeftArmory0) / RedArmorPercentage));
        }
        else if (_BeltLeftArmory0 == RedArmorPercentage)
        {
			BeltLeft[0].color = Red;
        }
        else if (_BeltLeftArmory0 > BlackArmorPercentage)
        {
			BeltLeft[0].color = new Color(_BeltLeftArmory0 / RedArmorPercentage , 0, 0);
        }
        else if (_BeltLeftArmory0 <= BlackArmorPercentage)
        {
			BeltLeft[0].color = Black;
        }

        //左舷中
        if (_BeltLeftArmory1 > RedArmorPercentage)
        {
			BeltLeft[1].color = new Color(1, 1 - ((1 - _BeltLeftArmory1) / RedArmorPercentage), 1 - ((1 - _BeltLeftArmory1) / RedArmorPercentage));
        }
        else if (_BeltLeftArmory1 == RedArmorPercentage)
        {
			BeltLeft[1].color = Red;
        }
        else if (_BeltLeftArmory1 > BlackArmorPercentage)
        {
			BeltLeft[1].color = new Color(_BeltLeftArmory1 / RedArmorPercentage, 0, 0);
        }
        else if (_BeltLeftArmory1 <= BlackArmorPercentage)
        {
			BeltLeft[1].color = Black;
        }

        //左舷后
        if (_BeltLeftArmory2 > RedArmorPercentage)
        {
			BeltLeft[2].color = new Color(1, 1 - ((1 - _BeltLeftArmory2) / RedArmorPercentage), 1 - ((1 - _BeltLeftArmory2) / RedArmorPercentage));
        }
        else if (_BeltLeftArmory2 == RedArmorPercentage)
        {
			BeltLeft[2].color = Red;
        }
        else if (_BeltLeftArmory2 > BlackArmorPercentage)
        {
			BeltLeft[2].color = new Color(_BeltLeftArmory2 / RedArmorPercentage, 0, 0);
        }
        else if (_BeltLeftArmory2 <= BlackArmorPercentage)
        {
			BeltLeft[2].color =  Black;
        }

        //右舷前
        if (_BeltRightArmory0 > RedArmorPercentage)
        {
			// The right belt uses its own HP values but the left belt's ratings.
			BeltRight[0].color = new Color(1, 1 - ((1 - _BeltRightArmory0) / RedArmorPercentage), 1 - ((1 - _BeltRightArmory0) / RedArmorPercentage));
        }
        else if (_BeltRightArmory0 == RedArmorPercentage)
        {

			BeltRight[0].color = Red;

        }
        else if (_BeltRightArmory0 > BlackArmorPercentage)
        {

			BeltRight[0].color = new Color(_BeltRightArmory0 / RedArmorPercentage, 0, 0);

        }
        else if (_BeltRightArmory0 <= BlackArmorPercentage)
        {

			BeltRight[0].color =  Black;

        }

        //右舷中
        if (_BeltRightArmory1 > RedArmorPercentage)
        {
 			BeltRight[1].color = new Color(1, 1 - ((1 - _BeltRightArmory1) / RedArmorPercentage), 1 - ((1 - _BeltRightArmory1) / RedArmorPercentage));
        }
        else if (_BeltRightArmory1 == RedArmorPercentage)
        {

 			BeltRight[1].color = Red;

        }
        else if (_BeltRightArmory1 > BlackArmorPercentage)
        {

 			BeltRight[1].color = new Color(_BeltRightArmory1 / RedArmorPercentage, 0, 0);

        }
        else if (_BeltRightArmory1 <= BlackArmorPercentage)
        {

 			BeltRight[1].color =Black;

        }

        //右舷后
        if (_BeltRightArmory2 > RedArmorPercentage)
        {
 			BeltRight[2].color = new Color(1, 1 - ((1 - _BeltRightArmory2) / RedArmorPercentage), 1 - ((1 - _BeltRightArmory2) / RedArmorPercentage));
        }
        else if (_BeltRightArmory2 == RedArmorPercentage)
        {
 			BeltRight[2].color = Red;

        }
        else if (_BeltRightArmory2 > BlackArmorPercentage)
        {
 			BeltRight[2].color = new Color(_BeltRightArmory2 / RedArmorPercentage, 0, 0);
        }
        else if (_BeltRightArmory2 <= BlackArmorPercentage)
        {
 			BeltRight[2].color = Black;
        }

	}
	/// <summary>
	/// Caches the ship info for the local player's ship class in `_playerShip`.
	/// </summary>
	private void _receivePlayerBattleInfo(SessionData sd) {
        Ans_PlayerBattleInfo data = sd.getData<Ans_PlayerBattleInfo>();
		// Both the id and the name must match; the name comparison ignores case.
		if (data.playerID == Wars_Values.p_data.id && data.playerName.ToLower() == Wars_Values.p_data.playerName.ToLower())
		{
            _playerShip = Wars_Values.ShipInfo(data.shipInfo.shipClass);
		}

	}

    void _struckOfficerSound()
	{
	}

	/// <summary>
	/// Subscriptions are made in Awake, so handlers can run before Start hides the markers;
	/// OnDestroy removes each one.
	/// </summary>
	void Awake()
	{
		_ins = this;
		NetManager.AddListener((SToCEventCode)SToCEvent.ConfirmHit, _receiveHit);
		NetManager.AddListener((SToCEventCode)SToCEvent.PlayerBattleInfo, _receivePlayerBattleInfo);
		NetManager.AddListener((SToCEventCode)SToCEvent.ShipHPChange,_receiveHPChange);
        NetManager.AddListener((SToCEventCode)SToCEvent.ShipDebuff, _receivePlayerShipDebuff);
		MesgerEvent.AddEvent(MesgerEvent.EventEnum.Disablebuff, _Disablebuff);
		MesgerEvent.AddEvent<int>(MesgerEvent.EventEnum.SkillSpeedMaintain, SkillSpeedMaintain);
		MesgerEvent.AddEvent(MesgerEvent.EventEnum.ChangeSunkHp, CallbackChangeSunkHp);
		MesgerEvent.AddEvent<SkillTrigger>(MesgerEvent.EventEnum.SkillSpeedIsCanPlay, CallSkillSpeedIsCanPlay);
	}
    void Start()
	{
        // Both debuff markers start hidden; `_receivePlayerShipDebuff` shows them.
        Fire_breaking_out.gameObject.SetActive(false);
        Flooding_Water.gameObject.SetActive(false);
	}

	void Update()
	{
        // Counts the hit-sound cooldown down by frame time until it falls to 0.0001 or below.
        if (_soundCD > 0.0001f)
        {
            _soundCD -= Time.deltaTime;
        }
        // Once the first fire tick has recorded the total time, the ring drains every frame
        // between the once-per-second ticks.
        if (Fire_first)
        {
            // The child image named "fire" is looked up once and then cached.
            if (Fire_img == null) { Fire_img = Fire_breaking_out.transform.FindChild("fire").GetComponent<Image>(); }
            Fire_sinceTime -= Time.deltaTime;
            // Example: with a total of 10 s and 4 s of frames elapsed, the fill is 6 / 10 = 0.6.
            Fire_img.fillAmount = Fire_sinceTime / Fire_AllTime;
        }
        if (Water_first)
        {
            if (Water_Imag == null) { Water_Imag = Flooding_Water.transform.FindChild("water").GetComponent<Image>(); }
            Water_sinceTime -= Time.deltaTime;
            Water_Imag.fillAmount = Water_sinceTime / Water_AllTime;
        }
	}

    void OnDestroy()
    {
        _ins = null;
		NetManager.RemoveListener((SToCEventCode)SToCEvent.ConfirmHit, _receiveHit);
		NetManager.RemoveListener((SToCEventCode)SToCEvent.PlayerBattleInfo, _receivePlayerBattleInfo);
		NetManager.RemoveListener((SToCEventCode)SToCEvent.ShipDebuff, _receivePlayerShipDebuff);
        NetManager.RemoveListener((SToCEventCode)SToCEvent.ShipHPChange, _receiveHPChange);
		MesgerEvent.RemoveEvent<SkillTrigger>(MesgerEvent.EventEnum.SkillSpeedIsCanPlay, CallSkillSpeedIsCanPlay);
		MesgerEvent.RemoveEvent<int>(MesgerEvent.EventEnum.SkillSpeedMaintain, SkillSpeedMaintain);
        MesgerEvent.RemoveEvent(MesgerEvent.EventEnum.Disablebuff, _Disablebuff);
		MesgerEvent.RemoveEvent(MesgerEvent.EventEnum.ChangeSunkHp, CallbackChangeSunkHp);
		// Stops both debuff clocks and hides both markers, so no timer keeps calling into a
		// destroyed object.
		_Disablebuff();
    }

	/// <summary>
	/// 技能结束后的处理
	/// </summary>
	/// <param name="setid">谁的技能结束后</param>
	private void SkillSpeedMaintain(int setid)
	{
		// A skill end from another seat is ignored. Without a player, every skill end clears the
		// debuffs.
		if (NFLSceneManager.player != null) {//if nfl scene only run in single mode,"player" would not init.
			if (setid != NFLSceneManager.player.seatID) {
				return;
			}
		}

		_Disablebuff();
	}

	/// <summary>
	/// 是否有debuff
	/// </summary>
	/// <param name="SkillInfo">这里面包括是否可以释放的变量</param>
	private void CallSkillSpeedIsCanPlay(SkillTrigger SkillInfo)
	{
		// Writes the answer into the caller's object: `CanPlay` is true exactly when a fire or
		// flooding marker is showing.
		if (Flooding_Water.gameObject.activeSelf || Fire_breaking_out.gameObject.activeSelf)
		{
			SkillInfo.CanPlay = true;
		}
		else
		{
			SkillInfo.CanPlay=false;
		}
	}
	/// <summary>
	/// 禁止BUFF
	/// </summary>
	private void _Disablebuff()
	{
		// Removes both alarm clocks first, then hides both markers through the same handlers the
		// clocks would call at time-up.
		ClearClock_Fireid();
		ClearClock_FloodWaterid();
		HideFloodWater(0, null);
		HideFireOut(0, null);
	}

    //接收设置debuff通知
    private void _receivePlayerShipDebuff(SessionData sd) {
        Ans_Debuff data = sd.getData<Ans_Debuff>();

        // Ignored unless both seats are present in the scene, the target is the local player, and
        // `TimeSystem` exists. The code reads `NFLSceneManager.player` here without a null check.
        if (!Wars_SceneManage._ins.playerObj.ContainsKey(data.debuffInfo.targetSeatID))
        {
            return;
        }
        if (!Wars_SceneManage._ins.playerObj.ContainsKey(data.debuffInfo.shooterSeatID))
        {
            return;
        }
        if (data.debuffInfo.targetSeatID != NFLSceneManager.player.seatID)
        {
            return;
        }

        if (MonoSingleton<TimeSystem>.Instance == null)
        {
            return;
        }

        // Type 1 is fire and type 2 is flooding; any other type does nothing.
        if (data.debuffInfo.debuffType == 1)//起火
        {
            // Any running fire clock is removed first, so at most one fire countdown exists at a
            // time. Clearing also resets the first-tick flag, so the next tick records the new
            // total time.
            ClearClock_Fireid();
            Fire_first = false;
            Fire_breaking_out.gameObject.SetActive(true);
            // Ticks every second with the time left and hides the marker when `AlarmTime`
            // (`endTime`) is reached.
            _clock = new TimeSystem.AlarmClock();
            _clock.TickType = TimeSystem.AlarmClock.AlarmTickType.BySec;
            _clock.AlarmTime = data.debuffInfo.endTime;
            _clock.TickCallback = TickCallBackFire;
            _clock.TimeUpCallback = HideFireOut;
            _clock.RemoveAlarmCallback = RemoveClock;
            // The returned id is kept so `ClearClock_Fireid` can remove this clock later.
            m_ClockidFire = MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref _clock);
        }
        else if (data.debuffInfo.debuffType == 2)//进水
        {
            // Same setup as fire, using the water clock id, label and hide handler.
            ClearClock_FloodWaterid();
            Fire_first = false;
            Flooding_Water.gameObject.SetActive(true);
            _clock = new TimeSystem.AlarmClock();
            _clock.TickType = TimeSystem.AlarmClock.AlarmTickType.BySec;
            _clock.AlarmTime = data.debuffInfo.endTime;
            _clock.TickCallback = TickCallBackWater;
            _clock.TimeUpCallback = HideFloodWater;
            _clock.RemoveAlarmCallback = RemoveClock;
            m_ClockidFloodWater = MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref _clock);
        }
    }

	/// <summary>
	/// Used as the clock's time-up callback and called directly; it ignores both arguments.
	/// Resetting `Fire_first` stops the drain in Update.
	/// </summary>
	void HideFireOut(double timeleft, object extraArg)
	{
		Fire_breaking_out.gameObject.SetActive(false);
		Fire_AllTime=0f;
		Fire_first=false;
	}

	void HideFloodWater(double timeleft, object extraArg)
	{
        Flooding_Water.gameObject.SetActive(false);
		Water_AllTime=0f;
		Water_first=false;
	}

	void RemoveClock(int id)
	{
	}

	/// <summary>
	/// -1 means no fire clock is registered.
	/// </summary>
	int m_ClockidFire = -1;
	void ClearClock_Fireid()
	{
		if (m_ClockidFire != -1)
		{
			if (MonoSingleton<TimeSystem>.Instance != null)
			{
				MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(m_ClockidFire);
			}
			// The id is reset even when `TimeSystem` is already gone, so it is never removed
			// twice.
			m_ClockidFire = -1;
		}
		Fire_first=false;
	}
	int m_ClockidFloodWater = -1;
	void ClearClock_FloodWaterid()
	{
		if (m_ClockidFloodWater != -1)
		{
			if (MonoSingleton<TimeSystem>.Instance != null)
			{
				MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(m_ClockidFloodWater);
			}
			m_ClockidFloodWater = -1;
		}
		Water_first=false;
	}

	/// <summary>
	/// Total countdown length in seconds, captured at the first tick after a reset; it is the
	/// divisor for the fill amount in Update.
	/// </summary>
	public float Fire_AllTime=0f;
	public float Water_AllTime=0f;

	/// <summary>
	/// Remaining seconds, counted down each frame by Update.
	/// </summary>
	public float Fire_sinceTime=0f;
	public float Water_sinceTime=0f;

	/// <summary>
	/// True once the first tick has captured the total; Update drains the ring only while it is
	/// true.
	/// </summary>
	public bool Fire_first = false;
	public bool Water_first = false;
	/// <summary>
	/// Shared by both debuff types; it is replaced on each debuff and passed to `AddAlarmClock` by
	/// reference.
	/// </summary>
	TimeSystem.AlarmClock _clock;

	void TickCallBackFire(double timeleft, object extraArg)
	{
		// The first tick after a reset captures the time left as both the total and the remaining
		// time.
		if (!Fire_first) {
			Fire_AllTime = (float)timeleft;
			Fire_sinceTime = (float)timeleft;
			Fire_first = true;
		}
		// `Math.Round` rounds halves to even, so 7.6 shows "8s" and 6.5 shows "6s".
		Left_time_fire.text =string.Format("{0}{1}",(int)Math.Round(timeleft,0),"s");
	}
	void TickCallBackWater(double timeleft, object extraArg)
	{
		if (!Water_first) {
			Water_AllTime = (float)timeleft;
			Water_sinceTime = (float)timeleft;
			Water_first = true;
		}
		Left_time_Water.text =string.Format("{0}{1}",(int)Math.Round(timeleft,0),"s");
	}

	/// <summary>
	/// 沉没时的回调
	/// </summary>
	private void CallbackChangeSunkHp()
	{
		// Forces the bar and text to zero without reading the observer's HP.
		HPtext.text = "0%";
		Player_HPUI.fillAmount = 0f;

	}
}
