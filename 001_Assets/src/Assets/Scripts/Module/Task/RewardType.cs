/*
 * Reward categories with implicit values, from Gold at zero through Item at four.
 */
using UnityEngine;

public enum RewardType
{
    Gold,
    Silver,
    Medal,
    Oil,
    Item
}
