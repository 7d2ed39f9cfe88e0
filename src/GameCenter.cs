/*
 * Wraps Unity's Social API on the Google Play Games platform as one shared instance: sign-in,
 * sign-out, score and achievement reporting, and the leaderboard and achievement screens. Init
 * must run first, because it makes PlayGamesPlatform the active Social platform that the other
 * calls go through. Each reporting or UI call checks Social.localUser.authenticated and does
 * nothing if the player is not signed in. Results come back through callbacks that only log the
 * success flag.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;


public class GameCenter
{
    public delegate void GPDelegate(bool success, string uname);


    /// <summary>
    /// Created by the static initializer; the private constructor stops other code from making a
    /// second instance.
    /// </summary>
    public static GameCenter instance = new GameCenter();
    private static System.Action<bool> tx;
    private static GPDelegate authenticatingCallback = null;
    GameCenter()
    {

    }


    public void Init()
    {
        PlayGamesPlatform.Activate();
    }


    public bool Authenticated()
    {
        return Social.localUser.authenticated;
    }


    /// <summary>
    /// If the player is already signed in, this returns at once and cb is never called. Otherwise
    /// cb gets the success flag and the user name read at the moment the callback runs, which may
    /// be empty on failure.
    /// </summary>
    public void Authenticating(GPDelegate cb = null)
    {
        if (!Authenticated())
        {
            authenticatingCallback = cb;
            Social.localUser.Authenticate(success =>
            {
                if (success)
                {
                    Debug.Log("Authentication success : " + Social.localUser.userName);
                }
                else
                {
                    Debug.Log("Authentication failed");
                }
                if (cb != null)
                {
                    cb(success, Social.localUser.userName);
                }
            });
        }
    }

    /// <summary>
    /// The cast succeeds only once Init has made PlayGamesPlatform the active Social platform.
    /// </summary>
    public void SignOut()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
    }

    /// <summary>
    /// Unlike ReportScore, this takes an int score and logs a warning instead of skipping silently
    /// when the player is not signed in.
    /// </summary>
    public void PostScore(int scores, string lbid)
    {
        if (!Authenticated())
        {
            Debug.LogWarning("没有登录");
            return;
        }
        Social.ReportScore(scores, lbid, success =>
        {
            Debug.Log("post score : " + success);
        });
    }

    /// <summary>
    /// With the default empty id, the empty string is passed straight to the Play Games leaderboard
    /// UI call.
    /// </summary>
    public void ShowLeaderboard(string lbid = "")
    {
        if (!Authenticated())
        {
            Debug.LogWarning("没有登录");
            return;
        }
        PlayGamesPlatform.Instance.ShowLeaderboardUI(lbid);
    }



    /// <summary>
    /// Logs the success flag and then each entry of Social.localUser.friends.
    /// </summary>
    void HandleFriendsLoaded(bool success)
    {
        Debug.Log("*** HandleFriendsLoaded: success = " + success);
        foreach (IUserProfile user in Social.localUser.friends)
        {
            Debug.Log("* friend = " + user.ToString());
        }
    }

    void
    HandleAchievementsLoaded(IAchievement[] achievements)
    {
        Debug.Log("* HandleAchievementsLoaded");
        foreach (IAchievement achievement in achievements)
        {
            Debug.Log("* achievement = " + achievement.ToString());
        }
    }

    void
    HandleAchievementDescriptionsLoaded(IAchievementDescription[] achievementDescriptions)
    {
        Debug.Log("*** HandleAchievementDescriptionsLoaded");

        foreach (IAchievementDescription achievement in achievementDescriptions)
        {
            Debug.Log("* achievementDescription = " + achievement.ToString());
        }
    }


    /// <summary>
    /// 汇报进度
    /// </summary>
    /// <param name="achievementId">成就id</param>
    /// <param name="progress">要汇报的成就完成数</param>
    public void ReportProgress(string achievementId, double progress)
    {
        // Progress is passed to Social.ReportProgress unchanged; if the player is not signed in,
        // the call is dropped without any log.
        if (Social.localUser.authenticated)
        {
            Social.ReportProgress(achievementId, progress, HandleProgressReported);
        }
    }

    void HandleProgressReported(bool success)
    {
        Debug.Log("*** HandleProgressReported: success = " + success);
    }

    /// <summary>
    /// 展示成就
    /// </summary>
    public void ShowAchievements()
    {
        // Does nothing, and logs nothing, when the player is not signed in.
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
    }


    /// <summary>
    /// 汇报排行榜分数
    /// </summary>
    /// <param name="leaderboardId">排行榜Id</param>
    /// <param name="score">要汇报的分数</param>
    public void ReportScore(string leaderboardId, long score)
    {
        // Takes a long score in the opposite argument order to PostScore; the result only reaches
        // HandleScoreReported, which logs it.
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, leaderboardId, HandleScoreReported);
        }
    }

    public void HandleScoreReported(bool success)
    {
        Debug.Log("*** HandleScoreReported: success = " + success);
    }
}
