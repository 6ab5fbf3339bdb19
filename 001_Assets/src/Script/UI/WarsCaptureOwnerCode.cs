/// <summary>
/// Capture owner codes: None is 0 and Own is 1.
/// </summary>
public enum WarsCaptureOwnerCode
{
    None = 0,
    Own = 1,
}
