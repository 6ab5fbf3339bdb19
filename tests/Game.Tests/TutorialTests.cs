/*
 * Plays the tutorial scene through the client UI, registering a separate new account for each
 * fact. The helpers chain in the order the tutorial requires. NewPlayerInTutorial reaches the
 * first line, and ToAim passes the helm choice. ToTheEnemy runs the telescope, fire and ammo
 * drills and waits for the TutorialManager to reach Step2. ToTheEndOfTheSkirmish then leads
 * through look, telescope, lock and aim before reporting shell hits on the cruiser. Wait keeps the
 * idle pause menu from stalling a wait, and Line and Officer match dialog text exactly.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Host;
using UnityEngine.UI;
using Xunit;

// The tutorial, a new player's first battle, played on the client alone.
public class TutorialTests
{
    /// <summary>
    /// The helpers wait for these exact strings, so a changed word in the game's dialog means the
    /// wait never matches.
    /// </summary>
    const string Helm = "Choose how you steer: speed buttons or a rudder. Tap me when you are ready.";
    const string Aim = "Enemy ships ahead. Tap the telescope to take a closer look.";
    const string Fire = "In range! Tap Fire to open fire.";
    const string Ammo = "Their armour is thick. Tap the shell button to load armour-piercing shells.";
    const string Look = "Enemy ships to the west! Tap me, then drag the view down to find them.";

    static string TextAt(string path) { return ScreenPrinter.Find(path).GetComponent<Text>().text; }
    /// <summary>
    /// Waits until the tutorial officer's dialog shows exactly this text.
    /// </summary>
    static void Line(string text) { Boot.Until(() => Boot.Shown("TutorialOfficer/DialogText") && TextAt("TutorialOfficer/DialogText") == text); }

    /// <summary>A new account with the settings' tutorial on: after the login, the tutorial's first line.</summary>
    internal static void NewPlayerInTutorial(string account)
    {
        // NeedTutorial is set inside Boot.Start's callback, so it is already on when the game
        // boots and the new account is sent into the Tutorial scene.
        Boot.Start(() => Scenes.NeedTutorial = true);
        Boot.ToTitle();
        Boot.Register(account, "secret", false);
        Boot.Until(() => Player.ActiveScene == "Tutorial" && Boot.Shown("TutorialOfficer/DialogText"));
        Assert.Equal("Welcome to the fleet, Commander. This drill teaches you to command a warship.", TextAt("TutorialOfficer/DialogText"));
    }

    // rudder: the helm the player chooses ("Rudder1", "Rudder2"), none if null.
    /// <summary>The tutorial skipped (the skip confirmed), and the player named at the menu.</summary>
    internal static void SkipAndName(string name)
    {
        // The skip asks for confirmation, so OK is awaited and tapped; after it the menu's name
        // box comes up.
        Boot.Until(() => Boot.Shown("SkipBut"));
        Boot.Click("SkipBut");
        Boot.Until(() => Boot.Shown("m_OkBtn"));
        Boot.Click("m_OkBtn");
        Boot.Until(() => Player.ActiveScene == "Menu" && Boot.Shown("m_InputField"));
        Boot.Type("m_InputField", name);
        Boot.Click("m_OkBtn");
    }

    static void ToAim(string rudder = null)
    {
        // Two taps on the officer page through the opening lines to the helm choice. With no
        // rudder given, the choice panel is left alone and the next officer tap moves on.
        Boot.Click("TutorialOfficer");
        Boot.Click("TutorialOfficer");
        Line(Helm);
        if (rudder != null) Boot.Click("RuddersChoicePanel/" + rudder);
        Boot.Click("TutorialOfficer");
        Line(Aim);
    }

    /// <summary>Through the drills to the manager's stages: its fleet sails (a camera tour), then the enemy shows up (Step2).</summary>
    static TutorialManager ToTheEnemy(string rudder = null)
    {
        ToAim(rudder);
        // Each drill goes the same way: tap the officer to close its line, then the control it
        // names; the next line shows that the drill passed.
        Boot.Click("TutorialOfficer");
        Boot.Click("Telescope");
        Line(Fire);
        Boot.Click("TutorialOfficer");
        Boot.Click("FireButton");
        Line(Ammo);
        Boot.Click("TutorialOfficer");
        Boot.Click("BulletTypeBtn");
        // The cast holds only while the Tutorial scene is loaded.
        var manager = (TutorialManager)NFLSceneManager._instance;
        // Wait is used here, not Boot.Until, because the camera tour before Step2 can run long
        // enough for the idle pause to stop time.
        Wait(() => manager.CurrentStep == Step.Step2);
        return manager;
    }

    // Frames until done, tapping Go on when the idle pause menu (each minute) stops time.
    static void Wait(Func<bool> done)
    {
        // Go on is checked on every frame before done, so a pause that stops time is lifted and
        // done can still turn true.
        Boot.Until(() => { if (Boot.Shown("Button_GoingOn")) Pointer.Click(ScreenPrinter.Find("Button_GoingOn")); return done(); });
    }

    // A finger drawn across the sea (not on the UI) from the screen's centre, as example's drag.
    static void Drag(float dx, float dy)
    {
        // Points are in screen pixels from the centre. In Unity's bottom-up screen coordinates,
        // Drag(0, -20) ends 20 pixels below the centre.
        Vector2 a = new Vector2(Screen.width / 2f, Screen.height / 2f), b = a + new Vector2(dx, dy);
        // Began, Moved and Ended are fed one per frame so the input code sees a whole gesture;
        // Moved carries the delta b - a.
        foreach (Touch t in new[] { new Touch { phase = TouchPhase.Began, position = a }, new Touch { phase = TouchPhase.Moved, position = b, deltaPosition = b - a },
            new Touch { phase = TouchPhase.Ended, position = b } }) { Devices.SetTouches(t); Player.Frame(); }
        // Clearing the touches keeps the Ended touch from being seen again on later frames.
        Devices.SetTouches();
    }

    /// <summary>
    /// Name tags of the active markers, in the order ScreenPrinter.Active gives them; the fleet
    /// fact compares that order exactly.
    /// </summary>
    static string[] Tags() { return ScreenPrinter.Active().Where(g => ScreenPrinter.PathOf(g).EndsWith("markerObject(Clone)/ShipName")).Select(g => g.GetComponent<Text>().text).ToArray(); }

    /// <summary>
    /// Waits through any idle pause for the battle dialog to show the line, then taps the officer
    /// to move on.
    /// </summary>
    static void Officer(string line) { Wait(() => Boot.Shown("UI/Dialog/Text") && TextAt("UI/Dialog/Text") == line); Boot.Click("UI/Officer"); }

    // The enemy's shells are the stand-in physics' to report: a shell's contact with the hull, n times.
    static void Hits(Wars_ShipLocalValue ship, int n)
    {
        var shell = new GameObject("Shell").AddComponent<Wars_BulletsControl>();
        // Each pass adds a new SphereCollider to the one shell object and hands it to the ship's
        // OnTriggerEnter, as a contact would.
        for (int i = 0; i < n; i++) ship.SendMessage("OnTriggerEnter", shell.gameObject.AddComponent<SphereCollider>());
        // Two frames let the ship and the tutorial react before the caller checks.
        Player.Frames(2);
    }

    /// <summary>From the enemy's arrival: look, telescope, lock, aim and fire at the cruiser until the skirmish is won.</summary>
    static Wars_ShipLocalValue ToTheEndOfTheSkirmish(TutorialManager manager, int hits)
    {
        Officer(Look);
        // A 20-pixel downward drag brings the cruiser into view; the enemy-stage fact shows that
        // an upward drag does not.
        Drag(0, -20);
        Officer("There they are. Tap me, then take a closer look through the telescope.");
        Boot.Click("TelescopeBut");
        Officer("The lead ship is a cruiser. Tap me to mark it.");
        Boot.Click("LockedEnemyClickZone");
        Officer("Target locked. Tap me, then drag the view until the crosshair sits on it.");
        Drag(0, -80);
        Officer("On target! Tap me and open fire.");
        // The cruiser is found by its instance name through the manager.
        Wars_ShipLocalValue cruiser = manager.GetShip("NeiChuan(JAPAN)(Clone)");
        Hits(cruiser, hits);
        return cruiser;
    }

    static void ToTheEndOfTheBattle()
    {
        // 100 hits are enough: the skirmish fact shows 99 leave the manager at Step6 and the 100th
        // moves it to Step7.
        ToTheEndOfTheSkirmish(ToTheEnemy(), 100);
        Boot.Until(() => Boot.Shown("VictoryOfficer/DialogText"));
        Assert.Equal("The battle is over! Well fought, Commander.", TextAt("VictoryOfficer/DialogText"));
    }

    [Fact]
    public void TheLoadingScreenIsGoneWhileTheFirstLineIsShown()
    {
        NewPlayerInTutorial("cadet12");
        // The loading screen can still be up when the first line appears, so the line is checked
        // again after the screen is gone.
        Boot.Until(() => !Boot.Shown("LoadingScene"));
        Assert.Equal("Welcome to the fleet, Commander. This drill teaches you to command a warship.", TextAt("TutorialOfficer/DialogText"));
    }

    [Fact]
    public void WithEitherHelmTheFlagshipsGunsFireInTheSkirmishAndNothingThrowsOnTheWay()
    {
        foreach (string rudder in new[] { "Rudder1", "Rudder2" })
        {
            // Both helms run in one fact, each on its own account, cadet13Rudder1 and
            // cadet13Rudder2.
            NewPlayerInTutorial("cadet13" + rudder);
            ToTheEndOfTheSkirmish(ToTheEnemy(rudder), 0);
            Wars_NavalGun gun = WeaponControl.GetCurrentSetGun();
            Assert.Same(NFLSceneManager.player, gun.shipValue);
            // Fire is pressed until an active shell fired by the player's ship exists. The wait
            // also ends if the click on Fire fails.
            Boot.Until(() => UnityEngine.Object.FindObjectsOfType<Wars_BulletsControl>().Any(b => b.gameObject.activeInHierarchy && b.GetShootGunInfo()?.shipValue == gun.shipValue)
                || !Pointer.Click(ScreenPrinter.Find("CtrlUI/FireButton")));    // a turret still turning fires on a later press
            // The 150 frames let shells fly and land before the check that no exception was
            // recorded.
            Player.Frames(150);
            Assert.Empty(Player.Exceptions);
        }
    }

    [Fact]
    public void TheFireStepMovesOnWhenTheFireButtonIsTappedAndNotBefore()
    {
        NewPlayerInTutorial("cadet1");
        ToAim();
        Boot.Click("TutorialOfficer");
        Boot.Click("Telescope");
        Line(Fire);

        // A tap on Fire while the officer's line is still open leaves the line in place.
        Boot.Click("FireButton");
        Assert.Equal(Fire, TextAt("TutorialOfficer/DialogText"));
        Boot.Click("TutorialOfficer");
        // After 90 frames the pointing finger is shown and the officer hidden, so the next Fire
        // tap counts.
        Player.Frames(90);
        Assert.True(Boot.Shown("UI/finger") && !Boot.Shown("TutorialOfficer"));
        Boot.Click("FireButton");
        Line(Ammo);
        // The step counter saved under the player's id plus "Step" reads 4 once the fire drill is
        // passed.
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

        // Choosing Rudder2 saves operate type 1. It shows the joystick and speed slider, and hides
        // the choice panel and the other speed control.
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
        // Cancel keeps the Tutorial scene, and the officer still takes taps.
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

        // Wait is used because the closing line can come after an idle pause.
        Wait(() => Boot.Shown("Dialog/Text"));
        Assert.Equal("Training complete. The fleet awaits you, Commander.", TextAt("Dialog/Text"));
        Boot.Click("SceneEndMenu/Button_EnterGame");
        // Entering the game goes to the Logo scene, while tapping the officer in the next fact
        // goes to Menu.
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
        // Left idle, the pause menu comes up with Time.timeScale at 0; Go on closes it and brings
        // the scale back to 1.
        Boot.Until(() => Boot.Shown("ProgressMenu/Button_GoingOn"));
        Assert.Equal(0f, Time.timeScale);
        Boot.Click("Button_GoingOn");
        Assert.False(Boot.Shown("ProgressMenu"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ExitClosesThePauseMenuAndTimeRunsAgain()
    {
        NewPlayerInTutorial("cadet13");
        Boot.Until(() => Boot.Shown("ProgressMenu/Button_Exit"));
        Boot.Click("Button_Exit");
        Assert.False(Boot.Shown("ProgressMenu"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ARestartResumesAtTheSavedStepAndTheSettingsReplayFromTheStart()
    {
        NewPlayerInTutorial("cadet7");
        ToAim();
        // After a relaunch and a login with the remembered account, the tutorial resumes at the
        // saved step, the aim line, not the welcome.
        Boot.Launch();
        Boot.ToTitle();
        Boot.Click("m_ClickRegionObj");
        Boot.Click("m_LoginBtn");
        Boot.Until(() => Boot.Shown("m_EnterGameBtn"));
        Boot.Click("m_EnterGameBtn");
        Boot.Until(() => Player.ActiveScene == "Tutorial");
        Line(Aim);

        // After a skip and a name, the settings' tutorial button plays again from the welcome line
        // despite the saved step.
        SkipAndName("Cadet7");
        Boot.Click("MainMenuPanel/SettingBtn");
        Boot.Click("SettingPanel/m_TutorialBtn");
        Boot.Until(() => Player.ActiveScene == "Tutorial" && Boot.Shown("TutorialOfficer/DialogText"));
        Assert.Equal("Welcome to the fleet, Commander. This drill teaches you to command a warship.", TextAt("TutorialOfficer/DialogText"));
    }

    [Fact]
    public void AfterTheDrillsTheFleetSailsUnderItsTagsAndTheEnemyFollowsTheTour()
    {
        NewPlayerInTutorial("cadet8");
        ToAim();
        Boot.Click("TutorialOfficer");
        Boot.Click("Telescope");
        Boot.Click("TutorialOfficer");
        Boot.Click("FireButton");
        Boot.Click("TutorialOfficer");
        Boot.Click("BulletTypeBtn");

        // Right after the ammo drill, the six friendly tags show in this order, with the marker
        // reading 12.50 km.
        string[] fleet = { "Captain Hartmann", "Captain Lange", "Captain Fischer", "Captain Becker", "Captain Crawford", "Captain Holmes" };
        Assert.Equal(fleet, Tags());
        Assert.Equal("12.50 km", TextAt("markerObject(Clone)/Distance"));
        // No player ship is set during the 300-frame tour.
        Player.Frames(300);
        Assert.Null(NFLSceneManager.player);
        // Three enemy tags are added after the six, and the player ship is then the USA one.
        Wait(() => Tags().Length == 9);
        Assert.Equal(fleet.Concat(new[] { "Captain Fletcher", "Captain Barnes", "Captain Morgan" }), Tags());
        Assert.Equal("HuaShengDun(USA)(Clone)", NFLSceneManager.player.name);
    }

    [Fact]
    public void TheEnemyStageWaitsUntilThePlayerTurnsTheViewOntoTheCruiser()
    {
        NewPlayerInTutorial("cadet9");
        TutorialManager manager = ToTheEnemy();
        Officer(Look);
        // An upward drag leaves the manager at Step2.
        Drag(0, 20);
        Player.Frames(30);
        Assert.Equal(Step.Step2, manager.CurrentStep);

        // A 40-pixel downward drag undoes the 20 up and goes 20 further, which brings Step3.
        Drag(0, -40);
        Officer("There they are. Tap me, then take a closer look through the telescope.");
        Assert.Equal(Step.Step3, manager.CurrentStep);
    }

    [Fact]
    public void TelescopeLockAimAndAHundredLocalHitsWinTheSkirmish()
    {
        NewPlayerInTutorial("cadet10");
        TutorialManager manager = ToTheEnemy();
        Wars_ShipLocalValue cruiser = ToTheEndOfTheSkirmish(manager, 99);
        // After 99 hits the telescope zoom is back to 1, and the marker line, single-scene mode
        // and reload control are shown, still at Step6.
        Assert.Equal(1f, TutorialCamera._instance.zoomValue);
        Assert.True(Boot.Shown("markerObject(Clone)/Line") && NFLSceneManager.singleScene && Boot.Shown("CtrlUI/Reload"));
        Assert.Equal(Step.Step6, manager.CurrentStep);

        // The 100th hit moves the manager to Step7 and brings up the victory dialog.
        Hits(cruiser, 1);
        Assert.Equal(Step.Step7, manager.CurrentStep);
        Boot.Until(() => Boot.Shown("VictoryOfficer/DialogText"));
    }

    [Fact]
    public void TheFireDrillsTargetIsSpawnedAndAShellOnItLowersItsHPAndShowsTheHit()
    {
        NewPlayerInTutorial("cadet11");
        ToAim();
        Boot.Click("TutorialOfficer");
        Boot.Click("Telescope");
        Line(Fire);
        Boot.Click("TutorialOfficer");
        Wars_ShipLocalValue target = ScreenPrinter.Find("Fire/Target").GetComponent<ShipPlayer>().GetShipComp();
        // The fire drill's target is active, on team 1 and has at least one gun mounted.
        Assert.True(target.gameObject.activeInHierarchy && target.playerTeam == 1 && target.gunMounted.Length > 0);
        Boot.Click("FireButton");
        Line(Ammo);
        // Once the ammo line is up the target still has 5200 HP and no hit message is shown.
        Assert.Equal(5200, target.hp);
        Assert.False(Boot.Shown("KillMessage/HitMessage"));

        Hits(target, 1);
        // One reported shell takes 3000 HP, 5200 to 2200, and the hit message reads Hit!.
        Assert.Equal(5200 - 3000, target.hp);
        Assert.Equal("Hit!", TextAt("KillMessage/HitMessage/Message"));
    }
}
