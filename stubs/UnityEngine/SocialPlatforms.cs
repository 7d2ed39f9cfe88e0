// Stand-in for the Unity engine: the Social API (UnityEngine.Social, UnityEngine.SocialPlatforms)
// with Unity's local platform as the default one.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; set; } = new Local();
        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
        IUserProfile[] friends { get; }
    }

    public interface IAchievement
    {
        string id { get; set; }
        double percentCompleted { get; set; }
    }

    public interface IAchievementDescription
    {
        string id { get; set; }
        string title { get; }
    }

    /// <summary>
    /// Unity's local platform: signs in the machine's user and keeps what is reported.
    /// </summary>
    public class Local : ISocialPlatform
    {
        public class LocalUser : ILocalUser
        {
            public string userName { get; set; }
            public string id { get; set; }
            public bool authenticated { get; set; }
            public IUserProfile[] friends { get; set; } = new IUserProfile[0];

            public void Authenticate(Action<bool> callback)
            {
                userName = Environment.UserName;
                id = "0";
                authenticated = true;
                callback?.Invoke(true);
            }
        }

        public ILocalUser localUser { get; } = new LocalUser();
        /// <summary>
        /// Unity's Local platform has no such public lists. Here each reported score or progress
        /// value is appended in order, with repeats kept, so a caller can read back exactly what
        /// was reported.
        /// </summary>
        public List<KeyValuePair<string, long>> Scores = new List<KeyValuePair<string, long>>();
        public List<KeyValuePair<string, double>> Progress = new List<KeyValuePair<string, double>>();

        // 未登录时同 Unity：打印提示，不回调
        bool VerifyUser()
        {
            if (!localUser.authenticated)
            {
                Debug.Log("Must authenticate first");
            }
            return localUser.authenticated;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (VerifyUser())
            {
                Scores.Add(new KeyValuePair<string, long>(board, score));
                callback?.Invoke(true);
            }
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (VerifyUser())
            {
                Progress.Add(new KeyValuePair<string, double>(achievementID, progress));
                callback?.Invoke(true);
            }
        }

        public void ShowAchievementsUI() { Debug.Log("ShowAchievementsUI not implemented"); }
        public void ShowLeaderboardUI() { Debug.Log("ShowLeaderboardUI not implemented"); }
    }
}
