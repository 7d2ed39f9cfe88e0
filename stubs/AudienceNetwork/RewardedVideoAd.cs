// Stand-in for Facebook Audience Network's rewarded video (AudienceNetwork): no network, every answer
// comes at once on the caller's thread. A placement id that is not empty fills; an empty one has no fill.
using UnityEngine;

namespace AudienceNetwork
{
    public delegate void FBRewardedVideoAdBridgeCallback();
    public delegate void FBRewardedVideoAdBridgeErrorCallback(string error);

    public class RewardData
    {
        public string UserId;
        public string Currency;
    }

    public class RewardedVideoAd
    {
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdDidLoad;
        public FBRewardedVideoAdBridgeErrorCallback RewardedVideoAdDidFailWithError;
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdWillLogImpression;
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdDidClick;
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdDidSucceed;
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdDidFail;
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdDidClose;
        public FBRewardedVideoAdBridgeCallback rewardedVideoAdActivityDestroyed;

        string placementId;
        bool loaded;

        public RewardedVideoAd(string placementId) : this(placementId, null)
        {
        }

        public RewardedVideoAd(string placementId, RewardData rewardData)
        {
            this.placementId = placementId;
        }

        public void Register(GameObject gameObject)
        {
        }

        public void LoadAd()
        {
            loaded = placementId.Length > 0;
            if (loaded)
            {
                RewardedVideoAdDidLoad?.Invoke();
            }
            else
            {
                RewardedVideoAdDidFailWithError?.Invoke("No fill");
            }
        }

        // Plays the video to its end: impression, reward validated, closed.
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            RewardedVideoAdWillLogImpression?.Invoke();
            RewardedVideoAdDidSucceed?.Invoke();
            RewardedVideoAdDidClose?.Invoke();
        }

        public void Dispose()
        {
            loaded = false;
        }
    }
}
