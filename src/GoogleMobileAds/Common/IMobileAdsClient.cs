namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform hook that initializes the SDK with the app id.
    /// </summary>
    public interface IMobileAdsClient
    {
        // Calls underlying SDK Initialize method.
        void Initialize(string appId);
    }
}
