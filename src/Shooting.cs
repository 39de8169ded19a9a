/*
 * Runs a timed bottle-shooting round. Start shows an ad, starts a once-a-second countdown and sets
 * the weapon object, sound, animation and magazine from the stored weapon number. Shoot, called by
 * clicked targets, plays effects, counts bottle hits and moves through half-second shot locks and
 * 2.2-second reloads. The round ends when the bottle count reaches zero or the countdown runs out.
 * GameEnd then records the best time, hides the weapon and 3D canvas and shows the result on the
 * end panel, which Pause also uses as its pause panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Shooting : MonoBehaviour
{
    /// <summary>
    /// Flipped by each Pause call; true while Time.timeScale is 0.
    /// </summary>
    bool paused;

    public Text timerText;
    /// <summary>
    /// Seconds remaining; public, so its starting value comes from the scene, and TimerTick lowers
    /// it by one each second.
    /// </summary>
    public int timeLeft;
    /// <summary>
    /// Seconds elapsed this round; compared with the stored best time in GameEnd.
    /// </summary>
    int TimeSpent;

    public ParticleSystem[] coltFiring;
    public ParticleSystem[] akFiring;
    public ParticleSystem[] uziFiring;
    public ParticleSystem[] revolverFiring;
    public ParticleSystem[] machinegunFiring;

    public AudioSource coltShoot;
    public AudioSource akShoot;
    public AudioSource uziShoot;
    public AudioSource revolverShoot;
    public AudioSource machinegunShoot;

    public AudioSource shootAudio;
    public AudioSource reloadAudio;

    public GameObject[] weapon;

    int ammoLeft;
    int ammo;

    public Animation colt;
    public Animation ak;
    public Animation uzi;
    public Animation revolver;

    Animation _anim;

    /// <summary>
    /// Bottles still standing; the round ends when Shoot finds it at exactly 0.
    /// </summary>
    public int bottles_left;
    public Text bottles;

    public GameObject game_endPanel;
    public GameObject game_endText;
    public Text _game_endText;

    public GameObject Canvas3D;

    string compName;
    string appName;

    /// <summary>
    /// Destructible reads this before calling Shoot; it is false during the shot lock and the
    /// reload.
    /// </summary>
    public bool _canShoot = true;

    // Start is called before the first frame update
    void Start()
    {
        Advertisement.Show();

        // Spaces are removed from both names and apostrophes from the product name, so RateUs can
        // build a store id from them.
        compName = Application.companyName;
        appName = Application.productName;
        compName = compName.Replace(" ", string.Empty);
        appName = appName.Replace(" ", string.Empty);
        appName = appName.Replace("'", string.Empty);

        paused = false;

        TimeSpent = 0;
        timerText.text = timeLeft.ToString();

        // A coroutine runs up to its first yield at once, so the first tick happens here; e.g., a
        // timeLeft of 60 shows 59 and TimeSpent becomes 1 before the first frame.
        StartCoroutine("Timer");

        bottles.text = bottles_left.ToString();

        // Numbers 1 to 5 choose weapon[0] to weapon[4]; with any other number nothing is activated
        // and ammo stays 0.
        switch (PlayerPrefs.GetInt("weapon", 1))
        {
            case 1: // Colt
                weapon[0].SetActive(true);
                shootAudio = coltShoot;
                _anim = colt;
                ammo = 7;
                break;

            case 2: // AK-47
                weapon[1].SetActive(true);
                shootAudio = akShoot;
                _anim = ak;
                ammo = 30;
                break;

            case 3: // uzi
                weapon[2].SetActive(true);
                shootAudio = uziShoot;
                _anim = uzi;
                ammo = 30;
                break;

            case 4: // revolver
                weapon[3].SetActive(true);
                shootAudio = revolverShoot;
                _anim = revolver;
                ammo = 6;
                break;

            case 5: // machinegun
                weapon[4].SetActive(true);
                shootAudio = machinegunShoot;
                // Null is allowed here because Shoot skips the animation when _anim is null; the
                // 999-round magazine means a reload almost never happens.
                _anim = null;
                ammo = 999;
                break;
        }
        
        ammoLeft = ammo;
    }

    public void Shoot(bool _isBottle)
    {
        // Effects play on every ready tap that fires a round, not on the empty-magazine tap that
        // only starts a reload.
        if(_canShoot && ammoLeft > 0)
        {
            switch (PlayerPrefs.GetInt("weapon", 1))
            {
                case 1:
                    foreach (ParticleSystem coltFire in coltFiring)
                    {
                        coltFire.Play();
                    }

                    break;

                case 2:
                    foreach (ParticleSystem akFire in akFiring)
                    {
                        akFire.Play();
                    }

                    break;

                case 3:
                    foreach (ParticleSystem uziFire in uziFiring)
                    {
                        uziFire.Play();
                    }

                    break;

                case 4:
                    foreach (ParticleSystem revolverFire in revolverFiring)
                    {
                        revolverFire.Play();
                    }

                    break;

                case 5:
                    foreach (ParticleSystem machinegunFire in machinegunFiring)
                    {
                        machinegunFire.Play();
                    }

                    break;
            }

            // Only bottle-tagged targets lower the count and refresh its text.
            if(_isBottle)
            {
                bottles_left -= 1;
                bottles.text = bottles_left.ToString();
            }

            if(_anim != null)
                _anim.Play();

            ammoLeft -= 1;
            _canShoot = false;
            StartCoroutine("shootDelay");
            shootAudio.Play();
        }

        // The firing branch above has just cleared _canShoot, so an empty magazine reloads on the
        // next ready call; e.g., a 6-round revolver fires on six calls and the seventh starts the
        // reload.
        if (_canShoot && ammoLeft <= 0)
        {
            _canShoot = false;
            StartCoroutine("Reload");
        }

        // Checked on every call, so the last bottle hit ends the round at once, before the
        // countdown does.
        if(bottles_left == 0)
        {
            GameEnd();
        }
    }

    IEnumerator Reload()
    {
        reloadAudio.Play();
        // WaitForSeconds uses scaled time, so while the game is paused at timeScale 0 the reload
        // does not finish.
        yield return new WaitForSeconds(2.2f);

        _canShoot = true;
        ammoLeft = ammo;
    }

    IEnumerator shootDelay()
    {
        yield return new WaitForSeconds(0.5f);
        _canShoot = true;
        shootAudio.Stop();
    }

    /// <summary>
    /// Ticks first and then waits, so one tick happens as soon as the coroutine starts; the scaled
    /// one-second wait freezes while paused.
    /// </summary>
    IEnumerator Timer()
    {
        while(true)
        {
            TimerTick();
            yield return new WaitForSeconds(1.0f);
        }
    }

    void TimerTick()
    {
        // At 0 the tick ends the round instead of counting, so TimeSpent counts only seconds that
        // lowered timeLeft.
        if(timeLeft > 0)
        {
            timeLeft--;
            timerText.text = timeLeft.ToString();
            TimeSpent++;
        }
        else
        {
            GameEnd();
        }
    }

    void GameEnd()
    {
        // Stopping by name works because Start began the coroutine with the same string.
        StopCoroutine("Timer");
        // Lower is better, and only a round with every bottle down counts. With nothing stored, any
        // TimeSpent under 60 is recorded.
        if (bottles_left == 0 && TimeSpent < PlayerPrefs.GetInt("bestTime", 60))
        {
            PlayerPrefs.SetInt("bestTime", TimeSpent);
        }

        // Hides the same weapon object that Start activated for this number.
        switch (PlayerPrefs.GetInt("weapon", 1))
        {
            case 1:
                weapon[0].SetActive(false);
                break;
            case 2:
                weapon[1].SetActive(false);
                break;
            case 3:
                weapon[2].SetActive(false);
                break;
            case 4:
                weapon[3].SetActive(false);
                break;
            case 5:
                weapon[4].SetActive(false);
                break;
        }
        Canvas3D.SetActive(false);
        Advertisement.Show();
        game_endPanel.SetActive(true);
        game_endText.SetActive(true);
        // Best reads the same default 60 as above when nothing was ever stored.
        _game_endText.text = "Your time: " + TimeSpent.ToString() + " \nBest: " + PlayerPrefs.GetInt("bestTime", 60).ToString();
    }

    public void Pause()
    {
        // paused starts false, so the first call runs the pause branch below; this one resumes:
        // the panel hides and timeScale becomes 1.
        if(paused)
        {
            game_endPanel.SetActive(false);
            Time.timeScale = 1;
            paused = !paused;
            switch (PlayerPrefs.GetInt("weapon", 1))
            {
                case 1:
                    weapon[0].SetActive(true);
                    break;
                case 2:
                    weapon[1].SetActive(true);
                    break;
                case 3:
                    weapon[2].SetActive(true);
                    break;
                case 4:
                    weapon[3].SetActive(true);
                    break;
                case 5:
                    weapon[4].SetActive(true);
                    break;
            }
            Canvas3D.SetActive(true);
        }
        else
        {
            // Setting timeScale to 0 freezes the countdown, the shot lock and the reload, which
            // all wait on scaled WaitForSeconds.
            Time.timeScale = 0;
            paused = !paused;
            switch (PlayerPrefs.GetInt("weapon", 1))
            {
                case 1:
                    weapon[0].SetActive(false);
                    break;
                case 2:
                    weapon[1].SetActive(false);
                    break;
                case 3:
                    weapon[2].SetActive(false);
                    break;
                case 4:
                    weapon[3].SetActive(false);
                    break;
                case 5:
                    weapon[4].SetActive(false);
                    break;
            }
            Canvas3D.SetActive(false);
            // The end panel doubles as the pause panel; game_endText is not turned on here, so the
            // result line appears only through GameEnd.
            game_endPanel.SetActive(true);
        }
    }

    public void menuButton()
    {
        // Time.timeScale is global and carries over to the next scene, so it is reset to 1 before
        // leaving a paused game.
        Time.timeScale = 1;
        SceneManager.LoadScene("Levels");
    }

    public void restartButton()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("Game");
    }

    public void RateUs()
    {
        // Builds a Play Store listing link from the cleaned names; e.g., company "A B" and product
        // "C'D" give the id com.AB.CD.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com." + compName + "." + appName);
    }
}
