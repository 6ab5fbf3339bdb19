using UnityEngine;
using UnityEngine.Host;
using UnityEngine.UI;
using Xunit;

// Issue 15 (G31): the tutorial, a new player's first battle, played on the client alone.
public class TutorialTests
{
    const string Helm = "Choose how you steer: speed buttons or a rudder. Tap me when you are ready.";
    const string Aim = "Enemy ships ahead. Tap the telescope to take a closer look.";
    const string Fire = "In range! Tap Fire to open fire.";
    const string Ammo = "Their armour is thick. Tap the shell button to load armour-piercing shells.";

    static string TextAt(string path) { return ScreenPrinter.Find(path).GetComponent<Text>().text; }
    static void Line(string text) { Boot.Until(() => Boot.Shown("TutorialOfficer/DialogText") && TextAt("TutorialOfficer/DialogText") == text); }

    /// <summary>A new account with the settings' tutorial on: after the login, the tutorial's first line.</summary>
    static void NewPlayerInTutorial(string account)
    {
        Boot.Start(() => Scenes.NeedTutorial = true);
        Boot.ToTitle();
        Boot.Register(account, "secret", false);
        Boot.Until(() => Player.ActiveScene == "Tutorial" && Boot.Shown("TutorialOfficer/DialogText"));
        Assert.Equal("Welcome to the fleet, Commander. This drill teaches you to command a warship.", TextAt("TutorialOfficer/DialogText"));
    }

    static void ToAim()
    {
        Boot.Click("TutorialOfficer");
        Boot.Click("TutorialOfficer");
        Line(Helm);
        Boot.Click("TutorialOfficer");
        Line(Aim);
    }

    static void ToTheEndOfTheBattle()
    {
        ToAim();
        Boot.Click("TutorialOfficer");
        Boot.Click("Telescope");
        Line(Fire);
        Boot.Click("TutorialOfficer");
        Boot.Click("FireButton");
        Line(Ammo);
        Boot.Click("TutorialOfficer");
        Boot.Click("BulletTypeBtn");
        Boot.Until(() => Boot.Shown("VictoryOfficer/DialogText"));
        Assert.Equal("The battle is over! Well fought, Commander.", TextAt("VictoryOfficer/DialogText"));
    }

    [Fact]
    public void TheFireStepMovesOnWhenTheFireButtonIsTappedAndNotBefore()
    {
        NewPlayerInTutorial("cadet1");
        ToAim();
        Boot.Click("TutorialOfficer");
        Boot.Click("Telescope");
        Line(Fire);

        Boot.Click("FireButton");
        Assert.Equal(Fire, TextAt("TutorialOfficer/DialogText"));
        Boot.Click("TutorialOfficer");
        Player.Frames(90);
        Assert.True(Boot.Shown("UI/finger") && !Boot.Shown("TutorialOfficer"));
        Boot.Click("FireButton");
        Line(Ammo);
        Assert.Equal(4, PlayerPrefs.GetInt(Wars_Values.p_data.id + "Step"));
    }

    [Fact]
    public void ChoosingTheRudderSavesTheSchemeAndShowsTheRudderAndThrottle()
    {
        NewPlayerInTutorial("cadet2");
        Boot.Click("TutorialOfficer");
        Boot.Click("TutorialOfficer");
        Line(Helm);
        Boot.Click("RuddersChoicePanel/Rudder2");

        Assert.Equal(1, PlayerPrefs.GetInt("NFLShipOperateType"));
        Assert.True(Boot.Shown("UI/JoyStick") && Boot.Shown("SpeedControl/m_SpeedSlider"));
        Assert.False(Boot.Shown("RuddersChoicePanel") || Boot.Shown("UI/ShipSpeedControl2"));
    }

    [Fact]
    public void SkippingTheTutorialAsksFirstThenReachesTheMenu()
    {
        NewPlayerInTutorial("cadet3");
        Boot.Until(() => Boot.Shown("SkipBut"));
        Boot.Click("SkipBut");
        Boot.Until(() => Boot.Shown("m_ContentText"));
        Assert.Equal("Skip the tutorial?", TextAt("m_ContentText"));
        Boot.Click("m_CancelBtn");
        Boot.Click("TutorialOfficer");
        Assert.Equal("Tutorial", Player.ActiveScene);

        Boot.Click("SkipBut");
        Boot.Until(() => Boot.Shown("m_OkBtn"));
        Boot.Click("m_OkBtn");
        Boot.Until(() => Player.ActiveScene == "Menu" && Boot.Shown("m_InputField"));
    }

    [Fact]
    public void FinishingShowsTheOfficersClosingLineAndTheEndMenuEntersTheGame()
    {
        NewPlayerInTutorial("cadet4");
        ToTheEndOfTheBattle();

        Boot.Until(() => Boot.Shown("Dialog/Text"));
        Assert.Equal("Training complete. The fleet awaits you, Commander.", TextAt("Dialog/Text"));
        Boot.Click("SceneEndMenu/Button_EnterGame");
        Boot.Until(() => Player.ActiveScene == "Logo");
    }

    [Fact]
    public void TappingTheOfficerAfterTheBattleReturnsToPort()
    {
        NewPlayerInTutorial("cadet5");
        ToTheEndOfTheBattle();
        Boot.Click("VictoryOfficer");
        Boot.Until(() => Player.ActiveScene == "Menu");
    }

    [Fact]
    public void AnIdlePlayerGetsThePauseMenuThatStopsTimeUntilGoOn()
    {
        NewPlayerInTutorial("cadet6");
        Boot.Until(() => Boot.Shown("ProgressMenu/Button_GoingOn"));
        Assert.Equal(0f, Time.timeScale);
        Boot.Click("Button_GoingOn");
        Assert.False(Boot.Shown("ProgressMenu"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ARestartResumesAtTheSavedStepAndTheSettingsReplayFromTheStart()
    {
        NewPlayerInTutorial("cadet7");
        ToAim();
        Boot.Launch();
        Boot.ToTitle();
        Boot.Click("m_ClickRegionObj");
        Boot.Click("m_LoginBtn");
        Boot.Until(() => Boot.Shown("m_EnterGameBtn"));
        Boot.Click("m_EnterGameBtn");
        Boot.Until(() => Player.ActiveScene == "Tutorial");
        Line(Aim);

        Boot.Until(() => Boot.Shown("SkipBut"));
        Boot.Click("SkipBut");
        Boot.Until(() => Boot.Shown("m_OkBtn"));
        Boot.Click("m_OkBtn");
        Boot.Until(() => Player.ActiveScene == "Menu" && Boot.Shown("m_InputField"));
        Boot.Type("m_InputField", "Cadet7");
        Boot.Click("m_OkBtn");
        Boot.Click("MainMenuPanel/SettingBtn");
        Boot.Click("SettingPanel/m_TutorialBtn");
        Boot.Until(() => Player.ActiveScene == "Tutorial" && Boot.Shown("TutorialOfficer/DialogText"));
        Assert.Equal("Welcome to the fleet, Commander. This drill teaches you to command a warship.", TextAt("TutorialOfficer/DialogText"));
    }
}
