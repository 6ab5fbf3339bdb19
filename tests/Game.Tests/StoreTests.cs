/*
 * Tests the store, quick fuel, gifts, real-money purchases, the inventory and officer draws by
 * clicking UI paths and comparing the screen with the server account. Each test starts from
 * ToMenu, which registers and names a new player; the gift test runs it a second time on the same
 * device for a second player. OpenStore, Buy and BoxSays bundle the clicks and waits the store
 * steps repeat, and Server reads the account of whichever player the client holds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Host;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// The store, fuel and purchases, the inventory and officer draws, from the start against the stand-in servers.
public class StoreTests
{
    /// <summary>
    /// Prop is the store item prefab, the first in the list unless #N follows; Box is the message
    /// box text.
    /// </summary>
    const string Prop = "m_PropsTrans/m_StorePropPrefab(Clone)/", Box = "MessageBox/m_RootObj/m_ScaleTrans/m_ContentTrans/m_ContentText";
    const string Monthly = "10000_com.navalwars.monthcard"; // the channel's prefix and WarsStoreIDCfg's product of store goods 1500

    static string TextAt(string path) { return ScreenPrinter.Find(path).GetComponent<Text>().text; }
    static GameServer.Account Server { get { return StandIns.Game.FindAccount(Wars_Values.p_data.id); } }
    /// <summary>
    /// Polls until the box is up and holds exactly the text given.
    /// </summary>
    static void BoxSays(string text) { Boot.Until(() => Boot.Shown(Box) && TextAt(Box) == text); }

    /// <summary>A new player named at the main menu (on a new device, or the same one again).</summary>
    static void ToMenu(string account, bool newDevice = true)
    {
        // Start acts as a new device, and Launch restarts on the same one.
        if (newDevice) Boot.Start();
        else Boot.Launch();
        Boot.ToTitle();
        Boot.Register(account, "secret");
        Boot.Until(() => Boot.Shown("MessageBox/m_RootObj/m_ScaleTrans/m_InputFieldTrans/m_InputField"));
        Boot.Type("m_InputField", "Cpt" + account);
        Boot.Click("m_OkBtn");
        // Done once the client's progress reaches NameSet and the shop button shows.
        Boot.Until(() => Wars_Values.p_data.progress == (int)WarsProgress.NameSet && Boot.Shown("MainMenuPanel/ShopBtn"));
    }

    static void OpenStore(int tab) { Boot.Click("MainMenuPanel/ShopBtn"); Boot.Click("Bottom_Buttons" + tab + "/Tab"); }

    // Buys the store's item (its place in the list: "" the first, "#N" the Nth) and more of it.
    static void Buy(int more, string item = "")
    {
        Boot.Click(Prop + "m_BuyBtnTrans" + item);
        for (int i = 0; i < more; i++) Boot.Click("ConfirmBuyPanel/m_AddBtn");
        Boot.Click("ConfirmBuyPanel/m_ConfirmBtn");
        // The confirm panel closing is the sign the buy went through.
        Boot.Until(() => !Boot.Shown("ConfirmBuyPanel/m_ConfirmBtn"));
    }

    [Fact]
    public void ABuyWithGameMoneyTakesThePriceAndAddsTheGoods()
    {
        ToMenu("buyer1");
        OpenStore(4);
        Assert.Equal("Supply crate", TextAt(Prop + "m_NameText"));
        Boot.Click(Prop + "m_BuyBtnTrans");
        // One add makes two crates at 5000 each, shown as 10000.
        Boot.Click("ConfirmBuyPanel/m_AddBtn");
        Assert.Equal("10000", TextAt("ConfirmBuyPanel/m_NeedMoneyText"));
        Boot.Click("ConfirmBuyPanel/m_ConfirmBtn");
        Boot.Until(() => Boot.Shown("GetItemTipsPanel/UIBody/Grid/ItemIconProtoType(Clone)/Count"));

        Assert.Equal("2", TextAt("GetItemTipsPanel/UIBody/Grid/ItemIconProtoType(Clone)/Count"));
        Assert.Equal("40000", TextAt("GameStorePanel/m_SilverText"));
        // 50000 silver less 10000.
        Assert.Equal(40000, Server.NormalMoney);
        // Both crates count under item 401.
        Assert.Equal(2, Server.ItemCount(401));
    }

    [Fact]
    public void ABuyWithoutTheMoneyIsRefusedByTheGameAndByTheServer()
    {
        ToMenu("buyer2");
        OpenStore(2);
        Assert.Equal("Promotion letter", TextAt(Prop + "m_NameText"));
        Boot.Click(Prop + "m_BuyBtnTrans");
        Boot.Click("ConfirmBuyPanel/m_ConfirmBtn");
        // Refused by the client itself for lack of medals.
        BoxSays("Not enough medals.");
        Boot.Click("m_OkBtn");

        Server.GoldMoney = 10; // spent elsewhere: the game still shows 1000
        Boot.Click("ConfirmBuyPanel/m_CancelBtn");
        Boot.Click("Bottom_Buttons3/Tab");
        Boot.Click(Prop + "m_BuyBtnTrans");
        Boot.Click("ConfirmBuyPanel/m_ConfirmBtn");
        // This time the client lets it through and the server refuses, so the gold stays at 10.
        BoxSays("Not enough gold.");
        Assert.Equal(10, Server.GoldMoney);
        // 24 is the starting slot count; TheBagIsDroppedFromSortedAndGrows shows it growing.
        Assert.Equal(24, Server.ItemSlots);
    }

    [Fact]
    public void QuickFuelIsLimitedADayAndFuelComesBackWithTime()
    {
        ToMenu("fuel1");
        for (int i = 0; i < 6; i++)
        {
            Boot.Click("MainMenuPanel/EnergyBtn");
            Boot.Click("FastBuyEnergyPanel/m_ConfirmBtn");
            // Five buys wait for the panel to close; the sixth is refused with a box and is left
            // open.
            if (i < 5) Boot.Until(() => !Boot.Shown("FastBuyEnergyPanel/m_ConfirmBtn"));
        }
        BoxSays("You cannot buy that many.");
        Assert.Equal("Bought today: <color=#ffe40d>5</color>", TextAt("FastBuyEnergyPanel/m_HasBuyCountText"));
        // 220 is a full tank of 120 plus five buys of 20.
        Assert.Equal("220", TextAt("MainMenuPanel/FuelSystemComp/PlayerEnergyText"));
        // The five buys cost 25 gold in all.
        Assert.Equal(975, Server.GoldMoney);

        Server.Fuel = 100;
        // Two full recovery periods and 10 s have passed. Login brings 100 up to 102, one unit a
        // period, and the countdown shows what is left of the third period.
        Server.LastRecoverFuelTime = GameServer.Account.Now() - 2 * GameServer.Account.FuelRecoverSeconds - 10;
        Boot.Launch();
        Boot.ToTitle();
        Boot.Login();
        Boot.Until(() => TextAt("MainMenuPanel/FuelSystemComp/PlayerEnergyText") == "102");
        Assert.StartsWith("05:", TextAt("MainMenuPanel/FuelSystemComp/EnergyCounterText"));
    }

    [Fact]
    public void QuickFuelThatFillsTheTankEndsTheRecoveryCountdown()
    {
        ToMenu("fuel2");
        Server.Fuel = 100;
        // Only 10 s into a period, so the countdown is running at login.
        Server.LastRecoverFuelTime = GameServer.Account.Now() - 10;
        Boot.Launch();
        Boot.ToTitle();
        Boot.Login();
        Boot.Until(() => TextAt("MainMenuPanel/FuelSystemComp/EnergyCounterText").StartsWith("05:"));
        Boot.Click("MainMenuPanel/EnergyBtn");
        Boot.Click("FastBuyEnergyPanel/m_ConfirmBtn");
        // 100 plus 20 fills the tank at 120, and within 60 frames the countdown gives way to the
        // full text.
        Boot.Until(() => TextAt("MainMenuPanel/FuelSystemComp/PlayerEnergyText") == "120");
        Player.Frames(60);
        Assert.Equal("Fuel is full.", TextAt("MainMenuPanel/FuelSystemComp/EnergyCounterText"));
    }

    [Fact]
    public void AGiftGoesToTheReceiverAndNotToAnUnknownPlayer()
    {
        ToMenu("friend1");
        // Keeps the first player's id before the second signs in on the same device.
        int friend = Wars_Values.p_data.id;
        ToMenu("giver1", false);
        OpenStore(4);
        Boot.Click(Prop + "m_GiveBtn");
        // 999 must name no player.
        Boot.Type("m_SendGoodsPanel/m_ToIDInput", "999");
        Boot.Click("m_SendGoodsPanel/m_SentBtn");
        BoxSays("That player does not exist.");
        Boot.Type("m_SendGoodsPanel/m_ToIDInput", friend.ToString());
        Boot.Type("m_SendGoodsPanel/m_TitleInput", "For you");
        Boot.Click("m_SendGoodsPanel/m_SentBtn");
        Boot.Until(() => !Boot.Shown("m_SendGoodsPanel/m_SentBtn"));

        // The friend gets the crate and the giver keeps none, having paid 5000 for it: 50000
        // becomes 45000.
        Assert.Equal(1, StandIns.Game.FindAccount(friend).ItemCount(401));
        Assert.Equal(0, Server.ItemCount(401));
        Assert.Equal(45000, Server.NormalMoney);
    }

    [Fact]
    public void ARealMoneyPurchaseEndsUnpaid()
    {
        ToMenu("payer1");
        OpenStore(5);
        Assert.Equal("Monthly card", TextAt(Prop + "m_NameText"));
        Boot.Click(Prop + "m_BuyBtnTrans");
        BoxSays("The purchase failed.");
        Assert.Equal(1000, Server.GoldMoney);
        // With no completed purchase queued the buy fails, and nothing is saved under the player's
        // pending-purchase key.
        Assert.False(PlayerPrefs.HasKey(Wars_Values.p_data.id + "NFLIAPBuying"));
    }

    [Fact]
    public void APaidReceiptGoesToTheWebAndAgainAfterTheNextLogin()
    {
        ToMenu("payer2");
        // Queues a paid receipt for the monthly product, whose payload carries the signature sig1.
        StandInStore.CompleteNext(Monthly, "{\"Payload\":\"{\\\"json\\\":\\\"{}\\\",\\\"signature\\\":\\\"sig1\\\"}\"}");
        OpenStore(5);
        Boot.Click(Prop + "m_BuyBtnTrans");
        // Verification fails, but the receipt is kept in PlayerPrefs under the player's key.
        BoxSays("The purchase could not be verified.");
        Assert.Contains("sig1", PlayerPrefs.GetString(Wars_Values.p_data.id + "NFLIAPBuying"));

        Boot.Launch();
        Boot.ToTitle();
        Boot.Login();
        // After the next login the kept receipt is sent again and fails again; gold stays at 1000.
        BoxSays("The purchase could not be verified.");
        Assert.Equal(1000, Server.GoldMoney);
    }

    [Fact]
    public void AnItemIsUsedAndLeavesTheBag()
    {
        ToMenu("bag1");
        OpenStore(4);
        Buy(0);
        Boot.Click("GameStorePanel/Btn_Return");
        Boot.Click("MainMenuPanel/InventoryBtn");
        Boot.Click("InventoryList0");
        Assert.Equal("Starter pack", TextAt("DescriptionUI/ItemName"));
        Boot.Click("DescriptionUI/UseButton");
        Boot.Click("ItemOperatePanel/ConfirmBtn");
        // Using the only crate empties the first slot.
        Boot.Until(() => TextAt("InventoryList0/ItemCount") == "");

        Assert.Equal(0, Server.ItemCount(401));
        // Opening it gives 50 gold, 1000 to 1050, on the server and on the client alike.
        Assert.Equal(1050, Server.GoldMoney);
        Assert.Equal(1050, Wars_Values.p_data.p_moneyG);
    }

    [Fact]
    public void ANameCardWithANewNameRenamesThePlayerAndWithoutOneIsRefused()
    {
        ToMenu("card1");
        OpenStore(4);
        Assert.Equal("Name change card", TextAt(Prop + "m_NameText#4"));
        Buy(0, "#4");
        Boot.Click("GameStorePanel/Btn_Return");
        Boot.Click("MainMenuPanel/InventoryBtn");
        Boot.Click("InventoryList0");
        Boot.Click("DescriptionUI/UseButton");
        Boot.Click("ItemOperatePanel/ConfirmBtn");
        // Confirming with no name puts the error among the active messages, and nothing is used.
        Assert.Contains(MonoSingleton<ErrorMessage>.Instance.MessageList, t => t.gameObject.activeSelf && t.text == "The name cannot be empty.");
        Boot.Type("ItemOperatePanel/NameInputField", "Kestrel");
        Boot.Click("ItemOperatePanel/ConfirmBtn");
        Boot.Until(() => TextAt("InventoryList0/ItemCount") == "");

        Assert.Equal("Kestrel", Server.Name);
        // The card, item 104, is used up by the rename.
        Assert.Equal(0, Server.ItemCount(104));
    }

    [Fact]
    public void TheBagIsDroppedFromSortedAndGrows()
    {
        ToMenu("bag2");
        OpenStore(4);
        // Buy(1) buys two crates; the asserts below show them in two slots.
        Buy(1);
        Boot.Click("GameStorePanel/Btn_Return");
        Boot.Click("MainMenuPanel/InventoryBtn");
        Boot.Click("InventoryList0");
        Boot.Click("DescriptionUI/DropButton");
        Boot.Click("ItemOperatePanel/ConfirmBtn");
        Boot.Until(() => TextAt("InventoryList0/ItemCount") == "");
        Boot.Click("InventoryPanel/UIBody/RefreshBtn");
        // The drop empties slot 0, and the refresh sorts the remaining crate forward into it.
        Boot.Until(() => TextAt("InventoryList0/ItemCount") == "1" && TextAt("InventoryList1/ItemCount") == "");

        Boot.Click("InventoryPanel/UIBody/NextPage");
        // 24 slots fill two pages, 12 to a page.
        Assert.Equal("2/2", TextAt("InventoryPanel/UIBody/PageNum"));
        Boot.Click("InventoryPanel/UIBody/BuySlotBtn");
        Boot.Click("ConfirmBuyPanel/m_ConfirmBtn");
        Boot.Until(() => TextAt("InventoryPanel/UIBody/PageNum") == "2/3");
        // One slot purchase adds a page: 24 slots become 36, and 2/2 becomes 2/3.
        Assert.Equal(36, Server.ItemSlots);
        Assert.Equal(1, Server.ItemCount(401));
    }

    [Fact]
    public void ATenDrawWithoutTicketsOpensTheBuyBoxAndWithThemGivesTenOfficers()
    {
        ToMenu("draw1");
        OpenStore(7);
        // Without tickets the ten-draw opens the buy box for standard tickets; it is cancelled
        // once and reopened.
        Boot.Click("m_DrawCardUI/NormalDraw10Btn");
        Assert.Equal("Standard draw ticket", TextAt("ConfirmBuyPanel/m_NameText"));
        Boot.Click("ConfirmBuyPanel/m_CancelBtn");
        Boot.Click("m_DrawCardUI/NormalDraw10Btn");
        // One plus nine adds buys ten tickets.
        for (int i = 0; i < 9; i++) Boot.Click("ConfirmBuyPanel/m_AddBtn");
        Boot.Click("ConfirmBuyPanel/m_ConfirmBtn");
        Boot.Until(() => TextAt("m_DrawCardUI/NormalPaper") == "10");

        Boot.Click("m_DrawCardUI/NormalDraw10Btn");
        Boot.Until(() => Boot.Shown("m_DrawCardUI/SkipAllBtn"));
        Boot.Click("m_DrawCardUI/SkipAllBtn");
        // Skipping shows all ten officers, and the server has ten more than the starting set.
        Assert.Equal(10, ScreenPrinter.Active().Count(g => g.name == "OfficerIconProtoType(Clone)"));
        Assert.Equal(GameServer.Account.StartOfficers.Length + 10, Server.Officers.Count);
        Assert.Equal("0", TextAt("m_DrawCardUI/NormalPaper"));
        Assert.False(Boot.Shown("m_DrawCardUI/RareAnimation"));
    }

    [Fact]
    public void TheFreeDrawComesOnceADayFromThePool()
    {
        ToMenu("draw2");
        OpenStore(7);
        Boot.Click("m_DrawCardUI/NormalPoolBtn");
        // Names of the officers listed in the pool window.
        string[] pool = ScreenPrinter.Active().Where(g => g.name == "OfficerName").Select(g => g.GetComponent<Text>().text).ToArray();
        Assert.Equal(new[] { "Karl Weber", "John Hale", "Walter Reed" }, pool);
        Boot.Click("PoolPanel/CloseBtn");
        Assert.Equal("Free draws today: 1/1", TextAt("m_DrawCardUI/NormalFreeTime"));

        Boot.Click("m_DrawCardUI/NormalDraw1Btn");
        // The one free draw plays the rare animation with an officer from the pool.
        Boot.Until(() => Boot.Shown("m_DrawCardUI/RareAnimation/RareAnimeIcon/OfficerName"));
        Assert.Contains(TextAt("RareAnimeIcon/OfficerName"), pool);
        // Clicks the head of the model for the officer the server added last, the one just drawn.
        Boot.Click("m_DrawCardUI/RareAnimation/ResultLive2DParent/live2d_" + Server.Officers.Last().officerID + "(Clone)/Head");
        Boot.Click("m_DrawCardUI/SkipAllBtn");
        Boot.Click("PoolPanel/ConfirmBtn");
        Assert.Equal("Free draws today: 0/1", TextAt("m_DrawCardUI/NormalFreeTime"));
        // With the free draw used, the next single draw opens the ticket box, and only one officer
        // was added.
        Boot.Click("m_DrawCardUI/NormalDraw1Btn");
        Assert.Equal("Standard draw ticket", TextAt("ConfirmBuyPanel/m_NameText"));
        Assert.Equal(GameServer.Account.StartOfficers.Length + 1, Server.Officers.Count);
    }
}
