/*
 * Keeps one interstitial ad object alive across scene loads and loads an ad into it; callers show
 * a loaded ad with ShowInterstitial and then call RequestInterstitial to load the next one.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    private InterstitialAd interstitial;

    public void RequestInterstitial()
    {
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(adUnitId);

        // Load the interstitial with the request.
        this.interstitial.LoadAd(this.CreateAdRequest());
    }

    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder().Build();
    }

    public void ShowInterstitial()
    {
        // Show is skipped until the requested ad has finished loading.
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }
    }

    public void Start()
    {
        // Only the single object tagged Ads survives scene loads; any later copy destroys itself.
        if(GameObject.FindGameObjectsWithTag("Ads").Length == 1)
        {
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
        
        RequestInterstitial();
    }
}
