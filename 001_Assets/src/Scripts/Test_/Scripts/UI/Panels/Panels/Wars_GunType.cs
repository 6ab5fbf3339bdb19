/// <summary>
/// Gun kinds, each equal to a GunTypeShortForm value for direct casting.
/// </summary>
public enum Wars_GunType
{
    Main = (int)GunTypeShortForm.gun,
    TorpedoTwin = (int)GunTypeShortForm.tpd,
    AntiSubMarine = (int)GunTypeShortForm.asw,
    TorpedoSubMarine = (int)GunTypeShortForm.stpd,
    TorpedoQuad = (int)GunTypeShortForm.wtpd,
}
