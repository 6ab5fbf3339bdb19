using System;
using System.Linq;
using MsgClass;
using UnityEngine;
using UnityEngine.Host;
using UnityEngine.UI;
using Xunit;

// Issue 13: battle mode select, matchmaking, the battle scene and the way back to the menu.
public class BattleTests
{
    static string TextAt(string path) { return ScreenPrinter.Find(path).GetComponent<Text>().text; }

    // A player at the main menu whose first ship (a Z1 in dock 0) is ready to sail: a new account, its name, progress and ship set
    // on the server, and the game started again and signed in with the saved account.
    static GameServer.Account ToMenu(Action<GameServer.Account> setup = null)
    {
        Boot.Start();
        Boot.ToTitle();
        Boot.Register("captain" + Environment.TickCount % 100000, "secret");
        GameServer.Account a = StandIns.Game.FindAccount(Wars_Values.p_data.id);
        a.Name = "Wolf";
        a.Progress = (int)WarsProgress.NationSelected;
        a.Techs.Add(new PlayerTechInfo { shipClass = 0 });
        a.Ships.Add(new PlayerShipInfo { dock = 0, shipClass = 0, shipName = "Z1", deckArmorM = 20, beltArmorM = 40 });
        a.SelectedDock = 0;
        setup?.Invoke(a);
        Boot.Launch();
        Boot.ToTitle();
        Boot.Click("m_ClickRegionObj");
        Boot.Click("m_LoginBtn");
        Boot.Until(() => Boot.Shown("m_EnterGameBtn"));
        Boot.Click("m_EnterGameBtn");
        Boot.Until(() => Player.ActiveScene == "Menu" && !Boot.Shown("LoadingScene"));
        Boot.Click("ShipButtonPrototype(Clone)");
        Boot.Until(() => Wars_Values.p_data.p_ships[0].guns[0].gunID >= 0);
        return a;
    }

    // From the menu's Battle button, a mode chosen and its start panel shown.
    static void ToStartPanel(string mode)
    {
        Boot.Click("MainMenuPanel/BattleButtonObj");
        Boot.Click("BattleModeSelectPanel/" + mode);
        Boot.Until(() => Boot.Shown("BattleStartPanel/m_StartBattleBtn"));
    }

    static Wars_SceneManage ToBattle()
    {
        ToStartPanel("m_MissionBtn");
        Boot.Click("m_MissionBtnsTransList0/ClickBK");
        Boot.Click("BattleStartPanel/m_StartBattleBtn");
        Boot.Until(() => Player.ActiveScene == "BattleMap01" && Wars_SceneManage._ins != null && Wars_SceneManage._ins.playerObj != null
            && Wars_SceneManage._ins.playerObj.Count == 3 && Wars_SceneManage._ins.playerObj.Values.All(s => s.ready));
        return Wars_SceneManage._ins;
    }

    [Fact]
    public void AMissionStartedFromTheStartPanelReachesTheBattleWithBothFleets()
    {
        GameServer.Account a = ToMenu();
        Wars_SceneManage scene = ToBattle();

        Assert.Equal(new[] { 0, 1, 1 }, scene.playerObj.Values.OrderBy(s => s.seatID).Select(s => s.playerTeam));
        Assert.Equal(1800, NFLSceneManager.player.hp);
        Assert.Equal("100%", TextAt("ArmorSystem/HPtext"));
        Assert.Equal(GameServer.Account.StartFuel - 5, a.Fuel);
    }
}
