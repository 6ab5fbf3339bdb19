/*
 * Drives the mailbox screens of a new player at the main menu and checks both the client's data in
 * Wars_Values.p_data and the server account. The three cases are claiming the welcome mail's
 * attachment, claiming all into a bag that fills up, and deleting read mails. Each test makes its
 * own account with ToMenu, reaches screens by clicking object paths, and waits with Boot.Until for
 * the server's answers.
 */
using System.Linq;
using MsgClass;
using NorneDor;
using UnityEngine.Host;
using UnityEngine.UI;
using Xunit;

// The mailbox against the stand-in game server.
public class MailTests
{
    static string TextAt(string path) { return ScreenPrinter.Find(path).GetComponent<Text>().text; }

    /// <summary>A new player on the main menu with a name and a first ship; its account on the server.</summary>
    public static GameServer.Account ToMenu(string account)
    {
        Boot.Captain(account, account);
        // The account is found by the id the client received at sign-in, so a test can add mails
        // and read the server's copy of goods and mail status.
        return StandIns.Game.FindAccount(Wars_Values.p_data.id);
    }

    /// <summary>
    /// ItemList is paged, so this flattens every page and sums every stack of the item, because one
    /// item can sit in several stacks.
    /// </summary>
    static int InBag(int itemId) { return Wars_Values.p_data.ItemList.SelectMany(page => page).Where(i => i.ItemID == itemId).Sum(i => i.Count); }

    [Fact]
    public void TheWelcomeMailsAttachmentIsClaimedIntoTheBag()
    {
        GameServer.Account a = ToMenu("mailer1");
        Assert.Equal("!", TextAt("MainMenuPanel/MailNotify"));
        Boot.Click("MainMenuPanel/OpenMail_Bn");
        Boot.Until(() => Boot.Shown("MailProtoType(Clone)/LetterTitle"));
        Assert.Equal("Welcome aboard", TextAt("MailProtoType(Clone)/LetterTitle"));

        Boot.Click("MailProtoType(Clone)");
        Assert.Equal("Welcome, Commander! A gift for your first voyage is attached.", TextAt("Mail/Content"));
        Boot.Click("Mail/DrawBtn");
        Boot.Until(() => Boot.Shown("GetItemTipsPanel/UIBody/TitleText"));

        Assert.True(Boot.Shown("Mail/DrawedIcon/DrawedText"));
        Assert.Equal(2, InBag(101));
        Assert.Equal(51000, Wars_Values.p_data.p_moneyN);
        Assert.Contains(a.Goods, g => g.goodsID == 101 && g.goodsNum == 2);
        Assert.Equal(0, a.UnreadMails);
    }

    [Fact]
    public void ClaimingAllStopsAtAFullBagAndAFullBagRefusesTheRest()
    {
        GameServer.Account a = ToMenu("mailer2");
        // The attachment's count equals StartItemSlots, which is what lets this mail fill the bag
        // so that a later claim is refused.
        a.SendMail(GameServer.Account.SystemMail, "", "4", "4", new GoodsInfo { goodsType = (int)GoodsType.ITEM, goodsID = 401, goodsNum = GameServer.Account.StartItemSlots });
        Boot.Click("MainMenuPanel/OpenMail_Bn");
        Boot.Until(() => Boot.Shown("MailProtoType(Clone)/LetterTitle"));

        Boot.Click("DrawAllBtn");
        Boot.Until(() => Boot.Shown("m_ContentText") && TextAt("m_ContentText") == "The inventory is full.");
        Boot.Click("m_OkBtn");
        // After the refused claim-all, exactly one mail must still be unread; Single throws if
        // there are none or several.
        MailInfo left = a.Mails.Single(m => m.status != GameServer.Account.Read);

        Boot.Click("MailProtoType(Clone)");
        Boot.Click("Mail/DrawBtn");
        Assert.Equal("The inventory is full.", TextAt("m_ContentText"));
        // The single claim is refused too, so the count of read mails stays at one and the
        // unclaimed mail is still on the server.
        Assert.Equal(1, a.Mails.Count(m => m.status == GameServer.Account.Read));
        Assert.Contains(left, a.Mails);
    }

    [Fact]
    public void AReadMailIsDeletedWithTheReadOnes()
    {
        GameServer.Account a = ToMenu("mailer3");
        a.SendMail(GameServer.Account.SystemMail, "", "3", "3");
        Boot.Click("MainMenuPanel/OpenMail_Bn");
        Boot.Until(() => Boot.Shown("MailProtoType(Clone)/LetterTitle"));
        Assert.Equal("Maintenance", TextAt("MailProtoType(Clone)/LetterTitle"));
        Boot.Click("MailProtoType(Clone)");
        // Opening the mail marks it read on the server, and the delete below must wait for that to
        // find a read mail.
        Boot.Until(() => a.Mails.Count(m => m.status == GameServer.Account.Read) == 1);

        Boot.Click("DeleteAllBtn");
        // Of the two mails, the opened one is deleted and the unread welcome mail stays on the
        // client, on the server and on screen.
        Boot.Until(() => Wars_Values.p_data.MailDic.Count == 1);
        Assert.Single(a.Mails);
        Assert.Equal("Welcome aboard", TextAt("MailProtoType(Clone)/LetterTitle"));
        Assert.Equal(1, ScreenPrinter.Active().Count(g => g.name == "MailProtoType(Clone)"));
    }
}
