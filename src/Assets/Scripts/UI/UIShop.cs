/*
 * Runs the shop scene's menus for the selected character: money display, bank prices, equipment
 * lists, level-up, skill and turret slots, and the move on to single or multiplayer play. Panels
 * switch in pairs through SwitchGroup, while pop-up submenus open and close with animations and
 * lock input while any one is active. Start must run after LevelInfo has created the character.
 * Hosting opens a one-player server, registers it with the master server or broadcasts it on the
 * LAN, and tracks the joining player.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class UIShop : MonoBehaviour
{
    /// <summary>
    /// SOFT_1 to SOFT_6 are 1 to 6 and HARD_1 to HARD_6 are 7 to 12. RefreshPrice relies on each
    /// group being six consecutive values, taking first to first + 5.
    /// </summary>
    public enum BankButtonType
    {
        NONE = 0,
        SOFT_1, SOFT_2, SOFT_3, SOFT_4, SOFT_5, SOFT_6,
        HARD_1, HARD_2, HARD_3, HARD_4, HARD_5, HARD_6,
        EXCHANGE,
        EXCHANGE_ANTI,
        ADI,
    }

    public enum SubMenuType
    {
        ALL,
    }

    /// <summary>
    /// Hosting sets MULIT_CHANCEL, a joining player sets MULIT_START, and cancelling the host sets
    /// MULIT_DONE.
    /// </summary>
    public enum StartButtonState
    {
        SINGLE_START,
        MULIT_START,
        MULIT_CHANCEL,
        MULIT_DONE,
    }

    public enum PanelGroupState
    {
        GROUP_SHOP,
        GROUP_SHOP_TO_SKILL,
        GROUP_SKILL_TO_MAP,
        GROUP_MAP_TO_EQUIP_TURRET,
        GROUP_MAP_TO_SINGLE_SELECT_DIFFICUTY,
        GROUP_MAP_TO_HOST_SET,
        GROUP_MAP_TO_SERACH_WAITTING,
        GROUP_SERACH_WAITTING_TO_SEARCH_LIST,
        GROUP_SEARCH_LIST_TO_CONNECTING,
        GROUP_SEARCH_LIST_TO_HOST_ROOM,
        GROUP_HOST_WAITTING_TO_HOST_ROOM,
    }

    public enum MultiState
    {
        LAN,
        WAN,
    }

    public enum SelectEquipType
    {
        Weapon_A,
        Weapon_B,
        Outfits_Hat,
        Outfits_Torso,
        Outfits_Pants,
    }

    public enum UpgradeType
    {
        CHARACTER_LEVEL,
        WEAPONA,
        WEAPONB,
    }

    public enum MapSelectState
    {
        SINGLE_MAP_1,
        MULTI_MAP_1,
    }

    /// <summary>
    /// One bank offer. RefreshPrice matches offers by their type group and m_num and writes the
    /// price text the store reports.
    /// </summary>
    public class BankStruct
    {
        public BankButtonType m_type;
        public string m_iconName;
        public int m_num;
        public GameObject m_bankButton;
        public string m_price;
    }

    public static UIShop Active = null;
    public static Color MenuColorWhite = Color.white;
    public static Color MenuColorRed = Color.red;
    /// <summary>
    /// Read-through views of UICharacterSelect's statics, so the shop always uses the character and
    /// language chosen there.
    /// </summary>
    public static Global.CharIndex SelectCharacterType { get { return UICharacterSelect.SelectCharacterType; } }
    public static TextDataEnum LanguageType { get { return UICharacterSelect.LanguageType; } }

    /// <summary>
    /// Width in pixels of one list cell: a row holds Screen.width / 300 cells, and cell i sits at x
    /// = i * 300.
    /// </summary>
    const int ItemCellWidth = 300;

    // Set in the inspector.
    public UIPanel m_ShopPanel = null;
    public GameObject m_EquipBg = null;
    public GameObject m_SkillPanel = null;
    public GameObject m_MapPanel = null;
    public GameObject m_EquipTurretPanel = null;
    public GameObject m_SinglePlayer_Difficulty = null;
    public GameObject m_HostSetPanel = null;
    public GameObject m_SearchWaittingPanel = null;
    public GameObject m_SearchListPanel = null;
    public GameObject startGroupButton = null;
    public GameObject nextGroupButton = null;
    public GameObject m_PanelButtons = null;
    public GameObject m_buttonListGameObjct = null;
    public GameObject m_MoneyAndADI = null;
    public GameObject m_CharacterLevelUp = null;
    public GameObject m_CharacterSwitch = null;
    public GameObject m_SubMenuMask = null;
    public GameObject m_IapReslut = null;
    public GameObject m_bankLoading = null;
    public GameObject m_bankExchangeSubMenu = null;
    public GameObject m_SimpleLevelUpSubmenu = null;
    public GameObject m_weaponPrevieSubmenu = null;
    public GameObject m_outfitesSubmenu = null;
    public GameObject m_outfitsIconGameobject = null;
    public GameObject m_facilitiesUpgradeSubmenu = null;
    public GameObject m_skillUpgradeSubmenu = null;
    public GameObject m_SM_EquipFacilities = null;
    public GameObject m_SM_LanNaming = null;
    public GameObject m_SM_Naming = null;
    public GameObject m_quieGameSubmenu = null;
    public GameObject m_goToMainMenuConfirm = null;
    public GameObject m_networkMessageMenu = null;
    public GameObject m_weaponCollect = null;
    public GameObject m_outfitsCollect = null;
    public UIScrollList m_weaponScroll = null;
    public UIScrollList m_outfitsScroll = null;
    public Camera m_ViewScrennCamara = null;
    public MenuBG m_menuBG = null;
    public Color m_menuBGColor = Color.white;
    public GameObject m_selectCharacter = null;
    public GameObject m_selectCharacterCopy = null;
    public Vector3 m_selectCharacterStarPos = new Vector3();
    public Vector3 m_selectCharacterEndPos = new Vector3(-2, 0, 0);
    public float m_equipCoolDownTime = 1.0f;
    public MapSelectState m_MapSelectState = MapSelectState.SINGLE_MAP_1;

    public PanelGroupState NextState = PanelGroupState.GROUP_SHOP;
    public int SingleDiffLeve = 0;
    public int MultiDiffLeve = 0;
    public bool IsServerRemove = false;
    public bool m_IsNeedPlayPanelAnim = true;
    public bool m_IsNeedCheckTapAnim = false;
    public bool m_hasInitBankList = false;
    public bool m_isNeedAttack = false;
    public StartButtonState m_StartButtonState = StartButtonState.SINGLE_START;
    public MultiState m_MultiState = MultiState.LAN;
    public SelectEquipType m_SelectEquipType = SelectEquipType.Weapon_A;
    public SelectEquipType m_LastSelectWeaponType = SelectEquipType.Weapon_A;
    public UpgradeType m_curSelectUpgradeType = UpgradeType.CHARACTER_LEVEL;
    public BankButtonType m_curSelectBankButtonType = BankButtonType.NONE;
    public Global.WeaponType m_weaponPrevieType = Global.WeaponType.Weapon_1;
    public int m_CurSelectSkillIndex = 0;
    public int m_CurSelectFacilitiesIndex = 0;
    public int m_lastSelectServer = 0;
    public string m_lastInputName = string.Empty;
    public string m_curPreviewWeaponName = string.Empty;
    public string m_curPreviewOutfitsName = string.Empty;
    public string m_curEquipOutfitsName = string.Empty;
    public float m_equipWeaponfitsTime = 0;
    public float m_equipOutfitsTime = 0;
    /// <summary>
    /// Fifteen slots, as many as BankButtonType has members other than NONE. Entries start null,
    /// and RefreshPrice skips the null ones.
    /// </summary>
    public BankStruct[] m_bankList = new BankStruct[15];

    GameObject m_quieGameSubmenuObj = null;
    GameObject m_bankIconCollect = null;
    UIScrollList m_bankScroll = null;
    LANBroadcastService m_lanBS = null;
    GameObject m_networkPlayerTemp = null;
    GameObject m_BankButton = null;
    GameObject m_WeaponButton = null;
    GameObject m_OutfitButton = null;
    GameObject m_SkillButton = null;
    GameObject m_TurretButton = null;
    UIPanel m_buttonListPanel = null;
    UIPanel m_characterPanel = null;
    SpriteText m_Money_num_1 = null;
    SpriteText m_Money_num_2 = null;
    UIPanel m_CharacterLevelUpPanel = null;
    UIPanel m_CharacterSwitchPanel = null;
    UIButton m_CharacterLevelUpButton = null;
    PackedSprite m_CharacterLevelUpMoneyIcon = null;
    SpriteText m_CharacterLevelUpMoneyText = null;
    SpriteText m_CharacterLevelUpUpgradText = null;
    SpriteText m_CharacterLevelUpMaxText = null;
    SpriteText m_CharacterLevelText = null;
    SpriteText m_CharacterHpText = null;
    UIButton m_SimpleLevelUpSubmenuBankButton = null;
    SpriteText m_SimpleLevelUpSubmenuLvText = null;
    GameObject m_SimpleLevelUpSubmenuRecode = null;
    SpriteText m_SimpleLevelUpSubmenuMoneyText = null;
    UIButton m_SimpleLevelUpSubmenuUpgradeButton = null;
    SpriteText m_SimpleLevelUpSubmenuUpgradeText = null;
    PackedSprite m_SimpleLevelUpSubmenuUpgradeIcon = null;

    /// <summary>
    /// True from wave level FACILITIES_UNLOCK_LEVEL up: wave level 5 unlocks turrets, 4 does not.
    /// </summary>
    bool isFacilitiesUnlock
    {
        get { return DataCache.CurrentPlayerInfo.GetWaveLevel((int)SelectCharacterType) >= Global.FACILITIES_UNLOCK_LEVEL; }
    }

    /// <summary>
    /// Relies on LevelInfo.Awake having filled m_currentCharObjects. In the shop scene it creates
    /// only the selected character, so entry 0 is that character. If the current weapon is of the
    /// second type, the B list is preselected.
    /// </summary>
    void Start()
    {
        Active = this;
        // The shop panel is left out of this list, so it is the group showing on entry.
        GameObject[] hidden = { m_SkillPanel, m_MapPanel, m_EquipTurretPanel, m_SinglePlayer_Difficulty, m_HostSetPanel, m_SearchWaittingPanel, m_SearchListPanel,
            m_weaponPrevieSubmenu, m_outfitesSubmenu, m_facilitiesUpgradeSubmenu, m_skillUpgradeSubmenu, m_SM_EquipFacilities, m_SM_LanNaming, m_SM_Naming,
            m_goToMainMenuConfirm, m_networkMessageMenu, m_CharacterLevelUp, m_CharacterSwitch, m_buttonListGameObjct };
        foreach (GameObject panel in hidden)
            panel.SetActiveRecursively(false);
        m_selectCharacter = LevelInfo.Active.m_currentCharObjects[0];
        if (PlayerInfo.GetWeaponType(DataCache.CurrentPlayerInfo.GetCurrentWeapon(SelectCharacterType)) == Global.WeaponType.Weapon_2)
            m_SelectEquipType = SelectEquipType.Weapon_B;
        InitBankListStruct();
        InitPanels();
        InitMoneyPanelPerfab();
        InitButtonList();
        InitCharacterLevelUp();
        InitQuitGameSubMenu();
        HideGroupStartButton();
        // Runs after all the init calls.
        UpdateText();
    }

    void Update()
    {
        // Both equip cooldowns count down every frame and keep falling below zero, since nothing
        // here clamps them.
        m_equipWeaponfitsTime -= Time.deltaTime;
        m_equipOutfitsTime -= Time.deltaTime;
        // Escape opens the quit submenu whatever panel is showing.
        if (Input.GetKeyDown(KeyCode.Escape))
            ShowQuitGameSubmenu();
    }

    public void UpdateText()
    {
        m_Money_num_1.Text = DataCache.CurrentPlayerInfo.GetRealGold().ToString();
        m_Money_num_2.Text = DataCache.CurrentPlayerInfo.GetRealSilicon().ToString();
    }

    // The store's price of a coin or gem pack.
    public void RefreshPrice(string itemCoin, int itemQuantity, string price)
    {
        // Coin packs map to the SOFT range and anything else to HARD; a 500-coin price updates the
        // SOFT entry whose m_num is 500. An unmatched quantity changes nothing, but prices are
        // still refreshed.
        BankButtonType first = itemCoin == PurchaseManager.Coin ? BankButtonType.SOFT_1 : BankButtonType.HARD_1;
        foreach (BankStruct bank in m_bankList)
            if (bank != null && bank.m_type >= first && bank.m_type <= first + 5 && bank.m_num == itemQuantity)
                bank.m_price = price;
        UpdateNewPrice();
    }

    #region Panels
    void InitShopPanle()
    {
        InitBankPanel();
        InitWeaponPanel();
    }

    void InitEquipBg()
    {
        PackedSprite bg = m_EquipBg.GetComponent<PackedSprite>();
        // The sprite's Start is called directly before its ImageSize is read, and the background
        // is then stretched to the full screen width at its image height.
        bg.Start();
        bg.PixelSize = new Vector2(Screen.width, bg.ImageSize.y);
    }

    int CountMaxContainItemNum()
    {
        // Integer division: a 960-pixel screen gives 3 cells per row, while a screen narrower than
        // 300 still gets 1, which keeps InitEquipList's loop moving.
        return Screen.width / ItemCellWidth > 0 ? Screen.width / ItemCellWidth : 1;
    }

    // One list row: up to maxNum copies of the item, taken off the remaining count.
    void CreateItemObject(ref GameObject cell, ref List<GameObject> unitList, GameObject item, ref int num, int maxNum)
    {
        // Replaces whatever cell and unitList held. num drops by one per copy, so with num 5 and
        // maxNum 3 the first row takes 3 and leaves 2, and the next row takes those 2.
        cell = new GameObject("Row");
        unitList = new List<GameObject>();
        for (int i = 0; i < maxNum && num > 0; ++i, --num)
        {
            GameObject unit = (GameObject)Instantiate(item);
            unit.transform.parent = cell.transform;
            // Cells land at x = 0, 300, 600 and so on, set while the new row still sits at the
            // origin.
            unit.transform.position = new Vector3(i * ItemCellWidth, 0, 0);
            unitList.Add(unit);
        }
    }

    void HideGroupNextButton()
    {
        nextGroupButton.SetActiveRecursively(false);
    }

    void ShowGroupNextButton()
    {
        nextGroupButton.SetActiveRecursively(true);
    }

    void HideGroupStartButton()
    {
        startGroupButton.SetActiveRecursively(false);
    }

    void ShowGroupStartButton()
    {
        startGroupButton.SetActiveRecursively(true);
    }

    void SwitchGroup(GameObject from, GameObject to)
    {
        // Dismisses the current group forward and brings the new one in forward; both objects need
        // a UIPanel component.
        from.GetComponent<UIPanel>().StartTransition(UIPanelManager.SHOW_MODE.DismissForward);
        to.GetComponent<UIPanel>().StartTransition(UIPanelManager.SHOW_MODE.BringInForward);
    }

    // Back on the map, Next leads on again.
    void BackToMap(GameObject from)
    {
        SwitchGroup(from, m_MapPanel);
        HideGroupStartButton();
        ShowGroupNextButton();
    }

    void StarGroupShopToSkill()
    {
        SwitchGroup(m_ShopPanel.gameObject, m_SkillPanel);
        playGroup1To2Anim();
        // The equipped-skill count marks the first empty slot, e.g. 2 equipped skills marks slot
        // 2. With all 3 filled the index is 3, and no slot is marked.
        SetSelectSkillActiveButton(DataCache.CurrentPlayerInfo.GetEquippedSkillCount(SelectCharacterType));
        UpdateSelectSkillAllButton();
    }

    void StarGroupSkillToShop()
    {
        SwitchGroup(m_SkillPanel, m_ShopPanel.gameObject);
        playGroup2To1Anim();
    }

    void StarGroupSkillToMap()
    {
        SwitchGroup(m_SkillPanel, m_MapPanel);
    }

    void StarGroupMapToSkill()
    {
        SwitchGroup(m_MapPanel, m_SkillPanel);
    }

    void StartGroupMapToEquipTurret()
    {
        SwitchGroup(m_MapPanel, m_EquipTurretPanel);
        // Turret names are filled in first, then the first empty position is marked active.
        UpdateSelectFacilities();
        FindFacilitiesActiveButton();
    }

    void StartGroupEquipTurretToMap()
    {
        BackToMap(m_EquipTurretPanel);
    }

    void StartGroupMapToSingleSelectDifficuty()
    {
        SwitchGroup(m_MapPanel, m_SinglePlayer_Difficulty);
        UpdateSingleDiffUi();
    }

    void StartGroupSingleSelectDifficutyToMap()
    {
        BackToMap(m_SinglePlayer_Difficulty);
    }

    void StartGroupHostSetToMap()
    {
        BackToMap(m_HostSetPanel);
    }

    void StartGroupSearchWaittingToMap()
    {
        BackToMap(m_SearchWaittingPanel);
    }

    void StartSearchListToMap()
    {
        BackToMap(m_SearchListPanel);
    }

    void StartWaittingToSearchList()
    {
        SwitchGroup(m_SearchWaittingPanel, m_SearchListPanel);
    }

    void ShowGoToMainMenuConfirm()
    {
        // Text-table entry 429, in the chosen language, fills the confirm box before it animates
        // in.
        m_goToMainMenuConfirm.transform.FindChild("BG/Text").GetComponent<SpriteText>().Text = DataTables.GetTextDataByID(429, LanguageType);
        PlayShowSubMenuAnimation(m_goToMainMenuConfirm);
    }

    void ShowNetworkMessageMenu(string message)
    {
        m_networkMessageMenu.transform.FindChild("Text").GetComponent<SpriteText>().Text = message;
        PlayShowSubMenuAnimation(m_networkMessageMenu);
    }

    // Another pop-up is still open and keeps the input locked to the foreground.
    bool IsNeedStillLockInput()
    {
        // Checks each object's own active flag; any one open pop-up keeps input locked.
        GameObject[] subMenus = { m_IapReslut, m_bankLoading, m_bankExchangeSubMenu, m_SimpleLevelUpSubmenu, m_weaponPrevieSubmenu, m_outfitesSubmenu,
            m_facilitiesUpgradeSubmenu, m_skillUpgradeSubmenu, m_SM_EquipFacilities, m_SM_LanNaming, m_SM_Naming, m_quieGameSubmenu, m_goToMainMenuConfirm, m_networkMessageMenu };
        foreach (GameObject subMenu in subMenus)
            if (subMenu.active)
                return true;
        return false;
    }

    void HideConnectingIAP()
    {
        // Turns the loading box off at once, while HideBankSubMenuBuy plays the hide animation on
        // the same object.
        m_bankLoading.SetActiveRecursively(false);
    }

    void HideBankSubMenuBuy()
    {
        PlayHideSubMenuAnimation(m_bankLoading);
    }

    void HideBankSubMenuExchange()
    {
        PlayHideSubMenuAnimation(m_bankExchangeSubMenu);
    }

    void HideFacilitiesUpgrade()
    {
        PlayHideSubMenuAnimation(m_facilitiesUpgradeSubmenu);
    }

    void HideSkillUpdrade()
    {
        PlayHideSubMenuAnimation(m_skillUpgradeSubmenu);
    }

    void OnExit()
    {
        // Drops the bank list before releasing the special input layer.
        DelBank();
        UIManager.instance.UnSetSpecialCheckLayer();
    }
    #endregion

    #region Equipment
    /// <summary>
    /// Only the part tags decide, checked as Hat, then Upper, then Pants. Any other name, e.g.
    /// Gunner_B_Rocket, counts as a weapon.
    /// </summary>
    Actor.EquipEnum GetEquipTypeWithName(string equipName)
    {
        if (equipName.Contains("_Hat_"))
            return Actor.EquipEnum.Hat;
        if (equipName.Contains("_Upper_"))
            return Actor.EquipEnum.Upper;
        if (equipName.Contains("_Pants_"))
            return Actor.EquipEnum.Pants;
        return Actor.EquipEnum.Weapon;
    }

    string GetCharacterDatacasheCurEquipName(Actor.EquipEnum equipType, Global.WeaponType weaponType)
    {
        PlayerInfo info = DataCache.CurrentPlayerInfo;
        if (equipType == Actor.EquipEnum.Weapon)
            return info.m_weapon[(int)SelectCharacterType][(int)weaponType];
        // Outfits index m_armor by their distance from Hat in Actor.EquipEnum, so Hat reads entry
        // 0. weaponType matters only for weapons.
        return info.m_armor[(int)SelectCharacterType][equipType - Actor.EquipEnum.Hat];
    }

    Equipment GetCharacterEquipment(Actor.EquipEnum equipType, Global.WeaponType weaponType)
    {
        string name = GetCharacterDatacasheCurEquipName(equipType, weaponType);
        return Actor.GetEquipPerfabObject(name, equipType, SelectCharacterType).GetComponent<Equipment>();
    }

    int GetCharacterWeaponAtk(Global.WeaponType weaponType)
    {
        return (int)GetCharacterEquipment(Actor.EquipEnum.Weapon, weaponType).m_attackPower;
    }

    int GetCharacterOutfitesHp(Actor.EquipEnum equipType)
    {
        // Outfits ignore the weapon type, so Weapon_1 is passed only to fill the argument.
        return (int)GetCharacterEquipment(equipType, Global.WeaponType.Weapon_1).m_hp;
    }

    // Lists the selected character's equipment whose names hold the tag, a row of cells at a time.
    void InitEquipList(UIScrollList list, List<string> names, string tag, GameObject iconCollect)
    {
        // FindAll builds a new filtered list and leaves the DataCache catalogue unchanged; for an
        // Exploder with tag _A_ it gives Grenade and Plasma.
        names = names.FindAll(n => n.Contains(tag));
        list.ClearList(true);
        GameObject item = Resources.Load("UI/SHOP/Item_Equip") as GameObject;
        GameObject cell = null;
        List<GameObject> unitList = null;
        int num = names.Count;
        int index = 0;
        // Each pass builds one row and lowers num by that row's size. index walks the filtered
        // names in order across rows, so row 2 continues where row 1 stopped.
        while (num > 0)
        {
            CreateItemObject(ref cell, ref unitList, item, ref num, CountMaxContainItemNum());
            foreach (GameObject unit in unitList)
            {
                string name = names[index++];
                Actor.EquipEnum equipType = GetEquipTypeWithName(name);
                UpdateEquipButton(unit, Actor.GetEquipPerfabObject(name, equipType, SelectCharacterType).GetComponent<Equipment>(), name, equipType, iconCollect);
            }
            list.AddItem(cell);
        }
        list.PositionItems();
    }

    void InitWeaponPanel()
    {
        // Only Weapon_B picks the _B_ list; every other select state, outfits included, lists the
        // _A_ weapons.
        InitEquipList(m_weaponScroll, DataCache.m_stringWeapon[(int)SelectCharacterType], m_SelectEquipType == SelectEquipType.Weapon_B ? "_B_" : "_A_", m_weaponCollect);
    }

    void InitOutfits()
    {
        // Hat gives _Hat_ and Torso gives _Upper_; every other state, weapons included, falls
        // through to _Pants_.
        string tag = m_SelectEquipType == SelectEquipType.Outfits_Hat ? "_Hat_" : m_SelectEquipType == SelectEquipType.Outfits_Torso ? "_Upper_" : "_Pants_";
        InitEquipList(m_outfitsScroll, DataCache.m_stringOutfit[(int)SelectCharacterType], tag, m_outfitsCollect);
    }

    // One equipment cell: name, icon, what it adds and its price, then its state (UpdateEquipItem).
    void UpdateEquipButton(GameObject entity, Equipment equipment, string equipName, Actor.EquipEnum equipType, GameObject iconCollect)
    {
        entity.transform.FindChild("Button").GetComponent<UIButton>().ButtonStrParam = equipName;
        entity.transform.FindChild("NameText").GetComponent<SpriteText>().Text = DataTables.GetTextDataByID(equipment.m_nameTextId, LanguageType);
        entity.transform.FindChild("EquipIcon").GetComponent<PackedSprite>().SetUVs(iconCollect.transform.FindChild(equipment.m_IconName).GetComponent<PackedSprite>().GetUVs());
        // Weapons show one text-table label followed by their attack power, and everything else
        // shows another label followed by its hp.
        entity.transform.FindChild("DescribeText").GetComponent<SpriteText>().Text = equipType == Actor.EquipEnum.Weapon
            ? DataTables.GetTextDataByID(41, LanguageType) + " +" + equipment.m_attackPower
            : DataTables.GetTextDataByID(8, LanguageType) + " +" + equipment.m_hp;
        // A hard-currency price above zero takes precedence over the soft price, and exactly one
        // of the two money icons stays visible.
        bool isHardMoney = equipment.GetHardCurrency() > 0;
        entity.transform.FindChild("MoneyNumText").GetComponent<SpriteText>().Text = (isHardMoney ? equipment.GetHardCurrency() : equipment.GetSoftCurrency()).ToString();
        entity.transform.FindChild("HardMoneyIcon").GetComponent<PackedSprite>().Hide(!isHardMoney);
        entity.transform.FindChild("MoneyIcon").GetComponent<PackedSprite>().Hide(isHardMoney);
        UpdateEquipItem(entity, equipName);
    }

    // A before/after comparison: the after value is red when it is lower.
    void processRecodeShow(GameObject recoder, string label, int current, int next, bool onlyCurrent)
    {
        recoder.transform.FindChild("Text").GetComponent<SpriteText>().Text = label;
        recoder.transform.FindChild("CurNum").GetComponent<SpriteText>().Text = current.ToString();
        SpriteText nextText = recoder.transform.FindChild("NextNum").GetComponent<SpriteText>();
        nextText.Text = next.ToString();
        // Equal values stay white; only a drop, such as 120 to 100, shows red.
        nextText.SetColor(next < current ? MenuColorRed : MenuColorWhite);
        nextText.Hide(onlyCurrent);
    }

    void InitSimpleLevelUpSubmenu(int nextLevel, string label, int current, int next, int cost)
    {
        m_SimpleLevelUpSubmenu.transform.FindChild("LevelText").GetComponent<SpriteText>().Text = DataTables.GetTextDataByID(46, LanguageType) + nextLevel;
        // onlyCurrent is false here, so both the current and the next number show.
        processRecodeShow(m_SimpleLevelUpSubmenuRecode, label, current, next, false);
        m_SimpleLevelUpSubmenuMoneyText.Text = cost.ToString();
        // With 100 gold and a cost of 120, the cost turns red, the upgrade button hides and the
        // bank button shows instead. With 120 gold or more it is the other way round.
        bool buyable = DataCache.CurrentPlayerInfo.GetRealGold() >= cost;
        m_SimpleLevelUpSubmenuMoneyText.SetColor(buyable ? MenuColorWhite : MenuColorRed);
        m_SimpleLevelUpSubmenuUpgradeButton.gameObject.SetActiveRecursively(buyable);
        m_SimpleLevelUpSubmenuBankButton.gameObject.SetActiveRecursively(!buyable);
    }

    void HideSimpleLevelUpMenu()
    {
        PlayHideSubMenuAnimation(m_SimpleLevelUpSubmenu);
        // Closing also returns the upgrade choice to the character level.
        m_curSelectUpgradeType = UpgradeType.CHARACTER_LEVEL;
    }

    void procesCharacterLevelUp()
    {
        int level = DataCache.CurrentPlayerInfo.GetCharacterLevel((int)SelectCharacterType);
        // Reads the data row for the next level: at level 4 it looks up level 5, whose m_cost is
        // the price.
        CharacterData character = DataTables.GetCharacterData(SelectCharacterType, level + 1);
        // The null check runs first, so SubGold is called only when a next level exists. The level
        // rises only when SubGold also returns true.
        if (character != null && DataCache.CurrentPlayerInfo.SubGold(character.m_cost))
        {
            DataCache.CurrentPlayerInfo.m_characterLevel[(int)SelectCharacterType]++;
            // The cost goes out as a text value under the CharacterLevelUp parameter, and
            // InitCharacterLevelUp runs again for the new level.
            FlurryManager.LogEventWithPara("SpendCoins", string.Empty + character.m_cost, "CharacterLevelUp");
            InitCharacterLevelUp();
        }
    }
    #endregion

    #region Skills and turrets
    void SetSelectSkillActiveButton(int index)
    {
        m_CurSelectSkillIndex = index;
        // An index outside 0 to 2 hides every marker.
        for (int i = 0; i < Global.MAX_EQUIPPED_SKILL; ++i)
            m_SkillPanel.transform.FindChild("SkillSlot" + i + "/SelectActive").GetComponent<PackedSprite>().Hide(i != index);
    }

    // Each slot shows its skill; the last one is locked until unlocked.
    void UpdateSelectSkillAllButton()
    {
        List<string> skills = DataCache.CurrentPlayerInfo.m_equippedSkill[(int)SelectCharacterType];
        for (int i = 0; i < Global.MAX_EQUIPPED_SKILL; ++i)
        {
            Transform slot = m_SkillPanel.transform.FindChild("SkillSlot" + i);
            slot.FindChild("Text").GetComponent<SpriteText>().Text = i < skills.Count
                ? DataTables.GetTextDataByID(Actor.GetSkillPerfabObject(skills[i]).GetComponent<Skill>().m_nameTextId, LanguageType) : string.Empty;
            // Slots past the equipped count show no text. The Lock sprite is hidden on every slot
            // but the last, whose lock hides only when IsSkillSlotUnlock is true.
            slot.FindChild("Lock").GetComponent<PackedSprite>().Hide(i < Global.MAX_EQUIPPED_SKILL - 1 || DataCache.CurrentPlayerInfo.IsSkillSlotUnlock(SelectCharacterType));
        }
    }

    void SetSelectFacilitiesActiveButton(int index)
    {
        m_CurSelectFacilitiesIndex = index;
        for (int i = 0; i < Global.MAX_FACILITIES; ++i)
            m_EquipTurretPanel.transform.FindChild("FacilitiesPos" + i + "/SelectActive").GetComponent<PackedSprite>().Hide(i != index);
    }

    void UpdateSelectFacilities()
    {
        int[] types = DataCache.CurrentPlayerInfo.m_facilitiesPosType[(int)UICharacterSelect.SelectCharacterType];
        for (int i = 0; i < Global.MAX_FACILITIES; ++i)
            m_EquipTurretPanel.transform.FindChild("FacilitiesPos" + i + "/Text").GetComponent<SpriteText>().Text = types[i] >= 0 ? DataTables.GetTextDataByID(426 + types[i], LanguageType) : string.Empty;
    }

    // The first empty turret slot becomes the active one (the first slot when all are taken).
    void FindFacilitiesActiveButton()
    {
        // -1 marks an empty position, the same value UpdateSelectFacilities leaves blank.
        int index = System.Array.IndexOf(DataCache.CurrentPlayerInfo.m_facilitiesPosType[(int)UICharacterSelect.SelectCharacterType], -1);
        SetSelectFacilitiesActiveButton(index >= 0 ? index : 0);
    }
    #endregion

    #region Multiplayer
    void StartMulitHost()
    {
        // Allows one connection, the host plus one joining player. NAT is used only for WAN
        // hosting.
        Network.InitializeServer(1, Global.ServerPort, m_MultiState == MultiState.WAN);
        // WAN rooms register under the game type Strive, with the player's name as the room name
        // and 316 + MultiDiffLeve as the comment; difficulty 2 gives "318". LAN rooms are
        // announced by broadcast instead.
        if (m_MultiState == MultiState.WAN)
            MasterServer.RegisterHost("Strive", DataCache.CurrentPlayerInfo.GetPlayerName(), (316 + MultiDiffLeve).ToString());
        else
            StartLanBroadCasting();
        // The start button switches to cancelling and becomes visible, and the room panel
        // refreshes.
        ChangeStartButtonState(StartButtonState.MULIT_CHANCEL);
        ShowGroupStartButton();
        UpdateHosetSetUi();
    }

    void ChancelMulitHost()
    {
        CloseAllNetWorkConnect();
        // After every connection closes, the button moves to MULIT_DONE, not back to SINGLE_START.
        ChangeStartButtonState(StartButtonState.MULIT_DONE);
        UpdateHosetSetUi();
    }

    void RemoveAndCloseMasterServerConnect()
    {
        MasterServer.UnregisterHost();
    }

    void CloseAllNetWorkConnect()
    {
        RemoveAndCloseMasterServerConnect();
        // The LAN service is stopped only when the reference holds a live object.
        if (m_lanBS)
            m_lanBS.StopAllLANFunction();
        // Disconnects whether this side hosted or joined, then destroys the object made for a
        // joined player.
        Network.Disconnect();
        DestroyNetworkPlayerTemp();
    }

    // The host's room: its name, and the remove button while a player has joined.
    void UpdateHosetSetUi()
    {
        m_HostSetPanel.transform.FindChild("HostName").GetComponent<SpriteText>().Text = DataCache.CurrentPlayerInfo.GetPlayerName();
        // The remove button shows only while this side is the server and at least one player is
        // connected.
        m_HostSetPanel.transform.FindChild("RemovePlayerButton").gameObject.SetActiveRecursively(Network.isServer && Network.connections.Length > 0);
    }

    // Unity's message when a player joins the hosted room.
    void OnPlayerConnected(NetworkPlayer player)
    {
        // A placeholder object named after the joining player's id, e.g. NetworkPlayer1.
        m_networkPlayerTemp = new GameObject("NetworkPlayer" + player.m_id);
        ChangeStartButtonState(StartButtonState.MULIT_START);
        UpdateHosetSetUi();
    }

    void DestroyNetworkPlayerTemp()
    {
        Destroy(m_networkPlayerTemp);
    }

    void OnFindLoaclServerOK(string strIP)
    {
        // A server found on the LAN is joined at its address on the shared server port.
        Network.Connect(strIP, Global.ServerPort);
    }

    void OnFindLoaclServerNO()
    {
        // When the LAN search finds no server, this side starts hosting instead.
        StartMulitHost();
    }
    #endregion
}
