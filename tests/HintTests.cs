/*
 * Checks the in-game hints. These are the tutorial, which a first play or the How to play menu
 * starts, and the red dot and pacman hints, each shown on a condition and recorded in a stored
 * pref. Every test launches through Play, drives presses, taps and waits, then reads the field
 * string, the named hint objects and the prefs.
 */
using UnityEngine;
using Xunit;

public class HintTests
{
    [Fact]
    public void TheFirstPlayIsTheTutorialWithItsHintsStepByStep()
    {
        // Hard mode and CurrentSkin 1 are stored, yet the tutorial still plays on five rows with
        // the sa-1 sprite. Only the next play uses the four hard rows and the chosen sb-1 sprite.
        Play.Launch(("HardModeEnable", 1), ("OpenSkins", 2), ("CurrentSkin", 1));
        Play.Do("press Btn_Hard", "wait 1", "press Btn_Play", "wait 3.5");
        Assert.Equal("..../..../1111/1111/1111", Play.Field());
        Assert.Equal("sa-1", FieldGenerator.Instance.fieldElements[0, 0].Sprite.spriteName);
        Assert.NotNull(GameObject.Find("Hint1"));

        Play.Do("tap 0 1");
        Assert.Null(GameObject.Find("Hint1"));
        Play.Do("wait 3");
        Assert.NotNull(GameObject.Find("Hint2"));

        // Leaving the tutorial through the settings exit marks it played but does not raise
        // PacmanHelp from 0.
        Play.Exit();
        Assert.Equal(1, Play.Pref("TutorialGame"));
        Assert.Null(GameObject.Find("Hint2"));
        Assert.Equal(8.55f, GameObject.Find("Counter_Score").transform.localPosition.y);
        Assert.Equal(0, Play.Pref("PacmanHelp"));

        Play.Do("press Btn_Play", "wait 3.5");
        Assert.Equal("..../1111/1111/1111", Play.Field());
        Assert.Equal("sb-1", FieldGenerator.Instance.fieldElements[0, 0].Sprite.spriteName);
        Assert.Null(GameObject.Find("Hint1"));
    }

    [Fact]
    public void HowToPlayRunsTheTutorialAgainFromInsideARound()
    {
        Play.Launch();
        Play.Round();
        Play.Tap(0, 1);
        Play.Do("press Btn_Settings", "wait 1", "press Btn_Howto", "wait 1", "press Btn_PlayTutorial", "wait 3.5");
        Assert.Equal("..../..../1111/1111/1111", Play.Field());
        Assert.NotNull(GameObject.Find("Hint1"));
        Assert.True(FieldGenerator.Instance.CurrentTutorialMode);
    }

    [Fact]
    public void TheRedDotHintShowsWhenAnElementFirstTurnsRedUntilDismissed()
    {
        Play.Launch();
        Play.Round(FieldElement.EState.Violet);
        Play.Tap(0, 1);
        Assert.Equal(FieldElement.EState.Red, FieldGenerator.Instance.fieldElements[0, 1].State);
        Assert.NotNull(GameObject.Find("Help_RedDot"));

        Play.Do("press Btn_HideHelpRedDot", "wait 1");
        Assert.Null(GameObject.Find("Help_RedDot"));
        Assert.Equal(1, Play.Pref("HelpRedPoint"));

        Play.Tap(1, 2);
        // Splitting on '7' gives one more part than there are 7s, so this counts two Red elements;
        // the dismissed hint stays hidden for the new one.
        Assert.Equal(2, Play.Field().Split('7').Length - 1);
        Assert.Null(GameObject.Find("Help_RedDot"));
    }

    [Fact]
    public void ThePacmanHintShowsOnceWhenPacmanHelpIsThree()
    {
        Play.Launch();
        // With PacmanHelp at 3, the first tap that fills the top row shows the hint and raises the
        // pref to 4, and ending the round leaves it there.
        EncryptedPlayerPrefs.SetInt("PacmanHelp", 3);
        Play.HardRound();
        Play.Tap(0, 0);
        Assert.NotNull(GameObject.Find("Help_Pacman"));
        Assert.Equal(4, Play.Pref("PacmanHelp"));

        Play.Exit();
        Assert.Equal(4, Play.Pref("PacmanHelp"));
    }
}
