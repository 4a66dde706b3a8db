/*
 * PlayerInfo keeps the player's profile in memory: currencies, per-character levels, weapons,
 * outfits, skills and "new item" lists, each array indexed by a Global.CharIndex cast to int. The
 * constructor seeds each character's two weapon slots and three outfits with the first matching
 * catalogue name from DataCache and marks them owned. It relies on DataCache's lists being built
 * before CurrentPlayerInfo, which their textual order in that class gives. Equipment status is not
 * stored: GetEquipStatus derives it from the weapon and armor arrays, which SetWeaponStatus and
 * SetArmorStatus write.
 */
using System.Collections.Generic;

// The player's profile, kept in memory.
public class PlayerInfo
{
    public enum EquipmentStatus
    {
        None,
        Owned,
        Prepared,
        Equipped,
    }

    public const int CharacterNum = 2;
    public const int DifficultyNum = 5;

    public int m_gold = 0;
    public int m_silicon = 0;
    public int[] m_waveLevel = new int[CharacterNum];
    /// <summary>
    /// Levels start at 1; GetActorAttr looks up the CharacterData row at this level.
    /// </summary>
    public int[] m_characterLevel = new int[] { 1, 1 };
    public float[] m_playTime = new float[CharacterNum];
    public bool m_canSelectExpload = false;
    public bool m_firstToGame = true;
    public bool m_rateStatus = false;
    public int m_language = (int)TextDataEnum.ENGLISH;
    public string m_playerName = string.Empty;
    public int[] m_endlessHighScore = new int[DifficultyNum];
    public int[] m_endlessHighestWave = new int[DifficultyNum];

    public List<string>[] m_equippedSkill = new List<string>[] { new List<string>(), new List<string>() };
    public bool[] m_skillSlotUnlock = new bool[CharacterNum];
    /// <summary>
    /// -1 in each of the three positions per character.
    /// </summary>
    public int[][] m_facilitiesPosType = new int[][] { new int[] { -1, -1, -1 }, new int[] { -1, -1, -1 } };
    public List<string>[] m_newWeapon = new List<string>[] { new List<string>(), new List<string>() };
    public List<string>[] m_newOutfit = new List<string>[] { new List<string>(), new List<string>() };
    public List<short>[] m_newSkill = new List<short>[] { new List<short>(), new List<short>() };
    public List<short>[] m_newFacilities = new List<short>[] { new List<short>(), new List<short>() };

    // By character: the weapons of slots A and B (Global.WeaponType), the slot in hand, their levels, and the outfits (Armor.Category).
    public string[][] m_weapon = new string[CharacterNum][];
    /// <summary>
    /// 0 or 1 per character, indexing m_weapon; it starts at 0 (slot A), and LevelInfo.ChangeEquip
    /// flips it with 1 - slot.
    /// </summary>
    public int[] m_weaponSlot = new int[CharacterNum];
    /// <summary>
    /// One level per weapon slot, starting at 1; GetWeaponData looks up rows by these levels.
    /// </summary>
    public int[][] m_weaponLevel = new int[][] { new int[] { 1, 1 }, new int[] { 1, 1 } };
    public string[][] m_armor = new string[CharacterNum][];
    /// <summary>
    /// Every name that passes through FirstWith, SetWeaponStatus or SetArmorStatus, whatever its
    /// status.
    /// </summary>
    public HashSet<string> m_owned = new HashSet<string>();

    public PlayerInfo()
    {
        // Weapon index 0 gets the first name with _A_ and index 1 the first with _B_; armor order
        // Hat, Upper, Pants matches Armor.Category 0 to 2. For the second catalogue list this
        // gives Gunner_A_Rifle and Gunner_B_Shotgun, then Gunner_Hat_Cap, Gunner_Upper_Vest and
        // Gunner_Pants_Cargo.
        string[] weaponTags = { "_A_", "_B_" };
        string[] armorTags = { "_Hat_", "_Upper_", "_Pants_" };
        for (int i = 0; i < CharacterNum; ++i)
        {
            m_weapon[i] = new string[weaponTags.Length];
            for (int j = 0; j < weaponTags.Length; ++j)
                m_weapon[i][j] = FirstWith(DataCache.m_stringWeapon[i], weaponTags[j]);
            m_armor[i] = new string[armorTags.Length];
            for (int j = 0; j < armorTags.Length; ++j)
                m_armor[i][j] = FirstWith(DataCache.m_stringOutfit[i], armorTags[j]);
        }
    }

    string FirstWith(List<string> names, string tag)
    {
        // When no name holds the tag, Find gives null, and that null is stored and added to
        // m_owned.
        string name = names.Find(n => n.Contains(tag));
        m_owned.Add(name);
        return name;
    }

    public int Silicon { get { return GetRealSilicon(); } }
    public int GetRealSilicon() { return m_silicon; }
    public int GetRealGold() { return m_gold; }
    public void AddSilicon(int num) { m_silicon += num; }
    public void AddGold(int num) { m_gold += num; }

    /// <summary>
    /// A spend of 30 from 50 leaves 20 and returns true; a spend of 60 returns false and leaves 50.
    /// </summary>
    public bool SubSilicon(int num)
    {
        if (num > m_silicon)
            return false;
        m_silicon -= num;
        return true;
    }

    public bool SubGold(int num)
    {
        if (num > m_gold)
            return false;
        m_gold -= num;
        return true;
    }

    public void SetRateStatus() { m_rateStatus = true; }
    public int GetEndlessHighScoreSingle(int difficulty) { return m_endlessHighScore[difficulty]; }
    public int GetEndlessHighestWaveSingle(int difficulty) { return m_endlessHighestWave[difficulty]; }
    public string GetPlayerName() { return m_playerName; }
    public void SetPlayerName(string name) { m_playerName = name; }

    public int GetEquippedSkillCount(Global.CharIndex ch) { return m_equippedSkill[(int)ch].Count; }
    /// <summary>
    /// slot must already exist in the list, or the List indexer throws; AddEquippedSkill grows the
    /// list.
    /// </summary>
    public void SetEquippedSkill(Global.CharIndex ch, int slot, string skillName) { m_equippedSkill[(int)ch][slot] = skillName; }
    public void AddEquippedSkill(Global.CharIndex ch, string skillName) { m_equippedSkill[(int)ch].Add(skillName); }
    public void DelEquippedSkill(Global.CharIndex ch, int slot) { m_equippedSkill[(int)ch].RemoveAt(slot); }
    public bool IsSkillSlotUnlock(Global.CharIndex ch) { return m_skillSlotUnlock[(int)ch]; }

    public void SetFacilitiesPosType(int pos, int type, int charType) { m_facilitiesPosType[charType][pos] = type; }

    public List<string> GetNewWeapon(Global.CharIndex ch) { return m_newWeapon[(int)ch]; }
    public List<string> GetNewOutfit(Global.CharIndex ch) { return m_newOutfit[(int)ch]; }
    public List<short> GetNewSkill(Global.CharIndex ch) { return m_newSkill[(int)ch]; }
    public List<short> GetNewFacilities(Global.CharIndex ch) { return m_newFacilities[(int)ch]; }
    public void ClearNewSkill(Global.CharIndex ch) { m_newSkill[(int)ch].Clear(); }
    public void ClearNewFacilities(Global.CharIndex ch) { m_newFacilities[(int)ch].Clear(); }

    public void ClearNewEquip(Global.CharIndex ch)
    {
        m_newWeapon[(int)ch].Clear();
        m_newOutfit[(int)ch].Clear();
    }

    // Slot A weapons have _A_ in their names, slot B weapons _B_.
    public static Global.WeaponType GetWeaponType(string weaponName)
    {
        // Every name without _A_ counts as slot B.
        return weaponName.Contains("_A_") ? Global.WeaponType.Weapon_1 : Global.WeaponType.Weapon_2;
    }

    public int GetWeaponLevel(Global.CharIndex ch, Global.WeaponType slot) { return m_weaponLevel[(int)ch][(int)slot]; }
    public void LevelUpWeaponLevel(Global.CharIndex ch, Global.WeaponType slot) { m_weaponLevel[(int)ch][(int)slot]++; }
    public string GetCurrentWeapon(Global.CharIndex ch) { return m_weapon[(int)ch][m_weaponSlot[(int)ch]]; }

    // The weapon in hand is Equipped, the one in the other slot Prepared; worn outfits are Equipped.
    public EquipmentStatus GetEquipStatus(string equipName)
    {
        // Characters are checked in order, and for each one the weapon in hand comes first. If
        // Gunner holds slot 0, Gunner_A_Rifle is Equipped, Gunner_B_Shotgun is Prepared, and an
        // owned Gunner_A_Laser is Owned.
        for (int i = 0; i < CharacterNum; ++i)
        {
            if (m_weapon[i][m_weaponSlot[i]] == equipName)
                return EquipmentStatus.Equipped;
            if (System.Array.IndexOf(m_weapon[i], equipName) >= 0)
                return EquipmentStatus.Prepared;
            if (System.Array.IndexOf(m_armor[i], equipName) >= 0)
                return EquipmentStatus.Equipped;
        }
        return m_owned.Contains(equipName) ? EquipmentStatus.Owned : EquipmentStatus.None;
    }

    public void SetWeaponStatus(Global.CharIndex ch, string weaponName, EquipmentStatus st)
    {
        // Any status marks the name owned; the slot comes from the name, Prepared places it
        // without switching hands, and Owned or None change no slot.
        m_owned.Add(weaponName);
        int slot = (int)GetWeaponType(weaponName);
        if (st == EquipmentStatus.Equipped || st == EquipmentStatus.Prepared)
            m_weapon[(int)ch][slot] = weaponName;
        if (st == EquipmentStatus.Equipped)
            m_weaponSlot[(int)ch] = slot;
    }

    public void SetArmorStatus(Global.CharIndex ch, Armor.Category cat, string name, EquipmentStatus st)
    {
        m_owned.Add(name);
        // Only Equipped replaces the worn outfit; any other status just records ownership.
        if (st == EquipmentStatus.Equipped)
            m_armor[(int)ch][(int)cat] = name;
    }

    public int GetWaveLevel(int charType) { return m_waveLevel[charType]; }
    public int GetCharacterLevel(int charType) { return m_characterLevel[charType]; }
    public float GetPlayTime(int charType) { return m_playTime[charType]; }
    public bool IsCanSelectExpload() { return m_canSelectExpload; }
    public void SetCanSelectExpload(bool value) { m_canSelectExpload = value; }
    public bool IsFirstToGame() { return m_firstToGame; }
    public void SetFirstToGame(bool value) { m_firstToGame = value; }
    public int GetLanguage() { return m_language; }
    public void SetLanguage(int language) { m_language = language; }
}
