// Stand-in for Facebook Audience Network (AudienceNetwork and AudienceNetwork.Utility). The ad
// service is not rebuilt: a load answers on a later frame, a shown ad prints one line, an
// interstitial closes on a later frame, and Click() is a user's tap. The Android utility bridge
// answers from the engine's screen.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public delegate void FBAdViewBridgeCallback();
    public delegate void FBAdViewBridgeErrorCallback(string error);
    public delegate void FBInterstitialAdBridgeCallback();
    public delegate void FBInterstitialAdBridgeErrorCallback(string error);

    public enum AdSize { BANNER_HEIGHT_50, BANNER_HEIGHT_90, RECTANGLE_HEIGHT_250 }
    public enum AdPosition { CUSTOM, TOP, BOTTOM }

    public class AdView : IDisposable
    {
        readonly string placementId;
        public FBAdViewBridgeCallback AdViewDidLoad;
        public FBAdViewBridgeErrorCallback AdViewDidFailWithError;
        public FBAdViewBridgeCallback AdViewDidClick;
        public static AdView Showing { get; private set; }

        public AdView(string placementId, AdSize size) { this.placementId = placementId; }
        public void Register(GameObject gameObject) { }
        public void LoadAd()
        {
            Engine.Later(() =>
            {
                if (string.IsNullOrEmpty(placementId)) AdViewDidFailWithError?.Invoke("No placement id");
                else AdViewDidLoad?.Invoke();
            });
        }
        public bool Show(AdPosition position)
        {
            Showing = this;
            Console.WriteLine("[ads] Facebook banner shown");
            return true;
        }
        public void Click() { AdViewDidClick?.Invoke(); }
        public void Dispose()
        {
            if (Showing == this) { Showing = null; Console.WriteLine("[ads] Facebook banner removed"); }
        }
    }

    public class InterstitialAd : IDisposable
    {
        readonly string placementId;
        bool loaded;
        public FBInterstitialAdBridgeCallback InterstitialAdDidLoad;
        public FBInterstitialAdBridgeErrorCallback InterstitialAdDidFailWithError;
        public FBInterstitialAdBridgeCallback InterstitialAdDidClick;
        public FBInterstitialAdBridgeCallback InterstitialAdDidClose;
        public static InterstitialAd Showing { get; private set; }

        public InterstitialAd(string placementId) { this.placementId = placementId; }
        public void Register(GameObject gameObject) { }
        public void LoadAd()
        {
            Engine.Later(() =>
            {
                if (string.IsNullOrEmpty(placementId)) InterstitialAdDidFailWithError?.Invoke("No placement id");
                else { loaded = true; InterstitialAdDidLoad?.Invoke(); }
            });
        }
        public bool Show()
        {
            if (!loaded) return false;
            loaded = false;
            Showing = this;
            Console.WriteLine("[ads] Facebook interstitial shown");
            Engine.Later(() => { if (Showing == this) Showing = null; InterstitialAdDidClose?.Invoke(); });
            return true;
        }
        public void Click() { InterstitialAdDidClick?.Invoke(); }
        public void Dispose() { }
    }
}

namespace AudienceNetwork.Utility
{
    public interface IAdUtilityBridge
    {
        double deviceWidth();
        double deviceHeight();
        double width();
        double height();
        double convert(double deviceSize);
        void prepare();
    }

    /// <summary>The Android bridge: sizes in density-independent units of the engine's screen.</summary>
    public class AdUtilityBridgeAndroid : IAdUtilityBridge
    {
        /// <summary>
        /// Density is fixed at 2 in this stub, unlike the SDK's Android bridge, which reads the
        /// device's display density. A 1080-pixel-wide screen therefore always gives width() 540
        /// here.
        /// </summary>
        const double Density = 2.0;
        public double deviceWidth() { return Screen.width; }
        public double deviceHeight() { return Screen.height; }
        public double width() { return Screen.width / Density; }
        public double height() { return Screen.height / Density; }
        public double convert(double deviceSize) { return deviceSize / Density; }
        public void prepare() { }
    }
}
