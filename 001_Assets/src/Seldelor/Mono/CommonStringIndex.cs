public enum CommonStringIndex
{
    EnterBattleError,
}
