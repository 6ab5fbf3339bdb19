/*
 * Drives the game's refit screens by clicking UI paths, then checks both the text the client shows
 * and the account the game server holds for the player. Most tests start from ToMenuWithShip. Some
 * then edit the server account directly and call SignInAgain so the client loads the edited
 * values. A few skip the UI and send raw requests through Request to test the server's own checks.
 * TextAt reads the screen, and Server finds the account by the client's player id.
 */
using System.Linq;
using GameServer;
using MsgClass;
using UnityEngine.Host;
using UnityEngine.UI;
using Xunit;

// A ship's armor, guns and shells, parts, coating and aircraft, refitted from the main menu against the stand-in server.
public class RefitTests
{
    /// <summary>
    /// Reads the Text component of the object found at a UI path; the screen assertions below go
    /// through it.
    /// </summary>
    static string TextAt(string path) { return ScreenPrinter.Find(path).GetComponent<Text>().text; }
    /// <summary>
    /// Looks the account up by the id the client holds now, so it follows whichever player signed
    /// in last.
    /// </summary>
    static Account Server { get { return StandIns.Game.FindAccount(Wars_Values.p_data.id); } }

    /// <summary>A new player at the main menu with the first ship of nation (0 Germany: a Z1 destroyer) in dock 0.</summary>
    static void ToMenuWithShip(string account)
    {
        Boot.Captain(account, account + "X");
        // Gun id 0 in the first slot of dock 0 is taken as the sign that the ship data has reached
        // the client; the ten frames let the menu finish drawing.
        Boot.Until(() => Wars_Values.p_data.p_ships[0].guns[0].gunID == 0);
        Player.Frames(10);
    }

    [Fact]
    public void ThickerArmorIsBoughtAndSavedOnTheShip()
    {
        ToMenuWithShip("armor1");
        Boot.Click("MainMenuPanel/ArmorBtn");
        Player.Frames(10);
        // The belt armor starts at 4.0 inches.
        Assert.Equal("4.0 Inch", TextAt("ArmorPanel/m_ValueTexts1"));
        // Each add step raises it by 0.1 inch, so two clicks go from 4.0 to 4.2, quoted below at
        // 300 silver.
        Boot.Click("ArmorPanel/m_AddBtnObjs1");
        Boot.Click("ArmorPanel/m_AddBtnObjs1");
        Assert.Equal("4.2 Inch", TextAt("ArmorPanel/m_ValueTexts1"));
        Assert.Equal("300", TextAt("ArmorPanel/m_ChangeCostText"));
        Boot.Click("ArmorPanel/m_UpdateSetObj");
        // The silver text is the sign that the server answered: 50000 at the start less 300 gives
        // 49700.
        Boot.Until(() => TextAt("ArmorPanel/SilverCoinText") == "49700");

        // Armor is kept in tenths of an inch, so 4.2 Inch is stored as 42 on the server and in the
        // client's copy of the ship.
        Assert.Equal(42, Server.Ship(0).beltArmorM);
        Assert.Equal(42, Wars_Values.p_data.p_ships[0].armor.beltArmorM);
        Assert.Equal("Armor updated.", TextAt("ErrorMessage/GridRoot/MessageList0"));
        Boot.Click("ArmorPanel/m_CloseBtn");
        Assert.False(Boot.Shown("ArmorPanel/m_CloseBtn"));
    }

    /// <summary>The game started again on this device and the saved account signed in, to the main menu.</summary>
    static void SignInAgain(string account)
    {
        // Launch restarts on the same device rather than starting fresh, so the account typed
        // below is the one made before.
        Boot.Launch();
        Boot.ToTitle();
        Boot.Click("m_ClickRegionObj");
        Boot.Type("m_AccountInput", account);
        Boot.Type("m_PasswordInput", "secret");
        Boot.Click("m_LoginBtn");
        Boot.Until(() => Boot.Shown("m_EnterGameBtn"));
        Boot.Click("m_EnterGameBtn");
        // Needs the menu scene, ship data in dock 0 and the loading scene gone before the test
        // goes on.
        Boot.Until(() => Player.ActiveScene == "Menu" && Wars_Values.p_data.p_ships[0].shipClass == 0 && !Boot.Shown("LoadingScene"));
        Player.Frames(10);
    }

    /// <summary>
    /// Path prefix of the part grid; the item name follows it.
    /// </summary>
    const string Parts = "ShipPartPanel/m_ItemGrid/m_ShipItemParent/";

    [Fact]
    public void APartIsDevelopedWithTheClassExperienceThenInstalledAndItsPrerequisiteComesFirst()
    {
        ToMenuWithShip("parts1");
        // The class experience is raised on the server after the player exists, and SignInAgain is
        // what brings it to the client.
        Server.Tech(0).exp = 700;
        SignInAgain("parts1");
        Boot.Click("MainMenuPanel/PartBtn");
        // Unlocks part set 1 straight through the network, past the UI; its prerequisite, part 0,
        // is not developed yet, so the server answers with the box below.
        NetManager.Send(new Req_UnLockParts { classType = 0, partType = 0, partSet = 1, option = 0 }, CToSEventCode.REQ_UnLockParts);
        Boot.Until(() => Boot.Shown("MessageBox/m_RootObj/m_ScaleTrans/m_ContentTrans/m_ContentText"));
        Assert.Equal("The part's conditions are not met.", TextAt("m_ContentText"));
        Boot.Click("m_OkBtn");

        Boot.Click(Parts + "PartItem0/ClickBK");
        // Developing part 0 costs 500 class experience, so the 700 set above leaves the 200
        // checked next.
        Assert.Equal("500", TextAt("m_DevelopPartObj/m_NeedCostValue"));
        Boot.Click("m_DevelopPartConfirm");
        Boot.Until(() => Boot.Shown("m_InstallPartBox/m_InstallPartConfirm"));
        Assert.Equal("200", TextAt("ShipPartPanel/m_ShipExpValueText"));
        Boot.Click("m_InstallPartConfirm");
        // The install is done once the first property row shows +1%.
        Boot.Until(() => TextAt("ShipPartPanel/Properties0/Row/m_PropertyValueList0") == "+1%");
        // With only part 0 installed the value reads 1; in the skill test 3 becomes 7 when part 2
        // is added, which fits one bit per part.
        Assert.Equal(1, Server.Tech(0).installPart[0]);
        // Silver falls from 50000 to 49000, so developing and installing took 1000 in all.
        Assert.Equal(49000, Server.NormalMoney);
    }

    // A skill part (Forced draught: Full speed, after the engine's two parts) developed and installed, then its skill used in a mission.
    [Fact]
    public void AnInstalledSkillPartsSkillIsUsedInBattleAndRefusedAgainInItsCoolDown()
    {
        // Set on the account before sign-in: 1500 class experience, the engine's two parts
        // developed and installed (value 3), and nation level 3.
        BattleTests.ToMenu(a => { a.Tech(0).exp = 1500; a.Tech(0).developPart[0] = a.Tech(0).installPart[0] = 3; a.NationLevel[0] = 3; });
        Boot.Click("MainMenuPanel/PartBtn");
        Boot.Click(Parts + "PartItem2/ClickBK");
        Boot.Click("m_DevelopPartConfirm");
        Boot.Until(() => Boot.Shown("m_InstallPartBox/m_InstallPartConfirm"));
        Boot.Click("m_InstallPartConfirm");
        // Installing part 2 takes the client's value from 3 to 7, that is 3 with 4 added.
        Boot.Until(() => Wars_Values.p_data.UnLockTechDic[0].installPart[0] == 7);
        // The small icon opens the skill's info box. The mask closes it, and the return button
        // leaves the panel before the battle.
        Boot.Click("m_SkillSmallIcons0");
        Assert.Equal(("Full speed", "Speed +30% for 10 s."), (TextAt("m_SkillInfoName"), TextAt("m_SkillInfoDesc")));
        Boot.Click("m_SkillInfoBoxMask");
        Boot.Click("ShipPartPanel/m_ReturnObj");

        BattleTests.ToBattle();
        // Using the skill starts its cooldown, shown as a countdown on the icon.
        Boot.Click("SkillParent/SkillIcon(Clone)");
        Boot.Until(() => TextAt("SkillIcon(Clone)/CDTime") != "");
        Assert.InRange(int.Parse(TextAt("SkillIcon(Clone)/CDTime")), 1, 60);   // SkillCD 60 s, less the time since its use (the battle's clock runs ahead)
        // A second use inside the cooldown draws a toast instead of another use.
        Boot.Click("SkillParent/SkillIcon(Clone)");
        Assert.Contains("The skill is cooling down.", TeamTests.Toasts());
    }

    /// <summary>
    /// Sends without the UI and then waits a fixed 20 frames instead of waiting for a reply, so
    /// anything asserted afterward must reach the server within those frames.
    /// </summary>
    static void Request(object req, CToSEventCode cmd)
    {
        NetManager.Send(req, cmd);
        Player.Frames(20);
    }

    /// <summary>
    /// Path prefix of the gun refit panel.
    /// </summary>
    const string Refit = "LookWeaponPanel/m_RefitPanel/";

    [Fact]
    public void AShellLoadOverTheDisplacementIsRefusedAndOneWithinIsSaved()
    {
        ToMenuWithShip("guns1");
        PlayerShipInfo ship = Server.Ship(0);
        // These armor values put the ship at 3777 of its 3780 tons, the tight margin that the
        // shell steps below run into.
        ship.beltArmorF = ship.beltArmorM = 130; ship.beltArmorR = 132; ship.deckArmorF = 1; ship.deckArmorM = ship.deckArmorR = 0;
        SignInAgain("guns1");
        Boot.Click("MainMenuPanel/WeaponBtn");
        Boot.Until(() => Boot.Shown("LookWeaponPanel/ShipGunPanel/1"));
        // Weapon type 2 hides the gun list and type 0 brings it back; each wait makes sure one
        // switch is drawn before the next click.
        Boot.Click("LookWeaponPanel/m_WeaponTypeItems2");
        Boot.Until(() => !Boot.Shown("LookWeaponPanel/ShipGunPanel/1") && Boot.Shown("m_AllLabelParent2/m_WeaponLabel(Clone)"));
        Boot.Click("LookWeaponPanel/m_WeaponTypeItems0");
        Boot.Until(() => Boot.Shown("LookWeaponPanel/ShipGunPanel/1"));
        Boot.Click("LookWeaponPanel/ShipGunPanel/0");
        Assert.Equal("12.7cm SK C/34", TextAt(Refit + "WeaponName"));
        // The fourth entry (#3) in the attribute list must be Damage, with the damage of the gun
        // the server holds in set 0.
        Assert.Equal(("Damage", Wars_Values.GunInfo(Server.Guns[0][0].gunNum).damage.ToString()),
            (TextAt(Refit + "Names/LeftWeapAttritexNamePrefab(Clone)#3"), TextAt(Refit + "Values/LeftWeapAttritexValuePrefab(Clone)#3")));
        Assert.Equal("3777/3780", TextAt(Refit + "ExcisionValueTex"));
        // Each armour-piercing add puts on 10 shells and 1 ton, so five clicks take 3777 to 3782,
        // which is over 3780.
        for (int i = 0; i < 5; i++) Boot.Click(Refit + "Bbtn/ArmourpiercingAdd");
        Assert.Equal("3782/3780", TextAt(Refit + "ExcisionValueTex"));
        Boot.Click(Refit + "SureClick");
        Assert.Equal("Over the ship's maximum displacement.", TextAt("ErrorMessage/GridRoot/MessageList0"));

        // Four steps back leave one net click: 50 armour-piercing shells become 60, and 3777 tons
        // become 3778.
        for (int i = 0; i < 4; i++) Boot.Click(Refit + "Bbtn/ArmourpiercingMinus");
        Boot.Click(Refit + "SureClick");
        // Also waits for the message box to close before reading the panel.
        Boot.Until(() => Server.Guns[0][0].bulletB == 60 && !Boot.Shown("MessageBox/m_RootObj"));
        Assert.Equal("3778/3780", TextAt(Refit + "ExcisionValueTex"));
        Assert.Equal("60", TextAt(Refit + "Bbtn/ArmourpiercingValue"));
        // That one step cost 20 silver.
        Assert.Equal(Account.StartNormalMoney - 20, Server.NormalMoney);

        // Choosing the third gun and confirming swaps the mount to gun number 12, which is 4 tons
        // lighter: 3778 falls to 3774.
        Boot.Click(Refit + "Guns/2");
        Assert.Equal("10.5cm SK C/32", TextAt(Refit + "WeaponName"));
        Boot.Click(Refit + "SureClick");
        Boot.Until(() => Server.Guns[0][0].gunNum == 12 && TextAt(Refit + "UsingText") == "In use");
        Assert.Equal("3774/3780", TextAt(Refit + "ExcisionValueTex"));
    }

    [Fact]
    public void TheServerRefusesALoadOverTheDisplacementOrTheMagazineAndAGunTheMountCannotTake()
    {
        ToMenuWithShip("guns2");
        // Plenty of silver, so no request below fails for want of money, only for the rules under
        // test.
        Server.NormalMoney = 1000000;
        // The same armor as the UI test, through a raw request, leaving 3777 of 3780 tons.
        Request(new Req_ModifyArmor { dockID = 0, armorValues = { 130, 130, 132, 1, 0, 0 } }, CToSEventCode.Req_ModifyArmor);
        // 100 armour-piercing shells is 50 more than the start, 5 tons, taking the ship to 3782,
        // so it is refused.
        Request(new Req_ModifyGun { dockID = 0, setID = 0, gunNum = 0, bulletA = 100, bulletB = 100 }, CToSEventCode.ModifyGun);
        Request(new Req_ModifyGun { dockID = 0, setID = 0, gunNum = 0, bulletA = 150, bulletB = 60 }, CToSEventCode.ModifyGun);
        // Gun 3 must not fit set 0's mount.
        Request(new Req_ModifyGun { dockID = 0, setID = 0, gunNum = 3, bulletA = 0, bulletB = 0 }, CToSEventCode.ModifyGun);
        // All three were refused: gun 0 still carries the starting 100 and 50 shells, and the
        // displacement is still 3777.
        Assert.Equal(new[] { 0, 100, 50 }, new[] { Server.Guns[0][0].gunNum, Server.Guns[0][0].bulletA, Server.Guns[0][0].bulletB });
        Assert.Equal(3777, Server.Ship(0).displacement);
    }

    /// <summary>
    /// Paints with #N picks the Nth paint item; Card is the detail card of the one selected.
    /// </summary>
    const string Paints = "CoatingPanel/m_CoatingPanel/Down/m_ScrollView/m_Content/SelectItemPrefab(Clone)", Card = "CoatingPanel/m_CoatingPanel/mid_CoatingPanel/";

    static void OpenCoating()
    {
        Boot.Click("MainMenuPanel/ReformBtn");
        // The list fills after the panel opens, so this waits for the third item.
        Boot.Until(() => Boot.Shown(Paints + "#2"));
    }

    [Fact]
    public void ABoughtPaintIsAppliedToTheShip()
    {
        ToMenuWithShip("paint1");
        OpenCoating();
        Boot.Click(Paints + "#2");
        Assert.Equal("<size=42>Dazzle camouflage</size>", TextAt(Card + "Name"));
        // Before any purchase, the selected paint already shows on the menu's ship model, as the
        // first renderer's material name 0_1 shows.
        Assert.Equal("0_1", UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").NowShipLocalValue.shipElements.ShipRenderers[0].sharedMaterial.name);
        Boot.Click(Card + "DownBtn");
        Assert.Equal("Spend 50 Gold on this Coating?", TextAt("m_ContentText"));
        Boot.Click("m_OkBtn");
        // 1000 gold less the 50 for the paint gives 950.
        Boot.Until(() => TextAt("ReturnPanel/GoldNum") == "950");
        // The server keeps the paint as appearance 1 with an expiry still in the future.
        Assert.Contains(Server.Appearances, x => x.appearanceID == 1 && x.expireTime > Account.Now());

        Boot.Click("ReturnPanel/ReturnBtn");
        Boot.Until(() => Boot.Shown("MainMenuPanel/ReformBtn"));
        OpenCoating();
        // Reopened, the item shows Owned, so pressing DownBtn again applies it instead of buying
        // it.
        Assert.Equal("<color=#c1c4cc><size=32>Owned</size></color>", TextAt(Paints + "/UsedState#2"));
        Boot.Click(Paints + "#2");
        Boot.Click(Card + "DownBtn");
        Boot.Until(() => TextAt(Paints + "/UsedState#2").Contains("In use"));
        Assert.Equal(1, Server.Ship(0).camouflage);
        Assert.Equal(1, Wars_Values.p_data.p_ships[0].camouflage);
    }

    [Fact]
    public void ATimedPaintThatRunsOutIsForSaleAgain()
    {
        ToMenuWithShip("paint2");
        // A paint owned for two more seconds is put straight onto the server account before the
        // panel opens.
        Server.Appearances.Add(new PlayerAppearanceInfo { shipClass = 0, appearanceID = 1, expireTime = Account.Now() + 2 });
        OpenCoating();
        Assert.Contains("Owned", TextAt(Paints + "/UsedState#2"));
        // Moves the server clock 10 s ahead, past the expiry.
        Account.ClockOffset += 10;
        // The price reappearing is the sign that the list has refreshed after the expiry.
        Boot.Until(() => TextAt(Paints + "/SmallBg/MoneyNum#2") == "<color=#f1cc6e><size=32>50</size></color>");
        Assert.Equal("", TextAt(Paints + "/UsedState#2"));
        Assert.Empty(Server.Appearances);
    }

    [Fact]
    public void APaintIsNotSoldWithoutTheGoldNorAppliedBeforeItIsOwned()
    {
        ToMenuWithShip("paint3");
        // 10 gold is less than the 50 the paint costs.
        Server.GoldMoney = 10;
        OpenCoating();
        Boot.Click(Paints + "#2");
        Boot.Click(Card + "DownBtn");
        Boot.Click("m_OkBtn");
        Boot.Until(() => Boot.Shown("m_ContentText") && TextAt("m_ContentText") == "Not enough gold.");
        // Asks the server directly to apply paint 1, which is not owned; camouflage must stay at
        // -1 and no appearance may appear.
        Request(new Req_ChangeAppearance { dockID = 0, appearanceID = 1 }, CToSEventCode.CGChangeAppearanceReq);
        Assert.Empty(Server.Appearances);
        Assert.Equal(-1, Server.Ship(0).camouflage);
    }

    const string Planes = "AircraftPanel/";

    [Fact]
    public void APlaneLoadoutOverTheDeckSpaceIsRefusedAndOneWithinIsSaved()
    {
        ToMenuWithShip("planes1");
        Server.NormalMoney = 1000000;
        // Unlocks ship class 2 and builds it in dock 1 through raw requests.
        Request(new Req_UnLockClassType { targetClass = 2, moneyType = 2 }, CToSEventCode.S_UnLockClassType);
        Request(new Req_CreateNewShip { dockID = 1, targetShipClass = 2, shipName = "Hipper" }, CToSEventCode.S_CreateNewShip);
        Boot.Until(() => Wars_Values.p_data.p_ships[1].shipClass == 2);
        // The second ship button is the new ship.
        Boot.Click("ShipButtonPrototype(Clone)#2");
        Boot.Click("MainMenuPanel/AirplaneBtn");
        Boot.Until(() => Boot.Shown(Planes + "m_PlaneItemGrid/m_PlaneItemPrefab(Clone)/Temp/BK#2"));
        Boot.Click(Planes + "m_PlaneItemGrid/m_PlaneItemPrefab(Clone)/Temp/BK#2");
        Assert.Equal("Arado Ar 196", TextAt(Planes + "m_PlaneTypeName"));
        Boot.Click(Planes + "m_PlaneNumAdd");
        Boot.Click(Planes + "m_PlaneNumAdd");
        // Two adds put the deck at 80 of 60 in red, so a step is 20 here.
        Assert.Equal("<color=#ff2f30>80</color>/60", TextAt(Planes + "m_Space"));
        Boot.Click(Planes + "m_Confirm");
        Assert.Equal("Not enough hangar space.", TextAt("ErrorMessage/GridRoot/MessageList0"));
        Player.Frames(20);
        // Twenty frames for any request to land, and the server still holds no planes for dock 1.
        Assert.Empty(Server.Planes[1].planeInfo);

        // One step back gives 60, the full deck.
        Boot.Click(Planes + "m_PlaneNumMinus");
        Boot.Click(Planes + "m_PlaneWeaponGrid/m_PlaneWeaponPrefab(Clone)/m_Add");
        Boot.Click(Planes + "m_PlaneWeaponGrid/m_PlaneWeaponPrefab(Clone)/m_Add");
        Assert.Equal("6", TextAt(Planes + "m_PlaneWeaponGrid/m_PlaneWeaponPrefab(Clone)/m_AmountText"));
        Boot.Click(Planes + "m_Confirm");
        // The save is done once dock 1's deck space reads 60.
        Boot.Until(() => Server.Planes[1].planeSpace == 60);
        Assert.Equal(6, Server.Planes[1].planeWeaponInfo[0].planeWeaponCount);
    }
}
