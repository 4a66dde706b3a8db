/*
 * Reads tab-separated text assets from Resources/Data and caches each table's parsed rows under
 * its name on first use. Lookups scan the rows in order for the first one whose integer columns
 * match the given values. The typed getters turn a found row into WeaponData or CharacterData.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponData
{
    public float m_atkPow;
    public float m_atkInterval;
    public int m_cost;
}

public class CharacterData
{
    public int m_hp;
    public int m_cost;
}

// The game's tables under Resources/Data: tab-separated, one row a line, columns as the *DataEnum at the bottom of NativeCodeListener.cs.
public class DataTables
{
    /// <summary>
    /// Filled lazily and kept for the process, so each asset is read and split only once.
    /// </summary>
    static Dictionary<string, List<string[]>> s_tables = new Dictionary<string, List<string[]>>();

    static List<string[]> GetTable(string name)
    {
        List<string[]> rows;
        if (!s_tables.TryGetValue(name, out rows))
        {
            rows = new List<string[]>();
            TextAsset asset = (TextAsset)Resources.Load("Data/" + name);
            foreach (string line in asset.text.Split('\n'))
            {
                // TrimEnd drops the CR of CRLF files; any line whose first cell is not an integer,
                // such as a header or a blank line, is left out, so lookups see data rows only.
                string[] cells = line.TrimEnd('\r').Split('\t');
                int id;
                if (int.TryParse(cells[0], out id))
                    rows.Add(cells);
            }
            s_tables[name] = rows;
        }
        return rows;
    }

    // The first row whose columns hold the values, given as column, value, column, value...
    static string[] FindRow(string table, params int[] columnValues)
    {
        foreach (string[] row in GetTable(table))
        {
            bool match = true;
            // Even entries are column indexes and odd entries are values; (2, 1, 5, 3) needs
            // row[2] == 1 and row[5] == 3. With no pairs, the first row matches.
            for (int i = 0; i < columnValues.Length; i += 2)
                match &= int.Parse(row[columnValues[i]]) == columnValues[i + 1];
            if (match)
                return row;
        }
        return null;
    }

    public static string GetTextDataByID(int id, TextDataEnum language)
    {
        string[] row = FindRow("TextData", (int)TextDataEnum.ID, id);
        // An unknown id gives an empty string; a two-character backslash-n in a cell becomes a
        // real newline.
        return row == null ? string.Empty : row[(int)language].Replace("\\n", "\n");
    }

    // Null when the weapon slot has no such level.
    public static WeaponData GetWeaponData(Global.CharIndex ch, Global.WeaponType slot, int level)
    {
        string[] row = FindRow("WeaponData", (int)WeaponDataEnum.CHARACTER_TYPE, (int)ch, (int)WeaponDataEnum.WEAPON_TYPE, (int)slot, (int)WeaponDataEnum.LEVEL, level);
        if (row == null)
            return null;
        WeaponData data = new WeaponData();
        // Invariant culture makes "0.5" parse the same on devices whose locale uses a decimal
        // comma.
        data.m_atkPow = float.Parse(row[(int)WeaponDataEnum.ATK_POW], System.Globalization.CultureInfo.InvariantCulture);
        data.m_atkInterval = float.Parse(row[(int)WeaponDataEnum.ATK_INTERVAL], System.Globalization.CultureInfo.InvariantCulture);
        data.m_cost = int.Parse(row[(int)WeaponDataEnum.COST]);
        return data;
    }

    // Null past the character's top level.
    public static CharacterData GetCharacterData(Global.CharIndex ch, int level)
    {
        string[] row = FindRow("CharacterData", (int)CharacterDataEnum.CHARACTER_TYPE, (int)ch, (int)CharacterDataEnum.LEVEL, level);
        if (row == null)
            return null;
        CharacterData data = new CharacterData();
        data.m_hp = int.Parse(row[(int)CharacterDataEnum.HP]);
        data.m_cost = int.Parse(row[(int)CharacterDataEnum.COST]);
        return data;
    }
}
