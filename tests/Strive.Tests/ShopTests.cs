/*
 * Checks the shop scene as it opens and its bank, store prices, purchase results, character
 * level-up and quit dialog. Player data is set before the shop loads or before a message is sent,
 * and the tests read the result back from shop fields and UI text. BankTexts turns the bank list
 * into "TYPE label" strings so a whole list can be compared in one assertion.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
    const string Shop = "UIShop/";

    /// <summary>
    /// Entries of type NONE are skipped; each other entry contributes its type name and its button
    /// label, e.g. "SOFT_1 Buy".
    /// </summary>
    static List<string> BankTexts(UIShop shop)
    {
        List<string> texts = new List<string>();
        foreach (UIShop.BankStruct bank in shop.m_bankList)
            if (bank.m_type != UIShop.BankButtonType.NONE)
                texts.Add(bank.m_type + " " + bank.m_bankButton.transform.FindChild("Button/ButtonText").GetComponent<SpriteText>().Text);
        return texts;
    }

    [Fact]
    public void ShopOpensWithMoneySideButtonsBankAndLevelUp()
    {
        Game.Start();
        DataCache.CurrentPlayerInfo.AddGold(1234);
        DataCache.CurrentPlayerInfo.AddSilicon(7);
        // A newly gained weapon is what makes the Weapon side button show its New tag once the
        // shop loads, while the Outfit tag stays hidden.
        DataCache.CurrentPlayerInfo.GetNewWeapon(Global.CharIndex.Gunner).Add("Gunner_A_Laser");
        Game.Run("load " + Global.ShopSceneName, "frames 5");
        UIShop shop = UIShop.Active;
        Assert.NotNull(shop);
        // The shop shows the level's first character object itself, not a copy.
        Assert.Same(LevelInfo.Active.m_currentCharObjects[0], shop.m_selectCharacter);
        Assert.Equal("1234", Game.Text(Shop + "m_MoneyAndADI/Money_num_1"));
        Assert.Equal("7", Game.Text(Shop + "m_MoneyAndADI/Money_num_2"));

        UIScrollList sideList = Game.Get<UIScrollList>(Shop + "m_buttonListGameObjct/ScrollList");
        Assert.Equal(new[] { "Bank", "Weapon", "Outfit", "Skill", "Turret" }, new[] { 0, 1, 2, 3, 4 }.Select(i => sideList.GetItem(i).gameObject.name));
        SpriteText weaponNew = sideList.GetItem(1).transform.FindChild("TextNew").GetComponent<SpriteText>();
        Assert.Equal("New", weaponNew.Text);
        Assert.False(weaponNew.IsHidden());
        Assert.True(sideList.GetItem(2).transform.FindChild("TextNew").GetComponent<SpriteText>().IsHidden());

        Assert.Equal(new[] { "SOFT_1 Buy", "SOFT_2 Buy", "SOFT_3 Buy", "HARD_1 Buy", "HARD_2 Buy", "HARD_3 Buy", "EXCHANGE Exchange", "EXCHANGE_ANTI Exchange" }, BankTexts(shop));
        // At level 1 the next level costs 2000. The character switch stays hidden because the
        // Exploder cannot be selected yet.
        Assert.Equal("Lv.1", Game.Text(Shop + "m_CharacterLevelUp/LevelText"));
        Assert.Equal("2000", Game.Text(Shop + "m_CharacterLevelUp/MoneyNumText"));
        Assert.False(Host.Find(Shop + "m_CharacterSwitch").active);
    }

    [Fact]
    public void LevelUpPanelShowsMaxAtTheTopAndTheSwitchTheOtherCharacter()
    {
        Game.Start();
        // Gunner level 5 is the top: the panel shows Max, hides the cost and disables the button.
        // With the Exploder selectable, the switch appears with its level 3.
        DataCache.CurrentPlayerInfo.m_characterLevel[(int)Global.CharIndex.Gunner] = 5;
        DataCache.CurrentPlayerInfo.m_characterLevel[(int)Global.CharIndex.Explode] = 3;
        DataCache.CurrentPlayerInfo.SetCanSelectExpload(true);
        Game.Run("load " + Global.ShopSceneName, "frames 2");
        Assert.False(Game.Get<SpriteText>(Shop + "m_CharacterLevelUp/MaxText").IsHidden());
        Assert.Equal("Max", Game.Text(Shop + "m_CharacterLevelUp/MaxText"));
        Assert.True(Game.Get<SpriteText>(Shop + "m_CharacterLevelUp/MoneyNumText").IsHidden());
        Assert.False(Game.Get<UIButton>(Shop + "m_CharacterLevelUp").controlIsEnabled);
        Assert.True(Host.Find(Shop + "m_CharacterSwitch").active);
        Assert.Equal("Lv.3", Game.Text(Shop + "m_CharacterSwitch/LevelText"));
    }

    [Fact]
    public void StorePriceReachesItsPackOnly()
    {
        UIShop shop = Game.ToShop();
        // A price message has three pipe-separated fields: pack name, currency symbol and amount.
        // The coins10000 price becomes "$0.99" on the SOFT_1 button only. The gems999 name matches
        // no bank entry, so it changes nothing.
        Game.Run("send NativeCodeListener RefreshPrice coins10000|$|0.99", "send NativeCodeListener RefreshPrice gems999|$|9.99");
        Assert.Equal("$0.99", shop.m_bankList[1].m_price);
        Assert.Equal(new[] { "SOFT_1 $0.99", "SOFT_2 Buy", "SOFT_3 Buy", "HARD_1 Buy", "HARD_2 Buy", "HARD_3 Buy", "EXCHANGE Exchange", "EXCHANGE_ANTI Exchange" }, BankTexts(shop));
    }

    [Fact]
    public void PurchaseResultClosesTheConnectingPopUpAndShowsTheResult()
    {
        Game.ToShop();
        Host.Find(Shop + "m_bankLoading").SetActiveRecursively(true);
        DataCache.CurrentPlayerInfo.AddGold(10);
        // A result closes the connecting pop-up, shows the success or failure line and refreshes
        // the gold display.
        Game.Run("send UIShop ShowBuyResult false x");
        Assert.False(Host.Find(Shop + "m_bankLoading").active);
        Assert.Equal("Purchase failed.", Game.Text(Shop + "m_IapReslut/ResultStr"));
        Assert.Equal("10", Game.Text(Shop + "m_MoneyAndADI/Money_num_1"));
        Game.Run("send UIShop ShowBuyResult true x");
        Assert.Equal("Purchase successful!", Game.Text(Shop + "m_IapReslut/ResultStr"));
        Game.Run("send UIShop HideBuyResult");
        Assert.False(Host.Find(Shop + "m_IapReslut").active);
    }

    [Fact]
    public void CharacterLevelUpTakesTheNextLevelsCost()
    {
        Game.ToShop();
        // 1999 gold is one short of the 2000 cost, so the level stays 1. At exactly 2000 it rises
        // to 2, leaving 0 gold, and the next cost shown is 5000.
        DataCache.CurrentPlayerInfo.AddGold(1999);
        Game.Run("send UIShop PorcessUpgrade");
        Assert.Equal(1, DataCache.CurrentPlayerInfo.GetCharacterLevel((int)Global.CharIndex.Gunner));
        DataCache.CurrentPlayerInfo.AddGold(1);
        Game.Run("send UIShop PorcessUpgrade");
        Assert.Equal(2, DataCache.CurrentPlayerInfo.GetCharacterLevel((int)Global.CharIndex.Gunner));
        Assert.Equal(0, DataCache.CurrentPlayerInfo.GetRealGold());
        Assert.Equal("Lv.2", Game.Text(Shop + "m_CharacterLevelUp/LevelText"));
        Assert.Equal("5000", Game.Text(Shop + "m_CharacterLevelUp/MoneyNumText"));
        Assert.Equal("0", Game.Text(Shop + "m_MoneyAndADI/Money_num_1"));
    }

    [Fact]
    public void EscapeAsksToQuitTheShop()
    {
        Game.ToShop();
        // Escape opens the quit dialog and raises the special check layer to the foreground UI
        // layer; cancelling closes it and resets the layer to -1.
        Game.Run("key Escape");
        Assert.Equal("Quit the game?", Game.Text(Shop + "m_quieGameSubmenu/BG/Text"));
        Assert.Equal(Global.UIFG_Layer, UIManager.instance.m_specialCheckLayer);
        Game.Run("send UIShop QuitGameCancell");
        Assert.False(Host.Find(Shop + "m_quieGameSubmenu").active);
        Assert.Equal(-1, UIManager.instance.m_specialCheckLayer);
    }
}
