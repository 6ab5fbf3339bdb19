/// <summary>
/// Server selection sources with explicit values 0 to 4, where None is zero.
/// </summary>
public enum SelectServerFrom
{
	None = 0,
	Login = 1,
	RegisterNew = 2,
	FastRegister = 3,
	SelectServerBtn = 4,
}
