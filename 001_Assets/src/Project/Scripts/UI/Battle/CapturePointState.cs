/// <summary>
/// Capture-point states reusing WarsCaptureOwnerCode values; OURS equals Own, which is 1.
/// </summary>
public enum CapturePointState
{
    OURS = (int)WarsCaptureOwnerCode.Own,
}
