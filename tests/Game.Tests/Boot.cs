using System.IO;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does: a fresh player, its own data folder, the first scene.</summary>
static class Boot
{
    public static void Start()
    {
        Player.Reset();
        Application.DataFolder = Directory.CreateTempSubdirectory("game-test-").FullName;
        Player.SceneBuilder = Scenes.Build;
        Player.LoadScene(Scenes.First);
    }
}
