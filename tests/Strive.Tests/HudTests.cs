/*
 * Tests for the in-level HUD. Each test starts the Gunner in Wave2 with the shield skill equipped,
 * sends messages to NativeCodeListener or UIGameManager, and checks the time scale, spawned skill
 * clones, the weapon in hand, the joystick speed or the revive hp.
 */
using UnityEngine;
using Xunit;

public class HudTests
{
    /// <summary>
    /// The shield is equipped before the level loads, so UseSkill 0 finds it. One frame lets the
    /// level create its characters, and the first of them is returned.
    /// </summary>
    static Actor StartLevel()
    {
        Game.Start();
        DataCache.CurrentPlayerInfo.AddEquippedSkill(Global.CharIndex.Gunner, "Skill_Gunner_Shield");
        Game.Run("load Wave2", "frames 1");
        return LevelInfo.Active.m_currentCharObjects[0].GetComponent<Actor>();
    }

    [Fact]
    public void PauseAndResumeTheGame()
    {
        StartLevel();
        Game.Run("send NativeCodeListener PauseGame");
        Assert.Equal(0, Time.timeScale);
        Game.Run("send NativeCodeListener UnPauseGame");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ASkillComesIntoPlayAtTheCharacterForItsDuration()
    {
        Actor actor = StartLevel();
        // Moving the actor away from the origin first lets the check below show that the skill
        // clone spawns at the actor, at x 5.
        actor.transform.position = new Vector3(5, 0, 0);
        Game.Run("send NativeCodeListener UseSkill 1");
        Assert.Null(Host.Find("Skill_Gunner_Shield(Clone)"));
        Game.Run("send NativeCodeListener UseSkill 0");
        GameObject skill = Host.Find("Skill_Gunner_Shield(Clone)");
        Assert.Equal(5, skill.transform.position.x);
        // After 151 more frames the shield's duration has run out and its clone has been
        // destroyed.
        Game.Run("frames 151");
        Assert.Null(Host.Find("Skill_Gunner_Shield(Clone)"));
    }

    [Fact]
    public void ChangeEquipSwapsTheWeaponInHand()
    {
        Actor actor = StartLevel();
        Assert.Equal("Gunner_A_Rifle", actor.m_equipNames[(int)Actor.EquipEnum.Weapon]);
        Game.Run("send NativeCodeListener ChangeEquip");
        Assert.Equal("Gunner_B_Shotgun", actor.m_equipNames[(int)Actor.EquipEnum.Weapon]);
        Assert.Equal("Gunner_B_Shotgun", DataCache.CurrentPlayerInfo.GetCurrentWeapon(Global.CharIndex.Gunner));
    }

    [Fact]
    public void SpeedIsTakenWhileTheJoystickIsEnabledAndAMalformedOneIsLogged()
    {
        StartLevel();
        // The speed arrives as "x|y". A value that does not split into two parts, such as "3", is
        // only logged and leaves the speed as it was.
        Game.Run("send NativeCodeListener SetSpeed 0.5|-1");
        Assert.Equal(0.5f, UserControlPlay.m_speedJoystick.x);
        Assert.Equal(-1, UserControlPlay.m_speedJoystick.y);
        Assert.Contains("arrSpeed.Length!=2", Game.Run("send NativeCodeListener SetSpeed 3"));
        // Speed sent while the game is paused is ignored, so x keeps its earlier 0.5.
        Game.Run("send NativeCodeListener PauseGame", "send NativeCodeListener SetSpeed 1|1");
        Assert.Equal(0.5f, UserControlPlay.m_speedJoystick.x);
    }

    [Fact]
    public void JoystickButtonsRunTheHudsActionsByName()
    {
        Actor actor = StartLevel();
        Game.Run("send NativeCodeListener JoyStickPressButton Pause");
        Assert.Equal(0, Time.timeScale);
        // The button names map to HUD actions: Resume undoes Pause, ChangeWeapon swaps in the
        // shotgun, and Skill1 spawns the shield, as the checks below show.
        Game.Run("send NativeCodeListener JoyStickPressButton Resume", "send NativeCodeListener JoyStickPressButton ChangeWeapon",
            "send NativeCodeListener JoyStickPressButton Skill1", "send NativeCodeListener JoyStickPressButton Jump");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Gunner_B_Shotgun", actor.m_equipNames[(int)Actor.EquipEnum.Weapon]);
        Assert.NotNull(Host.Find("Skill_Gunner_Shield(Clone)"));
    }

    [Fact]
    public void PaidReviveRestoresFullHpAndResumes()
    {
        Actor actor = StartLevel();
        // Before the actor is dead and the game paused, a revive message is refused. After that, a
        // failed purchase changes nothing, and only a successful one restores 300 hp and time
        // scale 1.
        Assert.Contains("refused", Game.Run("send UIGameManager ReviveBuySuccess true"));
        Game.Run("send NativeCodeListener PauseGame");
        actor.m_hp = 0;
        UIGameManager.Active.ReviveBuySuccess(false);
        Assert.Equal(0, actor.m_hp);
        Assert.Equal(0, Time.timeScale);
        UIGameManager.Active.ReviveBuySuccess(true);
        Assert.Equal(300, actor.m_hp);
        Assert.Equal(1, Time.timeScale);
    }
}
