// The host's commands, one a line, and the state it prints after each: the menu and game state,
// score, best, gold, skin, the field by element state, and what reached the stand-ins.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Commands
{
    public const string Usage = "commands: press NAME | tap ROW COLUMN | wait SECONDS | send OBJECT METHOD [ARG] | label TEXT | type NAME [TEXT]";

    /// <summary>Objects worth naming when they show.</summary>
    static readonly string[] Shown =
    {
        "Hint1", "Hint2", "Hint3", "Help_RedDot", "Help_Pacman", "Btn_RemoveUpRow", "Btn_PlayMini", "Btn_Exit",
        "Btn_RemoveForGold", "Btn_Video_Right", "Btn_Video_Center", "Btn_FastGameOver", "Caption_Gift", "Caption_Video", "Caption_NewSkin"
    };

    static readonly string[] Panels =
    {
        "MainMenu", "ScoreMenu", "GoldMenu", "SettingMenu", "HowtoMenu", "AboutMenu", "EarnGoldMenu", "SkinMenu", "GameMenu", "RemoveUpRowMenu", "DebugMenu"
    };

    /// <summary>Active, not tweened down to nothing, and under no panel parked off screen (y 30 or more).</summary>
    public static bool OnScreen(string name)
    {
        GameObject go = GameObject.Find(name);
        tk2dSprite sprite = go != null ? go.GetComponent<tk2dSprite>() : null;
        if (go == null || (sprite != null && sprite.scale.x == 0f))
        {
            return false;
        }
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            if (t.localPosition.y >= 30f || t.localScale.x == 0f)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>Runs one command; returns an error line, or null when it ran.</summary>
    public static string Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return null;
        }
        try
        {
            switch (words[0])
            {
                case "press":
                    return Press(words[1]);
                case "tap":
                    return Tap(int.Parse(words[1]), int.Parse(words[2]));
                case "wait":
                    Host.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                    return null;
                case "send":
                    return Send(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
                case "label":
                    return Label(string.Join(" ", words.Skip(1)));
                case "type":
                    return Type(words[1], string.Join(" ", words.Skip(2)));
                default:
                    return "error: unknown command '" + words[0] + "'; " + Usage;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is OverflowException)
        {
            return "error: '" + line.Trim() + "' is not a command; " + Usage;
        }
    }

    /// <summary>The lock screen's collider covers the screen: presses and taps go nowhere.</summary>
    static bool Locked()
    {
        GameObject collider = GameObject.Find("LockCollider");
        return collider != null && collider.transform.localPosition == Vector3.zero;
    }

    static string Press(string name)
    {
        GameObject button = GameObject.Find(name);
        tk2dUIItem item = OnScreen(name) ? button.GetComponent<tk2dUIItem>() : null;
        if (item == null)
        {
            return "error: no button named '" + name + "' on screen";
        }
        if (Locked())
        {
            return "locked: the press went nowhere";
        }
        item.SimulateClick();
        return null;
    }

    static string Tap(int row, int column)
    {
        FieldElement[,] field = FieldGenerator.Instance.fieldElements;
        if (field == null || row < 0 || column < 0 || row >= field.GetLength(0) || column >= field.GetLength(1) || field[row, column] == null)
        {
            return string.Format("error: no element at {0} {1}", row, column);
        }
        if (Locked())
        {
            return "locked: the tap went nowhere";
        }
        field[row, column].GetComponent<tk2dUIItem>().SimulateClick();
        return null;
    }

    /// <summary>Types the text into a text input on screen; no text clears it.</summary>
    static string Type(string name, string text)
    {
        GameObject input = GameObject.Find(name);
        tk2dUITextInput textInput = OnScreen(name) ? input.GetComponent<tk2dUITextInput>() : null;
        if (textInput == null)
        {
            return "error: no text input named '" + name + "' on screen";
        }
        if (Locked())
        {
            return "locked: the typing went nowhere";
        }
        textInput.Text = text;
        return null;
    }

    static string Send(string objectName, string method, string argument)
    {
        GameObject target = GameObject.Find(objectName);
        if (target == null)
        {
            return "error: no object named '" + objectName + "'";
        }
        target.SendMessage(method, Parse(argument), SendMessageOptions.RequireReceiver);
        return null;
    }

    static object Parse(string argument)
    {
        int whole;
        float number;
        bool flag;
        if (argument == null)
        {
            return null;
        }
        if (bool.TryParse(argument, out flag))
        {
            return flag;
        }
        if (int.TryParse(argument, NumberStyles.Integer, CultureInfo.InvariantCulture, out whole))
        {
            return whole;
        }
        if (float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
        {
            return number;
        }
        return argument;
    }

    static string Label(string text)
    {
        if (Host.PressLabel(text) || MobileNativeMessage.Press(text))
        {
            return null;
        }
        return "error: no button labelled '" + text + "'";
    }

    /// <summary>The state after a command, and the stand-ins' records since the last print.</summary>
    public static string State()
    {
        var text = new StringBuilder();
        GUIController gui = GUIController.Instance;
        int mode = EncryptedPlayerPrefs.GetInt("GameMode");
        text.AppendFormat(CultureInfo.InvariantCulture, "[t={0:F2}s] menu {1}, state {2}, mode {3} | score {4} | best {5} | gold {6} | skin {7} ({8}/{9})\n",
            Time.time, gui.CurrentMenu, gui.GameState, mode == 0 ? "easy" : "hard", gui.Score,
            EncryptedPlayerPrefs.GetInt(mode == 0 ? "BestScoreEasy" : "BestScoreHard"), EncryptedPlayerPrefs.GetInt("Gold"),
            EncryptedPlayerPrefs.GetInt("CurrentSkin"), EncryptedPlayerPrefs.GetInt("OpenSkins"), EncryptedPlayerPrefs.GetInt("TotalSkins"));
        text.AppendFormat("on screen: {0} | shown: {1}\n", string.Join(", ", Panels.Where(OnScreen)),
            string.Join(", ", new[] { "Btn_Play", "Btn_Gift", "Btn_Big_Video", "Btn_NewSkin" }.Concat(Shown).Where(OnScreen)));
        FieldElement[,] field = FieldGenerator.Instance.fieldElements;
        if (field != null && field.Cast<FieldElement>().Any(e => e != null))
        {
            text.Append("field (top row first, element states 1 Grey .. 7 Red):\n");
            for (int row = field.GetLength(0) - 1; row >= 0; row--)
            {
                text.Append("  ");
                for (int column = 0; column < field.GetLength(1); column++)
                {
                    text.Append(field[row, column] == null ? ". " : (int)field[row, column].State + " ");
                }
                text.Append('\n');
            }
        }
        foreach (string record in Host.TakeRecords())
        {
            text.Append("  > ").Append(record).Append('\n');
        }
        return text.ToString().TrimEnd('\n');
    }
}
