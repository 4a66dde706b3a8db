/*
 * Checks the shop's outfit tabs, the outfit preview, locked outfits, buying and equipping for the
 * Gunner by sending UIShop messages. CellName reads the outfit name held by a cell's button in the
 * first item of the outfit scroll list. Worn reads the name the shop's shown character wears in a
 * given slot. Together they let each test compare what the list offers with what the character has
 * on.
 */
using UnityEngine;
using Xunit;

public class OutfitTests
{
    /// <summary>
    /// Path prefix of the outfit preview submenu under the shop object.
    /// </summary>
    const string Menu = "UIShop/m_outfitesSubmenu/";

    /// <summary>
    /// Each cell under the first scroll item carries its outfit name as the button's string
    /// parameter, so index 0 is the first outfit in the tab.
    /// </summary>
    static string CellName(UIShop shop, int index)
    {
        return shop.m_outfitsScroll.GetItem(0).transform.GetChild(index).FindChild("Button").GetComponent<UIButton>().ButtonStrParam;
    }

    /// <summary>
    /// Reads from the shop's displayed character, so it reflects previews as well as bought
    /// outfits.
    /// </summary>
    static string Worn(UIShop shop, Actor.EquipEnum slot)
    {
        return shop.m_selectCharacter.GetComponent<Actor>().m_equipNames[(int)slot];
    }

    [Fact]
    public void TabsListTheSlotsOutfits()
    {
        UIShop shop = Game.ToShop();
        // Each tab message switches the selected equip type and refills the list. The Cap comes
        // first in the hat tab and shows the equipped button; the second cell's description shows
        // its HP bonus, e.g. "HP +60" for the pants greaves.
        Game.Run("send UIShop ChangeSelectEquipForHat");
        Assert.Equal(UIShop.SelectEquipType.Outfits_Hat, shop.m_SelectEquipType);
        Assert.Equal("Gunner_Hat_Cap", CellName(shop, 0));
        Assert.Equal("Gunner_Hat_Helmet", CellName(shop, 1));
        Assert.False(shop.m_outfitsScroll.GetItem(0).transform.GetChild(0).FindChild("EquipedButton").GetComponent<UIButton>().IsHidden());
        Game.Run("send UIShop ChangeSelectEquipForTorso");
        Assert.Equal("Gunner_Upper_Armor", CellName(shop, 1));
        Game.Run("send UIShop ChangeSelectEquipForPants");
        Assert.Equal("Gunner_Pants_Greaves", CellName(shop, 1));
        Assert.Equal("HP +60", shop.m_outfitsScroll.GetItem(0).transform.GetChild(1).FindChild("DescribeText").GetComponent<SpriteText>().Text);
    }

    [Fact]
    public void PreviewShowsPriceIconAndHpAndDressesTheCharacterUntilClosed()
    {
        UIShop shop = Game.ToShop();
        // The helmet's sprite in the outfit collection gets distinctive UVs, so the preview icon
        // can be shown to copy them.
        Rect helmetUvs = new Rect(1, 2, 3, 4);
        Host.Find("UIShop/m_outfitsCollect").transform.FindChild("Gunner_Hat_Helmet").GetComponent<PackedSprite>().SetUVs(helmetUvs);
        // At wave level 2 the helmet is unlocked. The price of 2000 is shown in red with the
        // more-coins button because the player has no gold. HP goes from the current 300 to 340
        // with it on.
        DataCache.CurrentPlayerInfo.m_waveLevel[(int)Global.CharIndex.Gunner] = 2;
        Game.Run("send UIShop ShowOutfitesSubMenu Gunner_Hat_Helmet");
        Assert.Equal("2000", Game.Text(Menu + "Money/MoneyNumText"));
        Assert.Equal(UIShop.MenuColorRed, Game.Get<SpriteText>(Menu + "Money/MoneyNumText").Color);
        Assert.True(Host.Find(Menu + "ButtonMoreCoins").active);
        Assert.Equal(helmetUvs, shop.m_outfitsIconGameobject.GetComponent<PackedSprite>().GetUVs());
        Assert.Equal("HP", Game.Text(Menu + "Recoder/Text"));
        Assert.Equal("300", Game.Text(Menu + "Recoder/CurNum"));
        Assert.Equal("340", Game.Text(Menu + "Recoder/NextNum"));
        Assert.True(Game.Get<SpriteText>(Menu + "Text_Locked").IsHidden());
        Assert.Equal("Gunner_Hat_Helmet", Worn(shop, Actor.EquipEnum.Hat));

        // Closing the preview puts the character's own hat, the Cap, back on.
        Game.Run("send UIShop HideOutfitesSubmenu");
        Assert.Equal("Gunner_Hat_Cap", Worn(shop, Actor.EquipEnum.Hat));
    }

    [Fact]
    public void LockedOutfitShowsTheWaveAndNoBuyButton()
    {
        Game.ToShop();
        DataCache.CurrentPlayerInfo.AddSilicon(100);
        // The armor needs wave 5, so even with 100 silicon the buy button and price are hidden and
        // the wave requirement shows instead.
        Game.Run("send UIShop ShowOutfitesSubMenu Gunner_Upper_Armor");
        Assert.Equal("Wave:  5", Game.Text(Menu + "Text_Wave"));
        Assert.False(Host.Find(Menu + "ButtonBuy").active);
        Assert.False(Host.Find(Menu + "Money").active);
    }

    [Fact]
    public void BuyingPaysAndWearsTheOutfitAndShortOfMoneyChangesNothing()
    {
        UIShop shop = Game.ToShop();
        // With 9 silicon the armor's price is not met, so the purchase changes neither the balance
        // nor the worn vest.
        DataCache.CurrentPlayerInfo.AddSilicon(9);
        Game.Run("send UIShop ShowOutfitesSubMenu Gunner_Upper_Armor", "send UIShop BuyOutfites");
        Assert.Equal(9, DataCache.CurrentPlayerInfo.GetRealSilicon());
        Assert.Equal("Gunner_Upper_Vest", Worn(shop, Actor.EquipEnum.Upper));

        DataCache.CurrentPlayerInfo.AddSilicon(1);
        // At 10 silicon the purchase takes the whole balance. The armor becomes Equipped and the
        // vest drops to Owned. Both the shown character and its copy wear the armor, and max HP
        // rises to 400.
        Game.Run("send UIShop ShowOutfitesSubMenu Gunner_Upper_Armor", "send UIShop BuyOutfites");
        Assert.Equal(0, DataCache.CurrentPlayerInfo.GetRealSilicon());
        Assert.Equal(PlayerInfo.EquipmentStatus.Equipped, DataCache.CurrentPlayerInfo.GetEquipStatus("Gunner_Upper_Armor"));
        Assert.Equal(PlayerInfo.EquipmentStatus.Owned, DataCache.CurrentPlayerInfo.GetEquipStatus("Gunner_Upper_Vest"));
        Assert.Equal("Gunner_Upper_Armor", Worn(shop, Actor.EquipEnum.Upper));
        Assert.Equal("Gunner_Upper_Armor", shop.m_selectCharacterCopy.GetComponent<Actor>().m_equipNames[(int)Actor.EquipEnum.Upper]);
        Assert.Equal(400, shop.m_selectCharacter.GetComponent<Actor>().GetActorAttr(Attribute.AttributeEnum.MaxHP));
    }

    [Fact]
    public void EquippingAnOwnedOutfitWaitsForTheCooldown()
    {
        UIShop shop = Game.ToShop();
        // The greaves are marked owned so they can be equipped without paying.
        DataCache.CurrentPlayerInfo.SetArmorStatus(Global.CharIndex.Gunner, Armor.Category.Pants, "Gunner_Pants_Greaves", PlayerInfo.EquipmentStatus.Owned);
        // The second equip arrives inside the cooldown started by the first, so it is ignored and
        // the greaves stay saved and worn. After 31 frames the cargo pants are accepted.
        Game.Run("send UIShop EquipOutfites Gunner_Pants_Greaves", "send UIShop EquipOutfites Gunner_Pants_Cargo");
        Assert.Equal("Gunner_Pants_Greaves", DataCache.CurrentPlayerInfo.m_armor[(int)Global.CharIndex.Gunner][(int)Armor.Category.Pants]);
        Assert.Equal("Gunner_Pants_Greaves", Worn(shop, Actor.EquipEnum.Pants));
        Game.Run("frames 31", "send UIShop EquipOutfites Gunner_Pants_Cargo");
        Assert.Equal("Gunner_Pants_Cargo", Worn(shop, Actor.EquipEnum.Pants));
    }
}
