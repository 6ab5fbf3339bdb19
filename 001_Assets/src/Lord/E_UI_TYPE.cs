/// <summary>
/// UI types; NONO, value 0, is the only one.
/// </summary>
public enum E_UI_TYPE
{
    NONO,
}
