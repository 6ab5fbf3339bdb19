/// <summary>
/// Ship property ids that reuse PropertyName values, and goods types placed after GoodsType.Cube,
/// so that Relic is 20 and Book is 21.
/// </summary>
public static class NFLProto
{
    public enum P_SHIP_PROP
    {
        P_FORWARD = (int)PropertyName.MoveSpeed,
        P_HP = (int)PropertyName.MaxHP,
        P_NORMALCOM = (int)PropertyName.MainGunDmg,
        P_Tor = (int)PropertyName.TorpDmg,
        P_ATK = (int)PropertyName.AntisubDmg,
        P_NOWADD = (int)PropertyName.Displacement,
    }

    public enum _GoodsType
    {
        Relic = (int)NorneDor.GoodsType.Cube + 1,
        Book,
    }
}
