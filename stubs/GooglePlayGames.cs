// Stand-in for Play Games sign-in (GooglePlayGames): no service is reached. Signing in succeeds
// here; scores, achievements and the screens are printed with what they were given.
using System;
using UnityEngine;

namespace GooglePlayGames
{
    public class LocalUser
    {
        public bool authenticated;
    }

    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public LocalUser localUser = new LocalUser();

        /// <summary>
        /// Sets the user signed in and answers true at once, silent or not; the real platform
        /// contacts Play Games and can answer false.
        /// </summary>
        public void Authenticate(Action<bool> callback, bool silent)
        {
            localUser.authenticated = true;
            Engine.Print("play games: signed in" + (silent ? " silently" : ""));
            callback(true);
        }

        public void SignOut()
        {
            localUser.authenticated = false;
            Engine.Print("play games: signed out");
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Engine.Print("play games: score " + score + " to " + board);
            callback(true);
        }

        public void UnlockAchievement(string achievementID, Action<bool> callback)
        {
            Engine.Print("play games: achievement " + achievementID + " unlocked");
            callback(true);
        }

        public void ShowAchievementsUI()
        {
            Engine.Print("play games: achievements screen");
        }

        public void ShowLeaderboardUI()
        {
            Engine.Print("play games: leaderboards screen");
        }
    }
}
