/*
 * Tests the task and achievement lists by opening the tasks panel and comparing task names,
 * progress and reward buttons with the status the server account keeps. Shown and Progress read
 * rows from the active UI objects, and OpenTasks brings a new player to the list. Two tests go
 * past the UI: one claims a second time through the network, and one moves the server's clock to
 * the next day.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Host;
using UnityEngine.UI;
using Xunit;

// Tasks and achievements against the stand-in game server.
public class TaskTests
{
    static string TextAt(string path) { return ScreenPrinter.Find(path).GetComponent<Text>().text; }

    /// <summary>
    /// Texts of every active object with the given name, in the order ScreenPrinter.Active returns
    /// them.
    /// </summary>
    static string[] Shown(string what) { return ScreenPrinter.Active().Where(g => g.name == what).Select(g => g.GetComponent<Text>().text).ToArray(); }

    // The progress shown on the row of a task.
    static string Progress(string task)
    {
        // Finds the row by its TaskName text and reads the progress beside it; First throws if the
        // task is not shown.
        Transform row = ScreenPrinter.Active().First(g => g.name == "TaskName" && g.GetComponent<Text>().text == task).transform.parent;
        return row.Find("PopMenu_ProgressText").GetComponent<Text>().text;
    }

    static GameServer.Account OpenTasks(string account)
    {
        GameServer.Account a = MailTests.ToMenu(account);
        Boot.Click("MainMenuPanel/OpenTask_Bn");
        Boot.Until(() => Boot.Shown("TaskItemUI(Clone)/RewardBut")); // the list as the server has it
        return a;
    }

    [Fact]
    public void AFinishedTasksRewardIsClaimedOnceAndASecondClaimIsRefused()
    {
        GameServer.Account a = OpenTasks("tasker1");
        Assert.Equal(new[] { "Daily login", "Daily patrol" }, Shown("TaskName"));
        // Top_Buttons1 switches from the daily tasks to the achievements.
        Boot.Click("TasksPanel/Top_Buttons1");
        Assert.Equal(new[] { "Flagship", "Tutorial", "Shipwright", "First blood", "Hunter" }, Shown("TaskName"));
        Assert.Equal("1/1", TextAt("TaskItemUI(Clone)/PopMenu_ProgressText"));

        Boot.Click("TaskItemUI(Clone)/RewardBut");
        Boot.Until(() => Boot.Shown("GetItemTipsPanel/UIBody/TitleText"));
        // Once claimed, Flagship moves to the end of the list.
        Assert.Equal("Flagship", Shown("TaskName").Last());
        Assert.Equal(GameServer.Account.Rewarded, a.Achieves.Single(r => r.id == 5).status);
        // The reward is 500 silver: 50000 becomes 50500.
        Assert.Equal(50500, Wars_Values.p_data.p_moneyN);

        bool refused = false;
        // Error 2701 is the answer the repeated claim must draw.
        NetManager.AddErrorListener(2701, sd => refused = true);
        // Claims achievement 5 again directly, past the UI.
        TaskManager._ins.RequestAchieveWard(5);
        Boot.Until(() => refused);
        Player.Frames(10);
        Assert.Equal(50500, a.NormalMoney);
    }

    [Fact]
    public void ASkippedTutorialIsReportedDoneAndItsAchievementCanBeClaimed()
    {
        TutorialTests.NewPlayerInTutorial("tasker2");
        TutorialTests.SkipAndName("Tasker2");
        Boot.Until(() => Boot.Shown("FirstNationPanel/ConfirmButton") && Wars_Values.p_data.progress == (int)WarsProgress.NameSet);
        Boot.Click("FirstNationPanel/ConfirmButton");
        Boot.Until(() => Wars_Values.p_data.p_ships[0].shipClass == 0);
        Boot.Click("MainMenuPanel/OpenTask_Bn");
        Boot.Until(() => Boot.Shown("TaskItemUI(Clone)/RewardBut"));
        Boot.Click("TasksPanel/Top_Buttons1");

        // Unlike Progress, Single also checks that Tutorial appears only once.
        var row = ScreenPrinter.Active().Single(g => g.name == "TaskName" && g.GetComponent<Text>().text == "Tutorial").transform.parent;
        Assert.Equal("1/1", row.Find("PopMenu_ProgressText").GetComponent<Text>().text);
        Assert.True(row.Find("RewardBut").gameObject.activeInHierarchy);
        // Completed, not yet Rewarded, which is why the reward button is still shown.
        Assert.Equal(GameServer.Account.Completed, StandIns.Game.FindAccount(Wars_Values.p_data.id).Achieves.Single(r => r.id == (int)TaskType.Tutorial).status);
    }

    [Fact]
    public void TheDailyTasksStartAgainAtTheServersDayTurn()
    {
        GameServer.Account a = OpenTasks("tasker3");
        // The first reward button on the daily list claims Daily login, id 6.
        Boot.Click("TaskItemUI(Clone)/RewardBut");
        Boot.Until(() => a.Achieves.Single(r => r.id == 6).status == GameServer.Account.Rewarded);

        // Moves the server clock to one minute past the next local midnight; at 23:00 the offset
        // is 3600 + 60 seconds.
        GameServer.Account.ClockOffset = (int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds + 60;
        // The client fetches the new server time so that it sees the day turn.
        MonoSingleton<TimeSystem>.Instance.RequestServerTime();
        Player.Frames(30);
        MsgClass.AchieveRow before = Wars_Values.AchieveDic[6];
        Boot.Click("MainMenuPanel/OpenTask_Bn");
        // Reopening the panel replaces the client's row for id 6 with a new object, which this
        // reference check waits for.
        Boot.Until(() => Wars_Values.AchieveDic[6] != before);
        Player.Frames(2);
        Assert.Equal("0/1", Progress("Daily login"));
        Assert.False(Boot.Shown("TaskItemUI(Clone)/RewardBut"));
        // The server has set the daily login back to NotCompleted.
        Assert.Equal(GameServer.Account.NotCompleted, a.Achieves.Single(r => r.id == 6).status);
    }

    // A battle played moves "Daily patrol" on, an enemy sunk in it "First blood" (WarsAchieveCfg Event 2 and 1).
    [Fact]
    public void ABattlePlayedAndAShipSunkInItMoveTheirTasks()
    {
        BattleTests.ToMenu(x => { x.Level = 4; x.Guns[0][0].gunNum = x.Guns[0][1].gunNum = 2; });   // leaving is open from level 4; 20.3 cm guns
        BattleTests.ToBattle();
        BattleTests.SinkNearestEnemy();
        Boot.Click("UI/ExitBattle");
        Boot.Click("BattleSettingPanel/m_ExitBattleBtn");
        Boot.Until(() => Player.ActiveScene == "Menu" && !Boot.Shown("LoadingScene"));

        Boot.Click("MainMenuPanel/OpenTask_Bn");
        // One battle played counts as 1 of the 3 the patrol needs.
        Boot.Until(() => Boot.Shown("TaskItemUI(Clone)/TaskName") && Progress("Daily patrol") == "1/3");   // the list as the server has it
        Boot.Click("TasksPanel/Top_Buttons1");
        Assert.Equal("1/1", Progress("First blood"));
    }
}
