/// <summary>
/// Codes counting up from BuySuccess 20011: BuyFailed is 20012 and LimitTimeExpire is 20013.
/// </summary>
public enum EnErrorCode
{
    BuySuccess = 20011,
    BuyFailed,
    LimitTimeExpire,
}
