/// <summary>
/// Language options with implicit values 0, 1 and 2 in declaration order.
/// </summary>
public enum Language
{
	EN,
	CH,
	JP,
}
