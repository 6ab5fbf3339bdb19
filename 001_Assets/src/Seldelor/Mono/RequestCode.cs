public enum RequestCode
{
    LoadedBattleScene = 91,
    PlayerBattleSceneReady = 92,
    MissionLoaded = 93,
    BattleStatus = 94,
    DataStatus = 95,
    FireGun = 109,
    PlayerCapturing = 113,
}
