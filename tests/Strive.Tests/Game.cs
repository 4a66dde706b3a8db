/*
 * Test helpers that reset the static game state an earlier test may have left behind, then start
 * the Host and drive it. The reset covers player data, language, character, movie flags, volume,
 * time scale, network, the special input layer, the server list and the rate-app action. The
 * helpers run the Host's text commands while capturing console output, and find scene objects by
 * path. The assembly attribute makes xunit run the tests one at a time, because all of this state
 * is static and shared.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the program as its start does: a fresh launch, then commands.
static class Game
{
    public static void Start(int width = 960, int height = 640, RuntimePlatform platform = RuntimePlatform.Android)
    {
        DataCache.CurrentPlayerInfo = new PlayerInfo();
        UICharacterSelect.LanguageType = TextDataEnum.ENGLISH;
        UICharacterSelect.SelectCharacterType = Global.CharIndex.Gunner;
        Movies.isPlayed = false;
        Movies.isErrorDivece = false;
        AudioListener.volume = 1;
        Time.timeScale = 1;
        Network.Disconnect();
        MasterServer.UnregisterHost();
        UIManager.instance.UnSetSpecialCheckLayer();
        Global.ServerInfoList.Clear();
        RateApp.m_action = RateApp.RateAppAction.Enter_Store;
        Host.Start(width, height, platform);
    }

    // Runs the commands; returns what the program printed.
    public static string Run(params string[] commands)
    {
        return Capture(() =>
        {
            foreach (string command in commands)
                Host.Run(command);
        });
    }

    /// <summary>
    /// Console output is redirected only while the action runs. The finally block restores the
    /// previous writer even if the action throws, so a failing test does not leave later output
    /// swallowed.
    /// </summary>
    public static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static void ToMenu()
    {
        Start();
        Run("frames 400");
    }

    public static UIShop ToShop()
    {
        Start();
        Run("load " + Global.ShopSceneName, "frames 2");
        return UIShop.Active;
    }

    public static T Get<T>(string path) where T : Component { return Host.Find(path).GetComponent<T>(); }
    public static string Text(string path) { return Get<SpriteText>(path).Text; }
}
