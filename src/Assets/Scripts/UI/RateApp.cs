/*
 * Shows a rate-the-app prompt whose text comes from the text table; both buttons then load the
 * next level or the shop, as chosen by the shared static m_action.
 */
using UnityEngine;

public class RateApp : MonoBehaviour {

    public enum RateAppAction
    {
        Enter_Store             = 0,
        Enter_NextWave          = 1,
    }

    private string url = "http://itunes.apple.com/app/idYOUR_APP_ID";
    /// <summary>
    /// Static, so it is set before the prompt opens and read by both buttons; defaults to the shop.
    /// </summary>
    public static RateAppAction m_action = RateApp.RateAppAction.Enter_Store;

	// Use this for initialization
	void Start () {
        SpriteText text = transform.parent.FindChild("describe_TEXT").GetComponent<SpriteText>();
        text.Text = DataTables.GetTextDataByID(238, UICharacterSelect.LanguageType);
    }

	private void TapOK () {
        Application.OpenURL(url);
        DataCache.CurrentPlayerInfo.SetRateStatus();
        Action();
	}

	private void TapNo() 
    {
        Action();
	}

    private void Action()
    {
        if (RateApp.m_action == RateApp.RateAppAction.Enter_NextWave)
        {
            Global.LoadNextLevel();
        }
        else if (RateApp.m_action == RateApp.RateAppAction.Enter_Store)
        {
            Global.LoadScene(Global.ShopSceneName);
        }
    }


    /// <summary>
    /// Always returns false.
    /// </summary>
    public static bool NeedShowRateApp()
    {
        return false;
    }

}
