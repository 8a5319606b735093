// Stand-in for the Unity engine: legacy Animation, AnimationState, AnimationClip, AnimationCurve. Clips are a name,
// a length and the events they send; time runs and events fire, but nothing is posed.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Unity's WrapMode also has Default, Once, Clamp and PingPong. Here any value other than these
    /// two, including the default 0, stops the state at the end of its clip in Advance.
    /// </summary>
    public enum WrapMode { Loop = 2, ClampForever = 8 }

    /// <summary>
    /// Unity also has QueueMode.CompleteOthers, which is the default for PlayQueued. Here any mode
    /// other than PlayNow waits in m_Queued until no clip is playing.
    /// </summary>
    public enum QueueMode { PlayNow = 2 }

    public class AnimationClip : Object
    {
        public float length { get; internal set; }
    }

    public class AnimationState
    {
        internal readonly List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();
        internal bool fresh; // just started: an event at the start time fires on the first tick

        internal AnimationState(AnimationClip clip) { this.clip = clip; }

        public AnimationClip clip { get; private set; }
        public string name { get { return clip.name; } }
        public float length { get { return clip.length; } }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public bool enabled { get; set; }
        public WrapMode wrapMode { get; set; }
    }

    /// <summary>
    /// Prefab keys (IPrefabConfigurable): <c>clip.Open=0.3</c> a clip and its length in seconds (the first is
    /// the default <c>clip</c>); <c>event.Open=0.3:OnOpenFinished;0.1:OnSound:arg</c> messages the clip sends to
    /// the object when its time passes that point; <c>wrap.Walk=Loop</c> the clip's wrap mode.
    /// <c>playAutomatically=true</c> (a property, off unless given) plays the default clip when the component becomes active and
    /// enabled (seen at the next animation tick).
    /// </summary>
    public class Animation : Behaviour, IEnumerable, IPrefabConfigurable
    {
        internal static readonly List<Animation> all = new List<Animation>();
        readonly List<AnimationState> m_States = new List<AnimationState>();
        readonly List<AnimationState> m_Queued = new List<AnimationState>();
        [System.NonSerialized] bool m_Live; // active and enabled at the last tick: becoming so is when playAutomatically plays

        public Animation() { all.Add(this); }

        public AnimationClip clip { get; set; }
        /// <summary>
        /// Unity's component has this on by default. Here it stays off until the prefab sets it.
        /// </summary>
        public bool playAutomatically { get; set; }

        public AnimationState this[string name] { get { return m_States.Find(s => s.name == name); } }
        public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }

        public bool isPlaying { get { return m_States.Exists(s => s.enabled); } }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

        public bool Play() { return clip != null && Play(clip.name); }

        /// <summary>Stops the other clips; the named one starts unless it is playing already.</summary>
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null) return false;
            m_Queued.Clear();
            foreach (AnimationState s in m_States)
            {
                if (s != state) Stop(s);
            }
            if (!state.enabled) Start(state);
            return true;
        }

        public AnimationState PlayQueued(string animation, QueueMode queue)
        {
            AnimationState state = this[animation];
            if (state == null) return null;
            if (queue == QueueMode.PlayNow || !isPlaying) Start(state);
            else if (!m_Queued.Contains(state)) m_Queued.Add(state);
            return state;
        }

        static void Start(AnimationState s)
        {
            s.enabled = true;
            s.fresh = true;
            s.time = s.speed < 0f ? s.length : 0f;
        }

        static void Stop(AnimationState s)
        {
            s.enabled = false;
            s.time = 0f;
        }

        AnimationState Get(string name)
        {
            AnimationState s = this[name];
            if (s == null)
            {
                s = new AnimationState(new AnimationClip { name = name });
                m_States.Add(s);
            }
            return s;
        }

        bool IPrefabConfigurable.Configure(string key, string value)
        {
            int dot = key.IndexOf('.');
            if (dot < 0) return false;
            AnimationState state;
            switch (key.Substring(0, dot))
            {
                case "clip":
                    state = Get(key.Substring(dot + 1));
                    state.clip.length = float.Parse(value, CultureInfo.InvariantCulture);
                    if (clip == null) clip = state.clip;
                    return true;
                case "event":
                    state = Get(key.Substring(dot + 1));
                    foreach (string item in value.Split(';'))
                    {
                        int colon = item.IndexOf(':');
                        if (colon < 0) continue;
                        state.events.Add(new KeyValuePair<float, string>(float.Parse(item.Substring(0, colon), CultureInfo.InvariantCulture), item.Substring(colon + 1).Trim()));
                    }
                    return true;
                case "wrap":
                    Get(key.Substring(dot + 1)).wrapMode = (WrapMode)System.Enum.Parse(typeof(WrapMode), value);
                    return true;
            }
            return false;
        }

        /// <summary>Each frame: plays automatically what became active and enabled, advances the playing clips and sends the events passed.</summary>
        internal static void TickAll(float dt)
        {
            all.RemoveAll(a => a == null);
            foreach (Animation a in all.ToArray())
            {
                bool live = a != null && a.isActiveAndEnabled && !a.gameObject.m_asset;
                if (live && !a.m_Live && a.playAutomatically) a.Play();
                if (a != null) a.m_Live = live;
                if (!live) continue;
                foreach (AnimationState s in a.m_States.ToArray())
                {
                    if (s.enabled && a != null) a.Advance(s, dt * s.speed);
                }
                if (a != null && !a.isPlaying && a.m_Queued.Count > 0)
                {
                    Start(a.m_Queued[0]);
                    a.m_Queued.RemoveAt(0);
                }
            }
        }

        void Advance(AnimationState s, float delta)
        {
            WrapMode mode = s.wrapMode;
            float length = s.length;
            bool forward = delta > 0f || (delta == 0f && s.speed >= 0f);
            while (true)
            {
                float from = s.time, to = from + delta;
                bool wraps = mode == WrapMode.Loop && length > 0f && (forward ? to > length : to < 0f);
                if (wraps) to = forward ? length : 0f;
                to = Mathf.Clamp(to, 0f, length);
                bool fresh = s.fresh;
                s.fresh = false;
                s.time = to;
                Fire(s, from, to, fresh);
                if (!s.enabled || this == null) return;
                if (wraps)
                {
                    delta -= to - from;
                    s.time = forward ? 0f : length;
                    s.fresh = true;
                    continue;
                }
                bool atEnd = forward ? to >= length : to <= 0f;
                if (atEnd && mode != WrapMode.Loop && mode != WrapMode.ClampForever) Stop(s);
                return;
            }
        }

        void Fire(AnimationState s, float from, float to, bool inclusive)
        {
            foreach (KeyValuePair<float, string> e in s.events.ToArray())
            {
                float t = e.Key;
                bool passed = from <= to
                    ? (inclusive ? t >= from : t > from) && t <= to
                    : (inclusive ? t <= from : t < from) && t >= to;
                if (!passed || this == null) continue;
                int colon = e.Value.IndexOf(':');
                // Unity logs an error when an animation event finds no receiver. Here SendMessage
                // with DontRequireReceiver ignores a missing method.
                if (colon < 0) gameObject.SendMessage(e.Value, SendMessageOptions.DontRequireReceiver);
                else gameObject.SendMessage(e.Value.Substring(0, colon), e.Value.Substring(colon + 1), SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    [System.Serializable]
    public struct Keyframe
    {
        /// <summary>
        /// Unity's Keyframe also holds tangents and weights, and these keys have none. Evaluate
        /// therefore uses flat tangents, which gives the same result Unity gives for keys made with
        /// the two-argument constructor.
        /// </summary>
        public float time, value;

        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>Keys joined by smooth (flat-tangent) segments, clamped before the first and after the last key.</summary>
    [System.Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                Keyframe a = keys[i - 1], b = keys[i];
                if (time > b.time) continue;
                float s = (time - a.time) / (b.time - a.time);
                return a.value + (b.value - a.value) * s * s * (3f - 2f * s);
            }
            return keys[keys.Length - 1].value;
        }
    }
}
