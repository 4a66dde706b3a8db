/*
 * Runs the startup sequence: a per-frame state machine steps through a sound logo, an intro movie
 * and a game logo, then loads the scene named in Global.LoadSceneName. Awake marks non-Windows
 * screens below a size limit as unsupported. Start then shows error text and enters CHECK_DEVICE
 * instead of the logo sequence. State, substate and the countdown are static, so the static
 * ProcessVerizonCheck can jump straight to GOTO_GAME. The countdown `time` is shared by every
 * state: each state's INIT step sets it, and Update subtracts frame time before dispatching.
 */
using UnityEngine;

public class Movies : MonoBehaviour 
{
    public enum GameLogoState
    {
        CHECK_DEVICE=0,
		SP_LOGO,
		SOUND_LOGO,
		VIDEO_PLAY,
		GAME_LOGO,
		CHECK_LISTENER,
		GOTO_GAME,
    }

    public enum GameLogoSubState
    {
        INIT=0,
		UPDATE,
		OVER,
    }
    /// <summary>
    /// Set in Awake when not on Windows and the width is under 750 or the height is under 450; an
    /// 800x400 screen, for example, is flagged.
    /// </summary>
    public static bool isErrorDivece = false;
    public static bool isNotNvidia = false;
	public static bool isPlayed = false;
    /// <summary>
    /// Countdown in seconds, decremented every frame in Update before any state runs; states test
    /// it against zero.
    /// </summary>
    static float time;
	public GameObject m_bg;
	GameObject m_bgObject;
	public  SpriteText m_errorInfo;
	/// <summary>
	/// Together with m_subState, written through ChangeState, which always resets the substate to
	/// INIT so the new state's setup runs on the next frame.
	/// </summary>
	static public GameLogoState m_state;
	static public GameLogoSubState m_subState;
	public UIGameLogo m_uiGameLogo;


	void Awake()
    {

        // Windows player and editor skip the screen-size check and are never flagged here.
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {

        }
        else if(Screen.width<750||Screen.height<450)
        {
            isErrorDivece = true;
        }

        FlurryAgent.Instance.onStartSession(Global.FlurryAndroidUseId);
	} 
	
	void Start () 
	{
		GameObject uiLogo = GameObject.Find("UIGameLogo");
		m_uiGameLogo = uiLogo.GetComponent<UIGameLogo>();
		
		m_uiGameLogo.ChangeLogoToBlackLogo();
        if (m_errorInfo)
        {
            if (isErrorDivece)
            {
                UIGameLogo.InitLanguageType();
                if (isNotNvidia)
                {
                    m_errorInfo.Text = DataTables.GetTextDataByID(378, UIGameLogo.LanguageType);
                }
                else
                {
                    m_errorInfo.Text = DataTables.GetTextDataByID(265, UIGameLogo.LanguageType);
                }

                m_errorInfo.Hide(false);
                // ProceesCheckErrorDevice ignores presses until this one second has counted down.
                time = 1.0f;
            }
            else
            {
                m_errorInfo.Hide(true);
            }
        }

		// Cached in a static field so ProcessVerizonCheck can reuse it later; it stays hidden
		// until that call.
		verizonCheckObj=GameObject.Find("Verizon_Checking");
		if (verizonCheckObj) {
			verizonCheckObj.SetActiveRecursively(false);
		}

		//If it's ANDROID, we should call CMBilling to init this big shot app.
		if (Application.platform == RuntimePlatform.Android) {
			//首先我们要初始化一个游戏名称
			var _gameNameChinese = DataTables.GetTextDataByID (254 , TextDataEnum.CHINESE);
			CmBillingAndroid.Instance.InitializeApp(_gameNameChinese, "示例互娱工作室", "4001234567");

			CmBillingAndroidDemo.CheckGameBackgroundMusic();
		}

        if (isErrorDivece)
        {
            ChangeState(GameLogoState.CHECK_DEVICE);
        }
        else
        {
            ChangeState(GameLogoState.SP_LOGO);
        }
	}
	
	void Update () 
	{
        // In states that do not reset it, the value keeps falling below zero, so later `time < 0`
        // tests stay true.
        time -= Time.deltaTime;
		switch( m_state )
		{
		    case GameLogoState.CHECK_DEVICE: ProceesCheckErrorDevice();break;
			case GameLogoState.SP_LOGO: ProceesSpLogo();break;
			case GameLogoState.SOUND_LOGO: ProceesSoundLogo();break;
			case GameLogoState.VIDEO_PLAY: ProceesVideoPlay();break;
			case GameLogoState.GAME_LOGO: ProceesGameLogo();break;
			case GameLogoState.CHECK_LISTENER: ProceesCheckListener();break;
			case GameLogoState.GOTO_GAME: ProceesGotoGame();break;
		}
	}

    static void ChangeState(GameLogoState state)
    {
        m_state = state;
        m_subState = GameLogoSubState.INIT;
    }

    void ProceesCheckErrorDevice()
    {
        if (time < 0)
        {
            if (GameInput.OnPressed(0))
            {
                Application.Quit();
            }
        }
    }
	
	void ProceesSpLogo()
	{
		switch ( m_subState )
		{
		case GameLogoSubState.INIT:
			{
				time = 2.0f;
				// ChangeState right after this resets the substate, so the UPDATE branch is not
				// reached from here, and SOUND_LOGO's INIT overwrites the 2 seconds on the next
				// frame.
				m_subState = GameLogoSubState.UPDATE;
				ChangeState(GameLogoState.SOUND_LOGO);
			}
			break;
		case GameLogoSubState.UPDATE:
			{
				if ( time < 0 )
					ChangeState( GameLogoState.SOUND_LOGO );
			}
			break;
		}
	}
	void ProceesSoundLogo()
	{
		switch ( m_subState )
		{
		case GameLogoSubState.INIT:
			{
				m_subState = GameLogoSubState.UPDATE;
				// The sound logo shows for 3 seconds, then the black logo returns before the movie
				// starts.
				time = 3.0f;
				m_uiGameLogo.ChangeLogoToSoundLogo();
			}
			break;
		case GameLogoSubState.UPDATE:
			{
				if ( time < 0 )
				{
					m_uiGameLogo.ChangeLogoToBlackLogo();
					ChangeState(GameLogoState.VIDEO_PLAY);
				}
			}
			break;
		}
	}
	
	void ProceesVideoPlay()
	{
		switch ( m_subState )
		{
		case GameLogoSubState.INIT:
			{
				time = 0.5f;
				m_subState = GameLogoSubState.UPDATE;
				StartMovie();
			}
			break;
		case GameLogoSubState.UPDATE:
			{
				// StartMovie sets isPlayed during INIT, so in practice this waits only for the 0.5
				// seconds.
				if ( isPlayed && time < 0 )
					ChangeState(GameLogoState.GAME_LOGO);
			}
			break;
		}
	}
	void ProceesGameLogo()
	{
		switch( m_subState )
		{
		case GameLogoSubState.INIT:
			{
				// The screen stays blank for 0.5 seconds, then the game logo shows for 3 seconds,
				// 3.5 seconds in total before CHECK_LISTENER.
				time = 0.5f;
				m_subState = GameLogoSubState.UPDATE;
			}
			break;
		case GameLogoSubState.UPDATE:
			{
				if ( time < 0 )
				{
					time = 3.0f;
					m_uiGameLogo.ShowGameLogo();	
					m_subState = GameLogoSubState.OVER;
				}
			}
			break;
		case GameLogoSubState.OVER:
			{
				if ( time < 0 )
					ChangeState(GameLogoState.CHECK_LISTENER);
			}
			break;
		}
	}
	void ProceesCheckListener()
	{
		switch( m_subState )
		{
		    case GameLogoSubState.INIT:
			    {
					m_subState = GameLogoSubState.UPDATE;	
					// Like the SP_LOGO step, this moves straight on to GOTO_GAME on the next
					// frame.
					ChangeState(GameLogoState.GOTO_GAME);
				}break;
			case GameLogoSubState.UPDATE:
			    {
				
				} break;
		}
	}
	void ProceesGotoGame()
	{
		// Update calls this every frame while the state is GOTO_GAME.
		Application.LoadLevel(Global.LoadSceneName);	
    }
    void StartMovie()
    {

        // isPlayed is static, so within one run the movie is started at most once. Other platforms
        // only set the flag so VIDEO_PLAY can finish.
        if (!isPlayed)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.Android)
            {

                isPlayed = true;
                iPhoneMovieControlMode controlMode = iPhoneMovieControlMode.Hidden;

                // With the listener muted, the movie is skipped but isPlayed stays true, so the
                // sequence still continues.
                if (AudioListener.volume != 0)
                {
                    iPhoneUtils.PlayMovie("Intro.mp4",Color.black, controlMode);
                }

            }
            else
                isPlayed = true;
        }
    }

	void OnApplicationPause()
	{
	}

	// VERIZON MARKET

	// GameObject Verizon_Checking for iOS/Android API calls purpose.
	static public GameObject verizonCheckObj = null;
	//#1, indicate the check Verizon result return.
	static public void ProcessVerizonCheck(int state) {
		// If Start found no Verizon_Checking object, every state value does nothing.
		if (verizonCheckObj) {
			verizonCheckObj.SetActiveRecursively(true);
			
			SpriteText textSprite = verizonCheckObj.transform.Find("Text").GetComponent<SpriteText>() ;
			GameObject circleObj = verizonCheckObj.transform.Find("CheckingCircle").gameObject;
			GameObject buttonObj = verizonCheckObj.transform.Find("Button").gameObject;
			SpriteText buttonSprite = verizonCheckObj.transform.Find("Button/Text").GetComponent<SpriteText>() ;
			
			// State are as below
			/*
			 * 	0 : check in process.
			 *  1 : check failed.
			 *  2 : check succeed.
			 */
			switch (state) {
			// Values other than 0, 1 and 2 only activate the panel. State 2 sends the machine to
			// GOTO_GAME whatever state it is in, and the scene loads on the next Update.
			case 0 :
				textSprite.Text = "CHECKING LICENSE";
				buttonSprite.Text = "CLOSE";
				circleObj.SetActiveRecursively(true);
				buttonObj.SetActiveRecursively(false);
				break;
			case 1 :
				textSprite.Text = "CHECK LICENSE FAILED";
				circleObj.SetActiveRecursively(false);
				buttonObj.SetActiveRecursively(true);
				break;
			case 2 :
				buttonObj.SetActiveRecursively(false);
				ChangeState(GameLogoState.GOTO_GAME);
				break;
			}		
			
		}	
	}
}
