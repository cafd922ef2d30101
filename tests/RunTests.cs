using UnityEngine;
using Xunit;

public class RunTests
{
    [Fact]
    public void FreeRunOpensTheRunSceneAndMovesTheRobot()
    {
        Harness.Start();
        Harness.Do("click start", "click \"Free Run\"", "wait 1.5");
        float startX = GameObject.FindWithTag("Player").transform.position.x;
        var status = Harness.Do("wait 1.5");
        Assert.StartsWith("[restartLvl]", status);
        Assert.True(ScoreController.score > 0);
        Assert.True(GameObject.FindWithTag("Player").transform.position.x > startX);
    }

    [Fact]
    public void BackgroundMovesBySpeedTimesMultiplierOnlyWhileStartmove()
    {
        Harness.Start();
        Harness.Do("click start", "click \"Free Run\"", "wait 2.5");
        var background = GameObject.Find("background");
        background.GetComponent<moveblock>().speedMultiplyer = 0.5f;
        float x = background.transform.position.x;
        Harness.Do("wait 1");
        Assert.Equal(x + moveblock.speed * 0.5f, background.transform.position.x, 2);
        moveblock.startmove = false;
        x = background.transform.position.x;
        Harness.Do("wait 1");
        Assert.Equal(x, background.transform.position.x);
    }
}
