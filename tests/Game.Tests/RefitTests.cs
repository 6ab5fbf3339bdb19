using System.Linq;
using MsgClass;
using UnityEngine.Host;
using UnityEngine.UI;
using Xunit;

// Issue 11 (G18-G21): a ship's armor, guns, parts, coating and aircraft, refitted from the main menu against the stand-in server.
public class RefitTests
{
    static string TextAt(string path) { return ScreenPrinter.Find(path).GetComponent<Text>().text; }
    static GameServer.Account Server { get { return StandIns.Game.FindAccount(Wars_Values.p_data.id); } }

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
}
