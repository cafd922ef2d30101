// Stand-in for Unity's Animator, SpriteRenderer, AudioSource, the UI Text and Button, UnityEvent
// and Social with UnityEngine.SocialPlatforms. There is no rendering, sound or animation curve:
// an Animator keeps its state and calls the animation events the host lists for that state.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>Animation events by state: after the clip's length, these methods are called on the object.</summary>
        static readonly Dictionary<string, KeyValuePair<float, string[]>> clips = new Dictionary<string, KeyValuePair<float, string[]>>();
        public static void Clip(string state, float length, params string[] events) { clips[state] = new KeyValuePair<float, string[]>(length, events); }

        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public string defaultState;
        public float speed = 1;
        public string state { get; private set; }
        float playing;
        bool fired;

        public void Play(string stateName)
        {
            state = stateName;
            playing = 0;
            fired = false;
        }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && (bool)v; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out var v) ? (int)v : 0; }

        internal void OnActivated() { if (defaultState != null) Play(defaultState); }

        internal void Advance(float dt)
        {
            if (!enabled || state == null || fired || !clips.TryGetValue(state, out var clip)) return;
            playing += dt * speed;
            if (playing < clip.Key) return;
            fired = true;
            foreach (var method in clip.Value) if (gameObject) gameObject.SendMessage(method);
        }

        internal override Component CloneShallow()
        {
            var copy = (Animator)base.CloneShallow();
            copy.state = null;
            return copy;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool enabled = true;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool playOnAwake;
        public bool isPlaying { get; private set; }
        public AudioClip lastPlayed { get; private set; }
        /// <summary>
        /// isPlaying here stays true after Play until Stop is called, while in Unity it turns false
        /// once a non-looping clip has finished.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot) { lastPlayed = oneShot; }
    }

    public static class Social
    {
        public static ISocialPlatform Active;
        /// <summary>
        /// Active starts null here, so localUser and ReportScore throw until the host assigns a
        /// platform, unlike Unity, where Social.Active has a default platform.
        /// </summary>
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public int fontSize;
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();

        internal override Component CloneShallow()
        {
            var copy = (Button)base.CloneShallow();
            copy.onClick = new Events.UnityEvent();
            return copy;
        }
    }
}
