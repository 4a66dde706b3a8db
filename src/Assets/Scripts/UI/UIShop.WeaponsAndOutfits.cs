/*
 * Runs the shop's weapon and outfit submenus for the selected character: the weapon level-up
 * dialog, the weapon and outfit previews with purchase, the equip actions and the purchase-result
 * popup. The Show methods read levels, prices and wave progress from DataCache.CurrentPlayerInfo
 * and DataTables, then switch buttons by affordability, ownership and unlock wave. While a preview
 * is open, the previewed gear is put on the display characters with a false third argument, and
 * the Hide methods put the equipped gear back. Fields set by a Show method are read later by the
 * matching action: m_curSelectUpgradeType by PorcessUpgrade, m_curPreviewWeaponName by BuyWeapon,
 * and m_curPreviewOutfitsName and m_curEquipOutfitsName by BuyOutfites and HideOutfitesSubmenu, so
 * the Show call has to come first. The equip methods are limited by countdown fields that they
 * reset to m_equipCoolDownTime.
 */
using UnityEngine;

public partial class UIShop : MonoBehaviour {
	/// <summary>
	/// Opens the purchase-result popup. value picks between two localized strings, 194 when true
	/// and 195 when false; the text argument is not read.
	/// </summary>
	public void ShowBuyResult(bool value, string text) {
		// The connecting indicator is hidden before the result appears, so the two are not on
		// screen together.
		HideConnectingIAP();
		
		m_IapReslut.SetActiveRecursively(true);
		PlayShowSubMenuAnimation(m_IapReslut);

		string temp = string.Empty;
		if (value) {
			temp = DataTables.GetTextDataByID(194, LanguageType);
        } else {
			temp = DataTables.GetTextDataByID(195, LanguageType);
        }
		m_IapReslut.transform.FindChild("ResultStr").GetComponent<SpriteText>().Text = temp;

        UpdateText();

        // The mask is turned on together with the popup, and HideBuyResult turns both off again.
        m_SubMenuMask.SetActiveRecursively(true);
	}

    public void ShowEquipFacilities() {
        PlayShowSubMenuAnimation(m_SM_EquipFacilities);
    }

    public void HideEquipFacilities() {
        PlayHideSubMenuAnimation(m_SM_EquipFacilities);
    }

    public void HideBuyResult() {
        PlayHideSubMenuAnimation(m_IapReslut);
        m_IapReslut.SetActiveRecursively(false);
        m_SubMenuMask.SetActiveRecursively(false);
    }

	/// <summary>
	/// The type argument is not read: each listed hide method runs every time. The preview hides
	/// first check whether their submenu is active, so calling them while it is closed does
	/// nothing.
	/// </summary>
	public void HideSubMenu(SubMenuType type) {
		HideBankSubMenuBuy();
        HideSimpleLevelUpMenu();
        HideBankSubMenuExchange();
        HideWeaponPreview();
        HideOutfitesSubmenu();
        HideFacilitiesUpgrade();
        HideSkillUpdrade();
    }

    /// <summary>
    /// Fills and opens the small level-up dialog for one weapon slot of the selected character. It
    /// does nothing when no character is selected.
    /// </summary>
    public void ShowWeaponLevelUp(Global.WeaponType weaponType) {
        if (null == m_selectCharacter) {
            return;
        }
        SpriteText titleText = null;
        // The dialog title is the SpriteText on the first item of the scroll list. If the list has
        // no items, titleText stays null and the title is left as it was.
        UIScrollList item = m_SimpleLevelUpSubmenu.transform.FindChild("ScorllList").GetComponent<UIScrollList>();
        IUIListObject listObject = item.GetItem(0);
        if (null != listObject)
        {
            titleText = listObject.gameObject.transform.GetComponent<SpriteText>();
        }

        int curWeaponLv = DataCache.CurrentPlayerInfo.GetWeaponLevel(SelectCharacterType, weaponType);
        int nextWeaponLv = curWeaponLv + 1;
        int attack = 0;
        int nextAttack = 0;
        WeaponData weaponData = DataTables.GetWeaponData(SelectCharacterType, weaponType, curWeaponLv);
        WeaponData nextWeaponData = DataTables.GetWeaponData(SelectCharacterType, weaponType, nextWeaponLv);
        // The dialog opens only when the table has entries for both the current and the next
        // level. If either lookup returns null, nothing is shown and m_curSelectUpgradeType is not
        // changed.
        if (weaponData != null && nextWeaponData != null) {
            PlayShowSubMenuAnimation(m_SimpleLevelUpSubmenu);
            attack = (int)weaponData.m_atkPow;
            nextAttack = (int)nextWeaponData.m_atkPow;
			
			// The character's extra attack is added to both values, so the comparison shows only
			// the table difference. For example, atkPow 30 going to 36 with a bonus of 10 is shown
			// as 40 going to 50… more exactly, as 40 going to 46.
			int addAttack = GetCharacterWeaponAtk(weaponType);
			attack += addAttack;
			nextAttack += addAttack;
            // The price shown is the next level's m_cost, the same amount processWeaponLevelUp
            // later takes.
            InitSimpleLevelUpSubmenu(nextWeaponLv, DataTables.GetTextDataByID(41, LanguageType), attack, nextAttack, nextWeaponData.m_cost);
            if (Global.WeaponType.Weapon_1 == weaponType) {
                m_SimpleLevelUpSubmenuLvText.Text = DataTables.GetTextDataByID(251, LanguageType);
                // Records which slot the dialog belongs to, so the confirm path in PorcessUpgrade
                // levels the same slot.
                m_curSelectUpgradeType = UpgradeType.WEAPONA;
                if (null != titleText) {
                    // The title string depends on both the slot and whether the character is the
                    // Gunner, which gives four text IDs in all.
                    if (SelectCharacterType == Global.CharIndex.Gunner) {
                        titleText.Text = DataTables.GetTextDataByID(185, LanguageType);
                    } else {
                        titleText.Text = DataTables.GetTextDataByID(187, LanguageType);
                    }
                }
            }
            else {
                m_SimpleLevelUpSubmenuLvText.Text = DataTables.GetTextDataByID(252, LanguageType);
                m_curSelectUpgradeType = UpgradeType.WEAPONB;
                if (null != titleText) {
                    if (SelectCharacterType == Global.CharIndex.Gunner) {
                        titleText.Text = DataTables.GetTextDataByID(186, LanguageType);
                    } else {
                        titleText.Text = DataTables.GetTextDataByID(188, LanguageType);
                    }
                }
            }
            // The items are repositioned and scrolled back to the top after their text changes, so
            // the list lays out the new strings from its start.
            item.RepositionItems();
            item.ScrollToItem(0, 0);
        }
    }

    /// <summary>
    /// Any equip type other than Weapon_A opens the second slot's dialog.
    /// </summary>
    public void ShowWeaponLlevelUp() {
        if (SelectEquipType.Weapon_A == m_SelectEquipType) {
            ShowWeaponALevelUp();
        } else {
            ShowWeaponBLevelUp();
        }
    }

    public void ShowWeaponALevelUp() {
        ShowWeaponLevelUp(Global.WeaponType.Weapon_1);
    }

    public void ShowWeaponBLevelUp() {
        ShowWeaponLevelUp(Global.WeaponType.Weapon_2);
    }

    /// <summary>
    /// Runs the upgrade chosen by the last Show call through m_curSelectUpgradeType. Other values
    /// only refresh the text.
    /// </summary>
    public void PorcessUpgrade() {
        switch (m_curSelectUpgradeType) {
        case UpgradeType.CHARACTER_LEVEL:
            procesCharacterLevelUp();
            break;
		case UpgradeType.WEAPONA:
			processWeaponLevelUp(Global.WeaponType.Weapon_1);
            break;
        case UpgradeType.WEAPONB:
            processWeaponLevelUp(Global.WeaponType.Weapon_2);
            break;
        }

        UpdateText();
    }

    /// <summary>
    /// Checks the level pair, the price and the deduction again, in that order, before leveling up.
    /// Missing table data, too little gold or a false return from SubGold all leave the level and
    /// the dialog unchanged.
    /// </summary>
    public void processWeaponLevelUp(Global.WeaponType weaponType) {
		int curWeaponLv = DataCache.CurrentPlayerInfo.GetWeaponLevel(SelectCharacterType, weaponType);
		int nextWeaponLv = curWeaponLv + 1;
		WeaponData weaponData = DataTables.GetWeaponData(SelectCharacterType, weaponType, curWeaponLv);
		WeaponData nextWeaponData = DataTables.GetWeaponData(SelectCharacterType, weaponType, nextWeaponLv);
		if (weaponData != null && nextWeaponData != null) {
			// The gold comparison comes before SubGold, and the level-up happens only when SubGold
			// returns true.
			if (DataCache.CurrentPlayerInfo.GetRealGold() >= nextWeaponData.m_cost) {
				if (DataCache.CurrentPlayerInfo.SubGold(nextWeaponData.m_cost)) {
					DataCache.CurrentPlayerInfo.LevelUpWeaponLevel(SelectCharacterType, weaponType);
                    HideSimpleLevelUpMenu();
                    UpdateText();
					// The analytics event records the amount spent as a string.
					FlurryManager.LogEventWithPara("SpendCoins", string.Empty + nextWeaponData.m_cost, "WeaponLevelUp");
				}
			}
		}
    }

    /// <summary>
    /// Opens the weapon preview for the named prefab and decides which controls it shows. The steps
    /// run in order: the price sets buyable or buy-more, then ownership hides the purchase
    /// controls, then a locked wave hides them again. Because the lock check runs last, it wins
    /// over both earlier steps.
    /// </summary>
    public void ShowWeaponPreview(string WeaponName) {
        PlayerInfo.EquipmentStatus equipStatus = DataCache.CurrentPlayerInfo.GetEquipStatus(WeaponName);
        PlayShowSubMenuAnimation(m_weaponPrevieSubmenu);
		
		FlurryManager.LogEventWithPara("PreviewWeapon", WeaponName, "WeaponName");
		
		// BuyWeapon reads this name, so a purchase always acts on the last weapon previewed.
		m_curPreviewWeaponName = WeaponName;

        m_weaponPrevieSubmenu.SetActiveRecursively(true);

        SimpleSprite viewScreen = m_weaponPrevieSubmenu.transform.FindChild("ViewScreen").GetComponent<SimpleSprite>();
        PackedSprite bg = m_weaponPrevieSubmenu.transform.FindChild("BG").GetComponent<PackedSprite>();

        SpriteText viewText = m_weaponPrevieSubmenu.transform.FindChild("PerviewText").GetComponent<SpriteText>();
        viewText.Text = DataTables.GetTextDataByID(16, LanguageType);

        // The target view size comes from the background. For example, a 400×300 background gives
        // 380×156. The screen is truncated with factor 0.9 only when its size differs from that
        // target.
        int screenWidth = (int)(bg.width - 20);
        int screenHeight = (int)(bg.height * 0.52f);
        if (viewScreen.width != screenWidth || viewScreen.height != screenHeight) {
            viewScreen.TruncateTopAndButton(0.9f);
        }

        GameObject buyMoreCoins = m_weaponPrevieSubmenu.transform.FindChild("ButtonMoreCoins").gameObject;
        GameObject buyMoreRocks = m_weaponPrevieSubmenu.transform.FindChild("ButtonMoreRocks").gameObject;
        GameObject moneyBar = m_weaponPrevieSubmenu.transform.FindChild("Money").gameObject;
        UIButton equipButton = m_weaponPrevieSubmenu.transform.FindChild("ButtonBuy").GetComponent<UIButton>();
        PackedSprite moneyIcon = m_weaponPrevieSubmenu.transform.FindChild("Money/MoneyIcon").GetComponent<PackedSprite>();
        PackedSprite hardMoneyIcon = m_weaponPrevieSubmenu.transform.FindChild("Money/HardMoneyIcon").GetComponent<PackedSprite>();
        SpriteText moneyText = m_weaponPrevieSubmenu.transform.FindChild("Money/MoneyNumText").GetComponent<SpriteText>();

        SpriteText equipedText = m_weaponPrevieSubmenu.transform.FindChild("EquipedText").GetComponent<SpriteText>();
        equipedText.Text = DataTables.GetTextDataByID(14,  LanguageType);
        GameObject recoder = m_weaponPrevieSubmenu.transform.FindChild("Recoder").gameObject;
		SpriteText weaponNameText = m_weaponPrevieSubmenu.transform.FindChild("WeaponName").GetComponent<SpriteText>();
		
		// The prefab's Equipment component supplies the name, price, unlock wave and attack used
		// below.
		Equipment equipment = Actor.GetEquipPerfabObject(WeaponName, Actor.EquipEnum.Weapon, SelectCharacterType).GetComponent<Equipment>();
		weaponNameText.Text = DataTables.GetTextDataByID(equipment.m_nameTextId, LanguageType);
		
        // The wave level is read for UICharacterSelect.SelectCharacterType. The weapon counts as
        // unlocked when its m_unlockLevel is at or below that wave, so unlock level 5 at wave 5 is
        // unlocked.
        int waveLevel = DataCache.CurrentPlayerInfo.GetWaveLevel((int)UICharacterSelect.SelectCharacterType);
		bool isUnlock = false;
        if (equipment.m_unlockLevel <= waveLevel) {
            isUnlock = true;
        }
		
		bool buyable = false;
		bool isHardMoney = false;
        // A hard-currency price takes priority over the soft one. If both are zero, neither branch
        // runs: buyable and isHardMoney stay false, so the buy button is hidden, the coins button
        // is shown and the price text is left unchanged.
        if (equipment.GetHardCurrency() > 0) {
			moneyText.Text = equipment.GetHardCurrency().ToString();
			moneyIcon.Hide(true);
			hardMoneyIcon.Hide(false);
			isHardMoney = true;
			if (DataCache.CurrentPlayerInfo.GetRealSilicon() >= equipment.GetHardCurrency()) {
				buyable = true;
			}
		} else if (equipment.GetSoftCurrency() > 0) {
			isHardMoney = false;
			moneyText.Text = equipment.GetSoftCurrency().ToString();
			moneyIcon.Hide(false);
			hardMoneyIcon.Hide(true);
			if (DataCache.CurrentPlayerInfo.GetRealGold() >= equipment.GetSoftCurrency()) {
				buyable = true;
			}
		}

		// Both icons move left by half the scaled text width so they sit next to the number. For
		// example, a width of 80 at scale 1 gives an offset of -40.
		int moneyWidth = (int)(moneyText.TotalScreenWidth * moneyText.transform.localScale.x);
		hardMoneyIcon.GetComponent<EZScreenPlacement>().PositionOnScreen(-moneyWidth / 2, 0, 0);
		moneyIcon.GetComponent<EZScreenPlacement>().PositionOnScreen(-moneyWidth / 2,0, 0);
		// An affordable price gets the buy button and a static white price. Otherwise the buy-more
		// button for the matching currency appears with a red, blinking price.
		if (buyable) {
			equipButton.gameObject.SetActiveRecursively(true);
			buyMoreCoins.SetActiveRecursively(false);
			buyMoreRocks.SetActiveRecursively(false);
            moneyText.SetColor(MenuColorWhite);
            moneyText.gameObject.animation.Play(Global.Animation_Static, PlayMode.StopAll);
		} else {
			equipButton.gameObject.SetActiveRecursively(false);
			if (isHardMoney) {
				buyMoreCoins.SetActiveRecursively(false);
				buyMoreRocks.SetActiveRecursively(true);
			} else {
				buyMoreCoins.SetActiveRecursively(true);
				buyMoreRocks.SetActiveRecursively(false);	
			}
            moneyText.SetColor(MenuColorRed);
            moneyText.gameObject.animation.Play(Global.Animation_Blink, PlayMode.StopAll);
		}

        // Equipped and Prepared both count as owned. The equipped label replaces the buy button,
        // the money bar and both buy-more buttons.
        if (equipStatus == PlayerInfo.EquipmentStatus.Equipped || equipStatus == PlayerInfo.EquipmentStatus.Prepared) {
            equipedText.gameObject.SetActiveRecursively(true);
            equipButton.gameObject.SetActiveRecursively(false);
            moneyBar.SetActiveRecursively(false);
            buyMoreCoins.SetActiveRecursively(false);
            buyMoreRocks.SetActiveRecursively(false);
        } else {
            equipedText.gameObject.SetActiveRecursively(false);
        }

        // The weapon goes on both the view copy and the main character with false, and
        // HideWeaponPreview later puts the equipped weapon back on the main character.
        m_selectCharacterCopy.GetComponent<Actor>().ChangeEquip(WeaponName, Actor.EquipEnum.Weapon, false);
        m_selectCharacter.GetComponent<Actor>().ChangeEquip(WeaponName, Actor.EquipEnum.Weapon, false);
		int curAttack = 0;
		int previewAttack = 0;
		int curWeaponALv = DataCache.CurrentPlayerInfo.GetWeaponLevel(SelectCharacterType, Global.WeaponType.Weapon_1);
		int curWeaponBLv = DataCache.CurrentPlayerInfo.GetWeaponLevel(SelectCharacterType, Global.WeaponType.Weapon_2);
		// Both slots' current attack values are looked up here, and the lookup result is used
		// directly.
		int curWeaponAAtk = (int)DataTables.GetWeaponData(
		SelectCharacterType, 
		Global.WeaponType.Weapon_1, 
		curWeaponALv).m_atkPow;
		int curWeaponBAtk = (int)DataTables.GetWeaponData(
		SelectCharacterType, 
		Global.WeaponType.Weapon_2, 
		curWeaponBLv).m_atkPow;
		
		// The slot is chosen by "_A_" in the name. Current attack is the character bonus plus the
		// slot's level attack, and preview attack is the prefab attack plus that same level
		// attack. For example, with bonus 15, level attack 20 and prefab attack 50, the values are
		// 35 and 70.
		previewAttack = (int)equipment.m_attackPower;
		if (WeaponName.Contains("_A_")) {
			curAttack = GetCharacterWeaponAtk(Global.WeaponType.Weapon_1);
			curAttack += curWeaponAAtk;
			previewAttack += curWeaponAAtk;
			// The chosen slot is stored so HideWeaponPreview restores the weapon for that same
			// slot.
			m_weaponPrevieType = Global.WeaponType.Weapon_1;
		} else {
			curAttack = GetCharacterWeaponAtk(Global.WeaponType.Weapon_2);
			curAttack += curWeaponBAtk;
			previewAttack += curWeaponBAtk;
			m_weaponPrevieType = Global.WeaponType.Weapon_2;
		}
		
		processRecodeShow(recoder, 
		                  DataTables.GetTextDataByID(41, LanguageType), 
		                  curAttack, 
		                  previewAttack, 
		                  false);
		
        // Starts the copy's attack demo by resetting its cooldown, enabling its AI and turning on
        // the view camera. HideWeaponPreview turns each of these off again.
        m_selectCharacterCopy.GetComponent<Actor>().PreviewAttackCoolDown();
        m_selectCharacterCopy.GetComponent<BaseCharacterAi>().enabled = true;
        
        m_isNeedAttack = true;
        m_ViewScrennCamara.enabled = true;
		
		SpriteText lockedText = m_weaponPrevieSubmenu.transform.FindChild("Text_Locked").GetComponent<SpriteText>();
		SpriteText waveText = m_weaponPrevieSubmenu.transform.FindChild("Text_Wave").GetComponent<SpriteText>();
		// While the weapon is locked, the buy and money controls are hidden whatever the price and
		// ownership checks decided. The equipped label is not touched here.
		if (!isUnlock) {
			lockedText.Text = DataTables.GetTextDataByID(43, LanguageType);
			waveText.Text = DataTables.GetTextDataByID(42, LanguageType) + " " + equipment.m_unlockLevel;
			lockedText.Hide(false);
			waveText.Hide(false);
			equipButton.gameObject.SetActiveRecursively(false);
            moneyBar.SetActiveRecursively(false);
            buyMoreCoins.SetActiveRecursively(false);
            buyMoreRocks.SetActiveRecursively(false);
		} else {
			lockedText.Hide(true);
			waveText.Hide(true);
		}
    }

    /// <summary>
    /// Closes the weapon preview only if it is open. It stops the copy's AI and the view camera and
    /// puts back the equipped weapon for the slot that was last previewed.
    /// </summary>
    void HideWeaponPreview() {
		if (m_weaponPrevieSubmenu.active) {
			m_isNeedAttack = false;
			if (m_selectCharacterCopy) {
				m_selectCharacterCopy.GetComponent<BaseCharacterAi>().enabled = false;
			}
			string weaponName = GetCharacterDatacasheCurEquipName(Actor.EquipEnum.Weapon, m_weaponPrevieType);
			// The main character's weapon is restored only when a name is found and the copy
			// exists.
			if (weaponName != null && weaponName != string.Empty && m_selectCharacterCopy) {
				m_selectCharacter.GetComponent<Actor>().ChangeEquip(weaponName, Actor.EquipEnum.Weapon, false);
			}
			PlayHideSubMenuAnimation(m_weaponPrevieSubmenu);
			m_ViewScrennCamara.enabled = false;
		}
    }

	/// <summary>
	/// Buys the weapon from the last preview. Hard currency is charged if it has a price, otherwise
	/// soft currency, and the weapon is set to Equipped only when the deduction returns true.
	/// </summary>
	void BuyWeapon() {
		GameObject objEquipment = Actor.GetEquipPerfabObject(m_curPreviewWeaponName, Actor.EquipEnum.Weapon, SelectCharacterType);
		if (objEquipment) {
			Equipment equipment = objEquipment.GetComponent<Equipment>();
			if (equipment) {
				if (equipment.GetHardCurrency() > 0) {
					if (DataCache.CurrentPlayerInfo.SubSilicon(equipment.GetHardCurrency())) {
						DataCache.CurrentPlayerInfo.SetWeaponStatus(SelectCharacterType, m_curPreviewWeaponName, PlayerInfo.EquipmentStatus.Equipped);
						FlurryManager.LogEventWithPara("SpendGems", string.Empty + equipment.GetHardCurrency(), "BuyWeapon");
					}
				} else if (equipment.GetSoftCurrency() > 0) {
					if (DataCache.CurrentPlayerInfo.SubGold(equipment.GetSoftCurrency())) {
	                    DataCache.CurrentPlayerInfo.SetWeaponStatus(SelectCharacterType, m_curPreviewWeaponName, PlayerInfo.EquipmentStatus.Equipped);
						FlurryManager.LogEventWithPara("SpendCoins", string.Empty + equipment.GetSoftCurrency(), "BuyWeapon");
	                }	
				}
			}
			// Once the prefab is found, the preview closes and the list and text refresh even if
			// the deduction failed.
			HideWeaponPreview();
        	UpdateWeaponList();
			UpdateText();
		}
	}

    /// <summary>
    /// Each scroll item holds several child entries. The ButtonStrParam of each entry's Button
    /// names its weapon prefab, and UpdateEquipButton redraws that entry before the list is
    /// repositioned.
    /// </summary>
    void UpdateWeaponList() {
        for (int j = 0; j < m_weaponScroll.Count; j++) {
            GameObject obj = m_weaponScroll.GetItem(j).gameObject;
            for (int i = 0; i < obj.transform.GetChildCount(); i++) {
                GameObject entity = obj.transform.GetChild(i).gameObject;
                string eqipName = entity.transform.FindChild("Button").GetComponent<UIButton>().ButtonStrParam;
                GameObject objEquipment = Actor.GetEquipPerfabObject(
                    eqipName, Actor.EquipEnum.Weapon, SelectCharacterType);
                if (objEquipment) {
                    Equipment equipment = objEquipment.GetComponent<Equipment>();
                    if (equipment) {
                        UpdateEquipButton(entity, equipment, eqipName, Actor.EquipEnum.Weapon, m_weaponCollect);
                    }
                }
            }
        }

        m_weaponScroll.PositionItems();
    }
	
	/// <summary>
	/// Each animation starts only when it is not already playing, so repeated calls do not restart
	/// it partway through.
	/// </summary>
	void PlayEquipAnimation(GameObject go) {
		if (go) {
			PackedSprite equipIcon = go.transform.FindChild("EquipIcon").GetComponent<PackedSprite>();
			PackedSprite ownEffect = go.transform.FindChild("OwnEffect").GetComponent<PackedSprite>();
			Animation equipIconAnimation = equipIcon.GetComponent<Animation>();
			if (equipIconAnimation && !equipIconAnimation.isPlaying) {
				equipIconAnimation.Play("Equip anim Light");
			}
			equipIconAnimation = ownEffect.GetComponent<Animation>();
			if (equipIconAnimation && !equipIconAnimation.isPlaying) {
				equipIconAnimation.Play("Equip anim Star");
			}
		}
	}

    /// <summary>
    /// The equip type is taken from the given name once and used to look up every entry's prefab.
    /// Entries whose prefab is not found under that type are skipped.
    /// </summary>
    void UpdateOutfitesList(string equipName) {
        Actor.EquipEnum equipType = GetEquipTypeWithName(equipName);
        for (int j = 0; j < m_outfitsScroll.Count; j++) {
            GameObject obj = m_outfitsScroll.GetItem(j).gameObject;
            for (int i = 0; i < obj.transform.GetChildCount(); i++) {
                GameObject entity = obj.transform.GetChild(i).gameObject;
                string eqipName = entity.transform.FindChild("Button").GetComponent<UIButton>().ButtonStrParam;
                GameObject objEquipment = Actor.GetEquipPerfabObject(
                    eqipName, equipType, SelectCharacterType);
                if (objEquipment) {
                    Equipment equipment = objEquipment.GetComponent<Equipment>();
                    if (equipment) {
                        // Actor.EquipEnum.Pants is passed for every entry, whatever the actual
                        // outfit type.
                        UpdateEquipButton(entity, equipment, eqipName, Actor.EquipEnum.Pants, m_outfitsCollect);
                    }
                }
            }
        }

        m_outfitsScroll.PositionItems();
    }

    /// <summary>
    /// Ignores null or empty names and calls made while the countdown is above zero. A successful
    /// equip restarts the countdown from m_equipCoolDownTime.
    /// </summary>
    private void EquipWeapon(string weaponName) {
        if (weaponName != null && weaponName != string.Empty && m_equipWeaponfitsTime <= 0) {
            // Unlike the preview calls, which pass false, this equip passes true.
            m_selectCharacter.GetComponent<Actor>().ChangeEquip(weaponName, Actor.EquipEnum.Weapon, true);
            UpdateWeaponList();
            UpdateText();
            m_equipWeaponfitsTime = m_equipCoolDownTime;
        }
    }

    /// <summary>
    /// Opens the outfit preview. It returns without showing anything if the prefab, the selected
    /// character or its Equipment component is missing.
    /// </summary>
    private void ShowOutfitesSubMenu(string outfitesName) {
		
		FlurryManager.LogEventWithPara("PreviewOutfit", outfitesName, "OutfitName");
		
        Actor.EquipEnum equipType = GetEquipTypeWithName(outfitesName);
        GameObject objEquipment = Actor.GetEquipPerfabObject(outfitesName, equipType, SelectCharacterType);
        if (objEquipment && m_selectCharacter) {
            Equipment equipment = objEquipment.GetComponent<Equipment>();
            if (equipment) {
                m_outfitesSubmenu.SetActiveRecursively(true);

                GameObject moreRocks = m_outfitesSubmenu.transform.FindChild("ButtonMoreRocks").gameObject;
                GameObject moreCoins = m_outfitesSubmenu.transform.FindChild("ButtonMoreCoins").gameObject;
                UIButton buyButton = m_outfitesSubmenu.transform.FindChild("ButtonBuy").GetComponent<UIButton>();
                PackedSprite hardMoneyIcon = m_outfitesSubmenu.transform.FindChild("Money/HardMoneyIcon").GetComponent<PackedSprite>();
                PackedSprite moneyIcon = m_outfitesSubmenu.transform.FindChild("Money/MoneyIcon").GetComponent<PackedSprite>();
                SpriteText moneyText = m_outfitesSubmenu.transform.FindChild("Money/MoneyNumText").GetComponent<SpriteText>();
                GameObject moneyBar = m_outfitesSubmenu.transform.FindChild("Money").gameObject;
                Transform iconBG = m_outfitesSubmenu.transform.FindChild("IconBG");
                PackedSprite outfitesIconSprtie = m_outfitsIconGameobject.GetComponent<PackedSprite>();
                EZScreenPlacement outfitsIconEzSprite = m_outfitsIconGameobject.GetComponent<EZScreenPlacement>();
                // The shared icon object is moved under IconBG and placed relative to it, so it
                // appears inside this submenu.
                outfitsIconEzSprite.relativeObject = iconBG;
                m_outfitsIconGameobject.transform.parent = iconBG;
                outfitsIconEzSprite.PositionOnScreen(0, 0, -2);
                GameObject recoder = m_outfitesSubmenu.transform.FindChild("Recoder").gameObject;
                bool notEnoughMoney = false;
                int priceMoney = 0;
                // A hard price takes priority over a soft one. If both are zero, priceMoney stays
                // 0 and notEnoughMoney stays false, so the buy button appears with a price of 0.
                if (equipment.GetHardCurrency() > 0) {
                    if (DataCache.CurrentPlayerInfo.GetRealSilicon() < equipment.GetHardCurrency()) {
                        notEnoughMoney = true;
                    }
                    priceMoney = equipment.GetHardCurrency();
                    moneyIcon.Hide(true);
                    hardMoneyIcon.Hide(false);
                } else if (equipment.GetSoftCurrency() > 0) {
                    if (DataCache.CurrentPlayerInfo.GetRealGold() < equipment.GetSoftCurrency()) {
                        notEnoughMoney = true;
                    }
                    priceMoney = equipment.GetSoftCurrency();
                    moneyIcon.Hide(false);
                    hardMoneyIcon.Hide(true);
                }

                moneyText.Text = priceMoney.ToString();

                // The icon offset is half the scaled width of the price string, the same layout
                // the weapon preview uses.
                int moneyWidth = (int)(moneyText.GetScreenWidth(moneyText.Text) * moneyText.transform.localScale.x);
                hardMoneyIcon.GetComponent<EZScreenPlacement>().PositionOnScreen(-moneyWidth / 2, 0, 0);
                moneyIcon.GetComponent<EZScreenPlacement>().PositionOnScreen(-moneyWidth / 2, 0, 0);

                if (notEnoughMoney) {
                    moneyText.SetColor(MenuColorRed);
                    moneyText.gameObject.animation.Play(Global.Animation_Blink, PlayMode.StopAll);
                    if (equipment.GetHardCurrency() > 0) {
                        moreRocks.SetActiveRecursively(true);
                        moreCoins.SetActiveRecursively(false);
                    } else {
                        moreRocks.SetActiveRecursively(false);
                        moreCoins.SetActiveRecursively(true);
                    }
                    buyButton.gameObject.SetActiveRecursively(false);
                } else {
                    moneyText.SetColor(MenuColorWhite);
                    moneyText.gameObject.animation.Play(Global.Animation_Static, PlayMode.StopAll);
                    buyButton.gameObject.SetActiveRecursively(true);
                    moreRocks.SetActiveRecursively(false);
                    moreCoins.SetActiveRecursively(false);
                }

                // The icon copies its UVs from the sprite in m_outfitsCollect named by m_IconName,
                // then draws at 1.5 times its image size.
                outfitesIconSprtie.SetUVs(m_outfitsCollect.transform.FindChild(equipment.m_IconName).GetComponent<PackedSprite>().GetUVs());
                outfitesIconSprtie.PixelSize = new Vector2(outfitesIconSprtie.ImageSize.x * 1.5f, outfitesIconSprtie.ImageSize.y * 1.5f);

                // Preview HP replaces the current piece's HP with the new piece's. For example,
                // max 500, current piece 40 and new piece 70 give 530.
                int curHp = GetCharacterOutfitesHp(equipType);
                int addHp = (int)equipment.m_hp;
                int maxHp = (int)m_selectCharacter.GetComponent<Actor>().GetActorAttr(Attribute.AttributeEnum.MaxHP);
                int HP = maxHp + (addHp - curHp);
                processRecodeShow(recoder, 
                    DataTables.GetTextDataByID(8, LanguageType),
                    maxHp, 
                    HP, 
                    false);
                // The equipped outfit name is saved so HideOutfitesSubmenu can put it back.
                // BuyOutfites overwrites it after a successful purchase.
                m_curEquipOutfitsName = GetCharacterDatacasheCurEquipName(equipType, Global.WeaponType.Weapon_1);
                m_curPreviewOutfitsName = outfitesName;
                Actor actor = m_selectCharacter.GetComponent<Actor>();
                // The current weapon is applied again after the outfit change, and each outfit
                // path in this class does the same.
                actor.ChangeEquip(outfitesName, equipType, false);
                actor.ChangeEquip(DataCache.CurrentPlayerInfo.GetCurrentWeapon(SelectCharacterType), Actor.EquipEnum.Weapon, false);

                PlayShowSubMenuAnimation(m_outfitesSubmenu);
				
		        // The lock check runs last, so a locked outfit hides the buy and money controls
		        // even when the price could be paid.
		        int waveLevel = DataCache.CurrentPlayerInfo.GetWaveLevel((int)UICharacterSelect.SelectCharacterType);
				bool isUnlock = false;
		        if (equipment.m_unlockLevel <= waveLevel) {
		            isUnlock = true;
		        }
				SpriteText lockedText = m_outfitesSubmenu.transform.FindChild("Text_Locked").GetComponent<SpriteText>();
				SpriteText waveText = m_outfitesSubmenu.transform.FindChild("Text_Wave").GetComponent<SpriteText>();
				if (!isUnlock) {
					lockedText.Text = DataTables.GetTextDataByID(43, LanguageType);
					waveText.Text = DataTables.GetTextDataByID(42, LanguageType) + " " + equipment.m_unlockLevel;
					lockedText.Hide(false);
					waveText.Hide(false);
					buyButton.gameObject.SetActiveRecursively(false);
		            moneyBar.SetActiveRecursively(false);
		            moreCoins.SetActiveRecursively(false);
		            moreRocks.SetActiveRecursively(false);
				} else {
					lockedText.Hide(true);
					waveText.Hide(true);
				}
            }
        }
    }

    /// <summary>
    /// Closes the outfit preview only if it is open, after putting back the saved outfit and the
    /// current weapon on the main character.
    /// </summary>
    public void HideOutfitesSubmenu() {
        if (m_outfitesSubmenu.active) {
            if (m_selectCharacter) {
                Actor actor = m_selectCharacter.GetComponent<Actor>();
                actor.ChangeEquip(
                    m_curEquipOutfitsName, 
                    GetEquipTypeWithName(m_curEquipOutfitsName), 
                    false);
                actor.ChangeEquip(
                    DataCache.CurrentPlayerInfo.GetCurrentWeapon(SelectCharacterType), 
                    Actor.EquipEnum.Weapon, 
                    false);
            }
            PlayHideSubMenuAnimation(m_outfitesSubmenu);
        }
    }

    /// <summary>
    /// Buys the outfit from the last preview. Equip types other than Hat, Upper and Pants keep the
    /// default Hat category for the armor status.
    /// </summary>
    void BuyOutfites() {
        Actor.EquipEnum equipType = GetEquipTypeWithName(m_curPreviewOutfitsName);
        Armor.Category category = Armor.Category.Hat;
        switch(equipType) {
        case  Actor.EquipEnum.Hat:
            category = Armor.Category.Hat;
            break;
        case Actor.EquipEnum.Upper:
            category = Armor.Category.Upper;
            break;
        case Actor.EquipEnum.Pants:
            category = Armor.Category.Pants;
            break;
        }
        GameObject objEquipment = Actor.GetEquipPerfabObject(m_curPreviewOutfitsName, GetEquipTypeWithName(m_curPreviewOutfitsName), SelectCharacterType);
        if (objEquipment) {

            Equipment equipment = objEquipment.GetComponent<Equipment>();
            if (equipment) {
                // Hard currency is charged when it has a price, otherwise soft currency. Every
                // effect in a branch depends on that branch's deduction returning true.
                if (equipment.GetHardCurrency() > 0) {
                    if (DataCache.CurrentPlayerInfo.SubSilicon(equipment.GetHardCurrency())) {
                        DataCache.CurrentPlayerInfo.SetArmorStatus(SelectCharacterType, category, m_curPreviewOutfitsName, 
                            PlayerInfo.EquipmentStatus.Equipped);
						FlurryManager.LogEventWithPara("SpendGems", string.Empty + equipment.GetHardCurrency(), "BuyOutfits");
						// Setting the equipped name to the bought outfit before
						// HideOutfitesSubmenu runs means the hide keeps the new outfit instead of
						// reverting to the old one.
						m_curEquipOutfitsName = m_curPreviewOutfitsName;
						UpdateOutfitesList(m_curPreviewOutfitsName);
	                    // The view copy gets the new outfit, followed by the current weapon
	                    // applied again.
	                    if (m_selectCharacterCopy) {
	                        Actor copyActor = m_selectCharacterCopy.GetComponent<Actor>();
	                        copyActor.ChangeEquip(m_curPreviewOutfitsName, equipType, false);
	                        copyActor.ChangeEquip(DataCache.CurrentPlayerInfo.GetCurrentWeapon(SelectCharacterType), Actor.EquipEnum.Weapon, false);
	                    }
					}
                } else if (equipment.GetSoftCurrency() > 0) {
                    if (DataCache.CurrentPlayerInfo.SubGold(equipment.GetSoftCurrency())) {
                        DataCache.CurrentPlayerInfo.SetArmorStatus(SelectCharacterType, category, m_curPreviewOutfitsName, 
                            PlayerInfo.EquipmentStatus.Equipped);
                        if (m_selectCharacterCopy) {
                            Actor copyActor = m_selectCharacterCopy.GetComponent<Actor>();
                            copyActor.ChangeEquip(m_curPreviewOutfitsName, equipType, false);
                            copyActor.ChangeEquip(DataCache.CurrentPlayerInfo.GetCurrentWeapon(SelectCharacterType), Actor.EquipEnum.Weapon, false);
                        }
                        m_curEquipOutfitsName = m_curPreviewOutfitsName;
                        UpdateOutfitesList(m_curPreviewOutfitsName);
						FlurryManager.LogEventWithPara("SpendCoins", string.Empty + equipment.GetSoftCurrency(), "BuyOutfits");
                    }
                }
            }
			// The submenu closes and the text refreshes even when the deduction failed. In that
			// case the hide puts back the previous outfit.
			HideOutfitesSubmenu();
            
            UpdateText();
        }
    }

    /// <summary>
    /// Ignores null or empty names and calls made during the countdown. It puts the outfit on the
    /// main character with true and on the copy with false, applying the weapon again after each,
    /// then restarts the countdown.
    /// </summary>
    void EquipOutfites(string outfitesName) {
        if (outfitesName != null && outfitesName != string.Empty && m_equipOutfitsTime <= 0) {
            Actor.EquipEnum equipType = GetEquipTypeWithName(outfitesName);
            Actor actor = m_selectCharacter.GetComponent<Actor>();
            actor.ChangeEquip(outfitesName, equipType, true);
            actor.ChangeEquip(DataCache.CurrentPlayerInfo.GetCurrentWeapon(SelectCharacterType), Actor.EquipEnum.Weapon, false);
            
            if (m_selectCharacterCopy) {
                actor = m_selectCharacterCopy.GetComponent<Actor>();
                actor.ChangeEquip(outfitesName, equipType, false);
                actor.ChangeEquip(
                    DataCache.CurrentPlayerInfo.GetCurrentWeapon(SelectCharacterType), 
                    Actor.EquipEnum.Weapon, 
                    false);
            }
            UpdateOutfitesList(outfitesName);
            UpdateText();
            m_equipOutfitsTime = m_equipCoolDownTime;
        }
    }
}
