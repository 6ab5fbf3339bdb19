/// <summary>
/// Static container of nested enums. BattleType runs from MISSION 1 through ARENA 5, while ACASS,
/// REPLEMENT_POINT, NEUTRAL and NORMAL copy their values from PlayerStatus, MapPointState and
/// WarsCaptureOwnerCode, so they change whenever those enums do.
/// </summary>
public static class Constant
{
    public enum BattleType
    {
        MISSION = 1,
        INVASION,
        RAID,
        PVP,
        ARENA,
    }

    public enum AttackerInfo
    {
        TEMP_SHIP = 0,
        SPY = 1,
        ACASS = (int)PlayerStatus.IsOnWreck,
        CLONE_SHIP = 7,
    }

    public enum ShipStatus
    {
        CURRENTMISSION = 2,
    }

    public enum WreckSubReason
    {
        ENEMY_PLANE,
    }

    public enum CapturePointType
    {
        REPLEMENT_POINT = (int)MapPointState.hargor,
    }

    public enum CapturePointStatus
    {
        NEUTRAL = (int)WarsCaptureOwnerCode.None,
        NORMAL = (int)WarsCaptureOwnerCode.Own,
    }

    public enum CapturePointContend
    {
        CONTENDED = 1,
    }
}
