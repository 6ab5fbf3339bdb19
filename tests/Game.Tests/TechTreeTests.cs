/*
 * Drives the client UI through the tech tree and checks what the screen shows against the player's
 * account, which is read from StandIns.Game by the client's player id. Each fact starts from
 * OfficerTests.ToMenuWithShip with an account name of its own. Where a fact needs a starting
 * state, it sets money or techs directly on that account and calls OfficerTests.Refresh before any
 * click, so the client shows the new values. Panel paths are built on the Leander prefix, and
 * OpenLeander is the shared route from the main menu to Leander's unlock panel.
 */
using GameServer;
using MsgClass;
using UnityEngine;
using UnityEngine.Host;
using UnityEngine.UI;
using Xunit;

// The tech tree, unlocking, buying and selling ships, the ship's details.
public class TechTreeTests
{
    /// <summary>
    /// Path prefix of Leander's item in the second nation's grid; the facts append child names such
    /// as m_ClickBK or m_LockObj to it.
    /// </summary>
    const string Leander = "TechTreePanel/m_NationGridList1/Ships1/Leander/";

    /// <summary>
    /// Reads the Text component at a scene path; the facts compare it with exact strings, so
    /// spacing and wording must match the screen.
    /// </summary>
    static string TextAt(string path) { return ScreenPrinter.Find(path).GetComponent<Text>().text; }
    /// <summary>
    /// Looked up afresh on every read by the client's id, so a change made here reaches the client
    /// only after OfficerTests.Refresh or a server reply.
    /// </summary>
    static Account Server { get { return StandIns.Game.FindAccount(Wars_Values.p_data.id); } }

    static void OpenLeander()
    {
        // The route is the tree button, then the second nation's tab, then Leander's item; the
        // assertion makes a wrong route fail here rather than at a caller's later click.
        Boot.Click("MainMenuPanel/SciencetreeBtn");
        Boot.Click("TechTreePanel/m_NationTransList1/BK");
        Boot.Click(Leander + "m_ClickBK");
        Assert.Equal("Leander", TextAt("ShipUnlockPanel/m_ShipClassName"));
    }

    [Fact]
    public void TheTreeShowsANationsShipsAndAShipsFigures()
    {
        OfficerTests.ToMenuWithShip("tech1", 2);
        // Debug.Out is swapped for a StringWriter only while the tree opens, and restored in
        // finally so a failing click does not leave later facts logging into this writer.
        var log = new System.IO.StringWriter();
        System.IO.TextWriter console = Debug.Out;
        Debug.Out = log;
        try { Boot.Click("MainMenuPanel/SciencetreeBtn"); }
        finally { Debug.Out = console; }
        Assert.DoesNotContain("shipTypeIndex", log.ToString());     // each ship's item shows once its index is set
        Assert.Equal("Germany", TextAt("TechTreePanel/m_NationTransList0/Name"));
        Assert.Equal("Koenigsberg", TextAt("TechTreePanel/m_NationGridList0/Ships0/Koenigsberg/m_ClassName"));
        Assert.False(Boot.Shown("TechTreePanel/m_NationGridList0/Ships0/Z1 Leberecht Maass/m_LockObj"));
        // Switching to the second nation's tab hides the first nation's grid.
        Boot.Click("TechTreePanel/m_NationTransList1/BK");
        Assert.False(Boot.Shown("TechTreePanel/m_NationGridList0"));
        Boot.Click(Leander + "m_ClickBK");
        Assert.Equal("5000", TextAt("ShipUnlockPanel/m_ShipPropertyList1"));
        Assert.True(Boot.Shown("ShipUnlockPanel/m_UnlockBtn"));
        Boot.Click("ShipUnlockPanel/m_ReturnBtn");
        Boot.Click("TechTreePanel/m_NationGridList1/Ships1/Kent/m_ClickBK");
        Boot.Click("ShipUnlockPanel/m_UnlockBtn");
        Assert.True(Boot.Shown("m_UnlockWinConfirmBtn"));      // a heavy cruiser, not a battleship of level 8
    }

    [Fact]
    public void AnUnlockWithoutTheMoneyIsRefusedAndWithItTheTreeShowsTheClassUnlocked()
    {
        OfficerTests.ToMenuWithShip("tech2", 2);
        // With 100 gold, both the client's own check and the server's check see too little.
        Server.GoldMoney = 100;
        OfficerTests.Refresh();
        Boot.Click("MainMenuPanel/SciencetreeBtn");
        Boot.Click("TechTreePanel/m_NationTransList1/BK");
        Assert.Equal("Locked", TextAt(Leander + "m_LockObj/Lock"));
        Boot.Click(Leander + "m_ClickBK");
        Boot.Click("ShipUnlockPanel/m_UnlockBtn");
        Boot.Click("m_UnlockWinConfirmBtn");
        Assert.Equal("Not enough gold.", TextAt("m_ContentText"));
        Boot.Click("m_OkBtn");
        // The unlock request is sent directly, past the client's check, to show the server refuses
        // it as well: its reply has a different text, and no tech for class 4 is stored.
        NetManager.Send(new Req_UnLockClassType { targetClass = 4, moneyType = 1 }, CToSEventCode.S_UnLockClassType);
        Boot.Until(() => Boot.Shown("m_ContentText") && TextAt("m_ContentText") == "Not enough gold to unlock.");
        Boot.Click("m_OkBtn");
        Assert.Null(Server.Tech(4));

        // With 1000 gold the same unlock goes through. The wait for p_moneyG 800 shows the server
        // took 200 (1000 - 200 = 800) and the client got the reply.
        Server.GoldMoney = 1000;
        OfficerTests.Refresh();
        // The unlock window left open by the refused try is closed, then opened again from the
        // panel.
        Boot.Click("m_UnlockWinClose");
        Boot.Click("ShipUnlockPanel/m_UnlockBtn");
        Boot.Click("m_UnlockWinConfirmBtn");
        Boot.Until(() => Boot.Shown("ShipUnlockPanel/m_BuyBtn") && Wars_Values.p_data.p_moneyG == 800);
        Assert.NotNull(Server.Tech(4));
        Assert.Equal("New ship class unlocked!", TextAt("m_ContentText"));
        Boot.Click("m_OkBtn");
        Boot.Click("ShipUnlockPanel/m_ReturnBtn");
        Assert.False(Boot.Shown(Leander + "m_LockObj"));
    }

    [Fact]
    public void ABoughtShipComesIntoTheDockAndASoldOneLeavesIt()
    {
        // The starting ship is at DetailShipInfoPanel.SellLimitLv, the level the sale at the end
        // of this fact relies on.
        OfficerTests.ToMenuWithShip("tech3", DetailShipInfoPanel.SellLimitLv);
        // Class 4 is unlocked on the server and silver set to 200000, so the buy button shows
        // without an unlock step.
        Server.Techs.Add(new PlayerTechInfo { shipClass = 4 });
        Server.NormalMoney = 200000;
        OfficerTests.Refresh();
        OpenLeander();
        Boot.Click("ShipUnlockPanel/m_BuyBtn");
        Boot.Click("m_BuyWinBuyBtn");
        // A name with a banned word is refused with a toast, and the input box stays open for a
        // second try.
        Boot.Type("m_InputField", "bastard");
        Boot.Click("m_OkBtn");
        Assert.Equal("The name contains words that are not allowed.", TextAt("ErrorMessage/GridRoot/MessageList0"));
        Boot.Type("m_InputField", "Ajax");
        Boot.Click("m_OkBtn");
        // The purchase is done when slot 1 carries the new name and 50000 silver is gone: 200000
        // becomes 150000.
        Boot.Until(() => Wars_Values.p_data.p_ships[1].shipName == "Ajax" && Wars_Values.p_data.p_moneyN == 200000 - 50000);
        Assert.Equal(4, Server.Ship(1).shipClass);
        Assert.False(Boot.Shown("ShipUnlockPanel/m_BuyBtn"));
        // Thirty frames let the result box come up before its OK is tapped.
        Player.Frames(30);
        Boot.Click("m_OkBtn");
        Assert.Equal("Ajax", TextAt("ShipButtonPrototype(Clone)/Name#2"));

        Boot.Click("MainMenuPanel/ShipDetailBtn");
        Assert.Equal("Leander", TextAt("DetailShipInfoPanel/ShipName"));
        Assert.Equal("5000", TextAt("DetailShipInfoPanel/Row4/InfoValueText4"));
        PlayerShipInfo ship = Server.Ship(1);
        // The price is recomputed from the server's ship: 25000, plus 50 per point of deck armour,
        // plus 75 per point of belt armour. For example, deck 10+10+10 and belt 20+20+20 give
        // 25000 + 1500 + 4500 = 31000.
        int price = 25000 + 50 * (ship.deckArmorF + ship.deckArmorM + ship.deckArmorR) + 75 * (ship.beltArmorF + ship.beltArmorM + ship.beltArmorR);
        Boot.Click("DetailShipInfoPanel/SellBtn");
        Assert.Equal("Sell for " + price + " silver\nSelling cannot be undone.", TextAt("m_ContentText"));
        Boot.Click("m_OkBtn");
        // The sale is done when slot 1's class reads -1 and silver is 150000 plus the price; the
        // server then holds no ship 1.
        Boot.Until(() => Wars_Values.p_data.p_ships[1].shipClass == -1 && Wars_Values.p_data.p_moneyN == 200000 - 50000 + price);
        Assert.Null(Server.Ship(1));
    }
}
