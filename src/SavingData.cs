/// <summary>
/// Reads and writes the saved game values. It shares EncryptedPlayerPrefs' store, so a key written
/// here reads the same there.
/// </summary>
public static class SavingData
{
    public static int GetData(string key)
    {
        return EncryptedPlayerPrefs.GetInt(key);
    }

    public static int GetData(string key, int defaultValue)
    {
        return EncryptedPlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetData(string key, int value)
    {
        EncryptedPlayerPrefs.SetInt(key, value);
    }
}
