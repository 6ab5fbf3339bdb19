using System;
using System.Linq;
using MsgClass;
using UnityEngine;
using UnityEngine.Host;
using UnityEngine.UI;
using Xunit;

// Battle mode select, matchmaking, the battle scene and the way back to the menu.
public class BattleTests
{
    internal static string TextAt(string path) { return ScreenPrinter.Find(path).GetComponent<Text>().text; }

    // A player at the main menu with the first ship of Germany (a Z1 in dock 0), ready to sail: a new account named and its nation chosen,
    // the setup applied to its state on the server, and the game started again and signed in (the nation made progress 2).
    internal static GameServer.Account ToMenu(Action<GameServer.Account> setup = null)
    {
        Boot.Captain("captain" + Environment.TickCount % 100000, "Wolf");
        Boot.Until(() => Wars_Values.p_data.p_ships[0].guns[0].gunID >= 0);
        GameServer.Account a = StandIns.Game.FindAccount(Wars_Values.p_data.id);
        setup?.Invoke(a);
        Boot.Launch();
        Boot.ToTitle();
        Boot.Login();
        Boot.Click("ShipButtonPrototype(Clone)");
        Boot.Until(() => Wars_Values.p_data.p_ships[0].guns[0].gunID >= 0);
        return a;
    }

    // From the menu's Battle button, a mode chosen and its start panel shown (with button).
    internal static void ToStartPanel(string mode, string button = "BattleStartPanel/m_StartBattleBtn")
    {
        Boot.Click("MainMenuPanel/BattleButtonObj");
        Boot.Click("BattleModeSelectPanel/" + mode);
        Boot.Until(() => Boot.Shown(button));
    }

    internal static Wars_SceneManage ToBattle(string difficulty = "m_PuTongBtn", int ships = 3)
    {
        ToStartPanel("m_MissionBtn");
        Boot.Click("m_MissionPart/" + difficulty);
        Boot.Click("m_MissionBtnsTransList0/ClickBK");
        Boot.Click("BattleStartPanel/m_StartBattleBtn");
        return Spawned(ships);
    }

    static Wars_SceneManage Spawned(int ships)
    {
        Boot.Until(() => Player.ActiveScene == "BattleMap01" && Wars_SceneManage._ins != null && Wars_SceneManage._ins.playerObj != null
            && Wars_SceneManage._ins.playerObj.Count == ships && Wars_SceneManage._ins.playerObj.Values.All(s => s.ready));
        return Wars_SceneManage._ins;
    }

    // Into a fleet battle: the matchmaking wait runs out (the server's clock moved on past it) and bots fill both fleets of three.
    internal static void ToFleetBattle(GameServer.Account a, Action<GameServer.Seat> seat = null)
    {
        ToStartPanel("m_PvpBtn");
        Boot.Click("BattleStartPanel/m_StartBattleBtn");
        Boot.Until(() => Boot.Shown("CountDownTimePanel/m_CancelBtnImage"));
        seat?.Invoke(a.Seat);
        GameServer.Account.ClockOffset += a.Battle.WaitSeconds;
        Spawned(6);
    }

    // A shell of the enemy in flight, from when the physics would report its contacts.
    static Wars_BulletsControl EnemyShell()
    {
        Wars_BulletsControl shell = null;
        Boot.Until(() => (shell = UnityEngine.Object.FindObjectsOfType<Wars_BulletsControl>().FirstOrDefault(b => b.gameObject.activeInHierarchy
            && b.GetShootGunInfo().shipValue.playerTeam != NFLSceneManager.player.playerTeam && b.GetComponent<Rigidbody>().detectCollisions)) != null);
        return shell;
    }

    // The shell's contact with the hull of ship (the stand-in has no physics world to find it).
    static void Contact(Wars_BulletsControl shell, Wars_ShipLocalValue ship)
    {
        shell.SendMessage("OnCollisionEnter", new Collision { contacts = new[] { new ContactPoint { point = ship.transform.position, otherCollider = ship.shipElements.clickBox } } });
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

    // The aim the battle camera gives: the bearing and distance of the target.
    static void Aim(Wars_ShipLocalValue at)
    {
        Vector3 me = NFLSceneManager.player.transform.position, to = at.transform.position;
        NFLSceneManager.player.faceAngle = (Mathf.Atan2(to.x - me.x, to.z - me.z) * Mathf.Rad2Deg + 360f) % 360f;
        NFLSceneManager.player.shootAngle = Vector3.Distance(me, to);
    }

    static Wars_BulletsControl[] OwnShells()
    {
        return UnityEngine.Object.FindObjectsOfType<Wars_BulletsControl>().Where(b => b.gameObject.activeInHierarchy && b.GetShootGunInfo().shipValue == NFLSceneManager.player).ToArray();
    }

    // Fires the main guns at target and reports each shell's contact with its hull.
    internal static int Salvo(Wars_ShipLocalValue target)
    {
        Aim(target);
        Wars_BulletsControl[] shells = null;
        Boot.Until(() => target.sunk || (shells = OwnShells()).Length > 0 || !Pointer.Click(ScreenPrinter.Find("CtrlUI/FireButton")));
        if (target.sunk) return 0;      // a fire finished it first
        Boot.Until(() => shells.All(b => b.GetComponent<Rigidbody>().detectCollisions));   // from now on the physics would report their contacts
        foreach (Wars_BulletsControl shell in shells) Contact(shell, target);
        return shells.Length;
    }

    // (one at 0 HP is sunk: its wreck report, 2409, may come a frame after the HP, 2408)
    internal static Wars_ShipLocalValue NearestEnemy()
    {
        return Wars_SceneManage._ins.playerObj.Values.Where(s => s.playerTeam != NFLSceneManager.player.playerTeam && !s.sunk && s.hp > 0)
            .OrderBy(s => Vector3.Distance(s.transform.position, NFLSceneManager.player.transform.position)).FirstOrDefault();
    }

    [Fact]
    public void AShellFiredAtAShipInRangeHitsItAndLowersItsHP()
    {
        ToMenu();
        Wars_SceneManage scene = ToBattle();
        Wars_ShipLocalValue target = NearestEnemy();

        int shells = Salvo(target);

        int hull = Wars_Values.GunInfo(0).damage / 2;     // half a shell's damage is spent on the part's armor
        Boot.Until(() => target.hp == target.shipData.maxHp - shells * hull);
        Assert.True(shells > 0 && !target.sunk);
    }

    // Salvos at the nearest enemy until it is sunk.
    internal static Wars_ShipLocalValue SinkNearestEnemy()
    {
        Wars_ShipLocalValue enemy = NearestEnemy();
        while (!enemy.sunk)
        {
            int hp = enemy.hp;
            Salvo(enemy);
            Boot.Until(() => enemy.hp < hp || enemy.sunk);
        }
        return enemy;
    }

    // Salvos at the nearest enemy until none is afloat or the battle is over.
    internal static void SinkEnemies(GameServer.Account a)
    {
        for (Wars_ShipLocalValue enemy; a.Battle != null && (enemy = NearestEnemy()) != null; )
        {
            int hp = enemy.hp;
            Salvo(enemy);
            Boot.Until(() => enemy.hp < hp || a.Battle == null);
        }
    }

    [Fact]
    public void SinkingTheLastEnemyWinsTheBattleAndReturnsToTheMenu()
    {
        GameServer.Account a = ToMenu(x => x.Guns[0][0].gunNum = x.Guns[0][1].gunNum = 2);   // 20.3 cm guns to sink two destroyers sooner
        ToBattle();
        SinkEnemies(a);

        Boot.Until(() => Boot.Shown("BattleResultTips/m_SuccessObj"));
        Player.Frame();
        Assert.Equal("Victory!", TextAt("BattleResultTips/m_SuccessObj"));
        Assert.Equal(0, ReceiveDataHandler.battleResultQueue.Last().psOverInfo.winTeam);
        Boot.Until(() => Player.ActiveScene == "Menu");
        Assert.Contains(1, a.CompletedMissions);
    }

    [Fact]
    public void AStartWithoutEnoughFuelIsRefused()
    {
        GameServer.Account a = ToMenu(x => x.Fuel = 3);
        ToStartPanel("m_MissionBtn");
        Boot.Click("m_MissionBtnsTransList0/ClickBK");
        Boot.Click("BattleStartPanel/m_StartBattleBtn");

        Assert.Equal("Not enough fuel.", TextAt("ErrorMessage/GridRoot/MessageList0"));
        Player.Frames(30);
        Assert.Equal("Menu", Player.ActiveScene);
        Assert.Null(a.Battle);
    }

    [Fact]
    public void CancellingMatchmakingReturnsToTheMenu()
    {
        GameServer.Account a = ToMenu();
        ToStartPanel("m_PvpBtn");
        Boot.Click("BattleStartPanel/m_StartBattleBtn");
        Boot.Until(() => Boot.Shown("CountDownTimePanel/m_CancelBtnImage"));
        Assert.Equal("Fleet battle", TextAt("CountDownTimePanel/m_BattleNameText"));
        Assert.False(a.Battle.Started);

        Boot.Until(() => TextAt("CountDownTimePanel/m_CancelBtnImage/m_CancelText") == "Cancel");   // grey for its first seconds
        Boot.Click("CountDownTimePanel/m_CancelBtnImage");
        Boot.Until(() => !Boot.Shown("CountDownTimePanel/m_CancelBtnImage"));
        Assert.Null(a.Battle);
        Assert.True(Boot.Shown("MainMenuPanel/BattleButtonObj"));
        Assert.Equal("Menu", Player.ActiveScene);
    }

    [Fact]
    public void ASweepOfAClearedMissionGivesItsResultsOneByOneInTime()
    {
        GameServer.Account a = ToMenu(x =>
        {
            x.Level = 5;
            x.CompletedMissions.Add(1);
            x.Goods.Add(new PlayerGoodsInfo { slotID = 0, goodsType = (int)NorneDor.GoodsType.ITEM, goodsID = GameServer.Account.SweepTicket, goodsNum = 3 });
        });
        ToStartPanel("m_MissionBtn");
        Boot.Click("m_MissionBtnsTransList0/ClickBK");
        Boot.Click("BattleStartPanel/m_WipeBtn1");
        Boot.Click("m_WipeObj/m_WipePlusBtn");
        Assert.Equal("2", TextAt("m_WipeObj/m_WipeTimesText"));
        Assert.Equal("01:00", TextAt("m_WipeObj/m_WipeWaitTime"));     // WipeoutTime 30 s a sweep

        Boot.Click("m_WipeObj/m_WipeBtn2");
        Boot.Until(() => Boot.Shown("m_WipeOutGetItemPrefab(Clone)/Temp/GetStr"));
        Assert.Single(ScreenPrinter.Active(), g => g.name == "m_WipeOutGetItemPrefab(Clone)");
        Assert.Contains("SilverX1000", TextAt("m_WipeOutGetItemPrefab(Clone)/Temp/GetStr"));
        Boot.Until(() => ScreenPrinter.Active().Count(g => g.name == "m_WipeOutGetItemPrefab(Clone)") == 2);

        Assert.Equal(1, a.Goods.Find(g => g.goodsID == GameServer.Account.SweepTicket).goodsNum);
        Assert.Equal(GameServer.Account.StartFuel - 10, a.Fuel);
        Assert.Equal(2, a.Goods.Find(g => g.goodsID == 101).goodsNum);      // a fuel can dropped by each sweep
        Assert.Equal(GameServer.Account.StartNormalMoney + 2000, a.NormalMoney);
    }

    [Fact]
    public void LeavingTheBattleReturnsToTheMenuAsALoss()
    {
        GameServer.Account a = ToMenu(x => x.Level = 4);     // leaving is open from level 4
        ToBattle();
        int results = ReceiveDataHandler.battleResultQueue.Count;
        Boot.Click("UI/ExitBattle");
        Boot.Click("BattleSettingPanel/m_ExitBattleBtn");
        Boot.Until(() => ReceiveDataHandler.battleResultQueue.Count == results + 1);   // the result, shown by the menu
        Assert.Equal(1, ReceiveDataHandler.battleResultQueue.Last().psOverInfo.winTeam);
        Boot.Until(() => Player.ActiveScene == "Menu");
        Assert.Null(a.Battle);
    }

    [Fact]
    public void LeavingBelowLevelFourIsRefusedAndTheBattlesChatStays()
    {
        ToMenu();
        ToBattle();
        Boot.Click("UI/ChatBtn");
        Boot.Type("SendMsgPanel2/InputFieldObj", "Cover me");
        Boot.Click("SendMsgPanel2/SendBtn");
        Boot.Until(() => Wars_Values.p_data.ansChatsForBattle.Count == 1);
        Boot.Click("UI/ExitBattle");
        Boot.Click("BattleSettingPanel/m_ExitBattleBtn");
        Assert.Equal(GamePlayUtility.StringReplaceDigit(2176, "4"), TextAt("ErrorMessage/GridRoot/MessageList0"));
        Assert.Single(Wars_Values.p_data.ansChatsForBattle);
        Assert.Equal("BattleMap01", Player.ActiveScene);
    }

    // The battle's settings show the camera sensitivity the player chose (in the menu's settings) and keep it.
    [Fact]
    public void TheBattleSettingsShowAndKeepTheChosenSensitivity()
    {
        ToMenu();
        ToBattle();
        PlayerPrefs.SetFloat("NFLSensitivity", 12f);
        Boot.Click("UI/ExitBattle");
        Player.Frames(5);
        Assert.Equal(12f, ScreenPrinter.Find("BattleSettingPanel/m_Slider").GetComponent<Slider>().value);
        Assert.Equal(12f, PlayerPrefs.GetFloat("NFLSensitivity"));
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void TheServerRefusesABattleOrASweepThePlayerCannotPayFor()
    {
        GameServer.Account a = ToMenu(x => { x.Fuel = 3; x.CompletedMissions.Add(1); x.Level = 5; });
        NetManager.Send(new Req_EnterBattle { battleType = (int)BattleMode.Mission, dockID = 0, nationID = 0, missionID = 1 }, CToSEventCode.S_EnterBattle);
        Boot.Until(() => Boot.Shown("MessageBox/m_RootObj/m_ScaleTrans/m_ContentTrans/m_ContentText"));
        Assert.Equal("Not enough fuel.", TextAt("m_ContentText"));
        Boot.Click("m_OkBtn");

        NetManager.Send(new Req_SweepMission { dockID = 0, missionID = 1, nationID = 0, sweepCount = 1 }, CToSEventCode.S_SweepMission);
        Boot.Until(() => Boot.Shown("MessageBox/m_RootObj/m_ScaleTrans/m_ContentTrans/m_ContentText"));
        Assert.Equal("Not enough items.", TextAt("m_ContentText"));     // no sweep ticket
        Assert.Null(a.Battle);
        Assert.Equal(3, a.Fuel);
    }

    [Fact]
    public void PositionsAreSyncedBothWays()
    {
        GameServer.Account a = ToMenu();
        ToBattle();
        NFLSceneManager.player.shipManager.ChangeShipSpeed(20f);           // the throttle (the helm orders full ahead at the start)
        Boot.Until(() => a.Seat.Control.speed == NFLSceneManager.player.objectSpeed);    // 2406 out

        Wars_ShipLocalValue bot = NearestEnemy();
        float z = bot.posZ;
        Boot.Until(() => bot.posZ != z);                                    // 2406 in: the server moves its bots
    }

    [Fact]
    public void AmmunitionChangedToAPIsLoadedOnTheServer()
    {
        GameServer.Account a = ToMenu();
        ToBattle();
        Boot.Click("CtrlUI/BulletTypeBtn");
        Boot.Until(() => a.Seat.AmmoSet[0] == 1 && a.Seat.AmmoSet[1] == 1);
        Assert.Equal("AP", TextAt("CtrlUI/BulletType"));
    }

    [Fact]
    public void APlayersShipSunkInAFleetBattleComesBack()
    {
        GameServer.Account a = ToMenu();
        ToFleetBattle(a, seat => seat.Hp = 1);          // one more hit sinks it
        Wars_BulletsControl shell = EnemyShell();
        // the game's clock runs by its frames, ahead of the server's: set level with it, the countdown to the respawn starts with the server's
        GameServer.Account.ClockOffset += (int)(MonoSingleton<TimeSystem>.Instance.GetServerTime() - GameServer.Account.Now());
        Contact(shell, NFLSceneManager.player);
        Boot.Until(() => NFLSceneManager.player.sunk);
        Assert.Equal("Respawn in", TextAt("ReviveTimePanel/ReviveTimeText"));

        Boot.Until(() => !NFLSceneManager.player.sunk);  // 2419
        Assert.Equal(1800, NFLSceneManager.player.hp);
        Assert.Equal("100%", TextAt("ArmorSystem/HPtext"));
    }

    static int Seat(string teamImage) { return UIContext.Get<int>(ScreenPrinter.Find("TeamsParent/" + teamImage)); }

    // A player who joins a fleet battle after another is told of its own ship first (2404): the team panel takes the player's team from the first ship it hears.
    [Fact]
    public void AFleetBattleJoinedSecondShowsThePlayerFirstInItsOwnTeam()
    {
        GameServer.Account a = ToMenu();
        var hans = new SecondPlayer(30001, "Hans");
        hans.Send(new Req_UnLockClassType { targetClass = 0, moneyType = 2 }, CToSEventCode.Player_UnLockClassType);
        hans.Send(new Req_CreateNewShip { dockID = 0, targetShipClass = 0, shipName = "Z2" }, CToSEventCode.S_CreateNewShip);
        Boot.Until(() => hans.Account.Ship(0) != null);
        hans.Send(new Req_EnterBattle { battleType = (int)BattleMode.PVP, dockID = 0 }, CToSEventCode.S_EnterBattle);
        Boot.Until(() => hans.Account.Battle != null);
        ToStartPanel("m_PvpBtn");
        Boot.Click("BattleStartPanel/m_StartBattleBtn");
        Boot.Until(() => Player.ActiveScene == "BattleMap01" && ScreenPrinter.Active().Any(g => g.name == "m_OtherTeamImages0" && g.GetComponent<UIContext>() != null));
        Assert.Equal((a.Seat.SeatId, hans.Account.Seat.SeatId), (Seat("m_OwnTeamImages0"), Seat("m_OtherTeamImages0")));
    }

    [Fact]
    public void HitsKillTheOfficersOfThePlayersShip()
    {
        GameServer.Account a = ToMenu(x => x.Officers.ForEach(o => { o.dock = 0; o.setsID = x.Officers.IndexOf(o); }));
        ToFleetBattle(a);
        Wars_ShipLocalValue me = NFLSceneManager.player;
        Assert.Equal(4, me.OfficerList.Count);
        for (int i = 0; i < 300 && a.Seat.DeadOfficers.Count == 0; i++)    // each officer dies with its DeathRate (5%) a hit
        {
            if (me.sunk) Boot.Until(() => !me.sunk);     // back after a while in a fleet battle
            int hp = me.hp;
            Contact(EnemyShell(), me);
            Boot.Until(() => me.hp < hp || me.sunk);
        }
        Boot.Until(() => me.DeadOfficerList.Count == a.Seat.DeadOfficers.Count);

        Assert.NotEmpty(me.DeadOfficerList);
        Assert.Equal(a.Seat.DeadOfficers, me.DeadOfficerList);
        Assert.Contains(ScreenPrinter.Active(), g => g.GetComponent<Text>() != null && g.GetComponent<Text>().text.EndsWith(" killed an officer of Wolf!"));
        Assert.Equal(" was killed in action.", TextAt("KillOfficerMessage/MessagePrototype(Clone)/Message"));
    }

    [Fact]
    public void AMissionStageClearedGoesOnToTheNextStage()
    {
        GameServer.Account a = ToMenu(x => { x.Level = 3; x.CompletedMissions.Add(1); x.Guns[0][0].gunNum = x.Guns[0][1].gunNum = 2; });
        ToBattle("m_EMengBtn", 4);                      // the nightmare mission Night Action: three cruisers, then two destroyers
        SinkEnemies(a);
        Boot.Until(() => Boot.Shown("MessageBox/m_RootObj/m_ScaleTrans/m_ContentTrans/m_ContentText"));
        Assert.Equal("Stage cleared. Go on to the next stage?", TextAt("m_ContentText"));

        Boot.Click("m_OkBtn");
        Wars_SceneManage scene = Wars_SceneManage._ins;
        Boot.Until(() => scene.playerObj.Count == 6 && scene.playerObj.Values.All(s => s.ready));     // by the wrecks of the first
        Assert.Equal(2, a.Battle.Stage);
        Assert.Equal(new[] { 2700, 2700 }, scene.playerObj.Values.Where(s => s.playerTeam == 1 && !s.sunk).Select(s => s.hp));   // two Z1 at the stage's HpRate 1.5
    }
}
