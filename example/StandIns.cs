// The stand-in servers on 127.0.0.1, started as the example and the tests start them: the web server, whose CDN serves the bundles
// made from the data under Resources/ (Cfg, Data, Logic, Sound), and the first scene's settings pointed at it.
using System.IO;
using GameServer;
using UnityEngine;

public static class StandIns
{
    public static WebServer Web;

    public static void Start()
    {
        Stop();
        Web = new WebServer();
        foreach (string bundle in new[] { "Cfg", "Data", "Logic", "Sound" })
            Web.Bundles[bundle.ToLowerInvariant()] = WebServer.Zip(Path.Combine(Resources.Folder, bundle));
        Scenes.WebUrl = Web.Url;
    }

    public static void Stop()
    {
        Web?.Dispose();
        Web = null;
    }
}
