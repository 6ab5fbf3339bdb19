public enum StringKeyID
{
    PurchaseErrorStrID,
    GetDiamondSuccessStrID,
    VerifyErrorStrID,
    DisconnectStrID,
}
