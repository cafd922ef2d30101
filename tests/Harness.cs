using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the host afresh for each test: the game's statics as at program start, no saved prefs.</summary>
public static class Harness
{
    static Dictionary<FieldInfo, object> initial;
    public static StringWriter Log;
    /// <summary>Set before Start: the daily gift counts as taken, so it does not hold the menu's buttons.</summary>
    public static bool GiftTaken;

    public static void Start(params (string key, int value)[] prefs)
    {
        var fields = typeof(Menu).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly);
        if (initial == null) initial = fields.ToDictionary(f => f, f => f.GetValue(null));
        foreach (var pair in initial)
        {
            object v = pair.Value;
            if (v is System.Array a) v = a.Clone();
            else if (v is IList list && v.GetType().IsGenericType) v = System.Activator.CreateInstance(v.GetType(), list);
            pair.Key.SetValue(null, v);
        }
        GiftRandomCoinsInStart.isGamePlayNow = GiftTaken;
        GiftTaken = false;
        OnePF.OpenIAB.Reset();
        GooglePlayGames.PlayGamesPlatform.Reset();
        UnityEngine.Random.InitState(7);
        Log = new StringWriter();
        System.Console.SetOut(Log);
        string file = Path.Combine(Path.GetTempPath(), "tests.prefs");
        File.WriteAllLines(file, prefs.Select(p => p.key + "=" + p.value));
        Game.Boot(file);
    }

    public static string Do(params string[] commands)
    {
        string status = null;
        foreach (var c in commands) status = Game.Do(c);
        Assert.Empty(Engine.errors);
        return status;
    }

    public static GameObject Find(string name) { return Game.Find(name); }

    public static GameObject Robot { get { return GameObject.FindWithTag("Player"); } }

    /// <summary>Plays on for a while, tapping each "1" block in the robot's path as it comes near.</summary>
    public static string Play(float seconds)
    {
        for (float end = Time.time + seconds; Time.time < end;)
        {
            var block = Find("1");
            if (block != null && Robot != null && block.transform.position.x - Robot.transform.position.x < 4) Do("click 1");
            else Do("wait 0.5");
        }
        return Do("show");
    }

    /// <summary>Opens a level from the level table and waits for the intro's StartPlay.</summary>
    public static void OpenLevel(string button, params (string key, int value)[] prefs)
    {
        Start(prefs);
        Do("click start", "click Adventure", "click " + button, "wait 2.1");
    }

    /// <summary>Puts the robot on the level's finish line, with that many actions done.</summary>
    public static void ReachFinish(int actions)
    {
        Controller.contActionsDone = actions;
        Robot.transform.position = new Vector3(Find("Finish").transform.position.x, -2.05f, 1);
        Do("wait 0.1");
    }

    /// <summary>Opens the free run from the menu, with the tutorials seen, and waits for the intro's StartPlay.</summary>
    public static void FreeRun(params (string key, int value)[] prefs)
    {
        Start(prefs.Concat(Enumerable.Range(1, 7).Select(i => ("Tutorial" + i, 1))).ToArray());
        Do("click start", "click \"Free Run\"", "wait 2.1");
    }
}
