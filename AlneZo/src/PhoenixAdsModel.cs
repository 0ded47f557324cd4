/*
 * Loads the ad settings for this platform into static fields and relays ad-network callbacks as
 * events. SetData takes the stored "ads_details" text, or the built-in default when nothing is
 * stored, and writes it back so that the default persists. It then parses the text and picks the
 * Android block on Android and the iOS block on every other platform, the editor included. Each
 * text value passes through DefaultValues, so a missing or unparseable entry becomes false, zero
 * or empty. Ad code elsewhere reads the static fields and calls the Handler methods, which raise
 * the matching events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlneZo;
using UnityEngine;

/// <summary>
/// Ad settings from the stored "ads_details" JSON (else the built-in default) for this platform,
/// and the ad events: each network callback goes through a Handler raiser to the matching event.
/// </summary>
public class PhoenixAdsModel : MonoBehaviour
{
    public enum AdNetwork { Google, Facebook, Unity }

    public enum AdsType { Banner, Interstitial, Video, Native }

    /// <summary>
    /// The bottom banner is a native ad that refreshes itself, so Banner and Recurring are one
    /// value; Store is the store panel's one-off native ad.
    /// </summary>
    public enum NativeAdsType { Banner, Recurring = Banner, Store }

    /// <summary>
    /// Tags what a rewarded video is for; VType starts at None.
    /// </summary>
    public enum VideoType { None, AddCoin }

    /// <summary>
    /// Mirrors the JSON layout. Every value is kept as text and is only parsed in SetData.
    /// </summary>
    [Serializable]
    public struct RootAdsObject
    {
        public Data Android;
        public Data iOS;

        [Serializable]
        public struct Data
        {
            public string isAdsShow;
            public string isTest;
            public string isFbPriority;
            public string isFbTesting;
            public string Google_BannerId;
            public string Google_InterstrialId;
            public string Google_VideoId;
            public string Google_NativeId;
            public string Facebook_BannerId;
            public string Facebook_InterstrialId;
            public string Unity_GameId;
            public string Unity_PlacementId;
            public string MiniBannerSec;
            public string MiniInterSec;
            public string MiniNativeSec;
            public string InterIntervalSec;
            public string StartInterstrialSec;
            public string ClickActiveSec;
            public string AdblockSec;
            public string NativeRefreshSec;
            public string InterClosePhoenixPop;
            /// <summary>Comma-separated country codes, names or continents.</summary>
            public string Google_Filter_Country;
            public string Facebook_Filter_Country;
            public string Google_TestAds_Device;
        }
    }

    private const string Key = "ads_details";

    /// <summary>
    /// DefaultData is used for both platforms, so the default starts with identical Android and iOS
    /// settings.
    /// </summary>
    private static string DefaultString = "{\"Android\":" + DefaultData() + ",\"iOS\":" + DefaultData() + "}";

    /// <summary>
    /// Every ad unit id is empty, isTest is "true", and the timing entries are whole seconds.
    /// </summary>
    private static string DefaultData()
    {
        return "{\"isAdsShow\":\"true\",\"isTest\":\"true\",\"isFbPriority\":\"false\",\"isFbTesting\":\"false\","
            + "\"Google_BannerId\":\"\",\"Google_InterstrialId\":\"\",\"Google_VideoId\":\"\",\"Google_NativeId\":\"\","
            + "\"Facebook_BannerId\":\"\",\"Facebook_InterstrialId\":\"\",\"Unity_GameId\":\"\",\"Unity_PlacementId\":\"rewardedVideo\","
            + "\"MiniBannerSec\":\"0\",\"MiniInterSec\":\"60\",\"MiniNativeSec\":\"60\",\"InterIntervalSec\":\"30\",\"StartInterstrialSec\":\"30\","
            + "\"ClickActiveSec\":\"86400\",\"AdblockSec\":\"3600\",\"NativeRefreshSec\":\"60\",\"InterClosePhoenixPop\":\"3\","
            + "\"Google_Filter_Country\":\"\",\"Facebook_Filter_Country\":\"\",\"Google_TestAds_Device\":\"\"}";
    }

    /// <summary>Google's published sample ad units, used while IsTest is on.</summary>
    internal static string Google_Test_BannerId = "ca-app-pub-3940256099942544/6300978111";
    internal static string Google_Test_InterstrialId = "ca-app-pub-3940256099942544/1033173712";
    internal static string Google_Test_VideoId = "ca-app-pub-3940256099942544/5224354917";
    internal static string Google_Test_NativeId = "ca-app-pub-3940256099942544/2247696110";
    internal static string Facebook_TestId = "IMG_16_9_APP_INSTALL#YOUR_PLACEMENT_ID";

    /// <summary>
    /// IsAdsShow follows the player's stored state, while Is_Admin_AdsShow follows the settings
    /// switch. Both start true before SetData runs.
    /// </summary>
    internal static bool IsAdsShow = true, Is_Admin_AdsShow = true, IsTest, Is_FbPriority, Is_FbTesting;
    internal static string Google_BannerId = string.Empty, Google_InterstrialId = string.Empty, Google_VideoId = string.Empty, Google_NativeId = string.Empty;
    internal static string Facebook_BannerId = string.Empty, Facebook_InterstrialId = string.Empty;
    internal static string Unity_GameId = string.Empty, Unity_PlacementId = string.Empty;
    /// <summary>
    /// Before SetData runs, all of these are zero except NativeRefreshSec, which starts at 60, the
    /// same fallback SetData uses.
    /// </summary>
    internal static int MiniBannerSec, MiniInterSec, MiniNativeSec, InterIntervalSec, StartInterstrialSec, ClickActiveSec, AdblockSec, NativeRefreshSec = 60, InterClosePhoenixPop;
    /// <summary>
    /// These are filled by List; an empty list means the setting named no entries.
    /// </summary>
    internal static List<string> Google_Filter_Country = new List<string>(), Facebook_Filter_Country = new List<string>(), Google_TestAds_Device_List = new List<string>();

    /// <summary>Ticks of the game start and of the last interstitial.</summary>
    internal static string GameStartTime = DateTime.Now.Ticks.ToString(), InterstitialTimeTicks = DateTime.Now.Ticks.ToString();
    internal static int InterstitialCounter, GamePlayLastInterstitialLoad, isWatchVideoWaitMessage;
    internal static string NativeClickedGameobjectName = string.Empty;
    internal static VideoType VType = VideoType.None;

    /// <summary>
    /// The steps must run in this order: read, substitute the default, write back with an immediate
    /// save, then parse, so that storage always holds the text that was parsed.
    /// </summary>
    public static void SetData()
    {
        string data = DatabaseScript.GetDataWithoutKey(Key, string.Empty);
        if (data == string.Empty) data = DefaultString;
        DatabaseScript.SetDataWithoutKey(Key, data, true);
        RootAdsObject root = JsonUtility.FromJson<RootAdsObject>(data);
        // Only Android takes the Android block; any other platform reads the iOS block.
        RootAdsObject.Data d = Application.platform == RuntimePlatform.Android ? root.Android : root.iOS;

        // Ads the user removed stay removed, whatever the settings say.
        IsAdsShow = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KIsAdsShow, string.Empty).ToUpper() != MyStrings.False_Bool;
        // The fallback here is "True", so a missing or unparseable isAdsShow keeps ads on, unlike
        // the other flags, which fall back to false.
        Is_Admin_AdsShow = DefaultValues.Bool(d.isAdsShow, true.ToString());
        // The one-argument Bool falls back to "False".
        IsTest = DefaultValues.Bool(d.isTest);
        Is_FbPriority = DefaultValues.Bool(d.isFbPriority);
        Is_FbTesting = DefaultValues.Bool(d.isFbTesting);
        // A null or empty id stays empty.
        Google_BannerId = DefaultValues.String(d.Google_BannerId, string.Empty);
        Google_InterstrialId = DefaultValues.String(d.Google_InterstrialId, string.Empty);
        Google_VideoId = DefaultValues.String(d.Google_VideoId, string.Empty);
        Google_NativeId = DefaultValues.String(d.Google_NativeId, string.Empty);
        Facebook_BannerId = DefaultValues.String(d.Facebook_BannerId, string.Empty);
        Facebook_InterstrialId = DefaultValues.String(d.Facebook_InterstrialId, string.Empty);
        Unity_GameId = DefaultValues.String(d.Unity_GameId, string.Empty);
        Unity_PlacementId = DefaultValues.String(d.Unity_PlacementId, string.Empty);
        // A missing or unparseable entry, such as "abc", gives 0.
        MiniBannerSec = DefaultValues.Int(d.MiniBannerSec);
        MiniInterSec = DefaultValues.Int(d.MiniInterSec);
        MiniNativeSec = DefaultValues.Int(d.MiniNativeSec);
        InterIntervalSec = DefaultValues.Int(d.InterIntervalSec);
        StartInterstrialSec = DefaultValues.Int(d.StartInterstrialSec);
        ClickActiveSec = DefaultValues.Int(d.ClickActiveSec);
        AdblockSec = DefaultValues.Int(d.AdblockSec);
        // This is the only timing entry whose fallback is 60 rather than 0.
        NativeRefreshSec = DefaultValues.Int(d.NativeRefreshSec, 60);
        InterClosePhoenixPop = DefaultValues.Int(d.InterClosePhoenixPop);
        Google_Filter_Country = List(d.Google_Filter_Country);
        Facebook_Filter_Country = List(d.Facebook_Filter_Country);
        Google_TestAds_Device_List = List(d.Google_TestAds_Device);
    }

    /// <summary>
    /// Splits on commas, trims each part and drops the empty ones. For example, " US, ,Asia," gives
    /// ["US", "Asia"], and null gives an empty list.
    /// </summary>
    private static List<string> List(string commaSeparated)
    {
        return (commaSeparated ?? string.Empty).Split(',').Select(a => a.Trim()).Where(a => a != string.Empty).ToList();
    }

    /// <summary>
    /// Seconds as text for the ad popups, e.g. 5400 gives "1 h 30 min" and 300 gives "5 min".
    /// </summary>
    public static string GetRealTimeFromTotalSeconds(double seconds)
    {
        // Hours come from TotalHours, so they do not wrap at a day, and leftover seconds are
        // dropped. For example, 90000 gives "25 h 0 min" and 59 gives "0 min".
        TimeSpan t = TimeSpan.FromSeconds(seconds);
        int hours = (int)t.TotalHours;
        return hours > 0 ? hours + " h " + t.Minutes + " min" : t.Minutes + " min";
    }

    #region Events
    /// <summary>
    /// Each event starts with an empty delegate, so raising it with no subscribers does nothing
    /// instead of throwing a null reference.
    /// </summary>
    public static event Action<AdNetwork> BannerAdsLoad = delegate { }, BannerAdsOpen = delegate { }, BannerAdsClicked = delegate { }, BannerAdsClosed = delegate { };
    /// <summary>
    /// Failure events also carry the network's error message.
    /// </summary>
    public static event Action<AdNetwork, string> BannerAdsFailed = delegate { };
    public static event Action<AdNetwork> InterstitialAdsLoad = delegate { }, InterstitialAdsOpen = delegate { }, InterstitialAdsClicked = delegate { }, InterstitialAdsClosed = delegate { };
    public static event Action<AdNetwork, string> InterstitialAdsFailed = delegate { };
    public static event Action<AdNetwork> VideoAdsLoad = delegate { }, VideoAdsOpen = delegate { }, VideoAdsShow = delegate { }, VideoAdsStart = delegate { }, VideoAdsClicked = delegate { }, VideoAdsRewarded = delegate { }, VideoAdsClosed = delegate { };
    public static event Action<AdNetwork, string> VideoAdsFailed = delegate { };
    public static event Action<string> VideoAdsStatusContent = delegate { };

    /// <summary>
    /// C# lets only the declaring class raise an event, so network code outside this class calls
    /// these Handler methods to raise them.
    /// </summary>
    public static void BannerHandlerLoad(AdNetwork network) { BannerAdsLoad(network); }
    public static void BannerHandlerOpen(AdNetwork network) { BannerAdsOpen(network); }
    public static void BannerHandlerClicked(AdNetwork network) { BannerAdsClicked(network); }
    public static void BannerHandlerClosed(AdNetwork network) { BannerAdsClosed(network); }
    public static void BannerHandlerFailed(AdNetwork network, string message) { BannerAdsFailed(network, message); }
    public static void InterstitialHandlerLoad(AdNetwork network) { InterstitialAdsLoad(network); }
    public static void InterstitialHandlerOpen(AdNetwork network) { InterstitialAdsOpen(network); }
    public static void InterstitialHandlerClicked(AdNetwork network) { InterstitialAdsClicked(network); }
    public static void InterstitialHandlerClosed(AdNetwork network) { InterstitialAdsClosed(network); }
    public static void InterstitialHandlerFailed(AdNetwork network, string message) { InterstitialAdsFailed(network, message); }
    public static void VideoHandlerLoad(AdNetwork network) { VideoAdsLoad(network); }
    public static void VideoHandlerOpen(AdNetwork network) { VideoAdsOpen(network); }
    public static void VideoHandlerShow(AdNetwork network) { VideoAdsShow(network); }
    public static void VideoHandlerStart(AdNetwork network) { VideoAdsStart(network); }
    public static void VideoHandlerClicked(AdNetwork network) { VideoAdsClicked(network); }
    public static void VideoHandlerRewarded(AdNetwork network) { VideoAdsRewarded(network); }
    public static void VideoHandlerClosed(AdNetwork network) { VideoAdsClosed(network); }
    public static void VideoHandlerFailed(AdNetwork network, string message) { VideoAdsFailed(network, message); }
    public static void VideoAdsHandlerStatusContent(string content) { VideoAdsStatusContent(content); }
    #endregion
}
