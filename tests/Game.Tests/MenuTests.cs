/*
 * Takes a new player through registration, naming and the first nation to the main menu, then
 * checks the menu's behaviour. The cases cover fleet loading on a later sign-in, dock selection,
 * every button's panel, level gates, quick buy, the ship view camera and dock bar, filters, the
 * VIP badge and clock, and the return bar. They also cover the harbour's sky and music, name and
 * rename rules, the profile, saved settings, gift codes and the tutorial replay. Helpers read
 * server state through the account found by the client's player id, and they detect open panels by
 * searching for their components under UIManager. Tests that change server data call SignInAgain
 * so that the client loads the change at the next start.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Host;
using UnityEngine.UI;
using Xunit;

// The main menu, the new player's name and flagship, the profile and the settings.
public class MenuTests
{
    static GameServer.Account Server() { return StandIns.Game.FindAccount(Wars_Values.p_data.id); }
    static MainMenuPanel Menu() { return UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel"); }
    static string TextAt(string path) { return ScreenPrinter.Find(path).GetComponent<Text>().text; }
    /// <summary>
    /// The id is looked up in Wars_Values.stringsDic, so the check compares against whatever text
    /// the string table holds for it.
    /// </summary>
    static bool Toast(int id) { return Toast(Wars_Values.stringsDic[id]); }
    /// <summary>
    /// Only messages whose objects are active count, so a toast that has already gone away does not
    /// match.
    /// </summary>
    static bool Toast(string text) { return MonoSingleton<ErrorMessage>.Instance.MessageList.Any(t => t.gameObject.activeSelf && t.text == text); }
    /// <summary>
    /// A panel counts as open when any component of the type exists under UIManager;
    /// GetComponentsInChildren without arguments skips inactive objects, so a hidden panel does not
    /// count.
    /// </summary>
    static bool Open<T>() where T : Component { return UIManager.ins.GetComponentsInChildren<T>().Length > 0; }

    // A new account at the main menu with its name and first ship (the first nation unless another is tapped).
    static void ToMenu(string account, string nation = null)
    {
        Boot.Start();
        Boot.ToTitle();
        Boot.Register(account, "pw");
        Boot.Until(() => Boot.Shown("m_InputField"));
        Boot.Type("m_InputField", "Cmdr" + account);
        Boot.Click("m_OkBtn");
        // The wait needs both the nation panel and NameSet progress, so the confirm click is not
        // sent before the name's answer has arrived.
        Boot.Until(() => Boot.Shown("FirstNationPanel/ConfirmButton") && Wars_Values.p_data.progress == (int)WarsProgress.NameSet);
        // nation is an object path clicked before confirming; when it is null, the panel's default
        // choice is confirmed.
        if (nation != null) Boot.Click(nation);
        Boot.Click("FirstNationPanel/ConfirmButton");
        Boot.Until(() => Wars_Values.p_data.progress == (int)WarsProgress.NationSelected && Boot.Shown("SelectUI"));
    }

    // The next start of the device, signing in with the saved account.
    static void SignInAgain()
    {
        // Boot.Launch starts the app again with the saved account, so the client reloads whatever
        // the test changed on the server.
        Boot.Launch();
        Boot.ToTitle();
        Boot.Login();
        Boot.Until(() => Boot.Shown("SelectUI"));
    }

    [Fact]
    public void AtTheNextStartTheFleetIsLoadedFromTheServer()
    {
        ToMenu("fleet1");
        // The ship is added on the server after the menu has loaded, so only SignInAgain brings it
        // to the client; dock 1 maps to the second ship button.
        Server().Ships.Add(new MsgClass.PlayerShipInfo { dock = 1, shipClass = 3, shipName = "Ajax" });
        SignInAgain();
        Assert.Equal("Ajax", Menu().ShipButtons[1].Name.text);
        Assert.Equal(3, Wars_Values.p_data.p_ships[1].shipClass);
        // The selection marker is parented under the selected ship button, and after a fresh
        // sign-in it sits under the first button.
        Assert.Same(Menu().ShipButtons[0].transform, Menu().SelectUI.transform.parent);
    }

    [Fact]
    public void TappingADockSelectsItAndAShipAsksForItsDetail()
    {
        ToMenu("dock1");
        // The "#3" suffix picks the third match of the path, which is dock index 2 in ShipButtons.
        Boot.Click("ShipButtonPrototype(Clone)#3");
        Assert.Same(Menu().ShipButtons[2].transform, Menu().SelectUI.transform.parent);
        // With ready cleared on the first ship, the wait below shows that tapping a dock with a
        // ship asks the server for the ship's detail and marks it ready when the answer arrives.
        Wars_Values.p_data.p_ships[0].ready = false;
        Boot.Click("ShipButtonPrototype(Clone)#1");
        Boot.Until(() => Wars_Values.p_data.p_ships[0].ready);
        Assert.Same(Menu().ShipButtons[0].transform, Menu().SelectUI.transform.parent);
        // The selected dock is saved in PlayerPrefs under the player id plus "SaveDockSelected",
        // so the choice is kept per account.
        Assert.Equal(0, PlayerPrefs.GetInt(Wars_Values.p_data.id + "SaveDockSelected"));
    }

    [Fact]
    public void EachMenuButtonOpensItsPanel()
    {
        ToMenu("open1");
        // Level 30 is set on the server and loaded with SignInAgain so that no level gate blocks a
        // button in the loop.
        Server().Level = 30;
        SignInAgain();
        // Each entry pairs a button under MainMenuPanel with a check that its result appeared. The
        // inventory panel is found by name and checked with GetVisible. The last two buttons are
        // checked by a toast and a message box rather than a panel.
        var panels = new (string, Func<bool>)[] {
            ("WeaponBtn", () => Open<LookWeaponPanel>()), ("ArmorBtn", () => Open<ArmorPanel>()),
            ("PartBtn", () => Open<ShipPartPanel>()), ("AboardShipBtn", () => Open<ShipOfficerPanel>()),
            ("ShipDetailBtn", () => Open<DetailShipInfoPanel>()), ("SciencetreeBtn", () => Open<TechTreePanel>()),
            ("OpenActivity_Bn", () => Open<ActivityPanel>()), ("OpenTask_Bn", () => Open<TasksPanel>()),
            ("OpenOfficer", () => Open<OfficerInventoryPanel>()), ("InventoryBtn", () => UIManager.ins.GetCompByName<InventoryPanel>("InventoryPanel").GetVisible()),
            ("OpenMail_Bn", () => Open<MailBoxPanel>()), ("OpenBattleEvent_Bn", () => Open<WarsBattleEventPanel>()),
            ("OpenTeam_Bn", () => Open<NewTeamPanel>()), ("ShopBtn", () => Open<GameStorePanel>()),
            ("ChatBtn", () => Open<ChatPanel>()), ("SettingBtn", () => Open<SettingPanel>()),
            ("UserInfoClickObj", () => Open<UserInfoPanel>()),
            ("AirplaneBtn", () => Toast(10336)), ("ReformBtn", () => Boot.Shown("MessageBox/m_RootObj")) };
        // The panels present before the loop are remembered so that after each click only the
        // newly opened ones are hidden.
        var before = UIManager.ins.GetComponentsInChildren<BaseUIClass>().ToList();
        foreach (var (button, opened) in panels)
        {
            Boot.Click("MainMenuPanel/" + button);
            Assert.True(opened(), button);
            // Hiding the new panels, showing the menu again and advancing the detail-waiting
            // message box puts the menu back before the next button, so one button's panel cannot
            // cover the next button.
            foreach (BaseUIClass p in UIManager.ins.GetComponentsInChildren<BaseUIClass>().Except(before)) p.gameObject.SetActive(false);
            Menu().gameObject.SetActive(true);
            MessageBox.GotoNext(MessageBoxType.RequestDetailWaiting);
        }
    }

    [Fact]
    public void GatedButtonsShowTheLevelAndShipButtonsNeedAShip()
    {
        ToMenu("gate1");
        // The tech tree's unlock level comes from the level-limit config, and it must be above 1
        // for a new player to be blocked.
        int level = Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.WarsLvLimitCfg>(NorneDor.CfgType.WarsLvLimit, (int)NorneDor.WarsLvLimitType.TechTree).LevelLimit;
        Assert.True(level > 1);
        Boot.Click("SciencetreeBtn");
        // The expected toast is string 2176 with its digit placeholder replaced by that level.
        Assert.True(Toast(GamePlayUtility.StringReplaceDigit(2176, level.ToString())));
        Assert.False(Open<TechTreePanel>());
        // The second dock holds no ship, so the officer button shows toast 503 there and opens
        // nothing.
        Boot.Click("ShipButtonPrototype(Clone)#2");
        Boot.Click("AboardShipBtn");
        Assert.True(Toast(503));
        Assert.False(Open<ShipOfficerPanel>());
    }

    [Fact]
    public void QuickBuyOffersAFuelCanAndGoldFromTheStore()
    {
        ToMenu("buy1");
        Boot.Click("EnergyBtn");
        Assert.Equal("Fuel can", TextAt("FastBuyEnergyPanel/m_NameText"));
        Assert.Equal("5", TextAt("FastBuyEnergyPanel/m_NeedMoneyText"));
        Boot.Click("GoldBtn");
        Assert.True(Open<GameStorePanel>());
        Assert.False(Menu().gameObject.activeSelf);
    }

    [Fact]
    public void TheShipViewZoomsAndTurnsAndTheDockBarSlides()
    {
        ToMenu("view1");
        var bar = Menu().GetComponentInChildren<ShipSelectBackground>();
        var drag = UGUIListener2.Get(bar.TargetObject);
        // A drag with a y delta of -60 moves the dock bar down, and the three handlers are called
        // in the order a real drag raises them.
        var down = new PointerEventData(EventSystem.current) { delta = new Vector2(0, -60) };
        drag.onBeginDrag(bar.TargetObject, down);
        drag.onDrag(bar.TargetObject, down);
        drag.onEndDrag(bar.TargetObject, down);
        Boot.Until(() => bar.OpenBtn.activeSelf);
        // After the drag, the bar rests at ClosePos and its open button shows.
        Assert.Equal(bar.ClosePos, ((RectTransform)bar.TargetObject.transform).anchoredPosition);

        ShipViewCamera cam = Menu().ShipViewCamera;
        cam.SetViewState(ShipViewCamera.CameraViewState.GoingShipView); // as the coating view does
        // Forty frames give the camera time to go to the ship view, which hides the menu.
        Player.Frames(40);
        Assert.False(Menu().gameObject.activeSelf);
        Vector3 at = cam.ViewCamera.localPosition;
        float turn = cam.Anchor.parent.eulerAngles.y;
        Devices.SetAxis("Zoom Control", 1);
        Player.Frames(2);
        Devices.SetAxis("Zoom Control", 0);
        // A positive dot product with the camera's forward direction, taken in the anchor's space,
        // shows that the zoom moved the camera forward.
        Assert.True(Vector3.Dot(cam.ViewCamera.localPosition - at, cam.Anchor.InverseTransformVector(cam.ViewCamera.forward)) > 0);
        // Holding mouse button 1, the right button in Unity, with Mouse X input turns the anchor's
        // parent about y.
        Devices.PressMouse(1);
        Devices.SetAxis("Mouse X", 2);
        Player.Frames(2);
        Devices.ReleaseMouse(1);
        Devices.SetAxis("Mouse X", 0);
        Assert.NotEqual(turn, cam.Anchor.parent.eulerAngles.y);
    }

    [Fact]
    public void TheFilterShowsOnlyTheChosenNation()
    {
        ToMenu("filter1");
        Boot.Click("OpenFilterBtn");
        // Choosing Nation1 alone hides the first ship; choosing AllNations with Class2 shows it
        // again, so the first ship passes that class filter.
        Boot.Click("ShipFilterPanel/Body/Nation1");
        Boot.Click("ShipFilterPanel/Body/Done");
        Assert.Equal("United Kingdom", TextAt("FilterCountryText"));
        Assert.False(Menu().ShipButtons[0].gameObject.activeSelf);
        Boot.Click("OpenFilterBtn");
        Boot.Click("ShipFilterPanel/Body/AllNations");
        Boot.Click("ShipFilterPanel/Body/Class2");
        Boot.Click("ShipFilterPanel/Body/Done");
        Assert.Equal("Destroyer", TextAt("FilterShipClassText"));
        Assert.True(Menu().ShipButtons[0].gameObject.activeSelf);
    }

    [Fact]
    public void TheVipBadgeLastsUntilTheVipEndsAndTheClockShowsServerTime()
    {
        ToMenu("vip1");
        Assert.False(Boot.Shown("PlayerVIP"));
        // The VIP end is set 60 seconds after the server's current time, so the badge shows after
        // the next sign-in, and the final wait sees it disappear once that time has passed.
        Server().VipEnd = GameServer.Account.Now() + 60;
        SignInAgain();
        Assert.True(Boot.Shown("PlayerVIP"));
        // The clock text must start with the server time formatted as "yyyy/MM/dd HH:mm" from
        // TimeSystem's Unix time stamp, and it may carry more text after that.
        string clock = GamePlayUtility.UnixTimeStampToSpecificDateTime(MonoSingleton<TimeSystem>.Instance.GetServerTime()).ToString("yyyy/MM/dd HH:mm");
        Assert.StartsWith(clock, TextAt("ServerTimeText"));
        Boot.Until(() => !Boot.Shown("PlayerVIP"));
    }

    [Fact]
    public void BackFromAPanelReturnsToTheMenuWithTheCurrencyBar()
    {
        ToMenu("back1");
        Boot.Click("OpenMail_Bn");
        Boot.Until(() => Wars_Values.p_data.isGotMailFromServer);     // the mail list's answer opens the panel again
        Assert.StartsWith("Mail(", TextAt("ReturnPanel/TitleText"));
        // 1000 is the new account's gold, shown in the currency bar.
        Assert.Equal("1000", TextAt("ReturnPanel/GoldNum"));
        Boot.Click("ReturnPanel/ReturnBtn");
        Assert.False(Boot.Shown("ReturnPanel"));
        Assert.True(Menu().gameObject.activeSelf);
    }

    [Fact]
    public void TheHarbourGetsTheSkyAndMusicOfOneCondition()
    {
        ToMenu("sea1");
        var conditions = Wars_Values.missionData.conditions;
        // The harbour's skybox name is matched against each condition's skyBoxUse, ignoring case,
        // to find which condition was applied.
        int c = Array.FindIndex(conditions, k => string.Equals(k.skyBoxUse, RenderSettings.skybox.name, StringComparison.OrdinalIgnoreCase));
        // FindIndex returns -1 when nothing matches, so this also fails if no condition was
        // applied; conditions 0 to 2 each have their own menu track.
        Assert.InRange(c, 0, 2);
        Assert.Equal(new[] { "main03", "main02", "main01" }[c], SourceManager2.ins.MenuMusicName);
    }

    [Fact]
    public void ANameWithABadWordOrAlreadyTakenIsRefused()
    {
        ToMenu("name1");
        Boot.Click("SettingBtn");
        Boot.Click("m_ChangeAccountBtn");
        // Changing account goes back to the start screen, and waiting for the loading screen to go
        // keeps the next registration from being sent too early.
        Boot.Until(() => Boot.Shown("StartGamePanel/m_ClickRegionObj") && !Boot.Shown("LoadingScene"));
        Boot.Register("name2", "pw");
        Boot.Until(() => Boot.Shown("m_InputField"));
        // The name with a bad word is refused with toast 2158; the first account's name is then
        // refused by the server as taken.
        Boot.Type("m_InputField", "shitlord");
        Boot.Click("m_OkBtn");
        Assert.True(Toast(2158));
        Boot.Type("m_InputField", "Cmdrname1");
        Boot.Click("m_OkBtn");
        Boot.Until(() => Toast("That name is taken. Choose another name.") && Boot.Shown("m_InputField"));
        // The new account's server name stays empty and the nation panel never appears, so neither
        // refused name got past naming.
        Assert.Equal("", Server().Name);
        Assert.False(Boot.Shown("FirstNationPanel/ConfirmButton"));
    }

    [Fact]
    public void AnotherNationGivesItsOwnFirstShip()
    {
        // The second option in the nation list gives a first ship of class 3, both on the client
        // and as the only ship on the server.
        ToMenu("nation1", "NationCircular/OptionList1");
        Assert.Equal(3, Wars_Values.p_data.p_ships[0].shipClass);
        Assert.Equal(3, Server().Ships.Single().shipClass);
    }

    [Fact]
    public void TheProfileShowsTheBattleRecord()
    {
        ToMenu("prof1");
        GameServer.Account a = Server();
        a.Wins = 3; a.Losses = 1; a.ShipsSunk = 5; a.TimesSunk = 2;
        SignInAgain();
        Boot.Click("UserInfoClickObj");
        // Three wins out of four results give 0.75, formatted with the current culture's percent
        // format.
        Assert.Equal(0.75f.ToString("P"), TextAt("ChartCtrl/Type2_VT"));
        // The first value, 4, is the sum of the 3 wins and 1 loss, followed by wins, losses, ships
        // sunk and times sunk.
        Assert.Equal(new[] { "4", "3", "1", "5", "2" }, Enumerable.Range(1, 5).Select(i => TextAt("StatisticalItem(Clone)/text" + i)));
    }

    [Fact]
    public void RenameRefusesABadWordAndACleanNameReachesTheProfile()
    {
        ToMenu("ren1");
        Boot.Click("UserInfoClickObj");
        Boot.Click("PlayerEditBut");
        Boot.Type("NameInputField", "shitlord");
        Boot.Click("OkBut");
        // The rename with a bad word gives toast 5619; the clean name gives 5620, and a second
        // rename afterwards gives 5618.
        Assert.True(Toast(5619));
        Boot.Type("NameInputField", "SeaHawk");
        Boot.Click("OkBut");
        Boot.Until(() => Toast(5620));
        Assert.Equal("SeaHawk", TextAt("UserInfoPanel/PlayerName_Text"));
        Assert.Equal("SeaHawk", Server().Name);
        // The rename takes RenameGold from the new account's 1000 gold on the server.
        Assert.Equal(1000 - GameServer.Account.RenameGold, Server().GoldMoney);
        Boot.Click("PlayerEditBut");
        Boot.Type("NameInputField", "SeaFox");
        Boot.Click("OkBut");
        Assert.True(Toast(5618));
    }

    [Fact]
    public void BuyVipOpensTheStore()
    {
        ToMenu("vip2");
        Boot.Click("UserInfoClickObj");
        Boot.Click("BuyVipBtn");
        Assert.True(Open<GameStorePanel>());
        Assert.False(Menu().gameObject.activeSelf || Open<UserInfoPanel>());
    }

    [Fact]
    public void SettingsChangedInThePanelAreReadBackAtTheNextStart()
    {
        ToMenu("set1");
        Boot.Click("SettingBtn");
        // The clicks choose the second quality level, toggle music, water effects and menu chat,
        // and pick the second operation mode; the slider is set to 12 directly.
        foreach (string b in new[] { "m_Qualitys1", "m_MusicBtn", "m_WaterFXBtn", "m_MenuChatBtn", "m_Operations2" }) Boot.Click(b);
        ScreenPrinter.Find("m_Slider").GetComponent<Slider>().value = 12;
        // Menu chat is stored on the server, so waiting for MenuChat to reach 0 and for the
        // message box to close makes sure the change was answered before the restart.
        Boot.Until(() => Server().MenuChat == 0 && !Boot.Shown("MessageBox/m_RootObj"));
        SignInAgain();
        Boot.Click("SettingBtn");
        // After the restart every choice is read back: quality level 1, the selected markers, the
        // slider value, and the Rudder operation type that follows from the second operation
        // button.
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        foreach (string p in new[] { "Quality1/m_QualitySelectBK", "Operate2/m_OperateSelectBK", "m_MusicOff", "m_WaterFXOn", "m_MenuChatOff" }) Assert.True(Boot.Shown(p), p);
        Assert.Equal(12f, ScreenPrinter.Find("m_Slider").GetComponent<Slider>().value);
        Assert.Equal(ShipOperateType.Rudder, Singleton<CommonFunc>.Instance.GetCurShipOperateType());
    }

    [Fact]
    public void AGiftCodeGivesItsGoldOnceAndAnUnknownCodeNothing()
    {
        ToMenu("gift1");
        // The server maps the code WELCOME to 300 gold.
        StandIns.Game.GiftCodes["WELCOME"] = 300;
        Boot.Click("SettingBtn");
        foreach (string code in new[] { "WELCOME", "WELCOME", "NOPE" })
        {
            Boot.Click("m_GiftBagBtn");
            Boot.Type("ExchangeCode", code);
            Boot.Click("ECConfirmBtn");
            // Twenty frames let the answer arrive, and advancing the CDKey waiting message box
            // clears it before the next code is typed.
            Player.Frames(20);
            MessageBox.GotoNext(MessageBoxType.RequestCDKeyAwardWaiting);
        }
        // Only the first use pays, so 1000 plus 300 gives 1300 on the menu and on the server; the
        // three toasts record the reward, the repeat and the unknown code in that order.
        Assert.Equal("1300", TextAt("MainMenuPanel/GoldCoinText"));
        Assert.Equal(1300, Server().GoldMoney);
        Assert.Equal(new[] { "Reward received!", "You already received this.", "That code does not exist." },
            MonoSingleton<ErrorMessage>.Instance.MessageList.Take(3).Select(t => t.text));
    }

    [Fact]
    public void ReplayTutorialGoesToTheTutorialFromItsFirstStep()
    {
        ToMenu("tut1");
        // A saved tutorial step of 5 is stored under the player id so that the check below shows
        // the replay resets it to 0.
        PlayerPrefs.SetInt(Wars_Values.p_data.id + "Step", 5);
        Boot.Click("SettingBtn");
        Boot.Click("m_TutorialBtn");
        Boot.Until(() => Player.ActiveScene == "Tutorial");
        Assert.Equal(0, PlayerPrefs.GetInt(Wars_Values.p_data.id + "Step"));
    }
}
