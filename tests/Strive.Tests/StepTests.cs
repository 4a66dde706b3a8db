/*
 * These tests walk the shop's panel groups by sending NextGroup, ReturnGroup and start messages to
 * UIShop, then read shop.NextState, panel active flags and the loaded scene. Game.ToShop returns a
 * shop with a default player. Other tests first change DataCache.CurrentPlayerInfo or static flags
 * before loading or stepping, and the extra steps that appear depend on that player data. Because
 * the player info, UILoading.GAME_MODE and Cheat flags are static, each test sets what it needs
 * before the steps it checks.
 */
using UnityEngine;
using Xunit;

public class StepTests
{
    const string Shop = "UIShop/";

    [Fact]
    public void NextAndReturnWalkShopSkillMapAndIntoTheGame()
    {
        UIShop shop = Game.ToShop();
        Game.Run("send UIShop NextGroup");
        Assert.Equal(UIShop.PanelGroupState.GROUP_SHOP_TO_SKILL, shop.NextState);
        Assert.True(Host.Find(Shop + "m_SkillPanel").active);
        Assert.False(Host.Find(Shop + "m_ShopPanel").active);
        // Moving from the shop to the skill panel also slides the displayed character to its end
        // position.
        Assert.Equal(shop.m_selectCharacterEndPos.x, shop.m_selectCharacter.transform.position.x);
        Game.Run("send UIShop NextGroup");
        Assert.Equal(UIShop.PanelGroupState.GROUP_SKILL_TO_MAP, shop.NextState);
        Assert.True(Host.Find(Shop + "m_MapPanel").active);
        Assert.False(Host.Find(Shop + "m_SkillPanel").active);

        // Two returns undo the two steps, from map to skill and then from skill to shop, and the
        // character slides back to its start position.
        Game.Run("send UIShop ReturnGroup", "send UIShop ReturnGroup");
        Assert.Equal(UIShop.PanelGroupState.GROUP_SHOP, shop.NextState);
        Assert.True(Host.Find(Shop + "m_ShopPanel").active);
        Assert.Equal(shop.m_selectCharacterStarPos.x, shop.m_selectCharacter.transform.position.x);

        // With default player data, the third Next from the shop leaves the map panel and loads
        // the first wave scene directly.
        Game.Run("send UIShop NextGroup", "send UIShop NextGroup", "send UIShop NextGroup");
        Assert.Equal("Wave1", Application.loadedLevelName);
    }

    [Fact]
    public void ReturnAtTheShopAsksFirstThenGoesBackToTheMenu()
    {
        Game.ToShop();
        Game.Run("send UIShop ReturnGroup");
        Assert.Equal("Return to the main menu?", Game.Text(Shop + "m_goToMainMenuConfirm/BG/Text"));
        // The first return only opens a confirm dialog, so the scene stays the shop until
        // ReturnToMainMenu is sent.
        Assert.Equal(Global.ShopSceneName, Application.loadedLevelName);
        Game.Run("send UIShop ReturnToMainMenu");
        Assert.Equal(Global.CharacterSceneName, Application.loadedLevelName);
    }

    [Fact]
    public void UnlockedTurretsAddTheTurretStepBeforeStarting()
    {
        Game.Start();
        // The wave level is raised before the shop loads, so the shop builds its steps with the
        // turret step between map and start. The third Next then stops on that panel instead of
        // loading a level.
        DataCache.CurrentPlayerInfo.m_waveLevel[(int)Global.CharIndex.Gunner] = Global.FACILITIES_UNLOCK_LEVEL;
        Game.Run("load " + Global.ShopSceneName, "frames 1", "send UIShop NextGroup", "send UIShop NextGroup", "send UIShop NextGroup");
        UIShop shop = UIShop.Active;
        Assert.Equal(UIShop.PanelGroupState.GROUP_MAP_TO_EQUIP_TURRET, shop.NextState);
        Assert.True(Host.Find(Shop + "m_EquipTurretPanel").active);
        Assert.True(Host.Find(Shop + "startGroupButton").active);
        Assert.False(Host.Find(Shop + "nextGroupButton").active);
        Assert.Equal("Start", Game.Text(Shop + "startGroupButton/Text"));

        // Going back from the turret step to the map swaps the start button back to the next
        // button.
        Game.Run("send UIShop ReturnGroup");
        Assert.True(Host.Find(Shop + "m_MapPanel").active);
        Assert.False(Host.Find(Shop + "startGroupButton").active);
        Assert.True(Host.Find(Shop + "nextGroupButton").active);

        Game.Run("send UIShop NextGroup", "send UIShop PressStartButton");
        Assert.Equal("Wave6", Application.loadedLevelName);
    }

    [Fact]
    public void DifficultyShowsTitleBotsScoresAndStars()
    {
        UIShop shop = Game.ToShop();
        // These values sit at index 2 and are the ones shown once difficulty button 3 (Hard) is
        // chosen, so the test proves that mapping.
        DataCache.CurrentPlayerInfo.m_endlessHighScore[2] = 120;
        DataCache.CurrentPlayerInfo.m_endlessHighestWave[2] = 9;
        // Selecting the second map turns the third Next into a difficulty-select step instead of a
        // direct start.
        shop.m_MapSelectState = UIShop.MapSelectState.MULTI_MAP_1;
        Game.Run("send UIShop NextGroup", "send UIShop NextGroup", "send UIShop NextGroup");
        Assert.Equal(UIShop.PanelGroupState.GROUP_MAP_TO_SINGLE_SELECT_DIFFICUTY, shop.NextState);
        Assert.Equal("Easy", Game.Text(Shop + "m_SinglePlayer_Difficulty/Buttons/Text_Difficulty"));
        Game.Run("send UIShop ChangeSingleDiffTo3");
        Assert.Equal("Hard", Game.Text(Shop + "m_SinglePlayer_Difficulty/Buttons/Text_Difficulty"));
        Assert.Equal("Endless mode: survive waves of 50 robots.", Game.Text(Shop + "m_SinglePlayer_Difficulty/Buttons/Text_Description"));
        Assert.Equal("High Score: 120", Game.Text(Shop + "m_SinglePlayer_Difficulty/HighScore/Text_HighScore"));
        Assert.Equal("Best Wave: 9", Game.Text(Shop + "m_SinglePlayer_Difficulty/HighScore/Text_BestWave"));
        Assert.True(Game.Get<UIRadioBtn>(Shop + "m_SinglePlayer_Difficulty/Buttons/Button3").Value);
        Assert.False(Game.Get<UIRadioBtn>(Shop + "m_SinglePlayer_Difficulty/Buttons/Button4").Value);
        Assert.Equal("Start", Game.Text(Shop + "startGroupButton/Text"));
    }

    [Fact]
    public void StartingTheSecondMapClearsTheNewBadgesAndLoadsIt()
    {
        UIShop shop = Game.ToShop();
        // New-skill and new-weapon badges plus a non-single game mode are seeded so that starting
        // can be shown to clear the badges and reset the mode to "Single".
        DataCache.CurrentPlayerInfo.GetNewSkill(Global.CharIndex.Gunner).Add(3);
        DataCache.CurrentPlayerInfo.GetNewWeapon(Global.CharIndex.Gunner).Add("Gunner_A_Laser");
        UILoading.GAME_MODE = "Mulit_Lan";
        shop.m_MapSelectState = UIShop.MapSelectState.MULTI_MAP_1;
        Game.Run("send UIShop NextGroup", "send UIShop NextGroup", "send UIShop NextGroup", "send UIShop PressStartButton");
        Assert.Equal(Global.Scene2LevelName, Application.loadedLevelName);
        Assert.Equal("Single", UILoading.GAME_MODE);
        Assert.Empty(DataCache.CurrentPlayerInfo.GetNewSkill(Global.CharIndex.Gunner));
        Assert.Empty(DataCache.CurrentPlayerInfo.GetNewWeapon(Global.CharIndex.Gunner));
    }

    [Fact]
    public void TheLevelSelectCheatTakesTheGameToTheLevelSelectScene()
    {
        Game.ToShop();
        // The cheat flag is static, so the finally block clears it even if a step throws.
        // Otherwise later tests would also be routed to level select.
        Cheat.IsCanSelectLevel = true;
        try
        {
            Game.Run("send UIShop NextGroup", "send UIShop NextGroup", "send UIShop NextGroup");
        }
        finally
        {
            Cheat.IsCanSelectLevel = false;
        }
        Assert.Equal(Global.LevelSelectSceneName, Application.loadedLevelName);
    }
}
