/*
 * Enum values run 1 to 8 in declaration order and skip 9, because Part is set to 10 explicitly.
 */
namespace NorneDor
{
    public enum WarsLvLimitType
    {
        Mission = 1,
        MakeTeam,
        TechTree,
        Weapon,
        Armor,
        WipeOut,
        Destroyer,
        Battleship,
        Part = 10,
    }
}
