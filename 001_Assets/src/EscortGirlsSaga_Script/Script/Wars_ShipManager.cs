/*
 * Drives one ship's rigidbody each physics step. It damps speed toward a throttle target, smooths
 * the rudder, pushes at propeller points, lifts the hull from six float points against sampled sea
 * height, damps spin and vertical motion, and clamps tilt and height. Setup runs in a fixed order:
 * InitializeShip (or InitializeShipWihtPlaneList) stores the shared Wars_ShipLocalValue and
 * rigidbody and subscribes skill events, then SetShipEnable recomputes stats, builds force and
 * float points, launches the ship and registers CheckSeaHeight once with BattleMultiThread.
 * CheckSeaHeight fills floatPointWorld, seaHeight and forceHeight, and ShipMovement reads them on
 * the next step. Skill handlers change the speed cap, sight range, gun reload timers and spread,
 * but only for the ship whose seat id matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class Wars_ShipManager : MonoBehaviour {
    /// <summary>
    /// Copied from shipValue.shipData in InitializeShip; row shipData[0] supplies every hull tuning
    /// value used below.
    /// </summary>
    private Wars_ObjectData shipData;
    private Wars_ShipLocalValue shipValue;
    /// <summary>
    /// May be null; every physics step and most setters check it and skip rigidbody work when it is
    /// missing.
    /// </summary>
    private Rigidbody m_rigi;
    private Vector3 worldPos = Vector3.zero;

    /// <summary>
    /// Smoothed rudder value that chases shipValue.turnAngle at a rate set by useTurnLag.
    /// </summary>
    private float turningAngle;
    /// <summary>
    /// Current speed in ship units; rigidbody velocity is moveSpeed * 0.26, so a speed of 20
    /// becomes 5.2 world units per second.
    /// </summary>
    private float moveSpeed;

    /// <summary>
    /// Gates Update, FixedUpdate and CheckSeaHeight; it is set only at the end of SetShipEnable,
    /// after the force and float points exist.
    /// </summary>
    private bool enableShip = false;

    /// <summary>
    /// Keeps CheckSeaHeight from being registered twice when SetShipEnable is called more than
    /// once.
    /// </summary>
    private bool regMT = false;

    private float sunkSpeed = 0.05f;
    private bool font = false;
    private bool left = false;

    /// <summary>
    /// Displacement-scaled top speed; for submarines QUpdate rewrites it from the current depth.
    /// </summary>
    private float _useMaxSpeed;
    [SerializeField]
    private float maxSpeed;
    [SerializeField]
    private float MeyChangeMaxSpeed;

    /// <summary>
    /// Reverse speed cap, stored as a negative number.
    /// </summary>
    private float _useMinSpeed;
    private float useTurnLag;
    private float useAcce;
    private float useDece;

    /// <summary>
    /// Holds 0 while idle and 1 right after hp changes, then counts down; when it passes below
    /// zero, lastHP catches up to hp, so lastHP lags behind by about a second.
    /// </summary>
    private float timer = 0;
    private int lastHP;
    private int maxHP = 0;

    /// <summary>
    /// Seconds left before meParticle is detached after sinking; ShipSunkDamagePart sets it to 5.5
    /// or 0.
    /// </summary>
    public float sunkDelay;

    private bool isSub = false;
    public float targetDepth;
    public Vector3 currentDepth;

    /// <summary>
    /// Scales how fast dive time drains: 1 normally, and 0.33333 after a mission enable, so a dive
    /// lasts three times as long.
    /// </summary>
    private float dtUse = 1f;	//mission speed

    private NFL_PlaneSearch PlaneSearcher;
    private float _antiAirTimer = 0;

    /// <summary>
    /// Six hull sample points in local space, built by SetFloatPoints; their index matches
    /// seaHeight, floatPointWorld and shipValue.floatPower.
    /// </summary>
    private Vector3[] floatPoints;
    /// <summary>
    /// Written by CheckSeaHeight and read by the buoyancy loop in ShipMovement; both arrays must
    /// keep the same length as floatPoints.
    /// </summary>
    public Vector3[] floatPointWorld = new Vector3[6];
    public float[] seaHeight = new float[6];

    /// <summary>
    /// Number of propellers counted in SetShipEnable (acPropellers first, then cwPropellers); 0
    /// selects the single stern force point.
    /// </summary>
    public int _toTotalLength = 0;
	/// <summary>
	/// Thrust scale per propeller, derived from mass and drag in SetShipEnable.
	/// </summary>
	public float speedPara;
	private float _angleDiff;
	private float _filpZ;

	/// <summary>
	/// Local thrust positions in propeller order; a true entry in forceHeight means that point sits
	/// at or above the sea surface, and its propeller adds no thrust.
	/// </summary>
	public Vector3[] forcePoint;
	public bool[] forceHeight;
	/// <summary>
	/// Strength of the float-point lift on the outer side during a turn, reduced by ship property
	/// 7.
	/// </summary>
	private float _tiltPower;
	private float _originalMinSpeed;
	private float _maxTurnAngle;
	private float _turnnigResist;
	private float _dynamicEffect;

	public float testSpeed;
	/// <summary>
	/// Rigidbody position at the last ShipMovement; an unchanged position skips that step's forces.
	/// </summary>
	public Vector3 _lastRigidPos = Vector3.zero;

    private float hydroValue;

    #region smoke

    private float smokingTime = 0;
    private Vector3 lastSmokingPosition = Vector3.zero;
    private int smokeCount = 0;

    /// <summary>
    /// Seconds a smoke screen lasts before FixedUpdate ends it.
    /// </summary>
    public static float maxSmoke = 35f;
    public static float smokeCD = 110f;
    #endregion

    #region single mode

    /// <summary>
    /// While true, CalMaxPower leaves maxPower at its current value, so damage never reduces
    /// thrust.
    /// </summary>
    public static bool NOT_SLOW_DOWN_AT_LOW_HP = true;

    [SerializeField]
    private float maxPower = 1;

    private Vector2 rad;

    [HideInInspector]
    public Transform meParticle;

    #endregion

    public ParticleSystem smoke;

    private Vector2 _calCamPos;
    private Vector2 _calShipPos;

    public float syncTimer = 0f;	//sync pos

    /// <summary>
    /// Every handler receives broadcasts meant for all ships and filters by seat id itself, so each
    /// ship subscribes once from InitializeShip.
    /// </summary>
    void AddSkillEvent()
    {
        MesgerEvent.AddEvent<int>(MesgerEvent.EventEnum.RapidMercedesPlay, new Callback<int>(CallBackRapidMercedesPlay));
        MesgerEvent.AddEvent<int>(MesgerEvent.EventEnum.RapidMercedesStop, new Callback<int>(CallBackRapidMercedesStop));
        MesgerEvent.AddEvent<int, float>(MesgerEvent.EventEnum.AddStrongpointSight, new Callback<int, float>(CallAddStrongpointSight));
        MesgerEvent.AddEvent<SkillTrigger>(MesgerEvent.EventEnum.Accelerated_fillingPlay, new Callback<SkillTrigger>(AcceleratedfillCDDel));
        MesgerEvent.AddEvent<SkillTrigger>(MesgerEvent.EventEnum.Precision_shotPlay, new Callback<SkillTrigger>(PrecisionShotPlay));
        MesgerEvent.AddEvent<SkillTrigger>(MesgerEvent.EventEnum.Precision_shotStop, new Callback<SkillTrigger>(PrecisionShotStop));
        MesgerEvent.AddEvent<int, SkillTrigger>(MesgerEvent.EventEnum.TorpedoFilled, new Callback<int, SkillTrigger>(TorpedoFilledCDDel));
        MesgerEvent.AddEvent<int, SkillTrigger>(MesgerEvent.EventEnum.TorpedoFilledIsCanPlay, new Callback<int, SkillTrigger>(TorpedoFilledIsCanPlay));
    }

    /// <summary>
    /// Builds new delegates from the same methods on this instance; C# delegate equality matches
    /// them to the ones added in AddSkillEvent.
    /// </summary>
    void OnDestroy()
    {
        MesgerEvent.RemoveEvent<int>(MesgerEvent.EventEnum.RapidMercedesPlay, new Callback<int>(CallBackRapidMercedesPlay));
        MesgerEvent.RemoveEvent<int>(MesgerEvent.EventEnum.RapidMercedesStop, new Callback<int>(CallBackRapidMercedesStop));
        MesgerEvent.RemoveEvent<int, float>(MesgerEvent.EventEnum.AddStrongpointSight, new Callback<int, float>(CallAddStrongpointSight));
        MesgerEvent.RemoveEvent<SkillTrigger>(MesgerEvent.EventEnum.Accelerated_fillingPlay, new Callback<SkillTrigger>(AcceleratedfillCDDel));
        MesgerEvent.RemoveEvent<SkillTrigger>(MesgerEvent.EventEnum.Precision_shotPlay, new Callback<SkillTrigger>(PrecisionShotPlay));
        MesgerEvent.RemoveEvent<SkillTrigger>(MesgerEvent.EventEnum.Precision_shotStop, new Callback<SkillTrigger>(PrecisionShotStop));
        MesgerEvent.RemoveEvent<int, SkillTrigger>(MesgerEvent.EventEnum.TorpedoFilled, new Callback<int, SkillTrigger>(TorpedoFilledCDDel));
        MesgerEvent.RemoveEvent<int, SkillTrigger>(MesgerEvent.EventEnum.TorpedoFilledIsCanPlay, new Callback<int, SkillTrigger>(TorpedoFilledIsCanPlay));
    }

    /// <summary>
    /// Recomputes the displacement-scaled top speed, then adds the property 5 percentage plus a
    /// flat 30%. Example: maxSpeed 30, MaxSpeed 30, fullLoadSpeed 0.2, displacement halfway between
    /// min and max gives 24 + 0.5 * 30 * 0.2 = 27; property 5 = 10 gives 27 * 1.4 = 37.8.
    /// </summary>
    private void CallBackRapidMercedesPlay(int setid)
    {
        if (shipValue.seatID == setid)
        {
            float num = shipData.maxSpeed * (1f - shipData.shipData[0].fullLoadSpeed) + (1f - ((float)(((Wars_ShipLocalValue)shipValue).displacement - shipData.shipData[0].minDisplace) / (float)(shipData.shipData[0].maxDisplace - shipData.shipData[0].minDisplace))) * shipValue.MaxSpeed * shipData.shipData[0].fullLoadSpeed;

            num += num * (((CommonFunc.GetTotalPropertyValue(5, ((Wars_ShipLocalValue)shipValue).camouflage, shipData.objectNum, shipValue.Property, shipValue.OfficerPropertyDic)) * 0.01f) + 0.3f);

            MeyChangeMaxSpeed = num;
        }
    }
    /// <summary>
    /// Restores the cap to maxSpeed, which still includes the property bonus from
    /// ApplyPropertyDataToShip.
    /// </summary>
    private void CallBackRapidMercedesStop(int setid)
    {
        if (shipValue.seatID == setid)
        {
            MeyChangeMaxSpeed = maxSpeed;
        }
    }
    /// <summary>
    /// Replaces the sight range instead of stacking on it. Percent is a fraction: base 1000,
    /// property 14 = 10 and Percent 0.2 give 1000 + 1000 * 0.3 = 1300.
    /// </summary>
    private void CallAddStrongpointSight(int setid, float Percent)
    {
        if (setid == shipValue.seatID)
        {

            shipValue.EffectiveSightRange = shipValue.shipData.sightRange + shipValue.shipData.sightRange * ((CommonFunc.GetTotalPropertyValue(14, ((Wars_ShipLocalValue)shipValue).camouflage, shipData.objectNum, shipValue.Property, shipValue.OfficerPropertyDic)) * 0.01f + Percent);

        }
    }

    #region skillAddTorpereload

    /// <summary>
    /// Checks the seat and the gun and barrel indices, logging and returning on a bad index, then
    /// moves the barrel's reload timer forward by Value percent of maxReload. Timers count up
    /// toward GetMaxReloadTime, so the result is capped there. Example: maxReload 10 and Value 25
    /// add 2.5.
    /// </summary>
    private void AcceleratedfillCDDel(SkillTrigger skill)
    {
        if (skill.Setid != shipValue.seatID) { return; }
        if (skill.gunSetID >= shipValue.gunMounted.Length) { Debug.LogError(string.Format("{0}>=shipValue.gunMounted.Length", skill.gunSetID)); return; }
        if (skill.gunSetID < 0) { Debug.LogError(string.Format("skill.gunSetID  {0}  <0", skill.gunSetID)); return; }
        if (shipValue.gunMounted[skill.gunSetID] == null) { Debug.LogError(string.Format("shipValue.gunMounted[{0}]  is  Null", skill.gunSetID)); return; }
        if (skill.gunbarrelID >= shipValue.gunMounted[skill.gunSetID].gunObject.reloadTimer.Length) { Debug.LogError(string.Format("{0}>=shipValue.gunMounted[skill.gunSetID].gunObject.reloadTimer.Length", skill.gunbarrelID)); return; }
        float addCDPersert = shipValue.gunMounted[skill.gunSetID].gunObject.gunG.maxReload * skill.SkillInfo.Value * 0.01f;
        float maxReload = shipValue.gunMounted[skill.gunSetID].gunObject.GetMaxReloadTime();

        shipValue.gunMounted[skill.gunSetID].gunObject.reloadTimer[skill.gunbarrelID] += addCDPersert;

        if (shipValue.gunMounted[skill.gunSetID].gunObject.reloadTimer[skill.gunbarrelID] > maxReload)
        {
            shipValue.gunMounted[skill.gunSetID].gunObject.reloadTimer[skill.gunbarrelID] = maxReload;
        }
    }

    /// <summary>
    /// Each play subtracts Value percent of the base spread from the current spread, so overlapping
    /// plays stack.
    /// </summary>
    private void PrecisionShotPlay(SkillTrigger skill)
    {
        if (skill.Setid != shipValue.seatID) { return; }
        if (skill.gunSetID >= shipValue.gunMounted.Length) { Debug.LogError(string.Format("{0}>=shipValue.gunMounted.Length", skill.gunSetID)); return; }
        if (skill.gunSetID < 0) { Debug.LogError(string.Format("skill.gunSetID  {0}  <0", skill.gunSetID)); return; }
        if (shipValue.gunMounted[skill.gunSetID] == null) { Debug.LogError(string.Format("shipValue.gunMounted[{0}]  is  Null", skill.gunSetID)); return; }

        shipValue.gunMounted[skill.gunSetID].gunObject._spread -= shipValue.gunMounted[skill.gunSetID].gunObject.gunG.spread * skill.SkillInfo.Value * 0.01f;
    }

    /// <summary>
    /// Sets spread back to the base spread minus the ship property 3 percentage in one step,
    /// undoing all stacked plays at once.
    /// </summary>
    private void PrecisionShotStop(SkillTrigger skill)
    {
        if (skill.Setid != shipValue.seatID) { return; }
        if (skill.gunSetID >= shipValue.gunMounted.Length) { Debug.LogError(string.Format("{0}>=shipValue.gunMounted.Length", skill.gunSetID)); return; }
        if (skill.gunSetID < 0) { Debug.LogError(string.Format("skill.gunSetID  {0}  <0", skill.gunSetID)); return; }
        if (shipValue.gunMounted[skill.gunSetID] == null) { Debug.LogError(string.Format("shipValue.gunMounted[{0}]  is  Null", skill.gunSetID)); return; }

        shipValue.gunMounted[skill.gunSetID].gunObject._spread = shipValue.gunMounted[skill.gunSetID].gunObject.gunG.spread - shipValue.gunMounted[skill.gunSetID].gunObject.gunG.spread * ((CommonFunc.GetShipPropertyValue(shipValue.Property, 3)) * 0.01f);
    }

    /// <summary>
    /// For torpedo mounts (gunType 1) that are not reloaded and still have ammo in bullets[0],
    /// every barrel is brought to within Value seconds of full. Example: max 60, timer 10, Value 15
    /// gives 60 - 10 = 50 &gt; 15, so the timer becomes 45; a timer of 50 is left alone.
    /// </summary>
    private void TorpedoFilledCDDel(int setid, SkillTrigger skill)
    {
        if (setid == shipValue.seatID)
        {
            for (int i = 0; i < shipValue.gunMounted.Length; i++)
            {
                if (shipValue.gunMounted[i] != null && shipValue.gunMounted[i].gunObject.gunG.gunType == 1 && shipValue.gunMounted[i].gunObject.reloaded <= 0 && shipValue.gunMounted[i].gunObject.gunL.bullets[0] > 0)
                {
                    for (int j = 0; j < shipValue.gunMounted[i].gunObject.reloadTimer.Length; j++)
                    {
                        if (shipValue.gunMounted[i].gunObject.GetMaxReloadTime() - shipValue.gunMounted[i].gunObject.reloadTimer[j] > skill.SkillInfo.Value)
                        {
                            shipValue.gunMounted[i].gunObject.reloadTimer[j] = shipValue.gunMounted[i].gunObject.GetMaxReloadTime() - skill.SkillInfo.Value;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets CanPlay to true as soon as one torpedo mount has ammo and is not reloaded. It never
    /// sets it to false, so the caller's starting value stands when no mount qualifies.
    /// </summary>
    private void TorpedoFilledIsCanPlay(int setid, SkillTrigger SkillInfo)
    {
        if (setid == shipValue.seatID)
        {
            for (int i = 0; i < shipValue.gunMounted.Length; i++)
            {
                if (shipValue.gunMounted[i] != null && shipValue.gunMounted[i].gunObject.gunG.gunType == 1)
                {
                    for (int j = 0; j < shipValue.gunMounted[i].gunObject.reloadTimer.Length; j++)
                    {
                        if (shipValue.gunMounted[i].gunObject.gunL.bullets[0] > 0 && shipValue.gunMounted[i].gunObject.reloaded <= 0)
                        {
                            SkillInfo.CanPlay = true;
                            break;
                        }
                    }
                    if (SkillInfo.CanPlay) { break; }
                }
            }
        }
    }
    #endregion
    #region ship base said

    /// <summary>
    /// Reuses an NFL_PlaneSearch already on the object or adds one; SetShipEnable switches
    /// searching on later, once the aerial attack range is known.
    /// </summary>
    public void InitializeShipWihtPlaneList(Wars_ShipLocalValue shipValue, Rigidbody rigi, List<NFL_PlaneSquad> p_list)
    {
        if (PlaneSearcher == null)
        {
            PlaneSearcher = gameObject.GetComponent<NFL_PlaneSearch>();
            if (PlaneSearcher == null)
            {
                PlaneSearcher = gameObject.AddComponent<NFL_PlaneSearch>();
            }
        }
        PlaneSearcher.SetPlaneSearcher(p_list, shipValue, 0f);
        PlaneSearcher.LookForClosestPlane = true;
        InitializeShip(shipValue, rigi);
    }
    /// <summary>
    /// Must run before SetShipEnable, because that method and every handler dereference shipValue
    /// and shipData.
    /// </summary>
    public void InitializeShip(Wars_ShipLocalValue shipValue, Rigidbody rigi)
    {
        // Back-reference that lets code holding only the shared value reach this manager.
        shipValue.shipManager = this;

        m_rigi = rigi;

        this.shipValue = shipValue;
        shipData = shipValue.shipData;

        currentDepth = Vector3.zero;

        // Far-away sentinel position, so the first smoke cloud's distance test always passes.
        lastSmokingPosition = new Vector3(1000, 1000, 1000);
        smokeCount = 0;

        // Surface hulls get a fixed targetDepth; submarines keep theirs, and QUpdate recomputes it
        // each step.
        if (shipValue.shipData.type != HULLClASSIFICATION.SS)
        {
            targetDepth = 0.01f;
            isSub = false;
        }
        else
        {
            isSub = true;
        }

        // CG hulls have rotation frozen, and FixedUpdate never calls ShipMovement for them.
        if (shipData.type == HULLClASSIFICATION.CG)
        {
            if (m_rigi != null)
                m_rigi.constraints = RigidbodyConstraints.FreezeRotation;
        }

        AddSkillEvent();
    }


    public void SetShipEnable(bool enable, bool mission)
    {
        // Runs for both enable and disable, so either call resets stats from base data before any
        // bonus is applied.
        ApplyPropertyDataToShip();

        if (enable)
        {
            // Turn lag blended by load: turnLag 10 and fullLoadTurn 0.4 give 6 + 4 = 10 at minimum
            // displacement and 6 at maximum.
            useTurnLag = shipData.shipData[0].turnLag * (1f - shipData.shipData[0].fullLoadTurn) + (1f - ((float)(((Wars_ShipLocalValue)(shipValue)).displacement - shipData.shipData[0].minDisplace) / (float)(shipData.shipData[0].maxDisplace - shipData.shipData[0].minDisplace))) * shipData.shipData[0].turnLag * shipData.shipData[0].fullLoadTurn;

            maxHP = shipValue.hp;

            for (int i = 0; i < ((Wars_ShipLocalValue)shipValue).shipElements.shipSteam.Length; i++)
            {
                ((Wars_ShipLocalValue)shipValue).shipElements.shipSteam[i].wParticles.Play();
            }

            // dtUse is only lowered here and is not set back to 1 by a later non-mission call.
            if (mission)
                dtUse = 0.33333f;

            CalMaxPower();

            if (shipData.type == HULLClASSIFICATION.CG)
            {
                if (m_rigi != null)
                    m_rigi.constraints = RigidbodyConstraints.FreezeRotation;
            }

			_toTotalLength = 0;
			if (shipValue.shipElements.acPropellers != null)
			{
				_toTotalLength += shipValue.shipElements.acPropellers.Length;
			}
			if (shipValue.shipElements.cwPropellers != null)
			{
				_toTotalLength += shipValue.shipElements.cwPropellers.Length;
			}
			float _totalLength = _toTotalLength;

			// With no propellers, one thrust point is placed one unit down and floatPointsFront
			// units astern, and the divisor is forced to 1.
			if(_totalLength == 0f)
			{
				_totalLength = 1f;
				forcePoint 	= new Vector3[1];
				forceHeight	= new bool[1];

				forcePoint[0] = new Vector3(0f, -1f, -shipData.shipData[0].floatPointsFront);
			}
			else
			{
				forcePoint 	= new Vector3[_toTotalLength];
				forceHeight	= new bool[_toTotalLength];

				int _tally = 0;

				if(shipValue.shipElements.acPropellers != null)
				{
					for(int i=0; i<shipValue.shipElements.acPropellers.Length; i++)
					{
						// Stored in local space so CheckSeaHeight can move them with the cached
						// ToWorld matrix.
						forcePoint[_tally] = transform.InverseTransformPoint(shipValue.shipElements.acPropellers[i].position);

						_tally ++;
					}
				}

				if(shipValue.shipElements.cwPropellers != null)
				{
					for(int i=0; i<shipValue.shipElements.cwPropellers.Length; i++)
					{
						forcePoint[_tally] = transform.InverseTransformPoint(shipValue.shipElements.cwPropellers[i].position);

						_tally ++;
					}
				}
			}
			// Dividing by (50 - drag) / 50 raises thrust as drag grows, and the total is split
			// across propellers. Example: mass 1000, drag 1, two propellers give 260 / 0.98 / 2 ≈
			// 132.7.
			if(m_rigi != null)
            	speedPara = 0.26f*m_rigi.mass*m_rigi.drag/Mathf.Clamp01((50-m_rigi.drag)/50)/_totalLength;

			SetFloatPoints();

			// Cached before the first CheckSeaHeight, which reads ToWorld rather than the
			// transform.
			shipValue.ShipForward = this.transform.forward;
			shipValue.ShipRot = this.transform.eulerAngles;
			shipValue.ToWorld = this.transform.localToWorldMatrix;

			if (PlaneSearcher != null)
			{
				PlaneSearcher.SetAttackRanage(((Wars_ShipLocalValue)shipValue).AerialAttackRange);
				PlaneSearcher.SearchForPlanes = true;
			}
		}


        enableShip = enable;

		if(enable)
		{
			// The ship starts at its cap, but never above 20, so the launch velocity is at most 20
			// * 0.26 = 5.2.
			if(MeyChangeMaxSpeed > 20f)
			{
				moveSpeed = 20f;
			}
			else
			{
				moveSpeed = MeyChangeMaxSpeed;
			}

			if(m_rigi != null)
			{
				m_rigi.velocity = moveSpeed*0.26f*this.transform.forward;
			}
		}

		if(!regMT)
		{
			regMT = true;
			BattleMultiThread.RegistMultiThreadFunction(CheckSeaHeight);
		}
    }

    /// <summary>
    /// Resets every stat to base data first, so repeated calls do not stack bonuses on ship stats.
    /// It then applies property percentages, where a value of 10 means +10%.
    /// </summary>
    public void ApplyPropertyDataToShip()
    {
        shipValue.MaxHP = shipData.maxHp;
        shipValue.Conceal = shipData.Conceal * 0.01f;
        shipValue.EffectiveSightRange = shipValue.shipData.sightRange;
		shipValue.AbsoluteSight = shipData.AbsoluteSight;
        shipValue.AerialSightRange = shipValue.shipData.AerialSightRange;
		shipValue.AbsoluteAerialSight = shipValue.shipData.AbsoluteAerialSight;
        shipValue.AerialAttackPower = shipValue.shipData.shipData[0].AerialAttackPower;
        shipValue.AerialAttackAccuracy = shipValue.shipData.shipData[0].AerialAttackAccuracy;
        shipValue.AerialAttackRange = shipValue.shipData.shipData[0].AerialAttackRange * Wars_Values.DistanceRate;
        shipValue.MaxSpeed = shipData.maxSpeed;
        shipValue.Acce = shipData.shipData[0].acce;
        shipValue.DeAcce = shipData.shipData[0].dece;

		shipValue.DynamicEffect		= shipData.shipData[0].dynamicEffect;
		shipValue.TurnnigResist		= shipData.shipData[0].turnnigResist;
		shipValue.MoveDrag			= shipData.shipData[0].movingDrag;
		shipValue.TurnDrag			= shipData.shipData[0].turningDrag;
		shipValue.ArmorHP			= shipData.shipData[0].ArmorHP;

        // Load blend: maxSpeed 30 and fullLoadSpeed 0.2 give 24 + 6 = 30 at minimum displacement
        // and 24 at maximum, so a full load costs a fullLoadSpeed share of the top speed.
        _useMaxSpeed = shipData.maxSpeed * (1f - shipData.shipData[0].fullLoadSpeed) + (1f - ((float)(shipValue.displacement - shipData.shipData[0].minDisplace) / (float)(shipData.shipData[0].maxDisplace - shipData.shipData[0].minDisplace))) * shipValue.MaxSpeed * shipData.shipData[0].fullLoadSpeed;
        // Same blend for reverse, using the absolute minSpeed, then negated.
        _useMinSpeed = (Mathf.Abs(shipData.minSpeed) * (1f - shipData.shipData[0].fullLoadSpeed) + (1f - ((float)(shipValue.displacement - shipData.shipData[0].minDisplace) / (float)(shipData.shipData[0].maxDisplace - shipData.shipData[0].minDisplace))) * Mathf.Abs(shipData.minSpeed) * shipData.shipData[0].fullLoadSpeed) * -1f;

        maxSpeed = _useMaxSpeed;
        MeyChangeMaxSpeed = _useMaxSpeed;

        // These early returns leave maxSpeed and MeyChangeMaxSpeed at the unbonused values set
        // just above.
        if (shipValue == null || shipData == null)
            return;

        if (shipValue.Property == null)
            return;

        if (m_rigi == null)
            return;

        // Property 5 scales both forward and reverse caps; the reverse cap stays negative.
        _useMaxSpeed += _useMaxSpeed * ((CommonFunc.GetTotalPropertyValue(5, ((Wars_ShipLocalValue)shipValue).camouflage, shipData.objectNum, shipValue.Property, shipValue.OfficerPropertyDic)) * 0.01f);
        _useMinSpeed += _useMinSpeed * ((CommonFunc.GetTotalPropertyValue(5, ((Wars_ShipLocalValue)shipValue).camouflage, shipData.objectNum, shipValue.Property, shipValue.OfficerPropertyDic)) * 0.01f);

        maxSpeed = _useMaxSpeed;
        MeyChangeMaxSpeed = maxSpeed;
		_tiltPower = shipData.shipData[0].tiltPower;

		_tiltPower -= shipData.shipData[0].tiltPower * (((CommonFunc.GetShipPropertyValue(shipValue.Property, 7)) * 0.01f));

        // Drag is rebuilt from MoveDrag, which was reset to base earlier in this call, and the
        // bonused value is written back.
        m_rigi.drag = shipValue.MoveDrag;
        m_rigi.drag += shipValue.MoveDrag * ((CommonFunc.GetShipPropertyValue(shipValue.Property, 32)) * 0.01f);
        shipValue.MoveDrag = m_rigi.drag;

        m_rigi.angularDrag = shipValue.TurnDrag;
        m_rigi.angularDrag += shipValue.TurnDrag * ((CommonFunc.GetShipPropertyValue(shipValue.Property, 33)) * 0.01f);
        shipValue.TurnDrag = m_rigi.angularDrag;

        // Lowers the battle camera's minFieldOfView by the property 42 percentage of its current
        // value.
        if (BattleCamera._ins != null)
            BattleCamera._ins.minFieldOfView -= BattleCamera._ins.minFieldOfView * ((CommonFunc.GetShipPropertyValue(shipValue.Property, 42)) * 0.01f);

        _maxTurnAngle = shipData.shipData[0].maxturnAngle;
        _maxTurnAngle += shipData.shipData[0].maxturnAngle * ((CommonFunc.GetShipPropertyValue(shipValue.Property, 9)) * 0.01f);

        // Acceleration and deceleration use the same load blend, driven by fullLoadAcc.
        float _Acce = shipData.shipData[0].acce * (1f - shipData.shipData[0].fullLoadAcc) + (1f - ((float)(shipValue.displacement - shipData.shipData[0].minDisplace) / (float)(shipData.shipData[0].maxDisplace - shipData.shipData[0].minDisplace))) * shipData.shipData[0].acce * shipData.shipData[0].fullLoadAcc;
        float _Dece = useDece = shipData.shipData[0].dece * (1f - shipData.shipData[0].fullLoadAcc) + (1f - ((float)(shipValue.displacement - shipData.shipData[0].minDisplace) / (float)(shipData.shipData[0].maxDisplace - shipData.shipData[0].minDisplace))) * shipData.shipData[0].dece * shipData.shipData[0].fullLoadAcc;
        useAcce = _Acce;
        useAcce += _Acce * ((CommonFunc.GetTotalPropertyValue(6, ((Wars_ShipLocalValue)shipValue).camouflage, shipData.objectNum, shipValue.Property, shipValue.OfficerPropertyDic)) * 0.01f);
        // Acceleration also gains the property 45 percentage of the deceleration, and both are
        // then scaled by 0.72. Example: _Acce 5, property 6 = 10, property 45 = 0 give 5.5 * 0.72
        // = 3.96.
        useAcce += _Dece * ((CommonFunc.GetTotalPropertyValue(45, ((Wars_ShipLocalValue)shipValue).camouflage, shipData.objectNum, shipValue.Property, shipValue.OfficerPropertyDic)) * 0.01f);
        useAcce *= 0.72f;
        useDece *= 0.72f;

		// These two are added as flat amounts (value / 100), not as percentages.
		_turnnigResist = shipValue.TurnnigResist + CommonFunc.GetShipPropertyValue(shipValue.Property, 47) * 0.01f;
		_dynamicEffect = shipValue.DynamicEffect + CommonFunc.GetShipPropertyValue(shipValue.Property, 46) * 0.01f;

		shipValue.DynamicEffect		= _dynamicEffect;
		shipValue.TurnnigResist		= _turnnigResist;

        if (Wars_ShipLocalValue.BUFF_SHIP_PERFORMANCE)
        {
            useAcce += _Acce * 1.2f + 0.5f;
            useDece += _Dece * 1.2f + 0.5f;
        }

        shipValue.DeAcce = useDece;
        shipValue.Acce = useAcce;

        shipValue.Conceal += shipValue.Conceal * ((CommonFunc.GetTotalPropertyValue(25, ((Wars_ShipLocalValue)shipValue).camouflage, shipData.objectNum, shipValue.Property, shipValue.OfficerPropertyDic)) * 0.01f);
        // The int cast truncates: MaxHP 1000 with property 11 = 5.5 adds 55.
        shipValue.MaxHP += (int)(shipValue.MaxHP * ((CommonFunc.GetTotalPropertyValue(11, ((Wars_ShipLocalValue)shipValue).camouflage, shipData.objectNum, shipValue.Property, shipValue.OfficerPropertyDic)) * 0.01));
        shipValue.EffectiveSightRange += shipValue.EffectiveSightRange * ((CommonFunc.GetTotalPropertyValue(14, ((Wars_ShipLocalValue)shipValue).camouflage, shipData.objectNum, shipValue.Property, shipValue.OfficerPropertyDic)) * 0.01f);
        shipValue.AbsoluteSight += shipValue.AbsoluteSight * ((CommonFunc.GetShipPropertyValue(shipValue.Property, 43)) * 0.01f);
        shipValue.ArmorHP += (int)(shipValue.ArmorHP * ((CommonFunc.GetTotalPropertyValue(12, ((Wars_ShipLocalValue)shipValue).camouflage, shipData.objectNum, shipValue.Property, shipValue.OfficerPropertyDic)) * 0.01));
    }

    /// <summary>
    /// Applies only the HP bonus, on top of the current MaxHP, so each call adds it again.
    /// </summary>
    public void ApplyPropertyDataToShipForOther()
    {
        if (shipValue == null || shipData == null)
            return;

        if (shipValue.Property == null)
            return;

        if (m_rigi == null)
            return;

        shipValue.MaxHP += (int)(shipValue.MaxHP * ((CommonFunc.GetTotalPropertyValue(11, ((Wars_ShipLocalValue)shipValue).camouflage, shipData.objectNum, shipValue.Property, shipValue.OfficerPropertyDic)) * 0.01));
    }

    /// <summary>
    /// Index order: 0 bow and 3 stern (at 0.85 of floatPointsFront), 1 and 2 on the left (negative
    /// x), 4 and 5 on the right, all at local y = 0.
    /// </summary>
    public void SetFloatPoints()
    {
        if (floatPoints == null || floatPoints.Length != 6)
            floatPoints = new Vector3[6];

        floatPoints[0] = new Vector3(0f, 0f, shipData.shipData[0].floatPointsFront * 0.85f);

        floatPoints[1] = new Vector3(shipData.shipData[0].floatPointsLeftX * -1f, 0f, shipData.shipData[0].floatPointsLeftZ);
        floatPoints[2] = new Vector3(shipData.shipData[0].floatPointsLeftX * -1f, 0f, shipData.shipData[0].floatPointsLeftZ * -1f);

        floatPoints[3] = new Vector3(0f, 0f, shipData.shipData[0].floatPointsFront * 0.85f * -1f);

        floatPoints[4] = new Vector3(shipData.shipData[0].floatPointsLeftX, 0f, shipData.shipData[0].floatPointsLeftZ);
        floatPoints[5] = new Vector3(shipData.shipData[0].floatPointsLeftX, 0f, shipData.shipData[0].floatPointsLeftZ * -1f);

    }

    /// <summary>
    /// Stores the throttle as a fraction of the cap: 15 with cap 30 gives 0.5; a zero cap divides
    /// by 1. No clamp is applied here; ShipMovement clamps to [-1, 1].
    /// </summary>
    public void ChangeShipSpeed(float objectSpeed)
    {
        if (shipValue == null)
            return;

        shipValue.objectSpeed = objectSpeed / ((MeyChangeMaxSpeed) == 0 ? 1 : MeyChangeMaxSpeed);
        moveSpeed = objectSpeed;

        if (m_rigi == null)
            return;

        // Sets velocity directly and clears spin, so the new speed takes effect at once, without
        // DampSpeed ramping.
        m_rigi.velocity = moveSpeed * 0.26f * this.transform.forward;
        m_rigi.angularVelocity = Vector3.zero;
    }

    /// <summary>
    /// Caps only from above: a target of 40 with cap 30 gives moveSpeed 30 and returns 1. The
    /// returned ratio is clamped to [-1, 1].
    /// </summary>
    public float SetShipSpeedUnderMaxSpeed(float targetSpeed)
    {
        moveSpeed = targetSpeed;

        if (MeyChangeMaxSpeed > targetSpeed)
        {
            moveSpeed = targetSpeed;
        }
        else
        {
            moveSpeed = MeyChangeMaxSpeed;
        }


        if (m_rigi != null)
        {
            m_rigi.velocity = moveSpeed * 0.26f * this.transform.forward;
        }
        return Mathf.Clamp(moveSpeed / ((MeyChangeMaxSpeed) == 0 ? 1 : MeyChangeMaxSpeed), -1f, 1f);
    }

    /// <summary>
    /// Teleports with pitch and roll cleared, then resets the smoothed rudder and refreshes the
    /// cached transform data and sea samples.
    /// </summary>
    public void ChangeShipPosition(Vector3 newPos, float RotY)
    {
        if (shipValue == null)
            return;

        transform.position = newPos;
        transform.eulerAngles = new Vector3(0, RotY, 0);

        if (m_rigi != null)
        {
            m_rigi.angularVelocity = Vector3.zero;
        }

        turningAngle = 0;
        ResetPosition();
    }

    /// <summary>
    /// Copies the other ship's current velocity; the target must carry a Wars_ShipManager with a
    /// rigidbody set.
    /// </summary>
    public void FollowTargetShip(Wars_ShipLocalValue targetShip)
    {
        if (m_rigi != null)
        {
            m_rigi.velocity = targetShip.GetComponent<Wars_ShipManager>().m_rigi.velocity;
        }
    }

    /// <summary>
    /// shipValue.objectSpeed is left as is, so DampSpeed ramps moveSpeed back toward the throttle
    /// on the next step.
    /// </summary>
    public void ShipManageToStop()
    {
        moveSpeed = 0f;
        turningAngle = 0f;
    }

    /// <summary>
    /// Full power down to 35% HP, then linear: 20% HP gives 0.2 / 0.35 ≈ 0.571.
    /// </summary>
    public void CalMaxPower()
    {
        if (!NOT_SLOW_DOWN_AT_LOW_HP)
            maxPower = Mathf.Clamp((((Wars_ShipLocalValue)shipValue).hp) / (float)(shipData.maxHp), 0f, 0.35f) / 0.35f;
    }

    /// <summary>
    /// Only the owning client sends anti-air requests, at most one per accumulated second while a
    /// target plane exists.
    /// </summary>
    void Update()
    {
        if (!this.enableShip)
            return;

        if (!this.shipValue.isOwner)
            return;

        if (PlaneSearcher == null)
            return;

        if (PlaneSearcher.TargetPlane != null)
        {
            _antiAirTimer += Time.deltaTime;

            if (_antiAirTimer >= 1f)
            {
                NFLSceneManager.RequestAerialAttack(this.shipValue.seatID, PlaneSearcher.TargetPlane.shipValue.seatID, PlaneSearcher.TargetPlane.sqID);
                _antiAirTimer = 0f;
            }
        }
        else
        {
            // Resetting when the target is lost makes a new target wait a full second.
            _antiAirTimer = 0f;
        }
    }

    void FixedUpdate()
    {
        if (!this.enableShip)
            return;

        // Updated before the rigidbody check, so the position is shared even without physics.
        shipValue.ShipPosition = transform.position;

        if (m_rigi == null)
            return;

        // Forces the center of mass back to the local origin, so thrust and buoyancy torques stay
        // symmetric.
        if (m_rigi.centerOfMass != Vector3.zero)
        {
            m_rigi.centerOfMass = Vector3.zero;
        }
        if (!shipValue.sunk)
        {
            // A sleeping body would ignore the forces added in ShipMovement.
            if (m_rigi.IsSleeping())
                m_rigi.WakeUp();
        }


        if (shipData.type == HULLClASSIFICATION.DD)
        {
            if (shipValue.smoking)
            {
                smokingTime += Time.deltaTime;

                // A new cloud is dropped when elapsed time passes count × mean lifetime, or when
                // the emitter moves farther than 0.35 of the pooled cloud's scale. Example: lives
                // 4 and 6 give a mean of 5, so the first cloud drops at once (0 × 5), the second
                // after 5 s and the third after 10 s.
                if (smokeCount * ((shipValue.smokePoint.minLife + shipValue.smokePoint.maxLife) / 2f) < smokingTime || Vector3.Distance(shipValue.smokePoint.transform.position, lastSmokingPosition) > shipValue.smokePool[0].transform.localScale.x * 0.35)
                {
                    smokeCount += 1;

                    Wars_SmokeControl smokeObject = shipValue.RequestSmoke();
                    if (smokeObject != null)
                    {
                        smokeObject.transform.position = shipValue.smokePoint.transform.position;
                        smokeObject.StartSmoking(shipValue.playerTeam, (shipValue.smokePoint.minLife + shipValue.smokePoint.maxLife) / 2f, smokeObject.transform.localScale.x);
                        lastSmokingPosition = shipValue.smokePoint.transform.position;
                    }
                }

                // Ends the screen after maxSmoke seconds or on sinking, resetting the count and
                // sentinel for the next use.
                if (smokingTime >= maxSmoke || shipValue.sunk)
                {
                    smokingTime = 0f;
                    shipValue.smoking = false;
                    lastSmokingPosition = new Vector3(1000, 1000, 1000);
                    smokeCount = 0;
                    (shipValue.smokePoint).backToList();
                }
            }
            else
            {
                // Cooldown ticks only for the player and only while not smoking, clamped at zero.
                if (shipValue.isPlayer && shipValue.smokingCD > 0)
                {
                    shipValue.smokingCD -= Time.deltaTime;

                    if (shipValue.smokingCD <= 0)
                    {
                        shipValue.smokingCD = 0;
                    }
                }
            }
        }

        if (shipData.type != HULLClASSIFICATION.CG)
            ShipMovement();

        if (shipValue.sunk)
        {
            if(smoke != null)
            {
                smoke.emissionRate = 0;
            }

            // A non-zero delay counts down once, then detaches meParticle so it stays behind as
            // the hull goes down.
            if (sunkDelay != 0)
            {
                sunkDelay -= Time.deltaTime;
                if (sunkDelay <= 0)
                {
                    if (meParticle != null)
                    {
                        meParticle.parent = null;
                    }
                    sunkDelay = 0;
                }
            }

            // Buoyancy is capped at maxDisplace × overFloatRate, so raising mass toward 0.1 ×
            // maxDisplace above that cap lets gravity win and the wreck sinks.
            if (m_rigi.mass < shipData.shipData[0].maxDisplace * (shipData.shipData[0].overFloatRate + 0.1f))
            {
                m_rigi.mass += (shipData.shipData[0].maxDisplace * (shipData.shipData[0].overFloatRate + 0.1f) - shipValue.displacement) * 0.2f * Time.deltaTime;
            }
        }
        else
        {
            // Starts the one-second timer only when it is idle, so hits that follow within that
            // second do not restart it.
            if (lastHP != shipValue.hp)
            {
                if (timer == 0)
                {
                    timer = 1f;
                }
            }

            if(smoke != null)
            {
                // Damage smoke shows below 35% HP, but only while the hull is above y = -0.5.
                if ((float)shipValue.hp/(float)shipData.maxHp < 0.35f)
                {
                    if (transform.position.y > -0.5f)
                    {
                        smoke.emissionRate = 3;
                        if (!smoke.isPlaying)
                        {
                            smoke.Play();
                        }
                    }
                    else
                    {
                        smoke.emissionRate = 0;
                    }
                }
                else
                {
                    smoke.emissionRate = 0;
                }
            }

            if (timer != 0)
            {
                timer -= Time.deltaTime;
            }

            if (timer < 0)
            {
                timer = 0;
                lastHP = shipValue.hp;
            }
        }

        QUpdate();
    }

    /// <summary>
    /// Runs only for submarines that have not sunk: it steps currentDepth toward a target depth and
    /// updates dive time.
    /// </summary>
    private void QUpdate()
    {
        if(m_rigi == null)
        {
            return;
        }

        if (!shipValue.sunk)
        {
            if (shipData.type == HULLClASSIFICATION.SS)
            {
                // With no dive time left the depth request is forced to 0, which surfaces the
                // boat.
                if (shipValue.diveTime <= 0)
                {
                    shipValue.depth = 0f;
                }
                shipValue.depth = Mathf.Clamp01(shipValue.depth);
                if (!shipValue.syncPosB)
                {
                    // Depth 0..1 maps to initDepth - 200 × depth, with 0 meaning the surface.
                    // Example: depth 0.5 and initDepth -5 give -105.
                    targetDepth = shipValue.depth == 0 ? 0 : shipValue.depth * 200f * -1f + shipData.subData[0].initDepth;

                    if (currentDepth.y > targetDepth)
                    {

                        // Moves at diveSpeed per second and snaps onto the target, so it never
                        // overshoots; the hydroplanes tilt to 15 when descending and -15 when
                        // rising.
                        currentDepth.y -= shipData.subData[0].diveSpeed * Time.deltaTime;
                        if (currentDepth.y < targetDepth)
                        {
                            currentDepth.y = targetDepth;
                        }

                        HydroplaneControl(15);
                    }
                    else if (currentDepth.y < targetDepth)
                    {
                        currentDepth.y += shipData.subData[0].diveSpeed * Time.deltaTime;
                        if (currentDepth.y > targetDepth)
                        {
                            currentDepth.y = targetDepth;
                        }

                        HydroplaneControl(-15);
                    }
                    else
                    {
                        HydroplaneControl(0);
                    }

                    if (currentDepth.y != m_rigi.position.y)
                    {
                        // 1 + cos((y / maxDepth × 90 + 90)°) goes from 1 at the surface to 0 at
                        // maxDepth. Example: maxSpeed 30, uwMaxSpeed 10, half depth give 20 ×
                        // 0.293 + 10 ≈ 15.9.
                        _useMaxSpeed = Mathf.Clamp((maxSpeed - shipData.subData[0].uwMaxSpeed) * (1 - Mathf.Cos((currentDepth.y / shipData.subData[0].maxDepth * 90f + 90f) * Mathf.Deg2Rad) * -1) + shipData.subData[0].uwMaxSpeed, 0f, maxSpeed);

                    }
                }
                else
                {
                    // Network sync takes the received height directly and adopts it as the new
                    // target, skipping the gradual dive.
                    m_rigi.position = new Vector3(m_rigi.position.x, shipValue.posY, m_rigi.position.z);

                    if (currentDepth.y != m_rigi.position.y)
                    {
                        _useMaxSpeed = Mathf.Clamp((maxSpeed - shipData.subData[0].uwMaxSpeed) * (1 - Mathf.Cos((currentDepth.y / shipData.subData[0].maxDepth * 90f + 90f) * Mathf.Deg2Rad) * -1) + shipData.subData[0].uwMaxSpeed, 0f, maxSpeed);
                    }

                    targetDepth = m_rigi.position.y;
                    shipValue.syncPosB = false;
                }

                // Above periscopeDepth dive time drains at 0.75 × dtUse per second (10 s uses 7.5
                // when dtUse is 1); deeper it drains at dtUse. Surfaced, it refills at 1 per
                // second up to diveDuration.
                shipValue.diving = m_rigi.position.y < shipData.subData[0].diveDepth;
                if (shipValue.diving)
                {
                    if (m_rigi.position.y > shipData.subData[0].periscopeDepth)
                    {
                        shipValue.diveTime -= 0.75f * dtUse * Time.deltaTime;
                    }
                    else
                    {
                        shipValue.diveTime -= dtUse * Time.deltaTime;
                    }
                }
                else
                {
                    if (shipValue.diveTime < shipData.subData[0].diveDuration)
                    {
                        shipValue.diveTime += Time.deltaTime;
                        if (shipValue.diveTime > shipData.subData[0].diveDuration)
                        {
                            shipValue.diveTime = shipData.subData[0].diveDuration;
                        }
                    }
                }
            }
        }
    }

    void LateUpdate()
    {
        if (shipValue != null)					//sound play reset
            shipValue.audioPlayed = 0;			//每次偵測要播出後設置為0,代表此時沒有播放
    }

    /// <summary>
    /// 檢查此物件是否可以被Cam看到
    /// </summary>
    private bool CheckObjectVisible()
    {
        bool _result = false;

        if (shipValue.IsInskillForDistancedetectionPlay || shipValue.IsInStrongPoint)//技能魚雷視野範圍裡或特殊區域裡一律顯示
        {
            return true;
        }

        // Renderer.isVisible is true when any camera renders the renderer, so one visible body
        // part is enough.
        for (int i = 0; i < shipValue.shipElements.ShipBodyRenderers.Length; i++)
        {
            if (shipValue.shipElements.ShipBodyRenderers[i].isVisible)
            {
                _result = true;
                break;
            }
        }

        return _result;
    }

    void ShipMovement()
    {
        // Cached every step for CheckSeaHeight and other readers, even when the rigidbody is
        // missing or has not moved.
        shipValue.ShipForward = this.transform.forward;
        shipValue.ShipRot = this.transform.eulerAngles;
        shipValue.ToWorld = this.transform.localToWorldMatrix;
		shipValue.isShipVisible = CheckObjectVisible();

        if (m_rigi == null)
            return;

		// Exact equality with the last position skips all forces for this step; the zero vector is
		// excluded so the very first step always runs.
		if(_lastRigidPos == m_rigi.position && _lastRigidPos != Vector3.zero)
		{
			return;
		}

		_lastRigidPos = m_rigi.position;

        Quaternion rotation;
        float shipTurningAngle = 0f;

        float maxPow = 0f;
        // Forward throttle scales by the live cap; reverse scales by the absolute reverse cap,
        // with 1 used when it is zero.
        if (shipValue.objectSpeed >= 0)
        {
            maxPow = MeyChangeMaxSpeed;
        }
        else
        {
            maxPow = Mathf.Abs((_useMinSpeed == 0) ? 1 : _useMinSpeed);
        }

		shipValue.turnAngle = Mathf.Clamp(shipValue.turnAngle, -1f, 1f);

        if (!shipValue.sunk)
            shipValue.objectSpeed = Mathf.Clamp(shipValue.objectSpeed, -1f, 1f);
        else
            shipValue.objectSpeed = 0f;

        // Target speed = throttle × maxPower × cap: 0.5 × 1 × 30 gives 15, and DampSpeed
        // approaches it at useAcce or useDece.
        moveSpeed = DampSpeed(moveSpeed, shipValue.objectSpeed * maxPower * maxPow);
		// Closes a fraction useTurnLag × dt × 0.1 of the gap each step: lag 10 at dt 0.02 closes
		// 2%.
		turningAngle += (shipValue.turnAngle - turningAngle) * useTurnLag * Time.fixedDeltaTime*0.1f;

        // Mode 10 moves kinematically: it rotates the body directly and slides it along its
        // heading at moveSpeed × 0.26 per second.
        if (Wars_Values.gameMode == 10)
        {
            if (moveSpeed != 0)
            {
                // The speed ratio maps onto a sine over 0..110°, so turning peaks at about 82% of
                // the cap and eases off to sin 110° ≈ 0.94 at full speed; the sign of moveSpeed
                // reverses steering when going astern.
                shipTurningAngle = TurningForce(moveSpeed, MeyChangeMaxSpeed, 110f, 0f) * turningAngle * _maxTurnAngle / 9f * Time.fixedDeltaTime * (moveSpeed / Mathf.Abs(moveSpeed));
            }

            if (!shipValue.sunk)
            {
                rotation = Quaternion.Euler(new Vector3(0f, m_rigi.rotation.eulerAngles.y + shipTurningAngle, 0f));
            }
            else
            {
                rotation = Quaternion.Euler(new Vector3(m_rigi.rotation.eulerAngles.x, m_rigi.rotation.eulerAngles.y + shipTurningAngle, m_rigi.rotation.eulerAngles.z));
            }

            m_rigi.rotation = rotation;
            m_rigi.MovePosition(transform.position + moveSpeed * transform.forward * 1.3f / 5f * Time.fixedDeltaTime);
        }
        else
        {
            if (moveSpeed != 0)
            {
                shipTurningAngle = TurningForce(moveSpeed, MeyChangeMaxSpeed, 110f, 0f) * turningAngle * _maxTurnAngle / 9f * -1;
            }

            // Thrust direction: the local forward turned by the steering angle, then moved to
            // world space.
            Vector3 temp = new Vector3(Mathf.Sin(shipTurningAngle * Mathf.Deg2Rad), 0, Mathf.Cos(shipTurningAngle * Mathf.Deg2Rad));
            if (temp != Vector3.zero)
                temp = transform.TransformDirection(temp);
            else
                temp = new Vector3(this.transform.forward.x, 0, this.transform.forward.z);

			// _tally walks forceHeight in the order SetShipEnable filled it (ac propellers, then
			// cw propellers), so those two arrays must keep that order.
			int _tally = 0;
			if(_toTotalLength>0)
			{
				if(shipValue.shipElements.acPropellers != null)
				for (int l = 0; l < shipValue.shipElements.acPropellers.Length; l++)
	            {
					if(!forceHeight[_tally])
						m_rigi.AddForceAtPosition(moveSpeed * temp * speedPara, shipValue.shipElements.acPropellers[l].position);
					_tally ++;
	            }
				if(shipValue.shipElements.cwPropellers != null)
				for (int l = 0; l < shipValue.shipElements.cwPropellers.Length; l++)
	            {
	                if(!forceHeight[_tally])
						m_rigi.AddForceAtPosition(moveSpeed * temp * speedPara, shipValue.shipElements.cwPropellers[l].position);
					_tally ++;
	            }
			}
			else
			{
				// The no-propeller path pushes from 20 units astern, using forceHeight[0].
				if(!forceHeight[_tally])
					m_rigi.AddForceAtPosition(moveSpeed * 1.3f/5f*m_rigi.mass*m_rigi.drag/Mathf.Clamp01((50-m_rigi.drag)/50) * temp, transform.position + transform.forward * -20f);
			}

            // 0 when moving along the heading and 1 when sliding sideways.
            float pwer = 1 - Mathf.Abs(Vector3.Dot(transform.forward, m_rigi.velocity.normalized));

			_angleDiff = m_rigi.angularVelocity.y/Time.fixedDeltaTime/5f;

			Vector2 tempVelocity = new Vector2(m_rigi.velocity.x, m_rigi.velocity.z);
			float _speedScalar = tempVelocity.magnitude;

			// Rotates horizontal velocity toward the heading while keeping its magnitude; sideways
			// slip is corrected faster when pwer and _dynamicEffect are high.
			tempVelocity = Vector2.Lerp(tempVelocity, new Vector2(transform.forward.x, transform.forward.z)*_speedScalar*Mathf.Sign(moveSpeed), pwer*_dynamicEffect*Time.fixedDeltaTime);

			m_rigi.velocity = new Vector3(tempVelocity.x, m_rigi.velocity.y, tempVelocity.y);

			Vector3 _forcePower = m_rigi.velocity.normalized;
			_forcePower.y = 0f;

			// Drag against the motion grows with the sideways fraction and with speed relative to
			// maxSpeed (velocity / 0.26 turns world speed back into ship units).
			m_rigi.AddForce(_forcePower*_turnnigResist*(_speedScalar/0.26f/shipData.maxSpeed)*pwer*-1f*m_rigi.mass);

            for (int j = 0; j < floatPointWorld.Length; j++)
            {
                if (floatPointWorld[j].y < seaHeight[j])
                {
                    // Lift per submerged point = effective displacement × depth below the local
                    // sea height × g / 6, capped per point. Flooding removes at most half the
                    // displacement, shared by the torpedo hit count (0 counts as 1). Example:
                    // displacement 2000 with no flooding, 0.5 deep, gives 2000 × 0.5 × 9.81 / 6 ≈
                    // 1635.
                    m_rigi.AddForceAtPosition(Vector3.up * Mathf.Clamp((shipValue.displacement - Mathf.Min(shipValue.displacement * 3f * shipValue.FloodingDamage / shipValue.MaxHP * shipValue.floatPower[j] / (shipValue.TorpHits == 0 ? 1 : shipValue.TorpHits), shipValue.displacement * 0.5f)) * (seaHeight[j] - floatPointWorld[j].y), 0f, shipData.shipData[0].maxDisplace * shipData.shipData[0].overFloatRate) * Physics.gravity.y * -1f / floatPoints.Length, this.floatPointWorld[j], ForceMode.Force);
                }
            }
        }

        // Per-axis damping in local space: waterDrag 5 keeps (50 - 5) / 50 = 90% of the spin each
        // step.
        Vector3 angularTransVel = transform.InverseTransformDirection(m_rigi.angularVelocity);
        angularTransVel = new Vector3(angularTransVel.x * ((50f - shipData.shipData[0].waterDrag.x) / 50f), angularTransVel.y * ((50f - shipData.shipData[0].waterDrag.y) / 50f), angularTransVel.z * ((50f - shipData.shipData[0].waterDrag.z) / 50f));
        m_rigi.angularVelocity = transform.TransformDirection(angularTransVel);
        m_rigi.velocity = new Vector3(m_rigi.velocity.x, m_rigi.velocity.y * ((50f - shipData.shipData[0].heightDrag) / 50f), m_rigi.velocity.z);
        if (!shipValue.sunk)
        {
            if (Wars_Values.gameMode == 10)
            {
                // In mode 10, surface hulls are pinned at y = 0 and submarines may not rise above
                // it.
                if (shipData.type != HULLClASSIFICATION.CG && shipData.type != HULLClASSIFICATION.SS)
                {
                    m_rigi.position = new Vector3(m_rigi.position.x, 0, m_rigi.position.z);
                }
                else if (shipData.type == HULLClASSIFICATION.SS)
                {
                    if (m_rigi.position.y > 0)
                        m_rigi.position = new Vector3(m_rigi.position.x, 0, m_rigi.position.z);
                }
            }

            // Propeller spin and rudder angles are visual only and are updated just for the
            // player's ship; at full throttle the propellers turn 700° per second, in opposite
            // directions.
            if (shipValue.isPlayer)
            {
                if (shipValue.shipElements.acPropellers != null)
                {
                    for (int j = 0; j < shipValue.shipElements.acPropellers.Length; j++)
                    {
                        shipValue.shipElements.acPropellers[j].Rotate(0f, 0f, ((shipValue.objectSpeed * maxPower) * 700f) * Time.fixedDeltaTime);
                    }
                }

                if (shipValue.shipElements.cwPropellers != null)
                {
                    for (int j = 0; j < shipValue.shipElements.cwPropellers.Length; j++)
                    {
                        shipValue.shipElements.cwPropellers[j].Rotate(0f, 0f, ((shipValue.objectSpeed * maxPower) * -700f) * Time.fixedDeltaTime);
                    }
                }

                if (shipValue.shipElements.rudders != null)
                {
                    for (int j = 0; j < shipValue.shipElements.rudders.Length; j++)
                    {
                        shipValue.shipElements.rudders[j].localEulerAngles = new Vector3(0, 35f * shipValue.turnAngle * -1f, 0);
                    }
                }
            }
        }
        // Horizontal speed converted back to ship units by dividing by 0.26.
        shipValue.trueSpeed = new Vector3(m_rigi.velocity.x, 0f, m_rigi.velocity.z).magnitude / 0.26f;
        shipValue.trueTurn = turningAngle;
        shipValue.trueTurnAngle = m_rigi.angularVelocity.y;

        // A pending network snapshot overrides physics: position and yaw snap to the received
        // values, surface hulls keep their current height, and the caches are refreshed before the
        // flag clears.
        if (shipValue.syncPosA)
        {
            if (shipData.type != HULLClASSIFICATION.SS)
                m_rigi.position = new UnityEngine.Vector3(shipValue.posX, shipValue.transform.position.y, shipValue.posZ);
            else
                m_rigi.position = new UnityEngine.Vector3(shipValue.posX, shipValue.posY, shipValue.posZ);
            rotation = Quaternion.Euler(new Vector3(shipValue.transform.eulerAngles.x, shipValue.rotY, shipValue.transform.eulerAngles.z));
            m_rigi.rotation = rotation;

            transform.position = m_rigi.position;
            transform.eulerAngles = new Vector3(shipValue.transform.eulerAngles.x, shipValue.rotY, shipValue.transform.eulerAngles.z);

            shipValue.ShipForward = this.transform.forward;
            shipValue.ShipRot = this.transform.eulerAngles;
            shipValue.ShipPosition = transform.position;
            shipValue.ToWorld = this.transform.localToWorldMatrix;
            shipValue.syncPosA = false;
        }

        if (!shipValue.sunk)
		{
			// Euler angles are wrapped into -180..180 before clamping: 280° becomes -80°, which
			// clamps to -75°.
			_filpZ = transform.eulerAngles.z;

			if(_filpZ >= 180f)
			{
				_filpZ -= 360f;
			} 
			else if(_filpZ <= -180f)
			{
				_filpZ += 360f;
			}

			// Roll is limited to ±75° and pitch to ±20°, and the clamped pose is written to the
			// rigidbody as well.
			if(Mathf.Abs(_filpZ) > 75f)
			{
				transform.eulerAngles = new Vector3(shipValue.transform.eulerAngles.x, shipValue.transform.eulerAngles.y, 75f * Mathf.Sign(_filpZ));

				rotation = Quaternion.Euler(transform.eulerAngles);
            	m_rigi.rotation = rotation;
			}

			_filpZ = transform.eulerAngles.x;

			if(_filpZ >= 180f)
			{
				_filpZ -= 360f;
			} 
			else if(_filpZ <= -180f)
			{
				_filpZ += 360f;
			}

			if(Mathf.Abs(_filpZ) > 20f)
			{
				transform.eulerAngles = new Vector3(20f * Mathf.Sign(_filpZ), shipValue.transform.eulerAngles.y, shipValue.transform.eulerAngles.z);

				rotation = Quaternion.Euler(transform.eulerAngles);
            	m_rigi.rotation = rotation;
			}
	
			// Keeps the hull within half a unit of the wave band around waveHeight.
			if(m_rigi.position.y > OceanControlSystem.waveHeight + OceanControlSystem.waveAmplitude + 0.5f)
			{
				m_rigi.position = new Vector3(m_rigi.position.x, OceanControlSystem.waveHeight + OceanControlSystem.waveAmplitude + 0.5f, m_rigi.position.z);
			}
			else if(m_rigi.position.y < OceanControlSystem.waveHeight - OceanControlSystem.waveAmplitude - 0.5f)
			{
				m_rigi.position = new Vector3(m_rigi.position.x, OceanControlSystem.waveHeight - OceanControlSystem.waveAmplitude - 0.5f, m_rigi.position.z);
			}
		}

        if (shipValue.shipElements.surfacePartS != null && shipValue.shipElements.surfacePartS.Length > 0)
        {
            for (int i = 0; i < shipValue.shipElements.surfacePartS.Length; i++)
            {
                if (shipValue.shipElements.surfacePartS[i] != null)
                {
                    // Surface spray emits only while its part is within 0.5 of y = 0.
                    if (shipValue.shipElements.surfacePartS[i].transform.position.y > -0.5f)
                    {
                        if (shipValue.shipElements.surfacePartS[i].transform.position.y < 0.5f)
                        {
                            shipValue.shipElements.surfacePartS[i].enableEmission = true;
                        }
                        else
                        {
                            shipValue.shipElements.surfacePartS[i].enableEmission = false;
                        }
                    }
                    else
                    {
                        shipValue.shipElements.surfacePartS[i].enableEmission = false;
                    }
                }
            }
        }

        if (shipValue.shipElements.shipSteam != null)
        {
            for (int i = 0; i < shipValue.shipElements.shipSteam.Length; i++)
            {
                if (!shipValue.sunk)
                {
                    if (!shipValue.smoking)
                    {
                        // Steam emission, speed, lifetime and alpha all grow with the absolute
                        // throttle, so going astern also raises them.
                        shipValue.shipElements.shipSteam[i].wParticles.emissionRate = shipValue.shipElements.shipSteam[i].minEmit + Mathf.Abs(shipValue.objectSpeed) * shipValue.shipElements.shipSteam[i].emitDiff;
                        shipValue.shipElements.shipSteam[i].wParticles.startSpeed = shipValue.shipElements.shipSteam[i].minSpeed + Mathf.Abs(shipValue.objectSpeed) * shipValue.shipElements.shipSteam[i].speedDiff;
                        shipValue.shipElements.shipSteam[i].wParticles.startLifetime = shipValue.shipElements.shipSteam[i].minLife + Mathf.Abs(shipValue.objectSpeed) * shipValue.shipElements.shipSteam[i].liftDiff;
                        shipValue.shipElements.shipSteam[i].wParticles.startColor = new Color(shipValue.shipElements.shipSteam[i].wParticles.startColor.r, shipValue.shipElements.shipSteam[i].wParticles.startColor.g, shipValue.shipElements.shipSteam[i].wParticles.startColor.b, (shipValue.shipElements.shipSteam[i].minTransparent + Mathf.Abs(shipValue.objectSpeed) * shipValue.shipElements.shipSteam[i].transDiff) / 255f);
                        shipValue.shipElements.shipSteam[i].wParticles.gravityModifier = 0.01f;
                    }
                    else
                    {
                        // While smoking, the first steam slot drives the smoke emitter's rate and
                        // lifetime from the throttle, and all steam is switched off.
                        if (i == 0)
                        {
                            shipValue.smokePoint.wParticles.emissionRate = (shipValue.smokePoint.minEmit + Mathf.Abs(shipValue.objectSpeed) * shipValue.smokePoint.emitDiff);
                            shipValue.smokePoint.wParticles.startLifetime = (shipValue.smokePoint.minLife + Mathf.Abs(shipValue.objectSpeed) * shipValue.smokePoint.liftDiff);
                        }
                        shipValue.shipElements.shipSteam[i].wParticles.emissionRate = 0;
                    }
                }
                else
                {
                    shipValue.shipElements.shipSteam[i].wParticles.emissionRate = 0;
                }
            }
        }
    }

    /// <summary>
    /// 潛艇縱向舵
    /// </summary>
    private void HydroplaneControl(float targetAngle)
    {
        // Only the player's hydroplanes move, at 20° per second toward the target, snapping onto
        // it.
        if (shipValue.shipElements.hydroplane == null)
        {
            return;
        }

        if (!shipValue.isPlayer)
        {
            return;
        }

        if (hydroValue == targetAngle)
        {
            return;
        }

        if (hydroValue < targetAngle)
        {
            hydroValue += 20 * Time.deltaTime;
            if (hydroValue > targetAngle)
            {
                hydroValue = targetAngle;
            }
        }
        else if (hydroValue > targetAngle)
        {
            hydroValue -= 20 * Time.deltaTime;
            if (hydroValue < targetAngle)
            {
                hydroValue = targetAngle;
            }
        }

        for (int i = 0; i < shipValue.shipElements.hydroplane.Length; i++)
        {
            shipValue.shipElements.hydroplane[i].localEulerAngles = new Vector3(hydroValue, 0, 0);
        }
    }

    /// <summary>
    /// Uses lastHP, which still trails hp by about a second, so a ship sunk from above 38% of the
    /// HP seen at enable counts as on fire. Example: 500 of 1000 gives 0.5 and a 5.5 s delay.
    /// </summary>
    public bool ShipSunkDamagePart()
    {
        sunkSpeed = 0.05f;

        bool haveFire = lastHP / (maxHP * 1.0f) > 0.38f ? true : false;

        sunkDelay = haveFire ? 5.5f : 0;

        return haveFire;
    }

    /// <summary>
    /// 沈沒物件照顯示動作
    /// </summary>
    private void SunkMotion()
    {
        if (m_rigi == null)
            return;

        sunkSpeed += 0.005f * Time.deltaTime;

        m_rigi.position = new Vector3(m_rigi.position.x, m_rigi.position.y - sunkSpeed * ((m_rigi.position.y < 0) ? 1 : 8) * Time.deltaTime, m_rigi.position.z);
        Quaternion _rotation = Quaternion.Euler(new Vector3(
            m_rigi.rotation.eulerAngles.x + (font ? 0.5f * Time.deltaTime : -0.5f * Time.deltaTime),
            m_rigi.rotation.eulerAngles.y,
            m_rigi.rotation.eulerAngles.z + (left ? 0.5f * Time.deltaTime : -0.5f * Time.deltaTime)));
        m_rigi.rotation = _rotation;

        if (m_rigi.position.y <= -20.5f)
        {
            enableShip = false;
        }
    }

    /// <summary>
    /// Steps toward the target without overshooting: useAcce 3.96 at a 0.02 step adds about 0.079
    /// per call. Time.deltaTime inside FixedUpdate returns the fixed step length.
    /// </summary>
    float DampSpeed(float speed, float tarSpeed)
    {
        if (tarSpeed > speed)
        {
            speed += useAcce * Time.deltaTime;
            if (speed > tarSpeed)
            {
                speed = tarSpeed;
            }
        }
        else if (tarSpeed < speed)
        {
            speed -= useDece * Time.deltaTime;
            if (speed < tarSpeed)
            {
                speed = tarSpeed;
            }
        }

        return speed;
    }

    /// <summary>
    /// Sine of the speed ratio mapped onto range degrees plus shiftValue; with range 110 it rises
    /// to 1 at 90° and then eases back.
    /// </summary>
    float TurningForce(float moveSpeed, float maxSpeed, float range, float shiftValue)
    {
        float tempValue = Mathf.Abs(moveSpeed / maxSpeed);
        return Mathf.Sin((tempValue * range + shiftValue) * Mathf.Deg2Rad);

    }

	public void CalculateCameraDistance()
	{
		// Horizontal distance only, in the units of Wars_Values.DistanceRate; hidden ships keep
		// their last value.
		if(shipValue.isShipVisible)
		{
            _calCamPos.x = BattleCamera.CameraFocusPoint.x;
            _calCamPos.y = BattleCamera.CameraFocusPoint.z;

            _calShipPos.x = shipValue.ShipPosition.x;
            _calShipPos.y = shipValue.ShipPosition.z;

            shipValue.CameraDistance = Vector2.Distance(_calCamPos, _calShipPos) / Wars_Values.DistanceRate;
		}
	}

    public void ResetPosition()
    {
        shipValue.ShipForward = this.transform.forward;
        shipValue.ShipRot = this.transform.eulerAngles;
        shipValue.ShipPosition = this.transform.position;
        shipValue.ToWorld = this.transform.localToWorldMatrix;
        CheckSeaHeight();
    }

	/// <summary>
	/// Reads the cached ToWorld matrix instead of the transform; ResetPosition calls it directly,
	/// and it is also registered with BattleMultiThread.
	/// </summary>
	public void CheckSeaHeight()
	{
		if(!this.enableShip)
			return;

		CalculateCameraDistance();

        {
            for (int i = 0; i < seaHeight.Length; i++)
            {
                // During a turn, side points with x opposite in sign to _angleDiff are sampled
                // higher, by |_angleDiff| × speed ratio × _tiltPower. That lowers their depth and
                // lift, so the hull heels.
                if (Mathf.Abs(floatPoints[i].x) >= 0.1f && (floatPoints[i].x) * _angleDiff < 0)
                {
                    floatPointWorld[i] = shipValue.ToWorld.MultiplyPoint3x4(floatPoints[i] + Vector3.up * Mathf.Abs(_angleDiff) * (moveSpeed / shipData.maxSpeed) * _tiltPower);
                }
                else
                {
                    floatPointWorld[i] = shipValue.ToWorld.MultiplyPoint3x4(floatPoints[i]);
                }
                // The sampled surface is offset by waterLine + 1, which sets how deep the hull
                // floats.
                seaHeight[i] = OceanControlSystem.GetSeaHeight(floatPointWorld[i]) + (shipData.shipData[0].waterLine + 1f);

                if (shipData.type == HULLClASSIFICATION.SS)
                {
                    // A submarine's buoyancy surface is capped at its current dive depth, so the
                    // lift holds it at that depth.
                    if (seaHeight[i] - (shipData.shipData[0].waterLine + 1f) > currentDepth.y)
                    {
                        seaHeight[i] = currentDepth.y + (shipData.shipData[0].waterLine + 1f);
                    }
                }
            }

            for (int i = 0; i < forcePoint.Length; i++)
            {
                worldPos = shipValue.ToWorld.MultiplyPoint3x4(forcePoint[i]);
                // True when the thrust point is at or above the water, which turns that
                // propeller's thrust off in ShipMovement.
                forceHeight[i] = OceanControlSystem.GetSeaHeight(worldPos) <= worldPos.y;
            }
        }
	}

    public void OnCollisionEnter(Collision c)
    {
        #region 引導NPC
        // For the player's ship, touching a named block, another ship or LAND_2 stops the
        // minimap's auto-navigation.
        if (shipValue == NFLSceneManager.player)
        {
            bool isNearBy = false;
            if (c.transform.gameObject.name.Equals("Blocks (1)") ||
                c.transform.gameObject.name.Equals("Blocks (2)") ||
                c.transform.gameObject.name.Equals("Blocks (3)") ||
                c.transform.gameObject.name.Equals("Blocks (4)"))
            {
                isNearBy = true;
            }
            else if (c.transform.gameObject.layer == (int)MeshLayer.SHIP ||
                     c.transform.gameObject.layer == (int)MeshLayer.LAND_2)
            {
                isNearBy = true;
            }

            if (isNearBy)
            {
                if (UIManager.ins != null && UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel") != null)
                {
                    UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel").StopAutoNavigation();
                }
            }
        }
        #endregion

        // From here on only contacts with live enemy ships are reported, with hit-part codes for
        // both colliders.
        if (c.transform.gameObject.layer != (int)MeshLayer.SHIP && c.transform.gameObject.layer != (int)MeshLayer.SHIP_2)
        {
            return;
        }

        if (TimeSystem.Instance == null)
        {
            return;
        }
        if (c.contacts.Length < 1)
            return;

        // The ship component is looked up on the root of the other collider's hierarchy.
        Wars_ShipLocalValue otherShip = c.contacts[0].otherCollider.gameObject.transform.root.GetComponent<Wars_ShipLocalValue>();

        if (otherShip == null)
        {
            return;
        }
        if (otherShip.sunk)
        {
            return;
        }
        if (otherShip.playerTeam == shipValue.playerTeam)
        {
            return;
        }

        Wars_SceneManage.ShipCollisionDetected(shipValue, otherShip, CheckHitPart(c.contacts[0].thisCollider.gameObject.name), CheckHitPart(c.contacts[0].otherCollider.gameObject.name));
    }

    public void OnCollisionStay(Collision c)
    {
        if (c.transform.gameObject.layer == (int)MeshLayer.SHIP || c.transform.gameObject.layer == (int)MeshLayer.LAND || c.transform.gameObject.layer == (int)MeshLayer.SHIP_2)
        {
            return;
        }

        // Slows contact with non-ship, non-land layers by how head-on it is: a normal-to-backward
        // dot of 0.5 or less has no effect and 1 removes 35% per step; 0.75 removes 17.5%.
        moveSpeed *= 1 - 0.35f * Mathf.Clamp01((Vector3.Dot(c.contacts[0].normal, this.transform.forward * -1) - 0.5f) * 2);
    }

    void OnTriggerStay(Collider collider)
    {
        if (shipValue == NFLSceneManager.player)
        {
            // Reaching the destination marker zeroes the throttle and syncs the UI slider to
            // match.
            if (collider.name == "TargetPonter")
            {
                shipValue.objectSpeed = 0;

                if (UIManager.ins != null && UIManager.ins.GetCompByName<SpeedControl>("SpeedControl") != null)
                {
                    UIManager.ins.GetCompByName<SpeedControl>("SpeedControl").SetSpeedSliderValue();
                }
            }

            // Crawling at speed 2 or less inside any trigger also ends auto-navigation.
            if (Mathf.Abs(moveSpeed) <= 2)
            {
                if (UIManager.ins != null && UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel") != null)
                {
                    UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel").StopAutoNavigation();
                }
            }
        }
    }

    public int CheckHitPart(string targetname)
    {
        int _result = 0;

        // Returns 1 for MidHitBox, 2 for RearHitBox and 0 for any other name.
        if (targetname == "MidHitBox") { _result = 1; }
        if (targetname == "RearHitBox") { _result = 2; }

        return _result;
    }

    public float GetObjSpeedFromTargetSpeed(float targetSpeed)
    {
        // Forward targets become a fraction of the live cap; everything else becomes a negative
        // fraction of the reverse cap. Example: -5 with a cap of -10 gives -0.5.
        if (targetSpeed > 0.001f)
        {
            return targetSpeed / ((MeyChangeMaxSpeed) == 0 ? 1 : MeyChangeMaxSpeed);
        }
        else
        {
            return -Mathf.Abs(targetSpeed / ((_useMinSpeed) == 0 ? 1 : _useMinSpeed));
        }
    }

    public float GetEnginePower()
    {
        // Current speed as signed throttle, using the same divisors as GetObjSpeedFromTargetSpeed.
        return moveSpeed >= 0 ? moveSpeed / ((MeyChangeMaxSpeed) == 0 ? 1 : MeyChangeMaxSpeed) : moveSpeed / Mathf.Abs((_useMinSpeed == 0) ? 1 : _useMinSpeed);
    }

    public void SetShipOnFire(int part, int burnTime)
    {
        if (shipValue.shipElements.ShipFire == null || shipValue.shipElements.ShipFire.Length <= 0)
            return;

        // Wraps a non-negative part index into 0..2, then ignores it if the ship has fewer fire
        // slots than that.
        part %= 3;

        if (part >= shipValue.shipElements.ShipFire.Length)
            return;

        shipValue.shipElements.ShipFire[part].GetComponent<OnShipParticle>().Play(burnTime);
    }

    private GameObject FireParticle;

    public void CloseShipDebuff()
    {
        if (shipValue.shipElements.ShipFire == null || shipValue.shipElements.ShipFire.Length <= 0)
            return;
        // Stops only fire effects whose objects are active.
        for (int i = 0; i < shipValue.shipElements.ShipFire.Length; i++)
        {
            FireParticle = shipValue.shipElements.ShipFire[i];
            if (FireParticle.activeSelf)
            {
                FireParticle.GetComponent<OnShipParticle>().RevivedStopParticle();
            }
        }
    }

    /// <summary>
    /// Only sets the flag; FixedUpdate then drops smoke, stops steam and starts adding mass so the
    /// hull sinks.
    /// </summary>
    public void ForceShipSunk()
    {
        if (shipValue == null)
            return;

        shipValue.sunk = true;
    }
    #endregion
}
