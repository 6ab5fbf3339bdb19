/*
 * Runs one pooled projectile (shell, torpedo or depth charge, chosen by useData.pathType) from
 * launch until it returns to BulletPoolSystem. StartShooting resets the per-flight state and
 * launches the rigidbody with an impulse. FixedUpdate shapes the motion for each path type, and
 * Update handles water entry and running out of range. LateUpdate sweeps a ray between positions,
 * and both that sweep and OnCollisionEnter feed CollisionToTarget, which ends the flight, requests
 * a hit confirmation or makes the shell bounce. Each path that clears shooting also returns the
 * object under bulletModel, so SetReuseID must be set before the object can go back to its pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class Wars_BulletsControl : MonoBehaviour {
	public Transform bulletObject;
	public Transform subPart;
	/// <summary>
	/// Gate for Update, FixedUpdate and LateUpdate; false means the object is idle or already
	/// handed back to the pool.
	/// </summary>
	private bool shooting;
	private Wars_BulletData useData;
	private float shootingForce;
	private Vector3 shootDirection;
	private Wars_NavalGun shooter;
	/// <summary>
	/// Torpedo forward thrust, with x and y always kept equal. It ramps up from zero after water
	/// entry, is capped at shootingForce and also drains torpRange.
	/// </summary>
	public Vector2 energyLost;
	/// <summary>
	/// Set at most once per water entry; a bounce clears it so the entry can be detected again.
	/// </summary>
	public bool hitWater;
	/// <summary>
	/// Countdown of 0.15 s between a shell touching water and its splash and return to the pool.
	/// </summary>
	private float delayCounter;
	/// <summary>
	/// Seconds left with rigidbody collisions switched off. A finished countdown is clamped to
	/// exactly 0, and CollisionToTarget only ends a non-bouncing hit once it is 0.
	/// </summary>
	private float ignoreTime;
	private Vector3 waterPos;
	public float flyTimer;
	/// <summary>
	/// Set to -1 at launch and to flyTimer when a depth charge goes under. OnTriggerStay needs
	/// dcTimer - flyTimer to be at least 1.3.
	/// </summary>
	public float dcTimer;
	private int bulletType;
	/// <summary>
	/// Remaining travel budget, 250 when StartShooting receives range &lt;= 0. Reaching zero or
	/// below ends the flight in Update.
	/// </summary>
	public float torpRange;
	private int hitID;
    public bool d;
	private bool underWater;
	/// <summary>
	/// Blocks a second hit confirmation against a ship within one flight, including after a bounce.
	/// </summary>
	private bool hitted;
	public bool bounce;
	/// <summary>
	/// Value compared against the armour threshold in CollisionToTarget to decide a ricochet.
	/// </summary>
	private float bounceOff;
    /// <summary>
    /// Rigidbody position at the previous sweep; LateUpdate briefly reuses it to hold the
    /// displacement.
    /// </summary>
    private Vector3 lastPos;
    private Ray ray;
    private RaycastHit hitInfo;
	private bool invisible;
    private Rigidbody m_rigi;
    /// <summary>
    /// Sea surface height sampled under the projectile; a running torpedo is held about 0.25 below
    /// it.
    /// </summary>
    public float depth;

    /// <summary>
    /// Renderers and particle systems that ProcessHideInMap toggles.
    /// </summary>
    [SerializeField]
    private List<MeshRenderer> _meshRendererList = new List<MeshRenderer>();
    [SerializeField]
    private List<ParticleSystem> _particleSystemList = new List<ParticleSystem>();



    /// <summary>
    /// Only checked for null before hit confirmations are requested.
    /// </summary>
    private NFLSceneManager _SceneManage;
    /// <summary>
    /// Pool key passed to BulletPoolSystem.ReturnBulletToPool.
    /// </summary>
    private string bulletModel;
    /// <summary>
    /// Launch position after the muzzle offset; its side in the target's local space picks the left
    /// or right belt.
    /// </summary>
    private Vector3 _originalPos;


    private MinimapPanel _minimap;
    /// <summary>
    /// Emission is a struct handle, but setting enabled on it writes through to the particle
    /// system.
    /// </summary>
    private ParticleSystem.EmissionModule emModuel;


    /// <summary>
    /// Calibre buckets used only to choose sound names.
    /// </summary>
    private enum GunSizeType 
    {
        None,
        Small,
        Medium,
        Large
    }
    private GunSizeType gunSizeType;

    /// <summary>
    /// Buckets gunInch as [0.1, 5.1) Small, [5.1, 12) Medium and [12, 30] Large. Anything else
    /// stays None, which leaves the sound names built from it empty. Example: 8 is Medium, 12 is
    /// Large, 40 is None.
    /// </summary>
    private GunSizeType GetGunSizeType(Wars_NavalGun gun)
    {
        GunSizeType gunSizeType = GunSizeType.None;
        if (gun.gunG.gunInch >= range1 && gun.gunG.gunInch< range2)
        {
            gunSizeType = GunSizeType.Small;
        }
        else if (gun.gunG.gunInch >= range2 && gun.gunG.gunInch < range3)
        {
            gunSizeType = GunSizeType.Medium;
        }
        else if (gun.gunG.gunInch >= range3 && gun.gunG.gunInch <= range4)
        {
            gunSizeType = GunSizeType.Large;
        }
            return gunSizeType;
    }

    private float range1 = 0.1f;
    private float range2 = 5.1f;
    private float range3 = 12f;
    private float range4 = 30f;
    /// <summary>
    /// Sound for hitting a non-water object: bulletType 0 uses the he_ set and 1 the ap_ set. Any
    /// other type, or a None size, passes an empty name.
    /// </summary>
    private void SetAPAndHEHitObjSound() 
    {
        string soundStr = string.Empty;
        if (this.bulletType==0)
        {
            switch (gunSizeType)
            {
                case GunSizeType.Small:
                    soundStr = "he_small";
                    break;
                case GunSizeType.Medium:
                    soundStr = "he_medium";
                    break;
                case GunSizeType.Large:
                    soundStr = "he_large";
                    break;
            }
        }
        else if (this.bulletType == 1)
        {
            switch (gunSizeType)
            {
                case GunSizeType.Small:
                    soundStr = "ap_light";
                    break;
                case GunSizeType.Medium:
                    soundStr = "ap_medium";
                    break;
                case GunSizeType.Large:
                    soundStr = "ap_weight";
                    break;
            }
        }
        SourceManager2.ins.Play3DBulletSound(soundStr, transform.position);
    }

	/// <summary>
	/// Caches the rigidbody before any StartShooting call uses it.
	/// </summary>
	private void Awake() {
        ray = new Ray();
        m_rigi = GetComponent<Rigidbody>();
	}

    private void Start()
    {
        // Falls back to the object tagged SceneStatus when the static instance is not set yet.
        _SceneManage = NFLSceneManager._instance;
        if (_SceneManage == null) {
            GameObject s = GameObject.FindWithTag("SceneStatus");
            if (s != null)
                _SceneManage = s.GetComponent<NFLSceneManager>();
        }
    }
    public void SetReuseID(string id)
    {
        this.bulletModel = id;
    }

    
	/// <summary>
	/// Re-arms a reused object, so every per-flight field is reset here before the launch impulse.
	/// </summary>
	public void StartShooting(Wars_BulletData input, float force, Vector3 pos, Vector3 direction, float range, Wars_NavalGun gun, int bulletType, int hitID, float b, bool invisible) {
		this.bulletType = bulletType;
        this.gunSizeType = GetGunSizeType(gun);
		useData = input;
		shooter = gun;
		transform.position = pos;
		transform.forward = direction;
		this.hitID = hitID;
		this.invisible= invisible;
		shootingForce = force;
		energyLost.x = energyLost.y = 0;
		shootDirection = direction;
		hitWater = false;
		shooting = true;
		hitted = false;
		bounce = false;
		bounceOff = b;
		// Ballistic shells start 2 units ahead of the muzzle along the aim.
		if (useData.pathType == 0) {
            transform.position = pos + transform.forward * 2f;
			transform.forward = direction;
		}
		if(invisible)
        {
			if (bulletObject != null)
				bulletObject.gameObject.SetActive(false);
			if (GetComponent<MeshRenderer>() != null)
				GetComponent<MeshRenderer>().enabled = false;
			if (GetComponent<TrailRenderer>() != null)
				GetComponent<TrailRenderer>().enabled = false;
        }
		else
        {
			if (bulletObject != null && !bulletObject.gameObject.activeSelf)
				bulletObject.gameObject.SetActive(true);
			if (GetComponent<MeshRenderer>() != null)
				GetComponent<MeshRenderer>().enabled = true;
			if (GetComponent<TrailRenderer>() != null)
				GetComponent<TrailRenderer>().enabled = true;
        }
		if (! gameObject.activeSelf)
			gameObject.SetActive(true);
		if (range <= 0)
			torpRange = 250;
		else
			torpRange = range;
		// Launching below y = 0 marks the projectile underwater, which suppresses the entry splash
		// and sound.
		if (pos.y < 0f)
			underWater = true;
		// A pooled body may still carry motion from its last flight, so velocity is zeroed before
		// the impulse. With a unit direction, force * mass as an impulse gives a speed of exactly
		// force; torpedoes always get 25.
		m_rigi.velocity = m_rigi.angularVelocity = Vector3.zero;
        if (useData.pathType == 1)
        {
            m_rigi.AddForce(25f * m_rigi.mass * direction, ForceMode.Impulse);
        }
        else
        {
			m_rigi.AddForce(force * m_rigi.mass * direction, ForceMode.Impulse);
		}
        // Collisions stay off for 0.6 s for torpedoes and 0.2 s otherwise, so the projectile can
        // clear its own ship.
        if (useData.pathType == 1)
            ignoreTime = 0.6f;
		else
			ignoreTime = 0.2f;
		m_rigi.detectCollisions = false;
        // Resetting lastPos keeps the first sweep from spanning back to the previous flight's
        // position.
        lastPos = m_rigi.position;
		dcTimer = -1f;
        this._originalPos = transform.position;
		// Enemy torpedoes (gunType 1 from another team) are registered with the water surface
		// observer when one exists.
		if (gun.gunG.gunType == 1 && WaterSurfObserveColider._ins != null && gun.shipValue.playerTeam != NFLSceneManager.player.playerTeam) {
			WaterSurfObserveColider._ins.AddTorpedo(this);
		}
	}

	private void Update() {
		if (!shooting)
			return;
		// Range exhausted: a torpedo bursts at sea level and a depth charge shows a ship-hit
		// effect, unless the projectile is invisible; then the flight ends.
		if (torpRange <= 0f) {
            if (!invisible)
            {
                if (useData.pathType == 1)
                {
                    waterPos = new Vector3(transform.position.x, 0, transform.position.z);
                    HitParticlePoolSystem.GetParticle(HitParticlePoolSystem.HitParticleHitType.Sea, useData.HitWaterParticle)
                    .EmitParticlesWithPos(waterPos);
                    SourceManager2.ins.Play3DBulletSound("torpedo_bomb", transform.position);
                }
                else if (useData.pathType == 2)
                {
                    HitParticlePoolSystem.GetParticle(HitParticlePoolSystem.HitParticleHitType.Ship, useData.HitShipParticle)
                    .EmitParticlesWithPos(transform.position);
                }
            }
			BulletPoolSystem.ReturnBulletToPool(bulletModel, this);
			shooting = false;
			if (subPart != null)
				subPart.gameObject.SetActive(false);
			return;
		}
		// Mode 0 treats the sea as flat at y = 0. Other modes sample the wave height only once the
		// projectile is below the highest possible crest.
		if (Wars_Values.gameMode == 0) {
			if (transform.position.y <= 0 && !hitWater) {
				hitWater = true;
				delayCounter = 0.15f;
				waterPos = new Vector3(transform.position.x, 0, transform.position.z);
				if (useData.pathType == 1 || useData.pathType == 2) {
					if (!underWater && !invisible) {
						HitParticlePoolSystem.GetParticle(HitParticlePoolSystem.HitParticleHitType.Sea, useData.HitWaterParticle).EmitParticlesWithPos(waterPos);
						SourceManager2.ins.Play3DBulletSound("into_the_water", transform.position);
					}
				}
			}
		} else
		if (transform.position.y <= OceanControlSystem.waveHeight + OceanControlSystem.waveAmplitude) {
			depth = OceanControlSystem.GetSeaHeight(transform.position);
			if (transform.position.y <= depth && !hitWater) {
				hitWater = true;
				delayCounter = 0.15f;
				waterPos = new Vector3(transform.position.x, 0, transform.position.z);
				if (useData.pathType == 1 || useData.pathType == 2) {
					if (!underWater && !invisible) {
						HitParticlePoolSystem.GetParticle(HitParticlePoolSystem.HitParticleHitType.Sea, useData.HitWaterParticle).EmitParticlesWithPos(waterPos);
						SourceManager2.ins.Play3DBulletSound("into_the_water", transform.position);
					}
				}
			}
		}
		// Shells finish after the 0.15 s delay, which at 60 fps is about nine frames. The splash
		// sits at the recorded entry point and the sound depends on calibre.
		if (hitWater && useData.pathType == 0) {
			delayCounter -= Time.deltaTime;
			if (delayCounter <= 0f) {
				delayCounter = 0f;
				if (!invisible) {
					HitParticlePoolSystem.GetParticle(HitParticlePoolSystem.HitParticleHitType.Sea, useData.HitWaterParticle).EmitParticlesWithPos(waterPos);
				}
				BulletPoolSystem.ReturnBulletToPool(bulletModel, this);
				shooting = false;
                string soundstr=string.Empty;
                switch (gunSizeType)
                {
                    case GunSizeType.Small:
                        soundstr = "ShellToWater_small";
                        break;
                    case GunSizeType.Medium:
                        soundstr = "ShellToWater_mid";
                        break;
                    case GunSizeType.Large:
                        soundstr = "ShellToWater_large";
                        break;
                }
				SourceManager2.ins.Play3DBulletSound(soundstr, transform.position);
			}
		}
	}


    private void FixedUpdate() {
        if (!shooting)
            return;
        // Counts down by fixedDeltaTime; once below zero it is clamped to 0 and collisions come
        // back on.
        if (ignoreTime > 0f) {
            ignoreTime -= Time.fixedDeltaTime;
            if (ignoreTime < 0f) {
                ignoreTime = 0;
                m_rigi.detectCollisions = true;
            }
        }

        if (useData.pathType == 0)
            ProjectileMovement();
        else
        if (useData.pathType == 1) {
            ProjectileMovement();
			// Torpedo in water: on the first step with subPart inactive, drag becomes 1 and
			// shootingForce is divided by 0.98. Example: 20 becomes about 20.41.
			if (hitWater) {
				if(!subPart.gameObject.activeSelf)
                {
					m_rigi.drag = 1f;
					subPart.GetComponent<ParticleSystem>().Clear();
					subPart.gameObject.SetActive(true);
					shootingForce = shootingForce / ((100 - m_rigi.drag * 2) / 100);
                }
				// Below the running depth, a force made of 1.5 times the depth error plus
				// gravity's magnitude lifts it. Otherwise it gets an extra downward acceleration
				// of half of gravity.
				if (m_rigi.position.y < depth - 0.25f) {
					m_rigi.AddForce(Vector3.up * ((depth - 0.25f - m_rigi.position.y) * 1.5f + Physics.gravity.y * -1), ForceMode.Force);
				}
				else {
					m_rigi.AddForce(Vector3.up * Physics.gravity.y * 0.5f, ForceMode.Acceleration);
				}
				// Horizontal thrust along the facing, scaled by energyLost, drag and 1.5.
				m_rigi.AddForce(new Vector3(transform.forward.x * energyLost.x * m_rigi.drag * 1.5f, 0, transform.forward.z * energyLost.y * m_rigi.drag * 1.5f), ForceMode.Force);
				// Thrust grows by 5 per second up to shootingForce. Example: reaching 20 takes
				// about 4 s.
				if (energyLost.x < shootingForce) {
					energyLost.x += 5f * Time.fixedDeltaTime;
					energyLost.y = energyLost.x;
					if (energyLost.x > shootingForce)
						energyLost.y = energyLost.x = shootingForce;
				}
				// Range drains at 1.5 times the current thrust per second, so at thrust 20 a
				// default 250 lasts about 8 s plus the ramp.
				torpRange -= energyLost.x * 1.5f * Time.fixedDeltaTime;
			}
		}
		else
		if (useData.pathType == 2) {
			// A depth charge flies ballistically above y = 0. On first submersion it is stopped
			// and shows subPart, and dcTimer starts.
			if (m_rigi.position.y >= 0f) {
				ProjectileMovement();
			}
			else {
				if (!subPart.gameObject.activeSelf && !invisible) {
					m_rigi.velocity = Vector3.zero;
					subPart.GetComponent<ParticleSystem>().Clear();
					subPart.gameObject.SetActive(true);
					dcTimer = flyTimer;
				}
				// An upward acceleration of 0.991 of gravity's magnitude; against gravity on the
				// body, this leaves a very slow sink.
				m_rigi.AddForce(Vector3.up * Physics.gravity.y * 0.991f * -1, ForceMode.Acceleration);
			}
		}
	}

	private void LateUpdate() {
		if (!shooting)
			return;
		// to avoid high-speed bullets missing their collision to target
		if (Time.frameCount % 3 != 0) 
			return;
        // Torpedoes are excluded. The ray starts at the previous position and runs along the
        // displacement for its length, ignoring layer 8. Example: a move from (0,10,0) to
        // (0,10,90) casts 90 units along +z.
        if (lastPos != m_rigi.position && useData.pathType != 1) {
            ray.origin = lastPos;
            lastPos = m_rigi.position - lastPos;
            ray.direction = lastPos.normalized;
			if (Physics.Raycast(ray, out hitInfo, lastPos.magnitude, ~(1 << 8))) {
				CollisionToTarget(hitInfo.collider.transform, hitInfo.point, lastPos - m_rigi.position);
            }
        }
        // Restores lastPos from the displacement to the current position for the next sweep.
        lastPos = m_rigi.position;
	}

	private void ProjectileMovement() {
		// LookRotation of a zero vector is invalid, so the facing is kept while the body is at
		// rest.
		if (m_rigi.velocity != Vector3.zero) {
			Quaternion newForward = Quaternion.LookRotation(new Vector3(m_rigi.velocity.x, m_rigi.velocity.y, m_rigi.velocity.z));
			m_rigi.rotation = newForward;
		}
	}

    /// <summary>
    /// While the minimap is open and an observer exists, meshes and particle emission go off when
    /// the horizontal distance is beyond EffectiveSightRange * DistanceRate. Example: sight 10 with
    /// rate 100 hides a projectile 1200 away. With the map closed everything is shown.
    /// </summary>
    private void ProcessHideInMap()
    {
        if (_minimap == null)
        {
            _minimap = UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel");
        }
        if (_minimap != null)
        {
            
            

            if (_minimap.GetMapOpenState())
            {
                if (NFLSceneManager.observer!=null)
                {
                    if (_meshRendererList != null&& _meshRendererList.Count>0)
                    {
                        // Squared distances are compared, which avoids a square root.
                        float _x = Mathf.Pow((base.gameObject.transform.position.x - NFLSceneManager.observer.transform.position.x), 2);
                        float _z = Mathf.Pow((base.gameObject.transform.position.z - NFLSceneManager.observer.transform.position.z), 2);
                        if (_x + _z > Mathf.Pow(NFLSceneManager.observer.EffectiveSightRange * Wars_Values.DistanceRate, 2))
                        {
                            for (int i = 0; i < _meshRendererList.Count; i++)
                            {
                                _meshRendererList[i].enabled = false;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < _meshRendererList.Count; i++)
                            {
                                _meshRendererList[i].enabled = true;
                            }
                        }
                    }

                    if (_particleSystemList != null && _particleSystemList.Count>0)
                    {
                        float _x = Mathf.Pow((base.gameObject.transform.position.x - NFLSceneManager.observer.transform.position.x), 2);
                        float _z = Mathf.Pow((base.gameObject.transform.position.z - NFLSceneManager.observer.transform.position.z), 2);
                        if (_x + _z > Mathf.Pow(NFLSceneManager.observer.EffectiveSightRange * Wars_Values.DistanceRate, 2))
                        {
                            for (int i = 0; i < _particleSystemList.Count; i++)
                            {
                                emModuel = _particleSystemList[i].emission;
                                emModuel.enabled = false;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < _particleSystemList.Count; i++)
                            {
                                emModuel = _particleSystemList[i].emission;
                                emModuel.enabled = true;
                            }
                        }
                    }
                }  
            }
            else
            {
                if (_meshRendererList != null && _meshRendererList.Count > 0)
                {
                    for (int i = 0; i < _meshRendererList.Count; i++)
                    {
                        _meshRendererList[i].enabled = true;
                    }
                }
                if (_particleSystemList != null && _particleSystemList.Count >0)
                {
                    for (int i = 0; i < _particleSystemList.Count; i++)
                    {
                        emModuel =_particleSystemList[i].emission;
                        emModuel.enabled = true;
                    }
                }
            }
        }
    }

    private void OnCollisionEnter(Collision target)
    {
        // Only the first contact point is used.
        CollisionToTarget(target.contacts[0].otherCollider.transform, target.contacts[0].point, lastPos - m_rigi.position);
    }

    private void OnTriggerStay(Collider target)
    {
        // Proximity fuse for depth charges (bulletType 4) against a submarine hull. Both the
        // target root and the charge must be deep enough, the target must not be the shooter, and
        // the timer gap must be at least 1.3.
        if (bulletType != 4)
            return;
        if (target.transform.root.position.y > -0.5f)
            return;
        if (transform.position.y > -2f)
            return;
        if (target.transform.root == shooter.transform.root)
            return;
        if ((dcTimer - flyTimer) < 1.3f)
            return;
        Wars_ShipLocalValue t = target.transform.root.GetComponent<Wars_ShipLocalValue>();
        if (t == null)
            return;
        if (t.shipData.type != HULLClASSIFICATION.SS)
            return;
        if (!invisible)
        {
            HitParticlePoolSystem.GetParticle(HitParticlePoolSystem.HitParticleHitType.Ship, useData.HitShipParticle)
            .EmitParticlesWithPos(transform.position);
        }
        // Hitbox index: Mid is 1, Rear is 2, anything else 0. A charge below the target's root
        // adds 3, plus 3 more on the right side, giving 0 to 8. Example: rear, below, right gives
        // 2 + 3 + 3 = 8.
        int deckPos = 0;
        if (target.name == "MidHitBox")
            deckPos = 1;
        else if (target.name == "RearHitBox")
            deckPos = 2;
        bool isTop = transform.position.y > target.transform.root.position.y ? true : false;
        bool isLeft = t.transform.InverseTransformPoint(_originalPos).x < 0f;
        if (!isTop)
        {
            deckPos += 3;
            if (!isLeft)
                deckPos += 3;
        }
        if (_SceneManage != null)
            NFLSceneManager.RequestConfirmHit(shooter.transform.root.GetComponent<Wars_ShipLocalValue>().seatID, t.seatID, deckPos, hitID);
        BulletPoolSystem.ReturnBulletToPool(bulletModel, this);
        shooting = false;
        if (subPart != null)
            subPart.gameObject.SetActive(false);
    }

    private Wars_ShipLocalValue targetShip;
    private Vector3 m_Pos = Vector3.zero;
    /// <summary>
    /// Shared by the physics contact and the ray sweep. Triggers, inactive objects and the
    /// shooter's own ship are ignored.
    /// </summary>
    private void CollisionToTarget(Transform target, Vector3 contactPos, Vector3 contactN) {
		if (target.GetComponent<Collider>().isTrigger)
			return;
		if (!gameObject.activeSelf)
			return;
		// Contacts more than 1 below the lowest wave trough are dropped, except for torpedoes.
		if (contactPos.y < OceanControlSystem.waveHeight - OceanControlSystem.waveAmplitude - 1f && useData.pathType != 1) {
            return;
        }
		if (target.root == shooter.transform.root)
			return;
		// A depth charge explodes on any solid contact. m_Pos.y is never assigned, so the burst
		// sits at sea level.
		if (bulletType == 4) {
            m_Pos.x = contactPos.x;
            m_Pos.z = contactPos.z;
			HitParticlePoolSystem.GetParticle(HitParticlePoolSystem.HitParticleHitType.Sea, useData.HitWaterParticle).EmitParticlesWithPos(m_Pos);
			SourceManager2.ins.Play3DBulletSound("torpedo_bomb", transform.position);
			if (subPart != null)
				subPart.gameObject.SetActive(false);
			BulletPoolSystem.ReturnBulletToPool(bulletModel, this);
			hitted = bounce = shooting = false;
			return;
		}
		else
		if(bulletType==3&& torpRange< 0.05f)
        {   
            m_Pos.x = contactPos.x;
            m_Pos.z = contactPos.z;
            HitParticlePoolSystem.GetParticle(HitParticlePoolSystem.HitParticleHitType.Sea, useData.HitWaterParticle).EmitParticlesWithPos(m_Pos);
			SourceManager2.ins.Play3DBulletSound("torpedo_bomb", transform.position);
			if (subPart != null)
				subPart.gameObject.SetActive(false);
			BulletPoolSystem.ReturnBulletToPool(bulletModel, this);
			hitted = bounce = shooting = false;
			return;
		}
		// Anything without a ship component simply absorbs the projectile with effects, and the
		// flight ends.
		targetShip = target.root.GetComponent<Wars_ShipLocalValue>();
		if (targetShip == null) {
			if (useData.pathType == 0) {
				Vector3 vec = contactPos;
				if (vec.y < 0)
					vec.y = 0;
				if (!invisible) {
					HitParticlePoolSystem.GetParticle(HitParticlePoolSystem.HitParticleHitType.Ship, useData.HitShipParticle).EmitParticlesWithPos(vec, contactN);
					SetAPAndHEHitObjSound();
				}
			}
			else
			if (useData.pathType == 1) {
				m_Pos.x = contactPos.x;
				m_Pos.z = contactPos.z;
				HitParticlePoolSystem.GetParticle(HitParticlePoolSystem.HitParticleHitType.Ship, useData.HitShipParticle).EmitParticlesWithPos(
				  m_Pos
				  );
				SourceManager2.ins.Play3DBulletSound("torpedo_bomb", transform.position);
			}
			if (subPart != null)
				subPart.gameObject.SetActive(false);
			BulletPoolSystem.ReturnBulletToPool(bulletModel, this);
			hitted = bounce = shooting = false;
			return;
		}
		if (target.root != shooter.transform.root && !hitted) {
			int deckPos = 0;
			if (target.name == "MidHitBox")
				deckPos = 1;
			else
			if (target.name == "RearHitBox")
				deckPos = 2;
			// Chooses deck or belt from the launch pitch in degrees divided by 45, plus a random 0
			// to 0.9, against 1. Example: a 30-degree shot gives 0.667 + r and hits the deck when
			// r > 0.333; 45 degrees or more always hits the deck.
			bool isTop = (Mathf.Asin(shootDirection.y) * 57.29578f / 45f + Random.value * 0.9) > 1 ? true : false;
			// shell hit bullet-belt can bounce
			bool isLeft = targetShip.transform.InverseTransformPoint(_originalPos).x < 0f;
			if (bulletType == 1) {
				if (isTop) {
					// Armour-piercing shells ricochet when that armour section is present and
					// bounceOff exceeds 1 - ((armour / 8 - gunInch) * 1.5 + 10 * (1 -
					// armorPiercing)) / 100. Example: armour 96, 8 inch and piercing 0.5 give a
					// threshold of 0.89.
					if (targetShip.deck[deckPos] > 0 && bounceOff > 1f - ((targetShip.deckArmor[deckPos] / 8f - shooter.gunG.gunInch) * 1.5f + 10f * (1f - shooter.gunG.armorPiercing)) / 100f) {
						bounce = true;
						hitted = true;
					}
				}
				else
				if (isLeft) {
					if (targetShip.beltLeft[deckPos] > 0 && bounceOff > 1f - ((targetShip.beltArmor[deckPos] / 8f - shooter.gunG.gunInch) * 1.5f + 10f * (1f - shooter.gunG.armorPiercing)) / 100f) {
						bounce = true;
						hitted = true;
					}
				} else
				if (targetShip.beltRight[deckPos] > 0 && bounceOff > 1f - ((targetShip.beltArmor[deckPos] / 8f - shooter.gunG.gunInch) * 1.5f + 10f * (1f - shooter.gunG.armorPiercing)) / 100f) {
					bounce = true;
					hitted = true;
				}
			}
			// Same 0 to 8 section indexing as the depth charge fuse.
			if (!isTop) {
				deckPos += 3;
				if (!isLeft)
					deckPos += 3;
			}
			// Hits on sunk ships are not reported, and none are sent without a scene manager.
			if (targetShip != null && !targetShip.sunk)
            {
				if(_SceneManage!=null)
					NFLSceneManager.RequestConfirmHit(shooter.transform.root.GetComponent<Wars_ShipLocalValue>().seatID, targetShip.seatID, deckPos, hitID);
			}
        }
		// A non-bouncing contact while ignoreTime is still running leaves the projectile flying.
		if (!bounce && ignoreTime == 0) {
			if (useData.pathType == 0) {
				Vector3 vec = contactPos;
				if (vec.y < 0)
					vec.y = 0;
				if (!invisible) {
					HitParticlePoolSystem.GetParticle(HitParticlePoolSystem.HitParticleHitType.Ship, useData.HitShipParticle).EmitParticlesWithPos(vec, contactN);
					SetAPAndHEHitObjSound();
				}
			}
			else
			if (useData.pathType == 1) {
				m_Pos.x = contactPos.x;
				m_Pos.z = contactPos.z;
				HitParticlePoolSystem.GetParticle(HitParticlePoolSystem.HitParticleHitType.Ship, useData.HitShipParticle).EmitParticlesWithPos(
				  m_Pos);
				SourceManager2.ins.Play3DBulletSound("torpedo_bomb", transform.position);
			}
			if (subPart != null)
				subPart.gameObject.SetActive(false);
			BulletPoolSystem.ReturnBulletToPool(bulletModel, this);
			hitted = bounce = shooting = false;
		}
		else
		if (bounce) {
			// A bounce turns collisions off for 0.5 s and clears hitWater so a later water entry
			// is seen again. It kicks the shell upward with an impulse of 30, while hitted stays
			// set so no second hit is confirmed.
			bounce = false;
			m_rigi.detectCollisions = false;
			ignoreTime = 0.5f;
			hitWater = false;
			m_rigi.AddForce(Vector3.up * 30f, ForceMode.Impulse);
            string soundstr = string.Empty;
            switch (gunSizeType)
            {
                case GunSizeType.Small:
                    soundstr = "Ricochet_light";
                    break;
                case GunSizeType.Medium:
                    soundstr = "Ricochet_medium";
                    break;
                case GunSizeType.Large:
                    soundstr = "Ricochet_weight";
                    break;
            }
            SourceManager2.ins.Play3DBulletSound(soundstr, transform.position);
		}
	}

    /// <summary>
    /// Gun from the latest StartShooting; null before the first launch.
    /// </summary>
    public Wars_NavalGun GetShootGunInfo()
    {
        return shooter;
    }
}
