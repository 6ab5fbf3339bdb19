using System.IO;
using System.Linq;
using MsgClass;
using UnityEngine;
using UnityEngine.Host;
using UnityEngine.UI;
using Xunit;

// From the start to the main menu, against the stand-in servers.
public class LoginTests
{
    /// <summary>
    /// Unlike Boot.Shown, this catches nothing, so a path that isn't on screen ends the test with
    /// the lookup's failure.
    /// </summary>
    static string TextAt(string path) { return ScreenPrinter.Find(path).GetComponent<Text>().text; }

    [Fact]
    public void SavedSettingsAreAppliedAtLaunchAndDefaultsWrittenOnTheFirst()
    {
        // Boot.Start runs this callback before Launch, so the game reads these values at its first
        // start; NFLAudio and NFLSensitivity are left unset so the test can check that defaults
        // are written for them.
        Boot.Start(() => { PlayerPrefs.SetInt("NFLQuality", 1); PlayerPrefs.SetInt("NFLMusic", 0); PlayerPrefs.Save(); });

        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.Equal(0, PlayerPrefs.GetInt("NFLMusic"));
        Assert.Equal(1, PlayerPrefs.GetInt("NFLAudio"));
        Assert.True(PlayerPrefs.HasKey("NFLSensitivity"));
    }

    [Fact]
    public void AForcedUpdateBlocksTheLoaderAndNoUpdateLetsItGoOn()
    {
        Boot.Start(() => StandIns.Web.NewestVersion = "000101");
        Boot.Until(() => Boot.Shown("NFLMain/m_TipsRoot/m_TipsOKBtn"));
        Assert.Equal("A new version must be installed.", TextAt("NFLMain/m_TipsRoot/m_TipsContentText"));
        // After 300 frames the scene is still Logo, so the block does not time out on its own.
        Player.Frames(300);
        Assert.Equal("Logo", Player.ActiveScene);
        Boot.Click("NFLMain/m_TipsRoot/m_TipsOKBtn");
        Assert.Contains(StandIns.Web.NewUrl, Application.OpenedUrls);

        // A new device, with StandIns.Start run again, is expected to pass the loader and reach
        // the title with its welcome text.
        Boot.Start();
        Boot.ToTitle();
        Assert.Equal("Welcome, Commander!", Wars_Values.content);
    }

    [Fact]
    public void TheBundleUpdateWritesTheChangedBundleAndSkipsTheUnchanged()
    {
        Boot.Start();
        Boot.ToTitle();
        string sandbox = Path.Combine(Application.persistentDataPath, "NFL");
        // The unchanged bundle's write time is kept so the test can show later that it was not
        // written again.
        var dataWritten = File.GetLastWriteTimeUtc(Path.Combine(sandbox, "data.assetbundle"));

        // The config files are copied, one tips row with id 6 is appended, and the copy is zipped
        // as the cfg bundle under a new resource version. Only cfg then differs from what the
        // device holds.
        string cfg = Directory.CreateTempSubdirectory("cfg-").FullName;
        foreach (string f in Directory.GetFiles(Path.Combine(Resources.Folder, "Cfg"))) File.Copy(f, Path.Combine(cfg, Path.GetFileName(f)));
        File.AppendAllText(Path.Combine(cfg, "WarsTipsCfg_EN.txt"), "6\tNew: fleet battles on weekends.\n");
        StandIns.Web.Bundles["cfg"] = GameServer.WebServer.Zip(cfg);
        StandIns.Web.ResourceVersion = "version3";
        // Launch keeps this device's folder, so the loader compares against the bundles saved by
        // the first start.
        Boot.Launch();
        Boot.ToTitle();

        Assert.Equal(new[] { "cfg" }, Wars_Values.ab_handler.needLoadBundleInfoList.Select(b => b.BundleName));
        Assert.Equal(StandIns.Web.Bundles["cfg"], File.ReadAllBytes(Path.Combine(sandbox, "cfg.assetbundle")));
        Assert.Equal(dataWritten, File.GetLastWriteTimeUtc(Path.Combine(sandbox, "data.assetbundle")));
        // Row 6 can only come from the new cfg bundle, which shows the config was loaded from it.
        Assert.Equal("New: fleet battles on weekends.", Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.WarsTipsCfg>(NorneDor.CfgType.WarsTips, 6).Descr);
    }

    [Fact]
    public void ANewResourceVersionWithUnchangedBundlesIsRecordedWithoutADownload()
    {
        Boot.Start();
        Boot.ToTitle();
        // Only the version changes; every bundle stays byte for byte the same.
        StandIns.Web.ResourceVersion = "version3";
        Boot.Launch();
        Boot.ToTitle();

        Assert.Empty(Wars_Values.ab_handler.needLoadBundleInfoList);
        // The first line of BuildInfo.txt holds the resource version the device has recorded.
        Assert.Equal("version3", File.ReadLines(Path.Combine(Application.persistentDataPath, "NFL", "BuildInfo.txt")).First());
    }

    [Fact]
    public void AGameServerWhoseNameIsNotFoundIsAConnectErrorAndTheGameGoesOn()
    {
        Boot.Start();
        // A name under .invalid, which name lookup never resolves, so the connect fails.
        StandIns.Web.Servers[0].Host = "nohost.invalid";
        Boot.ToTitle();
        // toMenu is false because the menu is never reached.
        Boot.Register("captain6", "secret6", false);
        Player.Frames(300);
        Assert.Equal("TitleWars", Player.ActiveScene);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void ANewAccountReachesTheMainMenuWithItsNameAndFirstShip()
    {
        Boot.Start();
        Boot.ToTitle();
        Boot.Register("captain1", "secret1");
        Boot.Until(() => Boot.Shown("MessageBox/m_RootObj/m_ScaleTrans/m_InputFieldTrans/m_InputField"));
        Boot.Type("m_InputField", "IronWolf");
        Boot.Click("m_OkBtn");
        // Both conditions are awaited, because the panel can show before the name is recorded as
        // progress.
        Boot.Until(() => Boot.Shown("FirstNationPanel/ConfirmButton") && Wars_Values.p_data.progress == (int)WarsProgress.NameSet);

        Assert.Equal("IronWolf", TextAt("MainMenuPanel/PlayerNameText"));
        Assert.Equal("Germany", TextAt("FirstNationPanel/NationCircular/OptionList0/NationName"));
        Boot.Click("FirstNationPanel/ConfirmButton");
        Boot.Until(() => Wars_Values.p_data.p_ships[0].shipClass == 0);
        Assert.Equal(Wars_Values.p_data.p_ships[0].shipName, TextAt("ShipButtonPrototype(Clone)/Name"));
    }

    [Fact]
    public void APasswordWithAColonAndACommaIsReadBackFromTheDataFileAfterPlayerPrefsAreGone()
    {
        Boot.Start();
        Boot.ToTitle();
        Boot.Register("captain6", "se:cr,et");
        // A new NFLDataMgr then has only the data file to read, and the colon and comma must come
        // back unchanged.
        PlayerPrefs.DeleteAll();   // the game reinstalled: only the data file outside its folder is left
        NFLDataMgr restarted = new NFLDataMgr();
        restarted.Init();

        Assert.Equal("captain6", restarted.GetString("NFLAcount"));
        Assert.Equal("se:cr,et", restarted.GetString("NFLPassword"));
    }

    [Fact]
    public void TheWrongPasswordIsRefusedByTheWebLogin()
    {
        Boot.Start();
        StandIns.Web.Accounts.Add(new GameServer.WebServer.Account { Name = "captain3", Password = "right", UserId = 3, PlayerId = 33 });
        Boot.ToTitle();
        Boot.Click("m_ClickRegionObj");
        Boot.Type("m_AccountInput", "captain3");
        Boot.Type("m_PasswordInput", "wrong");
        Boot.Click("m_LoginBtn");
        // The same box first shows "Talking to the server...", so the wait goes on until the
        // answer replaces it.
        Boot.Until(() => Boot.Shown("MessageBox/m_RootObj/m_ScaleTrans/m_ContentTrans/m_ContentText") && TextAt("m_ContentText") != "Talking to the server...");
        Assert.Equal("Wrong account or password.", TextAt("m_ContentText"));
        Assert.False(Boot.Shown("m_EnterGameBtn"));
    }

    [Fact]
    public void ANameRequiredAtLoginAsksForItAndLogsInWithIt()
    {
        Boot.Start();
        // The game server then asks for a name during login, so Register stays on the title.
        StandIns.Game.NameAtLogin = true;
        Boot.ToTitle();
        Boot.Register("captain5", "secret5", false);
        Boot.Until(() => Boot.Shown("MessageBox/m_RootObj/m_ScaleTrans/m_InputFieldTrans/m_InputField"));
        Assert.Equal("TitleWars", Player.ActiveScene);
        // The prompt must keep waiting for the name.
        Player.Frames(50); // a player takes a moment to choose a name
        Boot.Type("m_InputField", "SeaHawk");
        Boot.Click("m_OkBtn");
        Boot.Until(() => Player.ActiveScene == "Menu" && Boot.Shown("FirstNationPanel/ConfirmButton"));

        Assert.Equal("SeaHawk", TextAt("MainMenuPanel/PlayerNameText"));
        Assert.Equal("SeaHawk", StandIns.Game.FindAccount(Wars_Values.p_data.id).Name);
    }

    [Fact]
    public void MaintenanceSendsThePlayerBackToTheTitle()
    {
        Boot.Start();
        Boot.ToTitle();
        Boot.Register("captain2", "secret2");
        StandIns.Game.BeginMaintenance();

        Boot.Until(() => Player.ActiveScene == "TitleWars" && Boot.Shown("StartGamePanel/m_ClickRegionObj"));
        // The message box shows the config's common error text for that code.
        Assert.Equal(Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.CommonErrCodeCfg>(NorneDor.CfgType.CommonErrCode, -101012).Value, TextAt("m_ContentText"));
    }

    [Fact]
    public void ChangingTheAccountGoesBackToTheTitleWithTheSavedAccount()
    {
        Boot.Start();
        Boot.ToTitle();
        Boot.Register("captain4", "secret4");
        Boot.Click("MainMenuPanel/SettingBtn");
        Boot.Click("SettingPanel/m_ChangeAccountBtn");
        Boot.Until(() => Player.ActiveScene == "TitleWars" && Boot.Shown("StartGamePanel/m_ClickRegionObj"));

        Boot.Click("m_ClickRegionObj");
        // The login panel opens with the saved account already filled in.
        Assert.Equal("captain4", ScreenPrinter.Find("m_AccountInput").GetComponent<InputField>().text);
    }
}
