/*
 * Drives the main menu and its settings, how to play, about, share and leaderboard panels by
 * presses. It reads the current menu, the prefs and the records the host keeps of alerts,
 * analytics, links, shares and scores. Hard mode stays locked until HardModeEnable is stored.
 * Several asserts take Records as returning only what was recorded since the previous read, so an
 * earlier read also clears the way for a later check.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void HardModeIsRefusedUntilAGameHasEndedThenPlaysOnFourRowsWithItsOwnScores()
    {
        Play.Launch();
        Play.Do("press Btn_Hard", "wait 1");
        Assert.Contains("alert: Not yet: Finish one game to unlock this. [Ok]", Play.Records());
        Assert.Equal(0, Play.Pref("GameMode"));

        EncryptedPlayerPrefs.SetInt("HardModeEnable", 1);
        EncryptedPlayerPrefs.SetInt("BestScoreHard", 9);
        Play.Do("press Btn_Hard", "wait 1");
        Assert.Equal(1, SavingData.GetData("GameMode"));
        Assert.Equal("Best: 9", Play.Get<TextMesh>("Counter_Record").text);
        Assert.Contains("analytics: Select_Hard_Mode", Play.Records());

        // Pressing Hard while hard is already chosen, and Easy a second time, log nothing. The
        // records since the last read hold one Select_Easy_Mode and no Select_Hard_Mode.
        Play.Do("press Btn_Hard", "wait 1", "press Btn_Easy", "wait 1", "press Btn_Easy", "wait 1");
        string[] records = Play.Records();
        Assert.DoesNotContain("analytics: Select_Hard_Mode", records);
        Assert.Single(records, r => r == "analytics: Select_Easy_Mode");
        Assert.Equal(0, EncryptedPlayerPrefs.GetInt("GameMode"));

        Play.Do("press Btn_Hard", "wait 1");
        EncryptedPlayerPrefs.SetInt("TutorialGame", 1);
        // At 0.7 s the elements are still dropping in; the bottom left one began its tween at y
        // 8.16.
        Play.Do("press Btn_Play", "wait 0.7");
        Assert.Equal(8.16f, FieldGenerator.Instance.fieldElements[0, 0].TweenPosition.from.y);
        Play.Do("wait 3");
        Assert.Equal("..../1111/1111/1111", Play.Field());
    }

    [Fact]
    public void SettingsOpenAndCloseFromTheMenuAndParkTheRoundsPanelsInARound()
    {
        Play.Launch();
        Play.Do("press Btn_Settings", "wait 1");
        Assert.Equal(GUIController.Menu.Settings, GUIController.Instance.CurrentMenu);
        Assert.True(Commands.OnScreen("SettingMenu"));
        Assert.False(Commands.OnScreen("Btn_Exit"));
        Play.Do("press Btn_CloseSettings", "wait 1");
        Assert.Equal(GUIController.Menu.MainMenu, GUIController.Instance.CurrentMenu);
        Assert.True(Commands.OnScreen("MainMenu"));

        Play.Round();
        Play.Do("press Btn_Settings", "wait 1");
        Assert.True(Commands.OnScreen("Btn_Exit"));
        // Opening settings in a round moves the field and the game menu to 100, 100, 100, out of
        // view. Closing moves them back to zero and the round goes on, so a tap still scores.
        Assert.Equal(new Vector3(100, 100, 100), GameObject.Find("Field").transform.localPosition);
        Assert.Equal(new Vector3(100, 100, 100), GameObject.Find("GameMenu").transform.localPosition);
        Play.Do("press Btn_CloseSettings", "wait 1");
        Assert.Equal(Vector3.zero, GameObject.Find("Field").transform.localPosition);
        Assert.Equal(Vector3.zero, GameObject.Find("ScoreMenu").transform.localPosition);
        Assert.Equal(GUIController.EGameState.Game, GUIController.Instance.GameState);
        Play.Tap(0, 1);
        Assert.Equal(1, GUIController.Instance.Score);
    }

    [Fact]
    public void TheSoundAndNightModeSwitchesAndTheLinks()
    {
        Play.Launch();
        Play.Do("press Btn_Settings", "wait 1", "press Btn_Sound", "wait 1", "press Btn_NightMode", "wait 1");
        Assert.Equal(0f, Play.Get<AudioSource>("Sound").volume);
        Assert.Equal(0, Play.Pref("SoundEnable"));
        Assert.Equal(GUIColorize.Instance.NightMode, Camera.main.backgroundColor);
        Assert.Equal(1, Play.Pref("NightMode"));

        // The second Btn_Sound press turns sound back on. The links record six URLs in press
        // order: Rate gives the store page and Like the publisher page, so PUBLISHER_FB appears
        // twice.
        Play.Do("press Btn_Sound", "wait 1", "press Btn_Rate", "wait 1", "press Btn_Like", "wait 1", "press Btn_PublisherFB", "wait 1",
            "press Btn_PublisherTW", "wait 1", "press Btn_DeveloperFB", "wait 1", "press Btn_DeveloperTW", "wait 1");
        Assert.Equal(1f, Play.Get<AudioSource>("Sound").volume);
        URLS urls = URLS.Instance;
        Assert.Equal(new[] { urls.GOOGLE_PLAY, urls.PUBLISHER_FB, urls.PUBLISHER_FB, urls.PUBLISHER_TW, urls.DEVELOPER_FB, urls.DEVELOPER_TW },
            Play.Records().Where(r => r.StartsWith("url: ")).Select(r => r.Substring(5)));

        // Night mode comes back from its stored pref after a relaunch, and one toggle press
        // switches to the day colour.
        Play.Relaunch();
        Assert.Equal(GUIColorize.Instance.NightMode, Camera.main.backgroundColor);
        Play.Do("press Btn_Settings", "wait 1", "press Btn_NightMode", "wait 1");
        Assert.Equal(GUIColorize.Instance.DayMode, Camera.main.backgroundColor);
    }

    [Fact]
    public void ShareSendsAScreenshotWithTheBestScoreOfTheStoredMode()
    {
        Play.Launch();
        EncryptedPlayerPrefs.SetInt("BestScoreEasy", 12);
        EncryptedPlayerPrefs.SetInt("BestScoreHard", 4);
        Play.Do("press Btn_Settings", "wait 1", "press Btn_ShareGoogle", "wait 1");
        Assert.Contains("share: My best score is 12 in Easy mode! Can you beat it? " + URLS.Instance.GOOGLE_PLAY + " [image 720x1280]", Play.Records());

        // Share reads GameMode from the prefs when it is pressed, so storing 1 switches the text
        // to the hard best, 4, with no menu press.
        EncryptedPlayerPrefs.SetInt("GameMode", 1);
        Play.Do("press Btn_ShareFacebook", "wait 1");
        Assert.Contains("share: My best score is 4 in Hard mode! Can you beat it? " + URLS.Instance.GOOGLE_PLAY + " [image 720x1280]", Play.Records());
    }

    [Fact]
    public void HowToPlayAndAboutOpenOverTheSettingsAndCloseBackToThem()
    {
        Play.Launch();
        Play.Do("press Btn_Settings", "wait 1", "press Btn_Howto", "wait 1");
        Assert.True(Commands.OnScreen("HowtoMenu"));
        Assert.False(Commands.OnScreen("SettingMenu"));
        Play.Do("press Btn_CloseHowto", "wait 1", "press Btn_About", "wait 1");
        Assert.True(Commands.OnScreen("AboutMenu"));
        // The about panel's own link records the publisher URL, and closing either panel brings
        // the settings back.
        Play.Do("press Btn_About_PublisherTW", "wait 1", "press Btn_CloseAbout", "wait 1");
        Assert.Contains("url: " + URLS.Instance.PUBLISHER_TW, Play.Records());
        Assert.True(Commands.OnScreen("SettingMenu"));
        Assert.False(Commands.OnScreen("AboutMenu"));
    }

    [Fact]
    public void TheLeaderboardShowsAndARecordRoundSubmitsItsBest()
    {
        Play.Launch();
        Play.Do("press Btn_Leaderboard", "wait 1");
        Assert.Contains("leaderboard: shown", Play.Records());

        Play.Do("press Btn_Play", "wait 3.5");
        Play.Tap(0, 1);
        Play.Exit();
        Assert.Contains("score: 1 to " + GPGSIds.leaderboard_leaderboard__easy, Play.Records());

        // This extra round has no taps, so it scores 0, below the stored best of 1, and no score
        // is sent.
        Play.Rounds(1);
        Assert.DoesNotContain(Play.Records(), r => r.StartsWith("score: "));
    }
}
