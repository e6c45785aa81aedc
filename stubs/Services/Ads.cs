// Ad stand-ins for Unity Ads (UnityEngine.Advertisements) and Google Mobile Ads (GoogleMobileAds.Api): no network, so no ad ever loads.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Initialize(string gameId, bool testMode) { Debug.Log("Unity Ads: initialize " + gameId + (testMode ? " in test mode" : "")); }
        /// <summary>
        /// IsReady always gives false in this stub, unlike Unity Ads, which reports whether an ad
        /// is ready to show.
        /// </summary>
        public static bool IsReady() { return false; }
        public static void Show(ShowOptions options) { options.resultCallback?.Invoke(ShowResult.Failed); }
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs { }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { UnityEngine.Debug.Log("Google Mobile Ads: new banner view " + adUnitId); }
        /// <summary>
        /// LoadAd always raises OnAdFailedToLoad here, so OnAdLoaded never fires, unlike the real
        /// plugin, which requests an ad.
        /// </summary>
        public void LoadAd(AdRequest request) { OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill: offline" }); }
        public void Show() { }
        public void Hide() { }
        public void Destroy() { UnityEngine.Debug.Log("Google Mobile Ads: banner view destroyed"); }
    }

    public class InterstitialAd
    {
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill: offline" }); }
        public bool IsLoaded() { return false; }
        public void Show() { }
    }
}
