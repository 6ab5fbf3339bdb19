/// <summary>
/// None is -1, so the named kinds take the values 0 to 3 in order.
/// </summary>
public enum e_GunType
{
    None = -1,
    mainGun,
    SubGun,
    Missile,
    AntiAirGun,
}
