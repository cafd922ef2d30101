/*
 * Drives the game through Harness in free-run mode and checks the run loop end to end. It covers
 * track sections spawning and clearing, background scrolling, tapping each block kind, shield and
 * pusher behaviour, slider chains, deaths, the end and pause menus, and best-score saving. Each
 * test starts its own run and may seed PlayerPrefs with (key, value) pairs; for example, seeded
 * money 5 reads 6 after a coin. Time is then advanced with Do("wait …") or Play, and static state
 * such as moveblock.dead, moveblock.startmove and ScoreController.score is read back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
    /// <summary>
    /// Matches whole names of active objects only, so clones must be asked for with their "(Clone)"
    /// suffix.
    /// </summary>
    static int Count(string name) { return Engine.All.Count(g => g.name == name && g.activeInHierarchy); }
    static GameObject Background { get { return GameObject.Find("background"); } }

    [Fact]
    public void FreeRunBuildsTrackScoresAndClearsOldSections()
    {
        Harness.FreeRun(("RobotStyle", 2));
        Assert.Equal("robot2(Clone)", Harness.Robot.name);
        // Five sections at the start, 18 units apart from x 9.5 to 81.5, in the order Engine.All
        // lists them.
        Assert.Equal(new[] { 9.5f, 27.5f, 45.5f, 63.5f, 81.5f }, Engine.All.Where(g => g.GetComponent<DeletInstanCube>() != null).Select(g => g.transform.position.x));
        Assert.Equal(1, Count("Up1") + Count("Up2") + Count("Up3") + Count("Up4"));
        // Fifteen blocks in all: plain "0" blocks plus exactly one Up block of any kind, per the
        // line above.
        Assert.Equal(15, Count("0") + Count("Up1") + Count("Up2") + Count("Up3") + Count("Up4"));
        float x = Harness.Robot.transform.position.x;
        Harness.Play(17);
        Assert.True(Harness.Robot.transform.position.x > x + 80);
        // Score is compared as a range, 33 to 36, so a few frames more or less of play still pass.
        Assert.InRange(ScoreController.score, 33, 36);
        Assert.Equal(1, Background.GetComponent<moveblock>().counterInstantBlocks);
        // The section at x 9.5 is gone while one lies beyond x 150, so sections are cleared behind
        // the robot and spawned ahead of it.
        Assert.DoesNotContain(Engine.All, g => g.transform.position.x == 9.5f && g.GetComponent<DeletInstanCube>() != null);
        Assert.Contains(Engine.All, g => g.transform.position.x > 150 && g.GetComponent<DeletInstanCube>() != null);
        Assert.Contains(Engine.All, g => g.name == "Coin(Clone)" && g.transform.position.x > Harness.Robot.transform.position.x);
        Assert.False(moveblock.dead);
    }

    [Fact]
    public void WithoutBonusesEverySimpleBlockKindIsPlaced()
    {
        Harness.Start();
        // Sixty draws with no bonuses seeded yield only the four Up kinds; sorting by name makes
        // the check independent of draw order.
        var kinds = Enumerable.Range(0, 60).Select(i => DefineAvailableBonuses.GetRandomBonus().name).Distinct().OrderBy(n => n);
        Assert.Equal(new[] { "Up1", "Up2", "Up3", "Up4" }, kinds);
    }

    [Fact]
    public void BackgroundMovesBySpeedTimesMultiplierOnlyWhileStartmove()
    {
        Harness.FreeRun();
        Background.GetComponent<moveblock>().speedMultiplyer = 0.5f;
        float x = Background.transform.position.x;
        Harness.Do("wait 1");
        // With the multiplier at 0.5, one second moves the background by half of moveblock.speed,
        // compared to two decimal places.
        Assert.Equal(x + moveblock.speed * 0.5f, Background.transform.position.x, 2);
        moveblock.startmove = false;
        x = Background.transform.position.x;
        Harness.Do("wait 1");
        // With startmove cleared the background must not move at all, so the position is compared
        // exactly.
        Assert.Equal(x, Background.transform.position.x);
    }

    [Fact]
    public void TappingBlocksClearsEachKind()
    {
        Harness.FreeRun(("money", 5));
        Harness.Do("click 1");
        // Tapping a "1" block leaves four of them, drops one null0 or null1 filler and counts one
        // action.
        Assert.Equal(0, Count("1") - 4);
        Assert.Equal(1, Count("null0(Clone)") + Count("null1(Clone)"));
        Assert.Equal(1, Controller.contActionsDone);
        Harness.Do("click 2");
        Assert.Equal(1, Engine.All.Count(g => g.name.StartsWith("Block") && g.name.EndsWith("(Clone)")));
        Harness.Do("click Double");
        Assert.Equal(1, Count("DoubleBlock(Clone)"));
        Harness.Do("click DoubleBlock");
        Assert.Equal(0, Count("DoubleBlock(Clone)"));
        var lightning = Harness.Find("lightning sprite 1_0").GetComponent<Animator>();
        Harness.Do("click \"lightning sprite 1_0\"");
        Assert.False(lightning.GetBool("activ"));
        Harness.Do("click dontDest");
        // A dontDest block survives its tap, so five are still counted.
        Assert.Equal(5, Count("dontDest"));
        Harness.Play(4);
        Harness.Do("click Coin");
        // After four seconds of play a Coin can be tapped, raising the seeded money from 5 to 6.
        Assert.Equal(6, PlayerPrefs.GetInt("money"));
        Harness.Do("click Boom", "wait 0.5");
        Assert.Equal(4, Count("Boom"));
        Assert.Equal(4, Count("pusher"));
        // Eight taps were made, and at least seven must have been counted as actions.
        Assert.True(Controller.contActionsDone >= 7);
    }

    [Fact]
    public void ShieldBlockTogglesItsGroup()
    {
        Harness.FreeRun();
        var group = Harness.Find("ShieldGroup").GetComponent<ShieldEffect>();
        // The group holds a single collider entry, tagged dontDest before any tap and DoubleTwo
        // after the first. Each tap flips click, and the effect reads cube 1_off while on and cube
        // 1_3 once off again.
        Assert.Equal("dontDest", Assert.Single(group.Gocolls).tag);
        Harness.Do("click shield");
        Assert.True(group.click);
        Assert.Equal("DoubleTwo", Assert.Single(group.Gocolls).tag);
        Assert.Equal("cube 1_off", group.Efect.state);
        Harness.Do("click shield");
        Assert.False(group.click);
        Assert.Equal("cube 1_3", group.Efect.state);
    }

    [Theory]
    [InlineData(false, "pusher-block-right")]
    [InlineData(true, "Pusher-block-null")]
    public void PusherAnimationFollowsItsNeighbours(bool alone, string animation)
    {
        Harness.FreeRun();
        var pusher = Harness.Find("pusher");
        // Destroying Boom and ShieldGroup leaves the pusher alone. Object.Destroy takes effect at
        // the end of the frame, hence the short wait before the tap.
        if (alone) { Object.Destroy(Harness.Find("Boom")); Object.Destroy(Harness.Find("ShieldGroup")); Harness.Do("wait 0.1"); }
        Harness.Do("click pusher", "wait 0.2");
        // With neighbours the pusher plays its right animation and keeps its collider; alone it
        // plays the null animation with the collider off.
        Assert.Equal(animation, pusher.GetComponent<Animator>().state);
        Assert.Equal(!alone, pusher.GetComponent<BoxCollider2D>().enabled);
        Harness.Do("wait 0.8");
        // Unity's overloaded == reports a destroyed object as null, so this checks the pusher is
        // gone one second after the tap.
        Assert.True(pusher == null);
    }

    [Theory]
    [InlineData(0, 4, 0)]
    [InlineData(0, 2, 4)]
    [InlineData(1, 3, 4)]
    public void SliderChainClearsOnlyWhenDraggedOverAllFour(int first, int dragged, int left)
    {
        Harness.FreeRun();
        var names = new[] { "slider", "slider1", "slider2", "slider3" };
        var sliders = names.Select(Harness.Find).ToArray();
        // Tapping all four from slider clears them; slider and slider1 clear nothing, nor do
        // slider1 to slider3, so the chain must start at slider and cover all four.
        Harness.Do("click " + string.Join(" ", names.Skip(first).Take(dragged)));
        Assert.Equal(left, sliders.Count(s => s != null));
        // Dragged sliders left standing are faded to alpha 250/255, checked to three decimals,
        // only when the chain began at slider.
        if (left > 0 && first == 0) Assert.All(sliders.Take(dragged), s => Assert.Equal(250 / 255f, s.GetComponent<SpriteRenderer>().color.a, 3));
    }

    [Fact]
    public void CollisionEndsTheRunAndTheEndMenuButtonsWork()
    {
        Harness.FreeRun(("score", 3));
        Harness.Do("wait 4");
        // The seeded best of 3 is beaten: the run dies within four seconds at score 6, which is
        // shown and saved.
        Assert.True(moveblock.dead);
        Assert.False(moveblock.startmove);
        Assert.False(GameObject.Find("Controller") != null);
        var status = Harness.Do("wait 1.1");
        Assert.Contains("\"Best score: 6 / Score: 6\"", status);
        Assert.Equal(6, PlayerPrefs.GetInt("score"));
        // Without remove_ads the banner shows; Rating posts 6 to the leaderboard.
        Assert.True(GameObject.Find("AdmobVNTISObject").GetComponent<AdmobVNTIS>().bannerShown);
        Harness.Do("click Rating");
        Assert.Equal(new long[] { 6 }, GooglePlayGames.PlayGamesPlatform.Instance.store.boards["LEADERBOARD_ID"]);
        Harness.Do("click Restart", "wait 1.1");
        Assert.True(Harness.Robot != null && !moveblock.dead);
        // After Restart the robot lives again, and [restartLvl] appears in the status within 4.5
        // seconds; Menu then leads to OneMenu.
        Assert.Contains("[restartLvl]", Harness.Do("wait 4.5"));
        Assert.StartsWith("[gg] menu_status=OneMenu", Harness.Do("click Menu", "wait 1.1"));
        Assert.Equal(2, EndMenu.counterInterstital);
    }

    [Theory]
    [InlineData("kill1", "Dead2")]
    [InlineData("lightningkill", "Dead3")]
    public void KillTriggersEndTheRun(string trigger, string animation)
    {
        Harness.FreeRun();
        var kill = Harness.Find(trigger);
        Harness.Robot.transform.position = kill.transform.position;
        Harness.Do("wait 0.1");
        // Placing the robot on kill1 plays Dead2 and on lightningkill plays Dead3; either ends the
        // run and opens EndMenu.
        Assert.True(moveblock.dead);
        Assert.True(Harness.Robot.GetComponent<Animator>().GetBool(animation));
        Assert.True(GameObject.Find("EndMenu") != null);
    }

    [Fact]
    public void NextOnTheFreeRunEndOpensTheShop()
    {
        Harness.FreeRun(("remove_ads", 1));
        Harness.Do("wait 5");
        Assert.False(GameObject.Find("AdmobVNTISObject").GetComponent<AdmobVNTIS>().bannerShown);
        Assert.StartsWith("[gg] menu_status=Shope", Harness.Do("click Next", "wait 1.2"));
    }

    [Fact]
    public void BestScoreSavesOnlyABeatenRecord()
    {
        Harness.FreeRun(("score", 50));
        ScoreController.score = 20;
        Assert.Equal(50, ScoreController.BestScore());
        ScoreController.score = 60.7f;
        // The lower score of 20 returns the stored 50, while 60.7 beats it and comes back as 60,
        // which is also saved.
        Assert.Equal(60, ScoreController.BestScore());
        Assert.Equal(60, PlayerPrefs.GetInt("score"));
    }

    [Fact]
    public void PauseStopsAndResumesTheRun()
    {
        Harness.FreeRun();
        Harness.Do("key Escape");
        // Escape stops movement, shows Pause and removes Controller; Next restores all three after
        // 0.6 seconds.
        Assert.False(moveblock.startmove);
        Assert.True(GameObject.Find("Pause") != null);
        Assert.True(GameObject.Find("Controller") == null);
        float x = Background.transform.position.x;
        Harness.Do("wait 1");
        Assert.Equal(x, Background.transform.position.x);
        Harness.Do("click Next", "wait 0.6");
        Assert.True(moveblock.startmove);
        Assert.True(GameObject.Find("Pause") == null);
        Assert.True(GameObject.Find("Controller") != null);
        Harness.Do("key Escape", "click Restart", "wait 1.1");
        // Restart from pause resets the score to 0.
        Assert.Equal(0, ScoreController.score);
        Harness.Do("wait 1", "key Escape");
        Assert.StartsWith("[gg] menu_status=OneMenu", Harness.Do("click Menu", "wait 1.1"));
    }
}
