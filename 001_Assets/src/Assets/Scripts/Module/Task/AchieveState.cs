/// <summary>
/// Actived and Locked alias values 0 and 1, so they compare equal to NotCompleted and
/// CompletedAndNoReward.
/// </summary>
public enum AchieveState
{
    NotCompleted = 0,
    CompletedAndNoReward = 1,
    CompletedAndNotRewarded = 2,
    Rewarded = 3,
    Actived = NotCompleted,
    Locked = CompletedAndNoReward,
}
