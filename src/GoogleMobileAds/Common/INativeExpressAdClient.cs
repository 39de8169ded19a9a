using System;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Mirrors IBannerClient: the same five events and the same create, load, show, hide and
    /// destroy steps, at a preset or custom position.
    /// </summary>
    public interface INativeExpressAdClient
    {
        // AdMob events.
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a new nativeExpressAdView instance at a smart banner position on the screen.
        void CreateNativeExpressAdView(string adUnitId, GoogleMobileAds.Api.AdSize adSize,
                                       GoogleMobileAds.Api.AdPosition position);

        // Creates a new nativeExpressAdView instance at a custom position.
        void CreateNativeExpressAdView(string adUnitId, GoogleMobileAds.Api.AdSize adSize, int x,
                                       int y);

        // Loads an ad using the specified ad request.
        void LoadAd(GoogleMobileAds.Api.AdRequest request);

        // Displays the nativeExpressAdView on the screen.
        void ShowNativeExpressAdView();

        // Removes the nativeExpressAdView from the screen.
        void HideNativeExpressAdView();

        // Destroys the nativeExpressAdView.
        void DestroyNativeExpressAdView();
    }
}
