/*
 * These tests cover the shop's weapon slot: the list cells, the preview submenu, buying with coins
 * or gems, equipping under a cooldown, and the level-up submenu. Most start from Game.ToShop with
 * a default Gunner whose slot A holds the rifle, then send UIShop messages and read cell buttons,
 * submenu texts, the saved player info and the displayed character's equip names. The helpers
 * reach into the scroll list's first item, whose children are the weapon cells, and into the
 * character's Actor.
 */
using UnityEngine;
using Xunit;

public class WeaponTests
{
    const string Preview = "UIShop/m_weaponPrevieSubmenu/";

    static Transform Cell(UIScrollList list, int index)
    {
        // The scroll list holds one item whose children are the weapon cells, so index picks a
        // cell within that row (0 is the rifle or shotgun, 1 the laser).
        return list.GetItem(0).transform.GetChild(index);
    }

    static bool Shown(Transform cell, string button)
    {
        // A cell's state is shown by which of its named buttons is not hidden, such as Equiped,
        // Equip, Lock or Preview.
        return !cell.FindChild(button).GetComponent<UIButton>().IsHidden();
    }

    static Actor Character(UIShop shop)
    {
        return shop.m_selectCharacter.GetComponent<Actor>();
    }

    [Fact]
    public void WeaponListShowsTheSlotsWeaponsAndSwitchesAToB()
    {
        UIShop shop = Game.ToShop();
        Transform rifle = Cell(shop.m_weaponScroll, 0), laser = Cell(shop.m_weaponScroll, 1);
        Assert.Equal("Gunner_A_Rifle", rifle.FindChild("Button").GetComponent<UIButton>().ButtonStrParam);
        Assert.Equal("Laser Rifle", laser.FindChild("NameText").GetComponent<SpriteText>().Text);
        Assert.Equal("5000", laser.FindChild("MoneyNumText").GetComponent<SpriteText>().Text);
        Assert.True(Shown(rifle, "EquipedButton"));
        Assert.True(Shown(laser, "LockButton"));
        Assert.False(Shown(laser, "PreviewButton"));

        // Switching to slot B rebuilds the list with the B weapons and makes the shotgun current
        // both on the displayed character and in the saved player info.
        Game.Run("send UIShop ChangeSelectEquipWeapon");
        Assert.Equal(UIShop.SelectEquipType.Weapon_B, shop.m_SelectEquipType);
        Assert.Equal("Gunner_B_Shotgun", Cell(shop.m_weaponScroll, 0).FindChild("Button").GetComponent<UIButton>().ButtonStrParam);
        Assert.Equal("Gunner_B_Shotgun", Character(shop).m_equipNames[(int)Actor.EquipEnum.Weapon]);
        Assert.Equal("Gunner_B_Shotgun", DataCache.CurrentPlayerInfo.GetCurrentWeapon(Global.CharIndex.Gunner));
    }

    [Fact]
    public void CellsShowBuyableAndOwnedWeapons()
    {
        Game.Start();
        // Wave level 3 unlocks the laser before the shop loads, so its cell offers Preview. After
        // its status is set to Owned, InitWeaponPanel must be sent to rebuild the cells before
        // Equip appears.
        DataCache.CurrentPlayerInfo.m_waveLevel[(int)Global.CharIndex.Gunner] = 3;
        Game.Run("load " + Global.ShopSceneName, "frames 1");
        Assert.True(Shown(Cell(UIShop.Active.m_weaponScroll, 1), "PreviewButton"));
        DataCache.CurrentPlayerInfo.SetWeaponStatus(Global.CharIndex.Gunner, "Gunner_A_Laser", PlayerInfo.EquipmentStatus.Owned);
        Game.Run("send UIShop InitWeaponPanel");
        Assert.True(Shown(Cell(UIShop.Active.m_weaponScroll, 1), "EquipButton"));
    }

    [Fact]
    public void PreviewShowsNamePriceLockAndAttackAndDressesTheCharacter()
    {
        UIShop shop = Game.ToShop();
        // At the default wave level the laser is locked, so the preview shows the unlock wave and
        // neither buy nor more-coins. The character still wears the previewed weapon.
        Game.Run("send UIShop ShowWeaponPreview Gunner_A_Laser");
        Assert.Equal("Laser Rifle", Game.Text(Preview + "WeaponName"));
        Assert.Equal("5000", Game.Text(Preview + "Money/MoneyNumText"));
        Assert.Equal("Unlocks at", Game.Text(Preview + "Text_Locked"));
        Assert.Equal("Wave:  3", Game.Text(Preview + "Text_Wave"));
        Assert.False(Host.Find(Preview + "ButtonBuy").active);
        Assert.False(Host.Find(Preview + "ButtonMoreCoins").active);
        Assert.Equal("Attack", Game.Text(Preview + "Recoder/Text"));
        Assert.Equal("20", Game.Text(Preview + "Recoder/CurNum"));
        Assert.Equal("35", Game.Text(Preview + "Recoder/NextNum"));
        Assert.Equal("Gunner_A_Laser", Character(shop).m_equipNames[(int)Actor.EquipEnum.Weapon]);

        // Once unlocked, a player with no gold sees the price in red and a more-coins button
        // instead of buy. For example, a price of 5000 against 0 gold is not affordable.
        DataCache.CurrentPlayerInfo.m_waveLevel[(int)Global.CharIndex.Gunner] = 3;
        Game.Run("send UIShop ShowWeaponPreview Gunner_A_Laser");
        Assert.True(Game.Get<SpriteText>(Preview + "Text_Locked").IsHidden());
        Assert.Equal(UIShop.MenuColorRed, Game.Get<SpriteText>(Preview + "Money/MoneyNumText").Color);
        Assert.True(Host.Find(Preview + "ButtonMoreCoins").active);
        Assert.False(Host.Find(Preview + "ButtonBuy").active);

        // Hiding the preview puts the equipped rifle back on the character.
        Game.Run("send UIShop HideWeaponPreview");
        Assert.False(Host.Find("UIShop/m_weaponPrevieSubmenu").active);
        Assert.Equal("Gunner_A_Rifle", Character(shop).m_equipNames[(int)Actor.EquipEnum.Weapon]);
    }

    [Fact]
    public void BuyingTakesTheCoinPriceAndEquipsTheWeapon()
    {
        UIShop shop = Game.ToShop();
        DataCache.CurrentPlayerInfo.m_waveLevel[(int)Global.CharIndex.Gunner] = 3;
        // 4999 gold is one short of the 5000 price, so BuyWeapon changes nothing: the gold stays
        // and the laser status stays None.
        DataCache.CurrentPlayerInfo.AddGold(4999);
        Game.Run("send UIShop ShowWeaponPreview Gunner_A_Laser", "send UIShop BuyWeapon");
        Assert.Equal(4999, DataCache.CurrentPlayerInfo.GetRealGold());
        Assert.Equal(PlayerInfo.EquipmentStatus.None, DataCache.CurrentPlayerInfo.GetEquipStatus("Gunner_A_Laser"));

        // One more coin makes exactly 5000. The purchase leaves 0 gold, equips the laser,
        // refreshes the money label and moves the equipped marker from cell 0 to cell 1.
        DataCache.CurrentPlayerInfo.AddGold(1);
        Game.Run("send UIShop ShowWeaponPreview Gunner_A_Laser", "send UIShop BuyWeapon");
        Assert.Equal(0, DataCache.CurrentPlayerInfo.GetRealGold());
        Assert.Equal("Gunner_A_Laser", DataCache.CurrentPlayerInfo.GetCurrentWeapon(Global.CharIndex.Gunner));
        Assert.Equal("0", Game.Text("UIShop/m_MoneyAndADI/Money_num_1"));
        Assert.True(Shown(Cell(shop.m_weaponScroll, 1), "EquipedButton"));
        Assert.True(Shown(Cell(shop.m_weaponScroll, 0), "EquipButton"));
        Assert.Equal("Gunner_A_Laser", Character(shop).m_equipNames[(int)Actor.EquipEnum.Weapon]);
    }

    [Fact]
    public void BuyingAGemPricedWeaponTakesGemsOnly()
    {
        Game.ToShop();
        DataCache.CurrentPlayerInfo.AddGold(100000);
        // The rocket is priced in gems: 25 gems minus the 5 left means 20 were taken, and the
        // 100000 gold is untouched. Buying equips it and reports the slot A rifle as Prepared.
        DataCache.CurrentPlayerInfo.AddSilicon(25);
        Game.Run("send UIShop ShowWeaponPreview Gunner_B_Rocket", "send UIShop BuyWeapon");
        Assert.Equal(5, DataCache.CurrentPlayerInfo.GetRealSilicon());
        Assert.Equal(100000, DataCache.CurrentPlayerInfo.GetRealGold());
        Assert.Equal(PlayerInfo.EquipmentStatus.Equipped, DataCache.CurrentPlayerInfo.GetEquipStatus("Gunner_B_Rocket"));
        Assert.Equal(PlayerInfo.EquipmentStatus.Prepared, DataCache.CurrentPlayerInfo.GetEquipStatus("Gunner_A_Rifle"));
    }

    [Fact]
    public void EquippingAnOwnedWeaponSavesItUnlessTheCooldownRuns()
    {
        UIShop shop = Game.ToShop();
        DataCache.CurrentPlayerInfo.SetWeaponStatus(Global.CharIndex.Gunner, "Gunner_A_Laser", PlayerInfo.EquipmentStatus.Owned);
        // The second equip comes right after the first and is ignored, so the laser stays current
        // and the rifle stays Owned.
        Game.Run("send UIShop EquipWeapon Gunner_A_Laser", "send UIShop EquipWeapon Gunner_A_Rifle");
        Assert.Equal("Gunner_A_Laser", DataCache.CurrentPlayerInfo.GetCurrentWeapon(Global.CharIndex.Gunner));
        Assert.Equal(PlayerInfo.EquipmentStatus.Owned, DataCache.CurrentPlayerInfo.GetEquipStatus("Gunner_A_Rifle"));
        // After 31 frames the cooldown has passed, and equipping the rifle is saved and shown on
        // the character.
        Game.Run("frames 31", "send UIShop EquipWeapon Gunner_A_Rifle");
        Assert.Equal("Gunner_A_Rifle", DataCache.CurrentPlayerInfo.GetCurrentWeapon(Global.CharIndex.Gunner));
        Assert.Equal("Gunner_A_Rifle", Character(shop).m_equipNames[(int)Actor.EquipEnum.Weapon]);
    }

    [Fact]
    public void WeaponLevelUpShowsAttackAndCostAndRaisesTheSlot()
    {
        UIShop shop = Game.ToShop();
        // The level-up submenu for slot A shows attack 20 to 25 at a cost of 1000. The next value
        // here differs from the preview's 35.
        Game.Run("send UIShop ShowWeaponLlevelUp");
        Assert.True(Host.Find("UIShop/m_SimpleLevelUpSubmenu").active);
        Assert.Equal("Weapon A", Game.Text("UIShop/m_SimpleLevelUpSubmenu/LV_TEXT"));
        Assert.Equal("20", Game.Text("UIShop/m_SimpleLevelUpSubmenu/Recoder/CurNum"));
        Assert.Equal("25", Game.Text("UIShop/m_SimpleLevelUpSubmenu/Recoder/NextNum"));
        Assert.Equal("1000", Game.Text("UIShop/m_SimpleLevelUpSubmenu/Money/MoneyNumText"));

        // Exactly 1000 gold pays for one level (1 to 2) and leaves 0. The submenu then closes and
        // the selected upgrade type resets to CHARACTER_LEVEL.
        DataCache.CurrentPlayerInfo.AddGold(1000);
        Game.Run("send UIShop PorcessUpgrade");
        Assert.Equal(2, DataCache.CurrentPlayerInfo.GetWeaponLevel(Global.CharIndex.Gunner, Global.WeaponType.Weapon_1));
        Assert.Equal(0, DataCache.CurrentPlayerInfo.GetRealGold());
        Assert.False(Host.Find("UIShop/m_SimpleLevelUpSubmenu").active);
        Assert.Equal(UIShop.UpgradeType.CHARACTER_LEVEL, shop.m_curSelectUpgradeType);
    }

    [Fact]
    public void TopWeaponLevelOpensNoLevelUp()
    {
        Game.ToShop();
        // Slot B's level is written straight into the level array. At level 5, switching to slot B
        // and asking for a level-up leaves the submenu closed.
        DataCache.CurrentPlayerInfo.m_weaponLevel[(int)Global.CharIndex.Gunner][(int)Global.WeaponType.Weapon_2] = 5;
        Game.Run("send UIShop ChangeSelectEquipWeapon", "send UIShop ShowWeaponLlevelUp");
        Assert.False(Host.Find("UIShop/m_SimpleLevelUpSubmenu").active);
    }
}
