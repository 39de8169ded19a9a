/*
 * Runs a timed round: one coroutine counts timeLeft down each second, captures a screenshot at one
 * second left and then loads the Finish scene, while another shows an ad every 40 seconds. Update
 * tops the "Enemy" tagged objects up to ten at RespPoint, and UpdateCount raises the kill count
 * and stores score and bestScore in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.IO;
using UnityEngine.Advertisements;

public class GameController : MonoBehaviour
{
    public Text timerText;
    public int timeLeft;
    public AudioManager audio_mng;
    public MarklessAR camera;
    private string screenShotPath;
    private string ScreenshotName = "screenshot.png";
    public Text enemyCount;
    [SerializeField]
    private GameObject enemyPrefab;
    private GameObject _enemy;
    private GameObject respPoint;
    private int enemyDied;

    void Start()
    {
        // Matches the file Application.CaptureScreenshot writes for a bare name, so an old
        // screenshot can be deleted before a new one is taken.
        screenShotPath = Application.persistentDataPath + "/" + ScreenshotName;
        timerText.text = timeLeft.ToString();
        StartCoroutine("Timer");
        StartCoroutine("DoMessage");
        enemyDied = 0;
        enemyCount.text = enemyDied.ToString();
        respPoint = GameObject.Find("RespPoint");
    }
    private IEnumerator Timer()
    {
        while (true)
        {
            TimerTick();
            yield return new WaitForSeconds(1);
        }
    }
    private void TimerTick()
    {
        if (timeLeft > 0)
        {
            timeLeft -= 1;
            timerText.text = timeLeft.ToString();
            // With timeLeft 3, ticks show 2, then 1 (capture), then 0, and the next tick loads
            // Finish.
            if (timeLeft == 1)
            {
                if (File.Exists(screenShotPath))
                {
                    File.Delete(screenShotPath);
                }
                Application.CaptureScreenshot(ScreenshotName);
            }
        }
        else
        {
            SceneManager.LoadScene("Finish");
        }
    }
    private IEnumerator DoMessage()
    {
        while (true)
        {
            Message();
            yield return new WaitForSeconds(40);
        }
    }
    private void Message()
    {
        Advertisement.Show();
    }
    private void Update()
    {
        // At most one enemy spawns per frame, so the count climbs back to ten over several frames.
        if (GameObject.FindGameObjectsWithTag("Enemy").Length < 10)
        {
            _enemy = Instantiate(enemyPrefab);
            _enemy.transform.parent = respPoint.transform.parent;
            _enemy.transform.position = respPoint.transform.position;
            _enemy.GetComponent<RectTransform>().localScale = new Vector3(10f, 10f, 10f);
        }
    }
    public void UpdateCount()
    {
        audio_mng.SmashSound();
        enemyDied += 1;
        enemyCount.text = enemyDied.ToString();
        PlayerPrefs.SetInt("score", enemyDied);
        // GetInt gives 0 for a missing key, so the first kill sets bestScore to 1.
        if (enemyDied > PlayerPrefs.GetInt("bestScore"))
        {
            PlayerPrefs.SetInt("bestScore", enemyDied);
        }
    }
    public void Menu()
    {
        camera.cam.Stop();
        SceneManager.LoadScene("Menu");
    }
}
