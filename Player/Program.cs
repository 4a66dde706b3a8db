/*
 * Drives the game from text commands read on standard input, one command per line. Main reads the
 * screen size and platform from its arguments. Host.Start then resets the scene and loads the
 * first level, and each later line goes to Host.Run until input ends or a command or the game asks
 * to quit. Commands can advance fixed 1/30-second frames, hold simulated mouse or key input for
 * single frames, send messages to objects found by slash paths, and print the visible texts. Build
 * chooses which components each loaded level gets.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

// The engine host's part: the screen, the platform, the scene table, the frames and the input, driven by commands.
public static class Host
{
    /// <summary>
    /// Build compares each loaded level against this name, and Start loads it first.
    /// </summary>
    public const string FirstSceneName = "GameLogo";
    /// <summary>
    /// Each simulated frame advances the scene by this fixed step, so 30 frames make one second of
    /// game time however fast the host runs.
    /// </summary>
    public const float FrameTime = 1f / 30;

    // Purchase and licence results come only from the store stand-ins, or from a test.
    static readonly Regex s_refused = new Regex(@"^(BuySuccess|BuyFailure|Buy\w*Reslut\w*|BuyWiItemCancell|EarnGem\w*|VerizonCheckLicense|BuyIapItem|ReviveBuySuccess)$");

    /// <summary>
    /// Resets before loading: it destroys every object left from a previous run, sets the screen
    /// size and platform that game code reads, and clears the quit flag so Frames and Run work
    /// again. m_builder is assigned before Scene.Load so the builder is in place when the first
    /// level loads.
    /// </summary>
    public static void Start(int width, int height, RuntimePlatform platform)
    {
        foreach (GameObject go in Scene.Objects)
            UnityEngine.Object.Destroy(go);
        Screen.width = width;
        Screen.height = height;
        Application.platform = platform;
        Application.m_quit = false;
        Scene.m_builder = Build;
        Scene.Load(FirstSceneName);
    }

    /// <summary>
    /// Chooses components by scene name. The logo, character-select and shop scenes each get their
    /// own set. Every other name, waves and maps included, gets LevelInfo, the HUD and a RateApp
    /// given a new RateAppMenu object's transform.
    /// </summary>
    static void Build(string level)
    {
        if (level == FirstSceneName)
        {
            Scene.Place("Movies", typeof(Movies));
            Scene.Place("UIGameLogo", typeof(UIGameLogo));
            Scene.Place("NativeCodeListener", typeof(NativeCodeListener));
        }
        else if (level == Global.CharacterSceneName)
        {
            Scene.Place("UICharacterSelect", typeof(UICharacterSelect));
            Scene.Place("LevelInfo", typeof(LevelInfo));
        }
        else if (level == Global.ShopSceneName)
        {
            Scene.Place("UIShop", typeof(UIShop));
            Scene.Place("LevelInfo", typeof(LevelInfo));
            Scene.Place("NetworkLevelLoad", typeof(NetworkLevelLoad));
        }
        else
        {
            Scene.Place("LevelInfo", typeof(LevelInfo));
            Scene.Place("UIGameManager", typeof(UIGameManager));
            Scene.Place("RateApp", typeof(RateApp), new GameObject("RateAppMenu").transform);
        }
    }

    /// <summary>
    /// Stops early once the game sets the quit flag, so "frames 100" after a quit runs no more
    /// ticks.
    /// </summary>
    public static void Frames(int n)
    {
        for (int i = 0; i < n && !Application.m_quit; ++i)
            Scene.Tick(FrameTime);
    }

    /// <summary>
    /// Resolves a path such as UIShop/BG/Text. The first step must name a root object, and each
    /// later step takes the first child with that name. A root whose path breaks off is skipped,
    /// and the next root of the same name is tried. Returns null when none matches; Send reports
    /// that, and the type command turns it into a caught error.
    /// </summary>
    public static GameObject Find(string path)
    {
        string[] steps = path.Split('/');
        foreach (GameObject go in Scene.Objects)
        {
            if (go.transform.parent != null || go.name != steps[0])
                continue;
            Transform t = go.transform;
            for (int i = 1; t != null && i < steps.Length; ++i)
            {
                Transform next = null;
                for (int j = 0; j < t.GetChildCount() && next == null; ++j)
                    if (t.GetChild(j).name == steps[i])
                        next = t.GetChild(j);
                t = next;
            }
            if (t != null)
                return t.gameObject;
        }
        return null;
    }

    public static string PathOf(GameObject go)
    {
        // Builds the slash path that Find reads, from the root down. When sibling names repeat,
        // Find may return a different object for the same path.
        return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
    }

    // Each active object's visible text, as path: text.
    public static List<string> ScreenTexts()
    {
        // Only active objects whose texts are neither hidden nor empty count. Newlines become a
        // literal backslash-n so each text prints as one output line.
        List<string> lines = new List<string>();
        foreach (GameObject go in Scene.Objects)
            foreach (SpriteText text in go.GetComponents<SpriteText>())
                if (go.active && !text.IsHidden() && text.Text != string.Empty)
                    lines.Add(PathOf(go) + ": " + text.Text.Replace("\n", "\\n"));
        return lines;
    }

    // Runs one command; false when the program is to end.
    public static bool Run(string line)
    {
        // Splitting on spaces with empty entries removed lets a command carry extra spaces; a
        // blank line does nothing and keeps the loop running.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return true;
        // Any failure inside a command, such as a missing argument, a number that does not parse
        // or a path Find cannot resolve, is printed as an error and the session goes on.
        try
        {
            switch (words[0])
            {
                case "frames":
                    Frames(int.Parse(words[1]));
                    break;
                case "send":
                    Send(words[1], words[2], words[3..]);
                    break;
                // A tap takes two frames: the button is down for one frame at the given position,
                // then up for the next. Both flags are cleared afterwards so later frames see no
                // input.
                case "tap":
                    Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                    Input.m_mouseDown = true;
                    Frames(1);
                    Input.m_mouseDown = false;
                    Input.m_mouseUp = true;
                    Frames(1);
                    Input.m_mouseUp = false;
                    break;
                // The key counts as both held and newly pressed for exactly one frame, then is
                // removed from both sets.
                case "key":
                    KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1]);
                    Input.m_keys.Add(key);
                    Input.m_keysDown.Add(key);
                    Frames(1);
                    Input.m_keys.Remove(key);
                    Input.m_keysDown.Remove(key);
                    break;
                case "type":
                    // The typed text is everything after the path on the trimmed line, so it may
                    // contain spaces.
                    Find(words[1]).GetComponent<UITextField>().Type(line.Trim().Substring(line.Trim().IndexOf(words[1]) + words[1].Length).Trim());
                    break;
                case "screen":
                    foreach (string text in ScreenTexts())
                        Console.WriteLine(text);
                    break;
                case "level":
                    Console.WriteLine(Application.loadedLevelName);
                    break;
                case "load":
                    Scene.Load(words[1]);
                    break;
                case "connect":
                    Network.AddPeer();
                    break;
                // Ends the session at once, without running further frames.
                case "quit":
                    return false;
                default:
                    Console.WriteLine("unknown command " + words[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.Message);
        }
        // A command can also end the session indirectly: the result is false whenever the game has
        // set the quit flag.
        return !Application.m_quit;
    }

    /// <summary>
    /// The refused check comes first, so a store-only message is rejected even when the path does
    /// not exist. The arguments travel as one object array of strings, and a false result from
    /// SendMessage is reported as no such method at that path.
    /// </summary>
    static void Send(string path, string method, string[] args)
    {
        GameObject go = Find(path);
        if (s_refused.IsMatch(method))
            Console.WriteLine("refused: " + method + " comes only from the store");
        else if (go == null)
            Console.WriteLine("no object " + path);
        else if (!go.SendMessage(method, (object[])args))
            Console.WriteLine("no method " + method + " at " + path);
    }
}

public static class Program
{
    /// <summary>
    /// Options come in pairs, e.g. "--screen 1024x768 --platform Android". A trailing option
    /// without a value is ignored, as is any unknown pair. Without options the screen is 960x640 on
    /// Android.
    /// </summary>
    public static void Main(string[] args)
    {
        int width = 960, height = 640;
        RuntimePlatform platform = RuntimePlatform.Android;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--screen")
            {
                string[] size = args[i + 1].Split('x');
                width = int.Parse(size[0]);
                height = int.Parse(size[1]);
            }
            else if (args[i] == "--platform")
                platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[i + 1]);
        }
        Host.Start(width, height, platform);
        string line;
        // Reads commands until standard input ends or Run returns false.
        while ((line = Console.ReadLine()) != null && Host.Run(line))
        {
        }
    }
}
