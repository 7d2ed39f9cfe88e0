// Stand-in for the Google Mobile Ads Unity SDK (GoogleMobileAds.Api): no network, every answer comes
// at once on the caller's thread. A unit id that is not empty fills; an empty one fails to load.
using System;

// OnAdLeavingApplication never fires: nobody leaves the app here.
#pragma warning disable 67

namespace GoogleMobileAds.Api
{
    public class MobileAds
    {
        /// <summary>
        /// Does nothing in this stub, whereas the SDK's Initialize starts Mobile Ads for the given
        /// app id.
        /// </summary>
        public static void Initialize(string appId)
        {
        }
    }

    public enum Gender
    {
        Unknown,
        Male,
        Female
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        // Targeting is not used by the stand-in, so the builder only chains.
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) { return this; }
            public Builder AddKeyword(string keyword) { return this; }
            public Builder SetGender(Gender gender) { return this; }
            public Builder SetBirthday(DateTime birthday) { return this; }
            public Builder TagForChildDirectedTreatment(bool tag) { return this; }
            public Builder AddExtra(string key, string value) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    /// <summary>
    /// Has no Type or Amount here, unlike the SDK's Reward, which carries the reward's type and
    /// amount.
    /// </summary>
    public class Reward : EventArgs
    {
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        bool loaded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = adUnitId.Length > 0;
            if (loaded)
            {
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
            }
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        // Plays the video to its end.
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        string unitId;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
            unitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = unitId.Length > 0;
            if (loaded)
            {
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
            }
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Only clears the loaded flag in this stub, whereas the SDK's Destroy releases the ad
        /// object itself.
        /// </summary>
        public void Destroy()
        {
            loaded = false;
        }
    }
}
