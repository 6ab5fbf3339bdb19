/// <summary>
/// Purchase results: Success is 0, and later codes count up.
/// </summary>
public enum PayReturn
{
    Success = 0,
    SystemIsDown,
    PurchaseAccountError,
    UnknownError,
}
