/*
 * Checks what a launch shows and what a relaunch restores from stored prefs: the menus, the banner
 * ad, the hard mode scores, gold, night mode and sound.
 */
using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void LaunchShowsTheMenusAndRestoresTheSavedModeGoldNightModeAndSound()
    {
        Play.Launch();
        Assert.Equal(GUIController.Menu.MainMenu, GUIController.Instance.CurrentMenu);
        Assert.True(Commands.OnScreen("MainMenu") && Commands.OnScreen("ScoreMenu") && Commands.OnScreen("GoldMenu"));
        Assert.Equal(GameScene.TotalSkins, Play.Pref("TotalSkins"));
        Assert.Equal(1, Play.Pref("SoundEnable"));
        Assert.Contains("ad: banner shown", Play.Records());

        EncryptedPlayerPrefs.SetInt("GameMode", 1);
        EncryptedPlayerPrefs.SetInt("BestScoreHard", 7);
        EncryptedPlayerPrefs.SetInt("ScoreHard", 3);
        EncryptedPlayerPrefs.SetInt("Gold", 40);
        EncryptedPlayerPrefs.SetInt("OpenSkins", 1);
        EncryptedPlayerPrefs.SetInt("NightMode", 1);
        EncryptedPlayerPrefs.SetInt("SoundEnable", 0);
        // Relaunch reloads the scene with the prefs kept, so everything below is read back from
        // them. Gold shows 40/30, that is 40 held against the price of the next skin once one skin
        // is open.
        Play.Relaunch();

        Assert.Equal("3", Play.Text("Counter_Score"));
        Assert.Equal("Best: 7", Play.Get<TextMesh>("Counter_Record").text);
        Assert.Equal("40/30", Play.Text("Counter_Gold"));
        Assert.Equal(GUIColorize.Instance.NightMode, Camera.main.backgroundColor);
        Assert.True(Play.Get<tk2dUIToggleControl>("Btn_NightMode").IsOn);
        Assert.False(Play.Get<tk2dUIToggleControl>("Btn_Sound").IsOn);
        Assert.Equal(0f, Play.Get<AudioSource>("Sound").volume);
    }
}
