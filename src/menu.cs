/*
 * Runs the main menu. On Start it finds the tagged AudioManager, shows the sound button sprite
 * that matches the saved preference, requests a top banner ad, and prepares the name parts for the
 * rating link. Button handlers play a click sound, then load the level list or open an external
 * page. Sound switches the stored preference between 1 and 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class menu : MonoBehaviour
{

    public Button sound;
    public Sprite sound_on;
    public Sprite sound_off;
    private AudioManager audioMng;

    private const string banner = "YOUR_AD_UNIT_ID";

    string compName;
    string appName;

    void Start()
    {




        // Needs a scene object tagged Audio that carries an AudioManager, because every button
        // handler later calls it.
        audioMng = GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioManager>();
        // A missing "sound" key defaults to 1, so sound counts as on until it is first toggled.
        if (PlayerPrefs.GetInt("sound", 1) == 1)
        {
            sound.image.sprite = sound_on;
        }
        else
        {
            sound.image.sprite = sound_off;
        }


        //AD
        BannerView bannerView = new BannerView(banner, AdSize.Banner, AdPosition.Top);
        AdRequest req = new AdRequest.Builder().Build();
        bannerView.LoadAd(req);


        compName = Application.companyName;
        appName = Application.productName;
        compName = compName.Replace(" ", string.Empty);
        appName = appName.Replace(" ", string.Empty);
        appName = appName.Replace("'", string.Empty);
    }

   


    public void playButton()
    {
        audioMng.Click();
        SceneManager.LoadScene("Levels");
    }
    public void moreGames()
    {
        audioMng.Click();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=welsanor");
    }
    public void ShowPrivacyPolicy()
    {
        audioMng.Click();
        Application.OpenURL("https://sites.google.com/view/solmezo");
    }
    public void RateUs()
    {
        audioMng.Click();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com." + compName + "." + appName);
    }

    public void Sound()
    {
        if (PlayerPrefs.GetInt("sound", 1) == 0)
        {
            sound.image.sprite = sound_on;
            PlayerPrefs.SetInt("sound", 1);
            audioMng.Click();
        }
        else
        {
            sound.image.sprite = sound_off;
            PlayerPrefs.SetInt("sound", 0);
            audioMng.Click();
        }
    }
}
