/*
 * Drives one ship-mounted gun or torpedo launcher: it works out range, reload time, spread, turn
 * speed and launch speed from weapon data and ship properties, tracks per-barrel reload and
 * recoil, aims the turret and barrels, and spawns pooled bullets. Setup runs InitializeGun, then
 * ApplyDataToGun, then SetGunEnabled, which registers MultiThreadCalculate with BattleMultiThread
 * once. Update caches transform values, turns the turret and barrels toward the targets that
 * MultiThreadCalculate computes through TurretRotation and CalculateShootingAngle, and advances
 * reloads. In single-scene play ShootGuns fires directly; otherwise it sends a request through
 * NFLSceneManager and marks the barrel pending, and ShootGunsNet fires the shot and clears that
 * mark.
 */
using UnityEngine;
using System.Collections;

public class Wars_NavalGun : MonoBehaviour {
	[HideInInspector]public Wars_ObjectData shipData;
	[HideInInspector]public Wars_ShipLocalValue shipValue;
	[HideInInspector]public Wars_LocalGunData gunL;
	[HideInInspector]public Wars_GlobalGunData gunG;
	[HideInInspector]public int gunNum;
	private bool enableGun;
    public int barrels;
	/// <summary>
	/// Seconds of reload done per barrel; a barrel is loaded when this is within 0.0001 of
	/// _reloadTime.
	/// </summary>
	public float[] reloadTimer;
	/// <summary>
	/// Count of loaded barrels; Update calls Reloading only while this is below barrels.
	/// </summary>
	public int reloaded;
	private Vector3[] recoilPos;
	private float[] recoilValue;
    public bool NotAtShootAngle;
    public bool DeadAngle;
    [HideInInspector]
    public int landPosIndex = -1;
    public Vector3 lp = Vector3.zero;

    private bool canRotate = true;
    /// <summary>
    /// Holds one object instance; no method in this class locks on it.
    /// </summary>
    private object lockKey = new object();
    /// <summary>
    /// Set in ApplyDataToGun when the turret's parent sits behind the ship's origin (local z below
    /// zero).
    /// </summary>
    private bool rear;
    private Vector3 gunPos = Vector3.zero;
    private Vector3 gunFor = Vector3.zero;
    private Vector3 gunRight = Vector3.zero;
    public Vector3 gunUp = Vector3.zero;

    [SerializeField]
    private float _shootforce = 1f;
    private float _torpRange = 1f;
    private float _reloadTime = 1f;
    public Vector2 _spread = Vector2.one;
    private float _rotateSpeed = 5f;
    private Vector3 m_aimPointpos = Vector3.zero;
    private Vector3 m_shootDir = Vector3.zero;
    private float timeCount = 0;
    private bool audioPlayed = false;
    public static float fixedTime;

    public float targetAngle;
    private Vector3 currentShipAngle;
    private float localFaceAngle;
    [HideInInspector]
    public bool isUsingMT;
    public Vector3 firePos;
    public float barrelAngle;
    public float testfloat1;
    public float testfloat2;
    public float shootingAngle;
    public float shootingRange;
    public float shootingDir;
    public float checkMinRange;
    public float currentGunAngle;
    /// <summary>
    /// Gun's world-to-local matrix taken with its yaw set to the rest yaw GunRot[gunNum];
    /// CalculateShootingAngle uses it to turn a world firing direction into that frame.
    /// </summary>
    private Matrix4x4 toLocal;
    public Vector3 aimPoint;
    public Vector3 aimPosLocal;
    public Vector3 aimDir;
    private bool regMT;
    public bool CalPreAimTime;
    /// <summary>
    /// Per barrel: a fire request has been sent and no ShootGunsNet call has answered it yet. While
    /// set, the barrel neither reloads nor fires again.
    /// </summary>
    private bool[] _waitingFire;
    private float[] _waitingTimer;
    private float _maxRange;
    private bool firstCheckRotation;
    private float t_GunAngle;
    private float t_ShipAngle;
    private float localAngle;
    private float t_TargetAngle;
    private float c_NewAngle;
    private float c_ShootAngle;
    private float c_lastAngle;
    private float newAngle_T;

    /// <summary>
    /// Needs a Wars_LocalGunData on the same object. Each array is sized by the number of fire
    /// positions. Every barrel starts fully loaded and is counted in reloaded. When recoilers
    /// exist, they are indexed by barrel number, so there must be at least as many recoilers as
    /// fire positions.
    /// </summary>
    public void InitializeGun() {
        gunL = GetComponent<Wars_LocalGunData>();
        gunL.FireRange = gunL.gunData.Range;
        gunG = gunL.gunData;
        // Only sets a range when none is set yet; ApplyPropertyDataToGun replaces it later with
        // the property-adjusted value.
        if (_maxRange <= 0) {
            _maxRange = gunG.Range * Wars_Values.DistanceRate;
        }
        barrels = gunL.data.firePosition.Length;
        reloadTimer = new float[barrels];

        _waitingFire = new bool[barrels];
        _waitingTimer = new float[barrels];

        if (gunL.data.gunRecoiler != null) {
            recoilPos = new Vector3[gunL.data.gunRecoiler.Length];
            recoilValue = new float[gunL.data.gunRecoiler.Length];
        }
        NotAtShootAngle = false;
        _reloadTime = gunG.maxReload;
        _rotateSpeed = gunG.rotateSpeed;
        gunL.TotateSpeed = _rotateSpeed;
        for (int i = 0; i < gunL.data.firePosition.Length; i++) {
            reloadTimer[i] = gunG.maxReload;
            _waitingFire[i] = false;
            _waitingTimer[i] = 0f;
            if (gunL.data.gunRecoiler != null && gunL.data.gunRecoiler.Length > 0) {
                recoilPos[i] = gunL.data.gunRecoiler[i].localPosition;
                recoilValue[i] = 1;
            }

            reloaded += 1;
        }
        _spread = gunG.spread;
    }

    /// <summary>
    /// Binds the gun to its ship and to gun set index sets, then calls ApplyPropertyDataToGun. Must
    /// run after InitializeGun, because it reads gunG and gunL.
    /// </summary>
    public void ApplyDataToGun(Wars_ShipLocalValue inputValue, int sets) {
        shipValue = inputValue;
        shipData = shipValue.shipData;
        gunL.TorpSpeed = gunG.TorpSpeed;
        gunNum = sets;
        if (transform.parent.localPosition.z < 0)
            rear = true;
        else
            rear = false;
        // Shells get a launch speed from the weapon's own curve for its scaled range. Torpedo
        // types instead raise TorpSpeed by a percentage from ship property 38; for example
        // TorpSpeed 50 with a property value of 10 gives 55, so _shootforce is 14.3.
        if (gunG.gunType != GUNTYPE.TORP && gunG.gunType != GUNTYPE.SUBMARINE && gunG.gunType != GUNTYPE.MTORP) {
            _shootforce = gunG.GetShootForceOfThisWeapon(gunG.Range * Wars_Values.DistanceRate);
        }
        else {
            gunL.TorpSpeed += gunL.TorpSpeed * CommonFunc.GetShipPropertyValue(shipValue.Property, 38) * 0.01f;
            _shootforce = gunL.TorpSpeed * 0.26f;
            _torpRange = gunG.Range * Wars_Values.DistanceRate;
        }
        // A gun set whose maxRotY is zero never turns, so TurretRotate leaves it alone.
        if (shipData.gunSets[sets].maxRotY == 0) {
            canRotate = false;
        }
        else {
            canRotate = true;
        }
        ApplyPropertyDataToGun();
    }

    /// <summary>
    /// Recomputes range, reload, spread and turn speed from base weapon data plus percentage ship
    /// properties, so calling it again through Reinit does not stack bonuses. Worked reload for a
    /// main gun with maxReload 10, property 22 at 20 and property 2 at -10: 10 + 2 - 1 = 11, then
    /// plus 10 × WEAPON_RELOAD_RATE, and never below 1 second.
    /// </summary>
    public void ApplyPropertyDataToGun() {
        if (shipValue == null || shipData == null)
            return;
        if (shipValue.Property == null)
            return;
        _rotateSpeed = gunG.rotateSpeed;
        if (gunG.gunType != GUNTYPE.TORP && gunG.gunType != GUNTYPE.SUBMARINE && gunG.gunType != GUNTYPE.MTORP) {
            // Main guns take their range bonus from the combined value of property 15, which also
            // depends on camouflage and officer data. The new _maxRange also sets a new launch
            // speed, so longer range means faster shells.
            if (gunNum < shipData.gunSets.Length && shipData.gunSets[gunNum].mainGun) {
                gunL.FireRange = gunG.Range;
                gunL.FireRange += gunG.Range * (CommonFunc.GetTotalPropertyValue(15, shipValue.camouflage, shipData.objectNum, shipValue.Property, shipValue.OfficerPropertyDic) * 0.01f);
                _maxRange = gunL.FireRange * Wars_Values.DistanceRate;
                _shootforce = gunG.GetShootForceOfThisWeapon(_maxRange);
            }
            _reloadTime = gunG.maxReload;
            if (gunNum < shipData.gunSets.Length && shipData.gunSets[gunNum].mainGun) {
                _reloadTime += gunG.maxReload * (CommonFunc.GetShipPropertyValue(shipValue.Property, 22) * 0.01f);
            }
            // Guns that are not main guns take reload from property 23 and range from property 52
            // instead.
            if (gunNum < shipData.gunSets.Length && !shipData.gunSets[gunNum].mainGun) {
                _reloadTime += gunG.maxReload * (CommonFunc.GetShipPropertyValue(shipValue.Property, 23) * 0.01f);
                gunL.FireRange = gunG.Range;
                gunL.FireRange += gunG.Range * (CommonFunc.GetShipPropertyValue(shipValue.Property, 52) * 0.01f);
                _maxRange = gunL.FireRange * Wars_Values.DistanceRate;
                _shootforce = gunG.GetShootForceOfThisWeapon(_maxRange);
            }
            _reloadTime += gunG.maxReload * (CommonFunc.GetShipPropertyValue(shipValue.Property, 2) * 0.01f);
           
            if (gunNum < shipData.gunSets.Length && shipData.gunSets[gunNum].mainGun) {
                _spread = gunG.spread - gunG.spread * (CommonFunc.GetShipPropertyValue(shipValue.Property, 3) * 0.01f);
            }
            if (gunNum < shipData.gunSets.Length && shipData.gunSets[gunNum].mainGun) {
                _rotateSpeed += _rotateSpeed * (CommonFunc.GetShipPropertyValue(shipValue.Property, 4) * 0.01f);
            }
            // Guns that are not main guns get a spread 25% wider plus one degree on each axis,
            // replacing the value set from gunG.spread at initialization.
            if (gunNum < shipData.gunSets.Length && !shipData.gunSets[gunNum].mainGun) {
                _spread = gunG.spread * 1.25f + Vector2.one;
            }
        }
        else {
            _shootforce = gunL.TorpSpeed * 0.26f;
            gunL.FireRange = gunG.Range;
            gunL.FireRange += gunG.Range * (CommonFunc.GetTotalPropertyValue(21, shipValue.camouflage, shipData.objectNum, shipValue.Property, shipValue.OfficerPropertyDic) * 0.01f);
            _torpRange = gunL.FireRange * Wars_Values.DistanceRate;
            _maxRange = _torpRange;
            _rotateSpeed += _rotateSpeed * (CommonFunc.GetShipPropertyValue(shipValue.Property, 39) * 0.01f);
            gunL.TotateSpeed = _rotateSpeed;
            _reloadTime = gunG.maxReload;
            _reloadTime += gunG.maxReload * (CommonFunc.GetShipPropertyValue(shipValue.Property, 24) * 0.01f);
            _reloadTime += gunG.maxReload * (CommonFunc.GetShipPropertyValue(shipValue.Property, 2) * 0.01f);

        }
        _reloadTime += gunG.maxReload * Wars_ShipLocalValue.WEAPON_RELOAD_RATE;
        _reloadTime = Mathf.Max(_reloadTime, 1f);

        // The global performance buff adds 5 plus 130% of the current speed; for example 10
        // becomes 28.
        if (Wars_ShipLocalValue.BUFF_SHIP_PERFORMANCE) {
            _rotateSpeed += 5f + _rotateSpeed * 1.3f;
            gunL.TotateSpeed = _rotateSpeed;
        }
    }

    public float GetMaxFiringRange() {
        return _maxRange;
    }

    public float GetMaxReloadTime() {
        return _reloadTime;
    }
    /// <summary>
    /// Besides toggling Update and MultiThreadCalculate, this computes checkMinRange from the
    /// height of the first muzzle at that moment. It is the horizontal distance a flat shot travels
    /// before it drops to y = 0: with g = -9.81, a height of 9.81 and _shootforce 100, it is
    /// sqrt(2·9.81·9.81)/9.81·100 ≈ 141.
    /// </summary>
    public void SetGunEnabled(bool enable) {
        enableGun = enable;
        checkMinRange = -Mathf.Sqrt(2 * (Physics.gravity.y * -(gunL.data.firePosition[0].position.y))) / Physics.gravity.y * _shootforce;
        // regMT keeps the callback from being registered twice when the gun is enabled more than
        // once.
        if (!regMT) {
            regMT = true;
            BattleMultiThread.RegistMultiThreadFunction(MultiThreadCalculate);
        }
    }
	
	/// <summary>
	/// Nothing runs while the gun is disabled or the ship is sunk, or while the ship is diving,
	/// unless the weapon is SUBMARINE.
	/// </summary>
	void Update () {
        if (!enableGun)
            return;
		if (shipValue.sunk)
			return;
		if (shipValue.diving && gunG.gunType != GUNTYPE.SUBMARINE)
			return;
        // Ship rotation, gun yaw and gun position are cached here. TurretRotation and
        // CalculateShootingAngle read these fields, not the transform.
        currentShipAngle = transform.root.eulerAngles;
        currentGunAngle = transform.eulerAngles.y;
        localFaceAngle = transform.localEulerAngles.y;

        gunFor = transform.forward;
        gunRight = transform.right;

        // For the owner, the gun is briefly set to its rest yaw GunRot[gunNum] so toLocal can be
        // read in that frame. Its real local rotation, kept in gunFor, is then put back.
        if (shipValue.isOwner) {
            gunFor = gunRight = transform.localEulerAngles;
            gunRight.y = shipValue.GunRot[gunNum];
            transform.localEulerAngles = gunRight;
            toLocal = transform.worldToLocalMatrix;
            transform.localEulerAngles = gunFor;
        }
        gunPos = transform.position;
        gunUp = transform.up;

        // AI ships aim only every 0.15 s. TurretRotate makes up for the gaps by scaling AI turret
        // steps by 10; at 60 fps about 9 frames pass between calls.
        if (false == shipValue.isPlayer) {
            timeCount += Time.deltaTime;
            if (timeCount >= 0.15f) {
                timeCount = 0;
                BarrelRotation();
                if (canRotate) {
                    TurretRotate();
                }
            }
        }

        else {
            // For the player, barrelAngle is the height component of the first barrel's reversed
            // forward. firePos is a point 2 units ahead of the first muzzle, and
            // GetShootAngle(range) reads its y.
            barrelAngle = (gunL.data.gunBarrel[0].forward * -1).y;
            firePos = gunL.data.firePosition[0].position + gunL.data.firePosition[0].forward * 2;
            BarrelRotation();
            if (canRotate) {
                TurretRotate();
            }
        }
        if (reloaded < barrels) {
            Reloading();
        }
        // A pending request gets no answer within 0.5 s: the mark is cleared and ShootGuns runs
        // again, which in network play sends a new request.
        for (int i = 0; i < _waitingFire.Length; ++i){
            if (_waitingFire[i]){
                _waitingTimer[i] += Time.deltaTime;
                if (_waitingTimer[i] >= 0.5f){
                    _waitingFire[i] = false;
                    _waitingTimer[i] = 0f;
                    ShootGuns(i);
                }
            }
        }
	}

    void LateUpdate() {
        audioPlayed = false;
    }

	/// <summary>
	/// Advances the timers and recoil of every barrel that is still reloading and not pending. When
	/// a timer reaches _reloadTime it snaps to that value, increments reloaded, and shows the
	/// barrel's bullet renderer again if the current ammo set still has rounds.
	/// </summary>
	void Reloading(){
        // Torpedo types reload only while no tube is loaded: the first loop finds any loaded tube
        // and blocks the whole pass for that frame.
        if (gunG.gunType == GUNTYPE.TORP || gunG.gunType == GUNTYPE.SUBMARINE || gunG.gunType == GUNTYPE.MTORP)
        {
            bool isAllBarrelReloading = true;
            for (int i = 0; i < gunL.data.firePosition.Length; i++){
                if ((_reloadTime - reloadTimer[i]) <= 0.0001f){
                    isAllBarrelReloading = false;
                    break;
                }                    
            }

            if (isAllBarrelReloading){
                for (int i = 0; i < gunL.data.firePosition.Length; i++){
                    if ((_reloadTime - reloadTimer[i]) > 0.0001f && !_waitingFire[i])
                    {
                        if (gunL.data.gunRecoiler != null && gunL.data.gunRecoiler.Length > 0)
                        {
                            Recoiling(i);
                        }
                        reloadTimer[i] += Time.deltaTime;
                        if ((_reloadTime - reloadTimer[i]) <= 0.0001f){
                            reloadTimer[i] = _reloadTime;
                            reloaded += 1;
                            if (gunL.data.bulletObject != null && i < gunL.data.bulletObject.Length) {
                                if (gunL.bullets[shipValue.ammoSetUsing] > 0) {
                                    gunL.data.bulletObject[i].enabled = true;
                                }
                            }
                        }
                    }                   
                }
            }
        }
        else{
            for (int i = 0; i < gunL.data.firePosition.Length; i++)
            {
                if ((_reloadTime - reloadTimer[i]) > 0.0001f && !_waitingFire[i])
                {
                    if (gunL.data.gunRecoiler != null && gunL.data.gunRecoiler.Length > 0)
                    {
                        Recoiling(i);
                    }
                    reloadTimer[i] += Time.deltaTime;
                    if ((_reloadTime - reloadTimer[i]) <= 0.0001f)
                    {
                        reloadTimer[i] = _reloadTime;
                        reloaded += 1;
                        if (gunL.data.bulletObject != null && i < gunL.data.bulletObject.Length) {
                            if (gunL.bullets[shipValue.ammoSetUsing] > 0) {
                                gunL.data.bulletObject[i].enabled = true;
                            }
                        }
                    }
                }
            }
        }
	}
	/// <summary>
	/// Returns true when a shot is fired or requested. It refuses while the turret is off its aim,
	/// the barrel is not loaded, the ammo set is empty, the ship is sunk, or the ship is diving
	/// with a weapon that is not SUBMARINE.
	/// </summary>
	public bool ShootGuns(int barrelUse){
        if (NotAtShootAngle)
            return false;
        if ((_reloadTime - reloadTimer[barrelUse]) > 0.0001f)
            return false;
        if (gunL.bullets[gunL.UsingAmmoSet] == 0)
            return false;
        if (shipValue.sunk)
            return false;
        if (shipValue.diving && gunG.gunType != GUNTYPE.SUBMARINE) {
            return false;
        }
        // A submarine's torpedo only fires while the hull is at or above the launch depth of its
        // first sub data entry.
        if (gunG.gunType == GUNTYPE.SUBMARINE && shipData.type == HULLClASSIFICATION.SS) {
			if(transform.position.y < shipData.subData[0].torpDepth)
				return false;
		}
        if (_waitingFire[barrelUse])
        {
            return false;
        }
        // The three numbers come from the ship's random table, whose cursor is kept in
        // shipValue.RandomID. r1 and r2 spread pitch and yaw, and r3 goes to the bullet.
        float r1 = 0, r2 = 0, r3 = 0;
        if (NFLSceneManager.singleScene) {
            r1 = NFLSceneManager.GetRandomTable(ref shipValue.RandomID);
            r2 = NFLSceneManager.GetRandomTable(ref shipValue.RandomID);
            r3 = NFLSceneManager.GetRandomTable(ref shipValue.RandomID);
            if (gunL.data.gunFire != null && gunL.data.gunFire.Length > 0 && gunL.data.gunFire[barrelUse] != null) {
                // The muzzle flash is shown only when either hull renderer is visible and the
                // quality setting is above 2.
                if (shipValue.shipElements.ShipBodyRenderers[0].isVisible || shipValue.shipElements.ShipBodyRenderers[1].isVisible) {
                    if (PlayerPrefs.GetInt("NFLQuality") > 2) {
                        SetGunFirePartiecle(gunL.data.gunFire[barrelUse]);
                        gunL.data.gunFire[barrelUse].transform.parent = gunL.data.firePosition[barrelUse];
                        gunL.data.gunFire[barrelUse].transform.position = gunL.data.firePosition[barrelUse].position;
                        gunL.data.gunFire[barrelUse].transform.eulerAngles = gunL.data.firePosition[barrelUse].eulerAngles;
                        gunL.data.gunFire[barrelUse].gameObject.SetActive(true);
                        gunL.data.gunFire[barrelUse].Play(true);
                    }
                }
                // audioPlayed limits this gun to one sound per frame, and LateUpdate clears it;
                // the ship-wide counter stops new sounds once it reaches 2.
                if(audioPlayed == false && shipValue.audioPlayed < 2) {
                    if(SourceManager2.ins!=null && SourceManager2.ins !=null) {
                        SourceManager2.ins.Play3DGunSound(gunL, gunL.data.firePosition[barrelUse].position, gunL.data.firePosition[barrelUse].forward);
                    }
                    audioPlayed = true;
                    shipValue.audioPlayed++;
                }
            }
            var currentLocalEulerAngle = gunL.data.firePosition[barrelUse].localEulerAngles;
            // Each random value in 0..1 maps to an offset of ±spread degrees; for example r1 =
            // 0.75 with _spread.y = 2 adds 1° of pitch. The muzzle is turned for the shot and set
            // back to its saved angles afterwards.
            gunL.data.firePosition[barrelUse].localEulerAngles = new Vector3(currentLocalEulerAngle.x + (r1 - 0.5f) * 2f * _spread.y,
                                                                             currentLocalEulerAngle.y + (r2 - 0.5f) * 2f * _spread.x,
                                                                             currentLocalEulerAngle.z);
            Wars_BulletsControl js = BulletPoolSystem.RequestBullet(gunG.bulletModel);
            if (js != null) {
                js.StartShooting(gunG.bulletData[gunL.UsingAmmoSet],
                                 _shootforce,
                                 gunL.data.firePosition[barrelUse].position,
                                 gunL.data.firePosition[barrelUse].forward,
                                 _torpRange,
                                 this,
                                 gunG.defaultBulletType[gunL.UsingAmmoSet],
                                 -1, r3, false);
            }

            gunL.data.firePosition[barrelUse].localEulerAngles = currentLocalEulerAngle;
			if(shipValue.isPlayer)
            if (gunL.data.bulletObject != null && barrelUse < gunL.data.bulletObject.Length) {
                gunL.data.bulletObject[barrelUse].enabled = false;
            }
            // Firing empties this barrel's timer and starts its recoil from zero. In this path no
            // ammo is taken from gunL.bullets.
            reloadTimer[barrelUse] = 0;
            if (gunL.data.gunRecoiler != null && gunL.data.gunRecoiler.Length > 0) {
                recoilValue[barrelUse] = 0;
            }
            reloaded -= 1;
        }
        else {
            // In network play only the owner asks to fire; the shot itself comes back through
            // ShootGunsNet.
            if (shipValue.isOwner) {
                NFLSceneManager.RequestPlayerFireGun(gunNum, barrelUse, gunL.data.firePosition[barrelUse].position, gunL.data.firePosition[barrelUse].forward, shipValue.seatID);
                _waitingFire[barrelUse] = true;
                _waitingTimer[barrelUse] = 0f;
            }
        }
        return true;
    }

    float dunration;
    /// <summary>
    /// A system with no emission rate lasts its start delay plus one particle lifetime. Otherwise
    /// it lasts the delay plus the longer of its duration and its lifetime. After that time the
    /// coroutine hides it.
    /// </summary>
    void SetGunFirePartiecle(ParticleSystem FireParticle) {
        if (FireParticle.emission.rate.curveMultiplier <= 0) {
            dunration = FireParticle.startDelay + FireParticle.startLifetime;
        }
        else {
            dunration = FireParticle.startDelay + Mathf.Max(FireParticle.duration, FireParticle.startLifetime);
        }
        StartCoroutine(HideGunFireParticle(FireParticle, dunration));
    }

    IEnumerator HideGunFireParticle(ParticleSystem FireParticle, float DelTime) {
        yield return new WaitForSeconds(DelTime);
        FireParticle.gameObject.SetActive(false);
        // The hidden effect goes back under gunL.mother, having been parented to the muzzle while
        // playing.
        FireParticle.transform.parent = gunL.mother;
    }

    /// <summary>
    /// Fires a shot whose muzzle position, direction, random spread values and hit id come from the
    /// network. The muzzle transform is moved to the sent pose for the shot and then restored.
    /// </summary>
    public void ShootGunsNet(int barrelUse, int ammoSet, Vector3 firePos, Vector3 fireDir, int hitID, float x, float y, float b , float delayed,bool invisible  , int Gunset) {
        invisible = false;

        if (!invisible && gunL.data.gunFire != null && gunL.data.gunFire.Length > 0 && gunL.data.gunFire[barrelUse] != null) {
            try {
                if (shipValue.shipElements.ShipBodyRenderers[0].isVisible || shipValue.shipElements.ShipBodyRenderers[1].isVisible) {
                    if (PlayerPrefs.GetInt("NFLQuality") > 2) {
                        SetGunFirePartiecle(gunL.data.gunFire[barrelUse]);
                        gunL.data.gunFire[barrelUse].transform.parent = gunL.data.firePosition[barrelUse];
                        gunL.data.gunFire[barrelUse].transform.localPosition = Vector3.zero;
                        gunL.data.gunFire[barrelUse].transform.localEulerAngles = Vector3.zero;
                        gunL.data.gunFire[barrelUse].gameObject.SetActive(true);
                        gunL.data.gunFire[barrelUse].Play(true);
                    }
                }
            }
            catch {
            }

            if (audioPlayed == false && shipValue.audioPlayed < 2) {
                if (SourceManager2.ins != null) {
                    SourceManager2.ins.Play3DGunSound(gunL, gunL.data.firePosition[barrelUse].position, gunL.data.firePosition[barrelUse].forward);
                }
                audioPlayed = true;
                shipValue.audioPlayed++;
            }
        }
        if(_waitingFire[barrelUse]) {
            _waitingFire[barrelUse] = false;
            _waitingTimer[barrelUse] = 0f;
        }
        // Only NORMAL guns use more than one ammo set; every other type always fires set 0.
        if (gunG.gunType != GUNTYPE.NORMAL) {
            ammoSet = 0;
        }
		Vector3 pos = new Vector3(), dir = new Vector3();

		pos = gunL.data.firePosition[barrelUse].position;
		gunL.data.firePosition[barrelUse].position = firePos;
		firePos = pos;
		
		dir = gunL.data.firePosition[barrelUse].forward;
		gunL.data.firePosition[barrelUse].forward = fireDir;
		fireDir = dir;

		var currentLocalEulerAngle = gunL.data.firePosition[barrelUse].localEulerAngles;

		// x and y are random values shared by the network, mapped to ±spread degrees the same way
		// as in ShootGuns.
		gunL.data.firePosition[barrelUse].localEulerAngles = new Vector3(currentLocalEulerAngle.x + (x - 0.5f) * 2f * _spread.y,
                                                                         currentLocalEulerAngle.y + (y - 0.5f) * 2f * gunG.spread.x,
                                                                         currentLocalEulerAngle.z);
        Wars_BulletsControl js = BulletPoolSystem.RequestBullet(gunG.bulletModel);
        if (js != null) {
            js.StartShooting(gunG.bulletData[ammoSet],
                             _shootforce,
                             gunL.data.firePosition[barrelUse].position,
                             gunL.data.firePosition[barrelUse].forward,
                             _torpRange,
                             this,
                             gunG.defaultBulletType[ammoSet],
                             hitID, b, invisible);
        }

        gunL.data.firePosition[barrelUse].localEulerAngles = currentLocalEulerAngle;
		gunL.data.firePosition[barrelUse].position = firePos;
		gunL.data.firePosition[barrelUse].forward = fireDir;
        // In network play reload, recoil and ammo use are counted here. In single-scene play
        // ShootGuns has already reset the barrel.
        if (NFLSceneManager.singleScene == false) {
            reloadTimer[barrelUse] = 0;
            if (gunL.data.gunRecoiler != null && gunL.data.gunRecoiler.Length > 0) {
                recoilValue[barrelUse] = 0;
            }
            reloaded -= 1;
            gunL.bullets[ammoSet]-=1;
        }
	}

    /// <summary>
    /// Empties every barrel after an ammo change so that all of them reload with the new set.
    /// Torpedo and other non-NORMAL guns are left alone.
    /// </summary>
    public void ChangeAmmoSetReload() {
        if (gunG == null)
            return;
        if (gunG.gunType != GUNTYPE.NORMAL)
            return;
        for (int i = 0; i < reloadTimer.Length; i++) {
            reloadTimer[i] = 0;
        }
        reloaded = 0;
	}
	/// <summary>
	/// Chooses the turret's target local yaw and sets NotAtShootAngle and DeadAngle. It works in
	/// angles relative to the ship and the rest yaw, normalised to -180..180. For example, gun yaw
	/// 350, ship yaw 10 and rest 0 give 340, which becomes -20.
	/// </summary>
	public void TurretRotation(){
        try{
            if (shipValue.diving && gunG.gunType != GUNTYPE.SUBMARINE)
                return;

            t_GunAngle = currentGunAngle;
            t_ShipAngle = currentShipAngle.y;
            localAngle = t_GunAngle - t_ShipAngle - shipValue.GunRot[gunNum];

            if (localAngle > 180)
                localAngle -= 360;
            else if (localAngle < -180)
                localAngle += 360;
            t_TargetAngle = shootingDir;
            t_TargetAngle = t_TargetAngle % 360;
            if (t_TargetAngle > 180)
                t_TargetAngle -= 360;
            else if (t_TargetAngle < -180)
                t_TargetAngle += 360;
            // After the first pass, a turret already on target is not re-evaluated, so the flags
            // keep their earlier values.
            if (localAngle == t_TargetAngle && firstCheckRotation) //if the same, don't need to update
                return;
            if (!firstCheckRotation)
                firstCheckRotation = true;
            // A target beyond maxRotY cannot be reached. SUBMARINE and MTORP are allowed 45° and
            // 35° beyond it, and ATORP has no limit here.
            if (Mathf.Abs(t_TargetAngle) > shipData.gunSets[gunNum].maxRotY && gunG.gunType != GUNTYPE.SUBMARINE && gunG.gunType != GUNTYPE.MTORP && gunG.gunType != GUNTYPE.ATORP) {
                DeadAngle = NotAtShootAngle = true;
            }
            else if (gunG.gunType == GUNTYPE.SUBMARINE && Mathf.Abs(t_TargetAngle) > shipData.gunSets[gunNum].maxRotY + 45)
            {
                DeadAngle = NotAtShootAngle = true;
            }
            else if (gunG.gunType == GUNTYPE.MTORP && Mathf.Abs(t_TargetAngle) > shipData.gunSets[gunNum].maxRotY + 35)
            {
                DeadAngle = NotAtShootAngle = true;
            }
            else if (gunG.rotateSpeed == 0f) {
                DeadAngle = NotAtShootAngle = false;
            }
            else {
                DeadAngle = NotAtShootAngle = false;
                // Inside ±igRot of the rest yaw the gun may not fire, unless igAngle is non-zero
                // and the current elevation has reached at least igAngle.
                if (shipData.gunSets[gunNum].igRot != 0) {
                    if (Mathf.Abs(localAngle) < shipData.gunSets[gunNum].igRot) {
                        DeadAngle = NotAtShootAngle = true;
                        if (shipData.gunSets[gunNum].igAngle != 0 && shootingAngle >= shipData.gunSets[gunNum].igAngle) {
                            DeadAngle = NotAtShootAngle = false;
                        }
                    }
                    else {
                        DeadAngle = NotAtShootAngle = false;
                    }
                }
            }
            // The target is clamped to ±maxRotY; with maxRotY 150, a target of -170 becomes -150
            // and was already marked dead above.
            if (t_TargetAngle <= shipData.gunSets[gunNum].maxRotY * -1)
            {
                t_TargetAngle = shipData.gunSets[gunNum].maxRotY * -1;
            }
            else if (t_TargetAngle >= shipData.gunSets[gunNum].maxRotY)
            {
                t_TargetAngle = shipData.gunSets[gunNum].maxRotY;
            }
            // Shell guns that can turn are allowed to fire only within 5° of the clamped target.
            if (gunG.gunType != GUNTYPE.SUBMARINE && gunG.gunType != GUNTYPE.MTORP && gunG.rotateSpeed != 0 && Mathf.Abs(localAngle - t_TargetAngle) > 5) {
                NotAtShootAngle = true;
            }
            // MoveTowardsAngle takes the shorter way, so a change of 180° or more would cross the
            // rear seam; for example, 170 to -170 would pass through 180. Aiming at 0 makes the
            // turret swing through the front instead.
            if (Mathf.Abs(t_TargetAngle - localAngle) >= 180)
                t_TargetAngle = 0;
            // The rest yaw is added back because TurretRotate compares this value with
            // localEulerAngles.y.
            t_TargetAngle = t_TargetAngle + shipValue.GunRot[gunNum];
            t_TargetAngle = t_TargetAngle % 360;
            if (t_TargetAngle > 180)
                t_TargetAngle -= 360;
            else if (t_TargetAngle < -180)
                t_TargetAngle += 360;
            targetAngle = t_TargetAngle;
        }
        catch(System.Exception ez) {
            Debug.Log(ez);
        }
	}

    void TurretRotate() {
        if (canRotate) {
            // The step is _rotateSpeed degrees per second. AI turrets are scaled by 10 because
            // they are updated only every 0.15 s.
            transform.localEulerAngles = new Vector3(0, Mathf.MoveTowardsAngle(transform.localEulerAngles.y, targetAngle, _rotateSpeed * Time.deltaTime * (shipValue.isPlayer ? 1f : 10f)), 0);
        }
    }

	public void LandPoint(){

	}

	/// <summary>
	/// Sets shootingDir (turret yaw relative to rest) and shootingAngle (barrel elevation). The aim
	/// point is the ship position plus a unit vector at faceAngle scaled by shootAngle. Torpedo
	/// types only get shootingDir.
	/// </summary>
	public void CalculateShootingAngle(){
        if (gunG.gunType == GUNTYPE.NORMAL || gunG.gunType == GUNTYPE.SUBGUN) {
            if (shipValue.isOwner) {
                m_aimPointpos.x = Mathf.Sin(shipValue.faceAngle * Mathf.Deg2Rad);
                m_aimPointpos.z = Mathf.Cos(shipValue.faceAngle * Mathf.Deg2Rad);
                aimPoint = shipValue.ShipPosition + m_aimPointpos * shipValue.shootAngle;  
                aimPosLocal = aimPoint;
			    aimPosLocal.y = 0f;
                aimDir = (aimPosLocal - new Vector3(gunPos.x, 0, gunPos.z)).normalized;
                // World yaw from the gun to the aim point is acos of z with the sign of x; for
                // example, aimDir (1,0,0) gives 90°.
                c_ShootAngle = Mathf.Acos(aimDir.z) * Mathf.Rad2Deg * (aimDir.x >= 0 ? 1 : -1);
            }
            else {
                shootingDir = shipValue.faceAngle - currentShipAngle.y - shipValue.GunRot[gunNum];
                m_aimPointpos.x = Mathf.Sin(shipValue.faceAngle * Mathf.Deg2Rad);
                m_aimPointpos.z = Mathf.Cos(shipValue.faceAngle * Mathf.Deg2Rad);
                aimPoint = shipValue.ShipPosition + m_aimPointpos * shipValue.shootAngle;
                
            }
        }
        else {
            shootingDir = shipValue.faceAngle - currentShipAngle.y - shipValue.GunRot[gunNum];
            return;
        }

        // Elevation is solved for a target at sea level (y 0) at the horizontal distance, with the
        // gun's height taken from gunPos.y.
        shootingRange = Vector3.Distance(new Vector3(gunPos.x, 0, gunPos.z), aimPosLocal);
        c_NewAngle = GetShootAngle(shootingRange, gunPos.y, 0);

        // An out-of-reach target has no real solution and gives NaN, so the gun uses its maximum
        // elevation.
        if (float.IsNaN(c_NewAngle) || c_NewAngle == float.PositiveInfinity || c_NewAngle == float.NegativeInfinity)
            c_NewAngle = gunG.maxShootAngle;
        if (shootingRange < checkMinRange)
            c_NewAngle = 0;
        // The world direction from yaw and elevation is turned into the rest frame through
        // toLocal, then split back into local pitch and yaw. If the yaw becomes NaN, the previous
        // shootingDir is kept.
        if (shipValue.isOwner) {
            c_lastAngle = shootingDir;
            c_NewAngle = c_NewAngle * Mathf.Deg2Rad;
            c_ShootAngle = c_ShootAngle * Mathf.Deg2Rad;
            m_shootDir.x = Mathf.Cos(c_NewAngle) * Mathf.Sin(c_ShootAngle);
            m_shootDir.z = Mathf.Cos(c_NewAngle) * Mathf.Cos(c_ShootAngle);
            m_shootDir.y = Mathf.Sin(c_NewAngle);
            m_shootDir = toLocal.MultiplyVector(m_shootDir);
            c_NewAngle = Mathf.Asin(m_shootDir.y) * Mathf.Rad2Deg;

            c_ShootAngle = Mathf.Acos(m_shootDir.z / Mathf.Cos(c_NewAngle * Mathf.Deg2Rad)) * Mathf.Rad2Deg * Mathf.Sign(m_shootDir.x);

            if (float.IsNaN(c_ShootAngle) || c_ShootAngle == float.PositiveInfinity || c_ShootAngle == float.NegativeInfinity) {
                c_ShootAngle = c_lastAngle;
            }
            shootingDir = c_ShootAngle;
        }

        if (float.IsNaN(c_NewAngle) || c_NewAngle == float.PositiveInfinity || c_NewAngle == float.NegativeInfinity) {
            c_NewAngle = 0f;
        }
        if (c_NewAngle > gunG.maxShootAngle)
            c_NewAngle = gunG.maxShootAngle;
        shootingAngle = c_NewAngle;
    }

    /// <summary>
    /// Elevates every barrel toward shootingAngle at 45° per second, with the barrel's local y held
    /// at -180.
    /// </summary>
    private void BarrelRotation() {
        if (gunG.gunType == GUNTYPE.NORMAL || gunG.gunType == GUNTYPE.SUBGUN) {
            for (int i = 0; i < gunL.data.gunBarrel.Length; i++) {
                if (gunL.data.gunBarrel[i].localEulerAngles.x != shootingAngle) {
                    gunL.data.gunBarrel[i].localEulerAngles = new Vector3(GunsMoveToAngle(gunL.data.gunBarrel[i].localEulerAngles.x, shootingAngle, 45 * Time.deltaTime) , -180, 0);
                }
            }
        }
    }

    /// <summary>
    /// Moves an angle toward target by speed without passing it. current is first mapped from
    /// 0..360 to -180..180. For example, 350 with target 5 and speed 2 gives -8; 4 with target 5
    /// and speed 2 would reach 6 and is clamped to 5.
    /// </summary>
    float GunsMoveToAngle(float current, float target, float speed) {
        if (current > 180)
            current -= 360;
        if (current == target) {
            return target;
        }
        
        var oc = current;
        current += (target - current) / Mathf.Abs(target - current) * speed;
        if (target - oc > 0 && current > target) {
            return target;
        }
        else if (target - oc < 0 && current < target)
            return target;
        return current;
    }

	/// <summary>
	/// recoilValue rises from 0 to 1 over half the reload time. recoilValue × (_reloadTime/2) is
	/// the time since the shot, so for the first 0.15 s the recoiler slides out linearly to
	/// recoilForce/10. After that it returns, reaching rest when the value reaches 1.
	/// </summary>
	private void Recoiling(int recoilUse){
		if (recoilValue [recoilUse] != 1) {
            recoilValue[recoilUse] += (1f / (_reloadTime / 2)) * Time.deltaTime;
			if (recoilValue [recoilUse] * (_reloadTime / 2) <= 0.15f) {
                gunL.data.gunRecoiler[recoilUse].localPosition = recoilPos[recoilUse] + (recoilValue[recoilUse] * (_reloadTime / 2) / 0.15f) * (gunG.recoilForce / 10f) * Vector3.forward;
			} else {
                gunL.data.gunRecoiler[recoilUse].localPosition = recoilPos[recoilUse] + (1 - ((recoilValue[recoilUse] - 0.2f) / 0.8f)) * (gunG.recoilForce / 10f) * Vector3.forward;
			}
			if (recoilValue [recoilUse] >= 1) {
				recoilValue [recoilUse] = 1;
                gunL.data.gunRecoiler[recoilUse].localPosition = recoilPos[recoilUse];
			}
		}
	}

    /// <summary>
    /// The callback given to BattleMultiThread. It runs TurretRotation before
    /// CalculateShootingAngle, so turret flags use the shootingDir and shootingAngle of the
    /// previous call.
    /// </summary>
    void MultiThreadCalculate() {
        if (!enableGun)
            return;
        if (shipValue == null)
            return;
        if (shipValue.sunk)
            return;
        TurretRotation();
        CalculateShootingAngle();
    }
	/// <summary>
	/// Low-angle ballistic elevation in degrees (dividing by Deg2Rad converts radians to degrees)
	/// for a target at this range and a height drop of firePos.y, at launch speed _shootforce.
	/// </summary>
	public float GetShootAngle(float range){
		var angle = Mathf.Acos (Mathf.Sqrt ((Physics.gravity.y * _shootforce * _shootforce * range * range * -firePos.y + Mathf.Pow (_shootforce, 4) * range * range + Mathf.Sqrt (Mathf.Pow (_shootforce, 4) * Mathf.Pow (range, 4) * (Mathf.Pow (_shootforce, 4) + 2 * Physics.gravity.y * -firePos.y * _shootforce * _shootforce - Physics.gravity.y * Physics.gravity.y * range * range))) /
				(Mathf.Pow(_shootforce,4) * range*range +
				 Mathf.Pow(_shootforce,4)* -firePos.y * -firePos.y) / 2)) / Mathf.Deg2Rad;
		return angle;
	}

    /// <summary>
    /// The same solution with the height difference given as targetY - GunY. A target out of reach
    /// makes a square root negative, and the result is NaN.
    /// </summary>
    public float GetShootAngle(float range, float GunY, float targetY)
    {
        var angle = Mathf.Acos(Mathf.Sqrt((Physics.gravity.y * _shootforce * _shootforce * range * range * (targetY - GunY) +
                Mathf.Pow(_shootforce, 4) * range * range +
                Mathf.Sqrt(Mathf.Pow(_shootforce, 4) * Mathf.Pow(range, 4) *
                    (Mathf.Pow(_shootforce, 4) + 2 * Physics.gravity.y * (targetY - GunY) * _shootforce * _shootforce - Physics.gravity.y * Physics.gravity.y * range * range))) /
                    (Mathf.Pow(_shootforce,4) * range*range +
                        Mathf.Pow(_shootforce,4)* (targetY - GunY) * (targetY - GunY)) / 2)) / Mathf.Deg2Rad;
        return angle;
    }

	/// <summary>
	/// Flight time is range divided by horizontal speed cos(angle) × _shootforce; for example,
	/// range 1000 at angle 0 and speed 100 gives 10 s. Returns -1 past the scaled fire range or for
	/// torpedo types. The minimum-range check uses the stored shootingRange, not range.
	/// </summary>
	public float GetShootTime(float range){
		if (range > gunL.FireRange * Wars_Values.DistanceRate)
			return -1;
		if (gunG.gunType == GUNTYPE.TORP || gunG.gunType == GUNTYPE.SUBMARINE || gunG.gunType == GUNTYPE.MTORP)
			return -1;
		newAngle_T = GetShootAngle (range);
        if (float.IsNaN(newAngle_T) || newAngle_T == float.PositiveInfinity || newAngle_T == float.NegativeInfinity)
            newAngle_T = gunG.maxShootAngle;
        if (shootingRange < checkMinRange)
            newAngle_T = 0;
		return range / (Mathf.Cos (newAngle_T * Mathf.Deg2Rad) * _shootforce);
	}

    /// <summary>
    /// Re-applies ship property bonuses, for example after those properties change.
    /// </summary>
    public void Reinit() {
        ApplyPropertyDataToGun();
    }
}
