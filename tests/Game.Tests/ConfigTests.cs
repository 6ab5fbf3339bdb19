using System.Globalization;
using System.IO;
using GameServer;
using NorneDor;
using UnityEngine;
using Xunit;

// The tables and static data as the loader brings them in (AssetBundleHandler.LoadImportant -> CfgMgr.Init).
public class ConfigTests
{
    /// <summary>
    /// The singleton is only filled once the loader has run, so read it after ToTitle.
    /// </summary>
    static CfgMgr Cfg { get { return Singleton<CfgMgr>.Instance; } }

    [Fact]
    public void TheLoaderLoadsTheTablesAndTheStaticData()
    {
        Boot.Start();
        Boot.ToTitle();

        Assert.Equal("United Kingdom", Cfg.GetFromUniqueDic<NationCfg>(CfgType.Nation, 1).Name);
        Assert.Equal(2, Cfg.GetFromMultipleDic<WarsStoreIDCfg>(CfgType.WarsStoreID, 1).Count);
        Assert.Equal(10000, Cfg.GetUniqueDic<WarsRandomTableCfg>(CfgType.WarsRandomTable).Count);
        Assert.Equal("Talking to the server...", Wars_Values.stringsDic[501]);
        Assert.StartsWith("Training complete", Wars_Values.OfficerDialogDic[13].Motto);
        Assert.Equal("Farragut", Wars_Values.ShipInfo(6).objectName);
        Assert.Equal(2, Wars_Values.ShipInfo(6).nationID);
        Assert.Equal("5in/38 Mk 12", Wars_Values.GunInfo(8).gunName);
        Assert.Equal("Arado Ar 196", Wars_Values.PlaneInfo(0).PlaneName);
        Assert.Equal(3, Wars_Values.missionData.nationMission.Length);
    }

    [Fact]
    public void TheTablesDecimalsReadAlikeOnADeviceWithADecimalComma()
    {
        CultureInfo device = CultureInfo.CurrentCulture;
        // de-DE writes decimals with a comma. The old culture comes back in finally, so the
        // asserts run under it but check values that were parsed under de-DE.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try { Boot.Start(); Boot.ToTitle(); }
        finally { CultureInfo.CurrentCulture = device; }

        Assert.Equal(0.99f, Cfg.GetFromUniqueDic<WarsStoreCfg>(CfgType.WarsStore, 1001).RmbPrice);
        Assert.Equal(1.2f, Cfg.GetFromMultipleDic<WarsMissionStageCfg>(CfgType.WarsMissionStage, 4)[0].HpRate);
    }

    [Fact]
    public void AMalformedRowLogsTheColumnErrorAndTheTableStillLoads()
    {
        Boot.Start(() =>
        {
            string cfg = Directory.CreateTempSubdirectory("cfg-").FullName;
            foreach (string f in Directory.GetFiles(Path.Combine(Resources.Folder, "Cfg"))) File.Copy(f, Path.Combine(cfg, Path.GetFileName(f)));
            // An extra row with id 6 and a surplus third cell; the table is still expected to hold
            // 6 entries, with row 6's text read.
            File.AppendAllText(Path.Combine(cfg, "WarsTipsCfg_EN.txt"), "6\tKeep your bow to the waves.\ta stray cell\n");
            StandIns.Web.Bundles["cfg"] = WebServer.Zip(cfg);
        });
        var log = new StringWriter();
        TextWriter console = Debug.Out;
        // Debug.Out is swapped for a StringWriter while loading so the log can be searched, and
        // put back even if loading throws.
        Debug.Out = log;
        try { Boot.ToTitle(); }
        finally { Debug.Out = console; }

        Assert.Contains("WarsTipsCfg_EN.txt行列结构出错", log.ToString());
        Assert.Equal(6, Cfg.GetUniqueDic<WarsTipsCfg>(CfgType.WarsTips).Count);
        Assert.Equal("Keep your bow to the waves.", Cfg.GetFromUniqueDic<WarsTipsCfg>(CfgType.WarsTips, 6).Descr);
    }

    [Fact]
    public void TheBadWordFilterReplacesAListedWordAndPassesACleanOne()
    {
        Boot.Start();
        Boot.ToTitle();

        // BadWorldsFilter returns false when it replaced something, with one asterisk per letter:
        // "Shit" becomes "****".
        Assert.False(GamePlayUtility.BadWorldsFilter("Shitty Sailor", out string replaced));
        Assert.Equal("****ty Sailor", replaced);
        Assert.True(GamePlayUtility.BadWorldsFilter("Iron Wolf", out string clean));
        Assert.Equal("Iron Wolf", clean);
    }
}
