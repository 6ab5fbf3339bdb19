/// <summary>
/// String keys numbered upward: 20001, 20002, 20003 and 20004.
/// </summary>
public enum StringKeyID
{
    PurchaseErrorStrID = 20001,
    GetDiamondSuccessStrID,
    VerifyErrorStrID,
    DisconnectStrID,
}
