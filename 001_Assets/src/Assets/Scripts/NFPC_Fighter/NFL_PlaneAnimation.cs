/*
 * Flies one squad aircraft and animates its moving parts. Update spins the propeller and blends
 * the parts for the current stage, while FixedUpdate, only in the InTheAir stage, steers toward a
 * squad-derived target and eases speed, turn rate, climb, bank and pitch each physics step.
 * Initialization must run first: it caches the propeller renderers and sets _startAnimation, and
 * until then both loops return at once. SetPlaneStage, PlaneTakeoff, DropPlane and
 * SquadPlaneReturnToHanger change the state both loops read. Weapons, fuel tank and machine gun
 * are shown by parenting them to mount points and hidden by detaching them and parking them at y =
 * -1000.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class NFL_PlaneAnimation : NFL_PlaneMovement {
	/// <summary>
	/// Holds the mount points, stage animation tables and effects this class drives; both loops do
	/// nothing while it is null.
	/// </summary>
	public NFL_PlaneSetup PlaneElement;

	/// <summary>
	/// Squad that supplies speed and turn limits and the firing flag; FixedUpdate does nothing
	/// while it is null.
	/// </summary>
	public NFL_PlaneSquad sq;

	/// <summary>
	/// Trigger sphere added in Awake; Initialization enables it only for planes of a team other
	/// than the local player's.
	/// </summary>
	public SphereCollider ClickRange;

	/// <summary>
	/// Selects which PlaneStages entry Update blends; flight physics run only in InTheAir.
	/// </summary>
	public PlaneStage m_currentStage;

	/// <summary>
	/// Emission module of the machine gun's particle system, taken in Initialization and switched
	/// by FireMG.
	/// </summary>
	public ParticleSystem.EmissionModule MG_Emition;

	public float FormationShiftX;

	public float m_flyingSpeed;

	public float use_progress;

	/// <summary>
	/// Stage animation progress from 0 to 1, reset to 0 on every stage change.
	/// </summary>
	public float m_progress;

	public int Formation;

	public int MemberNum;

	/// <summary>
	/// Normalized propeller speed, kept within 0 to 1 and stepped toward m_TargetRPM each frame.
	/// </summary>
	public float m_RPM;

	public float m_TargetRPM;

	private Renderer PropellorModel;

	private Renderer PropellorBlur;

	/// <summary>
	/// FixedUpdate copies this into m_newPos after each step, so PlaneLogic compares distance
	/// against the previous step's target.
	/// </summary>
	public Vector3 m_TargetPos;
	public Vector3 m_newPos;

	public float m_distanceRated;

	/// <summary>
	/// A main plane stays parented to the squad transform after takeoff, and FixedUpdate skips its
	/// own movement.
	/// </summary>
	public bool MainPlane = false;

	/// <summary>
	/// While true, PlaneLogic leaves m_TargetSpeed untouched so it can be set from outside.
	/// </summary>
	public bool SetSpeed = false;

	/// <summary>
	/// While true, FixedUpdate skips logic and movement but still copies the target position.
	/// </summary>
	public bool FixAnimtaion = false;

	public bool testBool;
	public float TargetDis;
	public float testFloat;

	[SerializeField]
	private bool _startAnimation = false;

	/// <summary>
	/// Set by ShootPlaneWeapon; stops SetWeapon from detaching and hiding munitions that were
	/// fired.
	/// </summary>
	[SerializeField]
	private bool _droppedWeapon = false;

	[SerializeField]
	private bool _shotDown = false;

	/// <summary>
	/// Fall speed gained since being shot down, in units per second.
	/// </summary>
	[SerializeField]
	private float _gForce = 0f;

	/// <summary>
	/// Reused buffer for LerpAngleDirection; callers get a copy because Vector3 is a struct.
	/// </summary>
	private Vector3 useLerpV3;

	/// <summary>
	/// Update reads PlaneStages by index in this order: Folded 0, Prepare 1, Takeoff 2, Landing 3,
	/// InTheAir 4, SetFold 5.
	/// </summary>
	public enum PlaneStage {
		Folded,
		Prepare,
		Takeoff,
		Landing,
		InTheAir,
		SetFold
	}

	/// <summary>
	/// The click sphere starts disabled with radius 8, and the object moves to the "ShipHitBox"
	/// layer.
	/// </summary>
	public void Awake() {
		ClickRange = gameObject.AddComponent<SphereCollider>();
		ClickRange.isTrigger = true;
		ClickRange.radius = 8f;
		ClickRange.enabled = false;

		gameObject.layer = LayerMask.NameToLayer("ShipHitBox");
	}

	/// <summary>
	/// Prepares the plane for a sortie: caches propeller parts, fits or hides the fuel tank, sets
	/// up weapons and gun, and resets flight flags. Setting _startAnimation at the end is what lets
	/// Update and FixedUpdate run.
	/// </summary>
	public void Initialization(bool extraFuel , int weaponID , bool bullet) {
		// Only the first call reparents the blur under the propeller model and caches the
		// renderers, so later calls skip this.
		if (PropellorModel == null) {
			PlaneElement.PropellorBlur.SetParent(PlaneElement.PropellorModel);
			PlaneElement.PropellorBlur.gameObject.SetActive(false);

			PropellorModel = PlaneElement.PropellorModel.GetComponent<MeshRenderer>();
			PropellorBlur = PlaneElement.PropellorBlur.GetComponent<MeshRenderer>();
		}
		if (PlaneElement.FuelTankObj != null) {
			if (PlaneElement.FuelTankObj.hideFlags != HideFlags.HideInHierarchy) {
				PlaneElement.FuelTankObj.hideFlags = HideFlags.HideInHierarchy;
			}

			if (extraFuel) {
				PlaneElement.FuelTankObj.transform.SetParent(PlaneElement.FuekTankParent);
				PlaneElement.FuelTankObj.transform.localPosition = PlaneElement.FuekTankPos;
				PlaneElement.FuelTankObj.transform.localEulerAngles = PlaneElement.FuekTankAngle;
				PlaneElement.FuelTankObj.SetActive(true);
			}
			else {
				// Detached and parked far below the scene rather than left under the plane.
				PlaneElement.FuelTankObj.transform.SetParent(null);
				PlaneElement.FuelTankObj.transform.localPosition = new Vector3(0f , -1000f , 0f);
				PlaneElement.FuelTankObj.SetActive(false);
			}
		}

		if (PlaneElement.MachineGun != null) {
			// The system is started but emission is turned off, so it is running yet emits nothing
			// until FireMG turns emission on.
			PlaneElement.MachineGun.GetComponent<ParticleSystem>().Play();
			MG_Emition = PlaneElement.MachineGun.GetComponent<ParticleSystem>().emission;
			MG_Emition.enabled = false;

			PlaneElement.MachineGun.transform.SetParent(null);
			PlaneElement.MachineGun.transform.localPosition = new Vector3(0f , -1000f , 0f);
			PlaneElement.MachineGun.SetActive(true);
		}

		SetWeapon(bullet , weaponID);
		PlaneElement.Initialize();

		// No local player, or a player on the same team, leaves the sphere disabled.
		if (NFLSceneManager.player != null && NFLSceneManager.player.playerTeam != sq.shipValue.playerTeam) {
			ClickRange.enabled = true;
		} else {
			ClickRange.enabled = false;
		}

		SetSpeed = false;
		FixAnimtaion = false;
		_startAnimation = true;

		_shotDown = false;
		_gForce = 0f;
	}

	/// <summary>
	/// For every weapon set, its Weapon entries are mounted only when WeaponID matches, and its
	/// WeaponObject munitions only when it matches and bullet is true. All other entries are
	/// detached and parked, except munitions once _droppedWeapon is set. parent/pos/angle run
	/// parallel to Weapon and the obj_ arrays to WeaponObject. Any exception is caught and logged,
	/// and the remaining sets are left as they were.
	/// </summary>
	public void SetWeapon(bool bullet , int weaponID) {
		try {
			if (PlaneElement.Weapons != null) {
				for (int j = 0; j < PlaneElement.Weapons.Length; j++) {
					for (int k = 0; k < PlaneElement.Weapons[j].Weapon.Length; k++) {
						if (PlaneElement.Weapons[j].Weapon[k].hideFlags != HideFlags.HideInHierarchy) {
							PlaneElement.Weapons[j].Weapon[k].hideFlags = HideFlags.HideInHierarchy;
						}
						if (PlaneElement.Weapons[j].WeaponID == weaponID) {
							PlaneElement.Weapons[j].Weapon[k].transform.SetParent(PlaneElement.Weapons[j].parent[k]);
							PlaneElement.Weapons[j].Weapon[k].transform.localPosition = PlaneElement.Weapons[j].pos[k];
							PlaneElement.Weapons[j].Weapon[k].transform.localEulerAngles = PlaneElement.Weapons[j].angle[k];
							PlaneElement.Weapons[j].Weapon[k].SetActive(true);
						} else {
							PlaneElement.Weapons[j].Weapon[k].transform.SetParent(null);
							PlaneElement.Weapons[j].Weapon[k].transform.localPosition = new Vector3(0f , -1000f , 0f);
							PlaneElement.Weapons[j].Weapon[k].SetActive(false);
						}
					}
					for (int m = 0; m < PlaneElement.Weapons[j].WeaponObject.Length; m++) {
						if (PlaneElement.Weapons[j].WeaponObject[m].hideFlags != HideFlags.HideInHierarchy) {
							PlaneElement.Weapons[j].WeaponObject[m].hideFlags = HideFlags.HideInHierarchy;
						}
						if (PlaneElement.Weapons[j].WeaponID == weaponID && bullet) {
							PlaneElement.Weapons[j].WeaponObject[m].transform.SetParent(PlaneElement.Weapons[j].obj_parent[m]);
							PlaneElement.Weapons[j].WeaponObject[m].transform.localPosition = PlaneElement.Weapons[j].obj_parentPos[m];
							PlaneElement.Weapons[j].WeaponObject[m].transform.localEulerAngles = PlaneElement.Weapons[j].obj_parentAngle[m];
							PlaneElement.Weapons[j].WeaponObject[m].SetActive(true);
						} else {
							if (!_droppedWeapon) {
								PlaneElement.Weapons[j].WeaponObject[m].transform.SetParent(null);
								PlaneElement.Weapons[j].WeaponObject[m].transform.localPosition = new Vector3(0f , -1000f , 0f);
								PlaneElement.Weapons[j].WeaponObject[m].SetActive(false);
							}
						}
					}
				}
			}
		} catch {
			Debug.LogError("飛機武器無法處理 , 飛機物件 : " + PlaneElement.name);
		}
	}

	/// <summary>
	/// Steps m_RPM by PropellorAccel per second toward the target; with PropellorAccel 2 it goes
	/// from 0 to 1 in half a second.
	/// </summary>
	private void RollPropellor() {
		if (m_TargetRPM != m_RPM) {
			m_RPM += Mathf.Sign(m_TargetRPM - m_RPM) * PlaneElement.PropellorAccel * Time.deltaTime;
		}
		m_RPM = Mathf.Clamp01(m_RPM);

		if (m_RPM > 0) {
			// Rotation is m_RPM * PropellorMaxSpeed degrees per frame.
			PlaneElement.PropellorModel.Rotate(0f , 0f , m_RPM * PlaneElement.PropellorMaxSpeed);
		}
		// At or above PropellorBlurSpeed the solid blades are swapped for the blur mesh. The
		// enabled checks make each swap happen once per crossing rather than every frame.
		if (m_RPM * PlaneElement.PropellorMaxSpeed >= PlaneElement.PropellorBlurSpeed) {
			if (PropellorModel.enabled) {
				PropellorBlur.enabled = true;
				PropellorModel.enabled = false;
				PropellorBlur.gameObject.SetActive(true);
			}
		} else if (PropellorModel.enabled == false) {
			PropellorBlur.enabled = false;
			PropellorModel.enabled = true;
			PropellorBlur.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Whether the gun is parented to mgParent serves as its on/off state, so repeated calls with
	/// the same value do nothing.
	/// </summary>
	private void FireMG(bool fire) {
		if (PlaneElement.MachineGun == null) {
			return;
		}

		if (fire == false) {
			if (PlaneElement.MachineGun.transform.parent == PlaneElement.mgParent) {
				MG_Emition.enabled = false;
				PlaneElement.MachineGun.transform.SetParent(null);
				PlaneElement.MachineGun.transform.localPosition = new Vector3(0f , -1000f , 0f);
			}
		} else if (PlaneElement.MachineGun.transform.parent != PlaneElement.mgParent) {
			PlaneElement.MachineGun.transform.SetParent(PlaneElement.mgParent);
			PlaneElement.MachineGun.transform.localPosition = PlaneElement.mgPos;
			PlaneElement.MachineGun.transform.localEulerAngles = PlaneElement.mgAngle;

			MG_Emition.enabled = true;
		}
	}

	/// <summary>
	/// Sets the heading toward a point 3 units ahead of the target along the squad's forward, and
	/// the target height to the target's y. Unless SetSpeed is on, it also chooses a target speed
	/// from the distance to the previous step's target.
	/// </summary>
	private void PlaneLogic() {
		GetTargetPos();
		m_TargetAngle = GetTargetDirection(transform.position , m_TargetPos + sq.transform.forward * 3f);
		m_TargetHeight = m_TargetPos.y;

		if(SetSpeed == false) {
			// DistanceRate with 5 and 1 gives 0.5 when the gap is 5 and rises toward 1 as the gap
			// grows.
			m_distanceRated = Mathf.Clamp01(DistanceRate(m_newPos , m_Pos , 5 , 1));

			if (m_distanceRated < 1) {
				// If the target lies more than 90 degrees off the current heading, the plane slows
				// below squad speed. With a rating of 0.5, MaxSpeed 30 and FlyingSquadSpeed 20, it
				// gets 15 here instead of 25 in the other branch.
				if (Mathf.Abs(Mathf.DeltaAngle(m_Angle.y , GetTargetDirection(m_Pos , m_newPos))) > 90f) {
					m_TargetSpeed = -1f * m_distanceRated * (sq.MaxSpeed - sq.FlyingSquadSpeed) + sq.FlyingSquadSpeed;
					testBool = true;
				} else {
					m_TargetSpeed = m_distanceRated * (sq.MaxSpeed - sq.FlyingSquadSpeed) + sq.FlyingSquadSpeed;
					testBool = false;
				}

				// Only a negative product slows the plane. With TrueAngular/MaxAngular 0.5 and
				// FormationShiftX -20, the factor is 0.5; a product of -1 or less brings the
				// target speed to 0.
				m_TargetSpeed *= Mathf.Clamp01(1f + Mathf.Min(sq.TrueAngular / sq.MaxAngular * (FormationShiftX / 20f) , 0f));
			} else {
				m_TargetSpeed = sq.MaxSpeed;
			}
		}
	}

	private void PlaneMovement() {
		// A change in the sign of angleDiff resets m_RotSpeed to 0, so a reversed turn starts from
		// rest.
		angleDiff = Mathf.DeltaAngle(m_TargetAngle , transform.eulerAngles.y);
		if (Mathf.Abs(angleDiff) > 0.003f) {
			m_TargetRotSpeed = sq.MaxAngular;
			if (m_lastRotSign != Mathf.Sign(angleDiff)) {
				m_RotSpeed = 0f;
				m_lastRotSign = Mathf.Sign(angleDiff);
			}
		} else {
			m_TargetRotSpeed = 0f;
		}

		// Turn rate and speed step toward their targets by AngularAcc or Acceleration per second,
		// clamped so they never pass the target.
		if (m_RotSpeed != m_TargetRotSpeed) {
			if (m_TargetRotSpeed - m_RotSpeed > 0f) {
				m_RotSpeed += Mathf.Sign(m_TargetRotSpeed - m_RotSpeed) * sq.AngularAcc * Time.fixedDeltaTime;
				if (m_RotSpeed > m_TargetRotSpeed) {
					m_RotSpeed = m_TargetRotSpeed;
				}
			} else {
				m_RotSpeed += Mathf.Sign(m_TargetRotSpeed - m_RotSpeed) * sq.AngularAcc * Time.fixedDeltaTime;
				if (m_RotSpeed < m_TargetRotSpeed) {
					m_RotSpeed = m_TargetRotSpeed;
				}
			}
		}

		if (m_Speed != m_TargetSpeed) {
			if (m_TargetSpeed - m_Speed > 0f) {
				m_Speed += Mathf.Sign(m_TargetSpeed - m_Speed) * sq.Acceleration * Time.fixedDeltaTime;
				if (m_Speed > m_TargetSpeed) {
					m_Speed = m_TargetSpeed;
				}
			} else {
				m_Speed += Mathf.Sign(m_TargetSpeed - m_Speed) * sq.Acceleration * Time.fixedDeltaTime;
				if (m_Speed < m_TargetSpeed) {
					m_Speed = m_TargetSpeed;
				}
			}
			if (m_Speed > sq.MaxSpeed) {
				m_Speed = sq.MaxSpeed;
			}
		}

		m_Pos = transform.position;
		m_Dir = transform.forward;
		m_Angle.x = transform.eulerAngles.x;
		m_Angle.y = transform.eulerAngles.y;
		m_Angle.z = transform.eulerAngles.z;

		// Euler angles read back in 0 to 360; this maps bank and pitch to -180 to 180 for the
		// comparisons below.
		if (m_Angle.z > 180f) {
			m_Angle.z -= 360f;
		}
		if (m_Angle.x > 180f) {
			m_Angle.x -= 360f;
		}

		// The position before climbing is kept to derive the pitch from the vertical change.
		m_lastPos = m_Pos;

		if (m_Pos.y != m_TargetHeight) {
			if (m_TargetHeight - m_Pos.y > 0) {
				// Climb rate scales with speed: at half MaxSpeed the plane climbs at half
				// ClimbRate.
				m_Pos.y += Mathf.Sign(m_TargetHeight - m_Pos.y) * sq.ClimbRate * (m_Speed / sq.MaxSpeed) * Time.fixedDeltaTime;
				if (m_Pos.y > m_TargetHeight) {
					m_Pos.y = m_TargetHeight;
				}
			} else {
				m_Pos.y += Mathf.Sign(m_TargetHeight - m_Pos.y) * sq.ClimbRate * (m_Speed / sq.MaxSpeed) * Time.fixedDeltaTime;
				if (m_Pos.y < m_TargetHeight) {
					m_Pos.y = m_TargetHeight;
				}
			}
		}

		// Once shot down, fall speed grows by 9.81 per second each step and is taken off the
		// height.
		if (_shotDown) {
			_gForce += 9.81f * Time.fixedDeltaTime;
			m_Pos.y -= _gForce * Time.fixedDeltaTime;
		}

		m_Angle.y = Mathf.MoveTowardsAngle(m_Angle.y , m_TargetAngle , m_RotSpeed * Time.fixedDeltaTime);
		// Actual yaw rate in degrees per second, taken from the clamped yaw change this step.
		m_TrueAngular = Mathf.DeltaAngle(m_Angle.y , transform.eulerAngles.y) / Time.fixedDeltaTime;
		// Bank target is 50 degrees at full turn rate (25 at half), approached at 50 degrees per
		// second.
		m_SmoothZ = 50f * m_TrueAngular / sq.MaxAngular;
		if (m_Angle.z != m_SmoothZ) {
			if (m_Angle.z > m_SmoothZ) {
				m_Angle.z -= 50f * Time.fixedDeltaTime;
				if (m_Angle.z < m_SmoothZ) {
					m_Angle.z = m_SmoothZ;
				}
			} else {
				m_Angle.z += 50f * Time.fixedDeltaTime;
				if (m_Angle.z > m_SmoothZ) {
					m_Angle.z = m_SmoothZ;
				}
			}
		}

		// Turning lowers the speed ceiling: at full turn rate it is MaxSpeed minus AngularResist.
		m_Speed = Mathf.Clamp(m_Speed , 0f , sq.MaxSpeed - sq.AngularResist * Mathf.Abs(m_TrueAngular) / sq.MaxAngular);

		m_Dir.y = 0f;
		// Pitch is the arcsine of vertical change over distance travelled, negated because a
		// positive x rotation lowers the nose, then approached at 50 degrees per second.
		m_SmoothX = Mathf.Asin(Mathf.Clamp((m_Pos.y - m_lastPos.y) / (m_Speed * Time.fixedDeltaTime) , -1f , 1f)) * Mathf.Rad2Deg * -1f;
		if (m_Angle.x != m_SmoothX) {
			if (m_Angle.x > m_SmoothX) {
				m_Angle.x -= 50f * Time.fixedDeltaTime;
				if (m_Angle.x < m_SmoothX) {
					m_Angle.x = m_SmoothX;
				}
			} else {
				m_Angle.x += 50f * Time.fixedDeltaTime;
				if (m_Angle.x > m_SmoothX) {
					m_Angle.x = m_SmoothX;
				}
			}
		}

		// Only the horizontal share of speed moves the plane along its flattened forward; height
		// changes come from the climb step above.
		m_HorizonSpeed = m_Speed * Mathf.Cos(m_Angle.x * Mathf.Deg2Rad);
		m_Pos += m_Dir.normalized * m_HorizonSpeed * Time.fixedDeltaTime;
	}

	/// <summary>
	/// Guards run in order: animation started, setup present, in the air, squad present. The gun
	/// follows the squad's firing flag even for a main plane, which then returns because the squad
	/// moves it.
	/// </summary>
	private void FixedUpdate() {
		if (_startAnimation == false) {
			return;
		}
		if (PlaneElement == null) {
			return;
		}

		if (m_currentStage != PlaneStage.InTheAir) {
			return;
		}
		if (sq == null) {
			return;
		}

		FireMG(sq.FiringMG);

		if (MainPlane) {
			return;
		}

		if (FixAnimtaion == false) {
			// A shot-down plane keeps its last heading and speed targets while it falls.
			if (_shotDown == false) {
				PlaneLogic();
			}
			PlaneMovement();

			transform.eulerAngles = m_Angle;
			transform.position = m_Pos;

			if (_shotDown) {
				// When it sinks below the wave height, the splash effect is placed and played and
				// the plane is deactivated.
				if (transform.position.y < OceanControlSystem.waveHeight) {
					PlaneElement.HitWater.transform.position = transform.position;
					PlaneElement.HitWater.gameObject.SetActive(true);
					PlaneElement.HitWater.Play();
					gameObject.SetActive(false);
				}
			}
		}

		m_newPos = m_TargetPos;
	}

	/// <summary>
	/// Spins the propeller, then blends each animated part for the current stage. Part i of
	/// AnimatedParts pairs with entry i of that stage's AnimateData, so AnimatedParts must be at
	/// least as long.
	/// </summary>
	private void Update() {
		if (_startAnimation == false) {
			return;
		}
		if (PlaneElement == null) {
			return;
		}

		RollPropellor();

		if (m_currentStage == PlaneStage.Folded) {
			if (m_progress < 1f) {
				m_progress += Time.deltaTime;
			}
			if (m_progress > 1f) {
				m_progress = 1f;
			}
			if (m_progress <= 1f && PlaneElement.PlaneStages[0].AnimateData != null) {
				for (int i = 0; i < PlaneElement.PlaneStages[0].AnimateData.Length; i++) {
					// FixedPos pins the part to its end pose, or to its start when
					// InverseAnimation is set; otherwise the part follows progress, reversed if
					// inverse.
					if (PlaneElement.PlaneStages[0].AnimateData[i].FixedPos) {
						use_progress = PlaneElement.PlaneStages[0].AnimateData[i].InverseAnimation ? 0f : 1f;
					} else {
						use_progress = PlaneElement.PlaneStages[0].AnimateData[i].InverseAnimation ? 1f - m_progress : m_progress;
					}

					if (PlaneElement.AnimatedParts[i].MovePart) {
						PlaneElement.AnimatedParts[i].AnimatedPart.transform.localPosition = Vector3.Lerp(PlaneElement.AnimatedParts[i].StartPostion , PlaneElement.AnimatedParts[i].EndPostion , use_progress);
					}
					if (PlaneElement.AnimatedParts[i].RotatePart) {
						PlaneElement.AnimatedParts[i].AnimatedPart.transform.localEulerAngles = LerpAngleDirection(PlaneElement.AnimatedParts[i].StartRot , PlaneElement.AnimatedParts[i].EndRot , use_progress);
					}
				}
			}
		} else if (m_currentStage == PlaneStage.Prepare) {
			if (m_progress < 1f) {
				m_progress += Time.deltaTime;
			}
			if (m_progress > 1f) {
				m_progress = 1f;
			}
			if (m_progress <= 1f && PlaneElement.PlaneStages[1].AnimateData != null) {
				for (int j = 0; j < PlaneElement.PlaneStages[1].AnimateData.Length; j++) {
					if (PlaneElement.PlaneStages[1].AnimateData[j].FixedPos) {
						use_progress = PlaneElement.PlaneStages[1].AnimateData[j].InverseAnimation ? 0f : 1f;
					} else {
						use_progress = PlaneElement.PlaneStages[1].AnimateData[j].InverseAnimation ? 1f - m_progress : m_progress;
					}

					if (PlaneElement.AnimatedParts[j].MovePart) {
						PlaneElement.AnimatedParts[j].AnimatedPart.transform.localPosition = Vector3.Lerp(PlaneElement.AnimatedParts[j].StartPostion , PlaneElement.AnimatedParts[j].EndPostion , use_progress);
					}
					if (PlaneElement.AnimatedParts[j].RotatePart) {
						PlaneElement.AnimatedParts[j].AnimatedPart.transform.localEulerAngles = LerpAngleDirection(PlaneElement.AnimatedParts[j].StartRot , PlaneElement.AnimatedParts[j].EndRot , use_progress);
					}
				}
			}
		} else if (m_currentStage == PlaneStage.InTheAir) {
			if (m_progress < 1f) {
				m_progress += Time.deltaTime;
			}
			if (m_progress > 1f) {
				m_progress = 1f;
			}
			if (m_progress <= 1f && PlaneElement.PlaneStages[4].AnimateData != null) {
				for (int k = 0; k < PlaneElement.PlaneStages[4].AnimateData.Length; k++) {
					if (PlaneElement.PlaneStages[4].AnimateData[k].FixedPos) {
						use_progress = PlaneElement.PlaneStages[4].AnimateData[k].InverseAnimation ? 0f : 1f;
					} else {
						use_progress = PlaneElement.PlaneStages[4].AnimateData[k].InverseAnimation ? 1f - m_progress : m_progress;
					}

					if (PlaneElement.AnimatedParts[k].MovePart) {
						PlaneElement.AnimatedParts[k].AnimatedPart.transform.localPosition = Vector3.Lerp(PlaneElement.AnimatedParts[k].StartPostion , PlaneElement.AnimatedParts[k].EndPostion , use_progress);
					}
					if (PlaneElement.AnimatedParts[k].RotatePart) {
						PlaneElement.AnimatedParts[k].AnimatedPart.transform.localEulerAngles = LerpAngleDirection(PlaneElement.AnimatedParts[k].StartRot , PlaneElement.AnimatedParts[k].EndRot , use_progress);
					}
				}
			}
		} else if (m_currentStage == PlaneStage.Landing) {
			if (m_progress < 1f) {
				m_progress += Time.deltaTime;
			}
			if (m_progress > 1f) {
				m_progress = 1f;
			}
			if (m_progress <= 1f && PlaneElement.PlaneStages[3].AnimateData != null) {
				for (int l = 0; l < PlaneElement.PlaneStages[3].AnimateData.Length; l++) {
					if (PlaneElement.PlaneStages[3].AnimateData[l].FixedPos) {
						use_progress = PlaneElement.PlaneStages[3].AnimateData[l].InverseAnimation ? 0f : 1f;
					} else {
						use_progress = PlaneElement.PlaneStages[3].AnimateData[l].InverseAnimation ? 1f - m_progress : m_progress;
					}

					if (PlaneElement.AnimatedParts[l].MovePart) {
						PlaneElement.AnimatedParts[l].AnimatedPart.transform.localPosition = Vector3.Lerp(PlaneElement.AnimatedParts[l].StartPostion , PlaneElement.AnimatedParts[l].EndPostion , use_progress);
					}
					if (PlaneElement.AnimatedParts[l].RotatePart) {
						PlaneElement.AnimatedParts[l].AnimatedPart.transform.localEulerAngles = LerpAngleDirection(PlaneElement.AnimatedParts[l].StartRot , PlaneElement.AnimatedParts[l].EndRot , use_progress);
					}
				}
			}
		} else if (m_currentStage == PlaneStage.Takeoff) {
			// Takeoff does not advance progress with time; TakeoffLandingSpeed or
			// ControlPlaneAnimationProgress sets it.
			if (m_progress <= 1f && PlaneElement.PlaneStages[2].AnimateData != null) {
				for (int m = 0; m < PlaneElement.PlaneStages[2].AnimateData.Length; m++) {
					if (PlaneElement.PlaneStages[2].AnimateData[m].FixedPos) {
						use_progress = PlaneElement.PlaneStages[2].AnimateData[m].InverseAnimation ? 0f : 1f;
					} else {
						use_progress = PlaneElement.PlaneStages[2].AnimateData[m].InverseAnimation ? 1f - m_progress : m_progress;
					}

					if (PlaneElement.AnimatedParts[m].MovePart) {
						PlaneElement.AnimatedParts[m].AnimatedPart.transform.localPosition = Vector3.Lerp(PlaneElement.AnimatedParts[m].StartPostion , PlaneElement.AnimatedParts[m].EndPostion , use_progress);
					}
					if (PlaneElement.AnimatedParts[m].RotatePart) {
						PlaneElement.AnimatedParts[m].AnimatedPart.transform.localEulerAngles = LerpAngleDirection(PlaneElement.AnimatedParts[m].StartRot , PlaneElement.AnimatedParts[m].EndRot , use_progress);
					}
				}
			}
		} else if (m_currentStage == PlaneStage.SetFold) {
			if (m_progress < 1f) {
				m_progress += Time.deltaTime;
			}
			if (m_progress > 1f) {
				m_progress = 1f;
			}
			if (m_progress <= 1f && PlaneElement.PlaneStages[5].AnimateData != null) {
				for (int n = 0; n < PlaneElement.PlaneStages[5].AnimateData.Length; n++) {
					if (PlaneElement.PlaneStages[5].AnimateData[n].FixedPos) {
						use_progress = PlaneElement.PlaneStages[5].AnimateData[n].InverseAnimation ? 0f : 1f;
					} else {
						use_progress = PlaneElement.PlaneStages[5].AnimateData[n].InverseAnimation ? 1f - m_progress : m_progress;
					}

					if (PlaneElement.AnimatedParts[n].MovePart) {
						PlaneElement.AnimatedParts[n].AnimatedPart.transform.localPosition = Vector3.Lerp(PlaneElement.AnimatedParts[n].StartPostion , PlaneElement.AnimatedParts[n].EndPostion , use_progress);
					}
					if (PlaneElement.AnimatedParts[n].RotatePart) {
						PlaneElement.AnimatedParts[n].AnimatedPart.transform.localEulerAngles = LerpAngleDirection(PlaneElement.AnimatedParts[n].StartRot , PlaneElement.AnimatedParts[n].EndRot , use_progress);
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns to Folded with the propeller winding down; _startAnimation and flight state are left
	/// as they are.
	/// </summary>
	public void ResetPlane() {
		m_currentStage = PlaneStage.Folded;
		m_progress = 0f;

		m_TargetRPM = 0f;
	}

	/// <summary>
	/// Propeller targets: Folded 0, Prepare and SetFold 0.5, Takeoff and Landing 1. InTheAir keeps
	/// the previous target.
	/// </summary>
	public void SetPlaneStage(PlaneStage stage) {
		m_currentStage = stage;
		m_progress = 0f;

		if (m_currentStage == PlaneStage.Folded) {
			m_TargetRPM = 0f;
		}
		else if (m_currentStage == PlaneStage.Prepare) {
			m_TargetRPM = 0.5f;
		}
		else if (m_currentStage == PlaneStage.Takeoff) {
			m_TargetRPM = 1f;
		}
		else if (m_currentStage == PlaneStage.Landing) {
			m_TargetRPM = 1f;
		}
		else if (m_currentStage == PlaneStage.SetFold) {
			m_TargetRPM = 0.5f;
		}
	}

	/// <summary>
	/// Ignored once airborne. Detaches the plane, switches straight to InTheAir at full propeller,
	/// and reports member index, pose and speed to the squad before a main plane is reparented
	/// under it.
	/// </summary>
	public void PlaneTakeoff(float speed , bool setRunway) {
		if (m_currentStage == PlaneStage.InTheAir) {
			return;
		}

		transform.SetParent(null);
		m_currentStage = PlaneStage.InTheAir;
		m_progress = 0f;
		m_TargetRPM = 1f;

		m_Speed = speed;

		sq.SquadPlaneHasTakeoff(MemberNum , transform.position , transform.eulerAngles , speed , setRunway);

		if (MainPlane) {
			transform.SetParent(sq.transform);
		}
	}

	/// <summary>
	/// Only in Takeoff or Landing. Progress is speed over a tenth-and-eleventh of the flying speed:
	/// with FlyingStageSpeed 110, speed 5 gives 0.5 and 10 or more gives 1.
	/// </summary>
	public void TakeoffLandingSpeed(float speed) {
		if (m_currentStage != PlaneStage.Takeoff && m_currentStage != PlaneStage.Landing) {
			return;
		}

		m_progress = Mathf.Clamp01(speed / (PlaneElement.FlyingStageSpeed / 11f));
	}

	public void ControlPlaneAnimationProgress(float t) {
		m_progress = Mathf.Clamp01(t);
	}

	/// <summary>
	/// Each axis takes the shortest way round, so 350 to 10 passes through 0 rather than 180.
	/// </summary>
	private Vector3 LerpAngleDirection(Vector3 from , Vector3 to , float t) {
		useLerpV3.x = Mathf.LerpAngle(from.x , to.x , t);
		useLerpV3.y = Mathf.LerpAngle(from.y , to.y , t);
		useLerpV3.z = Mathf.LerpAngle(from.z , to.z , t);

		return useLerpV3;
	}

	private void GetTargetPos() {
		if (sq == null) {
			return;
		}
		if (m_currentStage != PlaneStage.InTheAir) {
			return;
		}
	}

	public bool CheckInTheAirStage() {
		if (m_currentStage != PlaneStage.InTheAir) {
			return false;
		}

		return true;
	}


	/// <summary>
	/// Uses the first weapon set with a matching ID and reads its root pose at index id. The bounds
	/// check is against WeaponObject, so the obj_root arrays must be at least that long. Every
	/// failure logs an error and returns zero vectors.
	/// </summary>
	public void GetWeaponObjectPosDir(int weaponID , int id , out Vector3 pos , out Vector3 dir) {
		if (PlaneElement == null) {
			Debug.LogError("PlaneElement不存在 , 但是GetWeaponCount被呼叫");

			dir = pos = Vector3.zero;

			return;
		}
		if (PlaneElement.Weapons == null) {
			Debug.LogError("PlaneElement.Weapons不存在 , 但是GetWeaponCount被呼叫");

			dir = pos = Vector3.zero;
			return;
		}
		for (int i = 0; i < PlaneElement.Weapons.Length; i++) {
			if (PlaneElement.Weapons[i].WeaponID == weaponID) {
				if (PlaneElement.Weapons[i].WeaponObject != null && id < PlaneElement.Weapons[i].WeaponObject.Length && id >= 0) {
					pos = PlaneElement.Weapons[i].obj_rootPos[id];
					dir = PlaneElement.Weapons[i].obj_rootRot[id];
					return;
				}
				Debug.LogError("數據異常 , 但是GetWeaponCount被呼叫");

				dir = pos = Vector3.zero;
				return;
			}
		}
		Debug.LogError("找不到數據 , 但是GetWeaponCount被呼叫");

		dir = pos = Vector3.zero;
	}


	public void ShootPlaneWeapon() {
		_droppedWeapon = true;
	}

	/// <summary>
	/// Same lookup as GetWeaponObjectPosDir; returns the NFL_bullet on the munition, which is null
	/// if none is attached.
	/// </summary>
	public NFL_bullet GetWeaponObject(int weaponID , int id) {
		if (PlaneElement == null) {
			Debug.LogError("PlaneElement不存在 , 但是GetWeaponObject被呼叫");
			return null;
		}
		if (PlaneElement.Weapons == null) {
			Debug.LogError("PlaneElement.Weapons不存在 , 但是GetWeaponObject被呼叫");
			return null;
		}
		for (int i = 0; i < PlaneElement.Weapons.Length; i++) {
			if (PlaneElement.Weapons[i].WeaponID == weaponID) {
				if (PlaneElement.Weapons[i].WeaponObject != null && id < PlaneElement.Weapons[i].WeaponObject.Length && id >= 0) {
					return PlaneElement.Weapons[i].WeaponObject[id].GetComponent<NFL_bullet>();
				}
				Debug.LogError("數據異常 , 但是GetWeaponObject被呼叫");
				return null;
			}
		}
		Debug.LogError("找不到數據 , 但是GetWeaponObject被呼叫");
		return null;
	}

	/// <summary>
	/// Stops both loops, parks the plane far below the scene and tells the squad to remove this
	/// member; the stage is not reset here.
	/// </summary>
	public void SquadPlaneReturnToHanger() {
		_droppedWeapon = false;
		_startAnimation = false;

		transform.SetParent(null);
		transform.position = new Vector3(0f , -1000f , 0f);

		sq.RemovedSqaudPlane(MemberNum);
	}

	/// <summary>
	/// Runs only once per sortie. A main plane is detached and given the squad's horizontal speed
	/// so its fall starts from the squad's motion.
	/// </summary>
	public void DropPlane(bool burn) {
		if (_shotDown) {
			return;
		}

		m_TargetRPM = 0f;

		_shotDown = true;

		if (MainPlane) {
			transform.SetParent(null);

			MainPlane = false;

			m_Speed = sq.FlyingSquadHorizonSpeed;
		}

		if (burn) {
			// Burning planes either explode and vanish at once, or carry a fire effect and keep
			// falling until they hit the water.
			if (UnityEngine.Random.value > 0.5f) {
				PlaneElement.Explosion.transform.position = transform.position;
				PlaneElement.Explosion.gameObject.SetActive(true);
				PlaneElement.Explosion.Play();
				gameObject.SetActive(false);
			}
			else {
				PlaneElement.OnFire.transform.SetParent(transform);
				PlaneElement.OnFire.transform.localPosition = PlaneElement.firePos;
				PlaneElement.OnFire.gameObject.SetActive(true);
				PlaneElement.OnFire.Play();
			}
		}
	}
}
