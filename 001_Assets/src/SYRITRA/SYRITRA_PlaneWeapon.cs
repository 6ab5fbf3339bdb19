/*
 * A MonoBehaviour that only holds stats for an aircraft weapon: identity, nation, damage, range,
 * spread, ballistics, drop settings and the penalties it puts on the plane that carries it. It has
 * no methods.
 */
using UnityEngine;

public class SYRITRA_PlaneWeapon : MonoBehaviour
{
    public int PlaneWeaponID;
    public string PlaneWeaponName;
    public string PlaneWeaponDesc;
    public string IconPath;
    public NationShortForm Nation;
    public PlaneWeaponType WeaponType;
    public int Damage;
    public float Range;
    public float SafeRange;
    public float Speed;
    public float WeaponInch;
    /// <summary>
    /// The two spread factors default to 1.
    /// </summary>
    public float SpreadF = 1;
    public float SpreadH = 1;
    public float ArmorPiercing;
    public float DebuffRate;
    public int Weight;
    public BulletType BulletType;
    public float FlyingHeight;
    public float DropRange;
    /// <summary>
    /// Drop range, speed and height go with FlyingHeight for weapons that a plane releases.
    /// </summary>
    public float DropSpeed;
    public float DropHeight;
    public int PlaneAttack;
    public int PlaneAccuracy;
    /// <summary>
    /// 挂载时降低的飞机速度
    /// </summary>
    public float WeaponReduceSpeed;
    /// <summary>
    /// 挂载时降低的飞机加速度
    /// </summary>
    public float WeaponReduceAcc;
    /// <summary>
    /// 挂载时降低飞机角速度
    /// </summary>
    public float WeaponReduceAngularSpeed;
    /// <summary>
    /// 挂载时降低飞机角加速度
    /// </summary>
    public float WeaponReduceAngularAcc;
    /// <summary>
    /// 消耗油量系数
    /// </summary>
    public float WeaponConsumeFlightRate;
}
