/*
 * Each Actor holds a character type, the names worn in its four equipment slots, its HP and an
 * attack cool-down. DressFromProfile fills the slots from the current PlayerInfo and then derives
 * HP from the CharacterData table plus the HP of each worn outfit prefab. ChangeEquip sets one
 * slot and, when asked, writes it back to the profile as Equipped. BaseCharacterAi runs that
 * cool-down down each frame; when it reaches zero, it plays the attack animation and resets the
 * cool-down from the weapon table. A Skill object counts down its duration and then destroys
 * itself.
 */
using UnityEngine;

public class Attribute
{
    public enum AttributeEnum
    {
        MaxHP,
    }
}

public class Actor : MonoBehaviour
{
    public enum EquipEnum
    {
        Weapon = 0,
        Hat = 1,
        Upper = 2,
        Pants = 3,
    }

    public Global.CharIndex m_characterType;
    // What the actor wears, by EquipEnum.
    public string[] m_equipNames = new string[4];
    public float m_hp;
    public float m_attackCoolDown;

    /// <summary>
    /// Loads Resources/Equipment/&lt;name&gt; anew on every call; nothing is cached here.
    /// </summary>
    public static GameObject GetEquipPerfabObject(string name, EquipEnum type, Global.CharIndex ch)
    {
        return Resources.Load("Equipment/" + name) as GameObject;
    }

    public static GameObject GetSkillPerfabObject(string name)
    {
        return Resources.Load("Skill/" + name) as GameObject;
    }

    // Dresses the actor; with save the player's profile keeps it as equipped.
    public void ChangeEquip(string name, EquipEnum type, bool save)
    {
        // The slot index is the enum value, so Weapon 0, Hat 1, Upper 2 and Pants 3 cover the four
        // array entries.
        m_equipNames[(int)type] = name;
        if (!save)
            return;
        // For outfits, type - EquipEnum.Hat turns Hat 1, Upper 2 and Pants 3 into Armor.Category
        // 0, 1 and 2; for example Pants gives 3 - 1 = 2, which is Armor.Category.Pants.
        if (type == EquipEnum.Weapon)
            DataCache.CurrentPlayerInfo.SetWeaponStatus(m_characterType, name, PlayerInfo.EquipmentStatus.Equipped);
        else
            DataCache.CurrentPlayerInfo.SetArmorStatus(m_characterType, (Armor.Category)(type - EquipEnum.Hat), name, PlayerInfo.EquipmentStatus.Equipped);
    }

    // Dresses the actor as the player's profile has it.
    public void DressFromProfile()
    {
        PlayerInfo info = DataCache.CurrentPlayerInfo;
        // save is false because these names already come from the profile.
        ChangeEquip(info.GetCurrentWeapon(m_characterType), EquipEnum.Weapon, false);
        // Armor entry i goes to EquipEnum.Hat + i, so entries 0, 1 and 2 fill Hat, Upper and
        // Pants; PlayerInfo creates three entries per character.
        for (int i = 0; i < info.m_armor[(int)m_characterType].Length; ++i)
            ChangeEquip(info.m_armor[(int)m_characterType][i], EquipEnum.Hat + i, false);
        // HP is set only after every slot is filled, because GetActorAttr reads m_equipNames.
        m_hp = GetActorAttr(Attribute.AttributeEnum.MaxHP);
    }

    public void PreviewAttackCoolDown()
    {
        // At zero, BaseCharacterAi attacks on its next Update.
        m_attackCoolDown = 0;
    }

    // MaxHP: the character level's HP and what the worn outfits add.
    public float GetActorAttr(Attribute.AttributeEnum attr)
    {
        // The base comes from the CharacterData row for the character's current level in the
        // profile; that level starts at 1.
        float hp = DataTables.GetCharacterData(m_characterType, DataCache.CurrentPlayerInfo.GetCharacterLevel((int)m_characterType)).m_hp;
        // Slot 0 (the weapon) is skipped, and null slots add nothing; for example, base 100 with a
        // hat adding 20 and an upper adding 30 gives 150.
        for (EquipEnum e = EquipEnum.Hat; e <= EquipEnum.Pants; ++e)
            if (m_equipNames[(int)e] != null)
                hp += GetEquipPerfabObject(m_equipNames[(int)e], e, m_characterType).GetComponent<Equipment>().m_hp;
        return hp;
    }
}

public class Equipment : MonoBehaviour
{
    public int m_nameTextId;
    public int m_unlockLevel;
    public float m_attackPower;
    public float m_hp;
    public string m_IconName;
    public int m_hardCurrency;
    public int m_softCurrency;

    public int GetHardCurrency() { return m_hardCurrency; }
    public int GetSoftCurrency() { return m_softCurrency; }
}

public class Armor : Equipment
{
    public enum Category
    {
        Hat = 0,
        Upper = 1,
        Pants = 2,
    }
}

// A skill in play: it lasts its duration, then leaves.
public class Skill : MonoBehaviour
{
    public int m_nameTextId;
    public int m_unlockLevel;
    public float m_duration;

    void Update()
    {
        // The count uses scaled frame time; a duration already at or below zero destroys the
        // object on its first Update.
        m_duration -= Time.deltaTime;
        if (m_duration <= 0)
            Destroy(gameObject);
    }
}

public class AnimationManager
{
    public static void PlayAnimation(Transform t, string clip, bool queued = false)
    {
        // PlayQueued starts the clip after the clip that is playing finishes, while Play switches
        // at once; both use the legacy Animation component.
        if (queued)
            t.gameObject.animation.PlayQueued(clip);
        else
            t.gameObject.animation.Play(clip);
    }

    public static bool IsPlaying(Transform t, string clip)
    {
        return t.gameObject.animation.IsPlaying(clip);
    }
}

// Fights on its own: attacks whenever the actor's attack cool-down has run out.
public class BaseCharacterAi : MonoBehaviour
{
    void Update()
    {
        // The cool-down lives on the Actor, so PreviewAttackCoolDown and this loop share it.
        Actor actor = GetComponent<Actor>();
        actor.m_attackCoolDown -= Time.deltaTime;
        if (actor.m_attackCoolDown <= 0)
        {
            AnimationManager.PlayAnimation(transform, Global.Animation_Attack);
            // The slot comes from the name of the weapon in hand: a name with _A_ is slot A, any
            // other is slot B.
            Global.WeaponType slot = PlayerInfo.GetWeaponType(actor.m_equipNames[(int)Actor.EquipEnum.Weapon]);
            // The next wait is the atk interval at that slot's level; an interval of 1.5 means one
            // attack every 1.5 s. While Time.timeScale is 0, deltaTime is 0 and the count stops.
            actor.m_attackCoolDown = DataTables.GetWeaponData(actor.m_characterType, slot, DataCache.CurrentPlayerInfo.GetWeaponLevel(actor.m_characterType, slot)).m_atkInterval;
        }
    }
}

/// <summary>
/// Adds nothing to BaseCharacterAi; LevelInfo attaches this type and disables it on show scenes.
/// </summary>
public class CharacterAi : BaseCharacterAi
{
}
