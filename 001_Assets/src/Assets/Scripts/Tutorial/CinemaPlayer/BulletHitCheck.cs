/*
 * Counts hits on the object it sits on. Each trigger entry, unless turned off with SetLocalActive,
 * shows a hit message, lowers the ship value's hp by the damage amount (3000 unless SetDmg changes
 * it) and sets the hit flag, which callers read and clear with GetHitStatus and SetHitStatus.
 */
using UnityEngine;

public class BulletHitCheck : MonoBehaviour
{
    private bool _beHit;
    private bool _isDead;
    private bool _isActive = true;
    private int _dmg = 3000;
    private Wars_ShipLocalValue cl1;

    public bool GetHitStatus()
    {
        return _beHit;
    }

    public void SetHitStatus(bool status)
    {
        _beHit = status;
    }

    public bool GetDeadStatus()
    {
        return _isDead;
    }

    public void SetLocalActive(bool status)
    {
        _isActive = status;
    }

    public void SetDmg(int dmg)
    {
        _dmg = dmg;
    }
    

    void Start()
    {
        cl1 = gameObject.GetComponent<Wars_ShipLocalValue>();
        cl1.MaxHP = cl1.hp;
    }

    void Update()
    {
    }

    void OnTriggerEnter(Collider collider)
    {
        if (!_isActive)
        {
            return;
        }

        KillMessage.Instance.SetHitMsg(2163, KillMessageSlot.HitType.Normal);

        // An hp already at or below zero is set to 1000 instead of being reduced further.
        if (cl1.hp <= 0)
        {
            cl1.hp = 1000;
        }
        else
        {
            cl1.hp = cl1.hp - _dmg;
        }

        _beHit = true;
    }
}
