/// <summary>
/// Adds nothing to SYRITRA_PlaneWeapon: with an empty body it behaves exactly as its base class.
/// </summary>
public class NFL_PlaneWeapon : SYRITRA_PlaneWeapon
{
}
