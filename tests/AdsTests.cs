/*
 * Runs the game in a scripted host with remote ad settings and checks when ads appear:
 * interstitials between screens, their start wait and country-based network choice, the pause
 * after an ad click and how it survives a restart, the native banner, rewarded video coins and the
 * popups when no video or connection is there, and the country lookup behind the ad filters.
 * Settings come from Ads spliced into Play.Store, and Output captures the console so tests can
 * look for the "[ads]" lines; some tests move stored times or static flags between commands to get
 * past a wait.
 */
using System;
using System.Linq;
using AlneZo;
using UnityEngine;
using Xunit;

public class AdsTests
{
    /// <summary>
    /// Builds the ads_details fragment, leading comma included, for the settings text: Android ads
    /// on in test mode, every interstitial, banner and native wait at 0, AdblockSec at 3600 and
    /// NativeRefreshSec at 2. The fields argument is pasted inside the Android object after
    /// Unity_GameId, so it must be empty or start with a comma.
    /// </summary>
    static string Ads(string fields)
    {
        return ",\"ads_details\":{\"Android\":{\"isAdsShow\":\"true\",\"isTest\":\"true\",\"MiniInterSec\":\"0\",\"StartInterstrialSec\":\"0\",\"InterIntervalSec\":\"0\","
            + "\"MiniBannerSec\":\"0\",\"MiniNativeSec\":\"0\",\"AdblockSec\":\"3600\",\"NativeRefreshSec\":\"2\",\"InterClosePhoenixPop\":\"0\",\"Unity_GameId\":\"1234\"" + fields + "}}";
    }

    /// <summary>
    /// Swaps Console.Out for a string writer while the commands run and returns what they printed;
    /// the finally restores the old writer even when Run throws, so later output does not go into
    /// this writer.
    /// </summary>
    static string Output(GameHost host, params string[] commands)
    {
        var writer = new System.IO.StringWriter();
        var old = Console.Out;
        Console.SetOut(writer);
        try { host.Run(commands); }
        finally { Console.SetOut(old); }
        return writer.ToString();
    }

    [Fact]
    public void AnInterstitialShowsBetweenScreensWhenEveryGatePassesAndThenTheScreenOpens()
    {
        using (var host = Play.Start(Play.Store("", Ads(",\"ClickActiveSec\":\"86400\""))))
        {
            // The interstitial is printed on the click, but the settings panel is expected only
            // two frames later.
            string shown = Output(host, "click HomeScript.Setting");
            Assert.Contains("[ads] Google interstitial shown", shown);
            Assert.DoesNotContain("SettingPanel", host.Run("state"));
            host.Run("frames 2");
            Assert.Contains("panel SettingPanel", host.Run("state"));

            PhoenixAdsModel.IsAdsShow = false;
            Assert.DoesNotContain("[ads]", Output(host, "click SettingScript.CloseSettingUI"));
            Assert.Contains("panel HomePanel", host.Run("state"));
        }
    }

    [Fact]
    public void InterstitialsLoadWithTheAdSettingsAndShowOnceTheStartWaitHasPassedTheListedCountrysNetworkFirst()
    {
        string ads = Ads(",\"Facebook_Filter_Country\":\"Europe\"").Replace("\"StartInterstrialSec\":\"0\"", "\"StartInterstrialSec\":\"60\"");
        using (var host = Play.Start(Play.Store("", ads + ",\"geo\":{\"as\":\"AS3215\",\"countryCode\":\"fr\"}")))
        {
            Assert.DoesNotContain("interstitial shown", Output(host, "click HomeScript.Setting", "click SettingScript.CloseSettingUI"));
            // StartInterstrialSec is 60 here, so moving GameStartTime two minutes back in ticks
            // puts the start 120 seconds ago, past the wait; with the French geo entry and the
            // Europe filter, Facebook is expected to show first.
            PhoenixAdsModel.GameStartTime = DateTime.Now.AddMinutes(-2).Ticks.ToString();
            Assert.Contains("[ads] Facebook interstitial shown", Output(host, "click HomeScript.Setting"));
        }
    }

    [Fact]
    public void TheAdClickPauseOutlastsARestart()
    {
        string data;
        using (var host = Play.Start(Play.Store("", Ads(",\"ClickActiveSec\":\"0\""))))
        {
            data = host.DataFolder;
            host.Run("click HomeScript.Setting", "adclick", "frames 2");
        }
        using (var again = Play.Start(Play.Store("", Ads(",\"ClickActiveSec\":\"0\"")), dataFolder: data))
        {
            // ClickActiveSec is 0, so the click in the first run set the pause; after the restart
            // on the same data folder no ad prints and AdblockDeactived still holds.
            Assert.DoesNotContain("[ads]", Output(again, "frames 2", "click HomeScript.Setting"));
            Assert.True(PhoenixAds.Instance.AdblockDeactived());
        }
    }

    [Fact]
    public void TheRemoveAdsPopupFollowsInterstitialClosesOnceItsWaitHasPassed()
    {
        using (var host = Play.Start(Play.Store("", Ads(""))))
        {
            // With KInterSkipLoadSec at 0 the store click is expected to leave both the remove-ads
            // panel and the store panel open.
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KInterSkipLoadSec, "0");
            host.Run("click HomeScript.StoreButton", "frames 2");
            Assert.Contains("panel RemoveAdsPanel", host.Run("state"));
            Assert.Contains("panel StorePanel", host.Run("state"));
        }
    }

    [Fact]
    public void TheNativeBannerStartsWithTheAdSettingsAndRefreshes()
    {
        using (var host = Play.Start(Play.Store("", Ads(""))))
        {
            GameObject banner = GameObject.Find("Native");
            Assert.NotNull(banner);
            Assert.True(banner.GetComponent<PhoenixNativeAds>().AdsPanel.activeSelf);
            Assert.Contains("[ads] Google native ad shown", Output(host, "frames 150"));
            host.Run("click HomeScript.StoreButton", "frames 3");
            Assert.True(Play.Find<PhoenixNativeAds>("StoreScript").AdsPanel.activeSelf);
        }
    }

    [Fact]
    public void AFinishedVideoPaysVideoCoinsAndWithoutOneTheWaitMessageShows()
    {
        using (var host = Play.Start(Play.Store("\"VideoCoins\":\"40\",\"DefaultCoins\":\"0\"", Ads(""))))
        {
            Assert.Contains("[ads] Google rewarded video shown", Output(host, "click HomeScript.Watch"));
            host.Run("frames 420");
            Assert.Equal(40, Singleton<CoinManager>.Instance.Coins);

            Application.internetReachability = NetworkReachability.NotReachable;
            host.Run("click HomeScript.Watch");
            Assert.Contains("Title=No Internet", host.Run("state"));
        }
        // Settings with ads_details holding only isTest false: the first press is expected to give
        // the WatchVideoPoor message, and after cancel the next press the WatchVideo message.
        using (var host = Play.Start(Play.Store("", ",\"ads_details\":{\"Android\":{\"isTest\":\"false\"}}")))
        {
            host.Run("click HomeScript.Watch");
            Assert.Contains(PhoenixPopupModel.GetMessage(PhoenixPopupModel.BtnCondition.WatchVideoPoor), host.Run("state"));
            host.Run("click PhoenixPopup.CancelButton", "click HomeScript.Watch");
            Assert.Contains(PhoenixPopupModel.GetMessage(PhoenixPopupModel.BtnCondition.WatchVideo), host.Run("state"));
        }
    }

    [Fact]
    public void ClickingAnAdPausesAdsForAdblockSecOnceClicksAreActive()
    {
        using (var host = Play.Start(Play.Store("", Ads(",\"ClickActiveSec\":\"0\""))))
        {
            host.Run("click HomeScript.Setting", "adclick", "frames 2");
            Assert.Contains("panel AdsPausedPanel", host.Run("state"));
            Assert.NotEqual(string.Empty, DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KPhoenixAdsBlockTime));
            Assert.True(PhoenixAds.Instance.AdblockDeactived());
            host.Run("click PhoenixAdblockActivated.CloseButton", "click SettingScript.CloseSettingUI", "frames 2", "click HomeScript.StoreButton");
            Assert.Contains("panel StorePanel", host.Run("state"));

            // A block time two hours back is past AdblockSec of 3600 seconds, so the pause is
            // expected to be over.
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KPhoenixAdsBlockTime, DateTime.Now.AddHours(-2).Ticks.ToString());
            Assert.False(PhoenixAds.Instance.AdblockDeactived());
        }
        using (var host = Play.Start(Play.Store("", Ads(",\"ClickActiveSec\":\"86400\""))))
        {
            host.Run("click HomeScript.Setting", "adclick", "frames 2");
            Assert.DoesNotContain("AdsPausedPanel", host.Run("state"));
            Assert.Equal(string.Empty, DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KPhoenixAdsBlockTime));
        }
    }

    [Fact]
    public void TheStoredCountryMapsToItsNameAndContinentForTheAdFilters()
    {
        // The country entry is written into a fresh temporary data folder before start; the German
        // entry is expected to give Germany in Europe, which passes the Google filter set to
        // Europe and fails the Facebook filter set to JP.
        string data = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "alnezo-" + Guid.NewGuid().ToString("N"));
        PlayerPrefs.DataFolder = data;
        PlayerPrefs.SetString("country", "{\"as\":\"AS3320\",\"countryCode\":\"de\"}");
        using (var host = Play.Start(Play.Store("", Ads(",\"Google_Filter_Country\":\"Europe\",\"Facebook_Filter_Country\":\"JP\"")), dataFolder: data))
        {
            Assert.Equal("Germany", CountryModel.countryDetail.country);
            Assert.Equal("Europe", CountryModel.countryDetail.continent);
            Assert.True(PhoenixAds.Instance.GoogleFilterCountry());
            Assert.False(PhoenixAds.Instance.FacebookFilterCountry());
            Assert.Equal("Iceland", CountryModel.GetCountryNameByCountryCode("is"));
        }
    }
}
