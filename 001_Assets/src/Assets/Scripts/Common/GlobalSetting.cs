/// <summary>
/// Global setting keys with explicit values numbered from 1 to 7.
/// </summary>
public enum GlobalSetting
{
    UnlockNormalRate = 1,
    CancelCountDownTime = 2,
    BoundaryRangeRate = 3,
    MedalMaxLimit = 4,
    PerGoldCanExchangeToGoldRexps = 5,
    HoldOfficerSkilfulGoldRate = 6,
    MaxOfficerSkill = 7
}
