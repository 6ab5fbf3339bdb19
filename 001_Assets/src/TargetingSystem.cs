/*
 * Keeps the battle's registry of lockable enemy ships and their screen markers, picks and holds a
 * locked target, and drives the lead-aim reticle and detection warnings for the local player.
 * Ships enter through RegistLockableTargetToSystem, which creates a marker and files each ship
 * under its team index in _ships; the auto-lock, touch-lock and sight checks all read _targets and
 * _ships. Update runs auto-locking on a throttle, FixedUpdate places the pre-aim reticle and
 * derives the aim-assist range, and LateUpdate moves the skill-detection and click-warning
 * effects. Message events and touch callbacks are subscribed in Awake and removed in OnDestroy,
 * and the static _ins gives other code the live instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TargetingSystem : MonoBehaviour {
	/// <summary>
	/// Static switches shared by every instance: USE_PREAIM gates the reticle in FixedUpdate,
	/// FULL_SIGHT and SelfLock must both be true for auto-lock in Update, and AIMING_ASSIST gates
	/// the assist range read by GetAssistRange.
	/// </summary>
	public static bool USE_PREAIM = true;
	public static bool FULL_SIGHT = true;
	public static bool SelfLock = true;
	public static bool AIMING_ASSIST = true;

	/// <summary>
	/// -1 means no finger is tracked. CheckMouseClick sets it, and it returns to -1 after a
	/// release, a 1 second timeout or a drag of 50 screen units.
	/// </summary>
	public int _touchID = -1;
	/// <summary>
	/// _touchTimer measures how long the tracked touch has lasted; checkTouchedTimer clears
	/// _touched after more than 1 second.
	/// </summary>
	public float _touchTimer, checkTouchedTimer;
	public int _touched;
	public float _touchDis;
	public Vector3 lastPos = Vector3.zero;

	public Transform MarkerParent;
	public TargetMarker markerObject;
	public PlaneTargetMarker planeMarkerObject;

	/// <summary>
	/// Indexed by (int)target.shipData.type during registration, so it needs an entry for every
	/// hull type value that can occur.
	/// </summary>
	public Sprite[] TargetShipHullIcon;

	public Image PreAim, PreAimLine;
	/// <summary>
	/// Shown when an enemy is tapped outside sight range and kept over that ship by SetClickWaring
	/// for up to m_AnimationTime seconds.
	/// </summary>
	public Animator ClickWoringEffect;
	/// <summary>
	/// Template that IsBeFind clones once per enemy; each clone is parented next to it.
	/// </summary>
	public Animator SkillWoringEffect;
	public float isV;
	public LODGroup testRen;
	public Vector3 TargetedPos = Vector3.zero;
	public bool IsTargetedArea;

	/// <summary>
	/// Cached from Camera.main in Awake; CheckShipIsBlockByMountin builds its viewport rays from
	/// this camera.
	/// </summary>
	public Camera cam;

	/// <summary>
	/// Change it through SetLockedTarget or CancelCurrentLock so the markers' detail display stays
	/// in step with the lock.
	/// </summary>
	public Wars_ShipLocalValue LockedTarget;
	/// <summary>
	/// Lazily filled cache of the enemy team. GetEnimyPlayerTargetList hands back the _ships list
	/// itself, so later registrations appear here without refetching.
	/// </summary>
	List<Wars_ShipLocalValue> EmyList = new List<Wars_ShipLocalValue>();

	public Dictionary<Wars_ShipLocalValue, TargetMarker> _targets;
	/// <summary>
	/// The team number is used directly as the index, so playerTeam must be 0 or 1.
	/// </summary>
	public List<Wars_ShipLocalValue>[] _ships;  //ships[0] is team1 & ships[1] is team2

	Color cor;

	//MonoBehavior

	void Awake() {
		// _ins is set first so the static helpers work for anything that runs after Awake.
		_ins = this;
		_targets = new Dictionary<Wars_ShipLocalValue, TargetMarker> ();
		_ships = new List<Wars_ShipLocalValue>[2];
		for (int i = 0; i < _ships.Length; i++) {
			_ships [i] = new List<Wars_ShipLocalValue> ();
		}

		// TouchInputSystem must exist before RegistTouchInput, which fetches it with GetComponent
		// and subscribes; without it the subscription would hit a null component.
		if (gameObject.GetComponent<TouchInputSystem>() == null) {
			gameObject.AddComponent<TouchInputSystem>();
		}
		RegistTouchInput ();

		if (gameObject.GetComponent<ControlStatus>() == null) {
			gameObject.AddComponent<ControlStatus>();
		}

		cam = Camera.main;
		// Each subscription has a RemoveEvent with the same delegate in OnDestroy, so no handler
		// stays bound to a destroyed object.
		MesgerEvent.AddEvent<int> (MesgerEvent.EventEnum.DistancedetectionPlay, this.CallDistancedetectionPlay);
		MesgerEvent.AddEvent<int> (MesgerEvent.EventEnum.DistancedetectionStop, this.CallDistancedetectionStop);
		MesgerEvent.AddEvent<SkillTrigger> (MesgerEvent.EventEnum.VeiwPercepSkillPlay, this.CallVeiwPercepSkillPlay);
		MesgerEvent.AddEvent<SkillTrigger> (MesgerEvent.EventEnum.VeiwPercepSkillIsCanPlay, this.CallVeiwPercepIsCanPlay);
		MesgerEvent.AddEvent<Wars_ShipLocalValue,bool>(MesgerEvent.EventEnum.StrongpointDistancedetection,this.CallStrongpointDistancedetection);
	}

	void OnDestroy() {
		// After this the static accessors that check _ins return their defaults;
		// CheckOwnIsBlockSmoke, CheckShipIsBlockByMountin, GetTarGetMarker and the SetIsOverRange
		// pair use _ins without a check and must only be called while an instance exists.
		_ins = null;
		UnRegistTouchInput ();
		_targets.Clear ();
		MesgerEvent.RemoveEvent<int> (MesgerEvent.EventEnum.DistancedetectionPlay, this.CallDistancedetectionPlay);
		MesgerEvent.RemoveEvent<int> (MesgerEvent.EventEnum.DistancedetectionStop, this.CallDistancedetectionStop);
		MesgerEvent.RemoveEvent<SkillTrigger> (MesgerEvent.EventEnum.VeiwPercepSkillPlay, this.CallVeiwPercepSkillPlay);
		MesgerEvent.RemoveEvent<SkillTrigger> (MesgerEvent.EventEnum.VeiwPercepSkillIsCanPlay, this.CallVeiwPercepIsCanPlay);
		MesgerEvent.RemoveEvent<Wars_ShipLocalValue,bool>(MesgerEvent.EventEnum.StrongpointDistancedetection,this.CallStrongpointDistancedetection);
		IsCallVeiwPercep = false;
		SkillBeFindShipList.Clear ();
		SkillNotBeFindShipList.Clear ();
		EmyList.Clear ();
	}

	void RegistTouchInput()
	{
		gameObject.GetComponent<TouchInputSystem> ().OnTouchDown += CheckMouseClick;
		gameObject.GetComponent<TouchInputSystem> ().OnTouchMove += CheckMouseMoved;
		gameObject.GetComponent<TouchInputSystem> ().OnTouchUp += MouseUpCheck;
	}

	void UnRegistTouchInput()
	{
		gameObject.GetComponent<TouchInputSystem> ().OnTouchDown -= CheckMouseClick;
		gameObject.GetComponent<TouchInputSystem> ().OnTouchMove -= CheckMouseMoved;
		gameObject.GetComponent<TouchInputSystem> ().OnTouchUp -= MouseUpCheck;
	}

	/// <summary>
	/// When the seat is the observer's, every enemy is flagged as inside the skill, which makes
	/// CheckInsideEffectiveRange return true and lets CheckShipIsBlockByMountin skip the mountain
	/// test. For any other seat, only the enemy with that seatID gets IsPlayDistancedetection,
	/// which IsBeFind and IsOutFind count as seen; the break assumes seat ids are unique.
	/// </summary>
	void CallDistancedetectionPlay(int setid)
	{
		if (NFLSceneManager.observer != null) {
			if (setid == NFLSceneManager.observer.seatID) {
				if (EmyList == null || EmyList.Count <= 0) {
					EmyList = GetEnimyPlayerTargetList ();
				}
				if (EmyList != null && EmyList.Count > 0) {
					for (int i = 0; i < EmyList.Count; i++) {
						EmyList [i].IsInskillForDistancedetectionPlay = true;
					}
				}
			} else {
				if (EmyList != null && EmyList.Count > 0) {
					for (int i = 0; i < EmyList.Count; i++) {
						if (EmyList [i].seatID == setid) {
							EmyList [i].IsPlayDistancedetection = true;
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Mirrors CallDistancedetectionPlay but compares against the player's seat. Once the flags are
	/// cleared, a visible locked ship that was in range only through the skill fails
	/// CheckInsideEffectiveRange and loses the lock.
	/// </summary>
	void CallDistancedetectionStop(int setid)
	{
		if (NFLSceneManager.player != null) {
			if (setid == NFLSceneManager.player.seatID) {
				if (EmyList == null || EmyList.Count <= 0) {
					EmyList = GetEnimyPlayerTargetList ();
				}
				if (EmyList != null && NFLSceneManager.player != null) {
					for (int i = 0; i < EmyList.Count; i++) {
						EmyList [i].IsInskillForDistancedetectionPlay = false;
					}
				}
			} else {
				if (EmyList != null && NFLSceneManager.player != null) {
					for (int i = 0; i < EmyList.Count; i++) {
						if (EmyList [i].seatID == setid) {
							EmyList [i].IsPlayDistancedetection = false;
							break;
						}
					}
				}
			}
			if (LockedTarget != null && LockedTarget.isShipVisible && !CheckInsideEffectiveRange (LockedTarget)) {
				SetLockedTarget (null);
			}
		}
	}

	/// <summary>
	/// Set by either skill event and cleared only in OnDestroy, so once set LateUpdate runs
	/// IsBeFind and IsOutFind on every frame.
	/// </summary>
	[SerializeField] bool IsCallVeiwPercep = false;
	void CallVeiwPercepSkillPlay(SkillTrigger SkillInfo)
	{
		IsCallVeiwPercep = true;
		VeiwPercepSkill = SkillInfo;
	}

	/// <summary>
	/// Does the same as CallVeiwPercepSkillPlay: stores the skill and turns on detection checks.
	/// </summary>
	void CallVeiwPercepIsCanPlay(SkillTrigger SkillInfo)
	{
		IsCallVeiwPercep = true;
		VeiwPercepSkill = SkillInfo;
	}

	/// <summary>
	/// Marks a registered ship as in or out of a strongpoint; when that ship is the observer's own,
	/// every enemy's IsCanLookStrongPoint is set to IsOpen, which CheckOwnIsBlockSmoke and IsBeFind
	/// use to bypass smoke and range.
	/// </summary>
	void CallStrongpointDistancedetection(Wars_ShipLocalValue shiplocal,bool IsOpen)
	{
		if (NFLSceneManager.observer != null) {
			if (IsOpen) {
				if (_targets.ContainsKey (shiplocal)) {
					shiplocal.IsInStrongPoint = true;
				}
				if (shiplocal.seatID == NFLSceneManager.observer.seatID) {
					if (EmyList == null || EmyList.Count <= 0) {
						EmyList = GetEnimyPlayerTargetList ();
					}
					if (EmyList != null && EmyList.Count > 0) {
						for (int i = 0; i < EmyList.Count; i++) {
							EmyList [i].IsCanLookStrongPoint = true;
						}
					}
				}
			} else {
				if (_targets.ContainsKey (shiplocal)) {
					shiplocal.IsInStrongPoint = false;
				}
				if (shiplocal.seatID == NFLSceneManager.observer.seatID) {
					if (EmyList == null || EmyList.Count <= 0) {
						EmyList = GetEnimyPlayerTargetList ();
					}
					if (EmyList != null && EmyList.Count >0) {
						for (int i = 0; i < EmyList.Count; i++) {
                            EmyList [i].IsCanLookStrongPoint = false;
                        }
                    }
                }
			}
		}
	}

	/// <summary>
	/// Runs until some enemy detects the player. An enemy counts as detecting when it is
	/// markerable, no team smoke lies between it and the observer, and either a detection flag is
	/// set or the player is within its own sight. Distance is measured on the x-z plane and divided
	/// by DistanceRate: with EffectiveSightRange 10, Conceal 0.5 and AbsoluteSight 3 the limit is
	/// max(10 × 1.0, 3) = 10, so a scaled distance of 8 counts as found.
	/// </summary>
	void IsBeFind(SkillTrigger SkillInfo)
	{
		if (IsBefound) {
			return;
		}
		if (EmyList == null || EmyList.Count <= 0) {
			EmyList = GetEnimyPlayerTargetList ();
		}
		for (int i = 0; i < EmyList.Count; i++) {
			Wars_ShipLocalValue enemy = EmyList [i];
			if (enemy == null) {
				continue;
			}
			if (!SkillBeFindEffectDic.ContainsKey (enemy)) {
				Animator effect = Instantiate<Animator> (SkillWoringEffect);
				effect.transform.parent = SkillWoringEffect.transform.parent;
				effect.transform.localScale = Vector3.one;
				SkillBeFindEffectDic.Add (enemy, effect);
			}

			bool isFound = false;
			if (NFLSceneManager.player != null && enemy.IsMarkerableByPlayer && !CheckOwnIsBlockSmoke (enemy)) {
				if (enemy.IsPlayDistancedetection || enemy.IsCanLookStrongPoint) {
					isFound = true;
				} else {
					Vector2 playerPos = new Vector2 (NFLSceneManager.player.transform.position.x, NFLSceneManager.player.transform.position.z);
					Vector2 enemyPos = new Vector2 (enemy.transform.position.x, enemy.transform.position.z);
					isFound = CheckEffectiveRangeBetweenTargets (enemy, Vector2.Distance (playerPos, enemyPos) / Wars_Values.DistanceRate, NFLSceneManager.observer.Conceal);
				}
			}

			if (isFound) {
				// The loop keeps going after IsBefound is set, so each enemy found in this pass
				// sends its own Req_UseSkill.
				IsBefound = true;
				MsgClass.Req_UseSkill req = new MsgClass.Req_UseSkill ();
				req.seatID = NFLSceneManager.player.seatID;
				req.skillID = SkillInfo.SkillInfo.ID;
				NetManager.Send (req, CToSEventCode.Req_UseSkill, null);
				// The found and not-found lists are kept disjoint: an enemy is added to one and
				// removed from the other.
				if (!SkillBeFindShipList.Contains (enemy)) {
					SkillBeFindShipList.Add (enemy);
				}
				SkillNotBeFindShipList.Remove (enemy);
			} else {
				SkillBeFindShipList.Remove (enemy);
				if (!SkillNotBeFindShipList.Contains (enemy)) {
					SkillNotBeFindShipList.Add (enemy);
				}
			}
		}
	}

	/// <summary>
	/// After a detection, keeps sorting enemies into seen and unseen each frame. When every enemy
	/// is unseen (for example 3 enemies, lostCount 3), IsBefound resets so IsBeFind can detect and
	/// request again; an empty list never resets it.
	/// </summary>
	void IsOutFind()
	{
		if (!IsBefound || NFLSceneManager.player == null) {
			return;
		}
		if (EmyList == null || EmyList.Count <= 0) {
			EmyList = GetEnimyPlayerTargetList ();
		}
		int lostCount = 0;
		for (int i = 0; i < EmyList.Count; i++) {
			Wars_ShipLocalValue enemy = EmyList [i];
			bool isSeen = false;
			if (enemy.IsMarkerableByPlayer && !CheckOwnIsBlockSmoke (enemy)) {
				if (enemy.IsPlayDistancedetection || enemy.IsCanLookStrongPoint) {
					isSeen = true;
				} else {
					Vector2 playerPos = new Vector2 (NFLSceneManager.player.transform.position.x, NFLSceneManager.player.transform.position.z);
					Vector2 enemyPos = new Vector2 (enemy.transform.position.x, enemy.transform.position.z);
					isSeen = CheckEffectiveRangeBetweenTargets (enemy, Vector2.Distance (playerPos, enemyPos) / Wars_Values.DistanceRate, NFLSceneManager.observer.Conceal);
				}
			}

			if (isSeen) {
				if (!SkillBeFindShipList.Contains (enemy)) {
					SkillBeFindShipList.Add (enemy);
				}
				SkillNotBeFindShipList.Remove (enemy);
			} else {
				SkillBeFindShipList.Remove (enemy);
				if (!SkillNotBeFindShipList.Contains (enemy)) {
					SkillNotBeFindShipList.Add (enemy);
				}
				lostCount++;
			}
		}
		if (lostCount >= EmyList.Count && EmyList.Count > 0) {
			IsBefound = false;
		}
	}

	/// <summary>
	/// _checkLockerTime throttles auto-lock to one pass per 0.5 s; _aimAssistRange of -1 means no
	/// assist; _autoLockTarget is the current auto-lock transform that the scoring in
	/// AutoLockTarget favours.
	/// </summary>
	float _checkLockerTime = 0f;
	float _assistRate;
	float _aimAssistRange = -1;
    Transform _autoLockTarget = null;

	/// <summary>
	/// Set when the gun reports a negative flight time; the reticle then stays parked off screen
	/// for CheckOverRangeAllTime seconds (3) before another try.
	/// </summary>
	bool IsOverRange = false;
	float CheckOverRangeTime = 0f;
	float CheckOverRangeAllTime = 3f;

	[SerializeField] bool IsBefound = false;
	SkillTrigger VeiwPercepSkill;
	List<Wars_ShipLocalValue> SkillBeFindShipList = new List<Wars_ShipLocalValue>();
    List<Wars_ShipLocalValue> SkillNotBeFindShipList = new List<Wars_ShipLocalValue>();
	/// <summary>
	/// Holds one warning clone per enemy, created on first sight in IsBeFind and reused by
	/// LateUpdate.
	/// </summary>
	Dictionary<Wars_ShipLocalValue,Animator> SkillBeFindEffectDic = new Dictionary<Wars_ShipLocalValue,Animator>();
	Animator m_SkillBeFindEffect;


	private void Update() {
		if (testRen != null) {
			isV = testRen.size;
		}
		_checkLockerTime += Time.deltaTime;
		// The timer resets only when the whole condition passes, so a check missed on an odd frame
		// runs on the next even one. SetMultiThreadValue must run first because AutoLockTarget
		// reads the cached camera pose and enemy team, and LockAutoLockTarget applies the
		// _selected index that AutoLockTarget leaves.
		if (FULL_SIGHT && SelfLock && _checkLockerTime >= 0.5f && !BattleCamera._ins.IsAutoAim && !BattleCamera._ins.IsAutoToShowMakerHp && Time.frameCount % 2 == 0) {
			_checkLockerTime = 0f;
			SetMultiThreadValue ();
			AutoLockTarget ();
			LockAutoLockTarget ();
		}
		CheckTouchvalidTime ();
		// A sunk ship is dropped from the lock every frame, whatever the auto-lock throttle says.
		if (LockedTarget != null && LockedTarget.sunk) {
			CancelCurrentLock ();
		}
	}

	public float FlyTime;
	public Vector3 pointer;
	bool _isPreAim = false;
    float _dis, _angle;
    Vector2 _preA, _preL;
    Vector3 _normal;

	void FixedUpdate() {
		_isPreAim = false;
		if(USE_PREAIM){
			if (LockedTarget != null && PreAim != null && PreAimLine != null && NFLSceneManager.player != null) {
				// The target's velocity is taken as forward times speed and flattened. The aim
				// distance uses the flight time from the previous step to predict where the target
				// will be, then asks the gun for a new flight time; a negative result is treated
				// as out of range.
				Vector3 selfVelocity = LockedTarget.transform.forward * LockedTarget.GetComponent<Rigidbody> ().velocity.magnitude;
				selfVelocity.y = 0;
				Vector3 pos = NFLSceneManager.player.transform.position;
				pos.y = 0;
				FlyTime = WeaponControl.GetCurrentSetGun ().GetShootTime (Vector3.Distance (pos, LockedTarget.transform.position + selfVelocity * FlyTime));

				if (!IsOverRange) {
					if (FlyTime < 0f) {
						RectTransform t = PreAimLine.rectTransform;
						// Parks both images off screen at -100 times the reticle width on every
						// axis instead of disabling them.
						Vector3 tp = Vector3.one * (-100f) * PreAim.rectTransform.rect.width;
						PreAim.rectTransform.position = tp;
						t.position = tp;
						IsOverRange = true;
						_aimAssistRange = -1f;
					} else {
						_isPreAim = true;
						// The indexer requires LockedTarget to be registered in _targets.
						if (_targets [LockedTarget].IsBlockByMountin || _targets [LockedTarget].IsBlockSmoke) {
							PreAim.gameObject.SetActive (false);
							PreAimLine.gameObject.SetActive (false);
						} else {
							// The reticle is re-shown only when it is inactive, and the assist
							// range resets then.
							if (!PreAim.gameObject.activeSelf) {
								PreAim.gameObject.SetActive (true);
								PreAimLine.gameObject.SetActive (true);
								_aimAssistRange = -1f;
							}
						}

						if (!LockedTarget.isShipVisible) {
							PreAim.gameObject.SetActive (false);
							PreAimLine.gameObject.SetActive (false); 
							_aimAssistRange = -1f;
						}

						// The lead point uses the full rigidbody velocity, is flattened to y = 0,
						// then projected to screen with z zeroed so the UI image lies on the
						// canvas plane.
						pointer = LockedTarget.transform.position + LockedTarget.GetComponent<Rigidbody> ().velocity * FlyTime;
						pointer.y = 0f;
						PreAim.rectTransform.position = Camera.main.WorldToScreenPoint (pointer);
						PreAim.rectTransform.position = new Vector3 (PreAim.rectTransform.position.x, PreAim.rectTransform.position.y, 0f);

						// _assistRate is 1 at CameraDistance 5 or less, 0 at 15 or more, linear
						// between; at 10 it is 0.5, widening the hit box by 5 units on each axis.
						// Inside that box the assist range becomes the x-z distance from player to
						// lead point.
						_assistRate = 1f - Mathf.Clamp01 ((LockedTarget.CameraDistance - 5f) / 10f);
						if (AIMING_ASSIST) {
							if (Mathf.Abs (PreAim.rectTransform.localPosition.x) <= PreAim.rectTransform.sizeDelta.x * 0.5f + _assistRate * 10f) {
								if (Mathf.Abs (PreAim.rectTransform.localPosition.y) <= PreAim.rectTransform.sizeDelta.y * 0.5f + _assistRate * 10f) {
									_preA.x = pos.x;
									_preA.y = pos.z;
									_preL.x = pointer.x;
									_preL.y = pointer.z;
									_aimAssistRange = Vector2.Distance (_preA, _preL);
								} else {
									_aimAssistRange = -1f;
								}
							} else {
								_aimAssistRange = -1f;
							}
						} else {
							_aimAssistRange = -1f;
						}

						PreAimLine.rectTransform.position = Camera.main.WorldToScreenPoint (LockedTarget.transform.position);

						// The line runs from the target's screen point toward the reticle. The
						// angle is acos of the unit direction's y in degrees (57.29578 per
						// radian), negated when x ≥ 0; a direction straight up gives 0°, so z =
						// -90. Its width is the distance less half the reticle width, so it stops
						// at the reticle's edge.
						_preA.x = PreAim.rectTransform.localPosition.x;
						_preA.y = PreAim.rectTransform.localPosition.y;
						_preL.x = PreAimLine.rectTransform.localPosition.x;
						_preL.y = PreAimLine.rectTransform.localPosition.y;

						_dis = Vector2.Distance (_preL, _preA);
						_normal = (PreAim.rectTransform.localPosition - PreAimLine.rectTransform.localPosition).normalized;
						_angle = Mathf.Acos (_normal.y) * 57.29578f * (_normal.x >= 0 ? -1f : 1f);
						_normal = Vector3.zero;
						_normal.z = _angle - 90f;
						_preL.x = _dis - PreAim.rectTransform.sizeDelta.x * 0.5f;
						_preL.y = PreAimLine.rectTransform.sizeDelta.y;

						PreAimLine.rectTransform.eulerAngles = _normal;
						PreAimLine.rectTransform.sizeDelta = _preL;
					}
				} else {
					// After 3 s the flag clears and the next step tries again; until then the lead
					// point is the target's own position.
					if (CheckOverRangeTime >= CheckOverRangeAllTime) {
						IsOverRange = false;
						CheckOverRangeTime = 0f;
					}
					pointer = LockedTarget.transform.position;
					CheckOverRangeTime += Time.deltaTime;

					RectTransform t = PreAimLine.rectTransform;
					Vector3 tp = Vector3.one * (-100f) * PreAim.rectTransform.rect.width;
					PreAim.rectTransform.position = tp;
					t.position = tp;
					_aimAssistRange = -1f;
				}
			}
        else {
				// With no lock the reticle is parked and hidden once; the activeSelf check skips
				// this on later steps.
				if (LockedTarget == null && PreAim != null && PreAimLine != null && PreAim.gameObject.activeSelf) {
					RectTransform t = PreAimLine.rectTransform;
					Vector3 tp = Vector3.one * (-100f) * PreAim.rectTransform.rect.width;
					PreAim.rectTransform.position = tp;
					t.position = tp;
					PreAim.gameObject.SetActive (false);
					PreAimLine.gameObject.SetActive (false);
					_aimAssistRange = -1f;
				}
			}
		}
	}

	Vector3 screenPos = Vector3.zero;
	void LateUpdate () {
		// Detection runs here, after Update and FixedUpdate have moved ships and lock state for
		// this frame.
		if (IsCallVeiwPercep) {
			IsBeFind (VeiwPercepSkill);
			IsOutFind ();
		}
		if (IsWoring) {
			// The click warning follows its ship until timeCost, advanced inside SetClickWaring,
			// passes 3.5 s.
			if (timeCost <= m_AnimationTime) {
				SetClickWaring (CurrentWoringShip);
			} else {
				timeCost = 0;
				IsWoring = false;
				CurrentWoringShip = null;
				ClickWoringEffect.gameObject.SetActive (false);
			}
		}
		if (SkillBeFindShipList.Count > 0) {
			for (int i = 0; i < SkillBeFindShipList.Count; i++) {
				if (SkillBeFindEffectDic.ContainsKey (SkillBeFindShipList[i])) {
					
					m_SkillBeFindEffect = SkillBeFindEffectDic [SkillBeFindShipList[i]];
					if (!m_SkillBeFindEffect.gameObject.activeSelf) {
						// The sound plays only when the skill belongs to the player's seat and the
						// looping cue is not already playing.
						if (VeiwPercepSkill.Setid == NFLSceneManager.player.seatID && !SourceManager2.ins.GetAudioSoundStatus ("Field_of_vision0")) {
							SourceManager2.ins.PlayAudioSound ("Field_of_vision");
						}
						m_SkillBeFindEffect.gameObject.SetActive (true);
					}
					// Places the effect 70 units above the top of the ship's click box; a negative
					// screen z means the point is behind the camera, so the effect is hidden.
					screenPos = Camera.main.WorldToScreenPoint (SkillBeFindShipList [i].transform.position + Vector3.up * (SkillBeFindShipList [i].shipElements.clickBox.bounds.size.y / 2 + SkillBeFindShipList [i].shipElements.clickBox.bounds.center.y));
					screenPos.y += 70.0f;
					if (screenPos.z >= 0.0f) {
						m_SkillBeFindEffect.transform.position = new Vector3 (screenPos.x, screenPos.y, 0f);
					} else {
						if (m_SkillBeFindEffect.gameObject.activeSelf) {
							m_SkillBeFindEffect.gameObject.SetActive (false);
						}
					}

				}
			}
		}
		if (SkillNotBeFindShipList.Count > 0) {
			for (int i = 0; i < SkillNotBeFindShipList.Count; i++) {
				if (SkillBeFindEffectDic.ContainsKey (SkillNotBeFindShipList [i])) {
					m_SkillBeFindEffect = SkillBeFindEffectDic [SkillNotBeFindShipList[i]];
					if (m_SkillBeFindEffect.gameObject.activeSelf) {
						m_SkillBeFindEffect.gameObject.SetActive (false);
					}

				}
			}
		}
		// Once the warned ship's marker becomes active, the warning is no longer needed and ends
		// at once.
		if (CurrentWoringShip != null && _targets.ContainsKey (CurrentWoringShip) && _targets [CurrentWoringShip].MarkerObject.gameObject.activeSelf) {
			ClickWoringEffect.gameObject.SetActive (false);
			timeCost = 0;
			IsWoring = false;
			CurrentWoringShip = null;
		}
	}

	//Internal

	public void ClearTargets() {
		_targets.Clear ();
		for (int i = 0; i < _ships.Length; i++) {
			_ships [i].Clear ();
		}
		foreach (Transform child in MarkerParent) {
			if (child != null) {
				Destroy (child.gameObject);
			}
		}
	}

	/// <summary>
	/// Restarts the warning timer and animation even if a warning is already running.
	/// </summary>
	void SetClickEffectCor()
	{
		IsWoring = true;
		timeCost = 0f;
		if (!ClickWoringEffect.gameObject.activeSelf) {
			ClickWoringEffect.gameObject.SetActive (true);
		}
		ClickWoringEffect.Play (0);
	}

	public static TargetingSystem _ins;
	public static TargetingSystem GetTargetingSystemIns() {
		if (_ins != null) {
			return _ins;
		} else {
			return new TargetingSystem ();
		}
	}

	/// <summary>
	/// Bit masks for layers 26, 29 and 30, used as raycast filters by the block checks.
	/// </summary>
	int m_LayerMountain = 1 << 26;
	int m_LayerSmokeTeam = 1 << 29;
	int m_LayerSmokeEnimy = 1 << 30;

	#region ToGetOutEmyies
	/// <summary>
	/// Returns the first team list whose index differs from the player's team, which with two lists
	/// is the other team. The returned list is the live registry entry, not a copy; returns null
	/// with no instance or no player.
	/// </summary>
	public static List<Wars_ShipLocalValue> GetEnimyPlayerTargetList() {
		if (_ins ==null) {
			return null;
		}
		if (NFLSceneManager.player == null) {
			return null;
		}
		if (_ins._ships == null && _ins._ships.Length < NFLSceneManager.player.playerTeam) {
			return new List<Wars_ShipLocalValue> ();
		}
		for (int i = 0; i < _ins._ships.Length; i++) {
			if (i != NFLSceneManager.player.playerTeam) {
				return _ins._ships [i];
			}
		}
		return null;
	}

	/// <summary>
	/// Copies the list for the given team into a new list; a team index outside the array yields an
	/// empty list.
	/// </summary>
	public static List<Wars_ShipLocalValue> GetPlayerTeamTargetList(int team)
	{
		List<Wars_ShipLocalValue> EmyShips = new List<Wars_ShipLocalValue>();
		if (_ins == null) {
			return EmyShips;
		}
		if (_ins._ships == null && _ins._ships.Length < team) {
			return EmyShips;
		}
		for (int i = 0; i < _ins._ships.Length; i++) {
			if (i == team) {
				EmyShips.AddRange (_ins._ships [i]);
			}
		}
		return EmyShips;
	}
	#endregion

	#region AboutLock
	public static bool SetLockTarget(Wars_ShipLocalValue t) {
		if (_ins ==null) {
			return false;
		}
		return _ins.SetLockedTarget (t);
	}
	/// <summary>
	/// Returns false when the target is unchanged, including null to null. The new target's marker
	/// shows details and the old one hides them. Clearing the lock resets _checkLockerTime, so the
	/// next auto-lock waits a full 0.5 s.
	/// </summary>
	public bool SetLockedTarget(Wars_ShipLocalValue t) {
		if (LockedTarget == t) {
			return false;
		}
		if (t != null) {
			//find
			if (_targets.ContainsKey (t)) {
				_targets [t].ShowTargetDetails (true);
			}
		}

		if (LockedTarget != null) {
			//find
			if (_targets.ContainsKey (LockedTarget)) {
				_targets [LockedTarget].ShowTargetDetails (false);
			}
		}

		if (t == null) {
			_checkLockerTime = 0;
		}

		LockedTarget = t;
		if (t != null) {
			//find
			_autoLockTarget = t.transform;
		} else {
			_autoLockTarget = null;
		}
		return true;
	}

	/// <summary>
	/// LockedTarget must be non-null, because Dictionary.ContainsKey throws on a null key. Unlike
	/// SetLockedTarget, this leaves _checkLockerTime alone.
	/// </summary>
	public void CancelCurrentLock() {
		if (_targets.ContainsKey (LockedTarget)) {
			_targets [LockedTarget].ShowTargetDetails (false);
		}
		LockedTarget = null;
		_autoLockTarget = null;
	}

	/// <summary>
	/// Both static registration wrappers do nothing when no instance exists.
	/// </summary>
	public static void RegistLockableTarget(Wars_ShipLocalValue target) {
		if (_ins != null) {
			_ins.RegistLockableTargetToSystem (target);
		}
	}
	public static void RegistPlaneMarker(NFL_PlaneSquad plane) {
		if (_ins != null) {
			_ins.RegistLockablePlaneToSystem (plane);
		}
	}

	public static Wars_ShipLocalValue GetLockedTarget() {
		if (_ins ==null) {
			return null;
		}
		return _ins.LockedTarget;
	}

	/// <summary>
	/// Rejects null ships and duplicates, clones markerObject or loads the fallback marker, and
	/// moves MarkerParent to first sibling so markers draw beneath its other siblings. The marker
	/// and its MarkerObject are reparented separately, and the ship is added under
	/// _ships[target.playerTeam].
	/// </summary>
	public void RegistLockableTargetToSystem(Wars_ShipLocalValue target) {
		if (target == null) {
			Debug.LogError ("TargetingSystem Error : the ship for regist is Null");
			return;
		}
		if (_targets.ContainsKey (target)) {
			return;
		}
		if (MarkerParent == null) {
			Debug.LogError ("TargetingSystem Error : MarkerParent is not set (Null)");
			return;
		}
		TargetMarker m = null;
		if (markerObject != null) {
			m = ((GameObject)Instantiate (markerObject.gameObject)).GetComponent<TargetMarker> ();
		} else {
			m = ((GameObject)Wars_Values.LoadObject(LoadAssetType.objects,"TargetMarker")).GetComponent<TargetMarker> ();
		}
		MarkerParent.SetAsFirstSibling ();
		m.gameObject.SetActive (true);
		m.GetComponent<RectTransform> ().SetParent (MarkerParent);
		m.MarkerObject.SetParent (MarkerParent);
		m.MarkerObject.localScale = Vector3.one;
		m.SetTargetMarker (target,this,TargetShipHullIcon[(int)target.shipData.type]);
		_targets.Add (target, m);
		_ships [target.playerTeam].Add (target);
	}

	/// <summary>
	/// Planes are not recorded in _targets or _ships and there is no duplicate check, so each call
	/// creates another marker.
	/// </summary>
	public void RegistLockablePlaneToSystem(NFL_PlaneSquad plane) {
		if (plane == null) {
			Debug.LogError ("TargetingSystem Error : the plane for regist is Null");
			return;
		}
		if (MarkerParent == null) {
			Debug.LogError ("TargetingSystem Error : MarkerParent is not set (Null)");
			return;
		}
		PlaneTargetMarker m = null;
		if (planeMarkerObject != null) {
			m = ((GameObject)Instantiate (planeMarkerObject.gameObject)).GetComponent<PlaneTargetMarker> ();
		} else {
			m = ((GameObject)Wars_Values.LoadObject(LoadAssetType.objects,"TargetMarker")).GetComponent<PlaneTargetMarker> ();
		}
		MarkerParent.SetAsFirstSibling ();
		m.gameObject.SetActive (true);
		m.GetComponent<RectTransform> ().SetParent (MarkerParent);
		m.MarkerObject.SetParent (MarkerParent);
		m.MarkerObject.localScale = Vector3.one;
		m.SetTargetMarker (plane, this);
	}
	#endregion

	#region ForClick

	/// <summary>
	/// A touch over UI is ignored, and so is a second finger while one is tracked.
	/// </summary>
	public void CheckMouseClick(int id,int fingerId,Vector3 position,bool isOverUI) {
		if (isOverUI) {
			return;
		}
		if (_touchID != -1) {
			return;
		}
		_touchID = fingerId;
		lastPos = position;
	}

	/// <summary>
	/// A tracked touch expires after 1 s, so a press held longer never locks on release.
	/// </summary>
	void CheckTouchvalidTime()
	{
		//清楚误判次数
		if (_touched > 0) {
			checkTouchedTimer += Time.deltaTime;
			if (checkTouchedTimer > 1f) {
				checkTouchedTimer = 0f;
				_touched = 0;
			}
		}

		//清除Id
		if (_touchID == -1) {
			return;
		}
		_touchTimer += Time.deltaTime;
		if (_touchTimer >= 1f) {
			_touchID = -1;
			_touchTimer = 0;
			_touchDis = 0;
			_touched = 0;
			checkTouchedTimer = 0f;
		}
	}

	/// <summary>
	/// Adds up the path length of the tracked finger; once it reaches 50 units the touch counts as
	/// a drag and stops tracking. Any movement also turns off the camera's automatic HP display.
	/// </summary>
	public void CheckMouseMoved(int id,int fingerId,Vector3 position,Vector3 deltaPos,bool isOverUI) {
		if (fingerId != _touchID || _touchID == -1) {
			return;
		}
		if (lastPos == position) {
			return;
		}
		BattleCamera._ins.IsAutoToShowMakerHp = false;
		_touchDis += Vector3.Distance (position, lastPos);
		lastPos = position;
		if (_touchDis >= 50f) {
			_touchID = -1;
			_touchTimer = 0;
			_touchDis = 0;
			_touched = 0;
			checkTouchedTimer = 0f;
		}
	}

	public void MouseUpCheck(int id,int fingerId,Vector3 position,bool isOverUI) {
		if (fingerId != _touchID || _touchID == -1) {
			return;
		}
        if (Camera.main == null) {
            return;
        }
		// Raycasts only against layerMask (layer 10). Invisible ships, ships blocked by smoke or
		// mountain and own-team ships are rejected. The early returns skip the reset at the end,
		// so such a touch clears only through the 1 s timeout.
		if (Physics.Raycast (Camera.main.ScreenPointToRay(position), out hit, Mathf.Infinity,layerMask)) {
            Wars_ShipLocalValue targetSlv = hit.transform.gameObject.GetComponent<Wars_ShipLocalValue> ();
            if (targetSlv != null) {
                if (!targetSlv.isShipVisible) {
                    return;
                }
                if (CheckShipIsBlockByMountin(targetSlv)) {
                    return;
                }
                if (NFLSceneManager.player.playerTeam == targetSlv.playerTeam) {
                    return;
                }
                if (CheckInsideEffectiveRange(targetSlv))
                {
                    SetLockedTarget(targetSlv);
                    BattleCamera._ins.IsAutoToShowMakerHp = true;
                    _autoLockTarget = targetSlv.transform;
                }
                else if (Wars_Values.stringsDic.ContainsKey(15015))
                {
                    if (targetSlv)
                    {
                        CurrentWoringShip = targetSlv;
                        SetClickEffectCor();
                        MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Wars_Values.stringsDic[15015]);
                    }
                }
			}
		}
		_touchID = -1;
		_touchTimer = 0;
		_touchDis = 0;
	}
	#endregion

	/// <summary>
	/// Advances the warning timer and places the effect 15 units above the top of the ship's click
	/// box.
	/// </summary>
	public void SetClickWaring(Wars_ShipLocalValue Ship)
	{
		timeCost += Time.deltaTime;
		screenPos = Camera.main.WorldToScreenPoint (Ship.transform.position + Vector3.up * (Ship.shipElements.clickBox.bounds.size.y / 2 + Ship.shipElements.clickBox.bounds.center.y));
		screenPos.y += 15.0f;
		this.ClickWoringEffect.transform.position = new Vector3 (screenPos.x, screenPos.y, 0f);

	}

	#region about aoto lock
	Vector3 _CamPos;
	Vector3 _CamDir;
	int _enemyTeam;
	int _selectedTarget;
	/// <summary>
	/// Caches the camera pose and the enemy team; |team - 1| maps team 0 to 1 and team 1 to 0.
	/// </summary>
	private void SetMultiThreadValue() {
		if (Camera.main != null) {
			_CamDir = Camera.main.transform.forward;
			_CamPos = Camera.main.transform.position;
		}
		if(NFLSceneManager.player != null) {
			_enemyTeam = Mathf.Abs (NFLSceneManager.player.playerTeam-1);
		}
	}
		

	int _selected = -1;
	Wars_ShipLocalValue m_ShipInfo;
	/// <summary>
	/// Scores each visible, afloat, in-range, unblocked enemy by the dot product of camera forward
	/// with the direction to it, which is the cosine of the angle. The 0.57 floor keeps only ships
	/// within about 55° of view centre. The current target gets +0.02, so 0.80 + 0.02 beats a rival
	/// at 0.81 and the lock does not flicker. This only sets _selected.
	/// </summary>
	private void AutoLockTarget() {
		Vector3 tarDir = Vector3.zero;
		float lastDis = .57f;
		float maxDis = .5f;

		_selected = -1;
		for (int i = 0; i < _ships [_enemyTeam].Count; i++) {
			m_ShipInfo = _ships [_enemyTeam] [i];
			if (m_ShipInfo.isShipVisible && !m_ShipInfo.sunk && CheckInsideEffectiveRange(m_ShipInfo)) {
				if (CheckShipIsBlockByMountin (m_ShipInfo)) {
					continue;
				}
				tarDir = m_ShipInfo.ShipPosition - _CamPos;
				tarDir.Normalize ();
				maxDis = Vector3.Dot (_CamDir, tarDir);
				if (_autoLockTarget == _ships [_enemyTeam] [i].transform) {
					maxDis += 0.02f;
				}
				if (maxDis > lastDis) {
					lastDis = maxDis;
					_selected = i;
				}
			}
		}	
	}

	BoxCollider SmokeBox;
	Wars_ShipLocalValue CurrentWoringShip;
	bool IsWoring = false;
	float timeCost = 0.0f;
	float m_AnimationTime = 3.5f;

	/// <summary>
	/// Casts from the enemy toward the observer, no farther than the distance between them, against
	/// the team smoke layer. Unregistered ships and ships with IsCanLookStrongPoint are never
	/// blocked.
	/// </summary>
	public static bool CheckOwnIsBlockSmoke(Wars_ShipLocalValue m_Ship)
	{
		if (!_ins._targets.ContainsKey (m_Ship)) {
			return false;
		}
		if (m_Ship == NFLSceneManager.observer.transform) {
			return false;
		}
		if (m_Ship.IsCanLookStrongPoint) {
			return false;
		}
		_ins.ray = new Ray (m_Ship.transform.position, NFLSceneManager.observer.transform.position - m_Ship.transform.position);
		if (Physics.Raycast (_ins.ray, Vector3.Distance (m_Ship.transform.position, NFLSceneManager.observer.transform.position), _ins.m_LayerSmokeTeam)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Casts from the camera through the ship's viewport point (z zeroed, so the ray starts at the
	/// near plane) for the camera-to-ship distance. Enemy smoke is tested first unless the ship is
	/// in a strongpoint, then mountains unless a skill or strongpoint applies. Either block writes
	/// the marker flag and drops the lock if the camera is auto-aiming at that ship. A smoke hit
	/// returns before IsBlockByMountin is written, so that flag keeps its old value.
	/// </summary>
	public static bool CheckShipIsBlockByMountin(Wars_ShipLocalValue m_Ship)
	{
		if (!_ins._targets.ContainsKey (m_Ship)) {
			return false;
		}

        _ins.pos = _ins.cam.WorldToViewportPoint(m_Ship.transform.position);
        _ins.pos.z = 0;
        _ins.ray = _ins.cam.ViewportPointToRay(_ins.pos);

        if (!m_Ship.IsInStrongPoint && Physics.Raycast(_ins.ray, Vector3.Distance(m_Ship.transform.position, _ins.cam.transform.position), _ins.m_LayerSmokeEnimy))
        {
            _ins._targets[m_Ship].IsBlockSmoke = true;
            if(BattleCamera._ins.IsAutoAim && GetLockedTarget() == m_Ship)
            {
				BattleCamera._ins.IsAutoAim = false;
                SetLockTarget(null);
            }
			return true;
        }
		_ins._targets[m_Ship].IsBlockSmoke = false;

		if (!m_Ship.IsInskillForDistancedetectionPlay && !m_Ship.IsInStrongPoint && Physics.Raycast(_ins.ray, Vector3.Distance(m_Ship.transform.position, _ins.cam.transform.position), _ins.m_LayerMountain))
        {
            _ins._targets[m_Ship].IsBlockByMountin = true;
            if (BattleCamera._ins.IsAutoAim && GetLockedTarget() == m_Ship)
            {
				BattleCamera._ins.IsAutoAim = false;
                SetLockTarget(null);
            }
			return true;
        }
		_ins._targets[m_Ship].IsBlockByMountin = false;
        return false;
	}

	/// <summary>
	/// Returns null for ships that were never registered.
	/// </summary>
	public static TargetMarker GetTarGetMarker(Wars_ShipLocalValue shipinfo)
	{
		if (_ins._targets.ContainsKey (shipinfo)) {
			return _ins._targets [shipinfo];
		} else {
			return null;
		}
	}
	/// <summary>
	/// Scores like AutoLockTarget but ignores visibility and blocking, and subtracts 0.03 from the
	/// current target, so a rival at 0.79 beats the current at 0.80; the choice is applied at once.
	/// </summary>
	private void ResetLockTarget() {
		Vector3 tarDir = Vector3.zero;
		float lastDis = .57f;
		float maxDis = .5f;
		_selected = -1;

		for(int i = 0; i < _ships[_enemyTeam].Count; i++) {
			if (!_ships [_enemyTeam] [i].sunk && CheckInsideEffectiveRange (_ships [_enemyTeam] [i])) {
				tarDir = _ships [_enemyTeam] [i].ShipPosition - _CamPos;
				tarDir.Normalize ();
				maxDis = Vector3.Dot (_CamDir, tarDir);
				if (_autoLockTarget == _ships [_enemyTeam] [i].transform) {
					maxDis -= 0.03f;
				}
				if (maxDis > lastDis) {
					lastDis = maxDis;
					_selected = i;
				}
			}
		}	
		LockAutoLockTarget ();
	}

	/// <summary>
	/// The index is checked against the list's current count before use; no selection clears the
	/// lock.
	/// </summary>
	private void LockAutoLockTarget() {
		_selectedTarget = _selected;
		if (_selectedTarget != -1 && _selectedTarget < _ships[_enemyTeam].Count) {
			if (SetLockedTarget (_ships [_enemyTeam] [_selectedTarget])) {
				_autoLockTarget = _ships [_enemyTeam] [_selectedTarget].transform;
			}
		} else {
			SetLockedTarget (null);
		}
	}


	#endregion

	#region for Check effective range
	/// <summary>
	/// Skill or strongpoint flags make a ship visible outright. Otherwise the limit is
	/// max(EffectiveSightRange × (1.5 - Conceal), AbsoluteSight): sight 10, conceal 0.3 and
	/// absolute 5 give 12. Flying squads test 2D range with the factor clamped to 0..1, so the same
	/// conceal gives 1.0 there instead of 1.2.
	/// </summary>
	public static bool CheckInsideEffectiveRange(Wars_ShipLocalValue ship) {
		if(NFLSceneManager.observer == null) {
			return false;
		}
		if (ship.IsInskillForDistancedetectionPlay || ship.IsInStrongPoint) {
			return true;
		}
		if (ship.CameraDistance <= Mathf.Max (NFLSceneManager.observer.EffectiveSightRange * (1.5f-ship.Conceal),NFLSceneManager.observer.AbsoluteSight)) {
			return true;
		}
		if (NFLSceneManager.observer.FlyingSquads != null) {
			for(int i = 0;i<NFLSceneManager.observer.FlyingSquads.Length;i++)
			{
				if (NFLSceneManager.observer.FlyingSquads [i].IsFlying && CommonFunc.CheckInRange2D (ship.ShipPosition, NFLSceneManager.observer.FlyingSquads [i].Position, Mathf.Max (NFLSceneManager.observer.FlyingSquads [i].SightRange * Mathf.Clamp01(1.5f - ship.Conceal),NFLSceneManager.observer.FlyingSquads [i].AbsoluteSight) * Wars_Values.DistanceRate)) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// A plane counts as seen when it is flying and inside the aerial sight of the observer ship or
	/// of any flying squad, each reduced by the plane's AerialConceal.
	/// </summary>
	public static bool CheckPlaneInsideAerialSightRange(NFL_PlaneSquad plane) {
		if(NFLSceneManager.observer == null) {
			return false;
		}
		if (!plane.IsFlying) {
			return false;
		}
		if (CommonFunc.CheckInRange2D (NFLSceneManager.observer.ShipPosition, plane.Position, CommonFunc.ConcealSightRangeCalculation (NFLSceneManager.observer.AerialSightRange, NFLSceneManager.observer.AbsoluteAerialSight, plane.AerialConceal))) {
			return true;
		}
		if (NFLSceneManager.observer.FlyingSquads != null) {
			for(int i = 0;i<NFLSceneManager.observer.FlyingSquads.Length;i++)
			{
				if (NFLSceneManager.observer.FlyingSquads [i].IsFlying && CommonFunc.CheckInRange2D (plane.Position, NFLSceneManager.observer.FlyingSquads [i].Position,CommonFunc.ConcealSightRangeCalculation (NFLSceneManager.observer.FlyingSquads [i].AerialSightRange, NFLSceneManager.observer.FlyingSquads [i].AbsoluteAerialSight, plane.AerialConceal))) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Same formula as the ship check, but the caller supplies the distance and conceal, and the
	/// factor is unclamped; a conceal above 1.5 makes the first term negative, so AbsoluteSight
	/// alone decides.
	/// </summary>
	public static bool CheckEffectiveRangeBetweenTargets(Wars_ShipLocalValue target,float distance,float conceal) {
		return distance <= Mathf.Max(target.EffectiveSightRange * (1.5f - conceal),target.AbsoluteSight);
	}
	#endregion

    /// <summary>
    /// hit, pos and ray are scratch fields shared by MouseUpCheck and, through _ins, by the static
    /// block checks.
    /// </summary>
    LayerMask layerMask = 1<<10;
    RaycastHit hit;

    Vector3 pos = Vector3.zero;
    Ray ray;

	#region 火炮开火提示瞄准
	/// <summary>
	/// On false the out value is 50; on true it is the player-to-lead-point distance from the
	/// latest FixedUpdate.
	/// </summary>
	public static bool GetAssistRange(out float ShootRange) {
		ShootRange = 50f;
		if(!AIMING_ASSIST){
			return false;
		}
		if (_ins == null) {
			return false;
		}
		if(_ins._aimAssistRange < 0f) {
			return false;
		}

		ShootRange = _ins._aimAssistRange;
		return true;
	}

	/// <summary>
	/// During the over-range wait this is the target's own position rather than a lead point.
	/// </summary>
	public static Vector3 GetPreAimPosition () {
		if(_ins == null) {
			return Vector3.zero;
		}
		return _ins.pointer;
	}
	#endregion

	public static void SetIsOverRange () {
		_ins.IsOverRange = false;
		_ins.CheckOverRangeTime = 0f;
	}
	/// <summary>
	/// Leaves the flag clear but the timer full, so the next time the range is exceeded the wait
	/// ends on the following step instead of lasting 3 s.
	/// </summary>
	public static void SetIsOverRangeMax () {
		_ins.IsOverRange = false;
		_ins.CheckOverRangeTime = _ins.CheckOverRangeAllTime;
	}
}
