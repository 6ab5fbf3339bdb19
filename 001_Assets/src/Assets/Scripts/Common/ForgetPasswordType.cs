/// <summary>
/// Result codes where zero means success and every failure is negative.
/// </summary>
public enum ForgetPasswordType
{
	Success = 0,
	ParametersError = -1,
	HasnotAccount = -2,
	HasnotBindMail = -3,
	ApplyFail = -4,
}
