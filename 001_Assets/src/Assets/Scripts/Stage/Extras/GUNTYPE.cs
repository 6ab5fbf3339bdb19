/// <summary>
/// Gives the GunTypeShortForm values as int constants under longer names. For example, TORP equals
/// (int)GunTypeShortForm.tpd.
/// </summary>
public static class GUNTYPE
{
    public const int NORMAL = (int)GunTypeShortForm.gun;
    public const int TORP = (int)GunTypeShortForm.tpd;
    public const int SUBGUN = (int)GunTypeShortForm.aaa;
    public const int ATORP = (int)GunTypeShortForm.asw;
    public const int SUBMARINE = (int)GunTypeShortForm.stpd;
    public const int MTORP = (int)GunTypeShortForm.wtpd;
}
