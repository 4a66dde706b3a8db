/*
 * Switches between three splash logo objects so that exactly one is active. InitLanguageType
 * copies the profile's stored language into UICharacterSelect, which LanguageType reads back.
 */
using UnityEngine;

// The splash screens: one logo shown at a time.
public class UIGameLogo : MonoBehaviour
{
    public GameObject m_blackLogo = null;
    public GameObject m_soundLogo = null;
    public GameObject m_gameLogo = null;

    public static TextDataEnum LanguageType { get { return UICharacterSelect.LanguageType; } }

    public static void InitLanguageType()
    {
        UICharacterSelect.LanguageType = (TextDataEnum)DataCache.CurrentPlayerInfo.GetLanguage();
    }

    void ShowLogo(GameObject logo)
    {
        // Each call sets all three, so the logo shown before is turned off; all three fields must
        // be assigned in the scene.
        m_blackLogo.SetActiveRecursively(logo == m_blackLogo);
        m_soundLogo.SetActiveRecursively(logo == m_soundLogo);
        m_gameLogo.SetActiveRecursively(logo == m_gameLogo);
    }

    public void ChangeLogoToBlackLogo()
    {
        ShowLogo(m_blackLogo);
    }

    public void ChangeLogoToSoundLogo()
    {
        ShowLogo(m_soundLogo);
    }

    public void ShowGameLogo()
    {
        ShowLogo(m_gameLogo);
    }
}
