/*
 * Drives one reusable projectile: a Start method launches it, FixedUpdate steers it each physics
 * step, and a collision or a range limit returns it to an idle state. Shells (HE, AP) fly on their
 * physics arc with the nose turned along velocity and end on water entry. Torpedoes (TP) get lift
 * and horizontal thrust while below the sea height from OceanControlSystem, and end after
 * travelling their range. Hits on another team's ship are reported through
 * NFLSceneManager.RequestConfirmHit. ResetBulletState undoes what the Start methods set, so the
 * object can be launched again.
 */
using System;
using System.Linq;
using UnityEngine;

public class NFL_bullet : MonoBehaviour
{
    /// <summary>
    /// Colliders enabled on launch and disabled on reset; StartShooting also sets each one to
    /// ignore the colliders passed in by the caller.
    /// </summary>
    public Collider[] UsedColliders;
    public ParticleSystem WaterTail;
    public ParticleSystem HitWater;
    public ParticleSystem WaterExposion;
    public bool m_shooting;
    public int Team;
    public int seatID;
    public int setID;
    public int hitID;
    public int bulletID;
    public BulletType Type;
    public float m_range;
    public float m_safeRange;
    public float m_force;
    /// <summary>
    /// Distance counted only while a torpedo is underwater; it is compared against m_safeRange for
    /// arming and against m_range + m_safeRange for expiry.
    /// </summary>
    public float m_movedDis;
    /// <summary>
    /// Sea height at the bullet's position, refreshed only in the TP branch; other types compare
    /// against its last stored value.
    /// </summary>
    public float m_depth;
    private Rigidbody m_rigi;
    public Vector3 m_lastPos;
    public Vector3 m_shootPos;
    public Vector3 m_shootDir;
    public float _originalDrag;
    /// <summary>
    /// Scale for torpedo thrust, recomputed in FixedUpdate each time the bullet crosses down
    /// through the sea height.
    /// </summary>
    public float _speedpara;
    /// <summary>
    /// Effects are detached from the bullet so they keep playing at their world position when the
    /// bullet object is deactivated. The drag is saved so a reset can restore it after water entry
    /// changes it.
    /// </summary>
    private void Awake()
    {
        this.m_rigi = base.GetComponent<Rigidbody>();
        if (this.WaterTail != null)
        {
            this.WaterTail.transform.SetParent(null);
            this.WaterTail.gameObject.hideFlags = HideFlags.HideInHierarchy;
            this.WaterTail.gameObject.SetActive(false);
        }
        if (this.HitWater != null)
        {
            this.HitWater.transform.SetParent(null);
            this.HitWater.gameObject.hideFlags = HideFlags.HideInHierarchy;
        }
        if (this.WaterExposion != null)
        {
            this.WaterExposion.transform.SetParent(null);
            this.WaterExposion.gameObject.hideFlags = HideFlags.HideInHierarchy;
        }
        _originalDrag = m_rigi.drag;
    }
    /// <summary>
    /// Launches with an impulse along dir. Impulse = speed × mass, so the velocity change is 25 for
    /// TP, or force for HE and AP, whatever the mass. The safe range is cleared, so hits count at
    /// once.
    /// </summary>
    public void StartShooting(int team,int seatID,int setID,int hitID,int bulletID, int type, Vector3 pos, Vector3 dir, float range, float force, float initSpeed, Collider[] colliders)
    {
        this.m_movedDis = 0f;
        this.m_safeRange = 0f;
        base.transform.SetParent(null);
        base.gameObject.SetActive(true);
        this.Team = team;
        this.seatID = seatID;
        this.setID = setID;
        this.hitID = hitID;
        this.bulletID = bulletID;
        this.Type = (BulletType)type;
        this.m_shootPos = pos;
        this.m_shootDir = dir;
        base.transform.position = pos;
        base.transform.forward = dir;
        this.m_range = range;
        this.m_force = force;
        this.m_rigi.isKinematic = false;
        if (this.Type == BulletType.TP)
        {
            this.m_rigi.AddForce(25f * this.m_rigi.mass * dir, ForceMode.Impulse);
        }
        else if (this.Type == BulletType.HE || this.Type == BulletType.AP)
        {
            this.m_rigi.AddForce(force * this.m_rigi.mass * dir, ForceMode.Impulse);
        }
        this.m_shooting = true;
        if (colliders != null && this.UsedColliders != null)
        {
            for (int i = 0; i < this.UsedColliders.Length; i++)
            {
                this.UsedColliders[i].enabled = true;
                for (int j = 0; j < colliders.Length; j++)
                {
                    // Contacts with these colliders never reach OnCollisionEnter while the ignore
                    // flag stays set.
                    Physics.IgnoreCollision(this.UsedColliders[i], colliders[j], true);
                }
            }
        }
        this.m_rigi.isKinematic = false;

    }

    /// <summary>
    /// Sets velocity directly instead of applying an impulse, and takes a safe range. The stored
    /// shoot direction is flattened to the horizontal plane because it only drives torpedo thrust
    /// in x and z. Colliders are enabled but no collisions are ignored.
    /// </summary>
    public void StartShootingWithInitSpeed(int team,int seatID,int setID,int hitID,int bulletID,int type, Vector3 pos, Vector3 dir,float range,float s_range, float force, Vector3 initSpeed)
    {
        base.transform.SetParent(null);
        base.gameObject.SetActive(true);
        this.m_movedDis = 0f;
        this.Team = team;
        this.seatID = seatID;
        this.setID = setID;
        this.hitID = hitID;
        this.bulletID = bulletID;
        this.Type = (BulletType)type;
        this.m_shootPos = pos;
        this.m_shootDir = dir;
        base.transform.position = pos;
        base.transform.forward = dir;
        this.m_shootDir.y = 0f;
        this.m_shootDir.Normalize();
        this.m_range = range;
        this.m_safeRange = s_range;
        this.m_force = force;
        if (this.UsedColliders != null)
        {
            for (int i = 0; i < this.UsedColliders.Length; i++)
            {
                this.UsedColliders[i].enabled = true;
            }
        }
        this.m_rigi.isKinematic = false;
        this.m_rigi.velocity = initSpeed;
        // Hides a torpedo wake left active by an earlier run.
        if (WaterTail != null && WaterTail.gameObject.activeSelf)
        {
            WaterTail.gameObject.SetActive(false);
        }
        this.m_shooting = true;
    }
    private void FixedUpdate()
    {

        if (!this.m_shooting)
        {
            return;
        }
        switch (Type)
        {
            case BulletType.HE:
                ProjectileMovement();
                break;
            case BulletType.AP:
                ProjectileMovement();
                break;
            case BulletType.TP:
                ProjectileMovement();
                this.m_depth = OceanControlSystem.GetSeaHeight(transform.position);
                if (m_rigi.position.y < m_depth)
                {
                    // The wake appears only once the torpedo has passed its safe range, and sits
                    // on the surface directly above it.
                    if (this.m_movedDis >= this.m_safeRange)
                    {
                        this.WaterTail.transform.position = new Vector3(base.transform.position.x, this.m_depth, base.transform.position.z);
                        if (!this.WaterTail.gameObject.activeSelf)
                        {
                            this.WaterTail.gameObject.SetActive(true);
                        }
                    }
                    // Upward acceleration grows with depth below the surface, capped at 1.5: with
                    // gravity -9.81 it equals gravity's magnitude at 1 m deep, and reaches 1.5 ×
                    // 9.81 ≈ 14.7 from 1.5 m down.
                    this.m_rigi.AddForce(Vector3.up * (Mathf.Min(Mathf.Max(this.m_depth - this.m_rigi.position.y, 0f), 1.5f) * Physics.gravity.y * -1f), ForceMode.Acceleration);
                    this.m_rigi.AddForce(new Vector3(this.m_shootDir.x * this.m_force * _speedpara * 1.5f, 0f, this.m_shootDir.z * this.m_force * _speedpara * 1.5f), ForceMode.Acceleration);
                    // Distance is estimated from thrust rather than measured: force 10 at a 0.02 s
                    // step adds 0.3 per step.
                    this.m_movedDis += this.m_force * 1.5f * Time.fixedDeltaTime;
                    if (this.m_movedDis >= this.m_range + this.m_safeRange)
                    {
                        this.ResetBulletState();
                    }
                }
                break;
            default:
                break;
        }

        // Detects the step where the bullet goes from above the sea height to at or below it.
        if (this.m_lastPos.y > m_depth)
        {
            if (transform.position.y <= m_depth)
            {
                HitWater.transform.position = new Vector3(base.transform.position.x, m_depth, base.transform.position.z);
                HitWater.Play();
                if (transform.position.y > m_depth)
                {
                    m_rigi.drag = _originalDrag;
                }
                 
                else
                {
                    m_rigi.drag = 5f;
                }
                // With mass 1 and drag 5 this gives 1 × 5 / ((50 − 5) / 50) = 5 / 0.9 ≈ 5.56.
                _speedpara = m_rigi.mass * m_rigi.drag / Mathf.Clamp01((50f - m_rigi.drag) / 50f);
                // Shells and AA rounds end on touching water; torpedoes keep running.
                if (Type == BulletType.HE || Type == BulletType.AP || Type == BulletType.AA)
                {
                    ResetBulletState();
                }
            }
        }
        this.m_lastPos = base.transform.position;
    }

    /// <summary>
    /// Turns the body to face its velocity so the nose follows the arc; at zero speed LookRotation
    /// has no direction, so the rotation is left alone.
    /// </summary>
    private void ProjectileMovement()
    {
        if (m_rigi.velocity != Vector3.zero)
        {
            Quaternion targetRotation = Quaternion.LookRotation(new Vector3(m_rigi.velocity.x, m_rigi.velocity.y, m_rigi.velocity.z));
            m_rigi.rotation = targetRotation;
        }
    }
    private void CollisionToTarget(Transform target, Vector3 contactPos, Vector3 contactN)
    {
        // Trigger volumes, and hits on a bullet that has already been reset, are ignored.
        if (target.GetComponent<Collider>().isTrigger)
        {
            return;
        }
        if (!base.gameObject.activeSelf)
        {
            return;
        }
        Wars_ShipLocalValue wars_ShipLocalValue = target.root.GetComponent<Wars_ShipLocalValue>();
        if (wars_ShipLocalValue != null )
        {
            // A hit counts only on another team's ship and only after the safe range. In every
            // other case the bullet still explodes and resets below.
            if (wars_ShipLocalValue.originTeamID != this.Team && this.m_movedDis >= this.m_safeRange)
            {
                int num = 0;
                // Hit section index: 0 by default, 1 for the middle box, 2 for the rear box.
                if (target.name == "MidHitBox")
                {
                    num = 1;
                }
                else if (target.name == "RearHitBox")
                {
                    num = 2;
                }
                bool isBreachHit = (UnityEngine.Mathf.Asin(base.transform.forward.y) * 57.29578f / 45f + UnityEngine.Random.value * 0.9 > 1.0) ? true : false;
                bool isHitfromLeft = wars_ShipLocalValue.transform.InverseTransformPoint(m_shootPos).x < 0f;
                NFLSceneManager.RequestConfirmHit(this.seatID, this.setID, wars_ShipLocalValue.seatID, num, this.hitID, this.bulletID);
            }
        }
        // The explosion is placed at the last stored sea height under the bullet, whatever was
        // hit.
        WaterExposion.transform.position = new Vector3(base.transform.position.x, m_depth, base.transform.position.z);
        WaterExposion.Play();
        ResetBulletState();
    }


    private void OnCollisionEnter(Collision target)
    {
        // Only the first contact is used; the third argument is the movement over the last step.
        this.CollisionToTarget(target.contacts[0].otherCollider.transform, target.contacts[0].point, this.m_lastPos - this.m_rigi.position);
    }
    /// <summary>
    /// Returns the bullet to idle: no longer steered, not colliding, kinematic and hidden, with its
    /// drag restored.
    /// </summary>
    private void ResetBulletState()
    {
        this.m_shooting = false;
        if (this.UsedColliders != null)
        {
            for (int i = 0; i < this.UsedColliders.Length; i++)
            {
                this.UsedColliders[i].enabled = false;
            }
        }
        this.m_rigi.isKinematic = true;
        this.m_rigi.drag = _originalDrag;
        base.gameObject.SetActive(false);
    }
}
