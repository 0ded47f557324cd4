/*
 * Drives the app's banner, interstitial and rewarded-video ads across Google Mobile Ads, Facebook
 * Audience Network and Unity Ads from one singleton MonoBehaviour. SDK callbacks are passed to
 * PhoenixAdsModel handler methods. The state changes (load and request flags, showing a loaded
 * banner, reloading after a close, paying a reward) happen in the PhoenixAdsModel_* methods that
 * OnEnable subscribes to the model's events. Each show decision combines PhoenixAdsModel switches
 * with elapsed-time checks against tick strings read through DatabaseScript: install time,
 * ad-block time, last interstitial and game start. Retries use Invoke with method names as
 * strings, so renaming ShowBanner, Google_RequestVideoAd, VideoAdsContent or
 * WaitVideoMessageRefresh stops those retries without a compile error.
 */
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using System.Linq;
using AudienceNetwork;

namespace AlneZo
{
    /// <summary>
    /// Singleton&lt;PhoenixAds&gt; supplies Instance, which other code here also uses
    /// (Instance.CurrentAdsId, Singleton&lt;PhoenixAds&gt;.Instance.InterstitialAdsClose). The
    /// per-network ad views and interstitial flags below live on this one object.
    /// </summary>
    public class PhoenixAds : Singleton<PhoenixAds>
    {
        #region Event Status
        /// <summary>
        /// Loads the stored ad settings before anything reads them (the ad-click pause among them),
        /// then subscribes to the static model events. OnDisable has to remove exactly the same set,
        /// because static events keep a reference to this object after it is destroyed and a missed
        /// removal would leave handlers firing on a dead instance.
        /// </summary>
        void OnEnable()
        {
            PhoenixAdsModel.SetData();
            PhoenixAdsModel.BannerAdsLoad += PhoenixAdsModel_BannerAdsLoad;
            PhoenixAdsModel.BannerAdsOpen += PhoenixAdsModel_BannerAdsOpen;
            PhoenixAdsModel.BannerAdsClicked += PhoenixAdsModel_BannerAdsClicked;
            PhoenixAdsModel.BannerAdsClosed += PhoenixAdsModel_BannerAdsClosed;
            PhoenixAdsModel.BannerAdsFailed += PhoenixAdsModel_BannerAdsFailed;
            PhoenixAdsModel.InterstitialAdsLoad += PhoenixAdsModel_InterstitialAdsLoad;
            PhoenixAdsModel.InterstitialAdsOpen += PhoenixAdsModel_InterstitialAdsOpen;
            PhoenixAdsModel.InterstitialAdsClicked += PhoenixAdsModel_InterstitialAdsClicked;
            PhoenixAdsModel.InterstitialAdsClosed += PhoenixAdsModel_InterstitialAdsClosed;
            PhoenixAdsModel.InterstitialAdsFailed += PhoenixAdsModel_InterstitialAdsFailed;
            PhoenixAdsModel.VideoAdsLoad += PhoenixAdsModel_VideoAdsLoad;
            PhoenixAdsModel.VideoAdsOpen += PhoenixAdsModel_VideoAdsOpen;
            PhoenixAdsModel.VideoAdsShow += PhoenixAdsModel_VideoAdsShow;
            PhoenixAdsModel.VideoAdsStart += PhoenixAdsModel_VideoAdsStart;
            PhoenixAdsModel.VideoAdsClicked += PhoenixAdsModel_VideoAdsClicked;
            PhoenixAdsModel.VideoAdsRewarded += PhoenixAdsModel_VideoAdsRewarded;
            PhoenixAdsModel.VideoAdsClosed += PhoenixAdsModel_VideoAdsClosed;
            PhoenixAdsModel.VideoAdsFailed += PhoenixAdsModel_VideoAdsFailed;
            PhoenixAdsModel.VideoAdsStatusContent += PhoenixAdsModel_VideoAdsStatusContent;
            // DataUpdated is the only subscription here that is not a PhoenixAdsModel event; it is
            // what starts the first banner and ad loads once remote data arrives.
            PhoenixAPIModel.DataUpdated += PhoenixAPIModel_DataUpdated;
        }

        private void OnDisable()
        {
            PhoenixAdsModel.BannerAdsLoad -= PhoenixAdsModel_BannerAdsLoad;
            PhoenixAdsModel.BannerAdsOpen -= PhoenixAdsModel_BannerAdsOpen;
            PhoenixAdsModel.BannerAdsClicked -= PhoenixAdsModel_BannerAdsClicked;
            PhoenixAdsModel.BannerAdsClosed -= PhoenixAdsModel_BannerAdsClosed;
            PhoenixAdsModel.BannerAdsFailed -= PhoenixAdsModel_BannerAdsFailed;
            PhoenixAdsModel.InterstitialAdsLoad -= PhoenixAdsModel_InterstitialAdsLoad;
            PhoenixAdsModel.InterstitialAdsOpen -= PhoenixAdsModel_InterstitialAdsOpen;
            PhoenixAdsModel.InterstitialAdsClicked -= PhoenixAdsModel_InterstitialAdsClicked;
            PhoenixAdsModel.InterstitialAdsClosed -= PhoenixAdsModel_InterstitialAdsClosed;
            PhoenixAdsModel.InterstitialAdsFailed -= PhoenixAdsModel_InterstitialAdsFailed;
            PhoenixAdsModel.VideoAdsLoad -= PhoenixAdsModel_VideoAdsLoad;
            PhoenixAdsModel.VideoAdsOpen -= PhoenixAdsModel_VideoAdsOpen;
            PhoenixAdsModel.VideoAdsShow -= PhoenixAdsModel_VideoAdsShow;
            PhoenixAdsModel.VideoAdsStart -= PhoenixAdsModel_VideoAdsStart;
            PhoenixAdsModel.VideoAdsClicked -= PhoenixAdsModel_VideoAdsClicked;
            PhoenixAdsModel.VideoAdsRewarded -= PhoenixAdsModel_VideoAdsRewarded;
            PhoenixAdsModel.VideoAdsClosed -= PhoenixAdsModel_VideoAdsClosed;
            PhoenixAdsModel.VideoAdsFailed -= PhoenixAdsModel_VideoAdsFailed;
            PhoenixAdsModel.VideoAdsStatusContent -= PhoenixAdsModel_VideoAdsStatusContent;
            PhoenixAPIModel.DataUpdated -= PhoenixAPIModel_DataUpdated;
        }

        /// <summary>
        /// Only a true result reloads the ad settings and then starts the banner and the first
        /// interstitial and rewarded-video loads. On false the previous values in PhoenixAdsModel stay in use.
        /// </summary>
        public void PhoenixAPIModel_DataUpdated(bool obj)
        {
            if (obj)
            {
                PhoenixAdsModel.SetData();
                ShowBanner();
                Google_RequestInterstitial();
                // Both interstitial networks are requested whatever the priority flags say. Each
                // request method has its own guards (offline, empty id, already loaded or
                // requesting), so a repeated true update does not start duplicate loads.
                Facebook_RequestInterstitial();
                Google_RequestVideoAd();
                // This initializes Unity Ads on every true update. WatchVideo also initializes it,
                // but only when Advertisement.isInitialized is false.
                Advertisement.Initialize(PhoenixAdsModel.Unity_GameId);
            }
        }
        #endregion

        #region Banner Ads
        /// <summary>
        /// Kept across calls so ChangeGoogleBannerAds can destroy the previous view before building
        /// a new one, and so PhoenixAdsModel_BannerAdsLoad can call Show on it.
        /// </summary>
        BannerView Google_BannerView; // Google Banner AD
        /// <summary>
        /// Replaced in ChangeFacebookBannerAds after the old one is disposed;
        /// PhoenixAdsModel_BannerAdsLoad shows whichever view this field holds when the load event
        /// arrives.
        /// </summary>
        AdView Facebook_BannerView; // Facebook Banner AD
        /// <summary>
        /// Set at the top of ChangeFacebookBannerAds and read only when the load event arrives,
        /// because AdView.Show takes the position at show time rather than at construction.
        /// </summary>
        AudienceNetwork.AdPosition Facebook_BannerPosition;

        /// <summary>
        /// Maps a network and ad type to the id to request, switching to the test ids when
        /// PhoenixAdsModel.IsTest is set. Facebook uses a single test id for both banner and
        /// interstitial. Any pair not listed (Facebook Video or Native, or the Unity network)
        /// returns string.Empty, and every caller treats empty as "not configured" and skips the
        /// request. Example: Google plus Interstitial with IsTest false gives Google_InterstrialId;
        /// the same with IsTest true gives Google_Test_InterstrialId.
        /// </summary>
        public string CurrentAdsId(PhoenixAdsModel.AdsType tp, PhoenixAdsModel.AdNetwork net)
        {
            string tempAdsId = string.Empty;
            if (net == PhoenixAdsModel.AdNetwork.Google)
            {
                if (tp == PhoenixAdsModel.AdsType.Banner)
                    tempAdsId = PhoenixAdsModel.IsTest ? PhoenixAdsModel.Google_Test_BannerId : PhoenixAdsModel.Google_BannerId;
                else if (tp == PhoenixAdsModel.AdsType.Interstitial)
                    tempAdsId = PhoenixAdsModel.IsTest ? PhoenixAdsModel.Google_Test_InterstrialId : PhoenixAdsModel.Google_InterstrialId;
                else if (tp == PhoenixAdsModel.AdsType.Video)
                    tempAdsId = PhoenixAdsModel.IsTest ? PhoenixAdsModel.Google_Test_VideoId : PhoenixAdsModel.Google_VideoId;
                else if (tp == PhoenixAdsModel.AdsType.Native)
                    tempAdsId = PhoenixAdsModel.IsTest ? PhoenixAdsModel.Google_Test_NativeId : PhoenixAdsModel.Google_NativeId;
            }
            else if (net == PhoenixAdsModel.AdNetwork.Facebook)
            {
                if (tp == PhoenixAdsModel.AdsType.Banner)
                    tempAdsId = PhoenixAdsModel.IsTest ? PhoenixAdsModel.Facebook_TestId : PhoenixAdsModel.Facebook_BannerId;
                else if (tp == PhoenixAdsModel.AdsType.Interstitial)
                    tempAdsId = PhoenixAdsModel.IsTest ? PhoenixAdsModel.Facebook_TestId : PhoenixAdsModel.Facebook_InterstrialId;
            }
            return tempAdsId;
        }

        /// <summary>
        /// Every Google request (banner, interstitial and rewarded video) is built here. The
        /// simulator and each entry of Google_TestAds_Device_List are registered as test devices,
        /// so those devices receive test ads even when real ids are in use.
        /// </summary>
        public static AdRequest CreateAdRequest()
        {
            AdRequest.Builder adReqBuilder = new AdRequest.Builder();
            adReqBuilder.AddTestDevice(AdRequest.TestDeviceSimulator);
            for (int i = 0; i < PhoenixAdsModel.Google_TestAds_Device_List.Count; i++)
                adReqBuilder.AddTestDevice(PhoenixAdsModel.Google_TestAds_Device_List[i]);

            return adReqBuilder.Build();
        }

        /// <summary>
        /// Returns true when any entry of Google_Filter_Country equals, ignoring case through
        /// ToUpper, the detected country code, country name or continent. With no detected country
        /// code it returns false. Example: a list holding "in" and a detected code "IN" gives true.
        /// InterstitialAds uses this result, when Is_FbPriority is set and Is_FbTesting is not, to
        /// decide whether a loaded Google interstitial goes ahead of a loaded Facebook one.
        /// </summary>
        public bool GoogleFilterCountry()
        {
            if (CountryModel.countryDetail.countryCode == null)
                return false;
            // ToUpper is applied on both sides of each comparison, so the case of the stored
            // entries and of the detected values does not matter.
            List<string> countryCheck = PhoenixAdsModel.Google_Filter_Country.Where(a => a.ToUpper() == CountryModel.countryDetail.countryCode.ToUpper() || a.ToUpper() == CountryModel.countryDetail.country.ToUpper() || a.ToUpper() == CountryModel.countryDetail.continent.ToUpper()).ToList();
            if (countryCheck.Count > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Same matching as GoogleFilterCountry but against Facebook_Filter_Country. When
        /// Is_FbPriority is off, InterstitialAds uses it to decide whether a loaded Facebook
        /// interstitial is shown first.
        /// </summary>
        public bool FacebookFilterCountry()
        {
            if (CountryModel.countryDetail.countryCode == null)
                return false;
            List<string> countryCheck = PhoenixAdsModel.Facebook_Filter_Country.Where(a => a.ToUpper() == CountryModel.countryDetail.countryCode.ToUpper() || a.ToUpper() == CountryModel.countryDetail.country.ToUpper() || a.ToUpper() == CountryModel.countryDetail.continent.ToUpper()).ToList();
            if (countryCheck.Count > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// True while the ad-block window started by an ad click is still running, which holds back
        /// banners and interstitials. The stored value is a DateTime tick count written by
        /// InterstitialAdsClick. Example: block stored at T with AdblockSec "600". At T+300 s, 300
        /// &lt; 600 gives true. At T+700 s the key is reset to empty and false is returned, so
        /// later calls take the empty-string path without parsing. When IsAdsShow is false it
        /// returns false without reading the store.
        /// </summary>
        public bool AdblockDeactived()
        {
            if (PhoenixAdsModel.IsAdsShow)
            {
                string tempAdblockTime = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KPhoenixAdsBlockTime, string.Empty);
                if (tempAdblockTime != string.Empty)
                {
                    // The stored string must be a valid Int64 tick count; Convert.ToInt64 throws
                    // on any other non-empty text.
                    DateTime adblockTime = new DateTime(Convert.ToInt64(tempAdblockTime));
                    if (DateTime.Now.Subtract(adblockTime).TotalSeconds < Convert.ToDouble(PhoenixAdsModel.AdblockSec))
                        return true;
                    else
                    {
                        DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KPhoenixAdsBlockTime, string.Empty, true);
                        return false;
                    }
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Banner and interstitial click events from every network funnel through this one public
        /// entry into the same click handling.
        /// </summary>
        public void AdsClick()
        {
            InterstitialAdsClick();
        }

        /// <summary>
        /// While the panel opened by a counted ad click is active, the close flow is skipped: no
        /// close counter, no PhoenixAdblock popup, no timer reset and no ShowUI. This keeps it from
        /// stacking on top of the click popup.
        /// </summary>
        void AdsClose()
        {
            if (PhoenixAdblockActivated.Instance.PhoenixAdblockPanel.activeSelf)
                return;

            Singleton<PhoenixAds>.Instance.InterstitialAdsClose();
        }


        /// <summary>
        /// Facebook Dispose is wrapped in try/catch so that a view which was already released
        /// cannot stop the teardown. The Google reference is destroyed but not set to null, so
        /// later code must not assume a non-null view is still alive. The native banner built by
        /// GoogleBannerAds is a banner too, so it goes with them.
        /// </summary>
        public void RemoveBannerAds()
        {
            if (Google_BannerView != null)
            {
                Google_BannerView.Destroy();
            }

            // GameObject.Find matches by name and returns only an active object, and only the
            // first one it finds. The native banner is found because GoogleBannerAds names its
            // instance "Native".
            GameObject nativeBanner = GameObject.Find("Native");
            if (nativeBanner != null)
                Destroy(nativeBanner);

            try
            {
                if (Facebook_BannerView != null)
                    Facebook_BannerView.Dispose();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Builds and loads a standard Google banner at the given position. When offline it
        /// schedules ShowBanner in 120 s rather than calling itself, so every ShowBanner gate is
        /// checked again before the next attempt. An empty banner id returns without scheduling any
        /// retry. A successful load reaches PhoenixAdsModel_BannerAdsLoad, which shows the view. A
        /// failed load reaches PhoenixAdsModel_BannerAdsFailed, which schedules ShowBanner after 60
        /// s.
        /// </summary>
        public void ChangeGoogleBannerAds(GoogleMobileAds.Api.AdPosition bannerAdPosition)
        {
            //for image ads

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Invoke("ShowBanner", 120);
                return;
            }

            PhoenixLogger.PhoenixLog("Banner Ad : " + CurrentAdsId(PhoenixAdsModel.AdsType.Banner, PhoenixAdsModel.AdNetwork.Google));
            if (CurrentAdsId(PhoenixAdsModel.AdsType.Banner, PhoenixAdsModel.AdNetwork.Google) == string.Empty)
                return;

            // Only one Google banner view is held at a time, so the previous one is destroyed
            // before the field is overwritten.
            if (Google_BannerView != null)
                Google_BannerView.Destroy();

            Google_BannerView = new BannerView(CurrentAdsId(PhoenixAdsModel.AdsType.Banner, PhoenixAdsModel.AdNetwork.Google), GoogleMobileAds.Api.AdSize.Banner, bannerAdPosition);
            // The handlers are attached before LoadAd so none of the load outcomes can arrive
            // without a listener.
            Google_BannerView.OnAdLoaded += GoogleBannerAdLoaded;
            Google_BannerView.OnAdFailedToLoad += GoogleBannerAdFailedToLoad;
            Google_BannerView.OnAdOpening += GoogleBannerAdOpened;
            Google_BannerView.OnAdClosed += GoogleBannerAdClosed;
            Google_BannerView.OnAdLeavingApplication += GoogleBannerAdLeftApplication;

            Google_BannerView.LoadAd(CreateAdRequest());
        }

        /// <summary>
        /// Leaving the app from a banner is reported as a click. PhoenixAdsModel_BannerAdsClicked,
        /// subscribed in OnEnable, is where clicks lead on to AdsClick.
        /// </summary>
        void GoogleBannerAdLeftApplication(object sender, System.EventArgs e)
        {
            PhoenixAdsModel.BannerHandlerClicked(PhoenixAdsModel.AdNetwork.Google);
        }

        void GoogleBannerAdClosed(object sender, System.EventArgs e)
        {
            PhoenixAdsModel.BannerHandlerClosed(PhoenixAdsModel.AdNetwork.Google);
        }

        void GoogleBannerAdOpened(object sender, System.EventArgs e)
        {
            PhoenixAdsModel.BannerHandlerOpen(PhoenixAdsModel.AdNetwork.Google);
        }

        void GoogleBannerAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
        {
            // The SDK's failure message is passed on as text; PhoenixAdsModel_BannerAdsFailed logs
            // it and schedules the next ShowBanner.
            PhoenixAdsModel.BannerHandlerFailed(PhoenixAdsModel.AdNetwork.Google, e.Message.ToString());
        }

        void GoogleBannerAdLoaded(object sender, EventArgs e)
        {
            //display at here
            PhoenixAdsModel.BannerHandlerLoad(PhoenixAdsModel.AdNetwork.Google);
        }

        /// <summary>
        /// Facebook counterpart of ChangeGoogleBannerAds. The position is stored before the offline
        /// check so that a later load shows at the last requested place. When offline it retries
        /// through ShowBanner after 60 s. The old view is disposed even if the id then turns out to
        /// be empty, so an empty Facebook id leaves no Facebook banner at all.
        /// </summary>
        public void ChangeFacebookBannerAds(AudienceNetwork.AdPosition bannerAdPosition)
        {
            Facebook_BannerPosition = bannerAdPosition;
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Invoke("ShowBanner", 60);
                return;
            }

            try
            {
                if (Facebook_BannerView != null)
                    Facebook_BannerView.Dispose();
            }
            catch
            {

            }
            if (CurrentAdsId(PhoenixAdsModel.AdsType.Banner, PhoenixAdsModel.AdNetwork.Facebook) == string.Empty)
                return;

            // The ad size is fixed at a 50-unit-high banner; only the screen position varies
            // between calls.
            Facebook_BannerView = new AdView(CurrentAdsId(PhoenixAdsModel.AdsType.Banner, PhoenixAdsModel.AdNetwork.Facebook), AudienceNetwork.AdSize.BANNER_HEIGHT_50);

            //remove old gameobject to prevent duplication

            for (int i = 0; i < transform.childCount; i++)
                Destroy(transform.GetChild(i).gameObject);

            // A fresh instance of PhoenixManager.Instance.Prefab is created under this object; the
            // new AdView is registered to it.
            GameObject bannerEmpty = Instantiate(PhoenixManager.Instance.Prefab, transform) as GameObject;
            bannerEmpty.transform.parent = transform;
            Facebook_BannerView.Register(bannerEmpty);

            // All Facebook callbacks are assigned before LoadAd, so a quick load or error still
            // reaches the model handlers.
            Facebook_BannerView.AdViewDidLoad = delegate ()
            {
                //display at here
                PhoenixAdsModel.BannerHandlerLoad(PhoenixAdsModel.AdNetwork.Facebook);
            };

            Facebook_BannerView.AdViewDidFailWithError = delegate (string error)
            {
                PhoenixAdsModel.BannerHandlerFailed(PhoenixAdsModel.AdNetwork.Facebook, error);
            };

            Facebook_BannerView.AdViewDidClick = delegate ()
            {
                PhoenixAdsModel.BannerHandlerClicked(PhoenixAdsModel.AdNetwork.Facebook);
            };

            Facebook_BannerView.LoadAd();
        }

        /// <summary>
        /// Entry point for banners, called after data updates and by the timed retries. All four
        /// gates must pass: IsAdsShow, Is_Admin_AdsShow, no running ad-block window, and
        /// MiniBannerSec elapsed since install. When any gate fails, the method schedules itself
        /// again after 60 s and keeps polling until they pass. When both Is_FbPriority and
        /// Is_FbTesting are set, nothing is requested and no retry is scheduled. Every other
        /// passing case goes to GoogleBannerAds.
        /// </summary>
        public void ShowBanner()
        {
            if (PhoenixAdsModel.IsAdsShow && PhoenixAdsModel.Is_Admin_AdsShow && !AdblockDeactived() && BannerAdsMinmumTime())
            {
                if (PhoenixAdsModel.Is_FbPriority)
                {
                    if (PhoenixAdsModel.Is_FbTesting)
                    {
                    }
                    else
                    {
                        GoogleBannerAds();
                    }
                }
                else
                {
                    GoogleBannerAds();
                }
            }
            else
            {
                Invoke("ShowBanner", 60);
            }
        }

        /// <summary>
        /// True once MiniBannerSec seconds have passed since the stored install time. When no
        /// install time is stored, the current time is used as the default, so the elapsed time is
        /// about zero and the result is false unless MiniBannerSec is zero or less. Unlike
        /// IsPhoenixPopLoadSec it does not write that default back. Example: installed 100 s ago
        /// with MiniBannerSec "300" gives false, and ShowBanner tries again 60 s later.
        /// </summary>
        bool BannerAdsMinmumTime()
        {
            DateTime appInstalledTime = new DateTime(Convert.ToInt64(DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledTime, DateTime.Now.Ticks.ToString())));
            if (DateTime.Now.Subtract(appInstalledTime).TotalSeconds >= Convert.ToDouble(PhoenixAdsModel.MiniBannerSec))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Prefers a Google native banner when a native id is configured, and otherwise falls back
        /// to a standard banner at the bottom. The prefab loaded from Resources must be named
        /// "Native" and must carry a PhoenixNativeAds component, or GetComponent returns null and
        /// the next lines throw. The instance is renamed to "Native" (dropping Unity's "(Clone)"
        /// suffix) so that RemoveBannerAds and InterstitialAdsClick can find it by name.
        /// </summary>
        public void GoogleBannerAds()
        {
            PhoenixLogger.PhoenixLog("Native Banner Ad : " + CurrentAdsId(PhoenixAdsModel.AdsType.Native, PhoenixAdsModel.AdNetwork.Google));
            if (CurrentAdsId(PhoenixAdsModel.AdsType.Native, PhoenixAdsModel.AdNetwork.Google) == string.Empty)
            {
                PhoenixLogger.PhoenixLog("Native Banner failed");
                ChangeGoogleBannerAds(GoogleMobileAds.Api.AdPosition.Bottom);
            }
            else
            {
                PhoenixLogger.PhoenixLog("Native Banner request load");
                GameObject myNative1 = Resources.Load("Native") as GameObject;
                GameObject Native1 = Instantiate(myNative1) as GameObject;
                Native1.name = "Native";
                Native1.GetComponent<PhoenixNativeAds>().type = PhoenixAdsModel.NativeAdsType.Banner;
                Native1.GetComponent<PhoenixNativeAds>().RequestBanner();
            }
        }

        /// <summary>
        /// Bottom-positioned Facebook banner; ShowBanner itself only ever routes to
        /// GoogleBannerAds.
        /// </summary>
        public void FacebookBannerAds()
        {
            ChangeFacebookBannerAds(AudienceNetwork.AdPosition.BOTTOM); // Facebook Banner AD
        }
        #endregion

        #region Interstitial Ads
        GoogleMobileAds.Api.InterstitialAd Google_InterstitialView; // Google Interstitial AD
        AudienceNetwork.InterstitialAd Facebook_InterstitialView; // Facebook Interstitial AD
        /// <summary>
        /// For each network, the Load flag means an ad is loaded and not yet shown, clicked or
        /// closed. The Requesting flag means a load has been started and neither a load nor a
        /// failure event has arrived yet. The request methods set Requesting and return early while
        /// either flag is true, which limits each network to one pending interstitial. The
        /// PhoenixAdsModel_InterstitialAds* handlers clear both flags.
        /// </summary>
        bool Google_IsInterstitialLoad, Google_IsInterstitialRequesting, Facebook_IsInterstitialLoad, Facebook_IsInterstitialRequesting;

        /// <summary>
        /// The guards run in order: offline, no configured id, already loaded, already loading.
        /// Passing all of them replaces the view and starts one new load.
        /// </summary>
        public void Google_RequestInterstitial()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
                return;
            if (CurrentAdsId(PhoenixAdsModel.AdsType.Interstitial, PhoenixAdsModel.AdNetwork.Google) == string.Empty)
                return;

            if (Google_IsInterstitialLoad)
                return;
            if (Google_IsInterstitialRequesting)
                return;

            // The previous Google interstitial is destroyed before its reference is replaced, so
            // only one native instance is held.
            if (Google_InterstitialView != null)
                Google_InterstitialView.Destroy();

            Google_InterstitialView = new GoogleMobileAds.Api.InterstitialAd(Instance.CurrentAdsId(PhoenixAdsModel.AdsType.Interstitial, PhoenixAdsModel.AdNetwork.Google));

            // Register for ad events.
            Google_InterstitialView.OnAdLoaded += GoogleInterstitialAdsLoaded;
            Google_InterstitialView.OnAdFailedToLoad += GoogleInterstitialAdsFailedToLoad;
            Google_InterstitialView.OnAdOpening += GoogleInterstitialAdsOpened;
            Google_InterstitialView.OnAdClosed += GoogleInterstitialAdsClosed;
            Google_InterstitialView.OnAdLeavingApplication += GoogleInterstitialAdsLeftApplication;
            Google_InterstitialView.LoadAd(CreateAdRequest());

            // Set after LoadAd. PhoenixAdsModel_InterstitialAdsLoad or
            // PhoenixAdsModel_InterstitialAdsFailed clears it once the outcome arrives.
            Google_IsInterstitialRequesting = true;
        }

        /// <summary>
        /// Shows only when the flag and the SDK's IsLoaded both agree. The flag is cleared at once,
        /// so a second InterstitialAds call before the close event cannot show the same ad again;
        /// the close handler then requests the next one.
        /// </summary>
        public void Google_ShowInterstitialAds()
        {
            if (Google_IsInterstitialLoad && Google_InterstitialView != null && Google_InterstitialView.IsLoaded())
            {
                Google_InterstitialView.Show();
                Google_IsInterstitialLoad = false;
            }
        }

        void GoogleInterstitialAdsLeftApplication(object sender, System.EventArgs e)
        {
            PhoenixAdsModel.InterstitialHandlerClicked(PhoenixAdsModel.AdNetwork.Google);
        }

        void GoogleInterstitialAdsClosed(object sender, System.EventArgs e)
        {
            PhoenixAdsModel.InterstitialHandlerClosed(PhoenixAdsModel.AdNetwork.Google);
        }

        void GoogleInterstitialAdsOpened(object sender, System.EventArgs e)
        {
            PhoenixAdsModel.InterstitialHandlerOpen(PhoenixAdsModel.AdNetwork.Google);
        }

        void GoogleInterstitialAdsFailedToLoad(object sender, AdFailedToLoadEventArgs e)
        {
            PhoenixAdsModel.InterstitialHandlerFailed(PhoenixAdsModel.AdNetwork.Google, e.Message.ToString());
        }

        void GoogleInterstitialAdsLoaded(object sender, System.EventArgs e)
        {
            PhoenixAdsModel.InterstitialHandlerLoad(PhoenixAdsModel.AdNetwork.Google);
        }

        /// <summary>
        /// Mirrors Google_RequestInterstitial with the same four guards. The previous Facebook view
        /// is replaced here without being disposed, and the new one is registered to this
        /// GameObject.
        /// </summary>
        public void Facebook_RequestInterstitial()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
                return;
            if (CurrentAdsId(PhoenixAdsModel.AdsType.Interstitial, PhoenixAdsModel.AdNetwork.Facebook) == string.Empty)
                return;

            if (Facebook_IsInterstitialLoad)
                return;
            if (Facebook_IsInterstitialRequesting)
                return;

            Facebook_InterstitialView = new AudienceNetwork.InterstitialAd(CurrentAdsId(PhoenixAdsModel.AdsType.Interstitial, PhoenixAdsModel.AdNetwork.Facebook));
            Facebook_InterstitialView.Register(this.gameObject);

            // The callbacks are assigned before LoadAd so the model sees the load, error, click
            // and close for this view.
            Facebook_InterstitialView.InterstitialAdDidLoad = delegate ()
            {
                PhoenixAdsModel.InterstitialHandlerLoad(PhoenixAdsModel.AdNetwork.Facebook);
            };

            Facebook_InterstitialView.InterstitialAdDidFailWithError = delegate (string error)
            {
                PhoenixAdsModel.InterstitialHandlerFailed(PhoenixAdsModel.AdNetwork.Facebook, error);
            };

            Facebook_InterstitialView.InterstitialAdDidClick = delegate ()
            {
                PhoenixAdsModel.InterstitialHandlerClicked(PhoenixAdsModel.AdNetwork.Facebook);
            };

            Facebook_InterstitialView.InterstitialAdDidClose = delegate ()
            {
                PhoenixAdsModel.InterstitialHandlerClosed(PhoenixAdsModel.AdNetwork.Facebook);
            };

            Facebook_InterstitialView.LoadAd();
            Facebook_IsInterstitialRequesting = true;
        }

        /// <summary>
        /// Relies only on the Load flag, which PhoenixAdsModel_InterstitialAdsLoad sets after a
        /// Facebook load, so Facebook_InterstitialView is non-null whenever the flag is true.
        /// </summary>
        public void Facebook_ShowInterstitial()
        {
            if (Facebook_IsInterstitialLoad)
            {
                Facebook_InterstitialView.Show();
                Facebook_IsInterstitialLoad = false;
            }
        }

        /// <summary>
        /// Runs after an interstitial closes, unless the click panel is up. Once
        /// IsPhoenixPopLoadSec passes, each close is counted. The PhoenixAdblock popup appears on
        /// every close when InterClosePhoenixPop is 0. Otherwise it appears on the first counted
        /// close and then whenever more than InterClosePhoenixPop closes have passed since the last
        /// popup. Example with InterClosePhoenixPop 2 and both counters starting at 0: close 1
        /// shows (last = 1). Closes 2 and 3 do not, since 1 + 2 &lt; 2 and 1 + 2 &lt; 3 are false.
        /// Close 4 shows (3 &lt; 4, last = 4), then close 7, and so on.
        /// </summary>
        void InterstitialAdsClose()
        {
            if (IsPhoenixPopLoadSec())
            {
                PhoenixAdsModel.InterstitialCounter++;
                if (PhoenixAdsModel.InterClosePhoenixPop == 0)
                {
                    PhoenixAdblock.Instance.ShowAdblockPopUp();
                }
                else if (PhoenixAdsModel.GamePlayLastInterstitialLoad == 0)
                {
                    PhoenixAdsModel.GamePlayLastInterstitialLoad = PhoenixAdsModel.InterstitialCounter;
                    PhoenixAdblock.Instance.ShowAdblockPopUp();
                }
                else if (PhoenixAdsModel.GamePlayLastInterstitialLoad + PhoenixAdsModel.InterClosePhoenixPop < PhoenixAdsModel.InterstitialCounter)
                {
                    PhoenixAdsModel.GamePlayLastInterstitialLoad = PhoenixAdsModel.InterstitialCounter;
                    PhoenixAdblock.Instance.ShowAdblockPopUp();
                }
                // Both branches reset the last-interstitial time, so InterIntervalSec in
                // InterstitialAdsTimeAchieve counts from this close.
                PhoenixAdsModel.InterstitialTimeTicks = DateTime.Now.Ticks.ToString();
            }
            else
                PhoenixAdsModel.InterstitialTimeTicks = DateTime.Now.Ticks.ToString();

            // The open/close UI is shown whether or not the popup was.
            PhoenixInterstrialOpenClose.ShowUI();
        }

        /// <summary>
        /// True once the interstitial-skip delay has passed since install. On first use it stores
        /// the current time as the install time and stores "120" as the delay, so both keys are
        /// filled after one call. Example: installed 90 s ago with the default 120 gives false; at
        /// 130 s it gives true.
        /// </summary>
        bool IsPhoenixPopLoadSec()
        {
            string tempBannerAdsTime = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledTime, string.Empty);
            if (tempBannerAdsTime == string.Empty)
            {
                tempBannerAdsTime = DateTime.Now.Ticks.ToString();
                DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledTime, tempBannerAdsTime, true);
            }
            DateTime bannerAdsTime = new DateTime(Convert.ToInt64(tempBannerAdsTime));
            string tempBannerAdsSecond = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KInterSkipLoadSec, string.Empty);
            if (tempBannerAdsSecond == string.Empty)
            {
                // Default delay of 120 seconds, written once so later reads find a value.
                tempBannerAdsSecond = "120";
                DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KInterSkipLoadSec, tempBannerAdsSecond, true);
            }
            if (DateTime.Now.Subtract(bannerAdsTime).TotalSeconds >= Convert.ToDouble(tempBannerAdsSecond))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Handles any counted ad click. After ClickActiveSec since install it starts the ad-block
        /// window by storing the current ticks, removes banners, shows the activated popup and
        /// destroys the native objects. Both name branches destroy "Native" and "Native2" and
        /// differ only in order. A NativeClickedGameobjectName of any other value destroys neither.
        /// Before ClickActiveSec, the click only resets the interstitial interval and asks for new
        /// interstitials.
        /// </summary>
        void InterstitialAdsClick()
        {
            if (IsClickActive())
            {
                // This tick string is what AdblockDeactived compares against AdblockSec.
                DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KPhoenixAdsBlockTime, DateTime.Now.Ticks.ToString(), true);
                RemoveBannerAds();
                PhoenixAdblockActivated.Instance.ShowAdblockPopUp();

                if (PhoenixAdsModel.NativeClickedGameobjectName == "Native")
                {
                    GameObject TempNative2 = GameObject.Find("Native2") as GameObject;
                    if (TempNative2 != null)
                        Destroy(TempNative2);
                    
                    GameObject TempNative1 = GameObject.Find("Native") as GameObject;
                    if (TempNative1 != null)
                        Destroy(TempNative1);
                }
                else if (PhoenixAdsModel.NativeClickedGameobjectName == "Native2")
                {
                    GameObject TempNative1 = GameObject.Find("Native") as GameObject;
                    if (TempNative1 != null)
                        Destroy(TempNative1);
                    
                    GameObject TempNative2 = GameObject.Find("Native2") as GameObject;
                    if (TempNative2 != null)
                        Destroy(TempNative2);
                }
            }
            else
            {
                // Restarts the InterIntervalSec wait from the click, so the next interstitial is
                // held back for a full interval.
                PhoenixAdsModel.InterstitialTimeTicks = DateTime.Now.Ticks.ToString();

                // This checks the stored Facebook interstitial id directly rather than
                // CurrentAdsId, so in test mode the real id decides whether Facebook is asked;
                // Facebook_RequestInterstitial then checks CurrentAdsId itself.
                if (PhoenixAdsModel.Facebook_InterstrialId != string.Empty)
                    Facebook_RequestInterstitial();

                // For interstitial clicks, the clicked handler has already cleared the Load flag,
                // so this request is not stopped by it; the Requesting guard still applies.
                Google_RequestInterstitial();
            }
        }

        /// <summary>
        /// True once ClickActiveSec seconds have passed since install. When no install time is
        /// stored, the current time is used, giving about zero seconds and therefore false unless
        /// ClickActiveSec is zero or less.
        /// </summary>
        bool IsClickActive()
        {
            string tempBannerAdsTime = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledTime, DateTime.Now.Ticks.ToString());
            DateTime bannerAdsTime = new DateTime(Convert.ToInt64(tempBannerAdsTime));
            if (DateTime.Now.Subtract(bannerAdsTime).TotalSeconds >= Convert.ToDouble(PhoenixAdsModel.ClickActiveSec))
                return true;
            else
                return false;
        }

        /// <summary>
        /// PhoenixAdsModel.GameStartTime must hold a tick count. True once StartInterstrialSec
        /// seconds have passed since it, which keeps interstitials off right after a game starts.
        /// </summary>
        public bool InterstitialAdsGameStart()
        {
            DateTime gameStartTime = new DateTime(Convert.ToInt64(PhoenixAdsModel.GameStartTime));
            if (DateTime.Now.Subtract(gameStartTime).TotalSeconds >= Convert.ToDouble(PhoenixAdsModel.StartInterstrialSec))
                return true;
            else
                return false;
        }

        /// <summary>
        /// isFirstTime skips the interval check entirely. Otherwise it waits InterIntervalSec from
        /// the last close, click or early click recorded in InterstitialTimeTicks. Example: last
        /// close 40 s ago with InterIntervalSec "60" gives false.
        /// </summary>
        public bool InterstitialAdsTimeAchieve(bool isFirstTime)
        {
            if (isFirstTime)
                return true;

            DateTime lastInterstrialAds = new DateTime(Convert.ToInt64(PhoenixAdsModel.InterstitialTimeTicks));
            if (DateTime.Now.Subtract(lastInterstrialAds).TotalSeconds >= Convert.ToDouble(PhoenixAdsModel.InterIntervalSec))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Shows an interstitial when all six gates pass; if any fails, nothing happens and nothing
        /// is scheduled. With Is_FbPriority and Is_FbTesting set, only Facebook is used. With
        /// Is_FbPriority alone, the order is Google when loaded and the country is listed, then
        /// Facebook if loaded, then Google if loaded, and otherwise both are requested. Without
        /// Is_FbPriority, Facebook goes first only when loaded, listed and configured. Most show
        /// branches also request the other network so a spare ad is loading.
        /// </summary>
        public void InterstitialAds(bool isFirstTime = false)
        {
            if (PhoenixAdsModel.IsAdsShow && PhoenixAdsModel.Is_Admin_AdsShow && InterstitialAdsMinmumTime() && !AdblockDeactived() && InterstitialAdsTimeAchieve(isFirstTime) && InterstitialAdsGameStart())
            {
                if (PhoenixAdsModel.Is_FbPriority)
                {
                    if (PhoenixAdsModel.Is_FbTesting)
                    {
                        if (Facebook_IsInterstitialLoad)
                        {
                            PhoenixLogger.PhoenixLog("Fb_InterstitialAds_Played");
                            Facebook_ShowInterstitial();
                        }
                        else if (CurrentAdsId(PhoenixAdsModel.AdsType.Interstitial, PhoenixAdsModel.AdNetwork.Facebook) != string.Empty)
                            Facebook_RequestInterstitial();
                    }
                    else
                    {
                        if (Google_IsInterstitialLoad && GoogleFilterCountry())
                        {
                            PhoenixLogger.PhoenixLog("G_InterstitialAds_Played");
                            Google_ShowInterstitialAds();

                            if (!Facebook_IsInterstitialLoad && CurrentAdsId(PhoenixAdsModel.AdsType.Interstitial, PhoenixAdsModel.AdNetwork.Facebook) != string.Empty)
                                Facebook_RequestInterstitial();
                        }
                        else if (Facebook_IsInterstitialLoad)
                        {
                            PhoenixLogger.PhoenixLog("Fb_InterstitialAds_Played");
                            Facebook_ShowInterstitial();
                        }
                        else if (Google_IsInterstitialLoad)
                        {
                            if (CurrentAdsId(PhoenixAdsModel.AdsType.Interstitial, PhoenixAdsModel.AdNetwork.Facebook) != string.Empty)
                                Facebook_RequestInterstitial();

                            PhoenixLogger.PhoenixLog("G_InterstitialAds_Played");
                            Google_ShowInterstitialAds();
                        }
                        else if (!Google_IsInterstitialLoad)
                        {
                            if (CurrentAdsId(PhoenixAdsModel.AdsType.Interstitial, PhoenixAdsModel.AdNetwork.Facebook) != string.Empty)
                                Facebook_RequestInterstitial();

                            PhoenixLogger.PhoenixLog("G_InterstitialAds_Request");
                            Google_RequestInterstitial();
                        }
                    }
                }
                else
                {
                    // All three conditions are needed for Facebook to go first: a loaded ad, a
                    // country listed in Facebook_Filter_Country, and a configured id.
                    if (Facebook_IsInterstitialLoad && FacebookFilterCountry() && CurrentAdsId(PhoenixAdsModel.AdsType.Interstitial, PhoenixAdsModel.AdNetwork.Facebook) != string.Empty)
                    {
                        Facebook_ShowInterstitial();

                        if (!Google_IsInterstitialLoad)
                            Google_RequestInterstitial();
                    }
                    else if (Google_IsInterstitialLoad)
                    {
                        PhoenixLogger.PhoenixLog("G_InterstitialAds_Played");
                        Google_ShowInterstitialAds();
                    }
                    else if (Facebook_IsInterstitialLoad && CurrentAdsId(PhoenixAdsModel.AdsType.Interstitial, PhoenixAdsModel.AdNetwork.Facebook) != string.Empty)
                    {
                        Facebook_ShowInterstitial();

                        Google_RequestInterstitial();
                    }
                    else if (!Facebook_IsInterstitialLoad)
                    {
                        Google_RequestInterstitial();

                        if (CurrentAdsId(PhoenixAdsModel.AdsType.Interstitial, PhoenixAdsModel.AdNetwork.Facebook) != string.Empty)
                            Facebook_RequestInterstitial();
                    }
                }
            }
        }

        /// <summary>
        /// Runs the same gates and branch order as InterstitialAds, with isFirstTime false, but
        /// only reports whether a show would happen; nothing is shown or requested. The two methods
        /// have to be kept in step when either changes.
        /// </summary>
        public bool IsInterstrialAdsReadyForOpenClose()
        {
            if (PhoenixAdsModel.IsAdsShow && PhoenixAdsModel.Is_Admin_AdsShow && InterstitialAdsMinmumTime() && !AdblockDeactived() && InterstitialAdsTimeAchieve(false) && InterstitialAdsGameStart())
            {
                if (PhoenixAdsModel.Is_FbPriority)
                {
                    if (PhoenixAdsModel.Is_FbTesting)
                    {
                        if (Facebook_IsInterstitialLoad)
                        {
                            return true;
                        }
                        return false;
                    }
                    else
                    {
                        if (Google_IsInterstitialLoad && GoogleFilterCountry())
                        {
                            return true;
                        }
                        else if (Facebook_IsInterstitialLoad)
                        {
                            return true;
                        }
                        else if (Google_IsInterstitialLoad)
                        {
                            return true;
                        }
                        else
                            return false;
                    }
                }
                else
                {
                    if (Facebook_IsInterstitialLoad && FacebookFilterCountry() && CurrentAdsId(PhoenixAdsModel.AdsType.Interstitial, PhoenixAdsModel.AdNetwork.Facebook) != string.Empty)
                    {
                        return true;
                    }
                    else if (Google_IsInterstitialLoad)
                    {
                        return true;
                    }
                    else if (Facebook_IsInterstitialLoad && CurrentAdsId(PhoenixAdsModel.AdsType.Interstitial, PhoenixAdsModel.AdNetwork.Facebook) != string.Empty)
                    {
                        return true;
                    }
                    else
                        return false;
                }
            }
            else
                return false;
        }

        /// <summary>
        /// Any non-empty value under KIsAdsShow turns interstitials off entirely, whatever its
        /// content. Otherwise it is true once MiniInterSec seconds have passed since install. With
        /// no stored install time the current time is used, which gives false unless MiniInterSec
        /// is zero or less.
        /// </summary>
        bool InterstitialAdsMinmumTime()
        {
            string tempIsAdsShow = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KIsAdsShow, string.Empty);
            if (tempIsAdsShow != string.Empty)
                return false;

            string tempAppInstalledTime = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledTime, DateTime.Now.Ticks.ToString());
            DateTime appInstalledTime = new DateTime(Convert.ToInt64(tempAppInstalledTime));
            if (DateTime.Now.Subtract(appInstalledTime).TotalSeconds >= Convert.ToDouble(PhoenixAdsModel.MiniInterSec))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same KIsAdsShow check as InterstitialAdsMinmumTime, but measured against MiniNativeSec.
        /// It also stores the install time on first use, so the wait starts from the first call
        /// when none was stored.
        /// </summary>
        public bool NativeStoreAdsMinmumTime()
        {
            string tempIsAdsShow = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KIsAdsShow, string.Empty);
            if (tempIsAdsShow != string.Empty)
                return false;

            string tempAppInstalledTime = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledTime, string.Empty);
            if (tempAppInstalledTime == string.Empty)
            {
                tempAppInstalledTime = DateTime.Now.Ticks.ToString();
                DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledTime, tempAppInstalledTime, true);
            }

            DateTime appInstalledTime = new DateTime(Convert.ToInt64(tempAppInstalledTime));
            if (DateTime.Now.Subtract(appInstalledTime).TotalSeconds >= Convert.ToDouble(PhoenixAdsModel.MiniNativeSec))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region Video Ads
        /// <summary>
        /// RewardBasedVideoAd.Instance is one shared object, so this field is assigned once and its
        /// handlers are attached once; later requests reuse it.
        /// </summary>
        RewardBasedVideoAd Google_RewardedVideoView; // Google Rewarded Video AD

        /// <summary>
        /// Called from the main video button. Offline shows the internet popup. A ready Google
        /// video is shown first, then a ready Unity video. If neither is ready, the wait message is
        /// shown and Unity Ads is initialized if it was not.
        /// </summary>
        public void WatchVideo()// for main video ad button
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.Internet);
                return;
            }
            if (!Google_IsVideoAdReady())
            {
                if (!RequestUnityVideoAds())
                {
                    PhoenixLogger.PhoenixLog("PleaseWaitPopUp");
                    WaitVideoMessage();
                    if (!Advertisement.isInitialized)
                        Advertisement.Initialize(PhoenixAdsModel.Unity_GameId);
                }
                else
                    ShowUnityVideoAds();
            }
            else
            {
                PhoenixLogger.PhoenixLog("ShowVideo");
                Google_ShowVideoAd();
            }
        }

        /// <summary>
        /// The first tap in a window shows the WatchVideoPoor message and any further tap shows
        /// WatchVideo. Every call schedules a reset of the counter 5 s later. Example: a tap at 0 s
        /// shows Poor (counter 1), a tap at 2 s shows WatchVideo (counter 2), and the reset
        /// scheduled at 0 s clears it at 5 s.
        /// </summary>
        public void WaitVideoMessage()
        {
            if (PhoenixAdsModel.isWatchVideoWaitMessage == 0)
                MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.WatchVideoPoor);
            else
                MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.WatchVideo);

            PhoenixAdsModel.isWatchVideoWaitMessage++;
            Invoke("WaitVideoMessageRefresh", 5);
        }

        public void WaitVideoMessageRefresh()
        {
            PhoenixAdsModel.isWatchVideoWaitMessage = 0;
        }

        /// <summary>
        /// Reports the same readiness WatchVideo acts on, Google first then Unity, without showing
        /// anything. Both checks return false when offline.
        /// </summary>
        public bool WatchVideoStatus()
        {
            if (!Google_IsVideoAdReady())
            {
                if (!RequestUnityVideoAds())
                {
                    return false;
                }
                else
                    return true;
            }
            else
                return true;
        }

        /// <summary>
        /// Sends a readiness message through VideoAdsHandlerStatusContent and reschedules itself
        /// every 2 seconds. Once started, it keeps running until the Invoke is cancelled.
        /// </summary>
        public void VideoAdsContent()
        {
            if (!Google_IsVideoAdReady())
            {
                if (!RequestUnityVideoAds())
                {
                    PhoenixAdsModel.VideoAdsHandlerStatusContent("Waiting for Video Ad");
                }
                else
                    PhoenixAdsModel.VideoAdsHandlerStatusContent("It is ready to watch Unity Video");
            }
            else
                PhoenixAdsModel.VideoAdsHandlerStatusContent("It is ready to watch Google Video");

            Invoke("VideoAdsContent", 2);
        }

        /// <summary>
        /// When offline it retries every 5 s; an empty video id stops with no retry. Handlers are
        /// attached only when the field is null, because the SDK instance is shared and attaching
        /// again would deliver each event twice. LoadAd runs on every call, including those from
        /// the close and failure handlers.
        /// </summary>
        public void Google_RequestVideoAd()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Invoke("Google_RequestVideoAd", 5);
                return;
            }
            if (CurrentAdsId(PhoenixAdsModel.AdsType.Video, PhoenixAdsModel.AdNetwork.Google) == string.Empty)
                return;

            if (Google_RewardedVideoView == null)
            {
                Google_RewardedVideoView = RewardBasedVideoAd.Instance;

                // Called when an ad request has successfully loaded.
                Google_RewardedVideoView.OnAdLoaded += Google_RewardBasedVideoLoaded;
                // Called when an ad request failed to load.
                Google_RewardedVideoView.OnAdFailedToLoad += Google_RewardBasedVideoFailedToLoad;
                // Called when an ad is shown.
                Google_RewardedVideoView.OnAdOpening += Google_RewardBasedVideoOpened;
                // Called when the ad has finished playing.
                Google_RewardedVideoView.OnAdCompleted += Google_RewardBasedVideoShow;
                // Called when the ad starts to play.
                Google_RewardedVideoView.OnAdStarted += Google_RewardBasedVideoStarted;
                // Called when the user should be rewarded for watching a video.
                Google_RewardedVideoView.OnAdRewarded += Google_RewardBasedVideoRewarded;
                // Called when the ad is closed.
                Google_RewardedVideoView.OnAdClosed += Google_RewardBasedVideoClosed;
                // Called when the ad click caused the user to leave the application.
                Google_RewardedVideoView.OnAdLeavingApplication += Google_RewardBasedVideoLeftApplication;
            }

            Google_RewardedVideoView.LoadAd(CreateAdRequest(), CurrentAdsId(PhoenixAdsModel.AdsType.Video, PhoenixAdsModel.AdNetwork.Google));
        }

        /// <summary>
        /// Returns false while offline even if a video is already loaded, so WatchVideo falls
        /// through to Unity or the wait message.
        /// </summary>
        public bool Google_IsVideoAdReady()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
                return false;
            if (Google_RewardedVideoView != null)
                return Google_RewardedVideoView.IsLoaded();
            return false;
        }

        /// <summary>
        /// No null check: callers must first confirm readiness through Google_IsVideoAdReady, which
        /// needs Google_RewardedVideoView to be set.
        /// </summary>
        public void Google_ShowVideoAd()
        {
            if (Google_RewardedVideoView.IsLoaded())
                Google_RewardedVideoView.Show();
        }

        void Google_RewardBasedVideoLeftApplication(object sender, System.EventArgs e)
        {
            PhoenixAdsModel.VideoHandlerClicked(PhoenixAdsModel.AdNetwork.Google);
        }

        /// <summary>
        /// Loading the next video right after a close keeps one ready for the next button press.
        /// </summary>
        void Google_RewardBasedVideoClosed(object sender, System.EventArgs e)
        {
            PhoenixAdsModel.VideoHandlerClosed(PhoenixAdsModel.AdNetwork.Google);

            Google_RequestVideoAd();
        }

        void Google_RewardBasedVideoRewarded(object sender, GoogleMobileAds.Api.Reward e)
        {
            PhoenixLogger.PhoenixLog("Google Rewarded");
            PhoenixAdsModel.VideoHandlerRewarded(PhoenixAdsModel.AdNetwork.Google);
        }

        void Google_RewardBasedVideoStarted(object sender, System.EventArgs e)
        {
            PhoenixAdsModel.VideoHandlerStart(PhoenixAdsModel.AdNetwork.Google);
            PhoenixLogger.PhoenixLog("Google _ VideoAdsStart");
        }

        void Google_RewardBasedVideoOpened(object sender, System.EventArgs e)
        {
            PhoenixLogger.PhoenixLog("Google _ VideoAdsOpen");
            PhoenixAdsModel.VideoHandlerOpen(PhoenixAdsModel.AdNetwork.Google);
        }

        /// <summary>
        /// OnAdCompleted (playback finished) is reported to the model as a show, which is separate
        /// from the reward event.
        /// </summary>
        void Google_RewardBasedVideoShow(object sender, System.EventArgs e)
        {
            PhoenixLogger.PhoenixLog("Google _ VideoAdsShow");
            PhoenixAdsModel.VideoHandlerShow(PhoenixAdsModel.AdNetwork.Google);
        }

        /// <summary>
        /// A failed load schedules another Google_RequestVideoAd in 60 s, which keeps retrying
        /// until a load succeeds.
        /// </summary>
        void Google_RewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs e)
        {
            Invoke("Google_RequestVideoAd", 60);
            PhoenixLogger.PhoenixLog("Google _ VideoAdsFailed");
            PhoenixAdsModel.VideoHandlerFailed(PhoenixAdsModel.AdNetwork.Google, e.Message.ToString());
        }

        void Google_RewardBasedVideoLoaded(object sender, System.EventArgs e)
        {
            PhoenixLogger.PhoenixLog("Google _ VideoAdsLoad");
            PhoenixAdsModel.VideoHandlerLoad(PhoenixAdsModel.AdNetwork.Google);
        }

        /// <summary>
        /// Does nothing unless Advertisement.IsReady(). The outcome of the show arrives in
        /// HandleUnityVideoShowResult.
        /// </summary>
        public void ShowUnityVideoAds()
        {
            if (Advertisement.IsReady())
            {
                PhoenixLogger.PhoenixLog("UnityAds_ShowVideo");
                var options = new ShowOptions { resultCallback = HandleUnityVideoShowResult };
                Advertisement.Show(PhoenixAdsModel.Unity_PlacementId, options);
            }
        }

        /// <summary>
        /// Only reports Unity Ads readiness, returning false when offline; it starts no load.
        /// </summary>
        public bool RequestUnityVideoAds()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
                return false;
            return Advertisement.IsReady();
        }

        /// <summary>
        /// Finished pays the reward through the model. Skipped is reported as a click, not a
        /// failure. Failed passes the enum name as the message.
        /// </summary>
        public void HandleUnityVideoShowResult(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished: PhoenixAdsModel.VideoHandlerRewarded(PhoenixAdsModel.AdNetwork.Unity); break;
                case ShowResult.Skipped: PhoenixAdsModel.VideoHandlerClicked(PhoenixAdsModel.AdNetwork.Unity); break;
                case ShowResult.Failed: PhoenixAdsModel.VideoHandlerFailed(PhoenixAdsModel.AdNetwork.Unity, result.ToString()); break;
            }

            // The return value is discarded; the call only queries readiness.
            RequestUnityVideoAds();
        }

        /// <summary>
        /// Grants PhoenixStoreModel.VideoCoins as chips through the coin collector UI, clears the
        /// pending video type and restores the sound volume to 1.
        /// </summary>
        public void RewardVideoWatchDone()
        {
            CoinCollectorScript.Instance.ShowCoinCollectorUI(PhoenixStoreModel.VideoCoins, CoinCollectorScript.TypeCollector.Chips, 0);

            PhoenixAdsModel.VType = PhoenixAdsModel.VideoType.None;
            Singleton<PhoenixSound>.Instance.SetVolume(1f);
        }

        /// <summary>
        /// This and the next handlers for video start, open, show, load, failure, close and click
        /// only log, choosing the text by network.
        /// </summary>
        public void PhoenixAdsModel_VideoAdsStart(PhoenixAdsModel.AdNetwork obj)
        {
            if (obj == PhoenixAdsModel.AdNetwork.Google)
            {
                PhoenixLogger.PhoenixLog("Google Video-Start : Network Adview");
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Facebook)
            {
                PhoenixLogger.PhoenixLog("Facebook Video-Start : Network Adview");
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Unity)
            {
                PhoenixLogger.PhoenixLog("Unity Video-Start : Network Adview");
            }

        }

        public void PhoenixAdsModel_VideoAdsOpen(PhoenixAdsModel.AdNetwork obj)
        {
            if (obj == PhoenixAdsModel.AdNetwork.Google)
            {
                PhoenixLogger.PhoenixLog("Google Video-Opened : Network Adview");
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Facebook)
            {
                PhoenixLogger.PhoenixLog("Facebook Video-Opened : Network Adview");
            }

            else if (obj == PhoenixAdsModel.AdNetwork.Unity)
            {
                PhoenixLogger.PhoenixLog("Unity Video-Opened : Network Adview");
            }

        }

        public void PhoenixAdsModel_VideoAdsShow(PhoenixAdsModel.AdNetwork obj)
        {
            if (obj == PhoenixAdsModel.AdNetwork.Google)
            {
                PhoenixLogger.PhoenixLog("Google Video-Show : Network Adview");
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Facebook)
            {
                PhoenixLogger.PhoenixLog("Facebook Video-Show : Network Adview");
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Unity)
            {
                PhoenixLogger.PhoenixLog("Unity Video-Show : Network Adview");
            }
        }

        public void PhoenixAdsModel_VideoAdsLoad(PhoenixAdsModel.AdNetwork obj)
        {
            if (obj == PhoenixAdsModel.AdNetwork.Google)
            {
                PhoenixLogger.PhoenixLog("Google Video-Load : Network Adview");
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Facebook)
            {
                PhoenixLogger.PhoenixLog("Facebook Video-Load : Network Adview");
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Unity)
            {
                PhoenixLogger.PhoenixLog("Unity Video-Load : Network Adview");
            }
        }

        public void PhoenixAdsModel_VideoAdsFailed(PhoenixAdsModel.AdNetwork obj, string message)
        {
            if (obj == PhoenixAdsModel.AdNetwork.Google)
            {
                PhoenixLogger.PhoenixLog("Google Video-Failed : Network Adview : " + message);
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Facebook)
            {
                PhoenixLogger.PhoenixLog("Facebook Video-Failed : Network Adview : " + message);
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Unity)
            {
                PhoenixLogger.PhoenixLog("Unity Video-Failed : Network Adview : " + message);
            }
        }

        public void PhoenixAdsModel_VideoAdsClosed(PhoenixAdsModel.AdNetwork obj)
        {
            if (obj == PhoenixAdsModel.AdNetwork.Google)
            {
                PhoenixLogger.PhoenixLog("Google Video-Closed : Network Adview");
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Facebook)
            {
                PhoenixLogger.PhoenixLog("Facebook Video-Closed : Network Adview");
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Unity)
            {
                PhoenixLogger.PhoenixLog("Unity Video-Closed : Network Adview");
            }
        }

        public void PhoenixAdsModel_VideoAdsClicked(PhoenixAdsModel.AdNetwork obj)
        {
            if (obj == PhoenixAdsModel.AdNetwork.Google)
            {
                PhoenixLogger.PhoenixLog("Google Video-Clicked : Network Adview");
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Facebook)
            {
                PhoenixLogger.PhoenixLog("Facebook Video-Clicked : Network Adview");
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Unity)
            {
                PhoenixLogger.PhoenixLog("Unity Video-Clicked : Network Adview");
            }
        }

        /// <summary>
        /// Every network's reward goes through RewardVideoWatchDone, so changing the payout there
        /// changes it for Google and for Unity's Finished result alike.
        /// </summary>
        void PhoenixAdsModel_VideoAdsRewarded(PhoenixAdsModel.AdNetwork obj)
        {
            if (obj == PhoenixAdsModel.AdNetwork.Google)
            {
                RewardVideoWatchDone();
                PhoenixLogger.PhoenixLog("Google Video-Rewarded : Network Adview");
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Facebook)
            {
                RewardVideoWatchDone();
                PhoenixLogger.PhoenixLog("Facebook Video-Rewarded : Network Adview");
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Unity)
            {
                RewardVideoWatchDone();
                PhoenixLogger.PhoenixLog("Unity Video-Rewarded : Network Adview");
            }
        }

        /// <summary>
        /// Subscribed in OnEnable but does nothing with the text.
        /// </summary>
        void PhoenixAdsModel_VideoAdsStatusContent(string content)
        {

        }
        #endregion

        #region Interstitial Ads
        /// <summary>
        /// Logging only; opening does not change any interstitial flag.
        /// </summary>
        public void PhoenixAdsModel_InterstitialAdsOpen(PhoenixAdsModel.AdNetwork obj)
        {
            if (obj == PhoenixAdsModel.AdNetwork.Google)
            {
                PhoenixLogger.PhoenixLog("Google Interstrial-Open : Network Adview");
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Facebook)
            {
                PhoenixLogger.PhoenixLog("Facebook Interstrial-Open : Network Adview");
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Unity)
            {
                PhoenixLogger.PhoenixLog("Unity Interstrial-Open : Network Adview");
            }
        }

        /// <summary>
        /// A successful load marks the ad ready and ends the request, which lets InterstitialAds
        /// show it and stops further requests for that network until it is used. The Unity branch
        /// only logs.
        /// </summary>
        public void PhoenixAdsModel_InterstitialAdsLoad(PhoenixAdsModel.AdNetwork obj)
        {
            if (obj == PhoenixAdsModel.AdNetwork.Google)
            {
                Google_IsInterstitialLoad = true;
                Google_IsInterstitialRequesting = false;
                PhoenixLogger.PhoenixLog("Google Interstrial-Load : Network Adview");
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Facebook)
            {
                Facebook_IsInterstitialLoad = true;
                Facebook_IsInterstitialRequesting = false;
                PhoenixLogger.PhoenixLog("Facebook Interstrial-Load : Network Adview");
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Unity)
            {
                PhoenixLogger.PhoenixLog("Unity Interstrial-Load : Network Adview");
            }
        }

        /// <summary>
        /// Clearing both flags lets the next request go through. No retry is scheduled here; the
        /// next InterstitialAds call, click, close or data update asks again.
        /// </summary>
        public void PhoenixAdsModel_InterstitialAdsFailed(PhoenixAdsModel.AdNetwork obj, string message)
        {
            if (obj == PhoenixAdsModel.AdNetwork.Google)
            {
                Google_IsInterstitialLoad = false;
                Google_IsInterstitialRequesting = false;
                PhoenixLogger.PhoenixLog("Google Interstrial-Failed : Network Adview : " + message);
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Facebook)
            {
                Facebook_IsInterstitialRequesting = false;
                Facebook_IsInterstitialLoad = false;
                PhoenixLogger.PhoenixLog("Facebook Interstrial-Failed : Network Adview : " + message);
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Unity)
            {
                PhoenixLogger.PhoenixLog("Unity Interstrial-Failed : Network Adview : " + message);
            }
        }

        /// <summary>
        /// The Load flag is cleared before the request so the request's guard does not return
        /// early, then the close flow in AdsClose runs.
        /// </summary>
        public void PhoenixAdsModel_InterstitialAdsClosed(PhoenixAdsModel.AdNetwork obj)
        {
            if (obj == PhoenixAdsModel.AdNetwork.Google)
            {
                Google_IsInterstitialLoad = false;
                Google_RequestInterstitial();
                AdsClose();
                PhoenixLogger.PhoenixLog("Google Interstrial-Closed : Network Adview");
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Facebook)
            {
                Facebook_IsInterstitialLoad = false;
                Facebook_RequestInterstitial();
                AdsClose();
                PhoenixLogger.PhoenixLog("Facebook Interstrial-Closed : Network Adview");
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Unity)
            {
                PhoenixLogger.PhoenixLog("Unity Interstrial-Closed : Network Adview");
            }
        }

        /// <summary>
        /// Clearing the Load flag first means the clicked ad is not shown again, and the
        /// early-click branch of InterstitialAdsClick can request a replacement.
        /// </summary>
        public void PhoenixAdsModel_InterstitialAdsClicked(PhoenixAdsModel.AdNetwork obj)
        {
            if (obj == PhoenixAdsModel.AdNetwork.Google)
            {
                Google_IsInterstitialLoad = false;
                AdsClick();
                PhoenixLogger.PhoenixLog("Google Interstrial-Clicked : Network Adview");
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Facebook)
            {
                Facebook_IsInterstitialLoad = false;
                AdsClick();
                PhoenixLogger.PhoenixLog("Facebook Interstrial-Clicked : Network Adview");
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Unity)
            {
                PhoenixLogger.PhoenixLog("Unity Interstrial-Clicked : Network Adview");
            }
        }
        #endregion

        #region Banner Ads
        public void PhoenixAdsModel_BannerAdsOpen(PhoenixAdsModel.AdNetwork obj)
        {
            if (obj == PhoenixAdsModel.AdNetwork.Google)
            {
                PhoenixLogger.PhoenixLog("Google Banner-Open : Network Adview");
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Facebook)
            {
                PhoenixLogger.PhoenixLog("Facebook Banner-Open : Network Adview");
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Unity)
            {
                PhoenixLogger.PhoenixLog("Unity Banner-Open : Network Adview");
            }
        }

        /// <summary>
        /// Shows the banner when its load event arrives, using the view currently in the field and,
        /// for Facebook, the stored position.
        /// </summary>
        public void PhoenixAdsModel_BannerAdsLoad(PhoenixAdsModel.AdNetwork obj)
        {
            if (obj == PhoenixAdsModel.AdNetwork.Google)
            {
                Google_BannerView.Show();
                PhoenixLogger.PhoenixLog("Google Banner-Load : Network Adview");
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Facebook)
            {
                Facebook_BannerView.Show(Facebook_BannerPosition);
                PhoenixLogger.PhoenixLog("Facebook Banner-Load : Network Adview");
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Unity)
            {
                PhoenixLogger.PhoenixLog("Unity Banner-Load : Network Adview");
            }
        }

        /// <summary>
        /// After any failure, from any network, ShowBanner is scheduled in 60 s so all gates are
        /// checked again before the next attempt.
        /// </summary>
        public void PhoenixAdsModel_BannerAdsFailed(PhoenixAdsModel.AdNetwork obj, string message)
        {
            if (obj == PhoenixAdsModel.AdNetwork.Google)
            {
                PhoenixLogger.PhoenixLog("Google Banner-Failed : Network Adview : " + message);
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Facebook)
            {
                PhoenixLogger.PhoenixLog("Facebook Banner-Failed : Network Adview : " + message);
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Unity)
            {
                PhoenixLogger.PhoenixLog("Unity Banner-Failed : Network Adview : " + message);
            }

            Invoke("ShowBanner", 60);
        }

        /// <summary>
        /// Logging only; closing a banner does not reload it.
        /// </summary>
        public void PhoenixAdsModel_BannerAdsClosed(PhoenixAdsModel.AdNetwork obj)
        {
            if (obj == PhoenixAdsModel.AdNetwork.Google)
            {
                PhoenixLogger.PhoenixLog("Google Banner-Closed : Network Adview");
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Facebook)
            {
                PhoenixLogger.PhoenixLog("Facebook Banner-Closed : Network Adview");
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Unity)
            {
                PhoenixLogger.PhoenixLog("Unity Banner-Closed : Network Adview");
            }
        }

        /// <summary>
        /// Banner clicks from Google and Facebook take the same path as interstitial clicks, so
        /// they can also start the ad-block window and remove the banners.
        /// </summary>
        public void PhoenixAdsModel_BannerAdsClicked(PhoenixAdsModel.AdNetwork obj)
        {
            if (obj == PhoenixAdsModel.AdNetwork.Google)
            {
                AdsClick();
                PhoenixLogger.PhoenixLog("Google Banner-Clicked : Network Adview");
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Facebook)
            {
                AdsClick();
                PhoenixLogger.PhoenixLog("Facebook Banner-Clicked : Network Adview");
            }
            else if (obj == PhoenixAdsModel.AdNetwork.Unity)
            {
                PhoenixLogger.PhoenixLog("Unity Banner-Clicked : Network Adview");
            }
        }
        #endregion
    }
}
