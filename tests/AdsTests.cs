// Tests of jobs 27-29: rewarded video (Admob, Facebook, SDKobj), interstitial, GameCenter.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// The kept SDK object as example/Program.cs builds it, ad ids as host settings, the console.
static class AdsScene
{
    public static void Sdk()
    {
        GameObject sdk = new GameObject("SDKobj");
        sdk.AddComponent<SDKobj>();
        sdk.AddComponent<UAdmobAds>();
        sdk.AddComponent<UFacebookAds>();
        sdk.AddComponent<AdmobInterstitial>();
    }

    // Runs test with the given ids (null keeps the shipped ones), restoring them after.
    public static void WithIds(string[] admob, string[] fb, string[] inter, Action test)
    {
        string[] a = SDKContent.AdmobAds_Videoid, f = SDKContent.Facebookads_VideoId, i = SDKContent.AdmobAds_InterstitialId;
        SDKContent.AdmobAds_Videoid = admob ?? a;
        SDKContent.Facebookads_VideoId = fb ?? f;
        SDKContent.AdmobAds_InterstitialId = inter ?? i;
        try { test(); }
        finally
        {
            SDKContent.AdmobAds_Videoid = a;
            SDKContent.Facebookads_VideoId = f;
            SDKContent.AdmobAds_InterstitialId = i;
        }
    }

    public static string[] Ids(int n, string id = "") { return Enumerable.Repeat(id, n).ToArray(); }
}

public class AdsTests : World
{
    List<int> codes = new List<int>();

    void Play() { SDKobj.instance.PlayVideoAds("t", (c, tag) => codes.Add(c)); }

    [Fact]
    public void Job27_RewardedVideo()
    {
        int loads = 0;
        RewardBasedVideoAd.Instance.OnAdLoaded += (s, e) => loads++;
        AdsScene.WithIds(new[] { "x", "", "" }, null, null, () =>
        {
            AdsScene.Sdk();
            Frames(1);
            Assert.Equal(1, loads);
            List<string> got = new List<string>();
            SDKobj.instance.PlayVideoAds("ContinuedGains", (c, tag) => got.Add(c + tag));
            Assert.Empty(got); // the close is queued until Update
            Frames(1);
            Assert.Equal(new[] { "2ContinuedGains" }, got);
            Assert.Equal(1, DataManger.ADSTotalCount);
            Assert.Equal(1, PlayerPrefs.GetInt("ADSTotalCount"));
            Frames(1); // after a close unit 0 is requested again
            Assert.Equal(2, loads);
            // the ad is dropped after its 1800 s and the reload finds no fill: Facebook answers
            SDKContent.AdmobAds_Videoid = AdsScene.Ids(3);
            Frames(1, 1800f);
            Frames(2);
            got.Clear();
            SDKobj.instance.PlayVideoAds("ContinuedGains", (c, tag) => got.Add(c + tag));
            Frames(6);
            Assert.Equal(new[] { "2ContinuedGains" }, got);
        });
    }

    // 唯一的广告位第一次无填充：之后再请求它；SDK 线程送来的加载完成到主线程的 Update 才处理
    [Fact]
    public void AdmobOneUnitRetried_SdkThreadLoadWaitsForUpdate()
    {
        int loads = 0;
        RewardBasedVideoAd.Instance.OnAdLoaded += (s, e) => loads++;
        AdsScene.WithIds(AdsScene.Ids(1), null, null, () =>
        {
            AdsScene.Sdk();
            Frames(1);
            Assert.Equal(18f, UAdmobAds.instance.GroupLoadTimes);
            System.Threading.Tasks.Task.Run(() => UAdmobAds.instance.HandleRewardBasedVideoLoaded(null, EventArgs.Empty)).Wait();
            Assert.Equal(18f, UAdmobAds.instance.GroupLoadTimes);
            SDKContent.AdmobAds_Videoid = new[] { "x" };
            Frames(1);
            Assert.Equal(1, loads);
            Assert.Equal(-1000f, UAdmobAds.instance.GroupLoadTimes);
        });
    }

    [Fact]
    public void Job28_Interstitial()
    {
        AdsScene.WithIds(null, null, new[] { "a", "b", "c" }, () =>
        {
            AdsScene.Sdk();
            Frames(1);
            AdmobInterstitial.instance.ShowInterstitial(); // only the first of three loaded
            Frames(1, 1f);
            Assert.Equal(1, DataManger.ADSTotalCount);
            Frames(600, 1f); // poll 601: the third unit's 600 polls are over
            for (int i = 0; i < 3; i++) AdmobInterstitial.instance.ShowInterstitial();
            Frames(1, 1f); // poll 602 reloads all three
            Assert.Equal(3, DataManger.ADSTotalCount);
            for (int i = 0; i < 3; i++) AdmobInterstitial.instance.ShowInterstitial();
            Frames(1, 1f);
            Assert.Equal(6, DataManger.ADSTotalCount);
        });
    }

    [Fact]
    public void Job29_GameCenter()
    {
        AdsScene.Sdk();
        Frames(1);
        Assert.IsType<PlayGamesPlatform>(Social.Active);
        Assert.True(GameCenter.instance.Authenticated());
        Assert.Equal("Player", Social.localUser.userName);
        string log = World.Log(() =>
        {
            SDKobj.instance.PostScore(42);
            GameCenter.instance.ReportScore(SDKContent.Leaderboard_Id, 7);
            SDKobj.instance.ShowLeaderboard();
            GameCenter.instance.ReportProgress("1001", 100);
            GameCenter.instance.ShowAchievements();
        });
        Assert.Contains("Leaderboard " + SDKContent.Leaderboard_Id + ": 42, 7", log);
        Assert.Contains("Achievement 1001: 100", log);
        GameCenter.instance.SignOut();
        Assert.False(GameCenter.instance.Authenticated());
        Assert.DoesNotContain("Leaderboard", World.Log(() => SDKobj.instance.ShowLeaderboard()));
    }

    // The first unit that fills is kept 1800 s (units 0-1) or 600 s (2+); then loading restarts at 0.
    [Theory]
    [InlineData(0, 1800f)]
    [InlineData(2, 600f)]
    public void Rule_AdmobRotationAndExpiry(int first, float window)
    {
        int loads = 0, fails = 0;
        RewardBasedVideoAd.Instance.OnAdLoaded += (s, e) => loads++;
        RewardBasedVideoAd.Instance.OnAdFailedToLoad += (s, e) => fails++;
        string[] ids = Enumerable.Range(0, 3).Select(i => i < first ? "" : "x").ToArray();
        AdsScene.WithIds(ids, null, null, () =>
        {
            AdsScene.Sdk();
            Frames(first + 1); // one unit per frame: 0, 1, 2
            Assert.Equal(1, loads);
            Assert.Equal(first, fails);
            Frames(1, window - 1f);
            Frames(2, 1f); // window over, restart
            Assert.Equal(1, loads + fails - first);
            Frames(1); // unit 0 again
            Assert.Equal(first + 2, loads + fails);
            Assert.Equal(first == 0 ? 2 : 1, loads);
        });
    }

    // Facebook top group (0-1) fails, then: the low group fills (2), nothing fills (1), or Admob
    // became ready meanwhile and is shown instead of the low group (2).
    [Theory]
    [InlineData("x", false, 2)]
    [InlineData("", false, 1)]
    [InlineData("x", true, 2)]
    public void Rule_FacebookGroups(string low, bool admobLate, int code)
    {
        int admobShows = 0;
        RewardBasedVideoAd.Instance.OnAdRewarded += (s, e) => admobShows++;
        AdsScene.WithIds(AdsScene.Ids(3), new[] { "", "", low, "", "" }, null, () =>
        {
            AdsScene.Sdk();
            Frames(1);
            Play();
            if (admobLate) SDKContent.AdmobAds_Videoid = AdsScene.Ids(3, "x");
            Frames(6);
            Assert.Equal(new[] { code }, codes);
            Assert.Equal(code == 2 ? 1 : 0, DataManger.ADSTotalCount);
            Assert.Equal(admobLate ? 1 : 0, admobShows);
        });
    }

    // Closed before the reward -> 3; the caller is cleared, so the later no fill and an
    // interstitial success answer nobody (the success still counts).
    [Fact]
    public void Rule_EarlyCloseClearsCaller()
    {
        AdsScene.WithIds(AdsScene.Ids(3), AdsScene.Ids(5), new[] { "a" }, () =>
        {
            AdsScene.Sdk();
            Frames(1);
            Play();
            UAdmobAds.instance.HandleRewardBasedVideoClosed(null, EventArgs.Empty);
            Frames(6);
            Assert.Equal(new[] { 3 }, codes);
            Assert.Equal(0, DataManger.ADSTotalCount);
            AdmobInterstitial.instance.ShowInterstitial();
            Frames(1);
            Assert.Equal(new[] { 3 }, codes);
            Assert.Equal(1, DataManger.ADSTotalCount);
        });
    }

    // Units 0-1 stay ready 1200 polls: shown at poll 1200, expired at 1201, reloaded at 1202.
    [Fact]
    public void Rule_InterstitialTopExpiry()
    {
        AdsScene.WithIds(null, null, new[] { "a", "b" }, () =>
        {
            AdsScene.Sdk();
            Frames(1);
            Frames(1200, 1f);
            AdmobInterstitial.instance.ShowInterstitial();
            Frames(1, 1f);
            Assert.Equal(1, DataManger.ADSTotalCount);
            for (int i = 0; i < 2; i++) AdmobInterstitial.instance.ShowInterstitial(); // b expired
            Frames(1, 1f);
            Assert.Equal(2, DataManger.ADSTotalCount);
            for (int i = 0; i < 2; i++) AdmobInterstitial.instance.ShowInterstitial();
            Frames(1, 1f);
            Assert.Equal(4, DataManger.ADSTotalCount);
        });
    }

    // Signed out: PostScore warns, the rest skip silently; sign-in answers once, then not again.
    [Fact]
    public void Rule_GameCenterSignedOut()
    {
        AdsScene.Sdk();
        Frames(1);
        GameCenter.instance.SignOut();
        string log = World.Log(() =>
        {
            SDKobj.instance.PostScore(5);
            GameCenter.instance.ReportScore(SDKContent.Leaderboard_Id, 6);
            GameCenter.instance.ReportProgress("1001", 50);
            GameCenter.instance.ShowAchievements();
            SDKobj.instance.ShowLeaderboard();
        });
        Assert.Equal("没有登录" + Environment.NewLine + "没有登录" + Environment.NewLine, log);
        string got = null;
        GameCenter.instance.Authenticating((ok, name) => got = ok + name);
        Assert.Equal("TruePlayer", got);
        got = null;
        GameCenter.instance.Authenticating((ok, name) => got = ok + name);
        Assert.Null(got);
        Assert.Equal("Leaderboard " + SDKContent.Leaderboard_Id + ": " + Environment.NewLine, World.Log(() => SDKobj.instance.ShowLeaderboard()));
    }
}
