/*
 * Checks the parts of the game that face the device. These are the calls to the push and
 * cross-promotion SDK, recorded as Java calls on the main activity, the camera's view size and
 * screen anchors, texts and logo letters per system language, the input lock, and the timings of
 * button and field effects. Most cases begin with Play.Launch, given a system language or a pref
 * where they need one, and Host.Wait or "wait" commands move game time on. Screen is static and
 * shared, so a changed height is put back in a finally block.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class DeviceTests
{
    /// <summary>
    /// Prefix of every Java call on the activity, as it appears in the records.
    /// </summary>
    const string Activity = "java: com.example.zplayhtunitydemo.MainActivity.";

    [Fact]
    public void PushStartsAfterASecondAndCrossPromotionGoesToTheJavaSide()
    {
        // Starts the scene without Play.Launch: push init is still absent at 0.9 s and present by
        // 1.1 s, so it waits about a second.
        GameScene.Start();
        Host.Wait(0.9f);
        Assert.DoesNotContain(Activity + "AlvaraPushInit(currentActivity, AlvaraHT)", Play.Records());
        Host.Wait(0.2f);
        Assert.Contains(Activity + "AlvaraPushInit(currentActivity, AlvaraHT)", Play.Records());

        // The second argument of the show call is 2 here and 1 below, once the orientation is
        // LandscapeLeft.
        Play.Do("send AlvaraManager InitCrossPromo", "send AlvaraManager ShowRecommended");
        Assert.Equal(new[] { Activity + "AlvaraHTInit(currentActivity, 0, AlvaraHT)", Activity + "AlvaraHTShowRecommend(currentActivity, 2, AlvaraHT)" },
            Play.Records());
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        // Each event passed in is expected to record exactly one matching Java call, in the order
        // given.
        AlvaraHT.AlvaraHTEvent(AlvaraEvent.HTShowRecommend);
        AlvaraHT.AlvaraHTEvent(AlvaraEvent.HTGetRewards);
        AlvaraHT.AlvaraHTEvent(AlvaraEvent.HTGetTaskList);
        AlvaraHT.AlvaraHTEvent(AlvaraEvent.HTReportingTasks);
        Assert.Equal(new[]
        {
            Activity + "AlvaraHTShowRecommend(currentActivity, 1, AlvaraHT)", Activity + "AlvaraHTGetRewards(currentActivity, AlvaraHT)",
            Activity + "AlvaraHTGetTaskList(currentActivity, AlvaraHT)", Activity + "AlvaraHTReportingTasks(currentActivity, TasksId, AlvaraHT)"
        }, Play.Records());

        // Messages from the Java side: InitComplete logs its payload and then shows the
        // recommendation again, and the notifier callback is logged with its own prefix.
        Play.Do("send AlvaraHT InitComplete ready", "send AlvaraHT onNotifierCallBack opened");
        Assert.Equal(new[]
        {
            Activity + "showLog(ready)", Activity + "AlvaraHTShowRecommend(currentActivity, 1, AlvaraHT)", Activity + "showLog(notifiercallback=opened)"
        }, Play.Records());
    }

    [Fact]
    public void TheDemoButtonsCallThePushSdkAndItsEventsAnswer()
    {
        Play.Launch();
        // Drops the launch records so that only the button calls are compared.
        Play.Records();
        // Presses the demo buttons by their labels. "device init" is expected to record its init
        // followed by another show.
        Play.Do("label show pushplat", "label device init", "label get award", "label get TaskList", "label TaskList report");
        Assert.Equal(new[]
        {
            "push: show LANDSCAPE", "push: init YOUR_APP_ID chanel_123", "push: show LANDSCAPE", "push: get award", "push: get task list",
            "push: commit task eventID"
        }, Play.Records());
        // Commands.Run gives back text when it cannot carry a command out, as with the lock
        // message below, so a missing label must give some.
        Assert.NotNull(Commands.Run("label no such button"));
    }

    [Fact]
    public void TheCameraSizesTheViewAndTheAnchorsFollowItsCorners()
    {
        Play.Launch();
        // At the default height of 1280 the orthographic size is 6.4, and the world height of 12.8
        // is twice that. The anchors are placed from the resulting corners.
        Assert.Equal(6.4f, Camera.main.orthographicSize, 4);
        Assert.Equal(7.2f, MainCamera.Instance.WorldSize.x, 4);
        Assert.Equal(12.8f, MainCamera.Instance.WorldSize.y, 4);
        Assert.Equal(new Vector3(-2.8f, 5.6f, 0f), GameObject.Find("Btn_Settings").transform.localPosition);
        Assert.Equal(new Vector3(2.1f, 5.6f, 0f), GameObject.Find("Coin").transform.localPosition);
        Assert.Equal(new Vector3(0f, 5.4f, 0f), GameObject.Find("ScoreAnchor").transform.localPosition);

        // With a height of 1000, the default size mode keeps 6.4. Size mode 1 gives 5, the same
        // ratio to the height as 6.4 to 1280.
        Screen.height = 1000;
        try
        {
            MainCamera.Instance.Init();
            Assert.Equal(6.4f, Camera.main.orthographicSize, 4);
            // _sizeMode and its enum ESizeMode are private, so value 1 is set through reflection
            // before Init runs again.
            typeof(MainCamera).GetField("_sizeMode", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(MainCamera.Instance, System.Enum.ToObject(typeof(MainCamera).GetNestedType("ESizeMode", BindingFlags.NonPublic), 1));
            MainCamera.Instance.Init();
            Assert.Equal(5f, Camera.main.orthographicSize, 4);
        }
        finally
        {
            Screen.height = 1280;
        }
    }

    [Fact]
    public void TextsFollowTheDeviceLanguageWhereAFileExistsAndTheLogoTurnsChinese()
    {
        // Russian has a text file, so the button and the record counter take its texts.
        Play.Launch(SystemLanguage.Russian);
        Assert.Equal("Играть", GameObject.Find("Btn_Play").transform.GetChild(0).GetComponent<tk2dTextMesh>().text);
        Assert.Equal("Рекорд: 0", Play.Get<TextMesh>("Counter_Record").text);

        // German falls back to the English "Play".
        Play.Launch(SystemLanguage.German);
        Assert.Equal("Play", GameObject.Find("Btn_Play").transform.GetChild(0).GetComponent<tk2dTextMesh>().text);

        // Both Chinese languages keep the English texts but swap the logo letter sprites.
        // Traditional differs only in the third letter, and English sets no sprite name, so all
        // four are null.
        Play.Launch(SystemLanguage.ChineseSimplified);
        Assert.Equal("Play", GameObject.Find("Btn_Play").transform.GetChild(0).GetComponent<tk2dTextMesh>().text);
        Assert.Equal(new[] { "logoletterCh_Y", "logoletterCh_O", "logoletterCh_P", "logoletterCh_S" }, Letters());
        Play.Launch(SystemLanguage.ChineseTraditional);
        Assert.Equal("logoletterCh_P_T", Letters()[2]);
        Play.Launch(SystemLanguage.English);
        Assert.All(Letters(), Assert.Null);
    }

    static string[] Letters()
    {
        return Enumerable.Range(0, 4).Select(i => Play.Get<tk2dSprite>("Letter" + i).spriteName).ToArray();
    }

    [Fact]
    public void AfterEveryRoundALogoLetterTakesAnElementColour()
    {
        Play.Launch();
        Play.Rounds(1);
        // After a round, at least one of the four letters must carry a colour from GUIColorize's
        // element list.
        Assert.Contains(Enumerable.Range(0, 4).Select(i => Play.Get<tk2dSprite>("Letter" + i).color), c => GUIColorize.Instance.elements.Contains(c));
    }

    [Fact]
    public void APressLocksInputForItsDelayAndGameOverForOnePointEightSeconds()
    {
        Play.Launch();
        // A second press at 0.45 s is refused and one at 0.55 s goes through, so the lock ends
        // between the two. Two shown leaderboards count both accepted presses.
        Play.Do("press Btn_Leaderboard", "wait 0.45");
        Assert.Equal("locked: the press went nowhere", Commands.Run("press Btn_Leaderboard"));
        Play.Do("wait 0.1", "press Btn_Leaderboard", "wait 1");
        Assert.Equal(2, Play.Records().Count(r => r == "leaderboard: shown"));

        // The taps end the round. LockCollider still covers the screen at 1.3 s and is moved off
        // to (100, 100, 100) by 3.0 s.
        Play.HardRound(FieldElement.EState.Yellow);
        Play.Tap(0, 0);
        Play.Do("tap 1 0", "wait 1.3");
        Assert.Equal(Vector3.zero, GameObject.Find("LockCollider").transform.localPosition);
        Play.Do("wait 1.7");
        Assert.Equal(new Vector3(100, 100, 100), GameObject.Find("LockCollider").transform.localPosition);
    }

    [Fact]
    public void ButtonBlinkHidesShowsThenSendsAndTheEffectsRunTheirTimings()
    {
        Play.Launch();
        // The button is hidden at 0.1 s and back home at 0.2 s, while the menu changes only by 0.3
        // s, so the message comes after the blink.
        Vector3 home = GameObject.Find("Btn_Settings").transform.localPosition;
        Play.Do("press Btn_Settings", "wait 0.1");
        Assert.Equal(new Vector3(100, 100, 100), GameObject.Find("Btn_Settings").transform.localPosition);
        Play.Do("wait 0.1");
        Assert.Equal(home, GameObject.Find("Btn_Settings").transform.localPosition);
        Assert.Equal(GUIController.Menu.MainMenu, GUIController.Instance.CurrentMenu);
        Play.Do("wait 0.1");
        Assert.Equal(GUIController.Menu.Settings, GUIController.Instance.CurrentMenu);

        GUIController.Instance.ShowHelpMenu(0);
        tk2dSprite redDot = Play.Get<tk2dSprite>("RedDot");
        // Sampled every 0.2 s, the dot steps through flicker 1, 2, 0 and then 1 again, a
        // three-colour cycle.
        var colours = Enumerable.Range(0, 4).Select(i => { Host.Wait(0.2f); return redDot.color; }).ToArray();
        Assert.Equal(new[] { GUIColorize.Instance.flicker[1], GUIColorize.Instance.flicker[2], GUIColorize.Instance.flicker[0], GUIColorize.Instance.flicker[1] }, colours);

        Play.Do("press Btn_CloseSettings", "wait 1");
        Play.Round(FieldElement.EState.Green);
        // Two samples 0.1 s apart must differ, so the Frame renderer flickers after the tap, and
        // it is on again a second later. The unchanged field shows that this tap moves nothing.
        Play.SetField("..../..../3333/3333/3433");
        MeshRenderer frame = Play.Get<MeshRenderer>("Frame");
        Play.Do("tap 0 1", "wait 1");
        bool shown = frame.enabled;
        Play.Do("wait 0.1");
        Assert.NotEqual(shown, frame.enabled);
        Play.Do("wait 1");
        Assert.True(frame.enabled);
        Assert.Equal("..../..../3333/3333/3433", Play.Field());
    }
}
