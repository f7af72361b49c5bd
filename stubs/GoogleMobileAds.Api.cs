// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api), an ad service that isn't rebuilt here:
// a banner loads once MobileAds is initialised and while the device reports reachability. Opening,
// closing and leaving need a tap on a real banner, so nothing raises them here.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        internal static bool initialized;
        public static void Initialize(string appId) => initialized = true;
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Top }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

#pragma warning disable CS0067
    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize size, AdPosition position) { }

        public void LoadAd(AdRequest request) {
            string problem = !MobileAds.initialized ? "MobileAds is not initialized"
                : UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.NotReachable
                ? "No network" : null;
            if (problem == null) {
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            } else {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = problem });
            }
        }
    }
}
