using System.Collections.Generic;

public class DataCache
{
    // The game's catalogue, by Global.CharIndex: prefab names under Resources/Skill and Resources/Equipment.
    // The first weapon of each slot and the first outfit of each kind are what a new player wears.
    public static List<string>[] m_stringSkill = new List<string>[]
    {
        new List<string> { "Skill_Exploder_Bomb", "Skill_Exploder_Freeze", "Skill_Exploder_Overdrive" },
        new List<string> { "Skill_Gunner_Shield", "Skill_Gunner_AirStrike", "Skill_Gunner_Repair" },
    };

    public static List<string>[] m_stringWeapon = new List<string>[]
    {
        new List<string> { "Exploder_A_Grenade", "Exploder_A_Plasma", "Exploder_B_Mine", "Exploder_B_Cluster" },
        new List<string> { "Gunner_A_Rifle", "Gunner_A_Laser", "Gunner_B_Shotgun", "Gunner_B_Rocket" },
    };

    public static List<string>[] m_stringOutfit = new List<string>[]
    {
        new List<string> { "Exploder_Hat_HardHat", "Exploder_Hat_Blast", "Exploder_Upper_Jacket", "Exploder_Upper_BombSuit", "Exploder_Pants_Trousers", "Exploder_Pants_Blast" },
        new List<string> { "Gunner_Hat_Cap", "Gunner_Hat_Helmet", "Gunner_Upper_Vest", "Gunner_Upper_Armor", "Gunner_Pants_Cargo", "Gunner_Pants_Greaves" },
    };

    public static PlayerInfo CurrentPlayerInfo = new PlayerInfo();
}
