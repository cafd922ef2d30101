/*
 * Checks smaller scene scripts one behaviour at a time through Harness: the menu table animation,
 * block drift, tap effects and fillers, DeletAll's slots, finish triggers and time scale, test
 * keys, level ends and bonus removal. Spawned objects are found by the "(Clone)" name Unity gives
 * instantiated copies.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SmallScriptTests
{
    static GameObject Clone(string name) { return Harness.Find(name + "(Clone)"); }

    [Fact]
    public void SmallScriptsDoTheirPartInTheScenes()
    {
        Harness.Start();
        Harness.Do("wait 0.6");
        Assert.Equal(1, GameObject.Find("TableNum").GetComponent<Animator>().GetInteger("Number"));
        Harness.FreeRun();
        Assert.True(GameObject.Find("MenuGround") == null);
        var zero = Clone("Zero");
        float x = zero.transform.position.x;
        Harness.Do("wait 1");
        // The Zero clone drifts by moveblock.speed per second, with no multiplier applied.
        Assert.Equal(x + moveblock.speed, zero.transform.position.x, 2);

        Harness.Do("click Touch");
        Assert.True(GameObject.Find("Touch") == null);
        // Tapping Touch places an effect at (-4, 3) and a null0 filler at (-4, -2.815); the effect
        // is gone 0.3 seconds later.
        Assert.Equal(new Vector3(-4, 3, 0), Clone("effect").transform.position);
        var ground = Clone("null0");
        Assert.Equal(new Vector3(-4, -2.815f, 0), ground.transform.position);
        Harness.Do("wait 0.3");
        Assert.Null(Clone("effect"));

        Harness.Do("click Boom", "wait 0.32");
        Assert.Null(Clone("Boom"));
        Assert.NotNull(Clone("effect"));

        Harness.Do("click 1");
        // The "1" tap drops one null filler at y -2.8; two seconds later DeletAll's first two
        // slots hold the ground and this filler.
        var filler = Engine.All.Single(g => g.name.StartsWith("null") && g.transform.position.y == -2.8f);
        Harness.Play(2);
        Assert.Equal(new[] { ground, filler }, new[] { DeletAll.Prefab, DeletAll.Prefab1 });
    }

    [Fact]
    public void DeletAllKeepsTheLastFiveTaggedFiveInTurn()
    {
        Harness.FreeRun();
        var trigger = GameObject.Find("DeletAll").transform.position;
        var nulls = GameObject.Find("Controller").GetComponent<Controller>().nulls;
        // Six nulls are spawned 0.02 seconds apart, with an Up1 beside the third. Slots fill in
        // turn and the sixth overwrites the first slot, while the Up1 takes none.
        var placed = Enumerable.Range(0, 6).Select(i =>
        {
            var go = (GameObject)Object.Instantiate(nulls[0], trigger, Quaternion.identity);
            if (i == 2) Object.Instantiate(Resources.Load("Blocks/Up1"), trigger, Quaternion.identity);
            Harness.Do("wait 0.02");
            return go;
        }).ToArray();
        Assert.Equal(new[] { placed[5], placed[1], placed[2], placed[3], placed[4] },
            new[] { DeletAll.Prefab, DeletAll.Prefab1, DeletAll.Prefab2, DeletAll.Prefab3, DeletAll.Prefab4 });
    }

    [Theory]
    [InlineData("kill1", 0f, false)]
    [InlineData("lightningkill", 1f, true)]
    public void FinishFreezesTimeOnKill1AndTheAKeyRestoresIt(string trigger, float timeScale, bool logged)
    {
        Harness.FreeRun();
        Clone("Zero").transform.position = Harness.Find(trigger).transform.position;
        Harness.Do("wait 0.02");
        // kill1 freezes time at 0 without logging loh; lightningkill keeps 1 and logs it. The A
        // key sets 1 in both cases.
        Assert.Equal(timeScale, Time.timeScale);
        Assert.Equal(logged, Harness.Log.ToString().Contains("loh\n"));
        Harness.Do("key A");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TempKeysGiveBonusesSetTheTimeScaleAndClearThePrefs()
    {
        Harness.FreeRun(("money", 30));
        Harness.Do("key Q", "key W", "key E");
        // Q, W and E attach shield and laser to the robot and the bomb to the camera.
        Assert.Same(Harness.Robot.transform, Clone("BonusShield").transform.parent);
        Assert.Equal("Main Camera", Clone("BonusBomb").transform.parent.name);
        Assert.Same(Harness.Robot.transform, GameObject.Find("BonusLaser").transform.parent);
        Harness.Do("key S");
        Assert.Equal(0.1f, Time.timeScale);
        Harness.Do("key D");
        Assert.Equal(0.5f, Time.timeScale);
        Harness.Do("key Z");
        // Z clears the prefs, so the seeded money 30 reads 0.
        Assert.Equal(0, PlayerPrefs.GetInt("money"));
    }

    [Fact]
    public void TheEndOfALevelGoesWhenTheBallReachesIt()
    {
        Harness.OpenLevel("5", ("LvlCompleted", 4));
        Harness.ReachFinish(0);
        var end = Clone("end");
        Harness.Robot.transform.position = end.transform.position;
        Harness.Do("wait 0.1");
        Assert.True(end != null);
        Clone("Zero").transform.position = end.transform.position;
        Harness.Do("wait 0.1");
        // The robot touching end leaves it, but the Zero clone reaching it destroys it.
        Assert.True(end == null);
    }

    [Fact]
    public void APushedBlockOnABonusRemovesTheBonus()
    {
        Harness.FreeRun(("Slow", 1), ("Slow_level", 1));
        var bonus = Harness.Find("Slow");
        Harness.Robot.transform.position = bonus.transform.position;
        Harness.Do("wait 0.1");
        Assert.True(bonus != null);
        Harness.Find("pusher").transform.position = bonus.transform.position;
        Harness.Do("wait 0.1");
        // Likewise, the robot leaves the Slow bonus, but a pusher moved onto it removes it.
        Assert.True(bonus == null);
    }
}
