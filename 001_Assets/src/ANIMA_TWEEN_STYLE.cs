/// <summary>
/// Static holder for a single integer constant, ONCE_TRUE, equal to zero.
/// </summary>
public static class ANIMA_TWEEN_STYLE
{
    public const int ONCE_TRUE = 0;
}
