using System;
using System.Collections.Generic;
using System.IO;
using MsgClass;
using BindingFlags = System.Reflection.BindingFlags;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does: the stand-in servers, a fresh player with its own data folder, the first scene.</summary>
static class Boot
{
    /// <param name="device">Runs on the new device before the game starts (saved settings, Scenes.NeedTutorial).</param>
    public static void Start(Action device = null)
    {
        Player.Reset();
        Application.DataFolder = Directory.CreateTempSubdirectory("game-test-").FullName;
        Player.SleepPerFrameMs = 2;
        StandIns.Start();
        GameServer.Account.ClockOffset = (int)(DateTime.Today.AddHours(12) - DateTime.Now).TotalSeconds;   // the servers' clock at midday: no test runs across a day's turn
        Scenes.NeedTutorial = false;
        device?.Invoke();
        Launch();
    }

    /// <summary>Starts the game again on the same device.</summary>
    public static void Launch()
    {
        Player.Reset();
        NewProgram();
        Player.SceneBuilder = Scenes.Build;
        Placeholder.Parts = Scenes.Parts;
        Player.LoadScene(Scenes.First);
    }

    // What a new start of the program gives back (its statics outlive the objects here): no connection left open nor its answers queued,
    // no message box or marquee line queued, Unity's singletons not quitting (MonoSingleton marks itself so when destroyed, as the old objects are ended), Unity IAP not set up,
    // the tutorial's local fire (its skirmish sets it) off, the saved data read again from this device's file.
    static void NewProgram()
    {
        typeof(Singleton<NFLDataMgr>).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        NFLSceneManager.singleScene = false;
        NetManager.Disconnect();
        typeof(NetManager).GetField("_socket", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);   // its listeners with it
        foreach (string iap in new[] { "m_StoreController", "m_StoreExtensionProvider" })
            typeof(Purchaser).GetField(iap, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        foreach (var queue in new[] { (typeof(MessageBox), "m_BoxInfoList"), (typeof(MessageBox), "m_BoxInfoTimerDic"), (typeof(Horseracelamp), "MsgListLocal"),
            (typeof(Horseracelamp), "MsgListServer"), (typeof(Horseracelamp), "HorseMsgListClockID"), (typeof(Horseracelamp), "AllClockID"),
            (typeof(NetManager), "_dataList"), (typeof(NetManager), "_connectList") })
        {
            object q = queue.Item1.GetField(queue.Item2, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            q.GetType().GetMethod("Clear").Invoke(q, null);
        }
        foreach (Type t in typeof(MessageBox).Assembly.GetTypes())
            if (t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(MonoSingleton<>))
                t.BaseType.GetField("applicationIsQuitting", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
    }

    public static bool Shown(string path)
    {
        try { return ScreenPrinter.Find(path) != null; }
        catch (ArgumentException) { return false; }
    }

    public static void Click(string path) { Player.Frame(); Assert.True(Pointer.Click(ScreenPrinter.Find(path)), path); Player.Frames(2); }
    public static void Type(string path, string text) { Assert.True(Pointer.Type(ScreenPrinter.Find(path), text), path); }
    public static void Until(Func<bool> done) { Assert.True(Player.FramesUntil(done, 3000)); }

    /// <summary>Through the loader (accepting the bundle download when it is offered) to the title.</summary>
    public static void ToTitle()
    {
        Until(() => Shown("LoadPanel/m_TipsRoot/m_TipsOKBtn") || Player.ActiveScene == "TitleWars");
        if (Player.ActiveScene != "TitleWars") Click("LoadPanel/m_TipsRoot/m_TipsOKBtn");
        Until(() => Shown("StartGamePanel/m_ClickRegionObj") && !Shown("LoadingScene"));
    }

    /// <summary>From the title: a new account registered and the game entered, to the main menu (or only entered).</summary>
    public static void Register(string account, string password, bool toMenu = true)
    {
        Click("m_ClickRegionObj");
        Click("m_GoRegisterBtn");
        Type("m_RegAccountInput", account);
        Type("m_RegPasswordInput", password);
        Click("m_RegisterBtn");
        Until(() => Shown("m_EnterGameBtn"));
        Click("m_EnterGameBtn");
        if (!toMenu) return;
        Until(() => Player.ActiveScene == "Menu");
        Until(() => !Shown("LoadingScene"));
    }

    /// <summary>From the title: the saved account logged in again, to the main menu.</summary>
    public static void Login()
    {
        Click("m_ClickRegionObj");
        Click("m_LoginBtn");
        Until(() => Shown("m_EnterGameBtn"));
        Click("m_EnterGameBtn");
        Until(() => Player.ActiveScene == "Menu" && !Shown("LoadingScene"));
    }

    /// <summary>A new device (device: its settings) and account, to the menu with a name and first ship.</summary>
    public static void Captain(string account, string name, Action device = null)
    {
        Start(device);
        ToTitle();
        Register(account, "secret");
        Until(() => Shown("MessageBox/m_RootObj/m_ScaleTrans/m_InputFieldTrans/m_InputField"));
        Type("m_InputField", name);
        Click("m_OkBtn");
        Until(() => Shown("FirstNationPanel/ConfirmButton") && Wars_Values.p_data.progress == (int)WarsProgress.NameSet);
        Click("FirstNationPanel/ConfirmButton");
        Until(() => Wars_Values.p_data.p_ships[0].shipClass == 0);
    }
}

/// <summary>A second player on its own connection: it sends what the game's panels send and keeps what it is sent.</summary>
sealed class SecondPlayer
{
    public readonly int Id;
    public readonly List<int> Errors = new List<int>();
    readonly SocketClientProxy m_Socket = new SocketClientProxy();
    readonly HashSet<int> m_Sent = new HashSet<int>();

    // Signs in as a new account and hears the world channel, as the game does after its login.
    public SecondPlayer(int id, string name)
    {
        Id = id;
        var login = Hears<Ans_Login>(SToCEventCode.Login);
        m_Socket.ConnectAsync("127.0.0.1", StandIns.Game.Port, s => Send(new Req_Login { playerID = id, playerName = name }, CToSEventCode.S_Login), null);
        Boot.Until(() => login.Count == 1);
        Send(new Req_JoinChatChannel { option = 1 }, CToSEventCode.S_JoinChatChannel);
        Boot.Until(() => Account.MenuChat == 1);    // the join has no answer: heard once the server holds it
    }

    public GameServer.Account Account { get { return StandIns.Game.FindAccount(Id); } }

    public void Send(object message, CToSEventCode cmd)
    {
        if (m_Sent.Add((int)cmd)) m_Socket.AddErrListener((int)cmd, sd => Errors.Add(sd.getData<ErrorMes>().errorCode));
        m_Socket.Send(message, (int)cmd, null, null, null, null);
    }

    // The messages of cmd sent to it from now on.
    public List<T> Hears<T>(SToCEventCode cmd)
    {
        var list = new List<T>();
        m_Socket.AddListener((int)cmd, sd => list.Add(sd.getData<T>()));
        return list;
    }
}
