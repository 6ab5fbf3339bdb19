public enum SToCEvent
{
    PlayerBattleInfo = 2404,
    ConfirmHit = 2408,
    ShipDebuff = 2425,
    ShipHPChange = 2426,
}
