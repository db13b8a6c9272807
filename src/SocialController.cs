using UnityEngine;

/// <summary>
/// Sends scores to the leaderboard of each game mode and opens the leaderboard screen.
/// </summary>
public class SocialController : MonoSingleton<SocialController>
{
    /// <summary>
    /// Mode 0 reports to the easy board, any other mode to the hard one.
    /// </summary>
    public void SubmitScore(int score, int mode)
    {
        string board = mode == 0 ? GPGSIds.leaderboard_leaderboard__easy : GPGSIds.leaderboard_leaderboard__hard;
        Social.ReportScore(score, board, success => Debug.Log("[SubmitScore] " + board + " " + success));
    }

    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }
}
