/// <summary>
/// Server return codes; SC_SUCC, value 0, is the only one.
/// </summary>
public enum ENUM_RetCode
{
    SC_SUCC = 0,
}
