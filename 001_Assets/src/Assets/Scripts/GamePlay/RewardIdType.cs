/*
 * Two reward ID kinds: IntType is zero and IntArrayType is one.
 */
using UnityEngine;

public enum RewardIDType
{
    IntType = 0,
    IntArrayType = 1,
}
