// The start of the game: the host plays the Unity player's part. It builds the first scene, runs frames and reads
// commands from standard input (README lists them).
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Host;

static class Program
{
    static int Main(string[] args)
    {
        Application.DataFolder = Path.GetFullPath(args.Length > 0 ? args[0] : "PlayerData");
        Scenes.NeedTutorial = args.Length > 1 && args[1] == "tutorial";
        Player.SleepPerFrameMs = 2;
        StandIns.Start();
        if (StandIns.Web != null) Console.WriteLine("# GAME_WEB_URL=" + StandIns.Web.Url + " (a second example started with it joins these servers)");
        Player.SceneBuilder = Scenes.Build;
        Placeholder.Parts = Scenes.Parts;
        Player.LoadScene(Scenes.First);
        string line;
        while (!Player.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            try { Run(words); }
            catch (Exception e) { Console.WriteLine("! " + e.Message); }
        }
        Application.Quit();
        StandIns.Stop();
        return 0;
    }

    // A finger drawn across the open screen (not on the UI) from its centre by (dx, dy) pixels, a frame for each touch phase.
    static void Drag(float dx, float dy)
    {
        Vector2 a = new Vector2(Screen.width / 2f, Screen.height / 2f), b = a + new Vector2(dx, dy);
        foreach (Touch t in new[] { new Touch { phase = TouchPhase.Began, position = a }, new Touch { phase = TouchPhase.Moved, position = b, deltaPosition = b - a },
            new Touch { phase = TouchPhase.Ended, position = b } }) { Devices.SetTouches(t); Player.Frame(); }
        Devices.SetTouches();
    }

    // A finger drawn across the object at path through points ("x,y": pixels from its middle): put down at the first and moved to each of the
    // others a frame apiece, and held there until release; the object the finger was put down on gets its drag as Unity's EventSystem sends it.
    static void Swipe(string path, string points)
    {
        Vector2[] at = points.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split(',')).Select(p => new Vector2(float.Parse(p[0]), float.Parse(p[1]))).ToArray();
        if (!Pointer.Press(ScreenPrinter.Find(path), at[0])) { Console.WriteLine("! the finger did not land on " + path); return; }
        foreach (Vector2 p in at.Skip(1)) { Player.Frame(); Pointer.Move(p); }
        Player.Frame();
    }

    static void Run(string[] w)
    {
        switch (w[0])
        {
            case "frames": Player.Frames(int.Parse(w[1])); break;
            case "click": if (!Pointer.Click(ScreenPrinter.Find(w[1]))) Console.WriteLine("! the tap did not land on " + w[1]); break;
            case "press": if (!Pointer.Press(ScreenPrinter.Find(w[1]))) Console.WriteLine("! the finger did not land on " + w[1]); break;
            case "release": Pointer.Release(); break;
            case "type": Pointer.Type(ScreenPrinter.Find(w[1]), w.Length > 2 ? w[2] : ""); break;
            case "key": Devices.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); Player.Frame(); Devices.ReleaseKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
            case "drag": Drag(float.Parse(w[1]), float.Parse(w[2])); break;
            case "swipe": Swipe(w[1], w[2]); break;
            case "screen": ScreenPrinter.Print(Console.Out); break;
            case "quit": Application.Quit(); break;
            default: Console.WriteLine("! commands: frames N, click PATH, press PATH, release, type PATH TEXT, key NAME, drag DX DY, swipe PATH X,Y X,Y..., screen, quit"); break;
        }
    }
}
