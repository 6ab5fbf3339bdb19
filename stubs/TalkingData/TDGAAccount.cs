// Stand-in for TDGAAccount (TalkingData Game Analytics SDK): the account is accepted and sent nowhere.
public class TDGAAccount
{
    private TDGAAccount() { }

    public static TDGAAccount SetAccount(string accountId) { return new TDGAAccount(); }

    public void SetAccountType(AccountType type) { }
}
