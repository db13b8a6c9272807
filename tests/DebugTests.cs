/*
 * Works the debug menu through Play commands, typing into its inputs and pressing its buttons,
 * then checks the result in stored prefs, on-screen texts, object positions and the game state.
 * The open menu is expected at z -8 and the closed one at y 30, and several cases use this to see
 * whether a button closed it. Some prefs are written straight through EncryptedPlayerPrefs first,
 * so a reset has something to clear.
 */
using UnityEngine;
using Xunit;

public class DebugTests
{
    [Fact]
    public void TheDebugMenuOpensClosesAndAppliesTheVideoRewardSettings()
    {
        Play.Launch(("OpenSkins", 1));
        Play.Do("press Btn_OpenDebug", "wait 1");
        Assert.Equal(new Vector3(0f, 0f, -8f), GameObject.Find("DebugMenu").transform.localPosition);
        // Gold 50 and a stored VideoReward of 35 are the values these four settings are expected
        // to give after one round and one Big_Video press.
        Play.Do("type Input_VideoGames 0", "type Input_VideoMin 20", "type Input_VideoMax 80", "type Input_VideoStep 15",
            "press Btn_ApplyVideoReward", "wait 1", "press Btn_CloseDebug", "wait 1");
        Assert.Equal(30f, GameObject.Find("DebugMenu").transform.localPosition.y);

        Play.Rounds(1);
        Play.Do("press Btn_Big_Video", "wait 1");
        Assert.Equal(50, Play.Pref("Gold"));
        Assert.Equal(35, Play.Pref("VideoReward"));
    }

    [Fact]
    public void ABadNumberIsAnErrorLineAndTheRunGoesOn()
    {
        Play.Launch();
        Play.Do("press Btn_OpenDebug", "wait 1", "type Input_VideoGames two", "press Btn_ApplyVideoReward", "wait 1");
        // A word where a number belongs becomes an "exception: FormatException…" record through
        // Scene.Log and does not fail the run. The game can still be started afterwards.
        Assert.Contains(Play.Records(), r => r.StartsWith("exception: FormatException"));
        Play.Do("press Btn_CloseDebug", "wait 1", "press Btn_Play", "wait 3.5");
        Assert.Equal(GUIController.EGameState.Game, GUIController.Instance.GameState);
    }

    [Fact]
    public void OpenSkinsIsCappedAtTheTotalAndReloadsAndAnEmptyInputDoesNothing()
    {
        Play.Launch();
        // An empty input leaves OpenSkins at 0 and the menu open at its z -8 position.
        Play.Do("press Btn_OpenDebug", "wait 1", "type Input_OpenSkins", "press Btn_OpenSkins", "wait 1");
        Assert.Equal(0, Play.Pref("OpenSkins"));
        Assert.Equal(new Vector3(0f, 0f, -8f), GameObject.Find("DebugMenu").transform.localPosition);

        // 99 is more than the total, so the stored value is expected to be capped at
        // GameScene.TotalSkins, and the menu closes.
        Play.Do("type Input_OpenSkins 99", "press Btn_OpenSkins", "wait 1.5");
        Assert.Equal(GameScene.TotalSkins, Play.Pref("OpenSkins"));
        Assert.Equal("6/6", Play.Text("Counter_Skins"));
        Assert.Equal(30f, GameObject.Find("DebugMenu").transform.localPosition.y);
    }

    [Fact]
    public void ResetAllDataClearsThePrefsAndStartsAsOnAFirstLaunch()
    {
        Play.Launch();
        // Written directly so the reset has non-zero values to clear. After it, TotalSkins is
        // written back, as on a first launch.
        EncryptedPlayerPrefs.SetInt("Gold", 70);
        EncryptedPlayerPrefs.SetInt("TutorialGame", 1);
        Play.Do("press Btn_OpenDebug", "wait 1", "press Btn_ResetAllData", "wait 1.5");
        Assert.Equal(0, Play.Pref("Gold"));
        Assert.Equal(0, Play.Pref("TutorialGame"));
        Assert.Equal(GameScene.TotalSkins, Play.Pref("TotalSkins"));
        Assert.Equal("0/0", Play.Text("Counter_Gold"));
    }

    [Fact]
    public void TheDropdownSetsTheStartingStateAndTheFastGameOverButtonFollowsTheRound()
    {
        Play.Launch();
        EncryptedPlayerPrefs.SetInt("TutorialGame", 1);
        // Sends ItemSelected straight to the dropdown, which sets Index and forwards the menu to
        // its target, as a real choice would.
        Play.Do("send DropDown_StartingState ItemSelected 4", "press Btn_Play", "wait 3.5");
        Assert.Equal("..../..../5555/5555/5555", Play.Field());
        Play.Do("press Btn_FastGameOver", "wait 2");
        Assert.Equal(GUIController.EGameState.Menu, GUIController.Instance.GameState);
        Assert.Null(GameObject.Find("Btn_FastGameOver"));
    }

    [Fact]
    public void ShowVideoAdsShowsThePlaceholderForThreeSeconds()
    {
        Play.Launch();
        // The placeholder is in view at 2.9 s and moved away by 3.1 s, which brackets the three
        // seconds.
        Play.Do("send DebugShowVideo ShowVideoAds", "wait 2.9");
        Assert.Equal(new Vector3(0f, 0f, -7f), GameObject.Find("DebugShowVideo").transform.localPosition);
        Play.Do("wait 0.2");
        Assert.Equal(new Vector3(100f, 100f, 100f), GameObject.Find("DebugShowVideo").transform.localPosition);
    }
}
