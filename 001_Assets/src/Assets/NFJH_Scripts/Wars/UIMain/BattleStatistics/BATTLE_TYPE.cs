/// <summary>
/// Battle types; Mission, value 1, is the only one.
/// </summary>
public enum BATTLE_TYPE
{
    Mission = 1,
}
