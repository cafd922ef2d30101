/*
 * Checks how tutorial sections take the place of ordinary ones in free runs and levels, driven by
 * the Tutorial and TutorialN prefs, and how the run waits for each hint tap.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    /// <summary>
    /// Names of all objects carrying DeletInstanCube, in Engine.All order.
    /// </summary>
    static string[] Sections() { return Engine.All.Where(g => g.GetComponent<DeletInstanCube>() != null).Select(g => g.name).ToArray(); }

    [Fact]
    public void TutorialPausesTheRunUntilItsHintIsTappedAndIsPlacedOnce()
    {
        Harness.Start();
        Harness.Do("click start", "click \"Free Run\"", "wait 4");
        // A fresh profile starts with Tutorial1, holds the robot still and sets both prefs to 1;
        // tapping Hint1 resumes the run.
        Assert.Equal("Tutorial1", Sections()[0]);
        Assert.False(moveblock.startmove);
        Assert.True(GameObject.Find("Controller") == null);
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
        float x = Harness.Robot.transform.position.x;
        Harness.Do("wait 1");
        Assert.Equal(x, Harness.Robot.transform.position.x);
        Harness.Do("click Hint1");
        Assert.Null(Harness.Find("Hint1"));
        Assert.True(moveblock.startmove);
        Assert.True(GameObject.Find("Controller") != null);
        Harness.Play(15);
        // The next batch beyond x 85 has five sections, led by Tutorial2 and followed by track
        // sections.
        var nextBatch = Engine.All.Where(g => g.GetComponent<DeletInstanCube>() != null && g.transform.position.x > 85).OrderBy(g => g.transform.position.x).Select(g => g.name).ToArray();
        Assert.Equal(5, nextBatch.Length);
        Assert.Equal("Tutorial2", nextBatch[0]);
        Assert.All(nextBatch.Skip(1), s => Assert.StartsWith("track", s));
    }

    [Fact]
    public void EachTutorialShowsTheNextHintOnce()
    {
        Harness.Start(("Tutorial1", 1), ("Tutorial", 1));
        Harness.Do("click start", "click \"Free Run\"", "wait 4");
        // With Tutorial1 seen, only Hint2 appears and Tutorial rises to 2.
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial2"));
        Assert.Equal(2, PlayerPrefs.GetInt("Tutorial"));
        Assert.Equal(new[] { "Hint2(Clone)" }, Engine.All.Where(g => g.name.StartsWith("Hint")).Select(g => g.name));
    }

    [Theory]
    [InlineData(0, "Tutorial1,level2(Clone),finish(Clone)", 11)]
    [InlineData(1, "level1(Clone),level2(Clone),finish(Clone)", 13)]
    public void TutorialLevelsFollowTheirFlag(int seen, string sections, int target)
    {
        Harness.OpenLevel("1", ("Tutorial1", seen));
        Harness.Do("wait 2.9");
        Assert.Equal(sections, string.Join(",", Sections()));
        // Unseen, Tutorial1 replaces level1 with target 11 and Hint1 shown; seen, level1 stays
        // with target 13 and no hint.
        Assert.Equal(target, BallTriggersOne.countForBestResult);
        Assert.Equal(seen == 0, Harness.Find("Hint1") != null);
    }
}
