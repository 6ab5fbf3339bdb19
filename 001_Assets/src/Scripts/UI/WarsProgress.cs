/// <summary>
/// Progress values: NameSet is 1 and NationSelected is 2.
/// </summary>
public enum WarsProgress
{
    NameSet = 1,
    NationSelected = 2,
}
