/*
 * Checks Adventure levels end to end. Opening level 5 builds its blocks and speed, finishing rates
 * stars against the level's action target and saves them to prefs, and Next after a pack's tenth
 * level depends on the star total.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    [Fact]
    public void LevelIsBuiltRatedSavedAndNextOpensTheFollowingLevel()
    {
        Harness.OpenLevel("5", ("LvlCompleted", 4));
        // Level 5 must consist of exactly these three block objects, in this order.
        Assert.Equal(new[] { "level10(Clone)", "level11(Clone)", "finish(Clone)" }, Engine.All.Where(g => g.GetComponent<DeletInstanCube>() != null).Select(g => g.name));
        Assert.Equal(0.85f, GameObject.Find("background").GetComponent<moveblock>().speedMultiplyer);
        // 16 is the action target that the star rows below are measured against.
        Assert.Equal(16, BallTriggersOne.countForBestResult);
        Harness.Play(16);
        Assert.False(moveblock.dead);
        Assert.True(GameObject.Find("Controller") == null);
        Assert.Equal(3, EndMenu.StarCount);
        Assert.Equal(3, PlayerPrefs.GetInt("5"));
        Assert.Equal(3, PlayerPrefs.GetInt("MaxStar"));
        Assert.Equal(5, PlayerPrefs.GetInt("LvlCompleted"));
        Harness.Do("wait 2.6");
        Assert.Equal("star2", GameObject.Find("Star").GetComponent<SpriteRenderer>().sprite.name);
        Assert.StartsWith("[restartLvl] menu_status=LvlTable", Harness.Do("click Next", "wait 1.1"));
        Assert.Equal(6, Menu.NummerLvl);
        Assert.Equal(6, BallTriggersOne.Lvl);
    }

    [Theory]
    [InlineData(16, 0, 9, 3, 3, 7, 9)]
    [InlineData(19, 1, 4, 2, 2, 5, 5)]
    [InlineData(20, 2, 4, 1, 2, 4, 5)]
    public void StarsAgainstTheTarget(int actions, int saved, int completed, int stars, int savedAfter, int maxStarAfter, int completedAfter)
    {
        Harness.OpenLevel("5", ("LvlCompleted", completed), ("5", saved), ("MaxStar", 4));
        Harness.ReachFinish(actions);
        Assert.Equal(stars, EndMenu.StarCount);
        Assert.Equal(savedAfter, PlayerPrefs.GetInt("5"));
        Assert.Equal(maxStarAfter, PlayerPrefs.GetInt("MaxStar"));
        Assert.Equal(completedAfter, PlayerPrefs.GetInt("LvlCompleted"));
    }

    [Theory]
    [InlineData(20, "[gg] menu_status=LvlTable", 10)]
    [InlineData(25, "[restartLvl] menu_status=LvlTable", 11)]
    public void NextAfterAPacksTenthLevelNeedsItsStars(int maxStar, string opens, int level)
    {
        Harness.OpenLevel("10", ("LvlCompleted", 9), ("MaxStar", maxStar));
        // Zero actions is the best possible result, so only the star total decides what Next does.
        Harness.ReachFinish(0);
        Harness.Do("wait 2.6");
        Assert.StartsWith(opens, Harness.Do("click Next", "wait 1.1"));
        Assert.Equal(level, Menu.NummerLvl);
        if (level == 10) Assert.NotNull(GameObject.FindWithTag("UnlockLvl"));
    }
}
