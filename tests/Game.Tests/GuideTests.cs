using UnityEngine.Host;
using UnityEngine.UI;
using Xunit;

// The officer's guided first steps in the menu, and the features that a level unlocks.
public class GuideTests
{
    const string SettingsLine = "Commander, set up your controls first: tap Settings.";
    const string BattleLine = "Your flagship is ready. Tap Battle to put to sea.";

    static string TextAt(string path) { return ScreenPrinter.Find(path).GetComponent<Text>().text; }
    /// <summary>
    /// The account is looked up by the client's player id, so this works only after login.
    /// </summary>
    static int ServerProgress() { return StandIns.Game.FindAccount(Wars_Values.p_data.id).Progress; }

    /// <summary>A new account named and given its first nation: the level 1 guide begins with the officer's comment.</summary>
    static void NewCommander(string account)
    {
        Boot.Captain(account, account);
        Boot.Until(() => Boot.Shown("OfficerCommentUI/OfficerCommentText"));
        Assert.Equal(SettingsLine, TextAt("OfficerCommentUI/OfficerCommentText"));
    }

    [Fact]
    public void TheParagraphAdvancesOnItsButtonAndTheProgressReachesTheServer()
    {
        NewCommander("ensign1");
        // Tapping the comment moves on to the finger on the settings button, and the server
        // already holds progress 2.
        Boot.Click("OfficerCommentUI");
        Assert.True(Boot.Shown("BackgroundObj/SettingBtn/PressFinger"));
        Assert.Equal(2, ServerProgress());

        Boot.Click("SettingBtn");
        // Opening settings raises the progress to 3 on the server; that arrives over the
        // connection, hence the wait.
        Boot.Until(() => ServerProgress() == 3);
        Assert.Equal(BattleLine, TextAt("OfficerCommentUI/OfficerCommentText"));
        Assert.True(Boot.Shown("MainMenuPanel/SettingBtn") && Boot.Shown("UI/SettingPanel"));
    }

    [Fact]
    public void TheNextLoginGoesOnWithTheParagraphTheProgressLeftOff()
    {
        NewCommander("ensign2");
        Boot.Click("OfficerCommentUI");
        Boot.Click("SettingBtn");
        Boot.Until(() => ServerProgress() == 3);

        // Launch keeps the device's data folder, so the saved account can log in; progress 3
        // brings back the battle line, not the settings one.
        Boot.Launch();
        Boot.ToTitle();
        Boot.Click("m_ClickRegionObj");
        Boot.Click("m_LoginBtn");
        Boot.Until(() => Boot.Shown("m_EnterGameBtn"));
        Boot.Click("m_EnterGameBtn");
        Boot.Until(() => Player.ActiveScene == "Menu" && Boot.Shown("OfficerCommentUI/OfficerCommentText"));
        Assert.Equal(BattleLine, TextAt("OfficerCommentUI/OfficerCommentText"));
    }

    [Fact]
    public void AFeatureAboveThePlayersLevelShowsItsLevelToast()
    {
        Boot.Start();
        Boot.ToTitle();
        Boot.Register("ensign3", "secret");
        // The account is still level 1, so the science tree stays closed and the error list names
        // the level needed.
        Boot.Click("MainMenuPanel/SciencetreeBtn");

        Assert.Equal("Reach level 2 to unlock this.", TextAt("ErrorMessage/GridRoot/MessageList0"));
        Assert.False(Boot.Shown("TechTreePanel"));
    }
}
