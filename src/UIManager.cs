/*
 * Drives in-game UI buttons: it loads the level list or a game scene, opens a store rating page,
 * and toggles pause. Start must run before RateUs, because Start builds the page identifier from
 * the company and product names. Each scene load first restores the time scale to 1, since a
 * paused game leaves it at 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class UIManager : MonoBehaviour
{

    string compName;
    string appName;
    bool paused = false;
    
    // Use this for initialization
    void Start()
    {
        compName = Application.companyName;
        appName = Application.productName;
        // Spaces are removed from both names and apostrophes from the product name, so "My Game's"
        // becomes "MyGames".
        compName = compName.Replace(" ", string.Empty);
        appName = appName.Replace(" ", string.Empty);
        appName = appName.Replace("'", string.Empty);

    }

    //MENU BUTTONS
    public void menuButton() {
        Time.timeScale = 1;
        SceneManager.LoadScene("Levels");
    }

    public void restartButton() {
        Time.timeScale = 1;
        SceneManager.LoadScene("Game");
    }

    public void restartButton1()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("Game 1");
    }

    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com." + compName + "." + appName);
    }

    public GameObject gameEnd_panel;

    public void Pause()
    {
        if (paused)
        {
            gameEnd_panel.SetActive(false);
            Time.timeScale = 1;
            paused = !paused;
        }
        else
        {
            Time.timeScale = 0;
            paused = !paused;
            gameEnd_panel.SetActive(true);
        }

    }
}
