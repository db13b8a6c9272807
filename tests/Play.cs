using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Plays the game through the host's scene and commands, as a player would.
/// </summary>
static class Play
{
    public static void Launch(SystemLanguage language = SystemLanguage.English)
    {
        GameScene.Start(language);
        Host.Wait(1.5f);
    }

    /// <summary>Launches with these values stored, as a device that has played before.</summary>
    public static void Launch(params (string key, int value)[] stored)
    {
        Launch();
        foreach (var (key, value) in stored)
        {
            EncryptedPlayerPrefs.SetInt(key, value);
        }
        Relaunch();
    }

    /// <summary>Launches again on the same device: the stored prefs stay.</summary>
    public static void Relaunch()
    {
        SceneManager.LoadScene(0);
        Host.Wait(1.5f);
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Assert.Null(Commands.Run(command));
        }
    }

    /// <summary>
    /// A normal round (the tutorial already played), with the field built; started with the mini
    /// play button where an offer has taken the big one's place.
    /// </summary>
    public static void Round(FieldElement.EState startingState = FieldElement.EState.Grey)
    {
        EncryptedPlayerPrefs.SetInt("TutorialGame", 1);
        FieldGenerator.Instance.StartingState = startingState;
        Do(Commands.OnScreen("Btn_Play") ? "press Btn_Play" : "press Btn_PlayMini", "wait 3.5");
    }

    /// <summary>A normal round in hard mode, unlocked as a finished game unlocks it.</summary>
    public static void HardRound(FieldElement.EState startingState = FieldElement.EState.Grey)
    {
        EncryptedPlayerPrefs.SetInt("HardModeEnable", 1);
        Do("press Btn_Hard", "wait 1");
        Round(startingState);
    }

    /// <summary>Ends the round through the settings' exit button and waits for the menus.</summary>
    public static void Exit()
    {
        Do("press Btn_Settings", "wait 1", "press Btn_Exit", "wait 2");
    }

    /// <summary>Plays rounds, each ended through the settings' exit button.</summary>
    public static void Rounds(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Round();
            Exit();
        }
    }

    /// <summary>Taps and waits for the merge, the fall and the refill.</summary>
    public static void Tap(int row, int column)
    {
        Do(string.Format("tap {0} {1}", row, column), "wait 3");
    }

    public static int Pref(string key)
    {
        return EncryptedPlayerPrefs.GetInt(key);
    }

    public static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static string Text(string name)
    {
        return Get<tk2dTextMesh>(name).text;
    }

    public static string[] Records()
    {
        return Host.TakeRecords();
    }

    /// <summary>The field by element state, top row first, rows split by '/', '.' for empty.</summary>
    public static string Field()
    {
        FieldElement[,] field = FieldGenerator.Instance.fieldElements;
        return string.Join("/", Enumerable.Range(0, field.GetLength(0)).Reverse().Select(row =>
            string.Concat(Enumerable.Range(0, field.GetLength(1)).Select(column =>
                field[row, column] == null ? "." : ((int)field[row, column].State).ToString()))));
    }

    /// <summary>Sets the states of the field's elements, top row first, as Field() reads them.</summary>
    public static void SetField(string rows)
    {
        FieldElement[,] field = FieldGenerator.Instance.fieldElements;
        string[] lines = rows.Split('/');
        for (int i = 0; i < lines.Length; i++)
        {
            for (int column = 0; column < lines[i].Length; column++)
            {
                FieldElement element = field[lines.Length - 1 - i, column];
                if (lines[i][column] == '.')
                {
                    Assert.Null(element);
                }
                else
                {
                    element.State = (FieldElement.EState)(lines[i][column] - '0');
                }
            }
        }
    }
}
