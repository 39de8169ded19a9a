/*
 * Plays each job of the game from the scene where it happens. A test opens a scene with Open,
 * drives it with Run commands such as click, tap, touch, drag, enter, load, timer and wait, and
 * checks the lines those calls return, PlayerPrefs values and objects found in the scene. The
 * commands carry scene object and button names such as "Canvas playButton", so renaming one of
 * those breaks the test that uses it. Some tests set PlayerPrefs before Open, because the scene
 * reads the chosen weapon when it loads.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test for each job that the game does, played from the scene where a player meets it.
public class Jobs : Play
{
    [Fact]
    public void MenuStartShowsTheSoundIconLoadsTheBannerAndKeepsOneAdsObject()
    {
        string[] seen = Open("Menu");
        Assert.Contains("sprite: sound = sound_on", seen);
        Assert.Contains("ad: banner at Top", seen);
        Assert.Contains("ad: interstitial requested", seen);
        // The ads object is taken before leaving the menu, so the check below can compare the same
        // instance after the trip through Levels and back to Menu.
        GameObject ads = GameObject.FindGameObjectWithTag("Ads");
        Run("click Canvas playButton", "click LevelsCntrl MenuButton", "wait 0.1");
        // Exactly one tagged object, and the original one, must survive the scene changes; a
        // second copy from reloading Menu would fail this.
        Assert.Equal(new[] { ads }, GameObject.FindGameObjectsWithTag("Ads"));
    }

    [Fact]
    public void MenuButtonsOpenTheirPagesAndPlayLoadsLevels()
    {
        Open("Menu");
        string[] seen = Run("click Canvas moreGames", "click Canvas ShowPrivacyPolicy", "click Canvas RateUs", "click Canvas playButton");
        // More games, privacy policy and rate us are counted as three web links; the rate-us line
        // is then checked on its own through RateUs.
        Assert.Equal(3, System.Array.FindAll(seen, l => l.StartsWith("url: https://")).Length);
        Assert.Contains(RateUs, seen);
        Assert.Contains("scene: Levels", seen);
    }

    [Fact]
    public void SoundButtonFlipsTheChoiceAndTheIconAndClicksOnlyWhileOn()
    {
        Open("Menu");
        string[] off = Run("click Audio Sound", "click Canvas moreGames");
        Assert.Contains("sprite: sound = sound_off", off);
        // The stored sound choice defaults to 1, so reading 0 here proves the click wrote the off
        // value rather than leaving the key unset.
        Assert.Equal(0, PlayerPrefs.GetInt("sound", 1));
        Assert.DoesNotContain("sound: click", off);
        string[] on = Run("click Canvas Sound");
        Assert.Contains("sprite: sound = sound_on", on);
        Assert.Contains("sound: click", on);
    }

    [Fact]
    public void LevelsShowTheFirstWeaponAndTheLoadedAdAndTheCarouselWraps()
    {
        string[] seen = Open("Levels");
        Assert.Contains("shown: colt", seen);
        Assert.Contains("ad: interstitial shown", seen);
        // Menu already requested one interstitial and Levels shows it and asks for the next, so
        // two requests appear by the time Levels is open.
        Assert.Equal(2, Count(seen, "ad: interstitial requested"));
        // Going back from the first weapon, colt, wraps to the last, chainsaw; two steps forward
        // then pass colt and reach ak.
        Assert.Contains("shown: chainsaw", Run("click LevelsCntrl previousWeapon"));
        Assert.Contains("shown: colt", Run("click LevelsCntrl nextWeapon"));
        Assert.Contains("shown: ak", Run("click LevelsCntrl nextWeapon"));
    }

    [Fact]
    public void ChoosingAWeaponStoresItsIdAndLoadsTheRange()
    {
        string[] weapons = { "colt", "ak", "uzi", "revolver", "machinegun", "chainsaw" };
        // The ids are not contiguous: chainsaw is 7, not 6, so the id list has to be kept in step
        // with the weapon list by position.
        int[] ids = { 1, 2, 3, 4, 5, 7 };
        for (int i = 0; i < weapons.Length; i++)
        {
            Open("Levels");
            Assert.Contains("scene: Game", Run("click LevelsCntrl " + weapons[i]));
            Assert.Equal(ids[i], PlayerPrefs.GetInt("weapon"));
        }
        // load reopens Levels inside the same Run, because the loop above left the player in Game.
        Assert.Contains("scene: Menu", Run("load Levels", "click LevelsCntrl MenuButton"));
    }

    [Fact]
    public void RangeStartsWithTheChosenWeaponAndCountsDown()
    {
        PlayerPrefs.SetInt("weapon", 2);
        string[] seen = Open("Game");
        Assert.Contains("shown: ak", seen);
        // The round clock shows 59 straight after loading and 58 one second later.
        Assert.Contains("text: timer = 59", seen);
        Assert.Contains("text: timer = 58", Run("wait 1"));
    }

    [Fact]
    public void ATapWhileReadyBreaksTheTargetAndOnlyBottlesCount()
    {
        Open("Game");
        string[] seen = Run("tap bottle1");
        Assert.Contains("text: bottles = 2", seen);
        Assert.Contains("sound: colt shot", seen);
        Assert.Null(GameObject.Find("bottle1"));
        // Debris from a bottle is scaled to 300 while debris from a can is scaled to 100, as
        // checked below.
        Assert.Equal(300, GameObject.Find("debris(Clone)").transform.localScale.x);
        // The can is tapped right after the bottle shot, before the weapon is ready again, so no
        // debris appears.
        Assert.DoesNotContain("shown: debris(Clone)", Run("tap can"));
        // After half a second the weapon is ready, the can breaks, and the bottle count stays at 2
        // because cans do not count.
        seen = Run("wait 0.5", "tap can");
        Assert.Contains("shown: debris(Clone)", seen);
        Assert.DoesNotContain("text: bottles = 1", seen);
        Assert.Equal(100, GameObject.scene.FindLast(g => g.name == "debris(Clone)").transform.localScale.x);
    }

    [Fact]
    public void AllBottlesDownEndTheRoundWithTheTimeAndTheBest()
    {
        Open("Game");
        string[] seen = Run("tap bottle1", "wait 0.5", "tap bottle2", "wait 0.5", "tap bottle3");
        Assert.Contains("hidden: colt", seen);
        Assert.Contains("hidden: Canvas3D", seen);
        Assert.Contains("ad: shown", seen);
        Assert.Contains("shown: end panel", seen);
        // Three bottles broken with two half-second waits give a round time of 2, which also
        // becomes the best.
        Assert.Equal("Your time: 2 \nBest: 2", Find<Text>("end text").text);
        // The clock has stopped, so two more seconds bring no further timer text.
        Assert.DoesNotContain("text: timer = 57", Run("wait 2"));
    }

    [Fact]
    public void RangePausesResumesAndLeaves()
    {
        Open("Game");
        Assert.Contains("shown: end panel", Run("click Shooting Pause"));
        Assert.Equal(0, Time.timeScale);
        // With the time scale at 0 the clock does not move, even over two seconds of waiting.
        Assert.DoesNotContain("text: timer = 58", Run("wait 2"));
        Assert.Contains("hidden: end panel", Run("click Shooting Pause"));
        Assert.Equal(1, Time.timeScale);
        Assert.Contains(RateUs, Run("click Shooting RateUs"));
        Assert.Contains("scene: Game", Run("click Shooting Pause", "click Shooting restartButton"));
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("scene: Levels", Run("click Shooting Pause", "click Shooting menuButton"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void DraggingOnThePhoneFiresEveryFrameUntilRelease()
    {
        Assert.Contains("shown: machinegun", Open("Game 1"));
        string[] seen = Run("touch 0 0", "drag Fire 0.3");
        // Holding the fire button for 0.3 seconds starts the shot sound once but logs a shot three
        // times, one per frame.
        Assert.Equal(1, Count(seen, "sound: machinegun shot"));
        Assert.Equal(3, Count(seen, "log: Shooting!"));
        Assert.Contains("sound off: machinegun shot", Run("release Fire"));
    }

    [Fact]
    public void HitsMarkThePhoneAndTheFifthEndsTheGameFifteenSecondsLater()
    {
        Open("Game 1");
        string[] seen = Run("touch 1 2", "drag Fire 0.5", "release Fire");
        Assert.Equal(5, Count(seen, "shown: bullet hit(Clone)"));
        // Hit marks are parented to the phone, so they move with it.
        Assert.Equal(GameObject.Find("iphone").transform, GameObject.Find("bullet hit(Clone)").transform.parent);
        Assert.NotEqual(0, GameObject.Find("turret").transform.eulerAngles.x);
        // The fifth hit falls inside the half-second drag, so the explosion comes between 14.7 and
        // 14.8 seconds after the drag ended.
        Assert.DoesNotContain("effect: explosion", Run("wait 14.7"));
        seen = Run("wait 0.1");
        Assert.Contains("effect: explosion", seen);
        Assert.Contains("hidden: iphone", seen);
        Assert.Contains("sound: boom", seen);
        // The end panel waits a further second after the explosion.
        Assert.DoesNotContain("shown: end panel", seen);
        seen = Run("wait 1");
        Assert.Contains("shown: end panel", seen);
        Assert.Contains("ad: shown", seen);
    }

    [Fact]
    public void ATapShotFiresTheChosenWeaponAndMarksThePhone()
    {
        PlayerPrefs.SetInt("weapon", 2);
        Assert.Contains("shown: ak", Open("Game 1"));
        string[] seen = Run("touch 1 2", "click Tap Camera Shoot");
        Assert.Contains("effect: ak flash", seen);
        Assert.Contains("shown: bullet hit(Clone)", seen);
        Assert.Contains("sound: ak shot", seen);
        Assert.NotEqual(0, GameObject.Find("turret").transform.eulerAngles.x);
        // An immediate second click fires nothing, because the weapon is not ready yet.
        Assert.DoesNotContain("sound: ak shot", Run("click Tap Camera Shoot"));
    }

    [Fact]
    public void PhoneButtonsPauseResumeAndLeave()
    {
        Open("Game 1");
        Assert.Contains("shown: end panel", Run("click UI Pause"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("hidden: end panel", Run("click UI Pause"));
        Assert.Equal(1, Time.timeScale);
        Assert.Contains(RateUs, Run("click UI RateUs"));
        Assert.Contains("scene: Game 1", Run("click UI Pause", "click UI restartButton1"));
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("scene: Game", Run("click UI Pause", "click UI restartButton"));
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("scene: Levels", Run("load Game 1", "click UI Pause", "click UI menuButton"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheArGameOpensTheCameraSpawnsTenEnemiesAndClosesTheCameraForTheMenu()
    {
        string[] seen = Open("AR");
        Assert.Contains("camera: on", seen);
        Assert.Contains("ad: shown", seen);
        Run("wait 1");
        Assert.Equal(10, GameObject.FindGameObjectsWithTag("Enemy").Length);
        seen = Run("click GameCntrl Menu");
        Assert.Contains("camera: off", seen);
        Assert.Contains("scene: Menu", seen);
    }

    [Fact]
    public void EnemiesWalkTurnAndReturnAndATapKillsOnce()
    {
        Open("AR");
        GameObject enemy = GameObject.Find("enemy(Clone)");
        Run("wait 1");
        // After one second an enemy has walked about one unit away from its spawn point.
        Assert.InRange(Distance(enemy, "RespPoint"), 0.9f, 1.1f);
        float yaw = enemy.transform.eulerAngles.y;
        Run("enter enemy(Clone) wall");
        Assert.NotEqual(yaw, enemy.transform.eulerAngles.y);
        Run("enter enemy(Clone) exit");
        // Entering the exit trigger brings the enemy back to within 0.2 of its spawn point.
        Assert.InRange(Distance(enemy, "RespPoint"), 0f, 0.2f);
        string[] seen = Run("tap enemy(Clone)");
        Assert.Contains("effect: splash", seen);
        Assert.Contains("sound: bugSmash", seen);
        Assert.Contains("text: count = 1", seen);
        Assert.Equal(1, PlayerPrefs.GetInt("bestScore"));
        // The dying enemy ignores a second tap, so the count stays at 1.
        Assert.DoesNotContain("text: count = 2", Run("tap enemy(Clone)"));
        Run("wait 1.5");
        // Unity-style equality is used so that a destroyed object compares equal to null.
        Assert.True(enemy == null);
    }

    [Fact]
    public void ATimerCallsBackOnceAfterItsTime()
    {
        Open("Finish");
        // A one-second timer has not fired after 0.8 seconds.
        Assert.DoesNotContain("log: timer", Run("timer 1", "wait 0.8"));
        // It fires once by 1.3 seconds and not again in the next two.
        Assert.Equal(1, Count(Run("wait 0.5", "wait 2"), "log: timer"));
        // Starting it again gives exactly one more call.
        Assert.Equal(1, Count(Run("timer start", "wait 1.2"), "log: timer"));
    }

    /// <summary>
    /// Straight-line distance between two objects' positions, worked out from the components.
    /// </summary>
    static float Distance(GameObject g, string other)
    {
        Vector3 d = g.transform.position - GameObject.Find(other).transform.position;
        return (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
    }
}
