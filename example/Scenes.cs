// The scenes, as the host builds them: which of the game's scripts each scene's objects carry (MAP §1.1, §1.2),
// and the inspector settings the first scene holds. Scenes and art are not written; the objects are placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Host;

public static class Scenes
{
    public const string First = "Start";

    // "Parent/Name:Script+Script" ("Name" alone: an object carrying the script of that name). Awake runs in this order.
    static readonly Dictionary<string, string[]> s_Objects = new Dictionary<string, string[]>
    {
        [First] = new[] { "GameSetting", "UITween", "UIMask", "ErrorMessage", "SourceManager2", "EventSystem:EventSystem+EventSystemAlive",
            "GameAnalysticsHandler", "AnalyticsHandler", "SDKHandler", "AssetBundleHandler", "MessageBox", "NetMessageBox",
            "NFLMain", "UI:UIManager", "UI/LogoPanelNew" },
        ["Logo"] = new[] { "UI:UIManager", "UI/LoadPanel" },
        ["LogoCopy"] = new[] { "UI:UIManager", "UI/LoadPanel" },
        ["Loading"] = new[] { "LoadingScene" },
        ["TitleWars"] = new[] { "UI:UIManager", "UI/StartGamePanel", "UI/NoticePanelCtrl", "UI/LoginPanel", "UI/LoginPart", "UI/ExitLogin",
            "HideChangeScenePanel" },
        ["Menu"] = new[] { "MenuSceneCondition", "UI:UIManager", "UI/MainMenuPanel", "DelayHideChangeScenePanel" },
    };

    /// <summary>Where the stand-in servers listen; the first scene's settings point at them.</summary>
    public static string WebUrl = "http://127.0.0.1";

    public static void Build(string scene)
    {
        string[] objects;
        if (!s_Objects.TryGetValue(scene, out objects)) { Debug.LogWarning("The host has no objects for scene " + scene); return; }
        var made = new List<GameObject>();
        foreach (string entry in objects)
        {
            string[] parts = entry.Split(':');
            string path = parts[0], name = path.Substring(path.LastIndexOf('/') + 1);
            GameObject go = Placeholder.Make(name, null, false);
            go.SetActive(false);
            foreach (string script in (parts.Length > 1 ? parts[1] : name).Split('+'))
            {
                Type type = Type.GetType(script + ", Assembly-CSharp") ?? Type.GetType("UnityEngine.EventSystems." + script + ", Stubs");
                Placeholder.Fill(go.AddComponent(type));
            }
            if (path.Contains("/")) go.transform.SetParent(made.Find(m => m.name == path.Substring(0, path.LastIndexOf('/'))).transform, false);
            GameSetting setting = go.GetComponent<GameSetting>();
            if (setting != null) Settings(setting);
            made.Add(go);
        }
        foreach (GameObject go in made) go.SetActive(true);
    }

    // The first scene's GameSetting, as its inspector holds it (texts in the order of the Language enum: EN, CH, JP).
    static void Settings(GameSetting s)
    {
        s.LoginWebUrl = WebUrl;
        s.BundleResourceWebUrl = s.BundleResourceWebUrl2 = s.NowUsingCdnUrl = WebUrl + "/cdn/";
        s.IsUseOwnLogin = true;
        s.IsOpenSDK = false;
        s.LoadingTipsText = new[] { "Loading...", "加载中...", "読み込み中..." };
        s.DisConnectTipsText = new[] { "Disconnected from the server.", "与服务器断开连接。", "サーバーとの接続が切れました。" };
        s.CancelText = new[] { "Cancel", "取消", "キャンセル" };
        s.ConfirmText = new[] { "OK", "确定", "OK" };
        s.TryAgainText = new[] { "Try again", "重试", "再試行" };
        s.GameHasNewVersionText = new[] { "A new version must be installed.", "游戏有新版本，请更新。", "新しいバージョンがあります。" };
        s.RecommendUpdateVersionText = new[] { "A new version is out. Update now?", "有新版本，是否更新？", "新しいバージョンがあります。更新しますか？" };
        s.HasLoginNewVersionText = new[] { "The game was updated. Please log in again.", "游戏已更新，请重新登录。", "ゲームが更新されました。" };
        s.UpdateText = new[] { "Update", "更新", "更新" };
        s.ThisUpdateSizeText = new[] { "This update:", "本次更新：", "今回の更新：" };
        s.IsWifiText = new[] { "You are on Wi-Fi.", "当前为WiFi网络。", "Wi-Fi接続中です。" };
        s.IsNotWifiText = new[] { "You are not on Wi-Fi.", "当前非WiFi网络。", "Wi-Fi接続ではありません。" };
        s.UpdateSizeText = new[] { "Size:", "大小：", "サイズ：" };
        s.UpdatingText = new[] { "Updating", "更新中", "更新中" };
        s.CdnChangeTips = new[] { "Download failed. Switch server?", "下载失败，是否切换服务器？", "ダウンロード失敗。サーバーを切り替えますか？" };
        s.Cdn1Text = new[] { "Server 1", "线路1", "サーバー1" };
        s.Cdn2Text = new[] { "Server 2", "线路2", "サーバー2" };
        s.BundleIsEncrypted = false;
    }
}
