/// <summary>
/// Chat channel codes 1 to 6 in order; War is 8, and 7 is unused.
/// </summary>
public enum EChatChannel
{
    World = 1,
    Team = 2,
    Battle = 3,
    Private = 4,
    Fleet = 5,
    Room = 6,
    War = 8,
}
