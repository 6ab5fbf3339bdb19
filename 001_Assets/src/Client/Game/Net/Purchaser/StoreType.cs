/// <summary>
/// Store types; IAP, value 0, is the only one.
/// </summary>
public enum StoreType
{
    IAP,
}
