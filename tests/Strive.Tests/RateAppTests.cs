/*
 * Checks the rate-app prompt's OK and No buttons: OK opens the store page, records the rating and
 * lands in the shop, while No skips rating and carries on to the next wave.
 */
using UnityEngine;
using Xunit;

public class RateAppTests
{
    [Fact]
    public void OkOpensTheStoreRecordsTheRatingAndGoesToTheShop()
    {
        Game.ToShop();
        // Three NextGroup messages and one frame bring up the rate prompt, whose description
        // matches text entry 238 in English.
        Game.Run("send UIShop NextGroup", "send UIShop NextGroup", "send UIShop NextGroup", "frames 1");
        Assert.Equal(DataTables.GetTextDataByID(238, TextDataEnum.ENGLISH), Game.Text("RateAppMenu/describe_TEXT"));
        // OK opens the store link, marks the player as having rated and loads the shop scene.
        string output = Game.Run("send RateAppMenu/RateApp TapOK");
        Assert.Contains("OpenURL http://itunes.apple.com/app/", output);
        Assert.True(DataCache.CurrentPlayerInfo.m_rateStatus);
        Assert.Equal(Global.ShopSceneName, Application.loadedLevelName);
    }

    [Fact]
    public void NoGoesOnToTheNextWaveWithoutRating()
    {
        Game.Start();
        DataCache.CurrentPlayerInfo.m_waveLevel[(int)Global.CharIndex.Gunner] = 4;
        // The stored action tells the prompt where to go after it closes. With Enter_NextWave,
        // declining from wave 4 loads Wave5, records no rating and leaves the prompt no longer
        // due.
        RateApp.m_action = RateApp.RateAppAction.Enter_NextWave;
        Game.Run("load Wave4", "frames 1");
        string output = Game.Run("send RateAppMenu/RateApp TapNo");
        Assert.DoesNotContain("OpenURL", output);
        Assert.False(DataCache.CurrentPlayerInfo.m_rateStatus);
        Assert.Equal("Wave5", Application.loadedLevelName);
        Assert.False(RateApp.NeedShowRateApp());
    }
}
