using System;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// IBannerClient defines the functionality of a BannerView.
    /// </summary>
    public interface IBannerClient
    {
        // AdMob events.
        event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>
        /// Only the load failure event carries its own argument type. The other events pass plain
        /// EventArgs.
        /// </summary>
        event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a new bannerView instance at a given position on the screen.
        void CreateBannerView(string adUnitId, GoogleMobileAds.Api.AdSize adSize,
                              GoogleMobileAds.Api.AdPosition position);

        // Creates a new bannerView instance at a custom position.
        void CreateBannerView(string adUnitId, GoogleMobileAds.Api.AdSize adSize,
                              int x, int y);

        // Loads an ad using the specified ad request.
        void LoadAd(GoogleMobileAds.Api.AdRequest request);

        // Displays the bannerView on the screen.
        void ShowBannerView();

        // Removes the bannerView from the screen.
        void HideBannerView();

        // Destroys the bannerView.
        void DestroyBannerView();
    }
}
