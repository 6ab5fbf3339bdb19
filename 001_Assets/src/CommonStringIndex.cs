/// <summary>
/// Enum with one explicit member, EnterBattleError, fixed at 20021.
/// </summary>
public enum CommonStringIndex
{
    EnterBattleError = 20021,
}
