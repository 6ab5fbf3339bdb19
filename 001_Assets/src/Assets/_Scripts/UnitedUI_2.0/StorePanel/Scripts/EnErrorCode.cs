public enum EnErrorCode
{
    BuySuccess,
    BuyFailed,
    LimitTimeExpire,
}
