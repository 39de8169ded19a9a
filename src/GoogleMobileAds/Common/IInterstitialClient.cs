using System;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// IInterstitialClient is an interface for interstitial implementations at the mediation
    /// adapter layer.
    /// </summary>
    public interface IInterstitialClient
    {
        // AdMob events
        event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>
        /// Only the load failure event carries its own argument type. The other events pass plain
        /// EventArgs.
        /// </summary>
        event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Calls underlying SDK CreateInterstitialAd method.
        void CreateInterstitialAd(string adUnitId);

        // Calls underlying SDK LoadAd method.
        void LoadAd(GoogleMobileAds.Api.AdRequest request);

        // Calls underlying SDK IsLoaded method.
        bool IsLoaded();

        // Calls underlying SDK Show method.
        void ShowInterstitial();

        // Calls underlying SDK DestroyInterstitial method.
        void DestroyInterstitial();
    }
}
