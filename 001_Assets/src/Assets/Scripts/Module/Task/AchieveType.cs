/// <summary>
/// Two achievement kinds: Daily is zero and Permanent is one.
/// </summary>
public enum AchieveType
{
	Daily,
	Permanent
}
