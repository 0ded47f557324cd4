// Stand-in for Google Mobile Ads (GoogleMobileAds.Api). The ad service is not rebuilt: a load
// answers on a later frame with a blank ad, a shown ad opens, prints one line and closes on a later
// frame, a rewarded video also rewards, and Click() is what a user's tap on the ad would raise.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";
        public List<string> TestDevices { get; } = new List<string>();

        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            public Builder AddTestDevice(string deviceId) { request.TestDevices.Add(deviceId); return this; }
            public AdRequest Build() { return request; }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    /// <summary>What every full-screen or banner ad of this stand-in shares.</summary>
    public abstract class StandInAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>The ad a user would see now, if any.</summary>
        public static StandInAd Showing { get; protected set; }
        protected bool loaded;
        protected string kind;

        protected void Load(string adUnitId)
        {
            Engine.Later(() =>
            {
                if (string.IsNullOrEmpty(adUnitId))
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
                else
                {
                    loaded = true;
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
                }
            });
        }

        public bool IsLoaded() { return loaded; }

        protected void Open()
        {
            Console.WriteLine("[ads] Google " + kind + " shown");
            Showing = this;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
        }

        protected void Close()
        {
            if (Showing == this) Showing = null;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>A user's tap on the ad: it leaves the game for the advertiser.</summary>
        public void Click()
        {
            Console.WriteLine("[ads] Google " + kind + " clicked");
            OnAdLeavingApplication?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView : StandInAd
    {
        readonly string adUnitId;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; kind = "banner"; }
        /// <summary>
        /// Loading does not display the banner here; it appears only on Show(). The Google plugin
        /// shows a banner by itself once it has loaded.
        /// </summary>
        public void LoadAd(AdRequest request) { Load(adUnitId); }
        public void Show() { Open(); }
        public void Destroy()
        {
            if (Showing == this) { Showing = null; Console.WriteLine("[ads] Google banner removed"); }
            loaded = false;
        }
    }

    public class InterstitialAd : StandInAd
    {
        readonly string adUnitId;
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; kind = "interstitial"; }
        public void LoadAd(AdRequest request) { Load(adUnitId); }
        public void Show()
        {
            // Show opens an ad even when none has loaded. The Google plugin shows nothing until a
            // load has succeeded.
            loaded = false;
            Open();
            Engine.Later(Close);
        }
        public void Destroy() { loaded = false; }
    }

    public class RewardBasedVideoAd : StandInAd
    {
        public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();
        static RewardBasedVideoAd() { Engine.ResetHooks += () => Instance = new RewardBasedVideoAd(); }
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<EventArgs> OnAdCompleted;
        public event EventHandler<Reward> OnAdRewarded;

        RewardBasedVideoAd() { kind = "rewarded video"; }
        public void LoadAd(AdRequest request, string adUnitId) { Load(adUnitId); }
        public void Show()
        {
            loaded = false;
            Open();
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            Engine.Later(() =>
            {
                OnAdCompleted?.Invoke(this, EventArgs.Empty);
                // The reward is always 1 "coins" in this stub, whereas the Google service sends
                // the type and amount set up for the ad unit.
                OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
                Close();
            });
        }
    }

    public class UnifiedNativeAdEventArgs : EventArgs
    {
        public UnifiedNativeAd nativeAd { get; set; }
    }

    /// <summary>A blank native ad: empty texts and 4x4 blank images.</summary>
    public class UnifiedNativeAd
    {
        public string GetBodyText() { return ""; }
        public string GetHeadlineText() { return ""; }
        public string GetPrice() { return ""; }
        public string GetCallToActionText() { return ""; }
        public Texture2D GetIconTexture() { return new Texture2D(4, 4); }
        public Texture2D GetAdChoicesLogoTexture() { return new Texture2D(4, 4); }
        public bool RegisterBodyTextGameObject(GameObject gameObject) { return gameObject != null; }
        public bool RegisterHeadlineTextGameObject(GameObject gameObject) { return gameObject != null; }
        public bool RegisterPriceGameObject(GameObject gameObject) { return gameObject != null; }
        public bool RegisterCallToActionGameObject(GameObject gameObject) { return gameObject != null; }
        public bool RegisterIconImageGameObject(GameObject gameObject) { return gameObject != null; }
        public bool RegisterAdChoicesLogoGameObject(GameObject gameObject) { return gameObject != null; }
    }

    public class AdLoader
    {
        readonly string adUnitId;
        public event EventHandler<UnifiedNativeAdEventArgs> OnUnifiedNativeAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        AdLoader(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            Engine.Later(() =>
            {
                if (string.IsNullOrEmpty(adUnitId))
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
                else
                {
                    Console.WriteLine("[ads] Google native ad shown");
                    OnUnifiedNativeAdLoaded?.Invoke(this, new UnifiedNativeAdEventArgs { nativeAd = new UnifiedNativeAd() });
                }
            });
        }

        public class Builder
        {
            readonly string adUnitId;
            public Builder(string adUnitId) { this.adUnitId = adUnitId; }
            public Builder ForUnifiedNativeAd() { return this; }
            public AdLoader Build() { return new AdLoader(adUnitId); }
        }
    }
}
