// Stand-in for Google Play Games' PlayGamesPlatform (GooglePlayGames): Unity's Social platform over the
// local sign-in stand-in; reported scores and progress are kept in memory and shown on the console.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static PlayGamesPlatform Instance = new PlayGamesPlatform();

        PlayGamesLocalUser user = new PlayGamesLocalUser();
        Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();
        Dictionary<string, double> progress = new Dictionary<string, double>();

        public ILocalUser localUser { get { return user; } }

        public static void Activate()
        {
            Social.Active = Instance;
        }

        public void SignOut()
        {
            user.authenticated = false;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated)
            {
                if (!scores.ContainsKey(board)) scores[board] = new List<long>();
                scores[board].Add(score);
            }
            callback?.Invoke(user.authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (user.authenticated)
            {
                this.progress[achievementID] = progress;
            }
            callback?.Invoke(user.authenticated);
        }

        public void ShowAchievementsUI()
        {
            foreach (KeyValuePair<string, double> pair in progress)
            {
                Debug.Log("Achievement " + pair.Key + ": " + pair.Value);
            }
        }

        public void ShowLeaderboardUI()
        {
            foreach (string board in scores.Keys)
            {
                ShowLeaderboardUI(board);
            }
        }

        /// <summary>
        /// Logs the scores kept for the board, or an empty list for an id never reported to, where
        /// Play Games opens its leaderboard screen.
        /// </summary>
        public void ShowLeaderboardUI(string leaderboardId)
        {
            List<long> boardScores;
            scores.TryGetValue(leaderboardId, out boardScores);
            Debug.Log("Leaderboard " + leaderboardId + ": " + string.Join(", ", boardScores ?? new List<long>()));
        }
    }
}
