/// <summary>
/// Weapon kinds, each equal to a GunTypeShortForm value.
/// </summary>
public enum eWeaponType
{
    Main = (int)GunTypeShortForm.gun,
    Tor = (int)GunTypeShortForm.tpd,
    Atk = (int)GunTypeShortForm.asw,
    AntiHeavy = (int)GunTypeShortForm.stpd,
    AntiLight = (int)GunTypeShortForm.wtpd,
}
