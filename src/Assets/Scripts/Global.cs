/*
 * Holds the game-wide constants and static settings the other scripts share: character and weapon
 * indexes, scene names, server addresses and ports, unlock levels and animation names. Small
 * helpers load scenes by name. LoadNextLevel turns the selected character's saved wave level into
 * the next wave's scene name. Cheat holds two switches, and FlurryManager passes events on to the
 * analytics agent with its own argument order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StriveEnums
{
}

public class Global
{
    /// <summary>
    /// Used as the index into every per-character array, such as DataCache's catalogues and
    /// PlayerInfo's lists, so Explode is row 0 and Gunner is row 1.
    /// </summary>
    public enum CharIndex
    {
        Explode = 0,
        Gunner = 1,
    }

    /// <summary>
    /// Indexes a character's pair of weapons in PlayerInfo.m_weapon.
    /// </summary>
    public enum WeaponType
    {
        Weapon_1 = 0,
        Weapon_2 = 1,
    }

    // The saved language is a TextDataEnum value.
    public enum LanguageIndex
    {
        /// <summary>
        /// Each member takes its TextDataEnum value, so a language can be cast between the two
        /// enums without a table.
        /// </summary>
        English = (int)TextDataEnum.ENGLISH,
        ChineseHs = (int)TextDataEnum.CHINESE,
        Korean = (int)TextDataEnum.KOREAN,
        Turkey = (int)TextDataEnum.TURKEY,
        Arabic = (int)TextDataEnum.ARABIC,
        ChineseHt = (int)TextDataEnum.CHINESETRA,
    }

    public static string FlurryAndroidUseId = "StriveAndroid";

    public static string CharacterSceneName = "CharacterSelect";
    /// <summary>
    /// Static fields initialise in declaration order, so this copies CharacterSceneName's value.
    /// Declared above it, this field would start as null. Changing either field later does not
    /// affect the other.
    /// </summary>
    public static string LoadSceneName = CharacterSceneName;
    public static string ShopSceneName = "Shop";
    public static string LevelSelectSceneName = "LevelSelect";
    public static string FisrtWaveSceneName = "Wave1";
    public static string Scene2LevelName = "Map2";

    // Multiplayer servers, "name|delay|ip|port|natIp|natPort"; the defaults are this machine.
    public static List<string> ServerInfoList = new List<string>();
    /// <summary>
    /// The master and facilitator servers default to the loopback address.
    /// </summary>
    public static string MasterServerIp = "127.0.0.1";
    public static int MasterServerPort = 23466;
    public static string FacilitatorServerIp = "127.0.0.1";
    public static int FacilitatorServerPort = 50005;
    /// <summary>
    /// The port a hosted game listens on and that a joining client connects to.
    /// </summary>
    public static int ServerPort = 25000;
    public static string RoomPassword = string.Empty;

    public static int MAX_EQUIPPED_SKILL = 3;
    public static int EXPLODE_UNLOCK_LEVEL = 10;
    /// <summary>
    /// The shop compares the character's wave level against this, so turrets unlock from wave level
    /// 5.
    /// </summary>
    public static int FACILITIES_UNLOCK_LEVEL = 5;
    public static int MAX_FACILITIES = 3;
    public static int UIFG_Layer = 9;

    public static string Animation_Idle = "Idle";
    public static string Animation_Release2 = "Release2";
    public static string Animation_Attack = "Attack";
    public static string Animation_Static = "Static";
    public static string Animation_Blink = "Blink";

    public static bool m_HaveLanguageEn = true;
    public static bool m_HaveLanguageCh = true;
    public static bool m_HaveLanguageKo = true;
    public static bool m_HaveLanguageTu = true;
    public static bool m_HaveLanguageAr = true;
    public static bool m_HaveLanguageCht = true;

    public static string GetLocalHourTime()
    {
        // The local clock's hour, 0 to 23, without padding, e.g. "7" at seven in the morning.
        return DateTime.Now.Hour.ToString();
    }

    public static void LoadScene(string sceneName)
    {
        Application.LoadLevel(sceneName);
    }

    // The level of the selected character's next wave.
    public static void LoadNextLevel()
    {
        // A saved wave level of 3 for the selected character gives the scene Wave4, and level 0
        // gives Wave1, the same as FisrtWaveSceneName.
        LoadScene("Wave" + (DataCache.CurrentPlayerInfo.GetWaveLevel((int)UICharacterSelect.SelectCharacterType) + 1));
    }

    public static void LoadScene2Level()
    {
        LoadScene(Scene2LevelName);
    }
}

public class Cheat
{
    public static bool isCheat = false;
    public static bool IsCanSelectLevel = false;
}

public class FlurryManager
{
    public static void LogEventWithPara(string eventName, string value, string paramName)
    {
        // The last two arguments swap places here: the agent receives the parameter name before
        // its value.
        FlurryAgent.Instance.logEvent(eventName, paramName, value);
    }
}
