/*
 * Drives the in-run bonuses through free runs started with the bonus's saved count and level as
 * prefs. The doublers and Slow are clicked by name at once; Freeze, Bomb, Laser and Shield first
 * go through Collect, which leaves an activation button to click. The tests then check the
 * multipliers, the background moveblock's speed and which objects remain or vanish.
 * PlaceBonusBlock instantiates a second bonus ahead of the robot so a pickup can land while the
 * first is still running.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BonusTests
{
    [Theory]
    [InlineData("ScoreX2")]
    [InlineData("CoinsX2")]
    public void DoublersLastTheirSavedSeconds(string bonus)
    {
        // A saved count of 4 is what the test times. The multiplier is 2 right after the click and
        // back to 1 once 4.1 seconds have been played.
        Harness.FreeRun((bonus, 4), (bonus + "_level", 2));
        var score = GameObject.Find("Controller").GetComponent<ScoreController>();
        Harness.Do("click " + bonus);
        // ScoreX2 is read from the ScoreController instance on Controller, and CoinsX2 from the
        // static CoinsGameController.moneyMultiplyer.
        Assert.Equal(2, bonus == "ScoreX2" ? score.scoreMultiplyer : CoinsGameController.moneyMultiplyer);
        Harness.Play(4.1f);
        Assert.Equal(1, bonus == "ScoreX2" ? score.scoreMultiplyer : CoinsGameController.moneyMultiplyer);
        Assert.Null(Harness.Find(bonus + "_bonus"));
    }

    [Fact]
    public void CoinsDoublingRunsToTheLastPickupAndEndsWithTheRun()
    {
        Harness.FreeRun(("CoinsX2", 4), ("CoinsX2_level", 2));
        Harness.Do("click CoinsX2");
        Harness.Play(2);
        // A second CoinsX2 is picked up 2 seconds in. At 4.5 seconds the multiplier is still 2,
        // which is past the first bonus's 4 seconds, so the pickup extends it.
        Harness.Do("click " + PlaceBonusBlock("CoinsX2"));
        Harness.Play(2.5f);
        Assert.Equal(2, CoinsGameController.moneyMultiplyer);
        // Escape, Restart and a 1.1 second wait restart the run. The static multiplier must then
        // be back to 1.
        Harness.Do("key Escape", "click Restart", "wait 1.1");
        Assert.Equal(1, CoinsGameController.moneyMultiplyer);
    }

    [Fact]
    public void SlowKeepsAFloorOfPointSixAndRestores()
    {
        Harness.FreeRun(("Slow", 1), ("Slow_level", 1));
        var move = GameObject.Find("background").GetComponent<moveblock>();
        // A hand-set speed of 1.3 shows that Slow restores the earlier value rather than 1. Slow
        // holds 0.6 through a second pickup at 5 seconds, still at 10.2 seconds, and gives back
        // 1.3 after 5.5 more.
        move.speedMultiplyer = 1.3f;
        Harness.Do("click Slow");
        Assert.Equal(0.6f, move.speedMultiplyer);
        Harness.Play(5);
        Harness.Do("click " + PlaceBonusBlock("Slow"));
        Harness.Play(5.2f);
        Assert.Equal(0.6f, move.speedMultiplyer);
        Harness.Do("wait 5.5");
        Assert.Equal(1.3f, move.speedMultiplyer);
    }

    /// <summary>Puts a bonus block just ahead of the robot, in the free band above its path, named as BallTriggersOne names it; returns the name.</summary>
    static string PlaceBonusBlock(string bonus)
    {
        var block = (GameObject)Object.Instantiate(Resources.Load("Bonuses/" + bonus), new Vector3(Harness.Robot.transform.position.x + 3, -0.45f, 0), Quaternion.identity);
        return block.name = bonus;
    }

    static void Collect(string bonus)
    {
        Harness.FreeRun((bonus, 1), (bonus + "_level", 1));
        Harness.Do("click " + bonus);
        Harness.Play(3);
        // Collect plays 3 seconds after the click and requires the activation button to exist
        // before the caller clicks it.
        Assert.True(GameObject.Find("BonusActivationButton") != null);
    }

    [Fact]
    public void FreezeStopsTheRunForThreeSeconds()
    {
        Collect("FreezeTime");
        Assert.Equal("freeze", GameObject.Find("BonusActivationButton").GetComponent<SpriteRenderer>().sprite.name);
        Harness.Do("click BonusActivation");
        // While frozen the static moveblock.dead is true and the button is gone. After 3 seconds
        // of play, dead is false and startmove is true again.
        Assert.True(moveblock.dead);
        Assert.Null(GameObject.Find("BonusActivationButton"));
        Harness.Play(3);
        Assert.False(moveblock.dead);
        Assert.True(moveblock.startmove);
    }

    [Fact]
    public void BombClearsTheBlocksOnScreen()
    {
        Collect("Bomb");
        // The "2" block captured before the bomb must be gone 0.1 seconds later, with the
        // background slowed to 0.3. A second bomb picked up and fired 0.2 seconds on gives two
        // BonusBomb(Clone) objects at once, and 1.7 seconds later the speed is 1 again.
        var first = Harness.Find("2");
        Harness.Do("click BonusActivation", "wait 0.1");
        Assert.True(first == null);
        Assert.Equal(0.3f, GameObject.Find("background").GetComponent<moveblock>().speedMultiplyer);
        Harness.Do("wait 0.2");
        Harness.Do("click " + PlaceBonusBlock("Bomb"), "click BonusActivation");
        Assert.Equal(2, Engine.All.Count(g => g.name == "BonusBomb(Clone)"));
        Harness.Do("wait 1.7");
        Assert.Equal(1f, GameObject.Find("background").GetComponent<moveblock>().speedMultiplyer);
    }

    [Fact]
    public void LaserFliesAheadClearingBlocks()
    {
        Collect("Laser");
        Harness.Play(2);
        Harness.Do("click BonusActivation");
        var laser = GameObject.Find("BonusLaser");
        Assert.NotNull(laser);
        // The "1" block ahead of the robot when the laser is fired and the laser itself must both
        // be gone after 1 second.
        var ahead = Harness.Find("1");
        Harness.Do("wait 1");
        Assert.True(ahead == null);
        Assert.True(laser == null);
    }

    [Fact]
    public void ShieldIsSpentOnTheFirstObstacle()
    {
        Collect("Shield");
        Harness.Do("click BonusActivation");
        var shield = Harness.Robot.GetComponentInChildren<ShieldController>();
        Assert.NotNull(shield);
        // Uses Do with waits rather than Play, since Play taps "1" blocks and the robot must meet
        // an obstacle. This allows up to 40 × 0.2 = 8 seconds for the shield to be spent, and the
        // robot must survive it.
        for (int i = 0; i < 40 && shield != null; i++) Harness.Do("wait 0.2");
        Assert.True(shield == null);
        Assert.False(moveblock.dead);
    }
}
