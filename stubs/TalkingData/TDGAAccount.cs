// Stand-in for TDGAAccount and AccountType (TalkingData Game Analytics SDK): the account is accepted and sent nowhere.
public class TDGAAccount
{
    private TDGAAccount() { }

    public static TDGAAccount SetAccount(string accountId) { return new TDGAAccount(); }

    public void SetAccountType(AccountType type) { }
}

public enum AccountType
{
}
