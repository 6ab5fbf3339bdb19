/// <summary>
/// Enum with a single member, Player, which takes the default value zero.
/// </summary>
public enum Bt_Action
{
    Player,
}
