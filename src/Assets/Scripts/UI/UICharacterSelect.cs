/*
 * Drives the character-select screen: it lays out the title, bottom bar and menu buttons, places
 * the two playable characters in front of the camera, and turns taps on the left or right half of
 * the screen into choosing the gunner or choosing (or buying) the explode character. Start builds
 * all menus once and registers the instance in the static Active, but characters are placed only
 * later, from Update, once LevelInfo reports its character objects are created. The options,
 * about, quit and purchase-confirm submenus each hide the main UI with HideGameUI and restore it
 * with ShowGameUI. The shared flag m_CanSelectCharacter, together with the quit panel and
 * purchase-confirm state, decides whether a tap selects a character. Every visible string is
 * pulled from DataTables by text ID in the static LanguageType, so a language change re-runs each
 * text update method.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Singleton-style screen controller; the first instance to start fills Active, and later instances
/// skip all initialisation.
/// </summary>
public class UICharacterSelect : MonoBehaviour
{
    /// <summary>
    /// Shared across scenes because it is static; every DataTables lookup in this class uses it,
    /// and the ChangeLanguage methods overwrite it.
    /// </summary>
    public static TextDataEnum LanguageType = TextDataEnum.ENGLISH;
    /// <summary>
    /// Read by AddSkill and by the scenes loaded after a selection; set just before each scene
    /// load.
    /// </summary>
    public static Global.CharIndex SelectCharacterType = Global.CharIndex.Gunner;
    /// <summary>
    /// Silicon cost of unlocking the explode character, used for the price labels, their red/white
    /// colouring, and the purchase check.
    /// </summary>
    private const int m_BuyExploadPrice = 50;

    /// <summary>
    /// Cleared in OnDestroy so that the next instance of this screen can initialise again.
    /// </summary>
    public static UICharacterSelect Active = null;
    public static float LastPlayTime;

    public GameObject m_BeginBgPerfab = null;
    /// <summary>
    /// Runtime copy of m_BeginBgPerfab; it is faded out and destroyed once the characters are
    /// placed.
    /// </summary>
    private GameObject m_BeginBg = null;
    public Material[] m_hideDownMaterials = new Material[2];
    public Material[] m_hideUpMaterials = new Material[4];
    private Material[] m_ShowDownMaterials = null;
    private Material[] m_ShowUpMaterials = null;
    private Material m_WeaponMaterials = null;
    /// <summary>
    /// Stays false until InitCharacter finds character objects; while false, Update does nothing
    /// but retry the placement.
    /// </summary>
    private bool m_isInitCharacter = false;
    public GameObject BG = null;//bg
    public GameObject BottonBG = null;//BottonBG
    public GameObject BottonBGMask = null;
    public GameObject TitelText = null;//TitelText
    public GameObject m_buttonList = null;
    public GameObject m_ProfileUnlockGunPerfab = null;
    public GameObject m_ProfileUnlockExploadPerfab = null;
    public GameObject m_ProfileLockedPerfab = null;
    public GameObject m_OperationSubmenu = null;
    public GameObject m_BottonGroup = null;
    public GameObject m_AboutSubmenu = null;
    public GameObject m_AboutScollList = null;
    public GameObject m_SubmenuBG = null;
    public GameObject m_CloseButton = null;
    /// <summary>
    /// Points at the scene object from m_ProfileUnlockGunPerfab once InitUnlockProfile has run; the
    /// show/hide methods skip it while null.
    /// </summary>
    private GameObject m_ProfileUnlockGuner = null;
    private GameObject m_ProfileUnlockExpload = null;
    /// <summary>
    /// Locked-profile panel shown while the explode character is not unlocked; BuyExploader
    /// destroys it on purchase.
    /// </summary>
    private GameObject m_Profilelocked = null;
    /// <summary>
    /// Placement of the SpecialThanks block; UpdateAboutPos reads its position to decide when the
    /// auto-scroll ends.
    /// </summary>
    private EZScreenPlacement m_ThankPlaySp = null;
    /// <summary>
    /// Placement of the whole about submenu; UpdateAboutPos moves it up each frame.
    /// </summary>
    private EZScreenPlacement m_AboutManger = null;
    Vector3 m_AboutStarPos = new Vector3();
    /// <summary>
    /// Only its y (-75) is used, as the stop threshold in UpdateAboutPos.
    /// </summary>
    Vector3 m_AboutEndPos = new Vector3();
    /// <summary>
    /// True pauses the about auto-scroll; set false when the about page opens and true on a press
    /// or at the end.
    /// </summary>
    bool m_AboutStop = true;
    /// <summary>
    /// While true, Update runs UpdateAboutPos every frame.
    /// </summary>
    bool m_AboutIsShow = false;
    Vector3 m_PressMousPoint = new Vector3();
    private GameObject m_AboutReturn = null;

    public GameObject m_moreGames = null;

    GameObject m_badgeObject = null;
    GameObject m_badgeWPlusObject = null;

    public GameObject m_buyExploadButton = null;

    public GameObject m_quieGameSubmenu = null;
    private GameObject m_quieGameSubmenuObj = null;

    public GameObject m_purchaseConfirmGameSubmenu = null;

    /// <summary>
    /// Per-character animation state indexed by (int)Global.CharIndex: 0 means the idle sequence
    /// must be queued, 1 means queued, 2 means the release animation is playing. ShowAllCharacter
    /// resets every slot to 0.
    /// </summary>
    private int[] m_playAnimationStats = new int[4];

    /// <summary>
    /// Tap-to-select gate: HideGameUI and ShowAbout clear it, and ShowGameUI and HideAbout set it
    /// again.
    /// </summary>
    bool m_CanSelectCharacter = true;
    /// <summary>
    /// While true, CheckMousePointer ignores all taps so the billing flow cannot be interrupted by
    /// a character selection.
    /// </summary>
    public bool m_isInPurchaseConfirm = false;

    float AboutHeight = 0;
    float CreditsHeight = 0;
    float SpecialThanksHeight = 0;

    bool m_showInterstitial = false;

    void Start()
    {
        // Only the first instance builds the menus; a second one leaves the existing Active in
        // place and stays uninitialised.
        if (Active == null)
        {
            InitTitle();

            if (m_BeginBgPerfab)
            {
                m_BeginBg = (GameObject)Instantiate(m_BeginBgPerfab);
            }

            m_isInitCharacter = false;

            // Start every character at animation state 0 so UpdateCharacter queues the idle
            // sequence on the first frame after placement.
            for (int i = 0; i < m_playAnimationStats.Length; ++i)
            {
                m_playAnimationStats[i] = 0;
            }
            UpdateSelectButtonText();

            // Runs before any submenu is hidden, because InitMusic looks up children of
            // m_OperationSubmenu and m_SubmenuBG while they are still reachable.
            InitMusic();
            InitMoreGames();
            InitAbout();
            // Runs in Start, before InitCharacter, so an unlock granted here by wave level is
            // already visible when the explode character is placed.
            InitBuyExpoladerButton();
            InitQuitGameSubMenu();
            UpdateButtonList();

            m_showInterstitial = false;
            m_CanSelectCharacter = true;

            // Set only after every Init call has run, so a failure partway through leaves Active
            // null and a later Start retries.
            Active = this;

            if (m_CloseButton)
            {
                m_CloseButton.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// Turns the BlurEffect on the main camera on or off; it does nothing if the camera has no
    /// BlurEffect component.
    /// </summary>
    void SetMainCameraBlur(bool value)
    {
        BlurEffect be = Camera.main.GetComponent<BlurEffect>();
        if (be)
        {
            be.enabled = value;
        }
    }

    //init Title and Bottom
    void InitTitle()
    {
        // Stretches the background to the full screen and the bottom bar and its mask to the
        // screen width. Each sprite's Start is called by hand first, so its ImageSize is ready
        // before PixelSize is set here.
        PackedSprite SBG = BG.GetComponent<PackedSprite>();

        PackedSprite BottomSprite = BottonBG.GetComponent<PackedSprite>();
        PackedSprite BottomSpriteMask = BottonBGMask.GetComponent<PackedSprite>();

        SBG.Start();
        // One pixel taller than the screen, so the full height is covered.
        SBG.PixelSize = new Vector2(Screen.width, Screen.height + 1);

        TitelText.GetComponent<SpriteText>().Text = DataTables.GetTextDataByID(90, LanguageType);

        BottomSprite.Start();
        BottomSpriteMask.Start();

        // Only the width is stretched; the height stays at the sprite's own image height.
        BottomSprite.PixelSize = new Vector2(Screen.width, BottomSprite.ImageSize.y);
        BottomSpriteMask.PixelSize = new Vector2(Screen.width, BottomSpriteMask.ImageSize.y);
    }

    /// <summary>
    /// Refreshes the title label for the current LanguageType; ChangeLanguageUpdate calls it.
    /// </summary>
    void UpdateTitleText()
    {
        TitelText.GetComponent<SpriteText>().Text = DataTables.GetTextDataByID(90, LanguageType);
    }

    //init ui 
    void InitUnlockProfile(Global.CharIndex type)
    {
        // The explode profile is switched on here because InitCharacter or BuyExploader reach this
        // only when that character is selectable; the gunner profile's active state is left as it
        // is.
        if (type == Global.CharIndex.Explode)
        {
            m_ProfileUnlockExploadPerfab.SetActiveRecursively(true);
            m_ProfileUnlockExpload = m_ProfileUnlockExploadPerfab;
            UpdateUnlockProfileText(m_ProfileUnlockExpload, type);
        }
        else
        {
            m_ProfileUnlockGuner = m_ProfileUnlockGunPerfab;
            UpdateUnlockProfileText(m_ProfileUnlockGuner, type);
        }
    }

    /// <summary>
    /// Points m_Profilelocked at the locked-panel object and fills in its labels.
    /// </summary>
    void InitProfileLocked()
    {
        m_Profilelocked = m_ProfileLockedPerfab;
        UpdateLockProfileText();
    }

    /// <summary>
    /// Fills the locked panel's labels and colours the price white when the player's Silicon is at
    /// least 50 and red otherwise. It does nothing once the panel has been destroyed, so language
    /// changes after a purchase are harmless.
    /// </summary>
    void UpdateLockProfileText()
    {
        if (m_Profilelocked != null)
        {
            SpriteText LockeddText = m_Profilelocked.transform.FindChild("LockedText").GetComponent<SpriteText>();
            SpriteText UnlockText = m_Profilelocked.transform.FindChild("UnlockText").GetComponent<SpriteText>();
            SpriteText WaveInfo = m_Profilelocked.transform.FindChild("WaveText").GetComponent<SpriteText>();
            SpriteText MoneyText = m_Profilelocked.transform.FindChild("BuyNumberText").GetComponent<SpriteText>();
            SpriteText BuyText = m_Profilelocked.transform.FindChild("BuyText").GetComponent<SpriteText>();

            LockeddText.Text = DataTables.GetTextDataByID(15, LanguageType);
            UnlockText.Text = DataTables.GetTextDataByID(43, LanguageType);
            WaveInfo.Text = DataTables.GetTextDataByID(98, LanguageType);
            MoneyText.Text = m_BuyExploadPrice.ToString();

            if (DataCache.CurrentPlayerInfo.Silicon >= m_BuyExploadPrice)
            {
                MoneyText.Color = UIShop.MenuColorWhite;
            }
            else
            {
                MoneyText.Color = UIShop.MenuColorRed;
            }

            BuyText.Text = DataTables.GetTextDataByID(244, LanguageType);
        }
    }
    /// <summary>
    /// Fills a profile panel (name, level, play time, wave) for the character of the given type,
    /// searching LevelInfo's current character objects for its Actor. A null panel is skipped,
    /// which is the case for a profile that was never initialised.
    /// </summary>
    void UpdateUnlockProfileText(GameObject ui, Global.CharIndex type)
    {
        if (ui == null) return;

        Actor obj = null;
        foreach (GameObject c in LevelInfo.Active.m_currentCharObjects.ToArray())
        {
            obj = c.GetComponent<Actor>();
            if (obj.m_characterType == type)
            {
                break;
            }
        }

        if (obj)
        {

            SpriteText NameText = ui.transform.FindChild("NameText").GetComponent<SpriteText>();
            SpriteText LevelText = ui.transform.FindChild("LevelText").GetComponent<SpriteText>();
            SpriteText TimeText = ui.transform.FindChild("TimeText").GetComponent<SpriteText>();
            SpriteText WaveInfo = ui.transform.FindChild("WaveText").GetComponent<SpriteText>();
            SpriteText TimeInfo = ui.transform.FindChild("TimeNumberText").GetComponent<SpriteText>();

            if (type == Global.CharIndex.Explode)
            {
                NameText.Text = DataTables.GetTextDataByID(91, LanguageType);
            }
            else
            {
                NameText.Text = DataTables.GetTextDataByID(92, LanguageType);
            }
            // Level is the label text with the stored character level appended directly, with no
            // separator added here.
            LevelText.Text = DataTables.GetTextDataByID(93, LanguageType) + DataCache.CurrentPlayerInfo.GetCharacterLevel((int)type);
            float curPlayerTime = DataCache.CurrentPlayerInfo.GetPlayTime((int)type);
            // Splits the stored play time in seconds into h:m:s without zero padding. Example:
            // 3725 s gives hh = 1, mm = (3725 - 3600) / 60 = 2, ss = 3725 % 60 = 5, shown as
            // "1:2:5".
            int hh = (int)(curPlayerTime / 3600);
            int mm = (int)((curPlayerTime - hh * 3600) / 60);
            int ss = (int)(curPlayerTime % 60);
            TimeText.Text = DataTables.GetTextDataByID(99, LanguageType);
            // For Arabic the order is reversed, so 3725 s is shown as "5:2:1".
            if (LanguageType == TextDataEnum.ARABIC)
            {
                TimeInfo.Text = ss + ":" + mm + ":" + hh;
            }
            else
            {
                TimeInfo.Text = hh + ":" + mm + ":" + ss;
            }
            WaveInfo.Text = DataTables.GetTextDataByID(42, LanguageType) + DataCache.CurrentPlayerInfo.GetWaveLevel((int)type);
        }
    }

    void UpdateSelectButtonText()
    {
    }

    /// <summary>
    /// Resets the main button row: every optional button is switched off and MoreGames is switched
    /// on. Option, About and MoreGames are then laid out 125 pixels apart at x = -125, 0 and +125.
    /// The W-prefixed buttons are optional in the hierarchy and are null-checked; the other
    /// children must exist, or FindChild returns null and GetComponent throws.
    /// </summary>
    void UpdateButtonList()
    {
        EZScreenPlacement esForAbout = m_buttonList.transform.FindChild("About").GetComponent<EZScreenPlacement>();
        EZScreenPlacement esForAchievement = m_buttonList.transform.FindChild("Achievement").GetComponent<EZScreenPlacement>();
        EZScreenPlacement esForLeaderBoard = m_buttonList.transform.FindChild("LeaderBoard").GetComponent<EZScreenPlacement>();
        EZScreenPlacement esForOption = m_buttonList.transform.FindChild("Option").GetComponent<EZScreenPlacement>();
        EZScreenPlacement esForWiGames = m_buttonList.transform.FindChild("WiGames").GetComponent<EZScreenPlacement>();
        EZScreenPlacement esForWiHome = m_buttonList.transform.FindChild("WiHome").GetComponent<EZScreenPlacement>();
        EZScreenPlacement esForMoreGames = m_buttonList.transform.FindChild("MoreGames").GetComponent<EZScreenPlacement>();

        Transform trans_WPlus = m_buttonList.transform.FindChild("WPlus");
        EZScreenPlacement esForWPlus = null;
        if (trans_WPlus)
        {
            esForWPlus = trans_WPlus.GetComponent<EZScreenPlacement>();
        }

        Transform trans_WPlusInvite = m_buttonList.transform.FindChild("WPlusInvite");
        EZScreenPlacement esForWPlusInvite = null;
        if (trans_WPlusInvite)
        {
            esForWPlusInvite = trans_WPlusInvite.GetComponent<EZScreenPlacement>();
        }

        Transform trans_WPlusLeaderboard = m_buttonList.transform.FindChild("WPlusLeaderboard");
        EZScreenPlacement esForWPlusLeaderboard = null;
        if (trans_WPlusLeaderboard)
        {
            esForWPlusLeaderboard = trans_WPlusLeaderboard.GetComponent<EZScreenPlacement>();
        }

        Transform trans_WPlusInviteCode = m_buttonList.transform.FindChild("WPlusInviteCode");
        EZScreenPlacement esForWPlusInviteCode = null;
        if (trans_WPlusInviteCode)
        {
            esForWPlusInviteCode = trans_WPlusInviteCode.GetComponent<EZScreenPlacement>();
            esForWPlusInviteCode.gameObject.SetActiveRecursively(false);
        }

        int offset = 125;
        esForMoreGames.gameObject.SetActiveRecursively(true);
        esForAchievement.gameObject.SetActiveRecursively(false);
        esForLeaderBoard.gameObject.SetActiveRecursively(false);
        if (esForWPlus) esForWPlus.gameObject.SetActiveRecursively(false);
        if (esForWPlusInvite) esForWPlusInvite.gameObject.SetActiveRecursively(false);
        if (esForWPlusLeaderboard) esForWPlusLeaderboard.gameObject.SetActiveRecursively(false);
        if (esForWPlusInviteCode) esForWPlusInviteCode.gameObject.SetActiveRecursively(false);
        if (esForWiGames) esForWiGames.gameObject.SetActiveRecursively(false);
        if (esForWiHome) esForWiHome.gameObject.SetActiveRecursively(false);
        if (m_badgeWPlusObject) m_badgeWPlusObject.SetActiveRecursively(false);

        esForOption.PositionOnScreen(0 - offset, 0, 1);
        esForAbout.PositionOnScreen(0, 0, 1);
        esForMoreGames.PositionOnScreen(offset, 0, 1);
    }

    /// <summary>
    /// Before the characters are placed, each frame only retries InitCharacter; input, animation
    /// and the about scroll start the frame after placement succeeds.
    /// </summary>
    void Update()
    {
        if (!m_isInitCharacter)
        {
            InitCharacter();
        }
        else
        {
            // The Escape key, which is also the Android back button, opens the quit confirmation.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                ShowQuitGameSubmenu();
            }

            UpdateCharacter();
            if (m_AboutIsShow)
                UpdateAboutPos();
            CheckMousePointer();
            if (!m_showInterstitial)
            {
                m_showInterstitial = true;
            }
        }
    }

    /// <summary>
    /// Waits until LevelInfo exists and reports creation done, then places each character that has
    /// both CharacterAi and Actor. If none qualifies, m_isInitCharacter stays false and Update
    /// calls this again next frame.
    /// </summary>
    void InitCharacter()
    {
        if (LevelInfo.Active && LevelInfo.m_createDone)
        {
            foreach (GameObject c in LevelInfo.Active.m_currentCharObjects.ToArray())
            {
                CharacterAi obj = c.GetComponent<CharacterAi>();
                Actor actor = c.GetComponent<Actor>();

                if (obj && actor)
                {
                    if (actor.m_characterType == Global.CharIndex.Gunner)
                    {
                        // Gunner faces 214 degrees and stands at 9/20 of the screen width. The
                        // integer division means that on a 960-wide screen 960 / 20 * 9 = 432
                        // pixels, 70 pixels up, 3.6 units from the camera; only x and y of the
                        // result are used.
                        c.transform.eulerAngles = new Vector3(0, 214, 0);

                        Vector3 targetPos = new Vector3(Screen.width / 20 * 9, 70, 3.6f);
                        Vector3 pos = Camera.mainCamera.ScreenToWorldPoint(targetPos);
                        pos.z = c.transform.position.z;
                        c.transform.position = pos;

                        InitUnlockProfile(Global.CharIndex.Gunner);
                    }
                    else if (actor.m_characterType == Global.CharIndex.Explode)
                    {
                        // Unlocked: show the explode profile and remove the locked panel for good.
                        // Locked: hide the unlocked profile and fill the locked panel with the
                        // price instead.
                        if (DataCache.CurrentPlayerInfo.IsCanSelectExpload())
                        {
                            InitUnlockProfile(Global.CharIndex.Explode);
                            Destroy(m_ProfileLockedPerfab);
                        }
                        else
                        {
                            m_ProfileUnlockExploadPerfab.SetActiveRecursively(false);
                            HideExplod(c);
                            InitProfileLocked();
                        }

                        c.transform.eulerAngles = new Vector3(0, 164, 0);
                        // Explode stands at 12/20 of the width (576 on a 960-wide screen), facing
                        // 164 degrees, and one unit further back in z than its current position.
                        Vector3 targetPos = new Vector3(Screen.width / 20 * 12, 70, 3.6f);
                        Vector3 pos = Camera.mainCamera.ScreenToWorldPoint(targetPos);
                        pos.z = c.transform.position.z + 1;
                        c.transform.position = pos;
                    }
                    m_isInitCharacter = true;
                }
            }

            // The intro fade and the fixed camera pose are applied once, in the same frame the
            // characters are first placed.
            if (m_isInitCharacter)
            {
                PlayBeginBGAnimation();
                Camera.mainCamera.transform.position = new Vector3(0, 1.205548f, 2.084610f);
                Camera.mainCamera.transform.eulerAngles = new Vector3(6.53f, 0, 0);
            }
        }
    }
    /// <summary>
    /// Fades the intro overlay's alpha from 1 to 0 over 2 seconds with linear easing and no delay;
    /// DistroyBeginBg runs when the fade ends. InitOption runs in every case, but with no overlay
    /// the fade callback, and so SendGameCenter, never fires.
    /// </summary>
    private void PlayBeginBGAnimation()
    {
        if (m_BeginBg)
        {
            SimpleSprite ss = m_BeginBg.GetComponent<SimpleSprite>();
            if (ss)
            {
                Color fromColor = ss.Color;
                Color toColor = ss.Color;
                fromColor.a = 1.0f;
                toColor.a = 0;

                FadeSprite.Do(ss, EZAnimation.ANIM_MODE.FromTo, fromColor, toColor, EZAnimation.GetInterpolator(EZAnimation.EASING_TYPE.Linear), 2f, 0f, null, DistroyBeginBg);
            }
        }

        InitOption();
    }
    /// <summary>
    /// Fade-complete callback: removes the overlay and then reports achievements and leaderboards.
    /// </summary>
    private void DistroyBeginBg(EZAnimation anim)
    {
        GameObject.Destroy(m_BeginBg);
        SendGameCenter();
    }

    private void HideExplod(GameObject go)
    {
    }

    private void ShowExplod(GameObject go)
    {
    }

    /// <summary>
    /// Steps the per-character animation state each frame. In state 0 it plays idle, queues three
    /// more idles and then the release animation, and moves to 1. Once the release animation is
    /// seen playing it moves to 2. When the release animation stops it returns to 0 and the
    /// sequence is queued again, so the loop repeats.
    /// </summary>
    void UpdateCharacter()
    {
        foreach (GameObject c in LevelInfo.Active.m_currentCharObjects.ToArray())
        {
            Actor obj = c.GetComponent<Actor>();
            if (obj)
            {
                // Indexing by m_characterType requires that value to be below 4, the length of
                // m_playAnimationStats.
                if (m_playAnimationStats[(int)obj.m_characterType] == 0)
                {
                    AnimationManager.PlayAnimation(c.transform, Global.Animation_Idle);
                    AnimationManager.PlayAnimation(c.transform, Global.Animation_Idle, true);
                    AnimationManager.PlayAnimation(c.transform, Global.Animation_Idle, true);
                    AnimationManager.PlayAnimation(c.transform, Global.Animation_Idle, true);
                    AnimationManager.PlayAnimation(c.transform, Global.Animation_Release2, true);
                    m_playAnimationStats[(int)obj.m_characterType] = 1;
                }

                if (m_playAnimationStats[(int)obj.m_characterType] == 1
                    && AnimationManager.IsPlaying(c.transform, Global.Animation_Release2))
                {
                    m_playAnimationStats[(int)obj.m_characterType] = 2;
                }

                if (m_playAnimationStats[(int)obj.m_characterType] == 2
                    && !AnimationManager.IsPlaying(c.transform, Global.Animation_Release2))
                {
                    m_playAnimationStats[(int)obj.m_characterType] = 0;
                }
            }
        }
    }

    /// <summary>
    /// Records the gunner as the selection. On the very first game it clears the first-game flag,
    /// equips the skills already unlocked and loads the first-wave scene; otherwise it loads the
    /// shop scene.
    /// </summary>
    public void SelectGun()
    {
        SelectCharacterType = Global.CharIndex.Gunner;

        if (DataCache.CurrentPlayerInfo.IsFirstToGame())
        {
            // Cleared before the scene load, so this branch is taken only once per player profile.
            DataCache.CurrentPlayerInfo.SetFirstToGame(false);
            AddSkill();
            Global.LoadScene(Global.FisrtWaveSceneName);
        }
        else
        {
            Global.LoadScene(Global.ShopSceneName);
        }
    }

    /// <summary>
    /// Same flow as SelectGun, but for the explode character.
    /// </summary>
    public void SelectExplode()
    {
        SelectCharacterType = Global.CharIndex.Explode;

        if (DataCache.CurrentPlayerInfo.IsFirstToGame())
        {
            DataCache.CurrentPlayerInfo.SetFirstToGame(false);
            AddSkill();
            Global.LoadScene(Global.FisrtWaveSceneName);
        }
        else
        {
            Global.LoadScene(Global.ShopSceneName);
        }
    }

    /// <summary>
    /// Pushes all achievements and then all leaderboards through their managers; it is called once
    /// the intro overlay has faded.
    /// </summary>
    public void SendGameCenter()
    {
        AchievementManager.ReportAllAchievements();
        LeaderboardManager.ReportAllLeaderboards();
    }

    /// <summary>
    /// Equips each skill of the selected character whose prefab unlock level is at most the
    /// character's current wave level. Example: at wave level 3, a skill with m_unlockLevel 2 is
    /// equipped and one with 5 is not. Names without a prefab or a Skill component are skipped.
    /// </summary>
    public void AddSkill()
    {
        if (DataCache.CurrentPlayerInfo != null)
        {
            int sWaveLevel = DataCache.CurrentPlayerInfo.GetWaveLevel((int)SelectCharacterType);
            // The skill-name table is indexed by character type, so SelectCharacterType must be
            // set before this call.
            List<string> stringList = DataCache.m_stringSkill[(int)SelectCharacterType];
            for (int i = 0; i < stringList.Count; ++i)
            {
                GameObject skillObj = Actor.GetSkillPerfabObject(stringList[i]);
                if (skillObj)
                {
                    Skill skill = skillObj.GetComponent<Skill>();
                    if (skill && skill.m_unlockLevel <= sWaveLevel)
                    {
                        DataCache.CurrentPlayerInfo.AddEquippedSkill(SelectCharacterType, stringList[i]);
                    }
                }
            }
        }
    }

    public void ShowLeadborad()
    {
    }

    public void ShowAchievements()
    {
    }

    /// <summary>
    /// Opens the options panel: the main UI is hidden first, which also blocks character taps, then
    /// the panel's labels are refreshed before its slide-in transition starts.
    /// </summary>
    public void ShowOperation()
    {
        HideGameUI();

        if (m_OperationSubmenu)
        {
            m_OperationSubmenu.SetActiveRecursively(true);
            UpdateOperationSubMenu();
            m_OperationSubmenu.GetComponent<UIPanel>().StartTransition(UIPanelManager.SHOW_MODE.BringInForward);
        }

        if (m_SubmenuBG)
        {
            m_SubmenuBG.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// Hides both profiles, the locked panel, the button row and the buy button, and blocks
    /// character selection. Objects already destroyed or never set are skipped.
    /// </summary>
    public void HideGameUI()
    {
        if (m_ProfileUnlockGuner != null)
        {
            m_ProfileUnlockGuner.SetActiveRecursively(false);
        }

        if (m_ProfileUnlockExpload != null)
        {
            m_ProfileUnlockExpload.SetActiveRecursively(false);
        }

        if (m_Profilelocked != null)
        {
            m_Profilelocked.SetActiveRecursively(false);
        }

        if (m_buttonList)
        {
            m_buttonList.SetActiveRecursively(false);
        }

        if (m_buyExploadButton)
        {
            m_buyExploadButton.SetActiveRecursively(false);
        }
        m_CanSelectCharacter = false;
    }

    /// <summary>
    /// Restores the main UI after a submenu closes and allows character taps again. The button row
    /// ends up with only About and Option active, plus the separate MoreGames object. The buy
    /// button comes back only while the explode character is still locked, and all characters are
    /// reactivated with their animation state reset.
    /// </summary>
    public void ShowGameUI()
    {
        if (m_ProfileUnlockGuner != null)
        {
            m_ProfileUnlockGuner.SetActiveRecursively(true);
        }

        if (m_ProfileUnlockExpload != null)
        {
            m_ProfileUnlockExpload.SetActiveRecursively(true);
        }

        if (m_Profilelocked != null)
        {
            m_Profilelocked.SetActiveRecursively(true);
        }

        if (m_buttonList)
        {
            m_buttonList.SetActiveRecursively(true);

            Transform trans_WPlus = m_buttonList.transform.FindChild("WPlus");
            EZScreenPlacement esForWPlus = null;
            if (trans_WPlus)
            {
                esForWPlus = trans_WPlus.GetComponent<EZScreenPlacement>();
            }

            Transform trans_WPlusInvite = m_buttonList.transform.FindChild("WPlusInvite");
            EZScreenPlacement esForWPlusInvite = null;
            if (trans_WPlusInvite)
            {
                esForWPlusInvite = trans_WPlusInvite.GetComponent<EZScreenPlacement>();
            }

            Transform trans_WPlusLeaderboard = m_buttonList.transform.FindChild("WPlusLeaderboard");
            EZScreenPlacement esForWPlusLeaderboard = null;
            if (trans_WPlusLeaderboard)
            {
                esForWPlusLeaderboard = trans_WPlusLeaderboard.GetComponent<EZScreenPlacement>();
            }

            Transform trans_WPlusInviteCode = m_buttonList.transform.FindChild("WPlusInviteCode");
            EZScreenPlacement esForWPlusInviteCode = null;
            if (trans_WPlusInviteCode)
            {
                esForWPlusInviteCode = trans_WPlusInviteCode.GetComponent<EZScreenPlacement>();
            }

            // The whole row is switched off again, so only the two children re-enabled below stay
            // visible.
            m_buttonList.SetActiveRecursively(false);
            EZScreenPlacement esForAbout = m_buttonList.transform.FindChild("About").GetComponent<EZScreenPlacement>();
            EZScreenPlacement esForOption = m_buttonList.transform.FindChild("Option").GetComponent<EZScreenPlacement>();

            esForAbout.gameObject.SetActiveRecursively(true);
            esForOption.gameObject.SetActiveRecursively(true);

            m_moreGames.SetActiveRecursively(true);
        }
        if (!DataCache.CurrentPlayerInfo.IsCanSelectExpload() && (m_buyExploadButton))
        {
            m_buyExploadButton.SetActiveRecursively(true);
        }

        m_CanSelectCharacter = true;
        //show all character
        ShowAllCharacter();
        ShowBgOther();
    }

    /// <summary>
    /// Closes the options panel; ShowGameUI runs first so the main screen is back before the panel
    /// and its backdrop are hidden.
    /// </summary>
    public void HideOperation()
    {
        ShowGameUI();
        if (m_OperationSubmenu)
        {
            m_OperationSubmenu.SetActiveRecursively(false);
        }
        if (m_SubmenuBG)
        {
            m_SubmenuBG.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Fills the options panel's labels once and then hides the panel; it is reached only through
    /// PlayBeginBGAnimation.
    /// </summary>
    public void InitOption()
    {
        UpdateOperationSubMenu();
        m_OperationSubmenu.SetActiveRecursively(false);
    }
    /// <summary>
    /// Presets the music toggle to on and stretches the submenu backdrop's top and bottom masks to
    /// 10 pixels wider than the screen, then hides the backdrop until a submenu needs it.
    /// </summary>
    public void InitMusic()
    {
        UIRadioBtn musicButtonOn = m_OperationSubmenu.transform.FindChild("MusicButton").GetComponent<UIRadioBtn>();
        musicButtonOn.Value = true;
        PackedSprite MaskDown = m_SubmenuBG.transform.FindChild("MaskDown").GetComponent<PackedSprite>();
        PackedSprite MaskUp = m_SubmenuBG.transform.FindChild("MaskUp").GetComponent<PackedSprite>();

        MaskDown.Start();
        MaskUp.Start();

        MaskDown.PixelSize = new Vector2(Screen.width + 10, MaskDown.ImageSize.y);
        MaskUp.PixelSize = new Vector2(Screen.width + 10, MaskUp.ImageSize.y);

        m_SubmenuBG.SetActiveRecursively(false);
    }

    /// <summary>
    /// Each ChangeLanguage method compares the stored language with its Global.LanguageIndex entry.
    /// Only if they differ does it set LanguageType, store it in the player data, and refresh all
    /// text; picking the current language does nothing.
    /// </summary>
    public void ChangeLanguageEn()
    {
        int eg = DataCache.CurrentPlayerInfo.GetLanguage();
        if (eg != (int)Global.LanguageIndex.English)
        {
            LanguageType = TextDataEnum.ENGLISH;
            DataCache.CurrentPlayerInfo.SetLanguage((int)LanguageType);

            ChangeLanguageUpdate();
        }
    }
    public void ChangeLanguageCh()
    {
        int hs = DataCache.CurrentPlayerInfo.GetLanguage();
        if (hs != (int)Global.LanguageIndex.ChineseHs)
        {
            LanguageType = TextDataEnum.CHINESE;
            DataCache.CurrentPlayerInfo.SetLanguage((int)LanguageType);

            ChangeLanguageUpdate();
        }
    }
    public void ChangeLanguageKo()
    {
        int ko = DataCache.CurrentPlayerInfo.GetLanguage();
        if (ko != (int)Global.LanguageIndex.Korean)
        {
            LanguageType = TextDataEnum.KOREAN;
            DataCache.CurrentPlayerInfo.SetLanguage((int)LanguageType);

            ChangeLanguageUpdate();
        }
    }
    public void ChangeLanguageTk()
    {
        int tk = DataCache.CurrentPlayerInfo.GetLanguage();
        if (tk != (int)Global.LanguageIndex.Turkey)
        {
            LanguageType = TextDataEnum.TURKEY;
            DataCache.CurrentPlayerInfo.SetLanguage((int)LanguageType);

            ChangeLanguageUpdate();
        }
    }

    public void ChangeLanguageAr()
    {
        int ar = DataCache.CurrentPlayerInfo.GetLanguage();
        if (ar != (int)Global.LanguageIndex.Arabic)
        {
            LanguageType = TextDataEnum.ARABIC;
            DataCache.CurrentPlayerInfo.SetLanguage((int)LanguageType);

            ChangeLanguageUpdate();
        }
    }

    public void ChangeLanguageCht()
    {
        int cht = DataCache.CurrentPlayerInfo.GetLanguage();
        if (cht != (int)Global.LanguageIndex.ChineseHt)
        {
            LanguageType = TextDataEnum.CHINESETRA;
            DataCache.CurrentPlayerInfo.SetLanguage((int)LanguageType);

            ChangeLanguageUpdate();
        }
    }

    /// <summary>
    /// Re-fills every label this screen owns for the new LanguageType: both profiles, the locked
    /// panel, the title, the button row, the options panel and the about page.
    /// </summary>
    private void ChangeLanguageUpdate()
    {
        UpdateUnlockProfileText(m_ProfileUnlockGuner, Global.CharIndex.Gunner);
        UpdateUnlockProfileText(m_ProfileUnlockExpload, Global.CharIndex.Explode);
        UpdateLockProfileText();
        UpdateTitleText();
        UpdateSelectButtonText();
        UpdateButtonList();
        UpdateOperationSubMenu();
        UpdateAboutText();
    }

    /// <summary>
    /// Syncs the options panel with the current state. The music label and toggle follow
    /// AudioListener.volume, where 0 means off. Only the language buttons whose language is enabled
    /// in Global are shown and spread out, and the selected marker is shown only on the button
    /// whose name matches the current language code.
    /// </summary>
    public void UpdateOperationSubMenu()
    {
        SpriteText OperationSpriteText = m_OperationSubmenu.transform.FindChild("LanguageText").GetComponent<SpriteText>();
        SpriteText MusicSpriteText = m_OperationSubmenu.transform.FindChild("MusicText").GetComponent<SpriteText>();
        UIRadioBtn musicBtn = m_OperationSubmenu.transform.FindChild("MusicButton").GetComponent<UIRadioBtn>();
        UIScrollList buttonList = m_OperationSubmenu.transform.FindChild("LanguageButtonList").GetComponent<UIScrollList>();
        Transform buttonGroup = m_OperationSubmenu.transform.FindChild("LanuageButtonGroup");

        PackedSprite upImage = m_OperationSubmenu.transform.FindChild("LanguageBG/LanguageLightUp").GetComponent<PackedSprite>();
        PackedSprite bottomImage = m_OperationSubmenu.transform.FindChild("LanguageBG/LanguageLightBottom").GetComponent<PackedSprite>();

        if (AudioListener.volume == 0.0f)
        {
            MusicSpriteText.Text = DataTables.GetTextDataByID(101, LanguageType);
            musicBtn.Value = false;
        }
        else
        {
            MusicSpriteText.Text = DataTables.GetTextDataByID(100, LanguageType);
            musicBtn.Value = true;
        }

        OperationSpriteText.Text = DataTables.GetTextDataByID(102, LanguageType);

        // Maps LanguageType to the button-name code used in the language button group; any other
        // value falls back to "EN".
        string currrentLanguageName = "EN";
        switch (LanguageType)
        {
            case TextDataEnum.ENGLISH:
                currrentLanguageName = "EN";
                break;
            case TextDataEnum.CHINESE:
                currrentLanguageName = "CH";
                break;
            case TextDataEnum.KOREAN:
                currrentLanguageName = "KR";
                break;
            case TextDataEnum.TURKEY:
                currrentLanguageName = "TU";
                break;
            case TextDataEnum.ARABIC:
                currrentLanguageName = "AR";
                break;
            case TextDataEnum.CHINESETRA:
                currrentLanguageName = "TW";
                break;
            default:
                break;
        }

        // maxNum counts the enabled languages and decides the layout; indexNum is the running
        // position among the visible buttons. Example: with EN, CH and KR enabled, maxNum is 3 and
        // those buttons get positions 0, 1 and 2 in child order.
        int maxNum = 0;
        int indexNum = 0;
        if (Global.m_HaveLanguageEn)
            maxNum++;
        if (Global.m_HaveLanguageKo)
            maxNum++;
        if (Global.m_HaveLanguageCh)
            maxNum++;
        if (Global.m_HaveLanguageTu)
            maxNum++;
        if (Global.m_HaveLanguageAr)
            maxNum++;
        if (Global.m_HaveLanguageCht)
            maxNum++;

        for (int i = buttonGroup.transform.GetChildCount(), j = 0; j < i; ++j)
        {
            Transform _button = buttonGroup.transform.GetChild(j);
            if (_button)
            {
                if (
                   ((_button.name == "EN") && Global.m_HaveLanguageEn) ||
                   ((_button.name == "CH") && Global.m_HaveLanguageCh) ||
                   ((_button.name == "KR") && Global.m_HaveLanguageKo) ||
                   ((_button.name == "TU") && Global.m_HaveLanguageTu) ||
                   ((_button.name == "AR") && Global.m_HaveLanguageAr) ||
                   ((_button.name == "TW") && Global.m_HaveLanguageCht)
                    )
                {
                    SetLanuageButtonPos(maxNum, indexNum, _button.gameObject);
                    indexNum++;
                }
                else
                {
                    // Disabled languages are hidden and skipped, so they take no slot and get no
                    // selection marker.
                    _button.gameObject.SetActiveRecursively(false);
                    continue;
                }

                PackedSprite activeCheck = _button.FindChild("SelectActive").GetComponent<PackedSprite>();
                if (activeCheck)
                {
                    string btnName = _button.name;
                    if (btnName == currrentLanguageName)
                    {
                        activeCheck.SetHideForScroll(false);
                    }
                    else
                    {
                        activeCheck.SetHideForScroll(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Centres the language buttons 100 pixels apart: 1 button at 0; 2 at -50 and 50; 3 at -100, 0
    /// and 100; 4 or more at -150, -50, 50 and 150 for indices 0 to 3. Any index from 4 on keeps
    /// its current x. Only x changes; y and z keep the placement's current screen position.
    /// </summary>
    void SetLanuageButtonPos(int MaxNum, int index, GameObject button)
    {
        if (button)
        {
            EZScreenPlacement esTemp = button.GetComponent<EZScreenPlacement>();
            if (esTemp)
            {
                Vector3 sp = esTemp.screenPos;
                switch (MaxNum)
                {
                    case 1:
                        sp.x = 0;
                        break;
                    case 2:
                        switch (index)
                        {
                            case 0: sp.x = -50; break;
                            case 1: sp.x = 50; break;
                        }
                        break;
                    case 3:
                        switch (index)
                        {
                            case 0: sp.x = -100; break;
                            case 1: sp.x = 0; break;
                            case 2: sp.x = 100; break;
                        }
                        break;
                    case 4:
                        switch (index)
                        {
                            case 0: sp.x = -150; break;
                            case 1: sp.x = -50; break;
                            case 2: sp.x = 50; break;
                            case 3: sp.x = 150; break;
                        }
                        break;
                    default:
                        switch (index)
                        {
                            case 0: sp.x = -150; break;
                            case 1: sp.x = -50; break;
                            case 2: sp.x = 50; break;
                            case 3: sp.x = 150; break;
                        }
                        break;
                }
                esTemp.PositionOnScreen(sp);
            }
        }
    }
    /// <summary>
    /// Mutes or unmutes all audio through the global listener volume (0 or 1), then refreshes the
    /// options label and toggle to match.
    /// </summary>
    public void ChangeMusic()
    {
        if (AudioListener.volume == 0.0f)
            AudioListener.volume = 1.0f;
        else
            AudioListener.volume = 0.0f;

        UpdateOperationSubMenu();
    }

    /// <summary>
    /// Builds the about page once. The return button is detached from the submenu so it is no
    /// longer a child of it and is shown and hidden on its own. The submenu is added as the only
    /// item of the scroll list and scrolled to the top. The Credits, SpecialThanks and ThankPlayer
    /// blocks are each moved 100 pixels down from their placed screen position.
    /// </summary>
    public void InitAbout()
    {
        m_AboutReturn = m_AboutSubmenu.transform.FindChild("ReturnButton").gameObject;
        m_AboutReturn.transform.parent = null;

        m_ThankPlaySp = m_AboutSubmenu.transform.FindChild("SpecialThanks").GetComponent<EZScreenPlacement>();
        m_AboutManger = m_AboutSubmenu.transform.GetComponent<EZScreenPlacement>();

        m_AboutStarPos = new Vector3(0, -500, 50);
        // Screen x and z are truncated to whole pixels; y is fixed at -75 and later serves as the
        // scroll stop threshold.
        m_AboutEndPos = new Vector3((int)m_ThankPlaySp.screenPos.x, -75, (int)m_ThankPlaySp.screenPos.z);

        UpdateAboutText();

        m_AboutScollList.SetActiveRecursively(true);
        EZScreenPlacement esForAboutScollList = m_AboutScollList.GetComponent<EZScreenPlacement>();
        UIScrollList AboutScollList = m_AboutScollList.GetComponent<UIScrollList>();

        AboutScollList.AddItem(m_AboutSubmenu);
        AboutScollList.ScrollToItem(0, 0f);
        AboutScollList.PositionItems();
        m_AboutSubmenu.SetActiveRecursively(false);

        m_AboutReturn.SetActiveRecursively(false);

        EZScreenPlacement creditsEs = m_AboutSubmenu.transform.FindChild("Credits").GetComponent<EZScreenPlacement>();
        EZScreenPlacement specialThanksEs = m_AboutSubmenu.transform.FindChild("SpecialThanks").GetComponent<EZScreenPlacement>();
        EZScreenPlacement thankplayerEs = m_AboutSubmenu.transform.FindChild("ThankPlayer").GetComponent<EZScreenPlacement>();

        creditsEs.PositionOnScreen((int)creditsEs.screenPos.x, (int)creditsEs.screenPos.y - 100, creditsEs.screenPos.z);
        specialThanksEs.PositionOnScreen((int)specialThanksEs.screenPos.x, (int)specialThanksEs.screenPos.y - 100, specialThanksEs.screenPos.z);
        thankplayerEs.PositionOnScreen((int)thankplayerEs.screenPos.x, (int)thankplayerEs.screenPos.y - 100, thankplayerEs.screenPos.z);
    }

    /// <summary>
    /// If the gunner's wave level has reached Global.EXPLODE_UNLOCK_LEVEL, the explode character is
    /// unlocked for free. While it is still locked, the buy button shows the price in white when
    /// real silicon is at least 50 and red otherwise. Once unlocked, the button is hidden.
    /// </summary>
    public void InitBuyExpoladerButton()
    {

        if (m_buyExploadButton)
        {
            int levelIndex = DataCache.CurrentPlayerInfo.GetWaveLevel((int)Global.CharIndex.Gunner);
            if (levelIndex >= Global.EXPLODE_UNLOCK_LEVEL && !DataCache.CurrentPlayerInfo.IsCanSelectExpload())
            {
                DataCache.CurrentPlayerInfo.SetCanSelectExpload(true);
            }

            if (!DataCache.CurrentPlayerInfo.IsCanSelectExpload())
            {
                SpriteText buyTextSt = m_buyExploadButton.transform.FindChild("BuyText").GetComponent<SpriteText>();
                SpriteText moneyNumSt = m_buyExploadButton.transform.FindChild("MoneyNumText").GetComponent<SpriteText>();

                buyTextSt.Text = DataTables.GetTextDataByID(11, LanguageType);
                moneyNumSt.Text = m_BuyExploadPrice.ToString();

                if (DataCache.CurrentPlayerInfo.GetRealSilicon() >= m_BuyExploadPrice)
                {
                    moneyNumSt.SetColor(Color.white);
                }
                else
                {
                    moneyNumSt.SetColor(Color.red);
                }
            }
            else
            {
                m_buyExploadButton.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// Fills the about header, credits and special-thanks labels for the current language; the
    /// about body is two text entries joined together.
    /// </summary>
    public void UpdateAboutText()
    {
        SpriteText AboutTitle = m_AboutSubmenu.transform.FindChild("AboutManger/AboutTitle").GetComponent<SpriteText>();
        SpriteText AboutText = m_AboutSubmenu.transform.FindChild("AboutManger/AboutText").GetComponent<SpriteText>();
        EZScreenPlacement aboutManger = m_AboutSubmenu.transform.FindChild("AboutManger").GetComponent<EZScreenPlacement>();
        EZScreenPlacement creditBoardText = m_AboutSubmenu.transform.FindChild("Credits").GetComponent<EZScreenPlacement>();
        EZScreenPlacement specialThanksText = m_AboutSubmenu.transform.FindChild("SpecialThanks").GetComponent<EZScreenPlacement>();
        EZScreenPlacement ThankPlayerText = m_AboutSubmenu.transform.FindChild("ThankPlayer").GetComponent<EZScreenPlacement>();

        AboutText.Text = DataTables.GetTextDataByID(103, LanguageType)
            + DataTables.GetTextDataByID(385, LanguageType);
        AboutTitle.Text = DataTables.GetTextDataByID(254, LanguageType);


        SpriteText CreditsText = m_AboutSubmenu.transform.FindChild("Credits/CreditsTitle").GetComponent<SpriteText>();
        SpriteText ArtWork = m_AboutSubmenu.transform.FindChild("Credits/ArtWork").GetComponent<SpriteText>();
        SpriteText ArtWorkName = m_AboutSubmenu.transform.FindChild("Credits/ArtWorkName").GetComponent<SpriteText>();
        SpriteText GameDesigner = m_AboutSubmenu.transform.FindChild("Credits/GameDesigner").GetComponent<SpriteText>();
        SpriteText GameDesignerName = m_AboutSubmenu.transform.FindChild("Credits/GameDesignerName").GetComponent<SpriteText>();
        SpriteText Program = m_AboutSubmenu.transform.FindChild("Credits/Program").GetComponent<SpriteText>();
        SpriteText ProgramName1 = m_AboutSubmenu.transform.FindChild("Credits/ProgramName1").GetComponent<SpriteText>();
        SpriteText ProgramName2 = m_AboutSubmenu.transform.FindChild("Credits/ProgramName2").GetComponent<SpriteText>();
        SpriteText Sound = m_AboutSubmenu.transform.FindChild("Credits/Sound").GetComponent<SpriteText>();
        SpriteText SoundName = m_AboutSubmenu.transform.FindChild("Credits/SoundName").GetComponent<SpriteText>();

        SpriteText SpecialThanks1 = m_AboutSubmenu.transform.FindChild("SpecialThanks/Name1").GetComponent<SpriteText>();
        SpriteText SpecialThanks2 = m_AboutSubmenu.transform.FindChild("SpecialThanks/Name2").GetComponent<SpriteText>();
        SpriteText SpecialThanks3 = m_AboutSubmenu.transform.FindChild("SpecialThanks/Name3").GetComponent<SpriteText>();
        SpriteText ThankPlayer = m_AboutSubmenu.transform.FindChild("ThankPlayer").GetComponent<SpriteText>();
        SpriteText SpecialThanksTitle = m_AboutSubmenu.transform.FindChild("SpecialThanks/SpecialThanksTitle").GetComponent<SpriteText>();

        SpecialThanksTitle.Text = DataTables.GetTextDataByID(257, LanguageType);
        CreditsText.Text = DataTables.GetTextDataByID(105, LanguageType);

        ArtWork.Text = DataTables.GetTextDataByID(106, LanguageType);
        ArtWorkName.Text = DataTables.GetTextDataByID(107, LanguageType);

        GameDesigner.Text = DataTables.GetTextDataByID(108, LanguageType);
        GameDesignerName.Text = DataTables.GetTextDataByID(109, LanguageType);

        Program.Text = DataTables.GetTextDataByID(110, LanguageType);
        ProgramName1.Text = DataTables.GetTextDataByID(111, LanguageType);
        ProgramName2.Text = DataTables.GetTextDataByID(112, LanguageType);

        Sound.Text = DataTables.GetTextDataByID(113, LanguageType);
        SoundName.Text = DataTables.GetTextDataByID(114, LanguageType);

        SpecialThanks1.Text = DataTables.GetTextDataByID(259, LanguageType);
        SpecialThanks2.Text = DataTables.GetTextDataByID(258, LanguageType);
        SpecialThanks3.Text = DataTables.GetTextDataByID(260, LanguageType);
        // The three trailing line breaks add blank space after the last text so it can scroll
        // fully into view.
        ThankPlayer.Text = DataTables.GetTextDataByID(116, LanguageType) + "\n \n \n";// For empty line
    }

    /// <summary>
    /// Deactivates every character object; it does nothing until LevelInfo exists and reports
    /// creation done.
    /// </summary>
    public void HideAllCharacter()
    {
        if (LevelInfo.Active && LevelInfo.m_createDone)
        {
            foreach (GameObject c in LevelInfo.Active.m_currentCharObjects.ToArray())
            {
                c.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// Reactivates the characters and resets every animation state to 0, so each one starts its
    /// idle sequence again on the next UpdateCharacter.
    /// </summary>
    public void ShowAllCharacter()
    {
        if (LevelInfo.Active && LevelInfo.m_createDone)
        {
            foreach (GameObject c in LevelInfo.Active.m_currentCharObjects.ToArray())
            {
                c.SetActiveRecursively(true);
            }
        }

        for (int i = 0; i < m_playAnimationStats.Length; ++i)
        {
            m_playAnimationStats[i] = 0;
        }
    }

    public void HideBgOther()
    {
        m_BottonGroup.SetActiveRecursively(false);
        TitelText.SetActiveRecursively(false);
    }

    public void ShowBgOther()
    {
        m_BottonGroup.SetActiveRecursively(true);
        TitelText.SetActiveRecursively(true);
    }

    /// <summary>
    /// Opens the about page: the text is refreshed and scrolled to the top, the main UI,
    /// characters, bottom group and title are hidden, and the auto-scroll is started. In every
    /// language except Arabic the translation credit lines are switched off.
    /// </summary>
    public void ShowAbout()
    {
        UIScrollList AboutScollList = m_AboutScollList.GetComponent<UIScrollList>();
        UpdateAboutText();
        AboutScollList.ScrollToItem(0, 0f);

        HideGameUI();
        m_AboutStop = false;
        m_AboutIsShow = true;
        m_AboutSubmenu.SetActiveRecursively(true);
        m_AboutReturn.SetActiveRecursively(true);
        m_AboutScollList.gameObject.SetActiveRecursively(true);
        m_CanSelectCharacter = false;

        HideAllCharacter();
        HideBgOther();

        if (LanguageType != TextDataEnum.ARABIC)
        {
            SpriteText Translation = m_AboutSubmenu.transform.FindChild("Credits/Translation").GetComponent<SpriteText>();
            SpriteText TranslationName = m_AboutSubmenu.transform.FindChild("Credits/TranslationName").GetComponent<SpriteText>();
            Translation.gameObject.active = false;
            TranslationName.gameObject.active = false;
        }
    }

    /// <summary>
    /// Closes the about page and stops the scroll; ShowGameUI brings back the characters, the
    /// bottom group and the title that ShowAbout hid.
    /// </summary>
    public void HideAbout()
    {
        ShowGameUI();
        m_AboutStop = true;
        m_AboutIsShow = false;
        m_AboutSubmenu.SetActiveRecursively(false);
        m_AboutReturn.SetActiveRecursively(false);
        m_CanSelectCharacter = true;
    }

    /// <summary>
    /// While not stopped, moves the about block up 2 screen pixels per frame, so the speed depends
    /// on the frame rate. It stops once the SpecialThanks world y passes the stored end y; a left
    /// press also stops it, letting the player take over with the scroll list.
    /// </summary>
    public void UpdateAboutPos()
    {
        if (!m_AboutStop)
        {
            Vector3 aboutPos = m_AboutManger.screenPos;
            aboutPos.y += 2;
            m_AboutManger.PositionOnScreen(aboutPos);

            aboutPos = m_ThankPlaySp.transform.position;
            if (aboutPos.y > m_AboutEndPos.y)
            {
                m_AboutStop = true;
            }
        }

        if (m_AboutIsShow)
        {
            if (GameInput.OnPressed(GameInput.MouseButton.LeftMouse))
            {
                m_AboutStop = true;
                m_PressMousPoint = GameInput.GetMousePoint(GameInput.MouseButton.LeftMouse);
            }
        }
    }

    //MoreGames
    public void InitMoreGames()
    {
        // The MoreGames button starts hidden; ShowGameUI turns it on, and its notification badge
        // is destroyed for good here.
        m_moreGames.SetActiveRecursively(false);

        GameObject badgeObject = m_moreGames.transform.FindChild("Notification").gameObject;
        Destroy(badgeObject);
    }

    /// <summary>
    /// Looks up the badge under the WPlus button and its count label; this throws if WPlus or its
    /// Notification child is absent.
    /// </summary>
    public void InitBadgeNumber()
    {
        Transform trans_WPlus = m_buttonList.transform.FindChild("WPlus");
        m_badgeWPlusObject = trans_WPlus.FindChild("Notification").gameObject;
        SpriteText _sp = m_badgeWPlusObject.transform.FindChild("Text").GetComponent<SpriteText>();

        int badgeCount = 0;
        m_badgeWPlusObject.SetActiveRecursively(false);
        if (badgeCount > 0)
        {
            _sp.Text = badgeCount.ToString();
            m_badgeWPlusObject.SetActiveRecursively(true);
        }
        else
        {
            m_badgeWPlusObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Opens the platform billing wrapper's more-games view.
    /// </summary>
    public void ShowMoreGames()
    {
        CmBillingAndroid.Instance.ViewMoreGame();
    }

    public void OpenWiHome()
    {
    }

    public void OpenWiGames()
    {
    }

    /// <summary>
    /// Unlocks the explode character for 50 silicon. It requires both the balance check and a
    /// successful SubSilicon, then unlocks the character, swaps the locked panel for the unlocked
    /// profile, shows the explode actor, removes the buy button and logs the gem spend. With too
    /// little silicon it does nothing and gives no feedback.
    /// </summary>
    public void BuyExploader()
    {
        if (DataCache.CurrentPlayerInfo.GetRealSilicon() >= m_BuyExploadPrice)
        {
            if (DataCache.CurrentPlayerInfo.SubSilicon(m_BuyExploadPrice))
            {
                DataCache.CurrentPlayerInfo.SetCanSelectExpload(true);
                Destroy(m_Profilelocked);
                InitUnlockProfile(Global.CharIndex.Explode);
                for (int i = 0; i < LevelInfo.Active.m_currentCharObjects.Count; ++i)
                {
                    Actor actor = LevelInfo.Active.m_currentCharObjects[i].GetComponent<Actor>();
                    if (actor && actor.m_characterType == Global.CharIndex.Explode)
                    {
                        ShowExplod(LevelInfo.Active.m_currentCharObjects[i]);
                    }
                }

                Destroy(m_buyExploadButton);
                FlurryManager.LogEventWithPara("SpendGems", "" + m_BuyExploadPrice, "UnlockExploder");
            }
        }
    }

    /// <summary>
    /// Shows the purchase confirmation with its text, limits UI input to the foreground layer, and
    /// sets the flag that makes CheckMousePointer ignore taps.
    /// </summary>
    public void ShowExploaderPurchaseConfirm()
    {
        if (m_purchaseConfirmGameSubmenu)
        {
            UIPanel temppanel = m_purchaseConfirmGameSubmenu.GetComponent<UIPanel>();

            SpriteText text = m_purchaseConfirmGameSubmenu.transform.FindChild("BG/Text").GetComponent<SpriteText>();
            text.Text = DataTables.GetTextDataByID(382, LanguageType);

            temppanel.StartTransition(UIPanelManager.SHOW_MODE.BringInForward);

            UIManager.instance.SetSpecialCheckLayer(Global.UIFG_Layer);

            m_isInPurchaseConfirm = true;
        }
    }

    /// <summary>
    /// Dismisses the confirmation, lifts the input layer limit and clears the purchase flag.
    /// </summary>
    public void HideExploaderPurchaseConfirm()
    {
        if (m_purchaseConfirmGameSubmenu)
        {
            UIPanel temppanel = m_purchaseConfirmGameSubmenu.GetComponent<UIPanel>();

            SpriteText text = m_purchaseConfirmGameSubmenu.transform.FindChild("BG/Text").GetComponent<SpriteText>();
            text.Text = DataTables.GetTextDataByID(382, LanguageType);

            temppanel.StartTransition(UIPanelManager.SHOW_MODE.DismissForward);

            UIManager.instance.UnSetSpecialCheckLayer();
            m_isInPurchaseConfirm = false;
        }
    }

    /// <summary>
    /// The order matters: HideExploaderPurchaseConfirm clears the flag and the layer limit, so both
    /// are set again before the external purchase starts. Input stays blocked until
    /// PurchaseConfirmFinished is called.
    /// </summary>
    public void BuyExploaderProcess()
    {
        HideExploaderPurchaseConfirm();
        m_isInPurchaseConfirm = true;
        UIManager.instance.SetSpecialCheckLayer(Global.UIFG_Layer);
        VerizonWrapper.VerizonBuyItem(UIShop.BankButtonType.HARD_1);
    }
    /// <summary>
    /// End of the external purchase flow: restores normal UI input and character taps.
    /// </summary>
    public void PurchaseConfirmFinished()
    {
        UIManager.instance.UnSetSpecialCheckLayer();
        m_isInPurchaseConfirm = false;
    }
    /// <summary>
    /// Purchase result callback; on success it goes through BuyExploader, which still needs at
    /// least 50 silicon before it unlocks anything.
    /// </summary>
    public void BuyIapItem(bool result)
    {
        if (result)
        {
            BuyExploader();
        }
    }

    public void OnDestroy()
    {
        Active = null;
    }

    /// <summary>
    /// Keeps a reference to the quit panel and hides it until Escape opens it.
    /// </summary>
    private void InitQuitGameSubMenu()
    {
        m_quieGameSubmenuObj = m_quieGameSubmenu;
        m_quieGameSubmenuObj.SetActiveRecursively(false);
    }

    /// <summary>
    /// Closes the quit panel and its backdrop and lifts the foreground-only input limit set by
    /// ShowQuitGameSubmenu.
    /// </summary>
    public void QuitGameCancell()
    {
        UIManager.instance.UnSetSpecialCheckLayer();
        m_quieGameSubmenuObj.SetActiveRecursively(false);
        if (m_SubmenuBG)
        {
            m_SubmenuBG.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Opens the quit confirmation with its text over the submenu backdrop, limiting UI input to
    /// the foreground layer while it is shown.
    /// </summary>
    public void ShowQuitGameSubmenu()
    {
        m_quieGameSubmenuObj.SetActiveRecursively(true);
        m_quieGameSubmenuObj.GetComponent<UIPanel>().StartTransition(UIPanelManager.SHOW_MODE.BringInForward);
        UIManager.instance.SetSpecialCheckLayer(Global.UIFG_Layer);

        SpriteText sptext = m_quieGameSubmenuObj.transform.FindChild("BG/Text").GetComponent<SpriteText>();
        sptext.Text = DataTables.GetTextDataByID(286, LanguageType);

        if (m_SubmenuBG)
        {
            m_SubmenuBG.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// Turns a left-button release into a character choice. Nothing happens during a purchase, in
    /// the editor with the cheat screen on, while selection is blocked, or while the quit panel is
    /// active. Releases at y of 120 or below are ignored.
    /// </summary>
    public void CheckMousePointer()
    {
        if (m_isInPurchaseConfirm)
        {
            return;
        }

        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Cheat.isCheat)//cheat screen
            {
                return;
            }
        }

        int buttonY = 120;
        if (m_CanSelectCharacter && GameInput.OnReleased(GameInput.MouseButton.LeftMouse))
        {
            if (m_quieGameSubmenuObj && m_quieGameSubmenuObj.active)
                return;

            Vector2 mousePoint = GameInput.GetMousePoint(GameInput.MouseButton.LeftMouse);
            if (mousePoint.y > buttonY)
            {
                // The left half, x up to Screen.width / 2, picks the gunner. Example: on a
                // 960-wide screen, x = 480 still selects the gunner and x = 481 goes to the
                // explode branch.
                if (mousePoint.x <= Screen.width / 2)
                {
                    // select gun
                    SelectGun();
                }
                else
                {
                    //select explode
                    if (!DataCache.CurrentPlayerInfo.IsCanSelectExpload())
                    {
                        // While the explode character is locked, tapping it tries the silicon
                        // purchase directly rather than selecting it.
                        BuyExploader();
                    }
                    else
                    {
                        SelectExplode();
                    }
                }
            }
        }
    }

    public void QuitGame()
    {
    }
}
