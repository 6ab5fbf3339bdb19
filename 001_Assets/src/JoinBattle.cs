/// <summary>
/// Four explicitly numbered members, Single 0 through CustomBattle 3, so their values stay fixed
/// even if the members are reordered.
/// </summary>
public enum JoinBattle
{
    Single = 0,
    InviteBattle = 1,
    Match = 2,
    CustomBattle = 3,
}
