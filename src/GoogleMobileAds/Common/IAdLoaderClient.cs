using System;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Loader side of native ads. It loads a request and reports either a custom template ad or a
    /// failure.
    /// </summary>
    public interface IAdLoaderClient
    {
        // AdMob events
        event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Ad callback methods
        event EventHandler<GoogleMobileAds.Api.CustomNativeEventArgs>
            OnCustomNativeTemplateAdLoaded;

        // Loads an ad using the specified ad request.
        void LoadAd(GoogleMobileAds.Api.AdRequest request);
    }
}
