using System.Collections.Generic;
using System.Linq;
using MsgClass;
using UnityEngine;
using UnityEngine.Host;
using UnityEngine.UI;
using Xunit;

// Chat between Alice (the game) and Bob (a second connection), marquee, chat bar, bans, GM commands.
public class ChatTests
{
    /// <summary>
    /// Each chat row on screen is an active object whose name starts with Info_; its Text children
    /// are joined in the order GetComponentsInChildren returns them, so a name and a message read
    /// as one string such as "[Alice]: Hello fleet".
    /// </summary>
    static List<string> Lines() { return ScreenPrinter.Active().Where(g => g.name.StartsWith("Info_")).Select(g => string.Concat(g.GetComponentsInChildren<Text>().Select(t => t.text))).ToList(); }
    /// <summary>
    /// Bob's chat goes out as a raw Req_Chat on his own connection; to names the recipient and is
    /// left empty except for the private messages below, which use channel 4.
    /// </summary>
    static void Says(SecondPlayer bob, string msg, int channel = (int)EChatChannel.World, string to = "") { bob.Send(new Req_Chat { channel = channel, msg = msg, toPlayerName = to }, CToSEventCode.S_SendChatInfo); }

    /// <summary>
    /// Needs the chat panel to be open already (ChatBtn clicked), since both paths are under
    /// ChatPanel.
    /// </summary>
    static void Say(string text)
    {
        Boot.Type("ChatPanel/bottom/InputFieldObj", text);
        Boot.Click("ChatPanel/bottom/SendBtn");
    }

    [Fact]
    public void AWorldMessageReachesBobForASpeaker()
    {
        var heard = TeamTests.AliceAndBob("chat1").Hears<Ans_Chat>(SToCEventCode.NotifyChatInfo);
        Boot.Click("MainMenuPanel/ChatBtn");
        Say("Hello fleet");
        Boot.Until(() => heard.Count == 1);
        // The extra frames let the panel draw the row before it is read.
        Player.Frames(30);
        Assert.Equal(new[] { "[Alice]: Hello fleet" }, Lines());
        Assert.Equal("Alice:Hello fleet", heard[0].fromPlayerName + ":" + heard[0].msg);
        Assert.Equal("[Alice]: Hello fleet", Lines()[0]);
        Assert.Equal("4", TeamTests.TextAt("ChatPanel/WorldBtn/Num"));
    }

    [Fact]
    public void APrivateMessageAndItsReply()
    {
        SecondPlayer bob = TeamTests.AliceAndBob("chat2");
        var heard = bob.Hears<Ans_Chat>(SToCEventCode.NotifyChatInfo);
        // Bob whispers to Alice by name; heard reaches 1 because Bob also receives his own
        // whisper, before the private tab is opened.
        Says(bob, "psst", 4, "Alice");
        Boot.Until(() => heard.Count == 1);
        Boot.Click("MainMenuPanel/ChatBtn");
        Boot.Click("ChatPanel/PrivateBtn");
        Assert.Equal(new[] { "[Bob whispers]: psst" }, Lines());

        // Clicking the sender's name in the row picks Bob as the reply target, so the next Say
        // goes to him privately.
        Boot.Click("Info_Common(Clone)/PlayerName");
        Say("hi Bob");
        // heard reaches 2: Bob's echoed whisper, then Alice's reply, while Alice's panel shows
        // both rows.
        Boot.Until(() => heard.Count == 2 && Lines().Count == 2);
        Assert.Equal("Alice:hi Bob", heard[1].fromPlayerName + ":" + heard[1].msg);
        Assert.Equal("[To Bob]: hi Bob", Lines()[1]);
    }

    [Fact]
    public void AWorldMessageInTheMarqueeAndBar()
    {
        // The chat panel is never opened: the line must reach both the marquee and the menu's chat
        // bar on its own.
        Says(TeamTests.AliceAndBob("chat3"), "Convoy at dawn");
        Boot.Until(() => Boot.Shown("Horseracelamp/Content"));
        Assert.Equal("Bob:Convoy at dawn", TeamTests.TextAt("Horseracelamp/Content"));
        Assert.Equal("[World]-Bob: Convoy at dawn", TeamTests.TextAt("SMSPanelForMenu/other1Text/Text"));
        // After 210 more frames the marquee line is expected to be gone.
        Player.Frames(7 * 30);
        Assert.False(Boot.Shown("Horseracelamp/Content"));
    }

    [Fact]
    public void AGmMutesAPlayerByAChatCommand()
    {
        SecondPlayer bob = TeamTests.AliceAndBob("chat4");
        var told = bob.Hears<Ans_AdminCmd>(SToCEventCode.NotifyAdminCmd);
        StandIns.Game.FindAccount(Wars_Values.p_data.id).Admin = true;
        Boot.Click("MainMenuPanel/ChatBtn");
        // "/mute Bob 10" gives a told time 599 to 600 seconds past now, that is ten minutes,
        // leaving room for one second's tick.
        Say("/mute Bob 10");
        Boot.Until(() => told.Count == 1 && Lines().Count == 1);
        Assert.Equal("[System] Muted for a while.", Lines()[0]);
        Assert.InRange(told[0].time - GameServer.Account.Now(), 599, 600);
    }

    [Fact]
    public void AMutedPlayerIsRefusedUntilUnmuted()
    {
        SecondPlayer bob = TeamTests.AliceAndBob("chat5");
        var heard = bob.Hears<Ans_Chat>(SToCEventCode.NotifyChatInfo);
        bob.Account.Admin = true;
        Boot.Click("MainMenuPanel/ChatBtn");
        // Roles swap here: Bob is the admin and mutes Alice by her id.
        bob.Send(new Req_AdminCmd { toPlayerID = Wars_Values.p_data.id, adminCmd = "mute" }, CToSEventCode.S_AdminCmd);
        Boot.Until(() => Lines().Count == 1);
        // Asks the server for the ban state, as login does; the answer adds a second row that is
        // equal to the first.
        Singleton<ServerEventMgr>.Instance.RequestChatBanInfo(); // at login
        Boot.Until(() => Lines().Count == 2 && Lines()[1] == Lines()[0]);
        Assert.Equal("[System] You are muted.", Lines()[0]);

        // The client refuses this line itself with a toast; the empty heard list below shows
        // nothing reached Bob.
        Say("let me talk");
        Assert.Contains("You are muted.", TeamTests.Toasts());
        // Sending through NetManager skips the panel's check, so the server's own mute notice
        // becomes the third row.
        NetManager.Send(new Req_Chat { channel = (int)EChatChannel.World, msg = "anyway" }, CToSEventCode.S_SendChatInfo); // past the window
        Boot.Until(() => Lines().Count == 3);
        Assert.Equal("[System] Muted for a while.", Lines()[2]);

        // Unmuting names Alice instead of giving her id.
        bob.Send(new Req_AdminCmd { toPlayerName = "Alice", adminCmd = "unmute" }, CToSEventCode.S_AdminCmd);
        Boot.Until(() => Lines().Count == 4);
        Assert.Equal("[System] Chat allowed again.", Lines()[3]);
        Assert.Empty(heard);
        Say("thanks");
        Boot.Until(() => heard.Count == 1);
    }

    [Fact]
    public void ChatRules()
    {
        // NFLMenuChat is saved as 0 on the device before launch; with that setting no marquee is
        // expected for Bob's world line.
        Boot.Captain("chat6", "Alice", () => { PlayerPrefs.SetInt("NFLMenuChat", 0); PlayerPrefs.Save(); });
        var bob = new SecondPlayer(30001, "Bob");
        var heard = bob.Hears<Ans_Chat>(SToCEventCode.NotifyChatInfo);
        var told = bob.Hears<Ans_AdminCmd>(SToCEventCode.NotifyAdminCmd);
        Says(bob, "one");
        Says(bob, "two");
        // Two lines in a row: only one is heard, and the second is answered with an admin notify
        // whose time field carries CHAT_NEEDS_INTERVAL.
        Boot.Until(() => heard.Count == 1 && told.Count == 1);
        Assert.Equal((int)ChatBanState.CHAT_NEEDS_INTERVAL, told[0].time);
        Assert.False(Boot.Shown("Horseracelamp/Content"));

        // Zeroing Speakers and clearing LastChat removes the interval wait, so each of the next
        // three sends fails on its own rule; Errors keeps their codes in arrival order.
        bob.Account.Speakers = 0;
        bob.Account.LastChat = default;
        Says(bob, "three");
        Says(bob, "team?", 2);
        Says(bob, "hello?", 4, "Nobody");
        Boot.Until(() => bob.Errors.Count == 3);
        Assert.Equal(new[] { -109006, -109002, -109004 }, bob.Errors);
    }
}
