// The stand-in servers on 127.0.0.1, started as the example and the tests start them: the game server, and the web server whose login
// lists it and whose CDN serves the bundles made from the data under Resources/ (tables, data, sound and art); the first scene's settings
// point at the web server (or at the one GAME_WEB_URL names).
using System.IO;
using GameServer;
using UnityEngine;

public static class StandIns
{
    public static WebServer Web;
    public static GameServer.GameServer Game;

    public static void Start()
    {
        Stop();
        // GAME_WEB_URL (the web server of an example still running): this start joins its servers rather than starting its own.
        string url = System.Environment.GetEnvironmentVariable("GAME_WEB_URL");
        if (!string.IsNullOrEmpty(url))
        {
            Scenes.WebUrl = url;
            return;
        }
        Game = new GameServer.GameServer();
        Game.GiftCodes["NAVY2017"] = 200;
        Account.ClockOffset = 0;
        Web = new WebServer();
        Web.EmailBound = id => Game.Update(id, a => a.BindEmail());
        Web.Servers.Add(new WebServer.Server { ServerID = 1007, Port = Game.Start(), ServerName = "Pacific" });
        foreach (string bundle in new[] { "Cfg", "Data", "Logic", "Sound", "Conditions", "Skybox", "Objects", "Icons", "Included", "Effects" })
            Web.Bundles[bundle.ToLowerInvariant()] = WebServer.Zip(Path.Combine(Resources.Folder, bundle));
        Scenes.WebUrl = Web.Url;
    }

    public static void Stop()
    {
        Web?.Dispose();
        Game?.Stop();
        Web = null;
        Game = null;
    }
}
