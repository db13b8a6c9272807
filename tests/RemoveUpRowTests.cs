/*
 * Checks the remove-top-row offer of hard rounds. Its button appears once a tap leaves elements in
 * the top row, and a pacman then clears that row for gold or after a rewarded video. The button
 * can also pulse. RoundWithTheTopRowTaken builds the shared start: a hard corner tap that leaves
 * 1s in columns 2 and 3 of the top row.
 */
using UnityEngine;
using Xunit;

public class RemoveUpRowTests
{
    /// <summary>A hard round whose first tap leaves elements in the top row.</summary>
    static void RoundWithTheTopRowTaken()
    {
        Play.HardRound();
        Play.Tap(0, 0);
        Assert.Equal("..11/1.11/1111/2111", Play.Field());
        Assert.True(Commands.OnScreen("Btn_RemoveUpRow"));
    }

    [Fact]
    public void ThePacmanClearsTheTopRowForGoldAndPlayResumesWhenItHasFinished()
    {
        Play.Launch(("Gold", 60), ("OpenSkins", GameScene.TotalSkins));
        RoundWithTheTopRowTaken();
        tk2dSprite topLine = Play.Get<tk2dSprite>("TopLine");
        // While the top row is taken the TopLine sprite is faded; it is opaque again once the
        // pacman has cleared the row.
        Assert.True(topLine.color.a < 1f);

        // The menu's background closes it unpaid: the alert and the remove button come back.
        Play.Do("press Btn_RemoveUpRow", "wait 1", "press Background", "wait 1");
        Assert.False(Commands.OnScreen("RemoveUpRowMenu"));
        Assert.True(Commands.OnScreen("Btn_RemoveUpRow"));
        Play.Do("press Btn_RemoveUpRow", "wait 1");
        Assert.True(Commands.OnScreen("Btn_RemoveForGold") && Commands.OnScreen("Btn_Video_Right"));
        Assert.False(Commands.OnScreen("Btn_Video_Center"));
        // 60 gold is enough for the gold button, and paying leaves 11. Play stays paused while the
        // pacman runs, and it has resumed 2 s later.
        Play.Do("press Btn_RemoveForGold", "wait 1.5");
        Assert.Equal(11, Play.Pref("Gold"));
        Assert.False(FieldGenerator.play);
        Play.Do("wait 2");
        Assert.Equal("..../1.11/1111/2111", Play.Field());
        Assert.Equal(new Vector3(1000, 1000, 1000), GameObject.Find("Pacman").transform.localPosition);
        Assert.True(FieldGenerator.play);
        Assert.Equal(1f, topLine.color.a);
        Assert.Contains("sound: stopped clip 15", Play.Records());
    }

    [Fact]
    public void AVideoRemovesTheRowOnceARoundAndANewRoundAllowsItAgain()
    {
        Play.Launch();
        RoundWithTheTopRowTaken();
        Play.Do("press Btn_RemoveUpRow", "wait 1");
        // Without gold only the centred video button is offered.
        Assert.False(Commands.OnScreen("Btn_RemoveForGold"));
        Play.Do("press Btn_Video_Center", "wait 3.5");
        Assert.Contains("ad: rewarded video shown", Play.Records());
        Assert.Equal("..../1.11/1111/2111", Play.Field());

        // The refill puts a 1 back in the top row, yet the button stays hidden, since one removal
        // is allowed per round.
        Play.Tap(1, 1);
        Assert.Contains('1', Play.Field().Split('/')[0]);
        Assert.False(Commands.OnScreen("Btn_RemoveUpRow"));

        Play.Exit();
        Play.Round();
        Play.Tap(0, 0);
        Assert.True(Commands.OnScreen("Btn_RemoveUpRow"));
    }

    [Fact]
    public void TheRemoveButtonPulsesUntilItIsStopped()
    {
        Play.Launch();
        RoundWithTheTopRowTaken();
        TweenScale pulse = Play.Get<TweenScale>("Btn_RemoveUpRow");
        Play.Do("send GameMenu StartScaleRemoveUpRowButton", "wait 1.7");
        Assert.True(pulse.enabled);
        // Midway through, the pulse scale lies between 1.01 and 1.09; stopping disables the tween
        // and leaves the scale at 1.1.
        Assert.InRange(pulse.value.x, 1.01f, 1.09f);
        Play.Do("send GameMenu StopScaleRemoveUpRowButton", "wait 0.6");
        Assert.False(pulse.enabled);
        Assert.Equal(1.1f, pulse.value.x, 4);
    }
}
