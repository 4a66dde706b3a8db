/*
 * Drives several steps of the shop's pre-game flow: difficulty selectors, forward and back
 * navigation between panel groups, the start button, the LAN and WAN naming submenus with their
 * server list, and the skill, facility and equipment slot pickers. Navigation is a small state
 * machine held in NextState: NextGroup and ReturnGroup read it, start a panel transition and then
 * store the state the flow has moved to. The start button keeps its own mode in
 * m_StartButtonState, which ChangeStartButtonState sets and PressStartButton switches on to choose
 * single play, hosting, cancelling or launching a network game. Multiplayer helpers share
 * m_MultiState, set by PressLanButton or PressWanButton, to decide which submenu (m_SM_LanNaming
 * or m_SM_Naming) receives difficulty and lock updates. The WAN server list and the master server
 * settings share m_lastSelectServer and pipe-separated six-field entries from
 * Global.ServerInfoList.
 */
using System.Text.RegularExpressions;
using UnityEngine;
/// <summary>
/// UIShop is the configuration manager for purchasing items.
/// </summary>
public partial class UIShop : MonoBehaviour
{
	/// <summary>
	/// Redraws the single-player difficulty panel from SingleDiffLeve: level label, description,
	/// that level's high score and best wave, and a five-button bar. SingleDiffLeve must be 0 to 4,
	/// because it indexes the five-entry BotNum array below and a value outside that range throws
	/// before any button is updated.
	/// </summary>
	private void UpdateSingleDiffUi()
	{
		// Each child is looked up by path under the panel on every call, so renaming or moving
		// these children in the panel's hierarchy breaks this method.
		SpriteText difficultyText = m_SinglePlayer_Difficulty.transform.FindChild("Buttons/Text_Difficulty").GetComponent<SpriteText>();
		SpriteText difficultyDescription = m_SinglePlayer_Difficulty.transform.FindChild("Buttons/Text_Description").GetComponent<SpriteText>();
		SpriteText txtSingleDiffHighscore = m_SinglePlayer_Difficulty.transform.FindChild("HighScore/Text_HighScore").GetComponent<SpriteText>();
        SpriteText txtSingleDiffBestWave = m_SinglePlayer_Difficulty.transform.FindChild("HighScore/Text_BestWave").GetComponent<SpriteText>();
		// One number per difficulty level, picked by SingleDiffLeve and spliced into the
		// description text.
		int[] BotNum = new int[]{5, 40, 50, 81, 100};
		// The text ID is 316 shifted by the level, so level 0 reads ID 316 and level 4 reads ID
		// 320.
		difficultyText.Text = DataTables.GetTextDataByID(316 + SingleDiffLeve, LanguageType);
		 string desStr = DataTables.GetTextDataByID(381, LanguageType);
        // replace the num
        int index = desStr.IndexOf("@");
        if (index > -1)
            desStr = desStr.Substring(0, index) + BotNum[SingleDiffLeve] + desStr.Substring(index + 1);
        difficultyDescription.Text = desStr;
        // Both values are stored per level in the player info and are appended after their
        // localized labels.
        txtSingleDiffHighscore.Text = DataTables.GetTextDataByID(321, LanguageType) + DataCache.CurrentPlayerInfo.GetEndlessHighScoreSingle(SingleDiffLeve).ToString();
        txtSingleDiffBestWave.Text = DataTables.GetTextDataByID(349, LanguageType) + DataCache.CurrentPlayerInfo.GetEndlessHighestWaveSingle(SingleDiffLeve).ToString();

        UIRadioBtn radioButton1 = m_SinglePlayer_Difficulty.transform.FindChild("Buttons/Button1").GetComponent<UIRadioBtn>();
        UIRadioBtn radioButton2 = m_SinglePlayer_Difficulty.transform.FindChild("Buttons/Button2").GetComponent<UIRadioBtn>();
        UIRadioBtn radioButton3 = m_SinglePlayer_Difficulty.transform.FindChild("Buttons/Button3").GetComponent<UIRadioBtn>();
        UIRadioBtn radioButton4 = m_SinglePlayer_Difficulty.transform.FindChild("Buttons/Button4").GetComponent<UIRadioBtn>();
        UIRadioBtn radioButton5 = m_SinglePlayer_Difficulty.transform.FindChild("Buttons/Button5").GetComponent<UIRadioBtn>();
        // The buttons fill cumulatively: buttons 1 through level+1 are set True and the rest
        // False, so level 2 lights buttons 1, 2 and 3.
        switch (SingleDiffLeve)
        {
            case 0:
                radioButton1.SetState((int)UIRadioBtn.CONTROL_STATE.True);
                radioButton2.SetState((int)UIRadioBtn.CONTROL_STATE.False);
                radioButton3.SetState((int)UIRadioBtn.CONTROL_STATE.False);
                radioButton4.SetState((int)UIRadioBtn.CONTROL_STATE.False);
                radioButton5.SetState((int)UIRadioBtn.CONTROL_STATE.False);
                break;
            case 1:
                radioButton1.SetState((int)UIRadioBtn.CONTROL_STATE.True);
                radioButton2.SetState((int)UIRadioBtn.CONTROL_STATE.True);
                radioButton3.SetState((int)UIRadioBtn.CONTROL_STATE.False);
                radioButton4.SetState((int)UIRadioBtn.CONTROL_STATE.False);
                radioButton5.SetState((int)UIRadioBtn.CONTROL_STATE.False);
                break;
            case 2:
                radioButton1.SetState((int)UIRadioBtn.CONTROL_STATE.True);
                radioButton2.SetState((int)UIRadioBtn.CONTROL_STATE.True);
                radioButton3.SetState((int)UIRadioBtn.CONTROL_STATE.True);
                radioButton4.SetState((int)UIRadioBtn.CONTROL_STATE.False);
                radioButton5.SetState((int)UIRadioBtn.CONTROL_STATE.False);
                break;
            case 3:
                radioButton1.SetState((int)UIRadioBtn.CONTROL_STATE.True);
                radioButton2.SetState((int)UIRadioBtn.CONTROL_STATE.True);
                radioButton3.SetState((int)UIRadioBtn.CONTROL_STATE.True);
                radioButton4.SetState((int)UIRadioBtn.CONTROL_STATE.True);
                radioButton5.SetState((int)UIRadioBtn.CONTROL_STATE.False);
                break;
            case 4:
                radioButton1.SetState((int)UIRadioBtn.CONTROL_STATE.True);
                radioButton2.SetState((int)UIRadioBtn.CONTROL_STATE.True);
                radioButton3.SetState((int)UIRadioBtn.CONTROL_STATE.True);
                radioButton4.SetState((int)UIRadioBtn.CONTROL_STATE.True);
                radioButton5.SetState((int)UIRadioBtn.CONTROL_STATE.True);
                break;
        }
	}

	/// <summary>
	/// Each ChangeSingleDiffToN sets the zero-based level N-1 before redrawing, so button 1 maps to
	/// level 0 and button 5 to level 4.
	/// </summary>
	private void ChangeSingleDiffTo1()
	{
		SingleDiffLeve = 0;
		UpdateSingleDiffUi();
	}

	private void ChangeSingleDiffTo2()
	{
		SingleDiffLeve = 1;
		UpdateSingleDiffUi();
	}

	private void ChangeSingleDiffTo3()
	{
		SingleDiffLeve = 2;
		UpdateSingleDiffUi();
	}

	private void ChangeSingleDiffTo4()
	{
		SingleDiffLeve = 3;
		UpdateSingleDiffUi();
	}

	private void ChangeSingleDiffTo5()
	{
		SingleDiffLeve = 4;
		UpdateSingleDiffUi();
	}

    /// <summary>
    /// Same label and bar logic as the single-player panel, but for whichever multiplayer submenu
    /// is passed in, without description or scores. A null panel is ignored. The text ID is 316
    /// plus MultiDiffLeve.
    /// </summary>
    private void UpdateMultiDiffUi(GameObject uiGameobj)
    {
        if (uiGameobj == null)
            return;
        SpriteText difficultyText = uiGameobj.transform.FindChild("Buttons/Text_Difficulty").GetComponent<SpriteText>();
        difficultyText.Text = DataTables.GetTextDataByID(316 + MultiDiffLeve, LanguageType);

        UIRadioBtn radioButton1 = uiGameobj.transform.FindChild("Buttons/Button1").GetComponent<UIRadioBtn>();
        UIRadioBtn radioButton2 = uiGameobj.transform.FindChild("Buttons/Button2").GetComponent<UIRadioBtn>();
        UIRadioBtn radioButton3 = uiGameobj.transform.FindChild("Buttons/Button3").GetComponent<UIRadioBtn>();
        UIRadioBtn radioButton4 = uiGameobj.transform.FindChild("Buttons/Button4").GetComponent<UIRadioBtn>();
        UIRadioBtn radioButton5 = uiGameobj.transform.FindChild("Buttons/Button5").GetComponent<UIRadioBtn>();
        // There is no array index here and no default case, so a MultiDiffLeve outside 0 to 4
        // leaves the buttons in their previous states instead of throwing.
        switch (MultiDiffLeve)
        {
            case 0:
                radioButton1.SetState((int)UIRadioBtn.CONTROL_STATE.True);
                radioButton2.SetState((int)UIRadioBtn.CONTROL_STATE.False);
                radioButton3.SetState((int)UIRadioBtn.CONTROL_STATE.False);
                radioButton4.SetState((int)UIRadioBtn.CONTROL_STATE.False);
                radioButton5.SetState((int)UIRadioBtn.CONTROL_STATE.False);
                break;
            case 1:
                radioButton1.SetState((int)UIRadioBtn.CONTROL_STATE.True);
                radioButton2.SetState((int)UIRadioBtn.CONTROL_STATE.True);
                radioButton3.SetState((int)UIRadioBtn.CONTROL_STATE.False);
                radioButton4.SetState((int)UIRadioBtn.CONTROL_STATE.False);
                radioButton5.SetState((int)UIRadioBtn.CONTROL_STATE.False);
                break;
            case 2:
                radioButton1.SetState((int)UIRadioBtn.CONTROL_STATE.True);
                radioButton2.SetState((int)UIRadioBtn.CONTROL_STATE.True);
                radioButton3.SetState((int)UIRadioBtn.CONTROL_STATE.True);
                radioButton4.SetState((int)UIRadioBtn.CONTROL_STATE.False);
                radioButton5.SetState((int)UIRadioBtn.CONTROL_STATE.False);
                break;
            case 3:
                radioButton1.SetState((int)UIRadioBtn.CONTROL_STATE.True);
                radioButton2.SetState((int)UIRadioBtn.CONTROL_STATE.True);
                radioButton3.SetState((int)UIRadioBtn.CONTROL_STATE.True);
                radioButton4.SetState((int)UIRadioBtn.CONTROL_STATE.True);
                radioButton5.SetState((int)UIRadioBtn.CONTROL_STATE.False);
                break;
            case 4:
                radioButton1.SetState((int)UIRadioBtn.CONTROL_STATE.True);
                radioButton2.SetState((int)UIRadioBtn.CONTROL_STATE.True);
                radioButton3.SetState((int)UIRadioBtn.CONTROL_STATE.True);
                radioButton4.SetState((int)UIRadioBtn.CONTROL_STATE.True);
                radioButton5.SetState((int)UIRadioBtn.CONTROL_STATE.True);
                break;
        }
    }

    /// <summary>
    /// Picks the panel from m_MultiState: LAN draws on m_SM_LanNaming and WAN on m_SM_Naming. In
    /// any other state MultiDiffLeve still changes, but no panel shows it.
    /// </summary>
    private void ChangeMultiDiffUi()
    {
        if (m_MultiState == MultiState.LAN)
        {
            UpdateMultiDiffUi(m_SM_LanNaming);
        }
        else if (m_MultiState == MultiState.WAN)
        {
            UpdateMultiDiffUi(m_SM_Naming);
        }
    }

    /// <summary>
    /// The level must be stored before ChangeMultiDiffUi runs, because the redraw reads
    /// MultiDiffLeve.
    /// </summary>
    private void ChangeMultiDiffTo1()
    {
        MultiDiffLeve = 0;
        ChangeMultiDiffUi();
    }

    private void ChangeMultiDiffTo2()
    {
        MultiDiffLeve = 1;
        ChangeMultiDiffUi();
    }

    private void ChangeMultiDiffTo3()
    {
        MultiDiffLeve = 2;
        ChangeMultiDiffUi();
    }

    private void ChangeMultiDiffTo4()
    {
        MultiDiffLeve = 3;
        ChangeMultiDiffUi();
    }

    private void ChangeMultiDiffTo5()
    {
        MultiDiffLeve = 4;
        ChangeMultiDiffUi();
    }

    /// <summary>
    /// Slides m_selectCharacter from its start position to its end position over 0.5 seconds,
    /// linear, with no delay. If the menu background's alpha animation has not finished, the call
    /// is dropped and not retried later.
    /// </summary>
    void playGroup1To2Anim()
    {
        if (m_menuBG.AnimateAlphaFinish)
        {
            AnimatePosition.Do(m_selectCharacter, EZAnimation.ANIM_MODE.FromTo, m_selectCharacterStarPos, m_selectCharacterEndPos, EZAnimation.GetInterpolator(EZAnimation.EASING_TYPE.Linear), .5f, 0f, null, null);
        }

    }

    /// <summary>
    /// Reverse of playGroup1To2Anim, end position back to start, with the same guard on the
    /// background alpha animation.
    /// </summary>
    void playGroup2To1Anim()
    {
        if (m_menuBG.AnimateAlphaFinish)
        {
            AnimatePosition.Do(m_selectCharacter, EZAnimation.ANIM_MODE.FromTo, m_selectCharacterEndPos, m_selectCharacterStarPos, EZAnimation.GetInterpolator(EZAnimation.EASING_TYPE.Linear), .5f, 0f, null, null);
        }
    }
    void MoreGames()
    {
    }
    /// <summary>
    /// Swaps the Next button for the Start button, then lets GoToSinglePlayUI choose the next panel
    /// from the selected map.
    /// </summary>
    void NextGroupMapToGame()
    {
        HideGroupNextButton();
        ShowGroupStartButton();
        GoToSinglePlayUI();
    }
    /// <summary>
    /// Moves the panel flow one step forward: SHOP goes to SHOP_TO_SKILL, which goes to
    /// SKILL_TO_MAP. Presses are ignored while a panel or tap animation is pending. From
    /// SKILL_TO_MAP this method leaves NextState alone; the Group* methods reached through
    /// GoToSinglePlayUI set it.
    /// </summary>
    void NextGroup()
    {
        if (m_IsNeedPlayPanelAnim || m_IsNeedCheckTapAnim)
            return;
        switch (NextState)
        {
            case PanelGroupState.GROUP_SHOP:
                StarGroupShopToSkill();
                NextState = PanelGroupState.GROUP_SHOP_TO_SKILL;
                break;
            case PanelGroupState.GROUP_SHOP_TO_SKILL:
                StarGroupSkillToMap();
                NextState = PanelGroupState.GROUP_SKILL_TO_MAP;
                break;
            case PanelGroupState.GROUP_SKILL_TO_MAP:
                NextGroupMapToGame();
                break;
            // Forward does nothing on the equip-turret panel, and any state not listed here also
            // falls through without effect.
            case PanelGroupState.GROUP_MAP_TO_EQUIP_TURRET:
                break;
        } 
    }

    /// <summary>
    /// Network connections are closed and OnExit runs before the character scene is loaded.
    /// </summary>
    void ReturnToMainMenu()
    {
        CloseAllNetWorkConnect();
        OnExit();
        Global.LoadScene(Global.CharacterSceneName);
    }

    /// <summary>
    /// Back-button counterpart of NextGroup. Each case plays the reverse transition and stores the
    /// earlier state. Most sub-panels of the map return to SKILL_TO_MAP, while the connecting panel
    /// returns to the search list. At the shop it only asks for confirmation. Unlike NextGroup it
    /// has no guard for pending animations.
    /// </summary>
    void ReturnGroup()
    {
        switch (NextState)
        {
            case PanelGroupState.GROUP_SHOP:
                ShowGoToMainMenuConfirm();
                break;
            case PanelGroupState.GROUP_SHOP_TO_SKILL:
                StarGroupSkillToShop();
                NextState = PanelGroupState.GROUP_SHOP;
                break;
            case PanelGroupState.GROUP_SKILL_TO_MAP:
                StarGroupMapToSkill();
                NextState = PanelGroupState.GROUP_SHOP_TO_SKILL;
                break;
            case PanelGroupState.GROUP_MAP_TO_EQUIP_TURRET:
                StartGroupEquipTurretToMap();
                NextState = PanelGroupState.GROUP_SKILL_TO_MAP;
                break;
            case PanelGroupState.GROUP_MAP_TO_SINGLE_SELECT_DIFFICUTY:
                StartGroupSingleSelectDifficutyToMap();
                NextState = PanelGroupState.GROUP_SKILL_TO_MAP;
                break;
            case PanelGroupState.GROUP_MAP_TO_HOST_SET:
                StartGroupHostSetToMap();
                NextState = PanelGroupState.GROUP_SKILL_TO_MAP;
                break;
            case PanelGroupState.GROUP_MAP_TO_SERACH_WAITTING:
                StartGroupSearchWaittingToMap();
                NextState = PanelGroupState.GROUP_SKILL_TO_MAP;
                break;
            case PanelGroupState.GROUP_SERACH_WAITTING_TO_SEARCH_LIST:
                StartSearchListToMap();
                NextState = PanelGroupState.GROUP_SKILL_TO_MAP;
                break;
            case PanelGroupState.GROUP_SEARCH_LIST_TO_CONNECTING:
                StartWaittingToSearchList();
                NextState = PanelGroupState.GROUP_SERACH_WAITTING_TO_SEARCH_LIST;
                break;
            // Leaving the host room reuses the host-set-to-map transition and also destroys the
            // temporary network player object.
            case PanelGroupState.GROUP_SEARCH_LIST_TO_HOST_ROOM:
                StartGroupHostSetToMap();
                DestroyNetworkPlayerTemp();
                NextState = PanelGroupState.GROUP_SKILL_TO_MAP;
                break;
            // Back has no effect while waiting in the host room.
            case PanelGroupState.GROUP_HOST_WAITTING_TO_HOST_ROOM:
                break;
        }
    }

    /// <summary>
    /// Records the equip-turret state and puts the start button into SINGLE_START, so a later press
    /// of the start button goes through StartSinglePlay.
    /// </summary>
    void GroupToEquipTurret()
    {
        StartGroupMapToEquipTurret();
        NextState = PanelGroupState.GROUP_MAP_TO_EQUIP_TURRET;
        ChangeStartButtonState(StartButtonState.SINGLE_START);
    }

    void GroupToSingleSelectDifficuty()
    {
        StartGroupMapToSingleSelectDifficuty();
        NextState = PanelGroupState.GROUP_MAP_TO_SINGLE_SELECT_DIFFICUTY;
        ChangeStartButtonState(StartButtonState.SINGLE_START);
    }

    /// <summary>
    /// Stores the new mode, which PressStartButton switches on, and relabels the button.
    /// MULIT_START shows the button only on the server and hides it on clients; MULIT_DONE always
    /// hides it. SINGLE_START and MULIT_CHANCEL leave its visibility as it was.
    /// </summary>
    void ChangeStartButtonState(StartButtonState newState)
    {
        SpriteText startText = startGroupButton.transform.FindChild("Text").GetComponent<SpriteText>();
        m_StartButtonState = newState;
        switch(newState)
        {
            case StartButtonState.SINGLE_START:
                startText.Text = DataTables.GetTextDataByID(312, LanguageType);
                break;
            case StartButtonState.MULIT_START:
                startText.Text = DataTables.GetTextDataByID(312, LanguageType);
                if(Network.isServer)
                    ShowGroupStartButton();
                else
                    HideGroupStartButton();
                break;
            case StartButtonState.MULIT_CHANCEL:           
                startText.Text = DataTables.GetTextDataByID(313, LanguageType);
                break;
            case StartButtonState.MULIT_DONE:
                startText.Text = DataTables.GetTextDataByID(314, LanguageType);
                HideGroupStartButton();
                break;
        }
    }

    /// <summary>
    /// MULTI_MAP_1 opens the difficulty panel. SINGLE_MAP_1 opens the turret panel when facilities
    /// are unlocked and otherwise goes straight into the game. Other map states do nothing.
    /// </summary>
    void GoToSinglePlayUI()
    {
        switch (m_MapSelectState)
        {
            case MapSelectState.MULTI_MAP_1:
                GroupToSingleSelectDifficuty();
                break;
            case MapSelectState.SINGLE_MAP_1:
                if(isFacilitiesUnlock)
                    GroupToEquipTurret();
                else
                    GoToSingleGame();
                break;
        }
    }

    /// <summary>
    /// Chooses the scene to load for a single-player start from the selected map. Any other map
    /// state loads nothing.
    /// </summary>
    void StartSinglePlay()
    {
        switch (m_MapSelectState)
        {
            case MapSelectState.MULTI_MAP_1:
                GoToSinagleMap2Game();
                break;
            case MapSelectState.SINGLE_MAP_1:
                GoToSingleGame();
                break;
        }
    }

    /// <summary>
    /// Dispatches the start button press on m_StartButtonState, which ChangeStartButtonState keeps
    /// in step with the label.
    /// </summary>
    void PressStartButton()
    {
        switch (m_StartButtonState)
        {
            // OnExit runs here and again inside GoToSingleGame or GoToSinagleMap2Game, so on this
            // path it is called twice before the scene load.
            case StartButtonState.SINGLE_START:
                OnExit();
                StartSinglePlay();
                RemoveAndCloseMasterServerConnect();
                UILoading.GAME_MODE = "Single";
                break;
            case StartButtonState.MULIT_DONE:
                StartMulitHost();
                break;
            case StartButtonState.MULIT_CHANCEL:
                ChancelMulitHost();
                break;
            case StartButtonState.MULIT_START:
                // Only the server launches the network game; a client pressing start gets a
                // waiting message instead.
                if (Network.isServer)
                {
                    NetworkLevelLoad mNetCtrl = (NetworkLevelLoad)FindObjectOfType(typeof(NetworkLevelLoad));
                    if (m_MultiState == MultiState.LAN)
                    {
                        // LAN broadcasting is stopped before loading. The implicit Unity object
                        // check skips this if the service was never added.
                        if (m_lanBS)
                            m_lanBS.StopAllLANFunction();
                        UILoading.GAME_MODE = "Mulit_Lan";
                    }
                    else if (m_MultiState == MultiState.WAN)
                    {
                        UILoading.GAME_MODE = "Mulit_Wan";
                    }
                    RemoveAndCloseMasterServerConnect();
                    Network.maxConnections = -1;
                    // The loader is found by searching the scene. If none exists, the game mode is
                    // still recorded and the master server connection removed, but no load starts.
                    if (mNetCtrl)
                    {
                        mNetCtrl.OnStartLoadNetWorkGame();
                    }
                }
                else
                {
                    ShowNetworkMessageMenu(DataTables.GetTextDataByID(337, LanguageType));	//Wait for host start...
                }

                break;
        }
    }

    /// <summary>
    /// Clears the selected character's new-skill, new-facility and new-equipment markers, runs
    /// OnExit, then loads the level select scene when Cheat.IsCanSelectLevel is set and the next
    /// level otherwise.
    /// </summary>
    void GoToSingleGame()
    {
		DataCache.CurrentPlayerInfo.ClearNewSkill(UICharacterSelect.SelectCharacterType);
        DataCache.CurrentPlayerInfo.ClearNewFacilities(UICharacterSelect.SelectCharacterType);
        DataCache.CurrentPlayerInfo.ClearNewEquip(UICharacterSelect.SelectCharacterType);
        OnExit();
        if (Cheat.IsCanSelectLevel)
        {
            Global.LoadScene(Global.LevelSelectSceneName);
        }
        else
        {
            Global.LoadNextLevel();
        }
    }

    /// <summary>
    /// Same clearing and exit steps as GoToSingleGame, but always loads through
    /// Global.LoadScene2Level.
    /// </summary>
    void GoToSinagleMap2Game()
    {
		DataCache.CurrentPlayerInfo.ClearNewSkill(UICharacterSelect.SelectCharacterType);
        DataCache.CurrentPlayerInfo.ClearNewFacilities(UICharacterSelect.SelectCharacterType);
        DataCache.CurrentPlayerInfo.ClearNewEquip(UICharacterSelect.SelectCharacterType);
        OnExit();
        Global.LoadScene2Level();
    }

    /// <summary>
    /// The lock toggle on the LAN submenu is False when Global.RoomPassword is null or empty and
    /// True otherwise.
    /// </summary>
    void UpdateLanLock()
    {
        UIRadioBtn b= m_SM_LanNaming.transform.FindChild("Lock").GetComponent<UIRadioBtn>();
        if (Global.RoomPassword == null || Global.RoomPassword == string.Empty)
        {
            b.SetState((int)UIRadioBtn.CONTROL_STATE.False);
        }
        else
        {
            b.SetState((int)UIRadioBtn.CONTROL_STATE.True);
        }
    }

    /// <summary>
    /// WAN twin of UpdateLanLock, reading the same Global.RoomPassword but updating the toggle on
    /// m_SM_Naming.
    /// </summary>
    void UpdateWanLock()
    {
        UIRadioBtn b = m_SM_Naming.transform.FindChild("Lock").GetComponent<UIRadioBtn>();
        if (Global.RoomPassword == null || Global.RoomPassword == string.Empty)
        {
            b.SetState((int)UIRadioBtn.CONTROL_STATE.False);
        }
        else
        {
            b.SetState((int)UIRadioBtn.CONTROL_STATE.True);
        }
    }    

    /// <summary>
    /// Opens the LAN naming submenu and makes sure a player name exists. It fills in the localized
    /// labels, hooks the name field's focus, commit and validation delegates, then switches to LAN
    /// mode and redraws the difficulty bar and lock.
    /// </summary>
    void PressLanButton()
    {
        PlayShowSubMenuAnimation(m_SM_LanNaming);
        string localPlayerName = DataCache.CurrentPlayerInfo.GetPlayerName();
        if (localPlayerName == null || localPlayerName == string.Empty)
        {
            // Unity's integer Random.Range excludes its upper bound, so generated names run from
            // "Player1" to "Player9998". The name is saved at once, so it is reused next time.
            localPlayerName = "Player" + UnityEngine.Random.Range(1, 9999);
            DataCache.CurrentPlayerInfo.SetPlayerName(localPlayerName);
        }
        // Kept as the fallback that InputNameLostFouces restores when the player commits an empty
        // name.
        m_lastInputName = localPlayerName;
        UITextField uiInput = m_SM_LanNaming.transform.FindChild("NameBar").GetComponent<UITextField>();
        SpriteText namingTile = m_SM_LanNaming.transform.FindChild("NameBar/Text_Title").GetComponent<SpriteText>();
        SpriteText hostText = m_SM_LanNaming.transform.FindChild("Button_Host/Text").GetComponent<SpriteText>();
        SpriteText searchText = m_SM_LanNaming.transform.FindChild("Button_Search/Text").GetComponent<SpriteText>();
        namingTile.Text = DataTables.GetTextDataByID(322, LanguageType);	//Name:
        hostText.Text = DataTables.GetTextDataByID(323, LanguageType);		//Host
        searchText.Text = DataTables.GetTextDataByID(324, LanguageType);	//Search
        uiInput.Text = localPlayerName;
        uiInput.AddFocusDelegate(this.InputNameGetFouces);
        uiInput.AddCommitDelegate(this.InputNameLostFouces);
		uiInput.SetValidationDelegate(this.InputValidator);
        // The mode must be set before ChangeMultiDiffUi, which chooses its panel from
        // m_MultiState; in the other order the previous mode's panel would be redrawn.
        m_MultiState = MultiState.LAN;
        ChangeMultiDiffUi();
        UpdateLanLock();
    }

    /// <summary>
    /// Host-only, and only with at least one client connected. It drops the first connection with a
    /// disconnect notification and sets IsServerRemove. It then hides the start button by switching
    /// to MULIT_DONE, refreshes the host panel, destroys the temporary player and restarts LAN
    /// announcing.
    /// </summary>
    void PressRemovePlayerButton()
    {
        if (Network.isServer && Network.connections.Length > 0)
        {
			IsServerRemove = true;
            Network.CloseConnection(Network.connections[0], true);
            ChangeStartButtonState(StartButtonState.MULIT_DONE);         
            UpdateHosetSetUi();
            DestroyNetworkPlayerTemp();
            StartLanBroadCasting();
        }
    }

    /// <summary>
    /// Does nothing outside LAN mode. The broadcast component is added to this GameObject on first
    /// use and reused after that. Any running LAN function is stopped before announcing starts, and
    /// the found and not-found callbacks are assigned after that.
    /// </summary>
    void StartLanBroadCasting()
    {
        if (m_MultiState == MultiState.LAN)
        {
            if (m_lanBS == null)
                m_lanBS = this.gameObject.AddComponent<LANBroadcastService>();
            m_lanBS.StopAllLANFunction();
			m_lanBS.StartAnnounceBroadCasting();
            m_lanBS.delWhenServerFound = this.OnFindLoaclServerOK;
            m_lanBS.delWhenServerMustStarted = this.OnFindLoaclServerNO;
        }
    }

    /// <summary>
    /// Empties the field when it gains focus, so typing starts from a blank name.
    /// </summary>
    private void InputNameGetFouces(UITextField field)
    {
        field.Text = string.Empty;
    }

    /// <summary>
    /// On commit, an empty entry puts m_lastInputName back into both the field and the saved name.
    /// m_lastInputName itself is not updated here, so the fallback stays the name shown when the
    /// submenu opened.
    /// </summary>
    void InputNameLostFouces(IKeyFocusable control)
    {
        string name = control.Content;

        if (name == null || name == string.Empty)
        {
            // A local is passed only because SetInputText takes this argument by ref.
            int controlKeyUp = 0;
            control.SetInputText(m_lastInputName, ref controlKeyUp);
            name = m_lastInputName;
        }

        DataCache.CurrentPlayerInfo.SetPlayerName(name);
    }

    /// <summary>
    /// WAN counterpart of PressLanButton. It uses the same name handling and labels on m_SM_Naming,
    /// but also rebuilds the server list before switching to WAN mode and redrawing the difficulty
    /// bar and lock.
    /// </summary>
    void PressWanButton()
    {       
        PlayShowSubMenuAnimation(m_SM_Naming);
        string localPlayerName = DataCache.CurrentPlayerInfo.GetPlayerName();
        if (localPlayerName == null || localPlayerName == string.Empty)
        {
            localPlayerName = "Player" + UnityEngine.Random.Range(1, 9999);
            DataCache.CurrentPlayerInfo.SetPlayerName(localPlayerName);
        }
        m_lastInputName = localPlayerName;
        UITextField uiInput = m_SM_Naming.transform.FindChild("NameBar").GetComponent<UITextField>();
        SpriteText namingTile = m_SM_Naming.transform.FindChild("NameBar/Text_Title").GetComponent<SpriteText>();
        SpriteText hostText = m_SM_Naming.transform.FindChild("Button_Host/Text").GetComponent<SpriteText>();
        SpriteText searchText = m_SM_Naming.transform.FindChild("Button_Search/Text").GetComponent<SpriteText>();
        namingTile.Text = DataTables.GetTextDataByID(322, LanguageType);	//Name:
        hostText.Text = DataTables.GetTextDataByID(323, LanguageType);		//Host
        searchText.Text = DataTables.GetTextDataByID(324, LanguageType);	//Search
        uiInput.Text = localPlayerName;
        uiInput.AddFocusDelegate(this.InputNameGetFouces);
        uiInput.AddCommitDelegate(this.InputNameLostFouces);
        uiInput.SetValidationDelegate(this.InputValidator);

        InitWanServerList();
        m_MultiState = MultiState.WAN;
        ChangeMultiDiffUi();
        UpdateWanLock();
    }

    /// <summary>
    /// Validates Input Text(Used as a delegate for UITextField
    /// </summary>
    /// <param name="field">Field being assigned</param>
    /// <param name="text">Text to be Validated</param>
    /// <returns></returns>
    private string InputValidator(UITextField field, string text)
    {
		// Filter Input text to allow only digits and letters using Regular Expression Class
		text = Regex.Replace(text, "[^A-Za-z0-9]", string.Empty);
        return text;
    }

    /// <summary>
    /// Rebuilds the WAN server scroll list from Global.ServerInfoList. Each entry has the form
    /// name|delay|ip|port|facilitatorIp|facilitatorPort, and each valid one becomes a row with a
    /// signal icon and a check mark.
    /// </summary>
    void InitWanServerList()
    {
        UIScrollList uiScrollList = m_SM_Naming.transform.FindChild("ScrollList").GetComponent<UIScrollList>();
        GameObject itemObj = (GameObject)Resources.Load("UI/SHOP/Item_Sever");
        uiScrollList.ClearList(true);
        // Count is tested first, so the list is never indexed when it is empty. An empty list or
        // an empty or null first entry is replaced by a single default entry with delay 0, built
        // from the Global master server and facilitator settings.
        if (Global.ServerInfoList.Count <= 0 || Global.ServerInfoList[0] == string.Empty || Global.ServerInfoList[0] == null)
        {
            string serverInfo = "Server1|0|" + Global.MasterServerIp + "|" + Global.MasterServerPort + "|" +
                                        Global.FacilitatorServerIp + "|" + Global.FacilitatorServerPort;
			Global.ServerInfoList.Clear();
            Global.ServerInfoList.Add(serverInfo);
        } 
            
        bool isFindServer = false;
        int index = 0; 
        for (int i = 0; i < Global.ServerInfoList.Count; i++)
        {
            GameObject itemToAdd = (GameObject)Instantiate(itemObj);
            UIButton itemButton = itemToAdd.transform.FindChild("Button").GetComponent<UIButton>();
            PackedSprite chose = itemToAdd.transform.FindChild("CheckMark").GetComponent<PackedSprite>();
            PackedSprite badSignal = itemToAdd.transform.FindChild("Signal/Bad").GetComponent<PackedSprite>();
            PackedSprite gooldSignal = itemToAdd.transform.FindChild("Signal/Good").GetComponent<PackedSprite>();
            PackedSprite perfectSignal = itemToAdd.transform.FindChild("Signal/Perfect").GetComponent<PackedSprite>();
            SpriteText itemText = itemToAdd.transform.FindChild("Text").GetComponent<SpriteText>();
			// Entries that do not split into exactly six fields are skipped. index counts only
			// accepted entries, so a row's ButtonParam equals its position in the scroll list even
			// when i does not.
			string[] param = Global.ServerInfoList[i].Split('|');
            if (param.Length == 6)
            {
                itemButton.ButtonStrParam = Global.ServerInfoList[i];
                itemButton.ButtonParam = index;

                string serverName = param[0];
                // int.Parse throws on a non-numeric delay, which stops the list build at that
                // entry.
                int delay = int.Parse(param[1]);
                // The row matching m_lastSelectServer is applied to the master server settings, so
                // rebuilding the list keeps the previous choice active.
                if (m_lastSelectServer == index)
                {
                    SetMasterServerInfo(Global.ServerInfoList[i]);
                }
                // Delay 0, 1 and 2 each show exactly one of the perfect, good or bad icons. Any
                // other value leaves all three as the item prefab has them.
                switch (delay)
                {
                    case 0:
                        perfectSignal.SetHideForScroll(false);
                        gooldSignal.SetHideForScroll(true);
                        badSignal.SetHideForScroll(true);
                        break;
                    case 1:
                        perfectSignal.SetHideForScroll(true);
                        gooldSignal.SetHideForScroll(false);
                        badSignal.SetHideForScroll(true);
                        break;
                    case 2:
                        perfectSignal.SetHideForScroll(true);
                        gooldSignal.SetHideForScroll(true);
                        badSignal.SetHideForScroll(false);
                        break;
                }

                if (m_lastSelectServer == index)
                {
                    chose.SetHideForScroll(false);
                    isFindServer = true;
                }
                else
                {
                    chose.SetHideForScroll(true);
                }

                itemText.Text = serverName;
                uiScrollList.AddItem(itemToAdd);
                index++;
            }
        }

    }

    /// <summary>
    /// Moves the check mark to the row at position indexParam, stores that position in
    /// m_lastSelectServer and applies strParam to the master server settings. Rows are matched by
    /// scroll-list position, which equals the ButtonParam set in InitWanServerList. If no row
    /// matches, every check mark is hidden and the previous selection stays stored.
    /// </summary>
    public void ChangeMasterServer(string strParam, int indexParam)
    {
        UIScrollList uiScrollList = m_SM_Naming.transform.FindChild("ScrollList").GetComponent<UIScrollList>();
        if (uiScrollList)
        {
            for (int i = 0; i < uiScrollList.Count; i++)
            {
                IUIListObject obj = uiScrollList.GetItem(i);
                if (obj != null)
                {
                    PackedSprite chose = obj.transform.FindChild("CheckMark").GetComponent<PackedSprite>();
                    if (i == indexParam)
                    {
                        m_lastSelectServer = i;
                        chose.SetHideForScroll(false);
                        SetMasterServerInfo(strParam);
                    }
                    else
                    {
                        chose.SetHideForScroll(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Splits a six-field server entry and assigns Unity's MasterServer address and port and the
    /// NAT facilitator address and port. A null string or a wrong field count leaves the settings
    /// unchanged. Non-numeric port fields make int.Parse throw before anything is assigned.
    /// </summary>
    void SetMasterServerInfo(string info)
    {
        if (info != null)
        {
        string[] param = info.Split('|');
        if (param.Length == 6)
        {
            string serverName = param[0];
            int delay = int.Parse(param[1]);
            string ip = param[2];
            int port = int.Parse(param[3]);
            string facilitatorIP = param[4];
            int facilitatorPort = int.Parse(param[5]);
            MasterServer.ipAddress = ip;
            MasterServer.port = port;
            Network.natFacilitatorIP = facilitatorIP;
            Network.natFacilitatorPort = facilitatorPort;
        }
        }
    }

    /// <summary>
    /// Plays the dismiss transition on the WAN naming submenu, which also releases the input lock
    /// unless something still needs it.
    /// </summary>
    void HideSubmenuNameing()
    {
        PlayHideSubMenuAnimation(m_SM_Naming);
    }

    /// <summary>
    /// Same dismiss path as HideSubmenuNameing, applied to the LAN naming submenu.
    /// </summary>
    void HideSubmenuLanNameing()
    {
        PlayHideSubMenuAnimation(m_SM_LanNaming);
    }

    /// <summary>
    /// Overwrites the selected slot if it already holds a skill, and otherwise appends the skill.
    /// skillCount is read before the change, and the usable maximum is one lower when the
    /// character's extra skill slot is locked. If MAX_EQUIPPED_SKILL were 4 with the slot locked,
    /// the maximum would be 3, and the cursor would advance only when the count before this equip
    /// was 0 or 1.
    /// </summary>
    void EquipSkill(string name)
    {
        int skillCount = DataCache.CurrentPlayerInfo.GetEquippedSkillCount(UIShop.SelectCharacterType);
        if (m_CurSelectSkillIndex < skillCount)
        {
            DataCache.CurrentPlayerInfo.SetEquippedSkill(UIShop.SelectCharacterType, m_CurSelectSkillIndex, name);
        }
        else
        {
            DataCache.CurrentPlayerInfo.AddEquippedSkill(UIShop.SelectCharacterType, name);
        }
        int maxEquipCount = Global.MAX_EQUIPPED_SKILL;
        if (!DataCache.CurrentPlayerInfo.IsSkillSlotUnlock(UICharacterSelect.SelectCharacterType))
            maxEquipCount--;
        if (skillCount < maxEquipCount - 1)
        {
            SetSelectSkillActiveButton(m_CurSelectSkillIndex + 1);
        }
        UpdateSelectSkillAllButton();
    }

    /// <summary>
    /// Removes the skill at index, then, while the new count is below MAX_EQUIPPED_SKILL - 1, moves
    /// the active slot to the position just past the last equipped skill. Unlike EquipSkill, this
    /// limit does not consider the slot lock.
    /// </summary>
    void CancelEquipSkill(int index)
    {
        DataCache.CurrentPlayerInfo.DelEquippedSkill(UIShop.SelectCharacterType, index);
        int skillCount = DataCache.CurrentPlayerInfo.GetEquippedSkillCount(UIShop.SelectCharacterType);        
        if (skillCount < Global.MAX_EQUIPPED_SKILL - 1)
        {
            SetSelectSkillActiveButton(skillCount);
        }
        UpdateSelectSkillAllButton();
    }

    /// <summary>
    /// Moves the active skill slot without equipping anything, then redraws every skill slot
    /// button.
    /// </summary>
    void SelectEquipSkillPos(int index)
    {
        SetSelectSkillActiveButton(index);
        UpdateSelectSkillAllButton();
    }

    /// <summary>
    /// Selecting a facility slot makes it active and opens the facility picker for it.
    /// </summary>
    void SelectFacilitiesPos(int index)
    {
        SetSelectFacilitiesActiveButton(index);
        ShowEquipFacilities();
    }

    /// <summary>
    /// Stores the picked facility type in the active slot for the selected character, redraws the
    /// slots, keeps the same slot active and closes the picker.
    /// </summary>
    void EquipFacilities(int type)
    {
        DataCache.CurrentPlayerInfo.SetFacilitiesPosType(m_CurSelectFacilitiesIndex, type, (int)UICharacterSelect.SelectCharacterType);
        UpdateSelectFacilities();
        SetSelectFacilitiesActiveButton(m_CurSelectFacilitiesIndex);
        HideEquipFacilities();
    }

    /// <summary>
    /// Writing -1 clears the slot. If the cleared slot was the active one,
    /// FindFacilitiesActiveButton picks a new active slot; otherwise the current one is reselected
    /// after the redraw.
    /// </summary>
    void CancelFacilities(int index)
    {
        DataCache.CurrentPlayerInfo.SetFacilitiesPosType(index, -1, (int)UICharacterSelect.SelectCharacterType);
        UpdateSelectFacilities();
        if (m_CurSelectFacilitiesIndex == index)
        {
            FindFacilitiesActiveButton();
        }
        else
        {
            SetSelectFacilitiesActiveButton(m_CurSelectFacilitiesIndex);
        }        
    }

    /// <summary>
    /// Clears the static Active reference so it no longer points at this destroyed shop.
    /// </summary>
    public void OnDestroy()
    {
        Active = null;
    }

    /// <summary>
    /// Only objects with a UIPanel are animated. Besides the bring-in transition, input is limited
    /// to the Global.UIFG_Layer layer and the submenu mask is shown to block the UI behind it.
    /// </summary>
    public void PlayShowSubMenuAnimation(GameObject subMenu)
    {
        if (subMenu)
        {
            UIPanel panel = subMenu.GetComponent<UIPanel>();
            if (panel)
            {
                panel.StartTransition(UIPanelManager.SHOW_MODE.BringInForward);
                SetBgBlur(true);
                UIManager.instance.SetSpecialCheckLayer(Global.UIFG_Layer);
                m_SubMenuMask.SetActiveRecursively(true);
            }
        }
    }

    /// <summary>
    /// Reverse of PlayShowSubMenuAnimation. The input limit is lifted only when
    /// IsNeedStillLockInput returns false, so another open popup keeps input restricted.
    /// </summary>
    public void PlayHideSubMenuAnimation(GameObject subMenu)
    {
        if (subMenu)
        {
            UIPanel panel = subMenu.GetComponent<UIPanel>();
            if (panel)
            {
                panel.StartTransition(UIPanelManager.SHOW_MODE.DismissForward);
                SetBgBlur(false);
                if (!IsNeedStillLockInput())
                {
                    UIManager.instance.UnSetSpecialCheckLayer();
                }
                m_SubMenuMask.SetActiveRecursively(false);
            }
        }
    }

    public void SetBgBlur(bool value)
    {
    }

    /// <summary>
    /// Must run before ShowQuitGameSubmenu or QuitGameCancell, because both use
    /// m_quieGameSubmenuObj, which is assigned here.
    /// </summary>
    void InitQuitGameSubMenu()
    {
        m_quieGameSubmenuObj = m_quieGameSubmenu;
        m_quieGameSubmenuObj.SetActiveRecursively(false);
    }

    /// <summary>
    /// Starts the dismiss transition and then deactivates the submenu in the same call.
    /// </summary>
    public void QuitGameCancell()
    {
        PlayHideSubMenuAnimation(m_quieGameSubmenuObj);
        m_quieGameSubmenuObj.SetActiveRecursively(false);
    }

    /// <summary>
    /// Activates the submenu first, then sets its localized title, then plays the show transition.
    /// </summary>
    public void ShowQuitGameSubmenu()
    {
		m_quieGameSubmenuObj.SetActiveRecursively(true);
        SpriteText quieGameSubmenuTitle = m_quieGameSubmenuObj.transform.FindChild("BG/Text").GetComponent<SpriteText>();
        quieGameSubmenuTitle.Text = DataTables.GetTextDataByID(286, LanguageType);
        PlayShowSubMenuAnimation(m_quieGameSubmenuObj);
    }

    /// <summary>
    /// Ignored while the shop panel is transitioning. It toggles between Weapon_A and Weapon_B, and
    /// any other current type, such as an outfit tab, becomes Weapon_A. The choice is remembered in
    /// m_LastSelectWeaponType, the active level info is told about the change if one exists, and
    /// the weapon panel is rebuilt.
    /// </summary>
    public void ChangeSelectEquipWeapon()
    {
        if (m_ShopPanel.IsTransitioning)
            return;
        if (m_SelectEquipType == SelectEquipType.Weapon_A)
            m_SelectEquipType = SelectEquipType.Weapon_B;
        else
            m_SelectEquipType = SelectEquipType.Weapon_A;
        m_LastSelectWeaponType = m_SelectEquipType;
        if (LevelInfo.Active)
        {
            LevelInfo.Active.ChangeEquip();
        }
        InitWeaponPanel();
    }

    /// <summary>
    /// Ignored during a shop panel transition. It rebuilds the outfit view only when the tab
    /// actually changes, so pressing the current tab again does nothing.
    /// </summary>
    public void ChangeSelectEquipForHat()
    {
        if (m_ShopPanel.IsTransitioning)
            return;
        if (m_SelectEquipType != SelectEquipType.Outfits_Hat)
        {
            m_SelectEquipType = SelectEquipType.Outfits_Hat;
            InitOutfits();
        }
    }

    /// <summary>
    /// Same guard and change check as ChangeSelectEquipForHat, for the pants tab.
    /// </summary>
    public void ChangeSelectEquipForPants()
    {
        if (m_ShopPanel.IsTransitioning)
            return;
        if (m_SelectEquipType != SelectEquipType.Outfits_Pants)
        {
            m_SelectEquipType = SelectEquipType.Outfits_Pants;
            InitOutfits();
        }
    }

    /// <summary>
    /// Same guard and change check as ChangeSelectEquipForHat, for the torso tab.
    /// </summary>
    public void ChangeSelectEquipForTorso()
    {
        if (m_ShopPanel.IsTransitioning)
            return;
        if (m_SelectEquipType != SelectEquipType.Outfits_Torso)
        {
            m_SelectEquipType = SelectEquipType.Outfits_Torso;
            InitOutfits();
        }
    }
}
