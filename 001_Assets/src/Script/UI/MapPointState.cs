/// <summary>
/// Map point states numbered 0 to 5 in declaration order.
/// </summary>
public enum MapPointState
{
    hargor = 0,
    over = 1,
    Bravo = 2,
    Charlie = 3,
    Delta = 4,
    Echo = 5,
}
