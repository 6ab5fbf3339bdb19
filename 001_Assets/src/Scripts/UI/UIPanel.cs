/// <summary>
/// Panel identifiers numbered from 0 in declaration order.
/// </summary>
public enum UIPanel
{
    MainMenuPanel,
    ReturnPanel,
    CoatingPanel,
    ShipUnlockPanel,
}
