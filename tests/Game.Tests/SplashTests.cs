/*
 * Starts the game fresh and checks that the first scene holds for 60 frames, then that the logo
 * scene opens within 200 frames with the loader present.
 */
using UnityEngine.Host;
using Xunit;

public class SplashTests
{
    [Fact]
    public void TheSplashFadesTheLogoAndOpensTheLoader()
    {
        Boot.Start();
        Player.Frames(60);
        Assert.Equal(Scenes.First, Player.ActiveScene);
        Assert.True(Player.FramesUntil(() => Player.ActiveScene == "Logo", 200));
        Assert.NotNull(LoadPanel.ins);
    }
}
