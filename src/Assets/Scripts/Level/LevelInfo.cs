using System.Collections.Generic;
using UnityEngine;

// The level's controller: creates the characters of the scene, both on the menu, else the selected one.
public class LevelInfo : MonoBehaviour
{
    public static LevelInfo Active = null;
    public static bool m_createDone = false;
    public List<GameObject> m_currentCharObjects = new List<GameObject>();

    void Awake()
    {
        Active = this;
        bool onShow = Application.loadedLevelName == Global.CharacterSceneName || Application.loadedLevelName == Global.ShopSceneName;
        if (Application.loadedLevelName == Global.CharacterSceneName)
        {
            CreateCharacter(Global.CharIndex.Gunner, onShow);
            CreateCharacter(Global.CharIndex.Explode, onShow);
        }
        else
        {
            CreateCharacter(UICharacterSelect.SelectCharacterType, onShow);
        }
        m_createDone = true;
    }

    void OnDestroy()
    {
        Active = null;
        m_createDone = false;
    }

    // On show (menu, shop) the character stands still; in a level its AI fights.
    void CreateCharacter(Global.CharIndex type, bool onShow)
    {
        GameObject c = new GameObject(type.ToString());
        Actor actor = c.AddComponent<Actor>();
        actor.m_characterType = type;
        actor.DressFromProfile();
        c.AddComponent<CharacterAi>().enabled = !onShow;
        m_currentCharObjects.Add(c);
    }

    // Swaps each character between its A and B weapon.
    public void ChangeEquip()
    {
        foreach (GameObject c in m_currentCharObjects)
        {
            Actor actor = c.GetComponent<Actor>();
            PlayerInfo info = DataCache.CurrentPlayerInfo;
            info.m_weaponSlot[(int)actor.m_characterType] = 1 - info.m_weaponSlot[(int)actor.m_characterType];
            actor.ChangeEquip(info.GetCurrentWeapon(actor.m_characterType), Actor.EquipEnum.Weapon, false);
        }
    }
}
