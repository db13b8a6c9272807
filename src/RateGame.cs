using SmartLocalization;
using UnityEngine;

/// <summary>
/// Counts finished games and, once the count reaches GamesBeforeAsk, asks the player to rate the
/// game; the alert's button opens the store page.
/// </summary>
public static class RateGame
{
    private const int GamesBeforeAsk = 5;

    public static void GameOver()
    {
        int games = EncryptedPlayerPrefs.GetInt("RateGameCount") + 1;
        EncryptedPlayerPrefs.SetInt("RateGameCount", games);
        // Asked once: later games count on past the set number.
        if (games == GamesBeforeAsk)
        {
            var message = new MobileNativeMessage(LanguageManager.Instance.GetTextValue("RATE_GAME_CAPTION"),
                LanguageManager.Instance.GetTextValue("RATE_GAME_MESSAGE"), LanguageManager.Instance.GetTextValue("RATE_GAME_OK"));
            message.OnComplete += () => Application.OpenURL(MonoSingleton<URLS>.Instance.GOOGLE_PLAY);
        }
    }
}
