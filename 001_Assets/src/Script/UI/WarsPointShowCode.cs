/// <summary>
/// Point display codes: NoShow is 0 and Show is 1.
/// </summary>
public enum WarsPointShowCode
{
    NoShow = 0,
    Show = 1,
}
