/*
 * Covers three parts that need no login. The settings panel's music and sound toggles are tested
 * against SourceManager2. The GameSetting analytics switch gates events sent to TalkingDataGA.
 * Wars_MissionData.WriteToFile writes files that are parsed back through the config classes'
 * string2Item. Every test starts from Boot.Start.
 */
using System.IO;
using System.Linq;
using NorneDor;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

public class EffectsTests
{
    [Fact]
    public void SwitchingMusicOffInTheSettingsStopsItAndOnPlaysItAgain()
    {
        Boot.Start();
        // A few frames let the first scene's objects run before SourceManager2.ins is used.
        Player.Frames(5);
        AudioSource music = SourceManager2.ins.GetComponent<AudioSource>();
        SourceManager2.ins.PlayMusicSound2("login");
        Assert.True(music.isPlaying);

        // The panel is a placeholder object, not its prefab, so the child that Awake looks for is
        // added by hand before Player.Awaken runs it.
        GameObject go = Placeholder.Make("SettingPanel", typeof(SettingPanel), false);
        SettingPanel panel = go.GetComponent<SettingPanel>();
        new GameObject("BlackBK").transform.SetParent(panel.ExchangePanel.transform, false); // the prefab's child that Awake finds
        Player.Awaken(go);

        Assert.True(Pointer.Click(panel.m_MusicBtn));
        Assert.False(music.isPlaying);
        // Switching music off is also saved, as NFLMusic 0.
        Assert.Equal(0, PlayerPrefs.GetInt("NFLMusic"));
        Assert.True(Pointer.Click(panel.m_MusicBtn));
        Assert.True(music.isPlaying);

        // The sound button works alike: while it is off, a click sound that is played does not
        // report as playing.
        Assert.True(Pointer.Click(panel.m_AudioBtn));
        SourceManager2.ins.PlayAudioSound("click");
        Assert.False(SourceManager2.ins.GetAudioSoundStatus("click"));
        Assert.True(Pointer.Click(panel.m_AudioBtn));
        SourceManager2.ins.PlayAudioSound("click");
        Assert.True(SourceManager2.ins.GetAudioSoundStatus("click"));
    }

    [Fact]
    public void AnAnalyticsEventIsSentOnlyWhenAllowed()
    {
        Boot.Start();
        Player.Frames(5);
        // Counts against the events already sent during startup.
        int sent = TalkingDataGA.Events.Count;
        GameAnalysticsHandler._ins.SetEventMainUIClick(GameAnalysticsHandler.MainUIClickEnum.Setting);
        Assert.Equal(sent + 1, TalkingDataGA.Events.Count);
        Assert.Equal("Setting", TalkingDataGA.Events.Last());

        // With analytics not allowed, the same click adds no event.
        GameSetting.ins.isAllowedAnalytics = false;
        GameAnalysticsHandler._ins.SetEventMainUIClick(GameAnalysticsHandler.MainUIClickEnum.Setting);
        Assert.Equal(sent + 1, TalkingDataGA.Events.Count);
    }

    [Fact]
    public void TheMissionExportIsReadBackByTheCfgParsers()
    {
        Boot.Start();
        // One nation, one mission (ID 7), one stage and one AI entry, so each written file holds a
        // single row.
        var data = Placeholder.Make("MissionData", typeof(Wars_MissionData), false).GetComponent<Wars_MissionData>();
        var stage = new Wars_MissionData.MISSIONSTAGE
        {
            condition = new[] { 2 }, nextStage = new[] { 1 }, playerPos = new[] { 0 },
            friendly = new Wars_MissionData.MISSIONSHIP[0], enemy = new Wars_MissionData.MISSIONSHIP[0],
            spwanPos = new[] { new GameObject("Spawn").transform },
            AIPos = new[] { new Wars_MissionData.AISPAWNPOS() },
            aiUse = new[] { new Wars_MissionData.MISSIONAI { useAI = 3, aiLevel = 2, team = 1, rate = 50, spwanPosUse = new[] { 0, 1 } } },
        };
        var mission = new Wars_MissionData.MISSIONDATA { ID = 7, nationAllow = new[] { 1, 2 }, maxTonAllow = 5000, missionTime = 300, stages = new[] { stage } };
        data.nationMission = new[] { new Wars_MissionData.NATIONMISSION { missions = new[] { mission } } };
        data.RandomTable = new[] { 0.25f };

        // WriteToFile writes into the current directory, so the test moves to a temp folder and
        // restores the old one in finally.
        string before = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory("mission-export-").FullName);
        try
        {
            data.WriteToFile();
            // The mission row holds the ID, a 0 column, the allowed nations as [1,2], the max
            // tonnage and the mission time.
            Assert.Equal("7\t0\t[1,2]\t5000\t300", Rows("WarsMissionCfg.txt").Single());

            var ai = Read<WarsMissionAICfg>("WarsMissionAICfg.txt");
            // The AI row gives mission 7, stage 0, MissionAIID 0, and the useAI, aiLevel and team
            // values 3, 2 and 1 set above.
            Assert.Equal(new[] { 7, 0, 0, 3, 2, 1 }, new[] { ai.ID, ai.StageID, ai.MissionAIID, ai.UseAINumber, ai.AiLevel, ai.Team });
            Assert.Equal(new[] { 0, 1 }, ai.SpawnPosUse);
            Assert.Equal(50f, ai.Rate);
            Assert.Equal(0.25f, Read<WarsRandomTableCfg>("WarsRandomTable.txt").RandomValue);
        }
        finally { Directory.SetCurrentDirectory(before); }
    }

    // The rows as BaseCfg.Load takes them: the first line is the header, empty lines are skipped.
    static string[] Rows(string file)
    {
        // Dropping \r first makes files with Windows line ends split the same way.
        return File.ReadAllText(file).Replace("\r", "").Split('\n').Skip(1).Where(l => l != "").ToArray();
    }

    static T Read<T>(string file) where T : BaseCfg, new()
    {
        var cfg = new T();
        // The single data row is split on tabs and handed to the class's own string2Item.
        cfg.string2Item(file, cfg, Rows(file).Single().Split('\t'));
        return cfg;
    }
}
