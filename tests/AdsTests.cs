/*
 * Drives the game end to end through Play and Commands and checks its ads by the text lines the
 * run records, such as interstitials and banners shown, billing purchases and the mediation test
 * suite. Whether no_ads counts as bought is set on GooglePlayBilling, which is static and shared,
 * so each change is undone in a finally block. Play.Records is read as the lines gathered since
 * its previous call, so a bare call drops what earlier steps left.
 */
using System.Linq;
using Xunit;

public class AdsTests
{
    static int Count(string[] records, string record)
    {
        return records.Count(r => r == record);
    }

    [Fact]
    public void InterstitialsAndTheBannerShowUntilNoAdsIsBought()
    {
        Play.Launch();
        // Opening settings twice, with a close between, is expected to bring exactly one
        // interstitial.
        Play.Do("press Btn_Settings", "wait 1", "press Btn_CloseSettings", "wait 1", "press Btn_Settings", "wait 1");
        Assert.Equal(1, Count(Play.Records(), "ad: interstitial shown"));

        // With nothing bought, the press only records the purchase request: the flag stays false
        // and the button stays on screen.
        Play.Do("press Btn_RemoveAds", "wait 1");
        Assert.Contains("billing: purchase no_ads", Play.Records());
        Assert.False(IAPController.NoAdsPurchased);
        Assert.True(Commands.OnScreen("Btn_RemoveAds"));

        // Marks no_ads as bought for this case only; without the finally reset, later cases would
        // start with ads removed.
        GooglePlayBilling.SetBought("no_ads", true);
        try
        {
            Play.Do("press Btn_RemoveAds", "wait 1");
            Assert.True(IAPController.NoAdsPurchased);
            Assert.Contains("ad: banner destroyed", Play.Records());
            Assert.False(Commands.OnScreen("Btn_RemoveAds") || Commands.OnScreen("Btn_Restore"));

            // The relaunch checks that the purchase outlives a restart: no interstitial or banner
            // is recorded, and settings show neither purchase button.
            Play.Do("press Btn_CloseSettings", "wait 1", "press Btn_Settings", "wait 1", "send AdsController OnApplicationPause false");
            Play.Relaunch();
            string[] records = Play.Records();
            Assert.Equal(0, Count(records, "ad: interstitial shown"));
            Assert.Equal(0, Count(records, "ad: banner shown"));
            Play.Do("press Btn_Settings", "wait 1");
            Assert.False(Commands.OnScreen("Btn_RemoveAds") || Commands.OnScreen("Btn_Restore"));
        }
        finally
        {
            GooglePlayBilling.SetBought("no_ads", false);
        }
    }

    [Fact]
    public void RestoreFindsABoughtNoAdsAndNothingWhenUnpaid()
    {
        Play.Launch();
        Play.Do("press Btn_Settings", "wait 1", "press Btn_Restore", "wait 1");
        Assert.False(IAPController.NoAdsPurchased);

        GooglePlayBilling.SetBought("no_ads", true);
        try
        {
            Play.Do("press Btn_Restore", "wait 1");
            Assert.True(IAPController.NoAdsPurchased);
            Assert.False(Commands.OnScreen("Btn_RemoveAds"));
        }
        finally
        {
            GooglePlayBilling.SetBought("no_ads", false);
        }
    }

    [Fact]
    public void EveryThirdGameOverShowsAnInterstitialAndResumingReloadsTheBanner()
    {
        Play.Launch();
        Play.Do("press Btn_Settings", "wait 1", "press Btn_CloseSettings", "wait 1");
        for (int gameOver = 1; gameOver <= 3; gameOver++)
        {
            // Drops earlier records so that the count below covers only this pass; passes 1 and 2
            // expect no interstitial, and pass 3 expects one.
            Play.Records();
            Play.Round();
            Play.Do("press Btn_FastGameOver", "wait 2");
            Assert.Equal(gameOver == 3 ? 1 : 0, Count(Play.Records(), "ad: interstitial shown"));
        }

        // Pausing records nothing. Resuming destroys the banner and then shows it again, in that
        // order.
        Play.Do("send AdsController OnApplicationPause true");
        Assert.Empty(Play.Records());
        Play.Do("send AdsController OnApplicationPause false");
        Assert.Equal(new[] { "ad: banner destroyed", "ad: banner shown" }, Play.Records());
    }

    [Fact]
    public void TheVideoCaptionFadesInWhenCalledAndTheMediationTestSuiteOpens()
    {
        Play.Launch(("OpenSkins", 1));
        Play.Rounds(2);
        TweenAlphaText caption = Play.Get<TweenAlphaText>("Caption_Video");
        Play.Do("send AdsController ShowCaption");
        // The caption starts at alpha 0 right after ShowCaption and is expected to have reached 1
        // within 1.1 s.
        Assert.Equal(0f, caption.value);
        Play.Do("wait 1.1");
        Assert.Equal(1f, caption.value);

        Play.Do("send AdsController MediationTest");
        Assert.Contains("ad: mediation test suite", Play.Records());
    }
}
