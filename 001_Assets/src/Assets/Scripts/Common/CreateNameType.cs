/// <summary>
/// Two name kinds: Player has value zero and Ship has value one.
/// </summary>
public enum CreateNameType
{
	Player = 0,
	Ship = 1,
}
