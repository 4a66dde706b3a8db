/*
 * Checks how the shop fills the Gunner's skill slots and turret positions and how it moves the
 * slot selection. Equipped reads the saved skill list, and the tests compare it with slot labels,
 * highlight sprites and the shop's selected-index fields after each message.
 */
using UnityEngine;
using Xunit;

public class SkillTests
{
    const string Skills = "UIShop/m_SkillPanel/";
    const string Turrets = "UIShop/m_EquipTurretPanel/";

    /// <summary>
    /// Returns the Gunner's saved skills in slot order; an empty slot does not appear in the list.
    /// </summary>
    static string[] Equipped()
    {
        return DataCache.CurrentPlayerInfo.m_equippedSkill[(int)Global.CharIndex.Gunner].ToArray();
    }

    [Fact]
    public void SkillsGoIntoTheSelectedSlotAndMoveOnUpToTheLockedLastSlot()
    {
        UIShop shop = Game.ToShop();
        // Equipping into slot 0 fills it and moves the selection to slot 1. Slot 2 stays locked.
        Game.Run("send UIShop SelectEquipSkillPos 0", "send UIShop EquipSkill Skill_Gunner_Shield");
        Assert.Equal(1, shop.m_CurSelectSkillIndex);
        Assert.Equal("Energy Shield", Game.Text(Skills + "SkillSlot0/Text"));
        Assert.False(Game.Get<PackedSprite>(Skills + "SkillSlot1/SelectActive").IsHidden());
        Assert.True(Game.Get<PackedSprite>(Skills + "SkillSlot0/SelectActive").IsHidden());
        Assert.False(Game.Get<PackedSprite>(Skills + "SkillSlot2/Lock").IsHidden());

        // With slot 2 locked the selection stays on slot 1, so Repair replaces AirStrike there.
        Game.Run("send UIShop EquipSkill Skill_Gunner_AirStrike", "send UIShop EquipSkill Skill_Gunner_Repair");
        Assert.Equal(new[] { "Skill_Gunner_Shield", "Skill_Gunner_Repair" }, Equipped());
        Assert.Equal("Repair Kit", Game.Text(Skills + "SkillSlot1/Text"));

        // Cancelling slot 0 removes Shield and Repair is the only saved skill left. Slot 1's label
        // is emptied and the selection stays at 1.
        Game.Run("send UIShop CancelEquipSkill 0");
        Assert.Equal(new[] { "Skill_Gunner_Repair" }, Equipped());
        Assert.Equal(1, shop.m_CurSelectSkillIndex);
        Assert.Equal(string.Empty, Game.Text(Skills + "SkillSlot1/Text"));
    }

    [Fact]
    public void AnUnlockedLastSlotTakesAThirdSkill()
    {
        Game.ToShop();
        // With the last slot unlocked, the selection moves on to slot 2, so three skills fit and
        // the lock sprite is hidden.
        DataCache.CurrentPlayerInfo.m_skillSlotUnlock[(int)Global.CharIndex.Gunner] = true;
        Game.Run("send UIShop SelectEquipSkillPos 0", "send UIShop EquipSkill Skill_Gunner_Shield",
            "send UIShop EquipSkill Skill_Gunner_AirStrike", "send UIShop EquipSkill Skill_Gunner_Repair");
        Assert.Equal(new[] { "Skill_Gunner_Shield", "Skill_Gunner_AirStrike", "Skill_Gunner_Repair" }, Equipped());
        Assert.True(Game.Get<PackedSprite>(Skills + "SkillSlot2/Lock").IsHidden());
    }

    [Fact]
    public void TurretsArePlacedInTheSelectedSlotThroughThePicker()
    {
        UIShop shop = Game.ToShop();
        // Selecting a position opens the turret picker and highlights that position.
        Game.Run("send UIShop SelectFacilitiesPos 1");
        Assert.Equal(1, shop.m_CurSelectFacilitiesIndex);
        Assert.True(Host.Find("UIShop/m_SM_EquipFacilities").active);
        Assert.False(Game.Get<PackedSprite>(Turrets + "FacilitiesPos1/SelectActive").IsHidden());

        // Turret type 2 is stored at position 1, with -1 marking empty positions. The slot is
        // labelled Laser Turret and the picker closes.
        Game.Run("send UIShop EquipFacilities 2");
        Assert.Equal(new[] { -1, 2, -1 }, DataCache.CurrentPlayerInfo.m_facilitiesPosType[(int)Global.CharIndex.Gunner]);
        Assert.Equal("Laser Turret", Game.Text(Turrets + "FacilitiesPos1/Text"));
        Assert.False(Host.Find("UIShop/m_SM_EquipFacilities").active);
    }

    [Fact]
    public void CancellingTheActiveTurretSlotPicksTheFirstEmptyOne()
    {
        UIShop shop = Game.ToShop();
        Game.Run("send UIShop SelectFacilitiesPos 2", "send UIShop EquipFacilities 0", "send UIShop SelectFacilitiesPos 1", "send UIShop EquipFacilities 1");
        // Position 2 is not the selected one (the last selection was 1), so cancelling it only
        // clears its label and the selection stays at 1.
        Game.Run("send UIShop CancelFacilities 2");
        Assert.Equal(1, shop.m_CurSelectFacilitiesIndex);
        Assert.Equal(string.Empty, Game.Text(Turrets + "FacilitiesPos2/Text"));
        // Position 1 is the selected one, so cancelling it moves the selection to the first empty
        // position, 0, and leaves every position empty.
        Game.Run("send UIShop CancelFacilities 1");
        Assert.Equal(0, shop.m_CurSelectFacilitiesIndex);
        Assert.Equal(new[] { -1, -1, -1 }, DataCache.CurrentPlayerInfo.m_facilitiesPosType[(int)Global.CharIndex.Gunner]);
    }
}
