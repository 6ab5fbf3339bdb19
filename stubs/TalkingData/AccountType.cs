// Stand-in for AccountType (TalkingData Game Analytics SDK).
public enum AccountType
{
}
