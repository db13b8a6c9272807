/*
 * Plays rounds and checks the tap rules through the field string. A tap removes the tapped
 * element's same-state neighbours, diagonals included, and changes its state (Grey 1 to Yellow 2).
 * The columns then fall and every column gains one new element. A coloured element reaching the
 * top row ends the round and a Grey one does not; ending a round stores scores, unlocks and
 * counters.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
    [Fact]
    public void ATapMergesTheSameStateNeighboursFallsRefillsAndScores()
    {
        Play.Launch();
        Play.Round();
        Assert.Equal("..../..../1111/1111/1111", Play.Field());

        // Worked example: a tap at (0,1) removes its five Grey neighbours (0,0), (0,2), (1,0),
        // (1,1) and (1,2), and the tapped one becomes 2. Each column then gains one, so column
        // heights 3,3,3,3 become 2,3,2,4.
        Play.Tap(0, 1);
        Assert.Equal("..../...1/.1.1/1111/1211", Play.Field());
        Assert.Equal(1, GUIController.Instance.Score);
        Assert.Equal(1, Play.Pref("Gold"));
        Assert.Equal(1, Play.Pref("BestScoreEasy"));

        Play.Tap(0, 3);
        Assert.Equal(2, Play.Pref("BestScoreEasy"));
        Assert.Single(Play.Records(), r => r == "sound: clip 17 at volume 1");

        // The 2 at the bottom has no neighbour of its state: the frame blinks, nothing else changes.
        string field = Play.Field();
        Play.Tap(0, 1);
        Assert.Equal(field, Play.Field());
        Assert.Equal(2, GUIController.Instance.Score);
    }

    [Fact]
    public void EveryElementAnswersATapAfterRefillsOverAFullColumn()
    {
        Play.Launch();
        Play.Round();
        foreach (string tap in new[] { "2 3", "3 0", "3 0", "3 0", "4 3" })
        {
            Play.Do("tap " + tap, "wait 3");
        }
        Assert.Equal("11.1/1112/3111/1112/1111", Play.Field());

        // The Grey at the top merges its Grey neighbour and turns Yellow there: the round ends.
        Play.Tap(4, 3);
        Play.Do("wait 1");
        Assert.Equal(GUIController.EGameState.Menu, GUIController.Instance.GameState);
        Assert.Null(Object.FindObjectOfType<FieldElement>());
    }

    [Fact]
    public void ARedElementClearsEveryNeighbourAndItself()
    {
        Play.Launch();
        Play.Round(FieldElement.EState.Red);
        // A Red tap at (1,1) clears all nine cells around and including it. Columns 0 to 2 are
        // left with just their one new element, while column 3 keeps three and gains one.
        Play.Tap(1, 1);
        Assert.Equal("..../...7/...7/...7/7777", Play.Field());
    }

    [Fact]
    public void AColouredElementInTheTopRowEndsTheRoundAndTheMenusComeBack()
    {
        Play.Launch();
        Play.HardRound(FieldElement.EState.Yellow);
        Play.Tap(0, 0);
        Assert.Equal("..22/2.22/2222/3222", Play.Field());
        // Records is read here to take what earlier steps recorded, so the checks below see only
        // what the losing tap records.
        Play.Records();

        // The round is still on 1.5 s after the tap and over 1.5 s later, with every field cell
        // emptied.
        Play.Do("tap 1 0", "wait 1.5");
        Assert.Equal(GUIController.EGameState.Game, GUIController.Instance.GameState);
        Play.Do("wait 1.5");
        Assert.Equal(GUIController.EGameState.Menu, GUIController.Instance.GameState);
        Assert.Equal(GUIController.Menu.MainMenu, GUIController.Instance.CurrentMenu);
        Assert.True(FieldGenerator.Instance.fieldElements.Cast<FieldElement>().All(e => e == null));
        Assert.Equal(1, Play.Pref("PacmanHelp"));
        Assert.Equal(1, Play.Pref("RateGameCount"));
        Assert.Contains("score: 1 to " + GPGSIds.leaderboard_leaderboard__hard, Play.Records());
        Assert.Equal(Vector3.zero, GameObject.Find("MainMenu").transform.localPosition);
    }

    [Fact]
    public void TheSettingsExitButtonEndsTheRoundTheSameWay()
    {
        Play.Launch();
        Play.Rounds(1);
        Assert.Equal(GUIController.Menu.MainMenu, GUIController.Instance.CurrentMenu);
        Assert.Equal(1, Play.Pref("HardModeEnable"));
        Assert.Equal(1, Play.Pref("PacmanHelp"));
        Assert.False(Commands.OnScreen("SettingMenu"));
    }

    [Fact]
    public void ACornerTapTakesThreeNeighboursAndEachColumnWithRoomGetsOneNewElement()
    {
        Play.Launch();
        Play.Round();
        // A corner has three neighbours: (0,1), (1,0) and (1,1). Once each column gains one,
        // heights 3,3,3,3 become 3,2,4,4.
        Play.Tap(0, 0);
        Assert.Equal("..../..11/1.11/1111/2111", Play.Field());
    }

    [Fact]
    public void AGreyElementInTheTopRowDoesNotEndTheRound()
    {
        Play.Launch();
        Play.HardRound();
        Play.Tap(0, 0);
        Assert.Equal("..11/1.11/1111/2111", Play.Field());
        // Grey elements already stand in the top row, and another tap keeps the round going and
        // scores.
        Play.Tap(1, 0);
        Assert.Equal(GUIController.EGameState.Game, GUIController.Instance.GameState);
        Assert.Equal(2, GUIController.Instance.Score);
    }

    [Fact]
    public void TheRecordIsSavedUnderTheModesOwnKey()
    {
        Play.Launch(("BestScoreEasy", 5));
        Play.HardRound();
        Play.Tap(0, 0);
        Assert.Equal(1, Play.Pref("BestScoreHard"));
        Assert.Equal(5, Play.Pref("BestScoreEasy"));
    }

    [Fact]
    public void TheFifthFinishedGameAsksForARatingWhoseButtonOpensTheStore()
    {
        Play.Launch();
        // Four finished games record no rating alert and the fifth does; pressing its Rate label
        // records only the store link.
        Play.Rounds(4);
        Assert.DoesNotContain(Play.Records(), r => r.StartsWith("alert: Enjoying"));
        Play.Rounds(1);
        Assert.Contains("alert: Enjoying the game?: Would you rate it in the store? [Rate]", Play.Records());
        Play.Do("label Rate");
        Assert.Equal(new[] { "url: " + URLS.Instance.GOOGLE_PLAY }, Play.Records());
    }
}
