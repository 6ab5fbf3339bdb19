/*
 * Tests the officer screens reached from the main menu: the list and its new badge, sorting,
 * dismissal, promotion and its rules, boarding a ship with its bonus, and the collection book.
 * Each test makes a commander with ToMenuWithShip, which sets a server level and then calls
 * Refresh so that the client reloads player and tech data. UI steps use object paths built from
 * the Icon and Card prefixes. Some steps send requests through NetManager directly, and the tests
 * then compare client data in Wars_Values.p_data with the server's Account.
 */
using System.Linq;
using GameServer;
using MsgClass;
using UnityEngine;
using UnityEngine.Host;
using UnityEngine.UI;
using Xunit;

// The officers, from the main menu, against the stand-in game server (a new commander's crew: Karl Weber, Hans Vogel, two midshipmen).
public class OfficerTests
{
    /// <summary>
    /// Icon is the path of the officer icons in the list, and a "#n" suffix picks the nth icon;
    /// Card prefixes the objects on the officer card.
    /// </summary>
    const string Icon = "OfficerInventoryPanel/PanelBody/IconPrototype(Clone)", Card = "IDCardPanel/Body/";

    static string TextAt(string path) { return ScreenPrinter.Find(path).GetComponent<Text>().text; }
    static Account Server { get { return StandIns.Game.FindAccount(Wars_Values.p_data.id); } }

    /// <summary>A new account with its first ship, at the main menu, at a level; the player and tech data asked again (2200, 2001) as after a login.</summary>
    internal static void ToMenuWithShip(string account, int level = 1)
    {
        Boot.Captain(account, "Cpt" + account);
        // The level is set on the server after the menu has loaded, so Refresh must ask for player
        // data again before the client sees it.
        Server.Level = level;
        Refresh();
    }

    internal static void Refresh()
    {
        // p_level is cleared first so that the wait ends only once a new answer has set it; both
        // requests go out before the wait.
        Wars_Values.p_data.p_level = 0;
        NetManager.Send(new Req_GetPlayerTechInfo(), CToSEventCode.S_GetPlayerTechInfo);
        NetManager.Send(new Req_GetPlayerWarsInfo(), CToSEventCode.S_GetPlayerWarsInfo);
        Boot.Until(() => Wars_Values.p_data.p_level > 0);
    }

    static void OpenOfficers()
    {
        Boot.Click("MainMenuPanel/OpenOfficer");
        // The wait is for the fourth icon's name, that is, until all four starting officers are
        // listed.
        Boot.Until(() => Boot.Shown(Icon + "/OfficerName#4"));
    }

    [Fact]
    public void TheListShowsTheCrewAndACardClearsTheNewBadge()
    {
        ToMenuWithShip("off1");
        OpenOfficers();
        // A new commander has 4 officers out of room for 24.
        Assert.Equal("Officer list(4/24)", TextAt("ReturnPanel/TitleText"));
        Assert.Equal("Karl Weber", TextAt(Icon + "/OfficerName"));
        // The first officer starts with the new badge; opening its card hides the badge at once on
        // the client and later sets status 1 on the server.
        Assert.True(Boot.Shown(Icon + "/IsNewIcon"));

        Boot.Click(Icon);
        Assert.Equal("Job: <color=white>Gunnery</color>", TextAt(Card + "DetailUI/JobText"));
        Assert.Equal("Main gun damage: <color=white>+0.20%</color>", TextAt(Card + "DetailUI/Property0/PropertyTextList0"));
        Assert.False(ScreenPrinter.Find(Icon).transform.Find("IsNewIcon").gameObject.activeSelf);
        Boot.Until(() => Server.Officers[0].status == 1);
    }

    [Fact]
    public void TheListIsSortedByTheOptionChosenInTheSortMenu()
    {
        ToMenuWithShip("off9");
        // The second officer gets level 5 on the server and a fresh login loads it, so sorting by
        // level moves it above the officer that the default order puts first.
        Server.Officers[1].level = 5;
        Boot.Launch();
        Boot.ToTitle();
        Boot.Login();
        OpenOfficers();
        Assert.Equal("Karl Weber", TextAt(Icon + "/OfficerName"));
        Boot.Click("SortField/SortButton");
        Boot.Click("SortMenuUI/Body/SortList1");
        Boot.Click("SortMenuUI/BKButton");
        Boot.Until(() => TextAt(Icon + "/OfficerName") == "Hans Vogel");
        Assert.Equal("Lv.5", TextAt(Icon + "/Lv"));
        Assert.Equal("Lv", TextAt("SortField/NowSortText"));
        Assert.False(Boot.Shown("SortMenuUI/Body"));
    }

    [Fact]
    public void ADismissedOfficerLeavesWithItsDismissalPay()
    {
        ToMenuWithShip("off2");
        OpenOfficers();
        Boot.Click("GoDismissBtn");
        // The second icon is dismissed: the client warns that the officer is rare, then the list
        // drops to 3, officer id 3 leaves the server, and the player gains 500 over the starting
        // money.
        Boot.Click(Icon + "#2");
        Boot.Click("DismissConfirmBtn");
        Boot.Click("DismissUI/ConfirmBtn");
        Assert.Equal("A rare officer is selected.", TextAt("m_ContentText"));
        Boot.Click("m_OkBtn");

        Boot.Until(() => TextAt("ReturnPanel/TitleText") == "Officer list(3/24)" && Wars_Values.p_data.p_moneyN == Account.StartNormalMoney + 500);
        Assert.DoesNotContain(Server.Officers, o => o.officerID == 3);
    }

    [Fact]
    public void APromotionConsumesTheMaterialAndRaisesTheRank()
    {
        ToMenuWithShip("off3");
        OpenOfficers();
        // The third icon is promoted with the other low-rank officer as material, leaving ids 1, 3
        // and 11 on the server, 3 officers on the client and 2000 less money.
        Boot.Click(Icon + "#3");
        Boot.Click(Card + "UpgradeBtn");
        Assert.Equal("Sub-lieutenant", TextAt(Card + "UpgradeUI/AfterIcon/OfficerName"));
        Boot.Click(Card + "UpgradeUI/SelectOfficerButton");
        Boot.Click("SelectMUI/IconProtoType(Clone)");
        Boot.Click("SelectMUI/ConfirmBtn");
        Boot.Click(Card + "UpgradeUI/ConfirmUpgradeButton");

        Boot.Until(() => Boot.Shown("ErrorMessage/GridRoot/MessageList0") && TextAt("ErrorMessage/GridRoot/MessageList0") == "Promotion succeeded!");
        Assert.Equal("Sub-lieutenant", TextAt(Card + "HalfBodyIcon/OfficerName"));
        Assert.Equal(new[] { 1, 3, 11 }, Server.Officers.Select(o => o.officerID).OrderBy(i => i));
        Assert.Equal(Account.StartNormalMoney - 2000, Wars_Values.p_data.p_moneyN);
        Assert.Equal(3, Wars_Values.p_data.OfficerDic.Count);
    }

    [Fact]
    public void AnOfficerPromotedAboardTheFirstDockGivesItTheNewRanksBonus()
    {
        ToMenuWithShip("off7");
        int midshipman = Server.Officers[2].dataID;
        // The officer at server index 2 is put on the ship in dock 0 by request rather than
        // through the screens, and property 26 of the ship's officer properties then holds 1.
        NetManager.Send(new Req_UpOfficer { dataID = midshipman, dockID = 0, setsID = 0, upType = (int)ShipOfficerPanel.OpenPanelType.Ship }, CToSEventCode.S_UpOfficer);
        Boot.Until(() => Wars_Values.p_data.p_ships[0].officers[0] != null);
        Assert.Equal(1f, Wars_Values.p_data.p_ships[0].OfficerPropertyDic[26]);

        // Promoting that officer with the one at index 3 as material raises property 26 to 2 while
        // the officer is aboard, without boarding again.
        NetManager.Send(new Req_TransRank { transDataID = midshipman, costDataIDs = { Server.Officers[3].dataID } }, CToSEventCode.S_TransRank);
        Boot.Until(() => Wars_Values.p_data.OfficerDic.Count == 3);
        Assert.Equal(2f, Wars_Values.p_data.p_ships[0].OfficerPropertyDic[26]);
    }

    [Fact]
    public void PromotionRulesRefuseMissingMaterialAWrongOneAndALowLevel()
    {
        ToMenuWithShip("off4");
        OpenOfficers();
        Boot.Click(Icon + "#3");
        Boot.Click(Card + "UpgradeBtn");
        // Confirming with no material selected is refused with a toast on the card.
        Boot.Click(Card + "UpgradeUI/ConfirmUpgradeButton");
        Assert.Equal("No officer material selected.", TextAt("ErrorMessage/GridRoot/MessageList0"));

        // The three requests below are built by hand to reach the server's own checks: material
        // that does not fit, an officer used as its own material, and an officer whose level is
        // too low.
        int karl = Server.Officers[0].dataID, midshipman = Server.Officers[2].dataID;
        Req_TransRank wrong = new Req_TransRank { transDataID = midshipman };
        wrong.costDataIDs.Add(karl);
        NetManager.Send(wrong, CToSEventCode.S_TransRank);
        Boot.Until(() => Boot.Shown("m_ContentText") && TextAt("m_ContentText") == "Not enough officers.");
        Boot.Click("m_OkBtn");
        Req_TransRank own = new Req_TransRank { transDataID = midshipman };
        own.costDataIDs.Add(midshipman);
        NetManager.Send(own, CToSEventCode.S_TransRank);
        Boot.Until(() => Boot.Shown("m_ContentText") && TextAt("m_ContentText") == "An officer cannot be its own material.");
        Boot.Click("m_OkBtn");
        NetManager.Send(new Req_TransRank { transDataID = karl }, CToSEventCode.S_TransRank);
        Boot.Until(() => Boot.Shown("m_ContentText") && TextAt("m_ContentText") == "The officer's level is too low.");
        // All four officers are still on the server after the three refusals.
        Assert.Equal(4, Server.Officers.Count);
    }

    [Fact]
    public void AnOfficerBoardsTheShipGivesItsBonusStaysAfterALoginAndLeaves()
    {
        ToMenuWithShip("off5");
        Boot.Click("MainMenuPanel/AboardShipBtn");
        Boot.Click("OfficerSlotPrototype(Clone)");
        Boot.Until(() => Boot.Shown(Icon + "/OfficerName"));
        Boot.Click(Icon);
        Boot.Click(Card + "DetailUI/AboardButton");

        // Boarding from the card fills officer slot 0 of the first ship, and the server stores
        // dock 0 and setsID 0 for that officer.
        Boot.Until(() => Wars_Values.p_data.p_ships[0].officers[0] != null);
        var screen = new System.IO.StringWriter();
        ScreenPrinter.Print(screen);
        Assert.DoesNotContain("/UI/OfficerInventoryPanel/", screen.ToString());     // the list closed
        Assert.Equal("Karl Weber", TextAt("OfficerSlotPrototype(Clone)/HalfBodyPic/OfficerName"));
        // The first officer gives property 26 the value 2, against 1 for the officer boarded by
        // request above.
        Assert.Equal(2f, Wars_Values.p_data.p_ships[0].OfficerPropertyDic[26]);
        Assert.Equal(new[] { 0, 0 }, new[] { Server.Officers[0].dock, Server.Officers[0].setsID });

        // This login goes through the account and password fields; the ship class reads 0 until
        // tapping the dock asks for its detail, which loads the officer again from the server.
        Boot.Launch();
        Boot.ToTitle();
        Boot.Click("m_ClickRegionObj");
        Boot.Type("m_AccountInput", "off5");
        Boot.Type("m_PasswordInput", "secret");
        Boot.Click("m_LoginBtn");
        Boot.Until(() => Boot.Shown("m_EnterGameBtn"));
        Boot.Click("m_EnterGameBtn");
        Boot.Until(() => Player.ActiveScene == "Menu" && Wars_Values.p_data.p_ships[0].shipClass == 0 && !Boot.Shown("LoadingScene"));
        Boot.Click("ShipButtonPrototype(Clone)");
        Boot.Until(() => Wars_Values.p_data.p_ships[0].ready);
        Assert.Equal("Karl Weber", Wars_Values.p_data.p_ships[0].officers[0].OfficerName);

        Boot.Click("MainMenuPanel/AboardShipBtn");
        Boot.Click("OfficerSlotPrototype(Clone)/RemoveOfficer");
        // Removing the officer sets its dock to -1 on the server and clears the slot, and property
        // 26 falls back to 0.
        Boot.Until(() => Server.Officers[0].dock == -1 && Wars_Values.p_data.p_ships[0].officers[0] == null);
        Assert.Equal(0f, Wars_Values.p_data.p_ships[0].OfficerPropertyDic[26]);
    }

    [Fact]
    public void TheCollectionBookCountsTheOfficersOwnedAndClearsANewEntry()
    {
        ToMenuWithShip("off6");
        OpenOfficers();
        Boot.Click("GoCollectionBook");
        // The book shows 3 of 11 entries unlocked for the starting crew.
        Assert.Equal("3/11", TextAt("CollectionBookPanel/Body/UnlockedNumber"));
        Boot.Click("CollectionBookPanel/Body/IconPrototype(Clone)");
        Assert.Equal("Karl Weber", TextAt(Card + "HalfBodyIcon/OfficerName"));
        // Opening the first entry's card removes id 1 from the server's NewCollection.
        Boot.Until(() => !Server.NewCollection.Contains(1));

        Boot.Click("IDCardPanel/Body/CancelButton");
        Boot.Click("ReturnPanel/ReturnBtn");
        Boot.Click("GoDraw");
        // GoDraw opens the store, where the second prop item is the standard draw ticket.
        Assert.Equal("Standard draw ticket", TextAt("GameStorePanel/m_PropsScrollRect/m_PropsTrans/m_StorePropPrefab(Clone)/m_NameText#2"));
    }
}
