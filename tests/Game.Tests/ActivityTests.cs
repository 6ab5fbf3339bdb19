using UnityEngine.Host;
using UnityEngine.UI;
using Xunit;

// Activities against the stand-in servers.
public class ActivityTests
{
    /// <summary>
    /// Finds the object at the path through ScreenPrinter and reads its Text component, so the path
    /// must name an object that carries a Text.
    /// </summary>
    static string TextAt(string path) { return ScreenPrinter.Find(path).GetComponent<Text>().text; }

    /// <summary>
    /// Before opening the panel, checks that the menu's event badge reads "!". Waits until the
    /// first activity tab's label is shown, so callers can read or click ActivityTip(Clone) entries
    /// straight away. Returns the server's account so tests can assert on its state.
    /// </summary>
    static GameServer.Account OpenActivities(string account)
    {
        GameServer.Account a = MailTests.ToMenu(account);
        Assert.Equal("!", TextAt("MainMenuPanel/EventNotify"));
        Boot.Click("MainMenuPanel/OpenActivity_Bn");
        Boot.Until(() => Boot.Shown("ActivityTip(Clone)/text"));
        return a;
    }

    [Fact]
    public void AMonthSignInRewardIsClaimedAndShownTaken()
    {
        GameServer.Account a = OpenActivities("active1");
        Assert.Equal("Monthly sign-in", TextAt("ActivityTip(Clone)/text"));
        Boot.Click("monthSignCtrl/But_Sign");
        Boot.Until(() => Boot.Shown("monthSignCtrl/SignedMarkList0"));

        Assert.True(Boot.Shown("monthSignCtrl/But_IsSigned"));
        // A single sign-in marks only the first day of the month's list.
        Assert.False(Boot.Shown("monthSignCtrl/SignedMarkList1"));
        // The server records the sign-in on activity 11, the same id the refused requests in
        // ARewardNotReachedIsRefused use.
        Assert.Equal(1, a.Acts[11].finishTask);
        Assert.Equal(50500, Wars_Values.p_data.p_moneyN);
        Assert.Equal(2, a.Level);   // the day's 100 EXP
    }

    [Fact]
    public void AFirstPayRewardStaysLockedWhileNothingIsPaid()
    {
        GameServer.Account a = OpenActivities("active2");
        Boot.Click("ActivityTip(Clone)#5");
        Assert.True(Boot.Shown("firstPay/ChargeBtn"));
        Assert.False(Boot.Shown("firstPay/RewardBtn"));
        Boot.Click("firstPay/First_GrayBtn");
        Assert.Equal("Complete the payment first.", TextAt("ErrorMessage/GridRoot/MessageList0"));

        // Sends the award request straight to the server to get past the locked button, then
        // checks that the server refuses it too. The status stays 0 and the gold stays at 1000.
        bool refused = false;
        NetManager.AddErrorListener(2600, sd => refused = true);
        Singleton<ServerEventMgr>.Instance.RequestGetActAward(15, "1", 6);
        Boot.Until(() => refused);
        Assert.Equal(0, a.Acts[15].status);
        Assert.Equal(1000, a.GoldMoney);
    }

    [Fact]
    public void BindingAnEmailOpensTheBindRewards()
    {
        GameServer.Account a = OpenActivities("active3");
        Boot.Click("ActivityTip(Clone)#9");
        Assert.True(Boot.Shown("mailBindRewardItem/But1_NotCompleted"));
        Boot.Type("EamilInputField", "captain@example.com");
        Boot.Click("But_Bind");
        Boot.Until(() => Boot.Shown("mailBindRewardItem/But1_AllowRewarded"));

        Assert.Equal("captain@example.com", StandIns.Web.Accounts.Find(x => x.PlayerId == a.PlayerId).Email);
        Boot.Click("mailBindRewardItem/But1_AllowRewarded");
        Boot.Until(() => Boot.Shown("mailBindRewardItem/But1_IsRewarded"));
    }

    [Fact]
    public void ALevelFourPlayerIsShownTheDailyPopUpThatLeadsToTheActivities()
    {
        GameServer.Account a = MailTests.ToMenu("active4");
        Assert.False(Boot.Shown("PopNoticePanel/PopPanel"));
        // The level is raised only on the server's account, so the test signs out and in again
        // before it expects the pop-up.
        a.Level = 4;
        Boot.Click("MainMenuPanel/SettingBtn");
        Boot.Click("SettingPanel/m_ChangeAccountBtn");
        Boot.Until(() => Boot.Shown("StartGamePanel/m_ClickRegionObj"));
        Boot.Click("m_ClickRegionObj");
        Boot.Click("m_LoginBtn");
        Boot.Until(() => Boot.Shown("m_EnterGameBtn"));
        Boot.Click("m_EnterGameBtn");
        Boot.Until(() => Boot.Shown("PopNoticePanel/PopPanel/ButNext"));

        Boot.Click("PopNoticePanel/PopPanel/ButNext");
        Boot.Click("PopNoticePanel/PopPanel/ButGo");
        Assert.False(Boot.Shown("PopNoticePanel/PopPanel"));
        Assert.Equal("Monthly sign-in", TextAt("ActivityTip(Clone)/text"));
    }

    [Fact]
    public void ARewardNotReachedIsRefused()
    {
        GameServer.Account a = MailTests.ToMenu("active5");
        int refused = 0;
        NetManager.AddErrorListener(2600, sd => refused++);
        ServerEventMgr server = Singleton<ServerEventMgr>.Instance;
        server.RequestGetActAward(12, "2", 3);   // 3 days logged in: the player has 1
        server.RequestGetActAward(13, "1", 4);   // 5 minutes at sea: not yet
        // The first day's sign-in is the only one of the four requests that is granted. That is
        // why refused stops at 3 and finishTask reads 1.
        server.RequestGetActAward(11, "1", 11);
        server.RequestGetActAward(11, "2", 11);  // the second day's sign-in on the first
        // All four replies arrive asynchronously, so the test waits for the third refusal before
        // it reads the account.
        Boot.Until(() => refused == 3);
        Assert.Equal(1, a.Acts[11].finishTask);

        // Moves the server's clock 301 seconds on, one past the five minutes at sea. The same
        // request for activity 13 is then granted, and refused staying at 3 shows that no new
        // refusal came.
        GameServer.Account.ClockOffset += 5 * 60 + 1;
        server.RequestGetActAward(13, "1", 4);
        Boot.Until(() => a.Acts[13].finishTask == 1);
        Assert.Equal(3, refused);
    }
}
