// The host: plays Unity's part. It reads the PlayerPrefs file, opens "gg", runs fixed-step frames
// and turns typed commands into taps, drags, swipes and keys, printing a status line after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    public static void Main(string[] args)
    {
        Boot(args.Length > 0 ? args[0] : "player.prefs");
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
            if (line.Trim().Length > 0)
            {
                try { Console.WriteLine(Do(line)); }
                catch (ArgumentException ex) { Console.WriteLine("error: " + ex.Message); }
            }
        // Unity writes PlayerPrefs to disk when the game quits.
        PlayerPrefs.Save();
    }

    public static void Boot(string prefsFile)
    {
        Engine.Reset();
        PlayerPrefs.Load(prefsFile);
        Scenes.Register();
        Engine.LoadScene("gg");
        Engine.RunFrame();
    }

    /// <summary>Runs one command and returns the status line.</summary>
    public static string Do(string command)
    {
        var words = Regex.Matches(command, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToList();
        switch (words[0])
        {
            case "click": Click(words.Skip(1).ToArray()); break;
            case "swipe": Swipe(words[1] == "left"); break;
            case "key":
                Input.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                Engine.RunFrame();
                break;
            case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            case "show": break;
            default: return "unknown command: " + words[0];
        }
        return Status();
    }

    public static string Status()
    {
        var texts = GUI.drawn.Concat(Engine.All.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Text>()).Where(t => t.enabled).Select(t => t.text))
            .Where(t => !string.IsNullOrEmpty(t)).Select(t => "\"" + t.Replace("\n", " / ") + "\"");
        return string.Format(CultureInfo.InvariantCulture, "[{0}] menu_status={1} money={2} MaxStar={3} score={4:0.0} texts: {5}",
            Application.loadedLevelName, Menu.menu_status, PlayerPrefs.GetInt("money"), PlayerPrefs.GetInt("MaxStar"), ScoreController.score, string.Join(" ", texts));
    }

    /// <summary>The active object of that name (a clone counts) nearest the left of the screen.</summary>
    public static GameObject Find(string name)
    {
        var cam = UnityEngine.Camera.main;
        return Engine.All.Where(g => (g.name == name || g.name == name + "(Clone)") && g.activeInHierarchy)
            .OrderBy(g => OnScreen(cam, g) ? 0 : 1).ThenBy(g => g.transform.position.x).FirstOrDefault();
    }

    static bool OnScreen(UnityEngine.Camera cam, GameObject g)
    {
        var p = cam.WorldToScreenPoint(g.transform.position);
        return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
    }

    static Vector2 lastSpot;

    /// <summary>Where the named object is on screen; once a tap has removed it, where it was.</summary>
    static Vector2 Spot(string name, bool pressed = true)
    {
        var go = Find(name);
        if (go == null && pressed) return lastSpot;
        if (go == null) throw new ArgumentException("nothing named '" + name + "' is on screen");
        var box = go.GetComponent<BoxCollider2D>();
        return lastSpot = UnityEngine.Camera.main.WorldToScreenPoint(box != null ? box.bounds.center : go.transform.position);
    }

    /// <summary>Presses on the first object, moves over the others, releases on the last.</summary>
    static void Click(string[] names)
    {
        Input.Mouse(Spot(names[0], false), true, false);
        Engine.RunFrame();
        foreach (var name in names)
            for (int i = 0; i < 2; i++)
            {
                Input.Mouse(Spot(name), false, false);
                Engine.RunFrame();
            }
        Input.Mouse(Spot(names[names.Length - 1]), false, true);
        Engine.RunFrame();
        Engine.RunFrame();
    }

    /// <summary>A drag across the bottom of the screen, where nothing is pressed.</summary>
    static void Swipe(bool left)
    {
        float from = left ? 0.75f : 0.25f, to = left ? 0.25f : 0.75f, y = Screen.height * 0.03f;
        Input.Mouse(new Vector2(Screen.width * from, y), true, false);
        Engine.RunFrame();
        Input.Mouse(new Vector2(Screen.width * (from + to) / 2, y), false, false);
        Engine.RunFrame();
        Input.Mouse(new Vector2(Screen.width * to, y), false, true);
        Engine.RunFrame();
    }
}
