/*
 * Signs a player in through the title screen, naming the player at login, then checks how answers
 * from the server reach the game. The four cases are a handler updating player data before
 * EventClass listeners run on the main thread, an error code shown with its text from the error
 * table, a cut connection that logs in again without leaving the menu, and the day's turn
 * refreshing daily data.
 */
using System;
using System.Threading;
using MsgClass;
using UnityEngine.Host;
using UnityEngine.UI;
using Xunit;

// The network between the game and its server, through NetManager, SocketClientProxy and ServerEventMgr.
public class NetworkTests
{
    static void SignedIn(string account)
    {
        Boot.Start();
        // NameAtLogin makes the server ask for a name right after registering, so the wait ends in
        // the Menu scene at NameSet progress.
        StandIns.Game.NameAtLogin = true;
        Boot.ToTitle();
        Boot.Register(account, "secret", false);
        Boot.Until(() => Boot.Shown("m_InputField"));
        Player.Frames(50);
        Boot.Type("m_InputField", account);
        Boot.Click("m_OkBtn");
        Boot.Until(() => Player.ActiveScene == "Menu" && Wars_Values.p_data.progress == (int)WarsProgress.NameSet);
    }

    [Fact]
    public void AnAnswerReachesItsHandlerOnTheMainThreadAndThenTheListeners()
    {
        SignedIn("net1");
        StandIns.Game.FindAccount(Wars_Values.p_data.id).NormalMoney = 12345;
        int listenerThread = -1;
        // The listener records the thread it runs on, and that thread is later compared with the
        // test's own thread.
        DelegateSessionData listener = sd => listenerThread = Thread.CurrentThread.ManagedThreadId;
        EventClass.AddListener(SToCEventCode.GetPlayerWarsInfo, listener);

        NetManager.Send(new Req_GetPlayerWarsInfo(), CToSEventCode.S_GetPlayerWarsInfo);
        Boot.Until(() => listenerThread != -1);
        EventClass.RemoveListener(SToCEventCode.GetPlayerWarsInfo, listener);

        // Money set on the server account shows up in p_moneyN, so the answer's handler ran before
        // the listener.
        Assert.Equal(12345, Wars_Values.p_data.p_moneyN);
        Assert.Equal(Thread.CurrentThread.ManagedThreadId, listenerThread);
    }

    [Fact]
    public void AnErrorAnswerShowsItsTextFromTheErrorTable()
    {
        SignedIn("net2");
        // A new player's dock 3 holds no ship, so the server answers with an error code that the
        // game shows in a message box.
        NetManager.Send(new Req_ChangeShip { dockID = 3 }, CToSEventCode.S_ChangeShip);
        Boot.Until(() => Boot.Shown("MessageBox/m_RootObj/m_ScaleTrans/m_ContentTrans/m_ContentText"));

        const int code = -103004; // ErrPlayerDockHasNoShip, the 4th after ErrShipBaseCode
        string text = Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.CommonErrCodeCfg>(NorneDor.CfgType.CommonErrCode, code).Value;
        Assert.Equal(text, ScreenPrinter.Find("m_ContentText").GetComponent<Text>().text);
    }

    [Fact]
    public void ACutConnectionIsRecoveredAndThePlayerStaysSignedIn()
    {
        SignedIn("net3");
        GameServer.Account account = StandIns.Game.FindAccount(Wars_Values.p_data.id);
        int logins = 0;
        DelegateSessionData listener = sd => logins++;
        EventClass.AddListener(SToCEventCode.Login, listener);
        // Closing every session on the server cuts the connection; the client reconnects and logs
        // in again, which the listener counts once.
        StandIns.Game.CloseSessions();
        Boot.Until(() => logins == 1);
        EventClass.RemoveListener(SToCEventCode.Login, listener);

        Player.Frames(30);
        Assert.Equal("Menu", Player.ActiveScene);
        NetManager.Send(new Req_GetPlayerWarsInfo(), CToSEventCode.S_GetPlayerWarsInfo);
        // The new money value arriving shows that requests still reach the server after the
        // reconnect.
        account.NormalMoney = 777;
        Boot.Until(() => Wars_Values.p_data.p_moneyN == 777);
    }

    [Fact]
    public void TheDaysTurnRefreshesTheDailyData()
    {
        SignedIn("net4");
        int buyData = 0;
        DelegateSessionData listener = sd => buyData++;
        EventClass.AddListener((SToCEventCode)MyCmd.ANS_GET_PRODUCTBUYDATA, listener);
        UIManager.ins.GetCompByName<GameStorePanel>("GameStorePanel").gameObject.SetActive(true); // the store is open
        Wars_Values.p_data.DrawInfoDic[1] = new PlayerDrawInfo { drawType = 1, lastFreeDrawTime = GameServer.Account.Now() - 60 };
        // ClockOffset puts the server clock 5 seconds before the next midnight, and
        // RequestServerTime brings the client to that time.
        GameServer.Account.ClockOffset = (int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds - 5;
        MonoSingleton<TimeSystem>.Instance.RequestServerTime();
        NetManager.Send(new Req_GetProductBuyData(), CToSEventCode.GetProductBuyData);
        Boot.Until(() => buyData == 1);

        // Within 8 * 30 frames midnight passes: the draw's free time is already reset to -1 while
        // buy data has not yet been asked for again, and within 10 * 30 more frames it has been.
        Player.Frames(8 * 30);
        Assert.Equal(1, buyData);
        Assert.Equal(-1, Wars_Values.p_data.DrawInfoDic[1].lastFreeDrawTime);
        Player.Frames(10 * 30);
        EventClass.RemoveListener((SToCEventCode)MyCmd.ANS_GET_PRODUCTBUYDATA, listener);
        Assert.True(buyData > 1);
    }
}
