/*
 * Checks the rules that the jobs depend on: magazine sizes, reload timing, the round clock and
 * best times, the chainsaw's fire effects, the stored sound choice, the AR score and timeline, and
 * the timer helper. ShotsUntilReload fires and waits half a second at a time until a reload sound
 * shows up, counting shot sounds along the way. ShootsAgainOnlyAfterTheReload builds on it to
 * check what happens after a reload.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules that the jobs rest on.
public class Rules : Play
{
    [Fact]
    public void EachRangeWeaponShowsItsModelAndHoldsItsMagazine()
    {
        string[] models = { "colt", "ak", "uzi", "revolver", "machinegun" };
        // The machinegun's 999 makes that test run about 500 seconds of game time.
        int[] magazines = { 7, 30, 30, 6, 999 };
        for (int id = 1; id <= models.Length; id++)
        {
            PlayerPrefs.SetInt("weapon", id);
            Assert.Contains("shown: " + models[id - 1], Open("Game"));
            Shooting range = Find<Shooting>("Shooting");
            // Shoot(false) is called straight on the range controller, skipping any tap handling.
            Assert.Equal(magazines[id - 1], ShotsUntilReload(() => range.Shoot(false), "sound: " + models[id - 1] + " shot"));
        }
    }

    [Fact]
    public void AnEmptyMagazineReloadsForTwoSecondsOnTheNextReadyTap()
    {
        Open("Game");
        Shooting range = Find<Shooting>("Shooting");
        ShootsAgainOnlyAfterTheReload(() => range.Shoot(false));
        Open("Game 1");
        ShootTarget target = Find<ShootTarget>("Tap Camera");
        // The tap camera's Shoot goes through the same reload rule with the default colt.
        ShootsAgainOnlyAfterTheReload(target.Shoot);
    }

    [Fact]
    public void TimeUpEndsTheRoundAndALowerBestStays()
    {
        Open("Game");
        // Cutting the clock to 2 seconds makes time run out within the three-second wait.
        Find<Shooting>("Shooting").timeLeft = 2;
        Run("wait 3");
        Assert.Equal("Your time: 3 \nBest: 60", Find<Text>("end text").text);
        // A stored best of 30 is lower than a full 60-second round, so it is kept.
        PlayerPrefs.SetInt("bestTime", 30);
        Open("Game");
        Run("wait 61");
        Assert.Equal("Your time: 60 \nBest: 30", Find<Text>("end text").text);
    }

    [Fact]
    public void HitsTwentyAndFortyLightTheFiresAndTheChainsawLeavesNoMark()
    {
        PlayerPrefs.SetInt("weapon", 7);
        Assert.Contains("shown: chainsaw", Open("Game 1"));
        // The first fire effect does not show after 1.9 seconds of dragging but does show after
        // 2.0 seconds, on the twentieth hit; the second shows at 4.0 seconds, on the fortieth.
        string[] seen = Run("touch 0 0", "drag Fire 1.9");
        Assert.Contains("sound: chainsaw shot", seen);
        Assert.Contains("hidden: hole", seen);
        Assert.DoesNotContain("effect: fire1", seen);
        Assert.Contains("effect: fire1", Run("drag Fire 0.1"));
        Assert.DoesNotContain("effect: fire2", Run("drag Fire 1.9"));
        Assert.Contains("effect: fire2", Run("drag Fire 0.1"));
    }

    [Fact]
    public void SoundIsOnUntilTurnedOffAndAStoredOffStartsSilent()
    {
        Open("Menu");
        Assert.Contains("sound: click", Run("click Canvas moreGames"));
        PlayerPrefs.SetInt("sound", 0);
        string[] seen = Run("load Menu", "click Canvas moreGames");
        Assert.Contains("sprite: sound = sound_off", seen);
        Assert.DoesNotContain("sound: click", seen);
        // A stored off setting also silences the AR bug smash.
        Assert.DoesNotContain("sound: bugSmash", Run("load AR", "wait 0.1", "tap enemy(Clone)"));
    }

    [Fact]
    public void AHigherBestScoreStays()
    {
        PlayerPrefs.SetInt("bestScore", 5);
        Open("AR");
        Run("wait 0.1", "tap enemy(Clone)");
        Assert.Equal(1, PlayerPrefs.GetInt("score"));
        Assert.Equal(5, PlayerPrefs.GetInt("bestScore"));
    }

    [Fact]
    public void TheArTimerShootsTheScreenWithOneSecondLeftThenFinishesWithAnAdEveryFortySeconds()
    {
        string shot = "screenshot: " + Application.persistentDataPath + "/screenshot.png";
        Open("AR");
        // An ad appears at 40 seconds into AR, a screenshot at 58 seconds, and Finish loads
        // between 59 and 60 seconds.
        Assert.Equal(0, Count(Run("wait 39.9"), "ad: shown"));
        Assert.Equal(1, Count(Run("wait 0.1"), "ad: shown"));
        Assert.DoesNotContain(shot, Run("wait 17.9"));
        Assert.Contains(shot, Run("wait 0.1"));
        Assert.DoesNotContain("scene: Finish", Run("wait 1"));
        Assert.Contains("scene: Finish", Run("wait 1"));
    }

    [Fact]
    public void ARepeatingTimerStopsAndStartsAgainAndAZeroTimerNeverRuns()
    {
        Open("Finish");
        // A 0.5-second repeating timer calls back at 0.5 and 1.0 seconds, so twice within 1.2
        // seconds.
        Assert.Equal(2, Count(Run("timer 0.5 repeat", "wait 1.2"), "log: timer"));
        Assert.Equal(0, Count(Run("timer stop", "wait 2"), "log: timer"));
        Assert.Equal(2, Count(Run("timer start", "wait 1.3"), "log: timer"));
        Run("timer stop");
        // A zero-length timer never calls back.
        Assert.Equal(0, Count(Run("timer 0", "wait 1"), "log: timer"));
    }

    /// <summary>
    /// Counts shot sounds until the reload sound appears, so the tap that triggers the reload is
    /// not counted. Each shot is followed by half a second of waiting so that the weapon is ready
    /// for the next one.
    /// </summary>
    int ShotsUntilReload(Action shoot, string shot)
    {
        int shots = 0;
        string[] seen = { };
        while (Array.IndexOf(seen, "sound: reload") < 0)
        {
            shoot();
            seen = Run("wait 0.5");
            shots += Count(seen, shot);
        }
        return shots;
    }

    void ShootsAgainOnlyAfterTheReload(Action shoot)
    {
        Assert.Equal(7, ShotsUntilReload(shoot, "sound: colt shot"));
        // Together with the last half-second from the loop, about 2.1 seconds pass after the
        // reload tap before the next try.
        Run("wait 1.6");
        shoot();
        Assert.DoesNotContain("sound: colt shot", Run("wait 0.1"));
        shoot();
        // The second attempt fires; its lines are read through Take.
        Assert.Contains("sound: colt shot", Take());
    }
}
