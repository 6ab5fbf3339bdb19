/// <summary>
/// An enum with no members; zero is its only default value.
/// </summary>
public enum OceanShipType
{
}
