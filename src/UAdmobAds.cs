/*
 * Keeps one AdMob rewarded video loaded by trying the configured ad unit ids one at a time, and
 * reports load, show and close results to SDKobj. Start calls Init, which wires the SDK events.
 * The SDK handlers only queue work, and Update both drives loading through LoadVideoAdsRule and
 * drains that queue on the main thread. VideoLoadIndex, LastVideoAdsIndex, bVideoLoad and
 * LoadNextVideoInterval are the shared state: a failure advances the index, a load starts a
 * refresh countdown, and a close resets everything so loading begins again at the first unit.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using System.Collections.Generic;
using System;

public class UAdmobAds : MonoBehaviour
{

    /// <summary>
    /// Set in Start to this component, so other code can reach it statically.
    /// </summary>
    public static UAdmobAds instance;

    private RewardBasedVideoAd rewardBasedVideo;

	//一次请求时间
    public float RequestVideoAdsTimes = NoneTime;

    //一次完整的组合过程
    public float GroupLoadTimes = 6;

    //2次组合之间的时间
    private float LoadNextVideoInterval = NoneTime;
    /// <summary>
    /// Index last requested; -1 makes the next LoadVideoAdsRule pass request VideoLoadIndex.
    /// </summary>
    private int LastVideoAdsIndex = -1;

    /// <summary>
    /// Idle marker: the countdown only acts on values above 0 or equal to 0, so -1000 matches
    /// neither branch and nothing happens.
    /// </summary>
    private static float NoneTime = -1000f;
    private bool bVideoLoad = false;

    private int VideoLoadIndex = 0;

	private bool bInit = false;
	private bool bShowSuccess = false;

    /// <summary>
    /// Load, failure and close handling is queued here and drained in Update, so it runs on Unity's
    /// main thread. The SDK's thread and Update take turns on it under a lock.
    /// </summary>
    private Queue<Action> callbackQueue = new Queue<Action>();

	void Start () {
        instance = this;
		Init ();
	}

	private void Init()
	{
		MobileAds.Initialize (SDKContent.Admob_Appid); 

		rewardBasedVideo = RewardBasedVideoAd.Instance;

		rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
		rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
			
		bInit = true;

    }

    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder()
            .AddTestDevice (AdRequest.TestDeviceSimulator)
			.AddTestDevice(string.Empty).Build();
    }

    void LoadVideoAdsRule()
    {
        // While nothing is loaded, each index is requested once until its load fails.
        // LastVideoAdsIndex keeps the same index from being re-requested every frame.
        if (!bVideoLoad)
        {
            if(LastVideoAdsIndex != VideoLoadIndex)
            {
                LastVideoAdsIndex = VideoLoadIndex;  

                RequestVideAds(GetVideoId()[VideoLoadIndex]);
                RequestVideoAdsTimes = 9;
            }
        }
        else
        {
            // Counts down the refresh delay set by AdVideoAdsReady; Mathf.Max clamps it to exactly
            // 0, so the == 0 test below fires once.
            if (LoadNextVideoInterval > 0)
            {
                LoadNextVideoInterval = Mathf.Max(0, LoadNextVideoInterval - Time.deltaTime);
            }
            else
            {
                if (LoadNextVideoInterval == 0)
                {
                    // Setting the index to -1 lets SafeIndexLoop step it to 0, so the refresh
                    // starts again at the first unit; NoneTime stops this branch from repeating.
                    LastVideoAdsIndex = -1;
                    VideoLoadIndex = -1;
                   SafeIndexLoop();
                    bVideoLoad = false;
                    LoadNextVideoInterval = NoneTime; 
                    return;
                }
            }
        }
    }

    void SafeIndexLoop()
    {
        // Advances to the next id or wraps to 0 after the last one; with three ids the index goes
        // 0, 1, 2, 0, and GroupLoadTimes becomes 18 on each wrap.
        VideoLoadIndex = (VideoLoadIndex < GetVideoId().Length - 1) ? VideoLoadIndex + 1 : 0;
        GroupLoadTimes = (VideoLoadIndex == 0) ? 18 : GroupLoadTimes;
    }

    string[] GetVideoId()
    {
        return SDKContent.AdmobAds_Videoid;
    }

    #region PrivateFunc

    void VideoAdsFailedToLoad()
    {
        // Clears the request timer and moves to the next unit through SafeIndexLoop.
        RequestVideoAdsTimes = NoneTime;
        // With LastVideoAdsIndex at -1 the next Update requests the next unit, or the same one
        // again when only one is configured.
        LastVideoAdsIndex = -1;
        SafeIndexLoop();
    }

	void RewardBasedVideoClosed()
    {
        Debug.Log("RewardBasedVideoCallback bShowSuccess = " + bShowSuccess);

		// bShowSuccess is set by the rewarded handler; without a reward, the close is reported
		// through StopVideoAds instead.
		if (bShowSuccess)
        {
			SDKobj.instance.ShowVideoSuccess(2);
            Dictionary<string, string> eventParams = new Dictionary<string, string>();
            // Logged before the reset below, so the event carries the index of the unit that was
            // shown.
            eventParams.Add("type", VideoLoadIndex.ToString());
            SDKobj.instance.LogEvent("AdmobVideoAds", eventParams);
        }
        else
        {
			SDKobj.instance.StopVideoAds(2);
        }

        //内部变量的全部回归初始值
        LoadNextVideoInterval = NoneTime;
        RequestVideoAdsTimes = NoneTime;
        GroupLoadTimes = NoneTime;
        LastVideoAdsIndex = -1;
        VideoLoadIndex = 0;
        bVideoLoad = false;
        bShowSuccess = false;
    }
	 
	void AdVideoAdsReady()
    {
        bVideoLoad = true;
        // The refresh delay depends on which unit filled: 1800 seconds for index 0 or 1, 600
        // seconds for any later index. After it runs out, LoadVideoAdsRule reloads from the first
        // unit.
        if (VideoLoadIndex < 2)
        {
            LoadNextVideoInterval = 60 * 30;
        }
        else
        {
            LoadNextVideoInterval = 60 * 10;
        }
        GroupLoadTimes = NoneTime;
        RequestVideoAdsTimes = NoneTime;
		SDKobj.instance.AdVideoAdsReady (VideoLoadIndex, 2);
    }

  
    #endregion

    #region ADS Func

    void RequestVideAds(string adUnitId)
    {
        rewardBasedVideo.LoadAd(CreateAdRequest(), adUnitId);
    }

	public void ShowVideoAds()
    {  
		// Shows only when the SDK reports an ad loaded; bVideoLoad is not checked and stays set
		// until the close handler resets it.
		if (rewardBasedVideo.IsLoaded()) {
			rewardBasedVideo.Show ();
		} else {
			print ("RewardVideo is not ready yet");
		}
    }
    #endregion  
		
    #region callback

	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
	{
	}
		
	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
		print("HandleRewardBasedVideoLeftApplication event received");

    }
		
	/// <summary>
	/// Only logs and defers AdVideoAdsReady to Update; the index is logged now, before that
	/// deferred call runs.
	/// </summary>
	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		print ("Admob VideoAdsLoaded : index = " + VideoLoadIndex);
		lock (callbackQueue) callbackQueue.Enqueue(() => AdVideoAdsReady());
    }

	public void HandleRewardBasedVideoFailedToLoad(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs args)
	{
		print ("Admob VideoFailedToLoad : index = " + VideoLoadIndex);
		lock (callbackQueue) callbackQueue.Enqueue(() => VideoAdsFailedToLoad());
	}

	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		print("Admob VideoAdsClosed : Index = " + VideoLoadIndex +"\n bShowSuccess = "+bShowSuccess);
        lock (callbackQueue) callbackQueue.Enqueue(() => RewardBasedVideoClosed());
	}
        
	/// <summary>
	/// Sets the flag directly rather than through the queue; RewardBasedVideoClosed reads it and
	/// then clears it.
	/// </summary>
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		bShowSuccess = true;
    }

    #endregion

    #region run
    void Update()
    {
        // bInit is set at the end of Init, so no request is made before the SDK events are wired.
        if (bInit)
        {
            LoadVideoAdsRule();
        }

        // Every queued callback runs while the lock is held, so handlers that enqueue during the
        // drain wait until it finishes.
        lock (callbackQueue)
        {
            while (callbackQueue.Count > 0)
            {
                callbackQueue.Dequeue()();
            }
        }
    }
    #endregion


}
