/*
 * Steers and fires one AI ship on a timer. On each think tick it picks the nearest unsunk enemy
 * inside the sight range, then either follows its master or closes on that target, and it fires
 * every gun whose range reaches. Initialize must run first, because Update returns early while
 * _ship is null. Steering writes objectSpeed and turnAngle on the ship, and firing writes
 * faceAngle and shootAngle and then calls ShootGuns for each barrel.
 */
using System.Collections.Generic;
using UnityEngine;

public class Wars_AIObject : MonoBehaviour
{
    public int aiLevel;
    public Wars_ShipLocalValue master;
    public int aiBehaviour;

    private Wars_ShipLocalValue _ship;
    private List<Wars_ShipLocalValue> _enemies;
    private float _sightRange;
    private float _fireRange;
    private float _thinkTimer;

    public void Initialize(Wars_ShipLocalValue ship, List<Wars_ShipLocalValue> enemies, float sightRange, float fireRange)
    {
        _ship = ship;
        _enemies = enemies;
        _sightRange = sightRange;
        _fireRange = fireRange;
    }

    void Update()
    {
        if (_ship == null || _ship.sunk)
            return;
        _thinkTimer -= Time.deltaTime;
        if (_thinkTimer > 0f)
            return;
        // A higher aiLevel thinks more often: level 4 gives 0.25 s, and levels below 1 count as 1,
        // giving 1 s.
        _thinkTimer = 1f / Mathf.Max(aiLevel, 1);

        Wars_ShipLocalValue target = null;
        // Starting at _sightRange means only enemies closer than the sight range can be chosen.
        float targetDis = _sightRange;
        for (int i = 0; i < _enemies.Count; i++)
        {
            if (_enemies[i] == null || _enemies[i].sunk)
                continue;
            float dis = Vector3.Distance(_enemies[i].transform.position, _ship.transform.position);
            if (dis < targetDis)
            {
                target = _enemies[i];
                targetDis = dis;
            }
        }

        // Following the master wins only with aiBehaviour 0 and a live master. Firing below still
        // happens while following.
        if (master != null && !master.sunk && aiBehaviour == 0)
        {
            SteerTo(master.transform.position, Wars_Values.DistanceRate, false);
        }
        else if (target != null)
        {
            // Holds at 80% of the lesser of fireRange and the longest gun range; for example,
            // min(1000, 800) * 0.8 = 640.
            SteerTo(target.transform.position, Mathf.Min(_fireRange, GetMaxFiringRange()) * 0.8f, true);
        }
        else
        {
            // With nothing to follow or attack, the ship stops and stops turning.
            _ship.objectSpeed = 0f;
            _ship.turnAngle = 0f;
        }
        if (target != null)
        {
            FireAt(target);
        }
    }

    /// <summary>
    /// The angle is the signed turn from the current heading to the goal's bearing. Inside
    /// keepDistance, attack mode turns 90 degrees off the bearing, and follow mode matches the
    /// master's heading and speed. turnAngle is the angle divided by 45 and clamped to ±1, so 30
    /// degrees gives 0.67.
    /// </summary>
    void SteerTo(Vector3 goal, float keepDistance, bool broadside)
    {
        Vector3 dir = goal - _ship.transform.position;
        float angle = Mathf.DeltaAngle(_ship.transform.eulerAngles.y, Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg);
        float dis = new Vector2(dir.x, dir.z).magnitude;
        _ship.objectSpeed = 1f;
        if (dis <= keepDistance)
        {
            if (broadside)
            {
                angle -= 90f * Mathf.Sign(angle);
            }
            else
            {
                angle = Mathf.DeltaAngle(_ship.transform.eulerAngles.y, master.transform.eulerAngles.y);
                _ship.objectSpeed = master.objectSpeed;
            }
        }
        _ship.turnAngle = Mathf.Clamp(angle / 45f, -1f, 1f);
    }

    /// <summary>
    /// Returns 0 when no gun is mounted, which also makes the attack keep distance 0.
    /// </summary>
    float GetMaxFiringRange()
    {
        float range = 0f;
        for (int i = 0; i < _ship.gunMounted.Length; i++)
        {
            if (_ship.gunMounted[i] != null && _ship.gunMounted[i].gunObject != null)
            {
                range = Mathf.Max(range, _ship.gunMounted[i].gunObject.GetMaxFiringRange());
            }
        }
        return range;
    }

    void FireAt(Wars_ShipLocalValue target)
    {
        Vector3 dir = target.transform.position - _ship.transform.position;
        float dis = new Vector2(dir.x, dir.z).magnitude;
        _ship.faceAngle = Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg;
        _ship.shootAngle = dis;
        for (int i = 0; i < _ship.gunMounted.Length; i++)
        {
            Wars_NavalGun gun = _ship.gunMounted[i] == null ? null : _ship.gunMounted[i].gunObject;
            // A gun fires only when the target lies within both fireRange and that gun's own
            // maximum range.
            if (gun == null || dis > Mathf.Min(_fireRange, gun.GetMaxFiringRange()))
                continue;
            for (int barrel = 0; barrel < gun.barrels; barrel++)
            {
                gun.ShootGuns(barrel);
            }
        }
    }
}
