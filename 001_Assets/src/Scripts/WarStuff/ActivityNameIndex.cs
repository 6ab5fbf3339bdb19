/// <summary>
/// Activity indices numbered from 0 in declaration order, Total included.
/// </summary>
public enum ActivityNameIndex
{
    FirstRecharge,
    UpPoint,
    LevelBag,
    CumulateLogin,
    TimeRun,
    FuelGive,
    FirstPay,
    ReflowLogin,
    Total,
    LevelGift,
    MonthlyCard,
    MonthSign,
    BindPrize,
}
