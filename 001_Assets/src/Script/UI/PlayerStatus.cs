/// <summary>
/// Player status values; only IsOnWreck, value 6, is declared.
/// </summary>
public enum PlayerStatus
{
    IsOnWreck = 6,
}
