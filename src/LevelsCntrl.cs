/*
 * Drives a weapon-select screen that shows one weapon object at a time, with next and previous
 * buttons that wrap around. Each weapon button stores a weapon number under the weapon key in
 * PlayerPrefs and loads the Game scene. On start it shows an interstitial if one is loaded and
 * requests the next.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelsCntrl : MonoBehaviour
{
    GoogleMobileAdsDemoScript _gmAds;

    public GameObject[] weapon;

    AudioManager audioMng;

    /// <summary>
    /// Index of the weapon on show, kept between 0 and weapon.Length - 1.
    /// </summary>
    int i;
    // Start is called before the first frame update
    void Start()
    {
        i = 0;
        weapon[i].SetActive(true);

        audioMng = GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioManager>();

        _gmAds = GameObject.Find("GoogleAds").GetComponent<GoogleMobileAdsDemoScript>();
        _gmAds.ShowInterstitial();
        _gmAds.RequestInterstitial();
    }

    public void nextWeapon()
    {
        audioMng.Click();
        weapon[i].SetActive(false);
        i++;
        // Wraps forward; with 3 weapons, i goes 2, then 3, which resets to 0.
        if (i == weapon.Length)
        {
            i = 0;
        }
        weapon[i].SetActive(true);
    }

    public void previousWeapon()
    {
        audioMng.Click();
        weapon[i].SetActive(false);
        i--;
        // Wraps backward; with 3 weapons, i goes from 0 to -1, which resets to 2.
        if (i < 0)
        {
            i = weapon.Length - 1;
        }
        weapon[i].SetActive(true);
    }

    public void colt()
    {
        // The game scene reads this number in its Start to pick the weapon object, sound,
        // animation and magazine size.
        PlayerPrefs.SetInt("weapon", 1);
        RestartButton();
    }

    public void ak()
    {
        PlayerPrefs.SetInt("weapon", 2);
        RestartButton();
    }

    public void uzi()
    {
        PlayerPrefs.SetInt("weapon", 3);
        RestartButton();
    }

    public void revolver()
    {
        PlayerPrefs.SetInt("weapon", 4);
        RestartButton();
    }

    public void machinegun()
    {
        PlayerPrefs.SetInt("weapon", 5);
        RestartButton1();
    }

    public void chainsaw()
    {
        PlayerPrefs.SetInt("weapon", 7);
        RestartButton1();
    }

    public void RestartButton()
    {
        audioMng.Click();
        SceneManager.LoadScene("Game");
    }

    public void RestartButton1()
    {
        audioMng.Click();
        SceneManager.LoadScene("Game");
    }

    public void MenuButton()
    {
        audioMng.Click();
        SceneManager.LoadScene("Menu");
    }
}
