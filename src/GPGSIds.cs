// This file is AUTO-GENERATED.  Do not modify.
// Generated from https://github.com/playgameservices/play-games-plugin-for-unity/blob/master/generator/templates/GPGSIds.cs

public static class GPGSIds {
    /// <summary>
    /// Const strings are copied into calling code at compile time, so a changed ID takes effect
    /// only after callers are rebuilt.
    /// </summary>
    public const string achievement_ac2 = "CgkI6tPG1Y8FEAIQBA";
    public const string achievement_ac3 = "CgkI6tPG1Y8FEAIQBQ";
    public const string achievement_ac4 = "CgkI6tPG1Y8FEAIQBg";
    /// <summary>
    /// Leaderboard and achievement IDs share this class, and only the name prefix tells them apart.
    /// </summary>
    public const string leaderboard_leaderboard__easy = "CgkI6tPG1Y8FEAIQAQ";
    public const string leaderboard_leaderboard__hard = "CgkI6tPG1Y8FEAIQBw";
    public const string achievement_yops = "CgkI6tPG1Y8FEAIQAg";
    public const string achievement_ac1 = "CgkI6tPG1Y8FEAIQAw";
}
