/*
 * Holds one task type ID and a separate reward state scale that runs from 0 to 3.
 */
using UnityEngine;
public enum TaskType
{
	Tutorial = 300001,
}
	
public enum RewardState
{
	NotCompleted = 0,
	NotAwarded = 1,
	AllowRewared = 2,
	IsRewared = 3,
}
