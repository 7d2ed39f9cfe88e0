/*
 * Loads Audience Network rewarded videos on demand, trying the configured ids in order and
 * reporting each outcome to SDKobj. PlayVideoAds or GoRequestLowVideoAds arms a request cycle.
 * Each Update then runs LoadRewardedVideoRule, which requests the current index once and runs a
 * timeout for that request. A successful load disarms the cycle and asks SDKobj to show the ad. A
 * timeout or an error goes through NoVideoAdsLoad, which advances the index and either re-arms the
 * cycle or stops at TopVideoGroup or at the end of the id list.
 */
using UnityEngine;
using AudienceNetwork;
using System.Collections.Generic;

public class UFacebookAds : MonoBehaviour {

    public static UFacebookAds instance;

	private RewardedVideoAd rewardedVideoAd;

	/// <summary>
	/// True from a successful load until ShowRewardedVideo; while it is true, the load rule makes
	/// no new request.
	/// </summary>
	private bool isVideoLoad = false;
	private bool didClose=false;
	public string statusLabel;

    private static float NoneTime = -1000f;

    private int VideoAdsIndex = 0;

    /// <summary>
    /// Arms the load loop; it is cleared on a fill or when NoVideoAdsLoad stops the cycle.
    /// </summary>
    private bool bPlayVideoAds = false;

    private bool bStartShow = false;

    private int LastVideoAdsIndex = -1;

    public float RequestVideoAdsTimes = NoneTime;

    /// <summary>
    /// Reaching this index stops the cycle and reports FBNoTopVideoAds.
    /// </summary>
    private int TopVideoGroup = 2;

	// Use this for initialization
    void Start () {
        instance = this;
    }

    void LoadRewardedVideoRule()
    {
        if (bPlayVideoAds && !isVideoLoad)
        {
            // LastVideoAdsIndex limits each index to one request; NoVideoAdsLoad changes
            // VideoAdsIndex, so the next pass requests the new index.
            if (LastVideoAdsIndex != VideoAdsIndex)
            {
                LastVideoAdsIndex = VideoAdsIndex;
                Debug.Log("FB LoadAdsIndex = " + VideoAdsIndex);
                LoadRewardedVideo(GetVideoIds()[VideoAdsIndex]);

                // Timeout per index: 10 seconds for 0 and 1, 6 seconds for 2 and 3, and 4 seconds
                // for 4 and above.
                if (VideoAdsIndex < 2)
                {
                    RequestVideoAdsTimes = 10f;
                }else if(VideoAdsIndex >= 4)
                {
                    RequestVideoAdsTimes = 4f;
                }else
                {
                    RequestVideoAdsTimes = 6f;
                }
            }

            //运行倒数计时
            if (RequestVideoAdsTimes > 0)
            {
                RequestVideoAdsTimes = Mathf.Max(0, RequestVideoAdsTimes - Time.deltaTime);
            }
            else
            {
                // The clamp leaves exactly 0, so this fires once; NoVideoAdsLoad then sets
                // NoneTime, which neither branch acts on.
                if (RequestVideoAdsTimes == 0)
                {
                    //无填充
                    NoVideoAdsLoad(1);
                }
            }
        }
        else
        {
        }

    }

    string[] GetVideoIds()
    {
        return SDKContent.Facebookads_VideoId;
    }

 
    #region 外部调用接口

    //此函数调用之前已经初始化完成
    public void GoRequestLowVideoAds()
    {
        // Arms the loop without resetting the index. After a stop at TopVideoGroup, VideoAdsIndex
        // is 2 and LastVideoAdsIndex is 1, so the next Update requests index 2.
        bPlayVideoAds = true;
        //播放视频
    }

    void VideoAdsReady()
    {
        // Ignored once the cycle is disarmed, so a load that arrives after the cycle stopped is
        // not shown.
        if (bPlayVideoAds)
        {
            bPlayVideoAds = false;
            SDKobj.instance.ShowVideoAds(1);
        }
    }

    void NoVideoAdsLoad(int notype)
    {
        Debug.Log(" NoVideoAdsLoad : notype = " + notype);

        // Code 1 is a timeout and code 2 an SDK error; both are ignored unless a cycle is armed.
        if (bPlayVideoAds)
        {
            //没有视频填充
            RequestVideoAdsTimes = NoneTime;
            bPlayVideoAds = false;
            if (rewardedVideoAd != null)
            {
                rewardedVideoAd.Dispose();
            }

            // With five ids, failures at 0 and 1 reach index 2 and report FBNoTopVideoAds. A
            // resumed cycle that fails at 4 reaches 5, the list length, and reports
            // FBNoLowVideoAds. Any other index re-arms the cycle for the next id.
            VideoAdsIndex += 1;
            
            if (VideoAdsIndex == TopVideoGroup)
            {
                SDKobj.instance.FBNoTopVideoAds();
            }
            else
            {
                if (VideoAdsIndex == GetVideoIds().Length)
                {
                    SDKobj.instance.FBNoLowVideoAds();
                }
                else
                {
                    bPlayVideoAds = true;    
                }
            }
        }
    }

    //最适合在退出操作的时候调用
    public void PlayVideoAds()
    {
        // Restarts from the first id; LastVideoAdsIndex -1 and NoneTime make the next Update send
        // a fresh request with a fresh timeout.
        bPlayVideoAds = true;
        LastVideoAdsIndex = -1; 
        VideoAdsIndex = 0;
        RequestVideoAdsTimes = NoneTime;
    }
    #endregion

    #region RewardedVideoAd

    public void LoadRewardedVideo(string Adsid)
		{
        statusLabel = "Loading rewardedVideo ad...";
        // Each call builds a new ad object and overwrites the field; NoVideoAdsLoad disposes the
        // stored one before moving on.
        RewardData rewardData = new RewardData();
        rewardData.UserId = "USER_ID";
        rewardData.Currency = "REWARD_ID";
        rewardedVideoAd = new RewardedVideoAd(Adsid, rewardData);

        rewardedVideoAd.Register( this.gameObject);

        // Set delegates for the callbacks
        rewardedVideoAd.RewardedVideoAdDidLoad = delegate () {
            Debug.Log("RewardedVideo ad loaded.");
            this.isVideoLoad = true;
            this.didClose = false;
            this.statusLabel = "Ad loaded. Click show to present!";

            VideoAdsReady();
        };
        rewardedVideoAd.RewardedVideoAdDidFailWithError = delegate (string error) {
            
            Debug.Log("RewardedVideo ad failed to load with error =" + error + "\n index = " + VideoAdsIndex);

            this.statusLabel = "RewardedVideo ad failed to load. Check console for details.";
            NoVideoAdsLoad(2);
        };

		// The impression, not the close, is what reports success to SDKobj and logs the FBVideoAds
		// event with the current index.
		rewardedVideoAd.RewardedVideoAdWillLogImpression = delegate () {
            Debug.Log ("RewardedVideo ad logged impression.");
			SDKobj.instance.ShowVideoSuccess(1);
            Dictionary<string, string> eventParams = new Dictionary<string, string>();
            eventParams.Add ("type", VideoAdsIndex.ToString());
            SDKobj.instance.LogEvent("FBVideoAds", eventParams);
        };

        rewardedVideoAd.RewardedVideoAdDidClick = delegate () {
            Debug.Log("RewardedVideo ad clicked.");
        };

        rewardedVideoAd.RewardedVideoAdDidSucceed = delegate () {
            Debug.Log("Rewarded video ad validated by server");
        };

        rewardedVideoAd.RewardedVideoAdDidFail = delegate () {
            Debug.Log("Rewarded video ad not validated, or no response from server");
        };

        rewardedVideoAd.RewardedVideoAdDidClose = delegate () {
            Debug.Log("Rewarded video ad did close.");
            // didClose lets the activity-destroyed delegate tell a normal close from an activity
            // destroyed without one.
            this.didClose = true;
            if (rewardedVideoAd != null)
            {
                rewardedVideoAd.Dispose();
            }
        };

        rewardedVideoAd.rewardedVideoAdActivityDestroyed = delegate ()
        {
            if (!this.didClose)
            {
                Debug.Log("Rewarded video activity destroyed without being closed first.");
                Debug.Log("Game should resume. User should not get a reward.");
            }
        };

        // Initiate the request to load the ad.
        rewardedVideoAd.LoadAd();
    }

    // Show RewardedVideo ad
    public void ShowRewardedVideo()
    {
        if (isVideoLoad)
        {
            rewardedVideoAd.Show();
            // Clearing isVideoLoad lets LoadRewardedVideoRule request again once a cycle is armed.
            isVideoLoad = false;
            statusLabel = string.Empty;
        }
        else
        {
            statusLabel = "Ad not loaded. Click load to request an ad.";
        }
    }

    #endregion

    #region run
    void Update()
    {
        // Runs the load rule every frame; it does nothing while the cycle is disarmed or an ad is
        // loaded.
        LoadRewardedVideoRule();
    }
    #endregion

}
