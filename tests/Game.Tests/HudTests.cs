using System;
using System.Linq;
using MsgClass;
using UnityEngine;
using UnityEngine.Host;
using UnityEngine.UI;
using Xunit;

// The battle's HUD, minimap and capture points, aircraft and results.
public class HudTests
{
    /// <summary>
    /// Goes through BattleTests.TextAt, so paths resolve here exactly as they do in the battle
    /// tests.
    /// </summary>
    static string TextAt(string path) { return BattleTests.TextAt(path); }

    [Fact]
    public void AWonBattlesResultsRaiseThePlayersExpAndMoneyAsItsSettleSays()
    {
        GameServer.Account a = BattleTests.ToMenu(x => x.Guns[0][0].gunNum = x.Guns[0][1].gunNum = 2);   // 20.3 cm guns to sink two destroyers sooner
        BattleTests.ToBattle();
        // Money is read before the battle because the last checks add the settle's change to it.
        int money = Wars_Values.p_data.p_moneyN;
        // Each pass re-picks the nearest enemy, so one already sunk is skipped. The loop ends when
        // the battle closes or NearestEnemy returns null.
        for (Wars_ShipLocalValue enemy; a.Battle != null && (enemy = BattleTests.NearestEnemy()) != null; )
        {
            int hp = enemy.hp;
            BattleTests.Salvo(enemy);
            // Waits for this salvo to cost the enemy hp, or for the battle to end, before the next
            // salvo.
            Boot.Until(() => enemy.hp < hp || a.Battle == null);
        }
        Boot.Until(() => ReceiveDataHandler.battleResultQueue.Count > 0);
        // Last() takes the newest result, and Single() also asserts the settle has exactly one
        // player's entry.
        SettleInfo settle = ReceiveDataHandler.battleResultQueue.Last().psOverInfo.playerBattleSettle.Single().settleInfo;

        // The result panel's exp text is read only once the Menu scene is active and the panel is
        // up.
        Boot.Until(() => Player.ActiveScene == "Menu" && Boot.Shown("BattleResultPanel/m_ExpAddValueText"));
        Assert.Equal(settle.chgPlayerExp.ToString(), TextAt("BattleResultPanel/m_ExpAddValueText"));
        Assert.Equal("Lv." + settle.playerLevel, TextAt("BattleResultPanel/m_RoleLevelText"));
        Assert.Equal(settle.playerExp + "/400", TextAt("BattleResultPanel/m_ExpCurValueText"));   // WarsGradeCfg: level 2 needs 400
        Assert.Equal(settle.chgNormalMoney.ToString(), TextAt("m_RewardGridTrans/m_RewardItemPrefab(Clone)/m_AmountValueText"));
        Assert.True(settle.chgPlayerExp > 0 && settle.chgNormalMoney > 0 && settle.playerLevel == 2);
        // The client's profile must hold the settle's level and exp, and the money read before the
        // battle plus chgNormalMoney.
        Assert.Equal((settle.playerLevel, settle.playerExp, money + settle.chgNormalMoney), (Wars_Values.p_data.p_level, Wars_Values.p_data.p_exp, Wars_Values.p_data.p_moneyN));
        // The server's account must match the client's, so the reward was applied on both sides.
        Assert.Equal((a.Level, a.Exp, a.NormalMoney), (Wars_Values.p_data.p_level, Wars_Values.p_data.p_exp, Wars_Values.p_data.p_moneyN));
    }

    // The results' Details tab gives each player of the battle a row: name, ship, damage, sunk/was sunk, and no score in a mission.
    [Fact]
    public void TheResultsDetailsTabGivesThePlayersRow()
    {
        GameServer.Account a = BattleTests.ToMenu(x => x.Guns[0][0].gunNum = x.Guns[0][1].gunNum = 2);   // 20.3 cm guns to sink two destroyers sooner
        BattleTests.ToBattle();
        BattleTests.SinkEnemies(a);
        Boot.Until(() => ReceiveDataHandler.battleResultQueue.Count > 0);
        // battleInfo holds this player's own figures. Its damageToken is the damage the row must
        // show.
        PlayerBattleData mine = ReceiveDataHandler.battleResultQueue.Last().psOverInfo.playerBattleSettle.Single().battleInfo;

        Boot.Until(() => Player.ActiveScene == "Menu" && Boot.Shown("BattleResultPanel/m_DetailBtn"));
        Boot.Click("BattleResultPanel/m_DetailBtn");
        // Expected texts pair in order with the label suffixes. "Z1 Leb..." is the full name cut
        // short for the row, and "2/0" is two sunk and never sunk.
        Assert.Equal(new[] { "Wolf", "Z1 Leb...", mine.damageToken.ToString(), "2/0", "--" }, new[] { "PlayerName", "ShipTypeName", "HurtValue", "Kill", "Score" }
            .Select(t => TextAt("m_DetailUIObj/m_GridTrans/m_ResultMemPrefab(Clone)/m_Left" + t)));
    }

    /// <summary>
    /// Counts the player's own shells in flight: active shell objects whose firing gun is on the
    /// player's ship. Inactive shell objects are left out.
    /// </summary>
    static int OwnShells()
    {
        return UnityEngine.Object.FindObjectsOfType<Wars_BulletsControl>().Count(b => b.gameObject.activeInHierarchy && b.GetShootGunInfo().shipValue == NFLSceneManager.player);
    }

    /// <summary>
    /// Matches on both parent names because the kill feed also holds MessageList rows under a
    /// GridRoot, but under KillMessage instead of ErrorMessage.
    /// </summary>
    static string[] Reasons()
    {
        return ScreenPrinter.Active().Where(g => g.name.StartsWith("MessageList") && g.transform.parent.name == "GridRoot" && g.transform.parent.parent.name == "ErrorMessage")
            .Select(g => g.GetComponent<Text>().text).ToArray();
    }

    /// <summary>
    /// Locks the nearest enemy the way a tap would and turns on auto-aim. It returns only once the
    /// enemy is markable and the camera aims automatically, so a later fire press goes to it.
    /// </summary>
    static Wars_ShipLocalValue LockNearestEnemy()
    {
        Wars_ShipLocalValue enemy = BattleTests.NearestEnemy();
        TargetingSystem.SetLockTarget(enemy);
        Boot.Click("CtrlUI/AutoAim");
        Boot.Until(() => enemy.IsMarkerableByPlayer && BattleCamera._ins.IsAutoAim);
        return enemy;
    }

    // The player taps an enemy (the tap's raycast on its hull is what the test gives: there is no physics world here), turns the guns on it
    // with the aim button and fires; a second press while the guns reload gives the reason.
    [Fact]
    public void ALockedTargetInRangeIsFiredOnAndTheGunsReloadingIsTheReasonAnotherPressCannotFire()
    {
        BattleTests.ToMenu();
        BattleTests.ToBattle();
        Wars_ShipLocalValue enemy = LockNearestEnemy();
        // The enemy's position is taken once here for the range and bearing checks. The distance
        // label below is compared with its live position instead.
        Vector3 me = NFLSceneManager.player.transform.position, to = enemy.transform.position;

        Assert.Equal(enemy, TargetingSystem.GetLockedTarget());
        Text distance = UnityEngine.Object.FindObjectOfType<TargetingSystem>()._targets[enemy].Distance;   // its marker
        // The marker's distance text stays empty until its first update.
        Boot.Until(() => distance.text != "");
        // Two decimals and " m": a distance of 1234.5 shows as "1234.50 m".
        Assert.Equal(Vector3.Distance(me, enemy.transform.position).ToString("F2") + " m", distance.text);
        Assert.True(Vector3.Distance(me, to) < WeaponControl.GetPlayerCurrentGunRange());
        // Atan2(dx, dz) gives the bearing in degrees from +z: an enemy straight along +x is at 90.
        // DeltaAngle wraps, so 359 against 1 counts as 2 degrees apart.
        Assert.InRange(Mathf.DeltaAngle(NFLSceneManager.player.faceAngle, Mathf.Atan2(to.x - me.x, to.z - me.z) * Mathf.Rad2Deg), -1f, 1f);
        // Presses fire until one of the player's shells flies. The wait also ends if Pointer.Click
        // reports the button could not be clicked.
        Boot.Until(() => OwnShells() > 0 || !Pointer.Click(ScreenPrinter.Find("CtrlUI/FireButton")));
        for (int press = 0; press < 5 && !Reasons().Any(); press++) Boot.Click("CtrlUI/FireButton");     // a turret still turning may fire on a later press
        // Distinct is used because repeated presses may each show the same message, yet only this
        // one reason is allowed.
        Assert.Equal(new[] { "The guns are reloading." }, Reasons().Distinct());
    }

    [Fact]
    public void InSingleShotModeAPressFiresOneBarrel()
    {
        BattleTests.ToMenu();
        BattleTests.ToBattle();
        LockNearestEnemy();
        // Single shot is set before any press, so the first shell fired is the only one.
        Boot.Click("CtrlUI/ShootModeBtn");
        for (int press = 0; press < 20 && OwnShells() == 0; press++)   // the shell comes with the server's answer; a turret still turning fires on a later press
        {
            Boot.Click("CtrlUI/FireButton");
            // Each press waits up to 1000 frames for its shell, so presses are not piled up while
            // an answer is pending.
            Player.FramesUntil(() => OwnShells() > 0, 1000);
        }
        // A few more frames let any further barrel from the same press appear before the count.
        Player.Frames(5);
        Assert.Equal(1, OwnShells());
    }

    // The Z1's torpedoes, chosen from the weapon icons (its guns first), are aimed and counted as torpedoes, loaded from the start, and fired.
    [Fact]
    public void TorpedoesChosenFromTheWeaponIconsAreLoadedAndFired()
    {
        BattleTests.ToMenu();
        BattleTests.ToBattle();
        // "#2" is the second weapon button.
        Boot.Click("WeaponIcon/m_WeaponBtnsParent/m_WeaponBtnPrefab(Clone)#2");
        Assert.Equal("Torpedo", TextAt("CtrlUI/BulletType"));
        Wars_NavalGun tubes = WeaponControl.GetCurrentSetGun();
        Assert.Equal(GUNTYPE.TORP, tubes.gunG.gunType);
        // The count is read before firing, so the drop of exactly one can be checked.
        string count = TextAt("CtrlUI/BulletCount");

        // The tubes must be loaded at the start, because no reload wait comes before the first
        // press.
        Assert.True(tubes.reloaded > 0);
        for (int press = 0; press < 20 && OwnShells() == 0; press++)
        {
            Boot.Click("CtrlUI/FireButton");
            Player.FramesUntil(() => OwnShells() > 0, 1000);
        }
        Assert.Equal(1, OwnShells());
        Assert.Equal(int.Parse(count) - 1, int.Parse(TextAt("CtrlUI/BulletCount")));
    }

    // A finger held still on the open map (on the player's own ship) opens the commands there; the one chosen is marked in the sea at
    // that place and on the map, and the server takes it for the team (2429): no refusal comes before the answer to a later request; its phrase
    // comes back to the battle's chat rows.
    [Fact]
    public void AFingerHeldOnTheMapGivesACommandMarkedThere()
    {
        BattleTests.ToMenu();
        BattleTests.ToBattle();
        Boot.Click("MapBtn");
        Camera map = MinimapCameraManager.ins.minimapCamera;
        // The player's ship in the map camera's screen space. Every ship has a ShipTagPrefab, so
        // the tag is matched by this point, with z dropped.
        Vector3 me = NFLSceneManager.player.transform.position, at = map.WorldToScreenPoint(me);
        GameObject ship = null;
        Boot.Until(() => (ship = ScreenPrinter.Active().FirstOrDefault(g => g.name == "ShipTagPrefab(Clone)" && (Vector2)g.transform.position == (Vector2)at)) != null);

        // The finger is held and not released until the command list shows. Releasing earlier
        // would be a tap.
        Assert.True(Pointer.Press(ship));
        Boot.Until(() => Boot.Shown("CommandBtnParent/CommandBtnList0"));
        Pointer.Release();
        bool refused = false;
        // Registered before the command is sent, so a refusal with this code cannot come unheard.
        NetManager.AddErrorListener(2429, sd => refused = true);
        Boot.Click("CommandBtnParent/CommandBtnList0");

        Vector3 sea = ScreenPrinter.Find("ScenePromptParent/ScenePromptPrefabList0(Clone)").transform.position;
        // Only x and z are compared, and the sea marker must lie within 1 unit of the ship.
        Assert.InRange(Vector2.Distance(new Vector2(sea.x, sea.z), new Vector2(me.x, me.z)), 0f, 1f);
        Assert.Equal((Vector2)map.WorldToScreenPoint(sea), (Vector2)ScreenPrinter.Find("MapPromptParent/MapPrmoptPrefabList0(Clone)").transform.position);
        int answers = 0;
        // Counts the answers to a request sent after the command. The refusal check below waits on
        // the first one.
        NetManager.AddListener(SToCEventCode.RefreshRemainTime, sd => answers++);
        NetManager.Send(new Req_RefreshRemainTime(), CToSEventCode.S_RefreshRemainTime);
        Boot.Until(() => answers > 0);
        Assert.False(refused);
        Boot.Until(() => Rows().Contains("<color=#59DEFFFF>[Battle]</color>Wolf:Gather here!"));
    }

    /// <summary>
    /// The texts of every visible chat row, found by their smsText objects.
    /// </summary>
    static string[] Rows() { return ScreenPrinter.Active().Where(g => g.name == "smsText").Select(g => g.GetComponent<Text>().text).ToArray(); }

    // The HUD's chat button opens the battle's chat; a message typed and sent on its battle tab comes back from the server to the
    // rows over the battle, with the player's name; a quick phrase tapped within the send's cool-down is refused; the background closes the window.
    [Fact]
    public void ATypedMessageReachesTheBattlesRowsAndAPhraseWithinTheCoolDownIsRefused()
    {
        BattleTests.ToMenu();
        BattleTests.ToBattle();
        Boot.Click("UI/ChatBtn");
        Boot.Type("SendMsgPanel2/InputFieldObj", "Cover me");
        Boot.Click("SendMsgPanel2/SendBtn");
        Boot.Click("UI/ChatBtn");
        // The quick phrase follows the typed message at once, so it falls inside the send's
        // cool-down.
        Boot.Click("SendMsgPanel2/QuickBtn");
        Boot.Click("QuickInfo(Clone)#2");
        Assert.Contains("Please wait before sending another command.", Reasons());
        Boot.Click("SendMsgPanel2/BgObj");
        // The row comes from the server's answer, so it has to be awaited.
        Boot.Until(() => Rows().Length > 0);
        // Exactly one row, because the refused phrase never reached the rows.
        Assert.Equal(new[] { "<color=#59DEFFFF>[Battle]</color>Wolf:Cover me" }, Rows());
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void SinkingAnEnemyPutsTheKillInTheFeed()
    {
        BattleTests.ToMenu(x => x.Guns[0][0].gunNum = x.Guns[0][1].gunNum = 2);   // 20.3 cm guns
        BattleTests.ToBattle();
        Wars_ShipLocalValue enemy = BattleTests.SinkNearestEnemy();
        // A few frames for the feed to take the kill.
        Player.Frames(3);
        Assert.Equal("Wolf sank " + enemy.name + "!", TextAt("KillMessage/GridRoot/MessageList0/Message"));
    }

    // A fleet battle (bots fill the teams); the player's ship sails into the contended centre point (no physics
    // world moves it here: the test puts it where its engines would) and holds it until it is its team's; the opened map shows it so.
    [Fact]
    public void HoldingACapturePointMakesItThePlayersTeamsOnTheMinimap()
    {
        BattleTests.ToFleetBattle(BattleTests.ToMenu());
        // (10, 0, 10) lies about 14.1 from [0,0], well inside the radius 80.
        NFLSceneManager.player.transform.position = new Vector3(10f, 0f, 10f);     // the centre point: [0,0], radius 80

        // Waits up to 30000 frames for point 2 to reach status 1. The next line checks which team
        // holds it.
        Assert.True(Player.FramesUntil(() => Wars_Values.p_data.occupyPvpInfoDic.TryGetValue(2, out Ans_CPInfoUpdate cp) && cp.status == 1, 30000));
        Assert.Equal(NFLSceneManager.player.playerTeam, Wars_Values.p_data.occupyPvpInfoDic[2].holdTeam);
        Boot.Click("MapBtn");
        MinmapCapturePointSelfCtrl point = UnityEngine.Object.FindObjectOfType<MinimapPanel>().pointObjDic[2].GetComponent<MinmapCapturePointSelfCtrl>();
        Assert.True(point.Status1.activeInHierarchy && !point.Status0.activeInHierarchy);     // held, no longer neutral
        // The held point's fill must carry the panel's Blue.
        Assert.Equal(UnityEngine.Object.FindObjectOfType<CapturePointStatePanel>().Blue, point.Status1.transform.Find("Fill").GetComponent<Image>().color);
        Boot.Until(() => TextAt("CapturePointStatePanel/Score/FriendScoreText") != "0");    // a held point scores its team (2418)
        Assert.Equal("0", TextAt("CapturePointStatePanel/Score/EnemyScoreText"));
    }

    // The progress of a point left before it is taken runs back to nothing (at CaptureTime/LoseTime a second) and nobody holds it.
    [Fact]
    public void APointLeftBeforeItIsTakenLosesItsProgress()
    {
        BattleTests.ToFleetBattle(BattleTests.ToMenu());
        // The fill is taken from the panel's first point in its neutral state, before the ship
        // moves.
        Image fill = ScreenPrinter.Find("CapturePointStatePanel/OnePointParent/Point0/Status0/Fill").GetComponent<Image>();
        NFLSceneManager.player.transform.position = new Vector3(10f, 0f, 10f);
        // At least 2 of hold time must build up, so the later drop to 0 shows the progress ran
        // back.
        Assert.True(Player.FramesUntil(() => Wars_Values.p_data.occupyPvpInfoDic.TryGetValue(2, out Ans_CPInfoUpdate cp) && cp.holdTime >= 2, 30000));
        // The point is still status 0, which means not yet taken.
        Assert.Equal((0, 1), (Wars_Values.p_data.occupyPvpInfoDic[2].status, Wars_Values.p_data.occupyPvpInfoDic[2].timeFlag));
        Assert.True(fill.fillAmount > 0f);

        // (10, 0, -200) is about 200.2 from the centre, well outside the radius 80.
        NFLSceneManager.player.transform.position = new Vector3(10f, 0f, -200f);
        Assert.True(Player.FramesUntil(() => Wars_Values.p_data.occupyPvpInfoDic[2].holdTeam == -1, 30000));
        // The progress is back to 0 and nobody holds the point.
        Assert.Equal((0, 0f), (Wars_Values.p_data.occupyPvpInfoDic[2].status, Wars_Values.p_data.occupyPvpInfoDic[2].holdTime));
        Assert.Equal(0f, fill.fillAmount);
    }

    // The helm in two schemes. With the speed buttons (the first scheme) a held button slows the ship from full ahead and a tap puts
    // the rudder over; with the joystick, chosen in the battle's settings, a finger on its ring puts the rudder over until it lifts, and a tap
    // on the speed slider sets the speed. The server hears each order (2406); the ship itself stays, as nothing moves it here.
    [Fact]
    public void TheHelmGivesSpeedAndRudderWithTheButtonsAndWithTheJoystick()
    {
        GameServer.Account a = BattleTests.ToMenu();
        BattleTests.ToBattle();
        Wars_ShipLocalValue me = NFLSceneManager.player;
        Slider speed = ScreenPrinter.Find("SpeedControl/m_SpeedSlider").GetComponent<Slider>();
        // The slider runs against the speed: full ahead (objectSpeed 1) sits at slider value 0.
        Boot.Until(() => me.objectSpeed == 1f && speed.value == 0f);      // full ahead at the start
        // m_SpeedBtns7 is held for 30 frames and slows the ship into the 0.5 to 0.95 range
        // asserted below.
        Assert.True(Pointer.Press(ScreenPrinter.Find("ShipSpeedControl2/m_SpeedBtns7")));
        Player.Frames(30);
        Pointer.Release();
        // A tap on m_SpeedBtns2 puts the rudder to 0.5.
        Boot.Click("ShipSpeedControl2/m_SpeedBtns2");
        Assert.InRange(me.objectSpeed, 0.5f, 0.95f);
        // The slider value is (1 - speed) * 0.6, to 3 places. Speed 1/6 gives (5/6) * 0.6 = 0.5,
        // the slider's middle checked further down.
        Assert.Equal((1f - me.objectSpeed) * 0.6, speed.value, 3);
        Assert.Equal(0.5f, me.turnAngle);
        // The server's seat must reach the client's speed and turn exactly.
        Boot.Until(() => a.Seat.Control.speed == me.objectSpeed && a.Seat.Control.turn == 0.5f);

        Boot.Click("UI/ExitBattle");
        Boot.Click("BattleSettingPanel/m_Operations1");
        Boot.Click("BattleSettingPanel/m_CloseBtn");
        // m_Operations1 stores scheme 1 under NFLShipOperateType.
        Assert.Equal(1, PlayerPrefs.GetInt("NFLShipOperateType"));
        Assert.True(Boot.Shown("UI/JoyStick") && !Boot.Shown("UI/ShipSpeedControl2"));
        Player.Frames(30);                                                  // its knob back in the middle
        Assert.True(Pointer.Press(ScreenPrinter.Find("JoyStick/JoyBase/Left")));
        Player.Frames(20);
        // The ring's left side puts the rudder past -0.9, so a negative turn is to port.
        Assert.True(me.turnAngle < -0.9f);
        Boot.Until(() => a.Seat.Control.turn == me.turnAngle);
        Pointer.Release();
        // Lifting the finger brings the rudder back to exactly 0.
        Boot.Until(() => me.turnAngle == 0f);
        Boot.Click("SpeedControl/m_SpeedSlider");                           // its middle: slow ahead
        Assert.Equal(0.5f, speed.value);
        // 1/6 to 3 places, the speed whose slider value is 0.5 by the rule above.
        Assert.Equal(1.0 / 6, me.objectSpeed, 3);
        Boot.Until(() => a.Seat.Control.speed == me.objectSpeed && a.Seat.Control.turn == 0f);
        Assert.Empty(Player.Exceptions);
    }

    // The rudder wheel, chosen in the battle's settings, puts the rudder over to the side a finger draws it round (clockwise to
    // starboard, a positive turn), and back amidships when the finger lifts.
    [Fact]
    public void TheRudderWheelTurnsTheWayAFingerDrawsItRound()
    {
        BattleTests.ToMenu();
        BattleTests.ToBattle();
        Boot.Click("UI/ExitBattle");
        Boot.Click("BattleSettingPanel/m_Operations2");
        Boot.Click("BattleSettingPanel/m_CloseBtn");
        GameObject wheel = ScreenPrinter.Find("JoystickControl/m_DragRegionTrans");
        foreach (int side in new[] { 1, -1 })
        {
            // Each side starts at the wheel's top (0, 40) and draws a quarter circle of radius 40
            // through (±28, 28), (±40, 0) and (±28, -28). 28 is about 40·cos 45°, and side 1 runs
            // clockwise.
            Assert.True(Pointer.Press(wheel, new Vector2(0f, 40f)));
            foreach (Vector2 at in new[] { new Vector2(28f * side, 28f), new Vector2(40f * side, 0f), new Vector2(28f * side, -28f) })
            {
                // A frame before each move, so every step is taken as its own drag.
                Player.Frame();
                Pointer.Move(at);
            }
            Player.Frame();
            Assert.Equal(side, Math.Sign(NFLSceneManager.player.turnAngle));
            Pointer.Release();
            Player.Frame();
            // Lifting the finger brings the rudder back to exactly 0 on either side.
            Assert.Equal(0f, NFLSceneManager.player.turnAngle);
        }
        Assert.Empty(Player.Exceptions);
    }

    // The telescope brings up its sight and zooms the camera; the statistics list both fleets and the mission's aim.
    [Fact]
    public void TheTelescopeZoomsInAndTheStatisticsListBothFleets()
    {
        BattleTests.ToMenu();
        BattleTests.ToBattle();
        Boot.Click("UI/Telescope");
        // The sight's director shows first, then the camera must be in CamOnCam.
        Boot.Until(() => Boot.Shown("UI/ZoomGroup0/DirectorParent"));
        Assert.Equal(BattleCamera.CamStateType.CamOnCam, BattleCamera._ins.CurCamState);

        Boot.Click("UI/BattleStatisticsBtn");
        Assert.Equal("Wolf", TextAt("m_ItemPrefab(Clone)/m_LeftObj/m_LeftPlayerName"));
        Assert.Equal("Z1 Leberecht Maass", TextAt("m_ItemPrefab(Clone)/m_LeftObj/m_LeftShipName"));
        Assert.Equal(2, ScreenPrinter.Active().Count(g => g.name == "m_RightPlayerName"));
        Assert.Equal("Sink all enemy ships", TextAt("BattleStatisticsPanel/Condition0/m_ConditionTextList0"));
        Assert.Empty(Player.Exceptions);
    }

    // The map opened and closed again gives back the HUD: the fire button, and the helm of the chosen scheme.
    [Fact]
    public void TheMapClosedGivesBackTheHud()
    {
        BattleTests.ToMenu();
        BattleTests.ToBattle();
        Boot.Click("MapBtn");
        // With the map open, neither the fire button nor the speed buttons may show.
        Assert.False(Boot.Shown("CtrlUI/FireButton") || Boot.Shown("UI/ShipSpeedControl2"));
        Boot.Click("MapBtn");
        // Frames for the HUD to come back before it is checked.
        Player.Frames(5);
        Assert.True(Boot.Shown("CtrlUI/FireButton") && Boot.Shown("UI/ShipSpeedControl2") && Boot.Shown("SpeedControl/m_SpeedSlider"));
        Assert.Empty(Player.Exceptions);
    }
}
