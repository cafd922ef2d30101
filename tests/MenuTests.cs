using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartShowsTwoMenuEscapeGoesBackAndQuits()
    {
        Harness.Start(("MaxStar", 12), ("money", 34));
        Assert.Contains("texts: \"12\" \"34\"", Harness.Do("show"));
        Assert.Contains("menu_status=TwoMenu", Harness.Do("click start"));
        Assert.True(Harness.Find("TwoMenu").activeSelf);
        Assert.Contains("menu_status=OneMenu", Harness.Do("key Escape"));
        Assert.False(Engine.quitRequested);
        Harness.Do("key Escape");
        Assert.True(Engine.quitRequested);
    }
}
