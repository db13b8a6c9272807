/*
 * Checks the skins shop and the gold that pays for it. This covers the skin buttons named by
 * index, the new skin offer after a game, the earn gold links, the reward video and the gift. Gold
 * counters read held/price of the next skin, and offers appear on the main menu after a round
 * ends.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
    [Fact]
    public void TheShopShowsOpenAndLockedSkinsAndSelectingOneDressesTheNextRound()
    {
        Play.Launch(("OpenSkins", 2));
        Play.Do("press Btn_Skins", "wait 1");
        Assert.Equal(GUIController.Menu.SkinsMenu, GUIController.Instance.CurrentMenu);
        // Skin buttons are found by their index name. With two skins open, skin 2 is locked and
        // shows the lock sprite and its price of 60, while skin 1 shows sb-2.
        Transform locked = GameObject.Find("2").transform;
        Assert.Equal("locked", locked.GetChild(0).GetComponent<tk2dSprite>().spriteName);
        Assert.Equal("60", locked.GetChild(1).GetComponent<tk2dTextMesh>().text);
        Assert.Equal("sb-2", GameObject.Find("1").transform.GetChild(0).GetComponent<tk2dSprite>().spriteName);

        Play.Do("press 1", "wait 1");
        Assert.Equal(1, Play.Pref("CurrentSkin"));
        Assert.Equal("sb-2", Play.Get<tk2dSprite>("SkinSmall").spriteName);
        Assert.Equal(GUIController.Menu.MainMenu, GUIController.Instance.CurrentMenu);

        Play.Round();
        // In a round the same skin dresses the elements with sb-1, not the sb-2 the shop shows.
        Assert.Equal("sb-1", FieldGenerator.Instance.fieldElements[0, 0].Sprite.spriteName);
        Assert.Equal(0.05f, FieldGenerator.Instance.fieldElements[0, 0].Sprite.transform.localPosition.y);
    }

    [Fact]
    public void PagesSwitchAndSelectionWaitsUntilTheyStop()
    {
        Play.Launch(("OpenSkins", 2));
        // A press while the pages are moving selects nothing. After one second the pages stand one
        // world width left of -3.55.
        Play.Do("press Btn_Skins", "wait 1", "send SkinManager SwitchPage 1", "press 1", "wait 1");
        Assert.Equal(-3.55f - MainCamera.Instance.WorldSize.x, GameObject.Find("SkinPages").transform.localPosition.x, 3);
        Assert.Equal(0, Play.Pref("CurrentSkin"));

        // Switching forth and back ends on the first page, and once the move has stopped the press
        // selects skin 1.
        Play.Do("send SkinManager SwitchPage 1", "send SkinManager SwitchPage -1", "wait 1", "press 1", "wait 1");
        Assert.Equal(-3.55f, GameObject.Find("SkinPages").transform.localPosition.x, 3);
        Assert.Equal(1, Play.Pref("CurrentSkin"));
    }

    [Fact]
    public void WithGoldForTheNextSkinTheNewSkinButtonOpensAndSelectsIt()
    {
        Play.Launch();
        Assert.Equal("0/0", Play.Text("Counter_Gold"));
        // After one game the first skin is offered at 0 gold. Opening it leaves 0, and the counter
        // shows 0/30, the next price.
        Play.Rounds(1);
        Assert.True(Commands.OnScreen("Btn_NewSkin"));
        Assert.Equal("sa-3", Play.Get<tk2dSprite>("SkinBig").spriteName);
        Play.Do("press Btn_NewSkin", "wait 1");
        Assert.Equal(1, Play.Pref("OpenSkins"));
        Assert.Equal("0/30", Play.Text("Counter_Gold"));

        // 95 gold covers the 30 of the second skin. Buying leaves 65, opens and selects it, and
        // the next price shown is 60.
        GUIController.Instance.UpdateGold(95);
        Play.Do("press Btn_NewSkinContinue", "wait 1");
        Assert.True(Commands.OnScreen("Btn_NewSkin"));
        Assert.Equal("sb-2", Play.Get<tk2dSprite>("SkinBig").spriteName);
        Play.Do("press Btn_NewSkin", "wait 1");
        Assert.Equal(65, Play.Pref("Gold"));
        Assert.Equal(2, Play.Pref("OpenSkins"));
        Assert.Equal(1, Play.Pref("CurrentSkin"));
        Assert.Equal("2/6", Play.Text("Counter_Skins"));
        Assert.Equal("65/60", Play.Text("Counter_Gold"));

        Play.Do("press Btn_NewSkinContinue", "wait 1");
        Assert.True(Commands.OnScreen("Btn_NewSkin"));
        Assert.Equal("sc-4", Play.Get<tk2dSprite>("SkinBig").spriteName);
        // 65 covers 60 for the third skin and leaves 5; with no further offer, Continue ends on
        // the play button.
        Play.Do("press Btn_NewSkin", "wait 1", "press Btn_NewSkinContinue", "wait 1");
        Assert.Equal(5, Play.Pref("Gold"));
        Assert.True(Commands.OnScreen("Btn_Play"));
    }

    [Fact]
    public void APriceAboveTheGoldOffersNothingAndTheCounterDropsThePriceOnceAllAreOpen()
    {
        Play.Launch(("Gold", 29), ("OpenSkins", 1));
        // 29 gold is below the 30 of the second skin, so the menu shows the play button, not an
        // offer. With every skin open the counter drops the price and shows only the gold.
        Play.Do("press Btn_Settings", "wait 1", "press Btn_CloseSettings", "wait 1");
        Assert.True(Commands.OnScreen("Btn_Play"));
        Play.Do("press Btn_Play", "wait 3.5");
        Assert.Equal(GUIController.EGameState.Game, GUIController.Instance.GameState);

        EncryptedPlayerPrefs.SetInt("OpenSkins", GameScene.TotalSkins);
        Play.Relaunch();
        Assert.Equal("29", Play.Text("Counter_Gold"));
    }

    [Fact]
    public void EarnGoldIsLockedUntilAGameHasEndedThenEachLinkPaysOnce()
    {
        Play.Launch();
        Play.Do("press Btn_EarnGold", "wait 1");
        Assert.Contains("alert: Not yet: Finish one game to unlock this. [Ok]", Play.Records());
        Assert.False(Commands.OnScreen("EarnGoldMenu"));

        EncryptedPlayerPrefs.SetInt("HardModeEnable", 1);
        Play.Do("press Btn_EarnGold", "wait 1", "press Btn_Earn_PublisherFB", "wait 2", "press Btn_Earn_PublisherFB", "wait 2",
            "press Btn_Earn_DeveloperFB", "wait 2", "press Btn_Earn_Scores", "wait 2", "press Btn_Earn_Rate", "wait 2",
            "press Btn_Earn_Review", "wait 2");
        // The sum 550 comes from the five distinct buttons. The second publisher press opens its
        // link again but pays nothing, and Btn_Earn_Scores records no URL.
        Assert.Equal(100 + 100 + 50 + 150 + 150, Play.Pref("Gold"));
        URLS urls = URLS.Instance;
        Assert.Equal(new[] { urls.PUBLISHER_TW, urls.PUBLISHER_TW, urls.DEVELOPER_TW, urls.GOOGLE_PLAY, urls.GOOGLE_PLAY },
            Play.Records().Where(r => r.StartsWith("url: ")).Select(r => r.Substring(5)));
        Assert.True(GameObject.Find("Btn_Earn_Scores").transform.GetChild(0).gameObject.activeSelf);
        Assert.False(GameObject.Find("Btn_Earn_Video").transform.GetChild(0).gameObject.activeSelf);

        Play.Do("press Btn_Earn_Video", "wait 1");
        // The video pays 50 more, reaching 600, and after closing the panel the new skin offer
        // appears.
        Assert.Equal(600, Play.Pref("Gold"));
        Play.Do("press Btn_CloseEarnGold", "wait 1");
        Assert.Equal(GUIController.Menu.MainMenu, GUIController.Instance.CurrentMenu);
        Assert.True(Commands.OnScreen("Btn_NewSkin"));
    }

    [Fact]
    public void EverySecondGameOverOffersTheRewardVideoWhichPaysAndLowersTheNextOffer()
    {
        Play.Launch(("OpenSkins", 1));
        Play.Rounds(1);
        // Only the second game over offers the video with its reward of 50. Taking it pays 50 and
        // lowers the stored reward to 40.
        Assert.False(Commands.OnScreen("Btn_Big_Video"));
        Play.Rounds(1);
        Assert.True(Commands.OnScreen("Btn_Big_Video"));
        Assert.Equal("50", GameObject.Find("Btn_Big_Video").transform.GetChild(0).GetChild(0).GetComponent<tk2dTextMesh>().text);

        Play.Do("press Btn_Big_Video", "wait 1");
        Assert.Equal(50, Play.Pref("Gold"));
        Assert.Equal(40, Play.Pref("VideoReward"));
        Assert.NotNull(GameObject.Find("Result"));

        Play.Do("press Btn_PlayMini", "wait 1.5");
        Assert.Equal(GUIController.EGameState.Game, GUIController.Instance.GameState);
        Assert.True(GameObject.Find("Btn_Play") != null && GameObject.Find("Btn_Big_Video") == null);
    }

    [Fact]
    public void TheVideoRewardStopsFallingAtTwenty()
    {
        Play.Launch(("VideoReward", 20), ("OpenSkins", 1));
        Play.Rounds(2);
        // At 20 the reward pays 20 and stays at 20, where 50 fell to 40.
        Play.Do("press Btn_Big_Video", "wait 1");
        Assert.Equal(20, Play.Pref("Gold"));
        Assert.Equal(20, Play.Pref("VideoReward"));
    }

    [Fact]
    public void TheGiftIsOfferedAfterGameOversShownAgainOnReturnAndPaidInGold()
    {
        Play.Launch(("OpenSkins", GameScene.TotalSkins));
        Play.Rounds(4);
        Assert.True(Commands.OnScreen("Btn_Gift"));
        Assert.Equal("25", GameObject.Find("Btn_Gift").transform.GetChild(0).GetComponent<tk2dTextMesh>().text);
        MeshRenderer caption = Play.Get<MeshRenderer>("Caption_Gift");
        bool shown = caption.enabled;
        Play.Do("wait 0.1");
        Assert.NotEqual(shown, caption.enabled);

        // Coming back from settings shows the gift again, and two presses pay 25 gold in all.
        Play.Do("press Btn_Settings", "wait 1", "press Btn_CloseSettings", "wait 2");
        Assert.True(Commands.OnScreen("Btn_Gift"));
        Play.Do("press Btn_Gift", "wait 1", "press Btn_Gift", "wait 1");
        Assert.Equal(25, Play.Pref("Gold"));
    }
}
