/// <summary>
/// Ship classes; Unknown is 0, and BattleShip reuses the BB hull classification value.
/// </summary>
public enum ShipClass
{
    Unknown = 0,
    BattleShip = (int)BASICHULLClASSIFICATION.BB,
}
