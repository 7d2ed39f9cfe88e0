/*
 * Holds static identifiers and channel names that the SDK wrapper classes read; every field is a
 * plain mutable static with no logic attached.
 */
using UnityEngine;

public class SDKContent
{
    public static string Channel = "GooglePlay";
    public static string Channel_IOS = "AppStore";


    public static string UmengAppid = "YOUR_UMENG_APPID";
    public static string UmengAppid_IOS = "YOUR_UMENG_APPID_IOS";
    public static string AppsFlyerAppid = "";
    public static string AppsFlyerAppidIOS = "";
    public static string APPSFLYER_DEV_KEY = "YOUR_APPSFLYER_DEV_KEY";

    public static string FacebookAppid = "YOUR_FACEBOOK_APPID";
    /// <summary>
    /// Per-network lists of ad unit ids; each array entry is one ad unit.
    /// </summary>
    public static string[] Facebookads_InterstitialId = {  };
    public static string[] Facebookads_VideoId = { "YOUR_FACEBOOK_VIDEO_ID_1", "YOUR_FACEBOOK_VIDEO_ID_2", "YOUR_FACEBOOK_VIDEO_ID_3", "YOUR_FACEBOOK_VIDEO_ID_4", "YOUR_FACEBOOK_VIDEO_ID_5" };
    public static string[] Facebookads_VideoIdIOS = {   };
    public static string Facebookads_BannerId = "";

    public static string BuglyAppid = "YOUR_BUGLY_APPID";
    public static string BuglyAppkey = "YOUR_BUGLY_APPKEY";
    public static string BuglyAppid_IOS = "YOUR_BUGLY_APPID_IOS";
    public static string BuglyAppkey_IOS = "YOUR_BUGLY_APPKEY_IOS";
    public static string Admob_Appid = "YOUR_ADMOB_APPID";
    public static string[] AdmobAds_Videoid = { "YOUR_ADMOB_VIDEO_ID_1", "YOUR_ADMOB_VIDEO_ID_2", "YOUR_ADMOB_VIDEO_ID_3" };
    /// <summary>
    /// AdmobInterstitial.Init makes one ad object per non-empty entry, in array order. That order
    /// sets show priority, and the first two entries get the longer lifetime.
    /// </summary>
    public static string[] AdmobAds_InterstitialId = { };
    public static string Leaderboard_Id = "YOUR_LEADERBOARD_ID";


}
