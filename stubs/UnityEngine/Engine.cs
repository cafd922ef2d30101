// Stand-in for the Unity engine's player loop: scenes, the script lifecycle (Awake, OnEnable,
// Start, Update, OnGUI, OnDisable, OnDestroy), coroutines on game time, Instantiate and Destroy
// at the end of the frame. The host program drives it one fixed step at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitFor;
        internal float resumeAt;
        internal int resumeFrame;
        internal bool done;
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>The engine's part that the host drives: scenes, frames, assets.</summary>
    public static class Engine
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly HashSet<GameObject> keptOnLoad = new HashSet<GameObject>();
        static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
        static string pendingScene;
        static readonly List<Action> answers = new List<Action>();
        static bool quiet;

        /// <summary>The fixed step of one frame, in seconds.</summary>
        public const float Step = 0.02f;
        public static int frame;
        public static bool quitRequested;

        /// <summary>Exceptions thrown by scripts; as in Unity they are logged and the frame goes on.</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Runs code that builds objects without waking them: prefabs and scene contents.</summary>
        public static void Quietly(Action build)
        {
            bool was = quiet;
            quiet = true;
            try { build(); } finally { quiet = was; }
        }

        /// <summary>Takes an object and its children out of the scene: it becomes a prefab.</summary>
        public static T Asset<T>(T go) where T : GameObject
        {
            foreach (var t in go.Hierarchy()) t.gameObject.asset = true;
            objects.RemoveAll(o => o.asset);
            return go;
        }

        static IEnumerable<Transform> Hierarchy(this GameObject go)
        {
            yield return go.transform;
            foreach (var c in go.transform.children.ToArray())
                foreach (var t in c.gameObject.Hierarchy()) yield return t;
        }

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(o => o.InScene); }
        public static IEnumerable<GameObject> All { get { return SceneObjects(); } }

        /// <summary>Clears every scene object, coroutine and time; the host and the tests start here.</summary>
        public static void Reset()
        {
            objects.Clear(); coroutines.Clear(); pendingDestroy.Clear(); keptOnLoad.Clear(); toStart.Clear();
            pendingScene = null; quitRequested = false; frame = 0; errors.Clear(); answers.Clear();
            Time.Reset(); Input.Clear(); GUI.drawn.Clear(); Resources.Clear(); Physics2D.Clear();
            Application.loadedLevelName = null;
        }

        public static void LoadScene(string name)
        {
            foreach (var go in objects.ToArray())
                if (go.InScene && !keptOnLoad.Contains(Root(go))) DestroyNow(go);
            objects.RemoveAll(o => o.destroyed);
            coroutines.RemoveAll(c => c.owner.IsGone);
            // Every timed Destroy is dropped on a scene load, including one aimed at an object
            // kept by DontDestroyOnLoad, which Unity would still destroy when its time came.
            pendingDestroy.Clear();
            Application.loadedLevelName = name;
            var before = new HashSet<GameObject>(objects);
            Quietly(scenes[name]);
            foreach (var go in objects.ToArray())
                if (!before.Contains(go) && go.InScene && go.transform.parentT == null && go.activeInHierarchy) Activated(go);
        }

        internal static void RequestScene(string name)
        {
            // An unregistered scene throws here at the request, while Unity only logs an error and
            // does not load anything.
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered with the host");
            pendingScene = name;
        }

        static GameObject Root(GameObject go)
        {
            while (go.transform.parentT != null) go = go.transform.parentT.gameObject;
            return go;
        }

        internal static void KeepOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) keptOnLoad.Add(Root(go));
        }

        // ---- lifecycle ----

        sealed class Hooks { public MethodInfo awake, onEnable, start, update, onGUI; }
        static readonly Dictionary<Type, Hooks> hooks = new Dictionary<Type, Hooks>();
        static Hooks HooksOf(Type t)
        {
            if (!hooks.TryGetValue(t, out var h))
                hooks[t] = h = new Hooks { awake = M(t, "Awake"), onEnable = M(t, "OnEnable"), start = M(t, "Start"), update = M(t, "Update"), onGUI = M(t, "OnGUI") };
            return h;
        }
        static MethodInfo M(Type t, string name)
        {
            return t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
        }

        internal static void Call(object target, MethodInfo m, params object[] args)
        {
            if (m == null) return;
            try
            {
                var result = m.Invoke(target, args);
                if (result is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException ex) { Report(ex.InnerException); }
        }

        internal static void Report(Exception ex)
        {
            errors.Add(ex);
            Console.WriteLine("Exception: " + ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace);
        }

        internal static void Message(Component c, string method) { Call(c, M(c.GetType(), method)); }

        /// <summary>Calls a method by name on a component, with arguments (physics callbacks).</summary>
        internal static void Message(Component c, string method, object arg)
        {
            var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) Call(c, m, m.GetParameters().Length == 0 ? new object[0] : new[] { arg });
        }

        /// <summary>Awake (once) and OnEnable for a behaviour that becomes live; Start waits for the next frame step.</summary>
        internal static void Woken(Component c)
        {
            if (quiet) return;
            if (c is MonoBehaviour mb)
            {
                if (!mb.awoken) { mb.awoken = true; Call(mb, HooksOf(mb.GetType()).awake); }
                if (mb.enabled && !mb.IsGone && mb.gameObject.activeInHierarchy)
                {
                    Call(mb, HooksOf(mb.GetType()).onEnable);
                    if (!mb.started && !toStart.Contains(mb)) toStart.Add(mb);
                }
            }
            else if (c is Animator a) a.OnActivated();
        }

        internal static void Activated(GameObject go)
        {
            if (quiet || !go.InScene) return;
            foreach (var c in go.components.ToArray()) Woken(c);
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf_) Activated(child.gameObject);
        }

        internal static void Deactivating(GameObject go)
        {
            if (quiet || !go.InScene) return;
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf_) Deactivating(child.gameObject);
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken && mb.enabled)
                {
                    Message(mb, "OnDisable");
                    StopCoroutines(mb);
                }
        }

        static void ProcessStarts()
        {
            while (toStart.Count > 0)
            {
                var batch = toStart.ToArray();
                toStart.Clear();
                foreach (var mb in batch)
                {
                    if (mb.started || mb.IsGone || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                    mb.started = true;
                    Call(mb, HooksOf(mb.GetType()).start);
                }
            }
        }

        static IEnumerable<MonoBehaviour> LiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in objects.ToArray())
                if (go.InScene && go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is MonoBehaviour mb && mb.enabled && mb.started && !mb.destroyed) list.Add(mb);
            return list;
        }

        // ---- the frame ----

        /// <summary>Runs one fixed-step frame.</summary>
        public static void RunFrame()
        {
            frame++;
            Time.Advance(Step);
            foreach (var answer in answers.ToArray())
            {
                answers.Remove(answer);
                try { answer(); } catch (Exception ex) { Report(ex); }
            }
            ProcessStarts();
            Input.DispatchMouse();
            Physics2D.Simulate(Time.deltaTime);
            foreach (var mb in LiveBehaviours())
                if (mb.enabled && !mb.IsGone && mb.gameObject.activeInHierarchy) Call(mb, HooksOf(mb.GetType()).update);
            StepCoroutines(false);
            foreach (var go in objects.ToArray())
                if (go.InScene && go.activeInHierarchy)
                    foreach (var a in go.GetComponents<Animator>()) a.Advance(Time.deltaTime);
            GUI.drawn.Clear();
            // OnGUI runs once per frame here, while Unity calls it several times per frame, once
            // for layout and once for each event and repaint.
            foreach (var mb in LiveBehaviours()) Call(mb, HooksOf(mb.GetType()).onGUI);
            StepCoroutines(true);
            // Objects destroyed during the frame still get OnGUI and the end-of-frame coroutine
            // step before they go, while Unity carries out Destroy after the update loop and
            // before rendering.
            ProcessDestroys();
            Input.EndFrame();
            if (pendingScene != null)
            {
                var s = pendingScene;
                pendingScene = null;
                LoadScene(s);
            }
        }

        /// <summary>An outside service's callback: it runs at the start of the next frame, as a plugin's answer arrives.</summary>
        internal static void NextFrame(Action answer) { answers.Add(answer); }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Step);
            for (int i = 0; i < frames && !quitRequested; i++) RunFrame();
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            Advance(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in coroutines) if (co.owner == (object)owner) co.done = true;
            coroutines.RemoveAll(c => c.done);
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception ex) { Report(ex); more = false; }
            if (!more) { co.done = true; return; }
            co.waitFor = co.routine.Current;
            co.resumeFrame = frame + 1;
            if (co.waitFor is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.IsGone) { co.done = true; continue; }
                bool ready;
                if (co.waitFor is WaitForEndOfFrame) ready = endOfFrame;
                else if (endOfFrame) ready = false;
                else if (co.waitFor is WaitForSeconds) ready = Time.time >= co.resumeAt - 1e-4f;
                else if (co.waitFor is Coroutine inner) ready = inner.done;
                else ready = frame >= co.resumeFrame;
                if (ready) Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- instantiate and destroy ----

        internal static Object Clone(Object original, Vector3? position)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            var copy = CloneTree(srcGo, map);
            foreach (var pair in map.ToArray())
                if (pair.Value is MonoBehaviour mb)
                    foreach (var f in MonoBehaviour.SerializedFields(mb.GetType())) f.SetValue(mb, Remap(f.GetValue(mb), map));
            copy.name = srcGo.name + "(Clone)";
            if (position.HasValue) copy.transform.localPosition = position.Value;
            if (copy.activeSelf_) Activated(copy);
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var dst = new GameObject(src.name) { tag = src.tag };
            dst.activeSelf_ = src.activeSelf_;
            // The original's rotation is not copied, so every clone starts at the identity
            // rotation, while Unity's copy keeps the rotation of the original.
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localScale = src.transform.localScale;
            map[src] = dst;
            map[src.transform] = dst.transform;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var c2 = c.CloneShallow();
                dst.Attach(c2);
                map[c] = c2;
            }
            foreach (var child in src.transform.children)
            {
                if (child.gameObject.destroyed) continue;
                var childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parentT = dst.transform;
                dst.transform.children.Add(childCopy.transform);
            }
            return dst;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (value is Array arr)
            {
                var copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            if (obj is null) return;
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void ProcessDestroys()
        {
            var due = pendingDestroy.Where(p => p.Value <= Time.time + 1e-4f).ToList();
            pendingDestroy.RemoveAll(p => p.Value <= Time.time + 1e-4f);
            foreach (var p in due)
            {
                if (p.Key is GameObject go) DestroyNow(go);
                else if (p.Key is Component c && !c.destroyed)
                {
                    if (c is MonoBehaviour mb && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) Message(mb, "OnDisable");
                    c.destroyed = true;
                    if (c is MonoBehaviour m2 && m2.awoken) Message(m2, "OnDestroy");
                    c.gameObject.components.Remove(c);
                }
            }
            objects.RemoveAll(o => o.destroyed);
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            if (go.InScene && go.activeInHierarchy) Deactivating(go);
            foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            go.destroyed = true;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken) Message(mb, "OnDestroy");
            foreach (var c in go.components) c.destroyed = true;
            if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
        }
    }
}
