/*
 * Plain data for one reward's name, icon, amount and description.
 */
using UnityEngine;

public class Reward
{
    public string RewardName;
    public string RewardIcon;
    public int RewardNum;
    public string RewardDescr;
}
