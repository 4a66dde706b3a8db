/*
 * Checks the character-select menu's options, language, about, quit and more-games panels by
 * sending messages to UICharacterSelect and reading back text, visibility, screen placement and
 * saved player settings. Tests that change a global flag restore it in a finally block so later
 * tests see the default. Scrolling and tap behaviour are checked by advancing a set number of
 * frames between commands.
 */
using UnityEngine;
using Xunit;

public class OptionsTests
{
    /// <summary>
    /// Path prefixes for the character menu, its options submenu and the about submenu inside the
    /// about scroll list.
    /// </summary>
    const string Menu = "UICharacterSelect/";
    const string Options = Menu + "m_OperationSubmenu/";
    const string About = Menu + "m_AboutScollList/m_AboutSubmenu/";

    [Fact]
    public void OptionsShowMusicAndTheBuildsLanguagesAndToggleTheMusic()
    {
        Game.ToMenu();
        Transform group = Host.Find(Options + "LanuageButtonGroup").transform;
        foreach (string language in new[] { "EN", "CH", "KR", "TU", "AR", "TW" })
            group.FindChild(language);
        // Turning this language flag off before the options menu opens hides the TU button. The
        // flag is restored in finally so the change does not outlive this test.
        Global.m_HaveLanguageTu = false;
        try
        {
            Game.Run("send UICharacterSelect ShowOperation");
        }
        finally
        {
            Global.m_HaveLanguageTu = true;
        }
        // The options menu hides the profile panel and opens with music on and English selected;
        // the EN and AR buttons sit at x = -150 and 150.
        Assert.False(Host.Find(Menu + "m_ProfileUnlockGunPerfab").active);
        Assert.Equal("Music: On", Game.Text(Options + "MusicText"));
        Assert.Equal("Language", Game.Text(Options + "LanguageText"));
        Assert.Equal(-150, Game.Get<EZScreenPlacement>(Options + "LanuageButtonGroup/EN").screenPos.x);
        Assert.Equal(150, Game.Get<EZScreenPlacement>(Options + "LanuageButtonGroup/AR").screenPos.x);
        Assert.False(Host.Find(Options + "LanuageButtonGroup/TU").active);
        Assert.False(Game.Get<PackedSprite>(Options + "LanuageButtonGroup/EN/SelectActive").IsHidden());
        Assert.True(Game.Get<PackedSprite>(Options + "LanuageButtonGroup/CH/SelectActive").IsHidden());

        // Toggling music mutes the audio listener, relabels the text to Off and clears the music
        // radio button.
        Game.Run("send UICharacterSelect ChangeMusic");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("Music: Off", Game.Text(Options + "MusicText"));
        Assert.False(Game.Get<UIRadioBtn>(Options + "MusicButton").Value);

        Game.Run("send UICharacterSelect HideOperation");
        Assert.False(Host.Find(Menu + "m_OperationSubmenu").active);
        Assert.True(Host.Find(Menu + "m_ProfileUnlockGunPerfab").active);
    }

    [Fact]
    public void ChangingTheLanguageSavesItAndReadsTheMenuAgain()
    {
        Game.ToMenu();
        // Switching to Chinese sets the menu language type and saves the matching index in the
        // player data. It then reloads every visible text: the title, the profile name, the
        // options label and the credits title match the Chinese table entries.
        Game.Run("send UICharacterSelect ChangeLanguageCh");
        Assert.Equal(TextDataEnum.CHINESE, UICharacterSelect.LanguageType);
        Assert.Equal((int)Global.LanguageIndex.ChineseHs, DataCache.CurrentPlayerInfo.GetLanguage());
        Assert.Equal("选择你的英雄", Game.Text(Menu + "TitelText"));
        Assert.Equal(DataTables.GetTextDataByID(92, TextDataEnum.CHINESE), Game.Text(Menu + "m_ProfileUnlockGunPerfab/NameText"));
        Assert.Equal(DataTables.GetTextDataByID(102, TextDataEnum.CHINESE), Game.Text(Options + "LanguageText"));
        Assert.Equal(DataTables.GetTextDataByID(105, TextDataEnum.CHINESE), Game.Text(About + "Credits/CreditsTitle"));
    }

    [Fact]
    public void ArabicShowsThePlayTimeBackwards()
    {
        Game.Start();
        // 3725 splits as 1 × 3600 + 2 × 60 + 5, so Arabic shows those three parts in reverse order
        // as 5:2:1. The 400 frames let the menu finish starting before the language changes.
        DataCache.CurrentPlayerInfo.m_playTime[(int)Global.CharIndex.Gunner] = 3725;
        Game.Run("frames 400", "send UICharacterSelect ChangeLanguageAr");
        Assert.Equal("5:2:1", Game.Text(Menu + "m_ProfileUnlockGunPerfab/TimeNumberText"));
    }

    [Fact]
    public void AboutFillsTheCreditsAndScrollsThemUpToTheirEnd()
    {
        Game.ToMenu();
        Game.Run("send UICharacterSelect ShowAbout");
        // Opening About fills the about and credits texts. It hides the translation credit in
        // English, the menu title and the Gunner character.
        Assert.Equal("Strive: hold the line against endless waves of robots with the Gunner and the Exploder. Version 1.0", Game.Text(About + "AboutManger/AboutText"));
        Assert.Equal("Strive", Game.Text(About + "AboutManger/AboutTitle"));
        Assert.Equal("Iris Novak", Game.Text(About + "Credits/SoundName"));
        Assert.Equal("Special Thanks", Game.Text(About + "SpecialThanks/SpecialThanksTitle"));
        Assert.Equal("Thank you for playing!\n \n \n", Game.Text(About + "ThankPlayer"));
        Assert.False(Host.Find(About + "Credits/Translation").active);
        Assert.False(Host.Find(Menu + "TitelText").active);
        Assert.False(Host.Find("Gunner").active);

        EZScreenPlacement about = Game.Get<EZScreenPlacement>(Menu + "m_AboutScollList/m_AboutSubmenu");
        // After 5 frames the credits have moved up to y = 10. After 30 more they stop at 26, their
        // end, instead of continuing at that pace.
        Game.Run("frames 5");
        Assert.Equal(10, about.screenPos.y);
        Game.Run("frames 30");
        Assert.Equal(26, about.screenPos.y);

        // Closing About hides the submenu and brings back the title and the Gunner.
        Game.Run("send UICharacterSelect HideAbout");
        Assert.False(Host.Find(Menu + "m_AboutScollList/m_AboutSubmenu").active);
        Assert.True(Host.Find(Menu + "TitelText").active);
        Assert.True(Host.Find("Gunner").active);
    }

    [Fact]
    public void ATapStopsTheCreditsAndSelectsNoCharacter()
    {
        Game.ToMenu();
        DataCache.CurrentPlayerInfo.SetFirstToGame(false);
        // The tap 2 frames in halts the scroll: after 5 more frames the position is 6, short of
        // the end at 26. The tap also leaves the character scene loaded.
        Game.Run("send UICharacterSelect ShowAbout", "frames 2", "tap 200 300", "frames 5");
        Assert.Equal(6, Game.Get<EZScreenPlacement>(Menu + "m_AboutScollList/m_AboutSubmenu").screenPos.y);
        Assert.Equal(Global.CharacterSceneName, Application.loadedLevelName);
    }

    [Fact]
    public void ArabicKeepsTheTranslationCredits()
    {
        Game.ToMenu();
        Host.Find(Menu + "m_AboutScollList/m_AboutSubmenu").transform.FindChild("Credits/Translation");
        // With Arabic selected, opening About keeps the translation credit visible.
        Game.Run("send UICharacterSelect ChangeLanguageAr", "send UICharacterSelect ShowAbout");
        Assert.True(Host.Find(About + "Credits/Translation").active);
    }

    [Fact]
    public void EscapeAsksToQuitAndLocksTheCharactersUntilCancelled()
    {
        Game.ToMenu();
        DataCache.CurrentPlayerInfo.SetFirstToGame(false);
        // Escape opens the quit dialog and sets the special check layer to the foreground UI
        // layer. While it is set, a tap on the screen does not leave the character scene.
        Game.Run("key Escape");
        Assert.Equal("Quit the game?", Game.Text(Menu + "m_quieGameSubmenu/BG/Text"));
        Assert.Equal(Global.UIFG_Layer, UIManager.instance.m_specialCheckLayer);
        Game.Run("tap 200 300");
        Assert.Equal(Global.CharacterSceneName, Application.loadedLevelName);
        // Cancelling closes the dialog and resets the layer to -1, so the same tap now loads the
        // shop scene.
        Game.Run("send UICharacterSelect QuitGameCancell");
        Assert.False(Host.Find(Menu + "m_quieGameSubmenu").active);
        Assert.Equal(-1, UIManager.instance.m_specialCheckLayer);
        Game.Run("tap 200 300");
        Assert.Equal(Global.ShopSceneName, Application.loadedLevelName);
    }

    [Fact]
    public void MoreGamesOpensTheCarriersPage()
    {
        Game.ToMenu();
        // The more-games button prints a billing request instead of opening a page here.
        Assert.Contains("CmBilling more games", Game.Run("send UICharacterSelect ShowMoreGames"));
    }
}
