/// <summary>
/// Login module states whose values skip 1, going from None at 0 to Login at 2.
/// </summary>
public enum LoginModule
{
	None = 0,
	Login = 2,
	RegisterNew = 3,
	SelectServer = 4,
}
