/// <summary>
/// Receipt check results: GetDiamondSuccess is 0, and later codes count up.
/// </summary>
public enum ReceiptReturn
{
    GetDiamondSuccess = 0,
    NotReceiptData,
    FroggerStatusError,
    GoogleSererError,
    VerifyError,
}
