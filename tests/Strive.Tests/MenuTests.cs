/*
 * Tests for the character select menu, which has built both characters and the Gunner's,
 * Exploder's and locked profiles after 400 frames. The tests check profile text, price colours,
 * the idle and release animation loop, and tap handling. They also cover three ways the Exploder
 * gets unlocked: paying 50 gems, a purchase dialog that VerizonWrapper always answers as unpaid,
 * and the Gunner reaching the unlock wave.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    const string Menu = "UICharacterSelect/";

    static Actor Character(Global.CharIndex type)
    {
        // List.Find gives null when no character of that type was created, and the following
        // GetComponent call then throws a NullReferenceException.
        return LevelInfo.Active.m_currentCharObjects.Find(c => c.GetComponent<Actor>().m_characterType == type).GetComponent<Actor>();
    }

    [Fact]
    public void MenuOpensWithBothCharactersAndTheProfiles()
    {
        Game.Start();
        string output = Game.Run("frames 400");
        Assert.True(LevelInfo.m_createDone);
        Assert.Equal(2, LevelInfo.Active.m_currentCharObjects.Count);
        Assert.Single(Character(Global.CharIndex.Explode).gameObject.GetComponents<CharacterAi>());
        Assert.Equal("Gunner", Game.Text(Menu + "m_ProfileUnlockGunPerfab/NameText"));
        Assert.Equal("Level: 1", Game.Text(Menu + "m_ProfileUnlockGunPerfab/LevelText"));
        Assert.Equal("0:0:0", Game.Text(Menu + "m_ProfileUnlockGunPerfab/TimeNumberText"));
        Assert.Equal("Wave: 0", Game.Text(Menu + "m_ProfileUnlockGunPerfab/WaveText"));
        Assert.Equal("50", Game.Text(Menu + "m_ProfileLockedPerfab/BuyNumberText"));
        Assert.False(Host.Find(Menu + "m_ProfileUnlockExploadPerfab").active);
        Assert.Null(Host.Find("m_BeginBgPerfab(Clone)"));
        Assert.Contains("GameCenter report achievements", output);
    }

    [Fact]
    public void ProfilesShowPlayTimeLevelAndThePriceColourByGems()
    {
        Game.Start();
        // 3725 seconds is 1 hour, 2 minutes and 5 seconds, which the profile shows unpadded as
        // 1:2:5.
        DataCache.CurrentPlayerInfo.m_playTime[(int)Global.CharIndex.Gunner] = 3725;
        DataCache.CurrentPlayerInfo.m_characterLevel[(int)Global.CharIndex.Gunner] = 3;
        Game.Run("frames 400");
        Assert.Equal("1:2:5", Game.Text(Menu + "m_ProfileUnlockGunPerfab/TimeNumberText"));
        Assert.Equal("Level: 3", Game.Text(Menu + "m_ProfileUnlockGunPerfab/LevelText"));
        // With no gems the 50-gem price shows red. After 50 gems are added, ChangeLanguageCh
        // refreshes the menu texts and the price turns white.
        Assert.Equal(UIShop.MenuColorRed, Game.Get<SpriteText>(Menu + "m_ProfileLockedPerfab/BuyNumberText").Color);
        Assert.Equal(Color.red, Game.Get<SpriteText>(Menu + "m_buyExploadButton/MoneyNumText").Color);
        DataCache.CurrentPlayerInfo.AddSilicon(50);
        Game.Run("send UICharacterSelect ChangeLanguageCh");
        Assert.Equal(UIShop.MenuColorWhite, Game.Get<SpriteText>(Menu + "m_ProfileLockedPerfab/BuyNumberText").Color);
    }

    [Fact]
    public void CharactersLoopIdleThenRelease()
    {
        Game.ToMenu();
        Animation gunner = Character(Global.CharIndex.Gunner).gameObject.animation;
        bool idle = false, release = false, idleAgain = false;
        // Each of the 200 steps checks first and then runs one frame. The flags chain, so
        // idleAgain is set only after idle, then release, then idle again have been seen in that
        // order.
        for (int i = 0; i < 200; ++i, Game.Run("frames 1"))
        {
            idleAgain |= release && gunner.IsPlaying(Global.Animation_Idle);
            release |= idle && gunner.IsPlaying(Global.Animation_Release2);
            idle |= gunner.IsPlaying(Global.Animation_Idle);
        }
        Assert.True(idleAgain);
    }

    [Fact]
    public void TapLeftOnFirstPlayEquipsTheUnlockedSkillsAndLoadsTheFirstWave()
    {
        Game.ToMenu();
        Game.Run("tap 200 300", "frames 2");
        Assert.Equal(Global.FisrtWaveSceneName, Application.loadedLevelName);
        // On first play, tapping the Gunner equips both of its unlocked skills in this order and
        // clears the first-play flag.
        Assert.Equal(new[] { "Skill_Gunner_Shield", "Skill_Gunner_AirStrike" }, DataCache.CurrentPlayerInfo.m_equippedSkill[(int)Global.CharIndex.Gunner]);
        Assert.False(DataCache.CurrentPlayerInfo.IsFirstToGame());
    }

    [Fact]
    public void TapsChooseByHalfAboveTheButtonsAndALockedExploderIsBoughtInstead()
    {
        Game.ToMenu();
        DataCache.CurrentPlayerInfo.SetFirstToGame(false);
        // A tap at y 100 selects nothing. A tap on the right while the Exploder is locked and gems
        // are short leaves the menu as it was. With 50 gems the same tap buys the Exploder, and
        // the next one picks it and loads the shop.
        Game.Run("tap 200 100", "tap 700 300");
        Assert.Equal(Global.CharacterSceneName, Application.loadedLevelName);
        DataCache.CurrentPlayerInfo.AddSilicon(50);
        Game.Run("tap 700 300");
        Assert.True(DataCache.CurrentPlayerInfo.IsCanSelectExpload());
        Game.Run("tap 700 300");
        Assert.Equal(Global.ShopSceneName, Application.loadedLevelName);
        Assert.Equal(Global.CharIndex.Explode, UICharacterSelect.SelectCharacterType);
    }

    [Fact]
    public void BuyingTheExploderTakesFiftyGemsAndShowsItsProfile()
    {
        Game.ToMenu();
        // 49 gems are one short of the 50-gem price, so nothing is bought. Adding 11 makes 60, and
        // the purchase leaves 60 - 50 = 10.
        DataCache.CurrentPlayerInfo.AddSilicon(49);
        Game.Run("send UICharacterSelect BuyExploader");
        Assert.False(DataCache.CurrentPlayerInfo.IsCanSelectExpload());
        DataCache.CurrentPlayerInfo.AddSilicon(11);
        string output = Game.Run("send UICharacterSelect BuyExploader");
        Assert.Equal(10, DataCache.CurrentPlayerInfo.GetRealSilicon());
        Assert.True(DataCache.CurrentPlayerInfo.IsCanSelectExpload());
        Assert.Equal("Exploder", Game.Text(Menu + "m_ProfileUnlockExploadPerfab/NameText"));
        // Buying removes the locked profile and the buy button outright, whereas the unlock-wave
        // route below only deactivates the button.
        Assert.Null(Host.Find(Menu + "m_ProfileLockedPerfab"));
        Assert.Null(Host.Find(Menu + "m_buyExploadButton"));
        Assert.Contains("Flurry event SpendGems UnlockExploder=50", output);
    }

    [Fact]
    public void PurchaseDialogAsksVerizonWhichAnswersUnpaidAndLiftsTheLock()
    {
        Game.ToMenu();
        Game.Run("send UICharacterSelect ShowExploaderPurchaseConfirm");
        Assert.Equal("Unlock the Exploder now?", Game.Text(Menu + "m_purchaseConfirmGameSubmenu/BG/Text"));
        Assert.Equal(Global.UIFG_Layer, UIManager.instance.m_specialCheckLayer);
        // The confirm dialog limits input to the UIFG layer. This tap, which starts play on a
        // first launch, is therefore ignored and the scene stays.
        Game.Run("tap 200 300");
        Assert.Equal(Global.CharacterSceneName, Application.loadedLevelName);
        // VerizonWrapper answers unpaid, so the lock stays, the layer limit returns to -1 and the
        // dialog closes.
        string output = Game.Run("send UICharacterSelect BuyExploaderProcess");
        Assert.Contains("Verizon purchase HARD_1: unpaid", output);
        Assert.False(DataCache.CurrentPlayerInfo.IsCanSelectExpload());
        Assert.Equal(-1, UIManager.instance.m_specialCheckLayer);
        Assert.False(UICharacterSelect.Active.m_isInPurchaseConfirm);
    }

    [Fact]
    public void GunnerReachingTheUnlockWaveFreesTheExploder()
    {
        Game.Start();
        // Setting the Gunner's wave to the unlock level before the menu builds frees the Exploder
        // at no cost, and its buy button exists but is inactive.
        DataCache.CurrentPlayerInfo.m_waveLevel[(int)Global.CharIndex.Gunner] = Global.EXPLODE_UNLOCK_LEVEL;
        Game.Run("frames 400");
        Assert.True(DataCache.CurrentPlayerInfo.IsCanSelectExpload());
        Assert.Equal("Exploder", Game.Text(Menu + "m_ProfileUnlockExploadPerfab/NameText"));
        Assert.False(Host.Find(Menu + "m_buyExploadButton").active);
    }
}
