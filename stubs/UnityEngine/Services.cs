// Stand-in for Unity's engine services that the scripts call: Time, Input, Screen, Camera,
// PlayerPrefs, Resources, Debug, Application, Handheld and the immediate-mode GUI. The host sets
// the input and reads what was drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float timeScale = 1;
        internal static void Advance(float step) { deltaTime = step * timeScale; time += deltaTime; }
        internal static void Reset() { time = 0; deltaTime = 0; timeScale = 1; }
    }

    public static class Screen
    {
        public static int width = 1120;
        public static int height = 720;
    }

    /// <summary>Mouse, keys and touches as the host sets them; Down and Up hold for one frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        static bool held, down, up;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }

        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        /// <summary>For the next frame: the pointer at a screen point, pressed, held or released.</summary>
        public static void Mouse(Vector2 screenPoint, bool press, bool release)
        {
            mousePosition = screenPoint;
            if (press) { down = true; held = true; }
            if (release) { up = true; held = false; }
        }
        public static void Key(KeyCode key) { keys.Add(key); }

        /// <summary>OnMouseDown on the object pressed, a UI Button's onClick on the object released over.</summary>
        internal static void DispatchMouse()
        {
            if (Camera.main == null || !(down || up)) return;
            var hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(mousePosition), Vector2.zero);
            if (hit.collider == null) return;
            if (down) hit.collider.gameObject.SendMessage("OnMouseDown");
            var button = hit.collider.gameObject.GetComponent<UI.Button>();
            if (up && button != null && button.enabled) button.onClick.Invoke();
        }
        internal static void EndFrame() { down = up = false; keys.Clear(); }
        internal static void Clear() { EndFrame(); held = false; mousePosition = Vector3.zero; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Engine.All.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
        float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * HalfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = transform.position;
            return new Vector3(((w.x - c.x) / HalfWidth + 1) / 2 * Screen.width, ((w.y - c.y) / orthographicSize + 1) / 2 * Screen.height, 0);
        }
        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
    }

    /// <summary>Ints by key, saved as a plain key=value file that the host names.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static string path;

        public static int GetInt(string key) { return values.TryGetValue(key, out var v) ? v : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
        public static void Save()
        {
            if (path != null) File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }
        public static void Load(string file)
        {
            path = file;
            values.Clear();
            if (file == null || !File.Exists(file)) return;
            foreach (var line in File.ReadAllLines(file))
            {
                int eq = line.LastIndexOf('=');
                if (eq > 0 && int.TryParse(line.Substring(eq + 1), out var v)) values[line.Substring(0, eq)] = v;
            }
        }
    }

    /// <summary>Assets by path, registered by the host.</summary>
    public static class Resources
    {
        static readonly List<KeyValuePair<string, Object>> assets = new List<KeyValuePair<string, Object>>();

        public static void Add(string path, Object asset) { assets.Add(new KeyValuePair<string, Object>(path, asset)); }
        internal static void Clear() { assets.Clear(); }
        public static Object Load(string path) { return assets.FirstOrDefault(a => a.Key == path).Value; }
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = path.TrimEnd('/');
            return assets.Where(a => a.Key == folder || a.Key.StartsWith(folder + "/")).Select(a => a.Value).OfType<T>().ToArray();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        /// <summary>Opens a scene the host registered, at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.RequestScene(name); }
        public static void Quit() { Engine.quitRequested = true; }
    }

    public static class Handheld
    {
        public static int vibrations;
        public static void Vibrate() { vibrations++; }
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    /// <summary>Draws nothing; keeps the labels of this frame as the screen's text.</summary>
    public static class GUI
    {
        public static readonly List<string> drawn = new List<string>();
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            if (!string.IsNullOrEmpty(text)) drawn.Add(text);
            return false;
        }
    }
}
