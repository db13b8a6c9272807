// Stand-in for the EncryptedPlayerPrefs plug-in: the same calls, stored through PlayerPrefs.
using UnityEngine;

public static class EncryptedPlayerPrefs
{
    public static int GetInt(string key) { return PlayerPrefs.GetInt(key, 0); }
    public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(key, defaultValue); }
    public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
}
