/*
 * Feeds store results and application lifecycle events into the NativeCodeListener object the way
 * native code would, and checks currency, shop text, character state and analytics output. The
 * Native helper delivers a message straight to the listener and returns whatever output the game
 * printed meanwhile. Tests that need a pack name set it on the listener's static fields before the
 * result message arrives.
 */
using UnityEngine;
using Xunit;

public class NativeTests
{
    // A message from native code, as a store or the system sends it.
    static string Native(string method, string arg)
    {
        return Game.Capture(() => Host.Find("NativeCodeListener").SendMessage(method, arg));
    }

    [Fact]
    public void StoreSuccessCreditsThePackAndShowsTheResultInTheShop()
    {
        Game.ToShop();
        // The same message sent through the scripted send command is refused, so store results in
        // these tests go through the Native helper.
        Assert.Contains("refused", Game.Run("send NativeCodeListener BuySuccess com.examplestudio.strive.gems17"));
        string output = Native("BuySuccess", "com.examplestudio.strive.gems17");
        Native("BuySuccess", "com.examplestudio.strive.coins10000");
        // A success message credits the pack named in its argument: the gems17 pack adds 17
        // silicon, coins10000 adds 10000 gold. Currency earned via purchase is logged as an
        // analytics event.
        Assert.Equal(17, DataCache.CurrentPlayerInfo.GetRealSilicon());
        Assert.Equal(10000, DataCache.CurrentPlayerInfo.GetRealGold());
        Assert.Contains("Flurry event EarnCurrency GemViaIap=17", output);
        Assert.Equal("Purchase successful!", Game.Text("UIShop/m_IapReslut/ResultStr"));
        Assert.Equal("10000", Game.Text("UIShop/m_MoneyAndADI/Money_num_1"));
        // Any failure message replaces the result text with the failure line; the argument is not
        // checked here.
        Native("BuyFailure", "x");
        Assert.Equal("Purchase failed.", Game.Text("UIShop/m_IapReslut/ResultStr"));
    }

    [Fact]
    public void StoreSuccessInAGameRevivesTheCharacter()
    {
        Game.Start();
        // The game is paused on wave 3 and the first character is set to 1 hp. A failure leaves it
        // at 1, while a success revives it to 300 hp and restores a time scale of 1.
        Game.Run("load Wave3", "send NativeCodeListener PauseGame");
        Actor actor = LevelInfo.Active.m_currentCharObjects[0].GetComponent<Actor>();
        actor.m_hp = 1;
        Native("BuyFailure", "x");
        Assert.Equal(1, actor.m_hp);
        Native("BuySuccess", "gems5");
        Assert.Equal(300, actor.m_hp);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void WiStoreUsesTheBoughtItemsAndCreditsEach()
    {
        Game.ToShop();
        // The credit follows the items held in the wrapper, not the count in the message: with
        // none held nothing is added. With 2 soft_2 held the player gets 2 × 33000 = 66000 gold
        // and the items are used up.
        Native("BuyWiItemReslutOk", "soft_2|3");
        Assert.Equal(0, DataCache.CurrentPlayerInfo.GetRealGold());
        WiGameWrapper.AddItem("soft_2", 2);
        Native("BuyWiItemReslutOk", "soft_2|3");
        Assert.Equal(2 * 33000, DataCache.CurrentPlayerInfo.GetRealGold());
        Assert.Equal(0, WiGameWrapper.GetItemNum("soft_2"));
        Assert.Equal("66000", Game.Text("UIShop/m_MoneyAndADI/Money_num_1"));

        WiGameWrapper.AddItem("hard_3", 2);
        WiGameWrapper.AddItem("soft_1", 1);
        // The check goes through every held item. Two hard_3 give 72 silicon (36 each) and one
        // soft_1 raises gold from 66000 to 76000 (10000).
        NativeCodeListener.CheckAllUserCost();
        Assert.Equal(72, DataCache.CurrentPlayerInfo.GetRealSilicon());
        Assert.Equal(76000, DataCache.CurrentPlayerInfo.GetRealGold());
        Assert.Equal(0, WiGameWrapper.GetItemNum("hard_3"));

        Native("BuyWiItemReslutNo", "soft_1");
        Assert.Equal("Purchase failed.", Game.Text("UIShop/m_IapReslut/ResultStr"));
    }

    [Fact]
    public void CarrierStoreResultsCreditTheNamedPack()
    {
        Game.ToShop();
        // Carrier results ignore their argument and credit the pack stored in the listener's
        // static fields. Two hard_2 results add 17 silicon each for 34, and the soft_3 result adds
        // 70000 gold.
        NativeCodeListener.LAST_BUY_ITEM_ID = "hard_2";
        Native("BuyCMGCItemReslutOk", "x");
        Native("BuyCMMMItemReslutOk", "x");
        Assert.Equal(34, DataCache.CurrentPlayerInfo.GetRealSilicon());
        NativeCodeListener.BuyItemName = "soft_3";
        Native("BuyTstoreItemReslutOk", "x");
        Assert.Equal(70000, DataCache.CurrentPlayerInfo.GetRealGold());
        Native("BuyCMMMItemReslutNo", "x");
        Assert.Equal("Purchase failed.", Game.Text("UIShop/m_IapReslut/ResultStr"));
    }

    [Fact]
    public void VerizonResultsFinishOrReleaseTheExploderPurchaseInTheMenu()
    {
        Game.ToMenu();
        DataCache.CurrentPlayerInfo.AddSilicon(45);
        // The confirm dialog holds the special check layer. A No result releases it to -1 and
        // clears the confirm flag; an Ok result for hard_1 after BuyExploaderProcess unlocks the
        // Exploder and leaves 0 of the 45 silicon.
        Game.Run("send UICharacterSelect ShowExploaderPurchaseConfirm");
        Native("BuyVerizonItemReslutNo", "HARD_1");
        Assert.Equal(-1, UIManager.instance.m_specialCheckLayer);
        Assert.False(UICharacterSelect.Active.m_isInPurchaseConfirm);

        Game.Run("send UICharacterSelect BuyExploaderProcess");
        NativeCodeListener.BuyItemName = "hard_1";
        Native("BuyVerizonItemReslutOk", "HARD_1");
        Assert.True(DataCache.CurrentPlayerInfo.IsCanSelectExpload());
        Assert.Equal(0, DataCache.CurrentPlayerInfo.GetRealSilicon());
        Assert.False(UICharacterSelect.Active.m_isInPurchaseConfirm);
    }

    [Fact]
    public void PauseEndsTheAnalyticsSessionResumeStartsItAndExitQuits()
    {
        Game.Start();
        // Pausing ends the analytics session without logging a game-session event. Resuming starts
        // a session with the configured id and logs the entry event tagged with the local hour.
        string paused = Game.Run("send NativeCodeListener OnApplicationPause true");
        Assert.Contains("Flurry session end", paused);
        Assert.DoesNotContain("StartGameSession", paused);
        string resumed = Game.Run("send NativeCodeListener OnApplicationPause false");
        Assert.Contains("Flurry session start " + Global.FlurryAndroidUseId, resumed);
        Assert.Contains("Flurry event StartGameSession Enter Game=" + Global.GetLocalHourTime(), resumed);
        Assert.Contains("Flurry session end", Game.Run("send NativeCodeListener OnApplicationQuit"));
        Game.Run("send NativeCodeListener ExitGame x");
        Assert.True(Application.m_quit);
    }
}
