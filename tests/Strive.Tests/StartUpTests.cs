/*
 * These tests drive the start-up sequence through the Game harness: Start boots a scene, Run
 * executes commands such as frame advances, taps or messages and returns the logged output, and
 * assertions read widget text or active flags afterwards. Together they cover the path from the
 * logo and intro movie to character select, the screen-size refusal, and the licence-check panel.
 */
using UnityEngine;
using Xunit;

public class StartUpTests
{
    [Fact]
    public void LogosAndIntroMovieLeadToTheCharacterSelectScene()
    {
        Game.Start();
        // Run returns everything logged by its commands, so the final "level" command prints the
        // loaded scene name last, and the output ends with that name and a newline.
        string output = Game.Run("frames 400", "level");
        Assert.Contains("PlayMovie Intro.mp4", output);
        Assert.EndsWith(Global.CharacterSceneName + "\n", output);
        Assert.Equal("Choose Your Hero", Game.Text("UICharacterSelect/TitelText"));
    }

    [Fact]
    public void SupportedScreenHidesTheErrorAndShowsOneLogoAtATime()
    {
        Game.Start();
        Game.Run("frames 10");
        Assert.True(Game.Get<SpriteText>("Movies/m_errorInfo").IsHidden());
        Assert.True(Host.Find("UIGameLogo/m_soundLogo").active);
        Assert.False(Host.Find("UIGameLogo/m_blackLogo").active);
        Assert.False(Host.Find("Verizon_Checking").active);
    }

    [Fact]
    public void UnsupportedScreenShowsTheErrorStopsAndQuitsOnATapAfterASecond()
    {
        // A 480 by 320 screen is the failing size. A tap after 5 frames is ignored and the state
        // stays CHECK_DEVICE. A tap only quits after 30 more frames, and the scene never changes.
        Game.Start(480, 320);
        string output = Game.Run("frames 5", "tap 10 10");
        Assert.Equal("Sorry, the screen of this device is not supported. Tap to quit.", Game.Text("Movies/m_errorInfo"));
        Assert.DoesNotContain("Application.Quit", output);
        Assert.Equal(Movies.GameLogoState.CHECK_DEVICE, Movies.m_state);
        Assert.Contains("Application.Quit", Game.Run("frames 30", "tap 10 10"));
        Assert.Equal(Host.FirstSceneName, Application.loadedLevelName);
    }

    [Fact]
    public void FailedLicenceShowsTheFailureAndCloseButtonAndOnlyATestCanPassIt()
    {
        Game.Start();
        Game.Run("frames 5");
        // A licence result sent through a Run "send" command is refused, so the checks below use a
        // direct SendMessage on the listener object instead.
        Assert.Contains("refused", Game.Run("send NativeCodeListener VerizonCheckLicense 1"));
        Host.Find("NativeCodeListener").SendMessage("VerizonCheckLicense", "0");
        Assert.Equal("CHECK LICENSE FAILED", Game.Text("Verizon_Checking/Text"));
        Assert.True(Host.Find("Verizon_Checking/Button").active);
        Assert.False(Host.Find("Verizon_Checking/CheckingCircle").active);
        // A failed result ("0") leaves the game in the first scene even after a frame. A later "1"
        // loads character select on the next frame.
        Game.Run("frames 1");
        Assert.Equal(Host.FirstSceneName, Application.loadedLevelName);

        Host.Find("NativeCodeListener").SendMessage("VerizonCheckLicense", "1");
        Game.Run("frames 1");
        Assert.Equal(Global.CharacterSceneName, Application.loadedLevelName);
    }
}
