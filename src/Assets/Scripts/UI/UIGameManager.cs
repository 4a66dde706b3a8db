using System.Collections.Generic;
using UnityEngine;

// The in-game HUD, which the touch pad and an external joystick drive.
public class UIGameManager : MonoBehaviour
{
    public static UIGameManager Active = null;
    public GameObject m_reviveMenu = null;
    bool m_paused = false;

    void Awake()
    {
        Active = this;
        m_reviveMenu.SetActiveRecursively(false);
    }

    void OnDestroy()
    {
        Active = null;
        Time.timeScale = 1;
    }

    public void PauseGame()
    {
        m_paused = true;
        Time.timeScale = 0;
    }

    public void UnPauseGame()
    {
        m_paused = false;
        Time.timeScale = 1;
    }

    public bool IsJoystickEnabled()
    {
        return !m_paused;
    }

    // The skill of that slot comes into play at the character.
    public void UseSkill(int index)
    {
        List<string> skills = DataCache.CurrentPlayerInfo.m_equippedSkill[(int)UICharacterSelect.SelectCharacterType];
        if (index < 0 || index >= skills.Count)
            return;
        GameObject skill = (GameObject)Instantiate(Actor.GetSkillPerfabObject(skills[index]));
        skill.transform.position = LevelInfo.Active.m_currentCharObjects[0].transform.position;
    }

    // The joystick's buttons, by key name.
    public void JoyStickPressButton(string key)
    {
        switch (key)
        {
            case "Skill1": UseSkill(0); break;
            case "Skill2": UseSkill(1); break;
            case "Skill3": UseSkill(2); break;
            case "ChangeWeapon": LevelInfo.Active.ChangeEquip(); break;
            case "Pause": PauseGame(); break;
            case "Resume": UnPauseGame(); break;
        }
    }

    // The revive offer was paid: the character comes back at full HP and the game goes on.
    public void ReviveBuySuccess(bool success)
    {
        if (!success)
            return;
        Actor actor = LevelInfo.Active.m_currentCharObjects[0].GetComponent<Actor>();
        actor.m_hp = actor.GetActorAttr(Attribute.AttributeEnum.MaxHP);
        m_reviveMenu.SetActiveRecursively(false);
        UnPauseGame();
    }
}
