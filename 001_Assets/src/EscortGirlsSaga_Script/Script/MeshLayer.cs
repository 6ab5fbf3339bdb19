/// <summary>
/// Mesh layers valued 0 to 3: SHIP, SHIP_2, LAND and LAND_2.
/// </summary>
public enum MeshLayer
{
    SHIP,
    SHIP_2,
    LAND,
    LAND_2,
}
