/*
 * Signs in to Unity's Social API and reports to it, ignoring every result, and skips reports when
 * not signed in. ReportAchievements pairs the two arrays by index and completes each achievement
 * whose meter threshold is met: 350 m reports the 100 m and 300 m ones.
 */
using UnityEngine;

public static class SocialUtility
{
    const string LeaderboardId = "leaderboard_best_meters";

    static readonly string[] AchievementIds = { "achievement_100m", "achievement_300m", "achievement_500m", "achievement_1000m" };
    /// <summary>
    /// Must match AchievementIds in length and order.
    /// </summary>
    static readonly int[] AchievementMeters = { 100, 300, 500, 1000 };

    public static void Auth()
    {
        Social.localUser.Authenticate(success => { });
    }

    public static void ReportScore(int score)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, LeaderboardId, success => { });
        }
    }

    public static void ReportAchievements(int meter)
    {
        if (!Social.localUser.authenticated)
        {
            return;
        }
        for (int i = 0; i < AchievementIds.Length; ++i)
        {
            if (meter >= AchievementMeters[i])
            {
                Social.ReportProgress(AchievementIds[i], 100.0, success => { });
            }
        }
    }
}
