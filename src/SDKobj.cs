/*
 * Keeps one pending video request on a persistent object. PlayVideoAds stores the caller and its
 * tag, then the ad components call the public methods here as loads, fills and plays happen. Admob
 * is used when it has reported a video ready and still has it loaded. Otherwise Facebook's top
 * group is asked, then Admob again, then Facebook's low group, and the caller hears 1 only when
 * the low group also has no fill.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;

/// <summary>
/// Hub between the game and its SDKs: routes rewarded video between Admob (network 2) and Facebook
/// (network 1), answers the caller with 1 failed, 2 rewarded, 3 closed early, and forwards scores to GameCenter.
/// </summary>
public class SDKobj : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; other components reach the hub through it.
    /// </summary>
    public static SDKobj instance;

    //等待视频结果的调用者
    private Action<int, string> videoCallback;
    /// <summary>
    /// Handed back unchanged with the result, so the caller can tell which request was answered.
    /// </summary>
    private string videoTag;

    private bool bAdmobVideoReady = false;
    private bool bInterstitialReady = false;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        GameCenter.instance.Init();
        GameCenter.instance.Authenticating();
    }

    #region Video

    public void PlayVideoAds(string tag, Action<int, string> callback)
    {
        videoTag = tag;
        // A new request replaces any pending callback, and the earlier caller then never hears
        // back.
        videoCallback = callback;
        if (AdmobVideoLoaded())
        {
            ShowAdmobVideo();
        }
        else
        {
            UFacebookAds.instance.PlayVideoAds();
        }
    }

    //Admob的视频到期后重新加载无填充时不再可播
    bool AdmobVideoLoaded()
    {
        // Both must hold: this class's flag, set by AdVideoAdsReady and cleared on show, and the
        // SDK's own loaded state.
        return bAdmobVideoReady && RewardBasedVideoAd.Instance.IsLoaded();
    }

    void ShowAdmobVideo()
    {
        // Cleared before showing, so a later request does not try Admob again until the next ready
        // report.
        bAdmobVideoReady = false;
        UAdmobAds.instance.ShowVideoAds();
    }

    /// <summary>
    /// Any ready report sets the flag, whatever index and network it carries.
    /// </summary>
    public void AdVideoAdsReady(int index, int network)
    {
        bAdmobVideoReady = true;
    }

    //Facebook视频已加载
    public void ShowVideoAds(int network)
    {
        UFacebookAds.instance.ShowRewardedVideo();
    }

    //Facebook前一组无填充
    public void FBNoTopVideoAds()
    {
        if (AdmobVideoLoaded())
        {
            ShowAdmobVideo();
        }
        else
        {
            UFacebookAds.instance.GoRequestLowVideoAds();
        }
    }

    public void FBNoLowVideoAds()
    {
        VideoResult(1);
    }

    public void ShowVideoSuccess(int network)
    {
        // The view count is stored before the caller is told of the reward.
        DataManger.UpdateADSTotalCount();
        VideoResult(2);
    }

    public void StopVideoAds(int network)
    {
        VideoResult(3);
    }

    void VideoResult(int code)
    {
        if (videoCallback != null)
        {
            // The callback is copied and cleared before it runs, so it can start a new request
            // with PlayVideoAds without that request being wiped.
            Action<int, string> callback = videoCallback;
            videoCallback = null;
            callback(code, videoTag);
        }
    }

    public void AdInterstitalReady(int index, int network)
    {
        bInterstitialReady = true;
    }

    #endregion

    #region Analytics

    public void LogEvent(string eventName, Dictionary<string, string> eventParams)
    {
        string text = "LogEvent " + eventName;
        // Builds a line such as "LogEvent name key=value key=value"; eventParams must not be null.
        foreach (KeyValuePair<string, string> pair in eventParams)
        {
            text += " " + pair.Key + "=" + pair.Value;
        }
        Debug.Log(text);
    }

    public void StartLevel(string levelName)
    {
        Debug.Log("StartLevel " + levelName);
    }

    public void FailLevel(string levelName)
    {
        Debug.Log("FailLevel " + levelName);
    }

    public void FinishLevel(string levelName)
    {
        Debug.Log("FinishLevel " + levelName);
    }

    #endregion

    #region GameCenter

    public void PostScore(int score)
    {
        GameCenter.instance.PostScore(score, SDKContent.Leaderboard_Id);
    }

    public void ShowLeaderboard()
    {
        GameCenter.instance.ShowLeaderboard(SDKContent.Leaderboard_Id);
    }

    #endregion
}
