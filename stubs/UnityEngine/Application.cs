// Stand-in for UnityEngine.Application (Unity engine): paths under the host's data folder, platform settings, Quit.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The folder that stands for the device's storage (set by the host).</summary>
        public static string DataFolder = Path.Combine(Environment.CurrentDirectory, "PlayerData");

        /// <summary>As on a device: it exists, four folders below the storage root (the game keeps its own files there, NFLDataMgr).</summary>
        public static string persistentDataPath { get { return Directory.CreateDirectory(Path.Combine(DataFolder, "Android", "data", "com.navalwars", "files")).FullName; } }
        public static string temporaryCachePath { get { return Path.Combine(DataFolder, "cache"); } }
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string loadedLevelName { get { return Host.Player.ActiveScene; } }
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        /// <summary>URLs the game asked the system to open (no browser here).</summary>
        public static readonly System.Collections.Generic.List<string> OpenedUrls = new System.Collections.Generic.List<string>();

        public static void OpenURL(string url) { OpenedUrls.Add(url); Debug.Log("OpenURL " + url); }
        public static void Quit()
        {
            if (Host.Player.QuitRequested) return;
            Host.Player.SendToAll("OnApplicationQuit");
            PlayerPrefs.Save();
            Host.Player.QuitRequested = true;
        }
    }
}
