/*
 * Static calls on the Play Games platform instance: report a leaderboard score, unlock an
 * achievement, or open the achievements or leaderboards screen. The result callbacks are empty, so
 * success is not checked.
 */
using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Play Games calls: leaderboard scores, achievements and their screens.
/// </summary>
public class PlayGamesScript : MonoBehaviour {

    public static void AddScoreToLeaderboard(string leaderboardId, long score)
    {
        PlayGamesPlatform.Instance.ReportScore(score, leaderboardId, success => { });
    }

    public static void UnlockAchievement(string id)
    {
        PlayGamesPlatform.Instance.UnlockAchievement(id, success => { });
    }

    public static void ShowAchievementsUI()
    {
        PlayGamesPlatform.Instance.ShowAchievementsUI();
    }

    public static void ShowLeaderboardsUI()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI();
    }
}
