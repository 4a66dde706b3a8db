using UnityEngine;
using Xunit;

public class StartUpTests
{
    [Fact]
    public void LogosAndIntroMovieLeadToTheCharacterSelectScene()
    {
        Game.Start();
        string output = Game.Run("frames 400", "level");
        Assert.Contains("PlayMovie Intro.mp4", output);
        Assert.EndsWith(Global.CharacterSceneName + "\n", output);
        Assert.Equal("Choose Your Hero", Game.Text("UICharacterSelect/TitelText"));
    }
}
