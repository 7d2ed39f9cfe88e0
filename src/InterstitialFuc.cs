/*
 * Wraps one Admob interstitial ad unit and exposes its state as public flags that the
 * AdmobInterstitial polling loop reads and writes. FailedLoad true means a new request is needed;
 * RequestInterstital clears it. The load events then set isLoad or set FailedLoad again. Closing
 * the ad or calling TimeOut returns the object to the needs-request state. ShowInterstitial stores
 * the caller's callback, which the close handler calls with code 2 and the ad unit id.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

class InterstitialFuc
{
    private InterstitialAd interstitial;
    string AdId;
    public bool isLoad = false;
    ShowCallback callback;

    public bool FailedLoad = true;
    /// <summary>
    /// Lifetime in polling ticks. -1 means not counting; AdmobInterstitial sets it on each request
    /// and lowers it only while isLoad is true.
    /// </summary>
    public float LoadTimes = -1f;

    public InterstitialFuc(string Adunit)
    {
        AdId = Adunit;

    }

    public void TimeOut()
    {
        isLoad = false;
        FailedLoad = true;
        LoadTimes = -1f;
    }


    public void RequestInterstital()
    {
        // Cleared first, so the polling loop does not send a second request while this one is
        // pending.
        FailedLoad = false;
        RequestInterstital(AdId);
    }

    private void RequestInterstital(string adUnitId)
    {
        //interstitial ：插页广告对象
        if (interstitial != null)
        {
            interstitial.OnAdLoaded -= HandleInterstitialLoaded;
            interstitial.OnAdFailedToLoad -= HandleInterstitialFailedToLoad;
            interstitial.OnAdOpening -= HandleInterstitialOpened;
            interstitial.OnAdClosed -= HandleInterstitialClosed;
            interstitial.OnAdLeavingApplication -= HandleInterstitialLeftApplication;
            interstitial.Destroy();
        }
        interstitial = new InterstitialAd(adUnitId);

        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.OnAdOpening += HandleInterstitialOpened;
        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
        interstitial.LoadAd(this.CreateAdRequest());
    }

    public void ShowInterstitial(ShowCallback incallback)
    {
        callback = incallback;
        // If the ad is not loaded, only a message is printed and the stored callback is never
        // called.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            MonoBehaviour.print("Interstitial is not ready yet");
        }
    }

    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")
            .AddTestDevice("0123456789ABCDEFGHIJKL")                    // My test device
            .AddKeyword("game")
            .SetGender(Gender.Male)
            .SetBirthday(new DateTime(1985, 1, 1))
            .TagForChildDirectedTreatment(false)
            .AddExtra("color_bg", "9B30FF")
            .Build();
    }



    #region Interstitial callback handlers

    private void HandleInterstitialClosed(object sender, EventArgs e)
    {
        // Resetting all three flags makes the next polling tick request a fresh ad. The callback
        // stored by ShowInterstitial then gets code 2.
        isLoad = false;

        FailedLoad = true;
        LoadTimes = -1f;

        callback(2, AdId);
    }

    private void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        // isLoad is left as it was; the polling loop retries on its next tick.
        FailedLoad = true;
        Debug.Log(" HandleInterstitialFailedToLoad adid = " + AdId + "| error = " + e.Message);
    }

    private void HandleInterstitialLoaded(object sender, EventArgs e)
    {
        isLoad = true;
        Debug.Log(" HandleInterstitialLoaded adid = " + AdId + "| LoadTimes = " + LoadTimes);
    }

    private void HandleInterstitialOpened(object sender, EventArgs e)
    {


    }


    private void HandleInterstitialLeftApplication(object sender, EventArgs e)
    {


    }
    #endregion



    public delegate void ShowCallback(int code, string msg);

    /// <summary>
    /// Converts d to UTC and returns the seconds since 1970-01-01 as a double with fractions; for
    /// 1970-01-02 00:00 UTC the result is 86400.
    /// </summary>
    public static double GetTimestamp(DateTime d)
    {
        TimeSpan ts = d.ToUniversalTime() - new DateTime(1970, 1, 1);
        return ts.TotalSeconds;
    }

}
