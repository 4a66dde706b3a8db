/*
 * Builds and refreshes the shop's panels: the state of each equipment row's buttons, the bank
 * scroll list of currency packs, the character level-up and character-switch panels, the sub-menu
 * screen masks and the side button list. Bank setup runs in two steps: InitBankListStruct fills
 * m_bankList with types, icon names and amounts, then InitBankPanel lays those entries out in
 * scroll rows and stores each entry's row in m_bankButton, which UpdateNewPrice later reads and
 * DelBank clears. InitBankPanel finishes by calling InitBankSubMenu, and InitCharacterLevelUp
 * calls InitCharacterSwitch, so those helpers run as part of their caller. Most controls are found
 * by child name under prefabs or cached GameObjects, so renaming a child breaks the matching
 * FindChild call.
 */
using System.Collections.Generic;
using StriveEnums;
using UnityEngine;

public partial class UIShop : MonoBehaviour
{
    #region Equip Panel

    /// <summary>
    /// Sets which controls one shop row shows for the named equipment. The row's state comes from
    /// two inputs: whether the equipment is unlocked by wave progress, and its
    /// PlayerInfo.EquipmentStatus. Every control is first hidden, and then only the ones for the
    /// current state are shown again. A null row is ignored.
    /// </summary>
    void UpdateEquipItem(GameObject go, string equipName)
    {
        if (go == null)
        {
            return;
        }

        // Unlock rule: the equipment prefab is loaded for this name, its derived type and the
        // selected character, and it is unlocked when its m_unlockLevel is at most the player's
        // wave level. Example: m_unlockLevel 5 with wave level 7 gives true; with wave level 4 it
        // gives false. If no prefab or no Equipment component is found, the item counts as locked.
        bool isUnlock = false;
        GameObject equipPerfab = Actor.GetEquipPerfabObject(equipName, GetEquipTypeWithName(equipName), SelectCharacterType);
        Equipment equip = null;
        if (equipPerfab)
        {
            equip = equipPerfab.GetComponent<Equipment>();
            if (equip)
            {
                // The wave level is read for UICharacterSelect.SelectCharacterType, while the
                // prefab above is looked up with this class's SelectCharacterType.
                int wavelevel = DataCache.CurrentPlayerInfo.GetWaveLevel((int)UICharacterSelect.SelectCharacterType);
                if (equip.m_unlockLevel <= wavelevel)
                {
                    isUnlock = true;
                }
            }
        }

        // Ownership state of this item. It picks the switch case below and, together with
        // isUnlock, decides which icons appear.
        PlayerInfo.EquipmentStatus equipStatus = DataCache.CurrentPlayerInfo.GetEquipStatus(equipName);
        //Equip Button
        UIButton button = go.transform.FindChild("EquipButton").GetComponent<UIButton>();
        // The row prefab must contain every child named in these lookups, including
        // "PrevieButtonText" spelled as it is here. A missing child makes FindChild return null
        // and the chained GetComponent call throw.
        SpriteText buttonText = go.transform.FindChild("EquipButtonText").GetComponent<SpriteText>();
        //Lock Button
        UIButton lockButton = go.transform.FindChild("LockButton").GetComponent<UIButton>();
        SpriteText lockButtonText = go.transform.FindChild("LockButtonText").GetComponent<SpriteText>();
        //Preview Button
        UIButton previewButton = go.transform.FindChild("PreviewButton").GetComponent<UIButton>();
        SpriteText previewButtonText = go.transform.FindChild("PrevieButtonText").GetComponent<SpriteText>();
        //Icon
        PackedSprite equipIcon = go.transform.FindChild("EquipIcon").GetComponent<PackedSprite>();
        PackedSprite ownEffect = go.transform.FindChild("OwnEffect").GetComponent<PackedSprite>();
        SpriteText ownEffectText = go.transform.FindChild("OwnEffectText").GetComponent<SpriteText>();

        // Reset step: the own icon, equipment icon, own effect and its text are hidden and flagged
        // with IsNeedAlwayHide. The branches below only ever reveal controls, so this step keeps a
        // row that is reused from showing a previous item's icons.
        go.transform.FindChild("OwnIcon").GetComponent<PackedSprite>().Hide(true);
        go.transform.FindChild("OwnIcon").GetComponent<PackedSprite>().IsNeedAlwayHide = true;

        equipIcon.Hide(true);
        equipIcon.IsNeedAlwayHide = true;

        ownEffect.Hide(true);
        ownEffect.IsNeedAlwayHide = true;

        ownEffectText.Hide(true);
        ownEffectText.IsNeedAlwayHide = true;

        // Entered for unlocked items and for any item the player already has (Equipped, Prepared
        // or Owned), even if it is not unlocked by wave level.
        if (isUnlock || equipStatus == PlayerInfo.EquipmentStatus.Equipped
            || equipStatus == PlayerInfo.EquipmentStatus.Prepared
            || equipStatus == PlayerInfo.EquipmentStatus.Owned)
        {
            // An item in use clears the equipment icon's always-hide flag, hides both price icons
            // and shows the description and own effect.
            if (equipStatus == PlayerInfo.EquipmentStatus.Equipped
            || equipStatus == PlayerInfo.EquipmentStatus.Prepared)
            {
                equipIcon.IsNeedAlwayHide = false;

                go.transform.FindChild("HardMoneyIcon").GetComponent<PackedSprite>().IsNeedAlwayHide = true;
                go.transform.FindChild("HardMoneyIcon").GetComponent<PackedSprite>().Hide(true);

                go.transform.FindChild("MoneyIcon").GetComponent<PackedSprite>().IsNeedAlwayHide = true;
                go.transform.FindChild("MoneyIcon").GetComponent<PackedSprite>().Hide(true);
                go.transform.FindChild("DescribeText").GetComponent<SpriteText>().SetHideForScroll(false);
                ownEffect.SetHideForScroll(false);
            }
            else if (equipStatus == PlayerInfo.EquipmentStatus.Owned)
            {
                // An owned item that is not in use shows the own icon and its text and hides the
                // own effect and both price icons. The prices are hidden because the item has
                // already been bought.
                go.transform.FindChild("OwnIcon").GetComponent<PackedSprite>().IsNeedAlwayHide = false;
                go.transform.FindChild("OwnIcon").GetComponent<PackedSprite>().Hide(false);
                ownEffect.SetHideForScroll(true);
                ownEffectText.IsNeedAlwayHide = false;
                ownEffectText.Hide(false);

                go.transform.FindChild("HardMoneyIcon").GetComponent<PackedSprite>().IsNeedAlwayHide = true;
                go.transform.FindChild("HardMoneyIcon").GetComponent<PackedSprite>().Hide(true);

                go.transform.FindChild("MoneyIcon").GetComponent<PackedSprite>().IsNeedAlwayHide = true;
                go.transform.FindChild("MoneyIcon").GetComponent<PackedSprite>().Hide(true);
                go.transform.FindChild("DescribeText").GetComponent<SpriteText>().SetHideForScroll(false);
            }
            else
            {
                // The item is unlocked but not yet bought, so only the description is revealed.
                // The price icons are not touched here, so they keep their current state.
                go.transform.FindChild("DescribeText").GetComponent<SpriteText>().SetHideForScroll(false);
            }
        }
        // The action buttons follow the status alone. Each visible button is paired with its
        // SpriteText label, and both always change together.
        switch (equipStatus)
        {
            // Equipped and Prepared share one layout: every action button is hidden and only the
            // "EquipedButton" pair is shown. When a control is shown, its IsNeedAlwayHide flag is
            // cleared before Hide(false) is called.
            case PlayerInfo.EquipmentStatus.Equipped:
            case PlayerInfo.EquipmentStatus.Prepared:
            {
                button.Hide(true);
                button.IsNeedAlwayHide = true;

                buttonText.Hide(true);
                buttonText.IsNeedAlwayHide = true;

                lockButton.Hide(true);
                lockButton.IsNeedAlwayHide = true;

                lockButtonText.Hide(true);
                lockButtonText.IsNeedAlwayHide = true;

                previewButton.Hide(true);
                previewButton.IsNeedAlwayHide = true;

                previewButtonText.Hide(true);
                previewButtonText.IsNeedAlwayHide = true;

                UIButton equipedButton = go.transform.FindChild("EquipedButton").GetComponent<UIButton>();
                equipedButton.IsNeedAlwayHide = false;
                equipedButton.Hide(false);
                SpriteText equipedButtonText = go.transform.FindChild("EquipedButtonText").GetComponent<SpriteText>();
                equipedButtonText.IsNeedAlwayHide = false;
                equipedButtonText.Hide(false);
            }
            break;
            // Owned but not in use: only the equip button and its text stay visible, so the player
            // can put the item on.
            case PlayerInfo.EquipmentStatus.Owned:
            {
                lockButton.Hide(true);
                lockButton.IsNeedAlwayHide = true;

                lockButtonText.Hide(true);
                lockButtonText.IsNeedAlwayHide = true;

                previewButton.Hide(true);
                previewButton.IsNeedAlwayHide = true;

                previewButtonText.Hide(true);
                previewButtonText.IsNeedAlwayHide = true;

                go.transform.FindChild("EquipedButton").GetComponent<UIButton>().Hide(true);
                go.transform.FindChild("EquipedButton").GetComponent<UIButton>().IsNeedAlwayHide = true;

                go.transform.FindChild("EquipedButtonText").GetComponent<SpriteText>().Hide(true);
                go.transform.FindChild("EquipedButtonText").GetComponent<SpriteText>().IsNeedAlwayHide = true;

                button.IsNeedAlwayHide = false;
                button.Hide(false);

                buttonText.IsNeedAlwayHide = false;
                buttonText.Hide(false);
            }
            break;
            // Any other status, meaning the item is not owned. The unlock result decides between
            // the preview button and the lock button.
            default:
            {
                // Unlocked but not bought: the equip, lock and equipped controls are hidden and
                // the preview button pair is shown.
                if (isUnlock)
                {
                    button.Hide(true);
                    button.IsNeedAlwayHide = true;

                    buttonText.Hide(true);
                    buttonText.IsNeedAlwayHide = true;

                    lockButton.Hide(true);
                    lockButton.IsNeedAlwayHide = true;

                    lockButtonText.Hide(true);
                    lockButtonText.IsNeedAlwayHide = true;

                    go.transform.FindChild("EquipedButton").GetComponent<UIButton>().Hide(true);
                    go.transform.FindChild("EquipedButton").GetComponent<UIButton>().IsNeedAlwayHide = true;

                    go.transform.FindChild("EquipedButtonText").GetComponent<SpriteText>().Hide(true);
                    go.transform.FindChild("EquipedButtonText").GetComponent<SpriteText>().IsNeedAlwayHide = true;

                    previewButton.IsNeedAlwayHide = false;
                    previewButton.Hide(false);

                    previewButtonText.IsNeedAlwayHide = false;
                    previewButtonText.Hide(false);
                }
                else
                {
                    // Still locked: everything but the lock button is hidden. The lock text is
                    // looked up again by name here rather than through lockButtonText, which finds
                    // the same "LockButtonText" child.
                    button.Hide(true);
                    button.IsNeedAlwayHide = true;
                    buttonText.Hide(true);
                    buttonText.IsNeedAlwayHide = true;

                    previewButton.Hide(true);
                    previewButton.IsNeedAlwayHide = true;

                    previewButtonText.Hide(true);
                    previewButtonText.IsNeedAlwayHide = true;

                    go.transform.FindChild("EquipedButton").GetComponent<UIButton>().Hide(true);
                    go.transform.FindChild("EquipedButton").GetComponent<UIButton>().IsNeedAlwayHide = true;

                    go.transform.FindChild("EquipedButtonText").GetComponent<SpriteText>().Hide(true);
                    go.transform.FindChild("EquipedButtonText").GetComponent<SpriteText>().IsNeedAlwayHide = true;

                    lockButton.IsNeedAlwayHide = false;

                    go.transform.FindChild("LockButtonText").GetComponent<SpriteText>().IsNeedAlwayHide = false;
                    lockButton.Hide(false);

                    go.transform.FindChild("LockButtonText").GetComponent<SpriteText>().Hide(false);
                }
            }
            break;
        }
    }
    #endregion

    #region BankMenu
    /// <summary>
    /// Fills every slot of m_bankList with a new BankStruct, and gives the slots whose index passes
    /// the filter below a BankButtonType, an icon name (a child name in the Icon_Bank prefab) and
    /// an amount. InitBankPanel must run after this, because it reads every slot and skips the ones
    /// whose type is NONE.
    /// </summary>
    void InitBankListStruct()
    {

        // On iPhone and macOS players the list is not rebuilt once m_hasInitBankList is true, so
        // the existing entries and any m_price on them stay as they are. On other platforms each
        // call replaces every entry.
        if (Application.platform == RuntimePlatform.IPhonePlayer 
            || Application.platform == RuntimePlatform.OSXPlayer)
        {
            if (m_hasInitBankList)
            {
                return;
            }
        }

        // The array's length sets how many slots exist. The case indices used below must fit
        // inside it.
        for (int i = 0; i < m_bankList.Length; ++i)
        {
            m_bankList[i] = new BankStruct();
            // set exchange
            if (i == 13 || i == 14 || i == 0 || i == 7 || i == 8 || i == 9 || i == 1 || i == 2 || i == 3)
            {
                // Index 13 is the exchange entry and 14 the reverse exchange. Both have an amount
                // of 0 because they show no count.
                switch (i)
                {
                    case 13:
                        m_bankList[i].m_type = BankButtonType.EXCHANGE;
                        m_bankList[i].m_iconName = "Exchange";
                        m_bankList[i].m_num = 0;
                        break;
                    case 14:
                        m_bankList[i].m_type = BankButtonType.EXCHANGE_ANTI;
                        m_bankList[i].m_iconName = "ConvertToRocks";
                        m_bankList[i].m_num = 0;
                        break;
                    case 0:

                        break;
                    case 7:
                        m_bankList[i].m_type = BankButtonType.HARD_1;
                        m_bankList[i].m_iconName = "Hard_1";
                        // Gem packs start at index 7, so i - 7 maps index 7 to GemNumber[0], 8 to
                        // [1] and 9 to [2].
                        m_bankList[i].m_num = PurchaseManager.GemNumber[i - 7];
                        break;
                    case 8:
                        m_bankList[i].m_type = BankButtonType.HARD_2;
                        m_bankList[i].m_iconName = "Hard_2";
                        m_bankList[i].m_num = PurchaseManager.GemNumber[i - 7];
                        break;
                    case 9:
                        m_bankList[i].m_type = BankButtonType.HARD_3;
                        m_bankList[i].m_iconName = "Hard_3";
                        m_bankList[i].m_num = PurchaseManager.GemNumber[i - 7];
                        break;
                    case 10:
                        m_bankList[i].m_type = BankButtonType.HARD_4;
                        m_bankList[i].m_iconName = "Hard_4";
                        m_bankList[i].m_num = PurchaseManager.GemNumber[i - 7];
                        break;
                    case 11:
                        m_bankList[i].m_type = BankButtonType.HARD_5;
                        m_bankList[i].m_iconName = "Hard_5";
                        m_bankList[i].m_num = PurchaseManager.GemNumber[i - 7];
                        break;
                    case 12:
                        m_bankList[i].m_type = BankButtonType.HARD_6;
                        m_bankList[i].m_iconName = "Hard_6";
                        m_bankList[i].m_num = PurchaseManager.GemNumber[i - 7];
                        break;
                    case 1:
                        m_bankList[i].m_type = BankButtonType.SOFT_1;
                        m_bankList[i].m_iconName = "Soft_1";
                        // Coin packs start at index 1, so i - 1 maps index 1 to CoinNumber[0], 2
                        // to [1] and 3 to [2].
                        m_bankList[i].m_num = PurchaseManager.CoinNumber[i - 1];
                        break;
                    case 2:
                        m_bankList[i].m_type = BankButtonType.SOFT_2;
                        m_bankList[i].m_iconName = "Soft_2";
                        m_bankList[i].m_num = PurchaseManager.CoinNumber[i - 1];
                        break;
                    case 3:
                        m_bankList[i].m_type = BankButtonType.SOFT_3;
                        m_bankList[i].m_iconName = "Soft_3";
                        m_bankList[i].m_num = PurchaseManager.CoinNumber[i - 1];
                        break;
                    case 4:
                        m_bankList[i].m_type = BankButtonType.SOFT_4;
                        m_bankList[i].m_iconName = "Soft_4";
                        m_bankList[i].m_num = PurchaseManager.CoinNumber[i - 1];
                        break;
                    case 5:
                        m_bankList[i].m_type = BankButtonType.SOFT_5;
                        m_bankList[i].m_iconName = "Soft_5";
                        m_bankList[i].m_num = PurchaseManager.CoinNumber[i - 1];
                        break;
                    case 6:
                        m_bankList[i].m_type = BankButtonType.SOFT_6;
                        m_bankList[i].m_iconName = "Soft_6";
                        m_bankList[i].m_num = PurchaseManager.CoinNumber[i - 1];
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Builds the bank scroll list. It loads the Icon_Bank prefab as an inactive icon source,
    /// counts the entries that have a type, creates rows through CreateItemObject and binds each
    /// row cell to the next typed entry in array order. It needs m_bankList already filled by
    /// InitBankListStruct and m_ShopPanel to contain a "ScrollList" child.
    /// </summary>
    void InitBankPanel()
    {
        GameObject iconCollect = Resources.Load("UI/SHOP/Icon_Bank") as GameObject;

        // This copy stays inactive and is only read for sprite UVs. DelBank destroys it.
        m_bankIconCollect = (GameObject)Instantiate(iconCollect);
        m_bankIconCollect.SetActiveRecursively(false);

        m_curSelectBankButtonType = BankButtonType.NONE;

        m_bankScroll = m_ShopPanel.transform.FindChild("ScrollList").GetComponent<UIScrollList>();
        m_bankScroll.ClearList(true);
        GameObject item = Resources.Load("UI/SHOP/Item_Bank") as GameObject;

        int num = 0;
        // Counts the entries whose type is not NONE. Only these entries get a cell.
        for (int i = 0; i < m_bankList.Length; i++)
        {
            if (m_bankList[i].m_type == BankButtonType.NONE)
            {
                continue;
            }
            ++num;
        }


        GameObject cell = null;
        List<GameObject> unitList = null;

        // Rows are num divided by the cells per row, rounded up. Example: 9 entries at 4 per row
        // gives 9 / 4 = 2, and the remainder 1 adds a row, so 3 rows. num is passed by ref into
        // CreateItemObject, which may change it between rows.
        int maxNum = CountMaxContainItemNum();
        int row = num / maxNum;
        if (num % maxNum != 0)
            ++row;
        int arrayIndex = 0;
        for (int i = 0; i < row; ++i)
        {
            CreateItemObject(ref cell, ref unitList, item, ref num, maxNum);

            for (int j = 0; j < unitList.Count; j++)
            {
                // Moves arrayIndex past entries with no type, so the cell is bound to the next
                // typed entry. arrayIndex carries over across rows, so entries keep their array
                // order throughout the list.
                for (int k = arrayIndex; k < m_bankList.Length; ++k)
                {
                    if (m_bankList[k].m_type == BankButtonType.NONE)
                    {
                        ++arrayIndex;
                        continue;
                    }
                    break;
                }
                m_bankList[arrayIndex].m_bankButton = unitList[j];
                EZScreenPlacement screenPlaceMent = m_bankList[arrayIndex].m_bankButton.GetComponent<EZScreenPlacement>();
                UIButton butt = (m_bankList[arrayIndex].m_bankButton.transform.FindChild("Button")).GetComponent<UIButton>();
                PackedSprite icon = m_bankList[arrayIndex].m_bankButton.transform.FindChild("Icon").GetComponent<PackedSprite>();
                SpriteText text1 = (m_bankList[arrayIndex].m_bankButton.transform.FindChild("Button/ButtonText")).GetComponent<SpriteText>();
                SpriteText text2 = (m_bankList[arrayIndex].m_bankButton.transform.FindChild("NumText")).GetComponent<SpriteText>();

                // The row's icon takes the UVs of the same-named child in the icon source, so
                // m_iconName must match a child of Icon_Bank.
                PackedSprite refIcon = (m_bankIconCollect.transform.FindChild(m_bankList[arrayIndex].m_iconName)).GetComponent<PackedSprite>();
                icon.SetUVs(refIcon.GetUVs());
                // The entry's BankButtonType is stored as an int in the button's ButtonParam,
                // which ties the button to its entry.
                butt.ButtonParam = (int)m_bankList[arrayIndex].m_type;
                // Exchange entries show a table text and no count. ADI shows two table texts.
                // Purchase packs show their store price and m_num as the count.
                if (m_bankList[arrayIndex].m_type == BankButtonType.EXCHANGE || m_bankList[arrayIndex].m_type == BankButtonType.EXCHANGE_ANTI)
                {
                    text1.Text = DataTables.GetTextDataByID(9, LanguageType);
                    text2.Text = string.Empty;
                }
                else if (m_bankList[arrayIndex].m_type == BankButtonType.ADI)
                {
                    text1.Text = DataTables.GetTextDataByID(10, LanguageType);
                    text2.Text = DataTables.GetTextDataByID(12, LanguageType);
                }
                else
                {
                    // Falls back to a table text while m_price is null or empty. UpdateNewPrice
                    // replaces it once a price is set.
                    if (m_bankList[arrayIndex].m_price != null && m_bankList[arrayIndex].m_price != string.Empty)
                    {
                        text1.Text = m_bankList[arrayIndex].m_price;
                    }
                    else
                    {
                        text1.Text = DataTables.GetTextDataByID(11, LanguageType);
                    }
                    text2.Text = m_bankList[arrayIndex].m_num.ToString();
                }
                ++arrayIndex;
            }
            m_bankScroll.AddItem(cell);
        }

        // Scrolls back to the first row at once, then prepares the loading, result and exchange
        // sub-menus.
        m_bankScroll.ScrollToItem(0, 0.0f);
        InitBankSubMenu();
    }

    /// <summary>
    /// Destroys the icon source copy and empties the bank scroll list. The bound m_bankButton
    /// references are left in m_bankList, which UpdateNewPrice checks before using them.
    /// </summary>
    void DelBank()
    {
        Destroy(m_bankIconCollect);
        if (m_bankScroll)
        {
            m_bankScroll.ClearList(true);
        }
    }

    /// <summary>
    /// Copies m_price into the label of every purchase pack that has a bound row. Exchange and ADI
    /// entries are skipped because their label is not a price. It is a no-op when m_bankList is
    /// null.
    /// </summary>
    void UpdateNewPrice()
    {

        if (m_bankList != null)
        {
            for (int i = 0; i < m_bankList.Length; ++i)
            {
                // The Unity bool test on m_bankButton also skips entries whose row was never bound
                // or has been destroyed.
                if (m_bankList[i] != null && m_bankList[i].m_type != BankButtonType.EXCHANGE &&
                    m_bankList[i].m_type != BankButtonType.EXCHANGE_ANTI && m_bankList[i].m_type != BankButtonType.ADI && m_bankList[i].m_bankButton)
                {
                    Transform ButtonText = m_bankList[i].m_bankButton.transform.FindChild("Button/ButtonText");
                    if (ButtonText)
                    {
                        SpriteText text = ButtonText.GetComponent<SpriteText>();
                        if (text != null)
                        {
                            string oldPrice = text.Text;
                            string newPrice = m_bankList[i].m_price;
                            // The label is only overwritten by a non-empty price that differs from
                            // it, so a missing price never clears the fallback text.
                            if (oldPrice != newPrice && newPrice != null && newPrice != string.Empty)
                            {
                                text.Text = newPrice;
                            }

                        }
                    }
                    else
                    {
                        Debug.Log("No Button Text.");
                    }

                }
            }
        }
    }

    /// <summary>
    /// Sets the bank's sub-menus to their closed state: the loading and IAP result overlays are
    /// deactivated, and the exchange sub-menu gets its title text and is then deactivated.
    /// </summary>
    void InitBankSubMenu()
    {
        //Load Waiting
        m_bankLoading.SetActiveRecursively(false);

        //Load Reslut
        m_IapReslut.SetActiveRecursively(false);

        SpriteText title = m_bankExchangeSubMenu.transform.FindChild("TitleText").GetComponent<SpriteText>();
        title.Text = DataTables.GetTextDataByID(9, LanguageType);

        m_bankExchangeSubMenu.SetActiveRecursively(false);

    }
    #endregion
    #region Character Level Up
    /// <summary>
    /// Caches the level-up panel's controls and shows the current character's level along with
    /// either the cost of the next level or the max-level state. It then caches the level-up
    /// sub-menu, deactivates it, sets up the switch panel and starts the panel transitions.
    /// </summary>
    void InitCharacterLevelUp()
    {
        m_CharacterLevelUpPanel = m_CharacterLevelUp.GetComponent<UIPanel>();
        m_CharacterSwitchPanel = m_CharacterSwitch.GetComponent<UIPanel>();
        m_CharacterLevelUpMoneyText = m_CharacterLevelUp.transform.FindChild("MoneyNumText").GetComponent<SpriteText>();
        m_CharacterLevelUpUpgradText = m_CharacterLevelUp.transform.FindChild("UpgradeText").GetComponent<SpriteText>();
        m_CharacterLevelUpMaxText = m_CharacterLevelUp.transform.FindChild("MaxText").GetComponent<SpriteText>();
        m_CharacterLevelUpButton = m_CharacterLevelUp.GetComponent<UIButton>();

        m_CharacterLevelUpMaxText.Text = DataTables.GetTextDataByID(7, LanguageType);

        m_CharacterLevelUpMoneyIcon = m_CharacterLevelUp.transform.FindChild("IconMoney").GetComponent<PackedSprite>();
        m_CharacterLevelText = m_CharacterLevelUp.transform.FindChild("LevelText").GetComponent<SpriteText>();
        m_CharacterHpText = m_CharacterLevelUp.transform.FindChild("HpText").GetComponent<SpriteText>();
        PackedSprite _arrow = m_CharacterLevelUp.transform.FindChild("Arrow").GetComponent<PackedSprite>();

        m_CharacterLevelUpUpgradText.Text = DataTables.GetTextDataByID(6, LanguageType);

        m_characterPanel = m_CharacterLevelUp.GetComponent<UIPanel>();

        int CurrentCharacterLevel = DataCache.CurrentPlayerInfo.GetCharacterLevel((int)SelectCharacterType);
        m_CharacterLevelText.Text = DataTables.GetTextDataByID(46, LanguageType) + CurrentCharacterLevel.ToString();

        // The next level's data decides the state. Example: at level 3 it asks for level 4. If
        // data is returned, the button is enabled and shows that level's m_cost; a null result is
        // treated as max level.
        CharacterData character = DataTables.GetCharacterData(SelectCharacterType, CurrentCharacterLevel + 1);
        if (character != null)
        {
            m_CharacterLevelUpButton.controlIsEnabled = true;
            m_CharacterLevelUpMoneyIcon.Hide(false);
            m_CharacterLevelUpMoneyText.Hide(false);
            m_CharacterLevelUpUpgradText.Hide(false);
            m_CharacterLevelUpMaxText.Hide(true);
            m_CharacterLevelUpMoneyText.Text = character.m_cost.ToString();
        }
        else
        {
            // At max level the button stops taking input. The cost, icon and upgrade label are
            // hidden, and the max text and arrow state are shown instead.
            m_CharacterLevelUpButton.controlIsEnabled = false;
            m_CharacterLevelUpMaxText.Hide(false);
            m_CharacterLevelUpMoneyIcon.Hide(true);
            m_CharacterLevelUpMoneyText.Hide(true);
            m_CharacterLevelUpUpgradText.Hide(true);
            _arrow.Hide(true);
        }


        /*------sub menu -----------*/
        m_SimpleLevelUpSubmenuBankButton = m_SimpleLevelUpSubmenu.transform.FindChild("ButtonMoreCoins").GetComponent<UIButton>();
        m_SimpleLevelUpSubmenuLvText = m_SimpleLevelUpSubmenu.transform.FindChild("LV_TEXT").GetComponent<SpriteText>();
        m_SimpleLevelUpSubmenuRecode = m_SimpleLevelUpSubmenu.transform.FindChild("Recoder").gameObject;

        m_SimpleLevelUpSubmenuMoneyText = m_SimpleLevelUpSubmenu.transform.FindChild("Money/MoneyNumText").GetComponent<SpriteText>();
        m_SimpleLevelUpSubmenuUpgradeButton = m_SimpleLevelUpSubmenu.transform.FindChild("ButtonLevelUp").GetComponent<UIButton>();
        m_SimpleLevelUpSubmenuUpgradeText = m_SimpleLevelUpSubmenu.transform.FindChild("ButtonLevelUp/UpgradeText").GetComponent<SpriteText>();
        m_SimpleLevelUpSubmenuUpgradeText.Text = DataTables.GetTextDataByID(6, LanguageType);

        m_SimpleLevelUpSubmenuUpgradeIcon = m_SimpleLevelUpSubmenu.transform.FindChild("Money/MoneyIcon").GetComponent<PackedSprite>();

        // The sub-menu is deactivated only after all its references are cached, so the fields stay
        // usable when it is opened later.
        m_SimpleLevelUpSubmenu.SetActiveRecursively(false);

        InitCharacterSwitch();

        m_CharacterLevelUpPanel.StartTransition(UIPanelManager.SHOW_MODE.BringInForward);

        // The switch panel only slides in when the player can select the other character.
        // Otherwise it is left as it is.
        if (DataCache.CurrentPlayerInfo.IsCanSelectExpload())
        {
            m_CharacterSwitchPanel.StartTransition(UIPanelManager.SHOW_MODE.BringInForward);
        }
    }

    /// <summary>
    /// Shows the character the player could switch to: the selected character's own icon is hidden
    /// and the level text shows the other character's level. Any type other than Gunner takes the
    /// else branch and shows the Gunner's level.
    /// </summary>
    void InitCharacterSwitch()
    {
        GameObject ExploderIcon = m_CharacterSwitch.transform.FindChild("IconExploder").gameObject;
        GameObject gunnerIcon = m_CharacterSwitch.transform.FindChild("IconGunner").gameObject;
        SpriteText levelText = m_CharacterSwitch.transform.FindChild("LevelText").GetComponent<SpriteText>();
        int LvL = 0;
        if (SelectCharacterType == Global.CharIndex.Gunner)
        {
            gunnerIcon.SetActiveRecursively(false);
            LvL = DataCache.CurrentPlayerInfo.GetCharacterLevel((int)(Global.CharIndex.Explode));
        }
        else
        {
            ExploderIcon.SetActiveRecursively(false);
            LvL = DataCache.CurrentPlayerInfo.GetCharacterLevel((int)(Global.CharIndex.Gunner));
        }

        levelText.Text = DataTables.GetTextDataByID(46, LanguageType) + LvL;
    }
    #endregion

    /// <summary>
    /// Sets up the shop panel, then the sub-menu masks and equipment background, and clears
    /// m_IsNeedPlayPanelAnim.
    /// </summary>
    void InitPanels()
    {
        InitShopPanle();

        InitSunMask();
        InitEquipBg();
        m_IsNeedPlayPanelAnim = false;
    }

    /// <summary>
    /// Stretches the top and bottom sub-menu masks across the screen and then deactivates the mask
    /// object.
    /// </summary>
    void InitSunMask()
    {
        PackedSprite MaskDown = m_SubMenuMask.transform.FindChild("BGMaskBottom").GetComponent<PackedSprite>();
        PackedSprite MaskUp = m_SubMenuMask.transform.FindChild("BGMaskUp").GetComponent<PackedSprite>();

        // Start is called on both sprites directly, before their ImageSize is read and their
        // PixelSize is set below.
        MaskUp.Start();
        MaskDown.Start();

        // Width is the screen width plus 10, so on a 960 pixel wide screen the mask is 970 pixels
        // wide. The height is kept from the sprite image.
        MaskDown.PixelSize = new Vector2(Screen.width + 10, MaskDown.ImageSize.y);
        MaskUp.PixelSize = new Vector2(Screen.width + 10, MaskUp.ImageSize.y);

        m_SubMenuMask.SetActiveRecursively(false);
    }

    /// <summary>
    /// Caches the two money text fields on the money panel so other code can update them.
    /// </summary>
    void InitMoneyPanelPerfab()
    {
        m_Money_num_1 = m_MoneyAndADI.transform.FindChild("Money_num_1").GetComponent<SpriteText>();
        m_Money_num_2 = m_MoneyAndADI.transform.FindChild("Money_num_2").GetComponent<SpriteText>();
    }

    /// <summary>
    /// Caches the five category buttons, sizes the category scroll list to fit the screen, places
    /// the list and its lower corner, adds the buttons in a fixed order and sets each "new" badge.
    /// </summary>
    void InitButtonList()
    {
        m_BankButton = m_PanelButtons.transform.FindChild("Bank").gameObject;
        m_OutfitButton = m_PanelButtons.transform.FindChild("Outfit").gameObject;
        m_SkillButton = m_PanelButtons.transform.FindChild("Skill").gameObject;
        m_TurretButton = m_PanelButtons.transform.FindChild("Turret").gameObject;
        m_WeaponButton = m_PanelButtons.transform.FindChild("Weapon").gameObject;

        m_buttonListPanel = m_buttonListGameObjct.GetComponent<UIPanel>();

        UIButton button = m_SkillButton.transform.FindChild("BG").GetComponent<UIButton>();
        UIScrollList buttonList = m_buttonListGameObjct.transform.FindChild("ScrollList").GetComponent<UIScrollList>();
        EZScreenPlacement scrollScreenPosScript = m_buttonListGameObjct.transform.FindChild("ScrollList").GetComponent<EZScreenPlacement>();
        EZScreenPlacement cornerBellowScreenPosScript = m_buttonListGameObjct.transform.FindChild("CornerBelow").GetComponent<EZScreenPlacement>();
        EZScreenPlacement cornerUpScreenPosScript = m_buttonListGameObjct.transform.FindChild("CornerUp").GetComponent<EZScreenPlacement>();

        PackedSprite cornerBellowSprite = m_buttonListGameObjct.transform.FindChild("CornerBelow").GetComponent<PackedSprite>();
        PackedSprite cornerUpSprite = m_buttonListGameObjct.transform.FindChild("CornerUp").GetComponent<PackedSprite>();

        UIPanel buttonListPanel = m_buttonListGameObjct.GetComponent<UIPanel>();
        buttonListPanel.StartTransition(UIPanelManager.SHOW_MODE.BringInForward);

        // Pixel gaps used in the layout: 40 above and below the list, and 60 between the screen
        // top and the lower corner when the list is clamped.
        int UpAreaHeight = 40;
        int BelowAreaHeight = 40;
        int BellowCornerTopGap = 60;


        float itemHeight = button.ImageSize.y;
        float extraEndSpacing = buttonList.extraEndSpacing;

        // The needed height fits the five buttons plus 50 pixels and both end spacings. The limit
        // leaves 110 + 40 pixels of the screen. Example: item 80, spacing 5, screen 640 gives need
        // 460 and limit 490, so 460 is used. On a 480 pixel screen the limit is 330, and that is
        // used instead.
        float needScrollListHeightValue = itemHeight * 5f + 50f + extraEndSpacing * 2f;
        float limitScrollListHeight = Screen.height - 110 - UpAreaHeight;
        float realScrollListHeight = Mathf.Min(needScrollListHeightValue, limitScrollListHeight);

        // When the full list fits, the lower corner sits right under it: 40 + 460 + 40 gives y =
        // -540. When the list is clamped, the corner is placed from the screen height: 480 - 60
        // gives y = -420.
        if (realScrollListHeight == needScrollListHeightValue)
        {
            cornerBellowScreenPosScript.PositionOnScreen(new Vector3(cornerBellowScreenPosScript.screenPos.x, -(UpAreaHeight + realScrollListHeight + BelowAreaHeight), cornerBellowScreenPosScript.screenPos.z));
        }
        else
        {
            cornerBellowScreenPosScript.PositionOnScreen(new Vector3(cornerBellowScreenPosScript.screenPos.x, -(Screen.height - BellowCornerTopGap), cornerBellowScreenPosScript.screenPos.z));
        }

        // The list is positioned by its centre, 40 pixels plus half its height. Example: a 330
        // pixel list gets y = -205.
        float ScrollListFinalShiftValue = UpAreaHeight + realScrollListHeight / 2;


        scrollScreenPosScript.PositionOnScreen(new Vector3(scrollScreenPosScript.screenPos.x, -ScrollListFinalShiftValue, scrollScreenPosScript.screenPos.z));

        // The visible height of the list is set to the chosen height, truncated to an int. The
        // width stays at the current viewableArea.x.
        buttonList.SetViewableAreaPixelDimensions(buttonList.renderCamera, (int)buttonList.viewableArea.x, (int)realScrollListHeight);

        // The add order sets the order in the list: Bank, Weapon, Outfit, Skill, Turret. The 5 in
        // the height formula above matches these five buttons.
        buttonList.AddItem(m_BankButton);
        buttonList.AddItem(m_WeaponButton);
        buttonList.AddItem(m_OutfitButton);
        buttonList.AddItem(m_SkillButton);
        buttonList.AddItem(m_TurretButton);


        buttonList.ScrollToItem(0, 0.0f);

        // Each category's "new" badge gets its label from the table and is shown only when the
        // player data returns a non-empty list of new items for the selected character. A null
        // list hides it.
        SpriteText TextNew = m_WeaponButton.transform.FindChild("TextNew").GetComponent<SpriteText>();
        TextNew.Text = DataTables.GetTextDataByID(44, LanguageType);
        List<string> newWeapon = DataCache.CurrentPlayerInfo.GetNewWeapon(UICharacterSelect.SelectCharacterType);
        if (newWeapon != null && newWeapon.Count > 0)
        {
            TextNew.SetHideForScroll(false);
        }
        else
        {
            TextNew.SetHideForScroll(true);
        }

        // newWeapon is reused here for the outfit list, and newSkills is reused further down for
        // the facilities list of the Turret button.
        TextNew = m_OutfitButton.transform.FindChild("TextNew").GetComponent<SpriteText>();
        TextNew.Text = DataTables.GetTextDataByID(44, LanguageType);
        newWeapon = DataCache.CurrentPlayerInfo.GetNewOutfit(UICharacterSelect.SelectCharacterType);
        if (newWeapon != null && newWeapon.Count > 0)
        {
            TextNew.SetHideForScroll(false);
        }
        else
        {
            TextNew.SetHideForScroll(true);
        }

        TextNew = m_SkillButton.transform.FindChild("TextNew").GetComponent<SpriteText>();
        TextNew.Text = DataTables.GetTextDataByID(44, LanguageType);
        List<short> newSkills = DataCache.CurrentPlayerInfo.GetNewSkill(UICharacterSelect.SelectCharacterType);
        if (newSkills != null && newSkills.Count > 0)
        {
            TextNew.SetHideForScroll(false);
        }
        else
        {
            TextNew.SetHideForScroll(true);
        }

        TextNew = m_TurretButton.transform.FindChild("TextNew").GetComponent<SpriteText>();
        TextNew.Text = DataTables.GetTextDataByID(44, LanguageType);
        newSkills = DataCache.CurrentPlayerInfo.GetNewFacilities(UICharacterSelect.SelectCharacterType);
        if (newSkills != null && newSkills.Count > 0)
        {
            TextNew.SetHideForScroll(false);
        }
        else
        {
            TextNew.SetHideForScroll(true);
        }


    }

}
