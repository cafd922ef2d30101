// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Transform, Behaviour, MonoBehaviour). Plain and only what the game's scripts call; the
// frame loop that drives it is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool IsGone { get { return destroyed; } }

        // As in Unity, a destroyed object compares equal to null and tests false.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.IsGone, bNull = b is null || b.IsGone;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !(o is null) && !o.IsGone; }
        /// <summary>
        /// Equals is plain reference equality, so a destroyed object's Equals(null) gives false
        /// here, while Unity's Equals treats a destroyed object as equal to null just as == does.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static Object Instantiate(Object original) { return Engine.Clone(original, null); }
        /// <summary>
        /// The rotation argument is ignored and only the position is applied, unlike Unity, which
        /// sets both on the copy.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null); }

        /// <summary>Carried out at the end of the frame, or after t seconds of game time.</summary>
        public static void Destroy(Object obj, float t = 0) { Engine.QueueDestroy(obj, t); }
        public static void DontDestroyOnLoad(Object target) { Engine.KeepOnLoad(target); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf_ = true;
        internal bool asset;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.Register(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelf_; } }
        public bool activeInHierarchy
        {
            get { return activeSelf_ && !destroyed && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy); }
        }
        internal bool InScene { get { return !asset && !destroyed; } }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf_) return;
            if (value)
            {
                activeSelf_ = true;
                if (activeInHierarchy) Engine.Activated(this);
            }
            else
            {
                bool was = activeInHierarchy;
                if (was) Engine.Deactivating(this);
                activeSelf_ = false;
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            if (InScene && activeInHierarchy) Engine.Woken(c);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (var c in components) if (c is T t && !c.destroyed) return t;
            return null;
        }
        public Component GetComponent(string type)
        {
            return components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);
        }
        public T[] GetComponents<T>() where T : class
        {
            return components.Where(c => !c.destroyed).OfType<T>().ToArray();
        }
        public T GetComponentInChildren<T>() where T : class
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }
        public T[] GetComponentsInChildren<T>() where T : class
        {
            var found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }
        static void Collect<T>(GameObject go, List<T> found) where T : class
        {
            if (!go.activeSelf_ || go.destroyed) return;
            found.AddRange(go.GetComponents<T>());
            foreach (var child in go.transform.children.ToArray()) Collect(child.gameObject, found);
        }

        public void SendMessage(string method)
        {
            foreach (var c in components.ToArray())
                if (!c.destroyed) Engine.Message(c, method);
        }

        /// <summary>Active scene objects only, as in Unity.</summary>
        public static GameObject Find(string name)
        {
            return Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject FindWithTag(string tag)
        {
            return Engine.SceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        internal override bool IsGone { get { return destroyed || gameObject == null || gameObject.destroyed; } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() where T : class { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }

        /// <summary>A copy for Instantiate; MonoBehaviours copy their public fields instead.</summary>
        internal virtual Component CloneShallow() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        bool enabled_ = true;
        public bool enabled
        {
            get { return enabled_; }
            set
            {
                if (value == enabled_) return;
                enabled_ = value;
                if (this is MonoBehaviour mb && gameObject.InScene && gameObject.activeInHierarchy && mb.awoken)
                {
                    if (value) Engine.Woken(mb); else Engine.Message(mb, "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this); }

        internal override Component CloneShallow()
        {
            var copy = (MonoBehaviour)Activator.CreateInstance(GetType());
            foreach (var f in SerializedFields(GetType())) f.SetValue(copy, f.GetValue(this));
            return copy;
        }

        /// <summary>The fields the Inspector keeps and Instantiate copies: public or [SerializeField].</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type t)
        {
            // Public fields marked [NonSerialized] and readonly fields are still copied by this
            // filter, while Unity's serializer leaves both out of an Instantiate copy.
            return t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField), true));
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            // World position is only the sum of local positions up the chain, ignoring the
            // parents' rotation and scale that Unity applies, so a child of a scaled parent of 2
            // at local (1,0,0) sits at parent + (1,0,0) here rather than parent + (2,0,0).
            get { return parentT == null ? localPosition : parentT.position + localPosition; }
            set { localPosition = parentT == null ? value : value - parentT.position; }
        }

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get { return parentT; }
            set
            {
                var world = position;
                if (parentT != null) parentT.children.Remove(this);
                parentT = value;
                if (value != null) value.children.Add(this);
                position = world;
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int i) { return children[i]; }
        /// <summary>
        /// Only direct children are matched by exact name, so a path such as "a/b" finds nothing
        /// here, while Unity's Transform.Find follows slash-separated paths down the hierarchy.
        /// </summary>
        public Transform FindChild(string n) { return children.FirstOrDefault(c => c.name == n); }
        public Transform Find(string n) { return FindChild(n); }
        public void Translate(float x, float y, float z) { localPosition += new Vector3(x, y, z); }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }
}
