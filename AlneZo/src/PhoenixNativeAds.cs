/*
 * Loads a Google native ad into a set of UI objects. For the Recurring type, it also reloads the
 * ad on a timer and whenever the app resumes. RequestNativeAd starts each load, and the SDK
 * callbacks only record the result and reset the refresh timer. Update fills the texts and
 * textures, registers them with the ad and schedules a retry after a failure. AdsClick notes a
 * click, which is reported to PhoenixAds only after the app comes back from the ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using AlneZo;
using UnityEngine.SceneManagement;


public class PhoenixNativeAds : MonoBehaviour
{
    public GameObject
        LogoImage,
        AdChoiceLogoImage,
        BodyText,
        HeadlineText,
        PriceText,
        CallToActionText,
        AdsPanel;
    public Canvas canvas;

    /// <summary>
    /// These two flags carry callback results to Update, which clears each one as it handles it.
    /// </summary>
    bool isAdLoaded = false;
    bool isAdFailed = false;
    UnifiedNativeAd appUnifiedAd;
    bool isColliderClick;

    public PhoenixAdsModel.NativeAdsType type;

    /// <summary>
    /// Set once an ad has loaded and cleared on a failed load. It keeps the panel visible during
    /// reloads and enables the refresh countdown in Update.
    /// </summary>
    bool isOneTimeAdsLoaded;

    AdLoader adLoader;

    void Awake()
    {
        // With a canvas assigned, the object survives scene changes, and SceneManager_sceneLoaded
        // resets the canvas camera to the new main camera.
        if (canvas != null)
        {
            canvas.GetComponent<Canvas>().worldCamera = Camera.main;
            DontDestroyOnLoad(gameObject);
        }
        if (AdsPanel != null)
        {
            AdsPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Seconds left until the next refresh. It is reset to PhoenixAdsModel.NativeRefreshSec
    /// whenever a request starts or a callback arrives.
    /// </summary>
    float NativeBannerTimer = 60;

    public void RequestBanner()
    {
        // Other types ignore this call and load only through RequestNativeAd or a retry.
        if (type == PhoenixAdsModel.NativeAdsType.Recurring)
        {
            IsOneTimeUpdate = false;
            NativeBannerTimer = PhoenixAdsModel.NativeRefreshSec;
            RequestNativeAd();
        }
    }

    void OnEnable()
    {
        SceneManager.sceneLoaded += SceneManager_sceneLoaded;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= SceneManager_sceneLoaded;
    }

    void SceneManager_sceneLoaded(Scene arg0, LoadSceneMode arg1)
    {
        if (canvas != null)
        {
            canvas.GetComponent<Canvas>().worldCamera = Camera.main;
        }
    }

    /// <summary>
    /// The load and failure callbacks only set a flag; the UI is filled and the retry scheduled
    /// here on the main thread, since Unity objects must not be touched from the ad SDK's thread.
    /// </summary>
    void Update()
    {
        if (isAdFailed)
        {
            isAdFailed = false;
            // A failed load is retried after 60 seconds, for every type.
            Invoke(nameof(RequestNativeAd), 60);
        }
        if (isAdLoaded)
        {
            isAdLoaded = false;
            StartCoroutine(GetIconTexture());
            StartCoroutine(GetAdChoicesLogoTexture());
            BodyText.GetComponent<Text>().text = appUnifiedAd.GetBodyText();
            HeadlineText.GetComponent<Text>().text = appUnifiedAd.GetHeadlineText();
            PriceText.GetComponent<Text>().text = appUnifiedAd.GetPrice();
            CallToActionText.GetComponent<Text>().text = appUnifiedAd.GetCallToActionText();

            if (AdsPanel != null)
            {
                AdsPanel.SetActive(true);
            }

            if (!appUnifiedAd.RegisterBodyTextGameObject(BodyText))
            {

            }
            if (!appUnifiedAd.RegisterHeadlineTextGameObject(HeadlineText))
            {

            }
            if (!appUnifiedAd.RegisterPriceGameObject(PriceText))
            {

            }
            if (!appUnifiedAd.RegisterCallToActionGameObject(CallToActionText))
            {

            }
        }

        if (isOneTimeAdsLoaded && type == PhoenixAdsModel.NativeAdsType.Recurring)
        {
            NativeBannerTimer -= Time.deltaTime;

            // The cast truncates toward zero, so the refresh fires once the timer drops below 1:
            // with NativeRefreshSec at 60, that is after about 59 seconds.
            if ((int)NativeBannerTimer <= 0)
            {
                // The countdown stays at or below zero until a callback resets it. IsOneTimeUpdate
                // keeps that from sending a new request every frame.
                if (!IsOneTimeUpdate)
                {
                    IsOneTimeUpdate = true;

                    RequestNativeAd();
                }
            }
        }
    }

    IEnumerator GetIconTexture()
    {
        var iconTexture = appUnifiedAd.GetIconTexture();
        // The texture is read first and assigned one fixed update later.
        yield return new WaitForFixedUpdate();
        LogoImage.GetComponent<RawImage>().texture = iconTexture;
        if (!appUnifiedAd.RegisterIconImageGameObject(LogoImage))
        {

        }
    }

    IEnumerator GetAdChoicesLogoTexture()
    {
        var adchoiceTexture = appUnifiedAd.GetAdChoicesLogoTexture();
        yield return new WaitForFixedUpdate();
        AdChoiceLogoImage.GetComponent<RawImage>().texture = adchoiceTexture;
        if (!appUnifiedAd.RegisterAdChoicesLogoGameObject(AdChoiceLogoImage))
        {

        }
    }


    public void RequestNativeAd()
    {
        // A pending retry is dropped, so repeated calls never run more than one retry chain.
        CancelInvoke(nameof(RequestNativeAd));
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // While offline, the check repeats every 5 seconds until the network is reachable.
            Invoke(nameof(RequestNativeAd), 5);
            return;
        }

        // Without a native Google ad ID, there is no load and no retry.
        if (Singleton<PhoenixAds>.Instance.CurrentAdsId(PhoenixAdsModel.AdsType.Native, PhoenixAdsModel.AdNetwork.Google) == string.Empty)
        {
            return;
        }

        // Before the first successful load the panel stays hidden. After that, the old ad stays on
        // screen while the next one loads.
        if (!isOneTimeAdsLoaded)
        {
            if (AdsPanel != null)
            {
                AdsPanel.SetActive(false);
            }
        }

        // A new loader is built on each request, and the handlers are attached to that new loader.
        adLoader = new AdLoader.Builder(Singleton<PhoenixAds>.Instance.CurrentAdsId(PhoenixAdsModel.AdsType.Native, PhoenixAdsModel.AdNetwork.Google)).ForUnifiedNativeAd().Build();

        adLoader.OnUnifiedNativeAdLoaded += HandleUnifiedNativeAdLoaded;
        adLoader.OnAdFailedToLoad += AdLoader_OnAdFailedToLoad;

        int random = Random.Range(1, int.MaxValue);

        adLoader.LoadAd(PhoenixAds.CreateAdRequest());
    }

    /// <summary>
    /// Reuses the loader from the last RequestNativeAd, so RequestNativeAd must have run first.
    /// </summary>
    public void ThreadRequest()
    {
        adLoader.LoadAd(PhoenixAds.CreateAdRequest());
    }

    void AdLoader_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        PhoenixLogger.PhoenixLog("Is failed to load native ads");
        if (type == PhoenixAdsModel.NativeAdsType.Recurring)
        {
            IsOneTimeUpdate = false;
            NativeBannerTimer = PhoenixAdsModel.NativeRefreshSec;
            // Clearing isOneTimeAdsLoaded stops the countdown until a later load succeeds, which
            // leaves refreshing to the 60-second retry.
            isOneTimeAdsLoaded = false;
        }
        isAdFailed = true;
    }

    void HandleUnifiedNativeAdLoaded(object sender, UnifiedNativeAdEventArgs e)
    {
        if (type == PhoenixAdsModel.NativeAdsType.Recurring)
        {
            IsOneTimeUpdate = false;
            NativeBannerTimer = PhoenixAdsModel.NativeRefreshSec;
            isOneTimeAdsLoaded = true;
            PhoenixLogger.PhoenixLog("Native ads update success");

        }
        appUnifiedAd = e.nativeAd;
        isAdLoaded = true;
    }

    public void AdsClick()
    {
        isColliderClick = true;
    }

    private void OnApplicationPause(bool pause)
    {
        // On resume, a Recurring ad is reloaded at once.
        if (!pause && type == PhoenixAdsModel.NativeAdsType.Recurring)
        {
            IsOneTimeUpdate = false;
            NativeBannerTimer = PhoenixAdsModel.NativeRefreshSec;
            PhoenixLogger.PhoenixLog("Adsfdadf native called");
            RequestNativeAd();
        }
        if (!pause)
        {
            // The flag set by AdsClick is reported only on resume, once the user is back from the
            // ad. It is then cleared, so each click is reported once.
            if (isColliderClick)
            {
                AdsFinalClicked();
                isColliderClick = false;
            }
        }
    }

    void AdsFinalClicked()
    {
        if (type == PhoenixAdsModel.NativeAdsType.Recurring)
        {
            // Recurring ads report their own object's name, and other types report the panel's
            // name.
            PhoenixAdsModel.NativeClickedGameobjectName = gameObject.name;
        }
        else
        {
            PhoenixAdsModel.NativeClickedGameobjectName = AdsPanel.name;
        }
        Singleton<PhoenixAds>.Instance.AdsClick();
    }

    bool IsOneTimeUpdate;
}
