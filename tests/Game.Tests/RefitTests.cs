using System.Linq;
using GameServer;
using MsgClass;
using UnityEngine.Host;
using UnityEngine.UI;
using Xunit;

// Issue 11 (G18-G21): a ship's armor, guns, parts, coating and aircraft, refitted from the main menu against the stand-in server.
public class RefitTests
{
    static string TextAt(string path) { return ScreenPrinter.Find(path).GetComponent<Text>().text; }
    static Account Server { get { return StandIns.Game.FindAccount(Wars_Values.p_data.id); } }

    /// <summary>A new player at the main menu with the first ship of nation (0 Germany: a Z1 destroyer) in dock 0.</summary>
    static void ToMenuWithShip(string account)
    {
        Boot.Start();
        Boot.ToTitle();
        Boot.Register(account, "secret");
        Boot.Until(() => Boot.Shown("MessageBox/m_RootObj/m_ScaleTrans/m_InputFieldTrans/m_InputField"));
        Boot.Type("m_InputField", account + "X");
        Boot.Click("m_OkBtn");
        Boot.Until(() => Boot.Shown("FirstNationPanel/ConfirmButton") && Wars_Values.p_data.progress == 1);
        Boot.Click("FirstNationPanel/ConfirmButton");
        Boot.Until(() => Wars_Values.p_data.p_ships[0].shipClass == 0 && Wars_Values.p_data.p_ships[0].guns[0].gunID == 0);
        Player.Frames(10);
    }

    [Fact]
    public void ThickerArmorIsBoughtAndSavedOnTheShip()
    {
        ToMenuWithShip("armor1");
        Boot.Click("MainMenuPanel/ArmorBtn");
        Player.Frames(10);
        Assert.Equal("4.0 Inch", TextAt("ArmorPanel/m_ValueTexts1"));
        Boot.Click("ArmorPanel/m_AddBtnObjs1");
        Boot.Click("ArmorPanel/m_AddBtnObjs1");
        Assert.Equal("4.2 Inch", TextAt("ArmorPanel/m_ValueTexts1"));
        Assert.Equal("300", TextAt("ArmorPanel/m_ChangeCostText"));
        Boot.Click("ArmorPanel/m_UpdateSetObj");
        Boot.Until(() => TextAt("ArmorPanel/SilverCoinText") == "49700");

        Assert.Equal(42, Server.Ship(0).beltArmorM);
        Assert.Equal(42, Wars_Values.p_data.p_ships[0].armor.beltArmorM);
        Assert.Equal("Armor updated.", TextAt("ErrorMessage/GridRoot/MessageList0"));
    }

    /// <summary>The game started again on this device and the saved account signed in, to the main menu.</summary>
    static void SignInAgain(string account)
    {
        Boot.Launch();
        Boot.ToTitle();
        Boot.Click("m_ClickRegionObj");
        Boot.Type("m_AccountInput", account);
        Boot.Type("m_PasswordInput", "secret");
        Boot.Click("m_LoginBtn");
        Boot.Until(() => Boot.Shown("m_EnterGameBtn"));
        Boot.Click("m_EnterGameBtn");
        Boot.Until(() => Player.ActiveScene == "Menu" && Wars_Values.p_data.p_ships[0].shipClass == 0 && !Boot.Shown("LoadingScene"));
        Player.Frames(10);
    }

    const string Parts = "ShipPartPanel/m_ItemGrid/m_ShipItemParent/";

    [Fact]
    public void APartIsDevelopedWithTheClassExperienceThenInstalledAndItsPrerequisiteComesFirst()
    {
        ToMenuWithShip("parts1");
        Server.Tech(0).exp = 700;
        SignInAgain("parts1");
        Boot.Click("MainMenuPanel/PartBtn");
        NetManager.Send(new Req_UnLockParts { classType = 0, partType = 0, partSet = 1, option = 0 }, CToSEventCode.REQ_UnLockParts);
        Boot.Until(() => Boot.Shown("MessageBox/m_RootObj/m_ScaleTrans/m_ContentTrans/m_ContentText"));
        Assert.Equal("The part's conditions are not met.", TextAt("m_ContentText"));
        Boot.Click("m_OkBtn");

        Boot.Click(Parts + "PartItem0/ClickBK");
        Assert.Equal("500", TextAt("m_DevelopPartObj/m_NeedCostValue"));
        Boot.Click("m_DevelopPartConfirm");
        Boot.Until(() => Boot.Shown("m_InstallPartBox/m_InstallPartConfirm"));
        Assert.Equal("200", TextAt("ShipPartPanel/m_ShipExpValueText"));
        Boot.Click("m_InstallPartConfirm");
        Boot.Until(() => TextAt("ShipPartPanel/Properties0/Row/m_PropertyValueList0") == "+1%");
        Assert.Equal(1, Server.Tech(0).installPart[0]);
        Assert.Equal(49000, Server.NormalMoney);
    }

    static void Request(object req, CToSEventCode cmd)
    {
        NetManager.Send(req, cmd);
        Player.Frames(20);
    }

    [Fact]
    public void AShellLoadOverTheDisplacementIsRefusedAndOneWithinIsSaved()
    {
        ToMenuWithShip("guns1");
        Server.NormalMoney = 1000000;
        Request(new Req_ModifyArmor { dockID = 0, armorValues = { 130, 130, 132, 1, 0, 0 } }, CToSEventCode.Req_ModifyArmor);
        Assert.Equal(3777, Server.Ship(0).displacement);
        Request(new Req_ModifyGun { dockID = 0, setID = 0, gunNum = 0, bulletA = 100, bulletB = 100 }, CToSEventCode.ModifyGun);
        Assert.Equal(50, Server.Guns[0][0].bulletB);

        Request(new Req_ModifyGun { dockID = 0, setID = 0, gunNum = 0, bulletA = 100, bulletB = 60 }, CToSEventCode.ModifyGun);
        Assert.Equal(60, Server.Guns[0][0].bulletB);
        Assert.Equal(3778, Server.Ship(0).displacement);
    }

    [Fact]
    public void ABoughtPaintIsAppliedToTheShip()
    {
        ToMenuWithShip("paint1");
        Request(new Req_ChangeAppearance { dockID = 0, appearanceID = 1 }, CToSEventCode.CGChangeAppearanceReq);
        Assert.Equal(-1, Server.Ship(0).camouflage);
        Request(new Req_BuyAppearance { dockID = 0, appearanceID = 1, moneyType = 2 }, CToSEventCode.CGBuyAppearanceReq);
        Assert.Equal(30000, Server.NormalMoney);
        Assert.Contains(Server.Appearances, x => x.appearanceID == 1 && x.expireTime > Account.Now());
        Request(new Req_ChangeAppearance { dockID = 0, appearanceID = 1 }, CToSEventCode.CGChangeAppearanceReq);
        Assert.Equal(1, Server.Ship(0).camouflage);
    }

    [Fact]
    public void APlaneLoadoutOverTheDeckSpaceIsRefusedAndOneWithinIsSaved()
    {
        ToMenuWithShip("planes1");
        Server.NormalMoney = 1000000;
        Request(new Req_UnLockClassType { targetClass = 2, moneyType = 2 }, CToSEventCode.S_UnLockClassType);
        Request(new Req_CreateNewShip { dockID = 1, targetShipClass = 2, shipName = "Hipper" }, CToSEventCode.S_CreateNewShip);
        Request(new Req_ModifyPlane { dockID = 1, planeInfo = { new PlaneInfo { planeID = 0, planeCount = 4 } } }, CToSEventCode.S_ModifyPlane);
        Assert.Empty(Server.Planes[1].planeInfo);

        Request(new Req_ModifyPlane { dockID = 1, planeInfo = { new PlaneInfo { planeID = 0, planeCount = 3 } }, planeWeaponInfo = { new PlaneWeaponInfo { planeWeaponID = 0, planeWeaponCount = 6 } } }, CToSEventCode.S_ModifyPlane);
        Assert.Equal(60, Server.Planes[1].planeSpace);
        Assert.Equal(6, Server.Planes[1].planeWeaponInfo[0].planeWeaponCount);
    }
}
