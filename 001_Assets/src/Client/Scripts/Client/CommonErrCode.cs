/// <summary>
/// Error codes; NameHasSpace takes the NFLServerError.NameStartWithBlank value.
/// </summary>
public enum CommonErrCode
{
    NameHasSpace = (int)NorneDor.NFLServerError.NameStartWithBlank,
}
