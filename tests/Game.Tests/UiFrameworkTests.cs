/*
 * Checks the shared UI layer rather than a game feature: the loading screen between scenes,
 * MessageBox queuing and callbacks, the waiting box's timeout, the ErrorMessage toast and the quit
 * prompt on Escape. Each fact boots the client with Boot.Start and advances frames itself, so
 * timeouts and fades are given as frame counts.
 */
using UnityEngine;
using UnityEngine.Host;
using UnityEngine.UI;
using Xunit;

// The scene change with its loading screen, the game's boxes and toasts, and quitting.
public class UiFrameworkTests
{
    static string TextAt(string path) { return ScreenPrinter.Find(path).GetComponent<Text>().text; }
    /// <summary>
    /// Full path to the message box's content text, used to read whichever box is on screen.
    /// </summary>
    const string Content = "MessageBox/m_RootObj/m_ScaleTrans/m_ContentTrans/m_ContentText";

    [Fact]
    public void AChangeOfSceneShowsTheLoadingScreenUntilTheTargetSceneIsUp()
    {
        Boot.Start();
        // The tips OK button on the load panel must be tapped before the Loading scene starts.
        Boot.Until(() => Boot.Shown("LoadPanel/m_TipsRoot/m_TipsOKBtn"));
        Boot.Click("LoadPanel/m_TipsRoot/m_TipsOKBtn");
        Boot.Until(() => Player.ActiveScene == "Loading");
        Player.Frame();
        // The tip shown must equal the description of one of the WarsTips config entries.
        string tip = LoadingScene._ins.promptText.text;
        Assert.Contains(Singleton<NorneDor.CfgMgr>.Instance.GetUniqueDic<NorneDor.WarsTipsCfg>(NorneDor.CfgType.WarsTips).Values, t => t.Descr == tip);

        Boot.Until(() => Player.ActiveScene == "TitleWars");
        // TitleWars is already active while the loading screen is still shown; only later is
        // LoadingScene._ins null and the change-scene panel gone.
        Assert.True(Boot.Shown("LoadingScene"));
        Boot.Until(() => LoadingScene._ins == null && !Boot.Shown("ChangeScenePanel(Clone)"));
    }

    [Fact]
    public void ABoxRunsTheCallbackOfTheButtonTappedAndTheNextBoxFollows()
    {
        Boot.Start();
        string tapped = "";
        // Two boxes are shown in a row, and the second waits until the first closes, so the
        // first's text is on screen first.
        MessageBox.Show(new MessageBoxInfo { contentStr = "Sell the ship?", isShowCancel = true, okDelegate = () => { tapped += "ok"; return true; }, cancelDelegate = () => { tapped += "cancel"; return true; } });
        Singleton<CommonFunc>.Instance.ShowMsgBox("Ship sold.");
        Player.Frames(5);
        Assert.Equal("Sell the ship?", TextAt(Content));
        Boot.Click("m_CancelBtn");
        // Cancel runs only the cancel delegate, and the queued box then shows.
        Assert.Equal("cancel", tapped);
        Assert.Equal("Ship sold.", TextAt(Content));
        Boot.Click("m_OkBtn");
        Assert.False(Boot.Shown(Content));
    }

    [Fact]
    public void AnInputBoxHandsOnTheTextAndStaysOpenWhileItsCallbackRefuses()
    {
        Boot.Start();
        string name = null;
        MessageBox.Show(new MessageBoxInfo { isShowInput = true, isShowContent = false, inputTipsStr = "Name your ship",
            okDelegate = () => { name = MessageBox.GetInputStr(); return name.Length > 2; } });
        Player.Frames(5);
        Boot.Type("m_InputField", "Al");
        Boot.Click("m_OkBtn");
        Assert.True(Boot.Shown("m_InputField"));
        Boot.Type("m_InputField", "Albion");
        Boot.Click("m_OkBtn");
        Assert.Equal("Albion", name);
        Assert.False(Boot.Shown("m_InputField"));
    }

    [Fact]
    public void AWaitingBoxClosesOnItsAnswerOrTimesOut()
    {
        Boot.Start();
        Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.Login);
        Player.Frames(5);
        // The waiting box shows string 501 until GotoNext for the same type closes it.
        Assert.Equal(Wars_Values.stringsDic[501], TextAt(Content));
        MessageBox.GotoNext(MessageBoxType.Login);
        Player.Frames(5);
        Assert.False(Boot.Shown(Content));

        Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.Login);
        // Left unanswered for 11 * 30 frames, the box shows string 2168 instead.
        Player.Frames(11 * 30);
        Assert.Equal(Wars_Values.stringsDic[2168], TextAt(Content));
    }

    [Fact]
    public void AToastShowsItsTextAndFades()
    {
        Boot.Start();
        MonoSingleton<ErrorMessage>.Instance.SetErrorMsg("Not enough gold.");
        Player.Frames(2);
        Text toast = MonoSingleton<ErrorMessage>.Instance.MessageList[0];
        Assert.Equal("Not enough gold.", toast.text);
        Assert.True(toast.gameObject.activeInHierarchy);
        // After 5 * 30 frames the toast is inactive.
        Player.Frames(5 * 30);
        Assert.False(toast.gameObject.activeInHierarchy);
    }

    [Fact]
    public void EscapeInTheMenuAsksBeforeQuitting()
    {
        Boot.Start();
        Boot.ToTitle();
        Boot.Register("captain9", "secret9");
        // Escape is held for one frame and then released, as one press. Cancel hides the exit
        // panel without a quit request, while confirm requests one.
        Devices.PressKey(KeyCode.Escape);
        Player.Frame();
        Devices.ReleaseKey(KeyCode.Escape);
        Boot.Click("MessageBox/m_ExitGameObj/m_CancelExitBtn");
        Assert.False(Boot.Shown("m_ExitGameObj"));
        Assert.False(Player.QuitRequested);

        Devices.PressKey(KeyCode.Escape);
        Player.Frame();
        Devices.ReleaseKey(KeyCode.Escape);
        Boot.Click("MessageBox/m_ExitGameObj/m_ConfirmExitBtn");
        Assert.True(Player.QuitRequested);
    }
}
