/*
 * Debuff kinds, fire and flooding, numbered explicitly from one.
 */
using UnityEngine;
public enum DebuffType
{
    OnFire = 1,
    Flooding = 2,
}
