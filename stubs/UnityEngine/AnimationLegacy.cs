// Stands in for Unity's legacy Animation component and AnimationState. Clips come from the view
// ("states": name, length (1 s by default); "defaultState" is the clip played automatically) or
// are made on demand; playing states advance in Player.LateFrame (scaled time), loop, clamp or stop by
// their wrap mode and send their clips' events; PlayQueued clips wait until the others are done.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class Animation : Behaviour, IEnumerable
    {
        static readonly List<Animation> s_Live = new List<Animation>();
        static Animation()
        {
            Player.LateFrame += () => { foreach (var a in s_Live.ToArray()) if (a.isActiveAndEnabled && !a.m_Destroyed) a.Tick(Time.deltaTime); };
            Player.Reset += s_Live.Clear;
        }

        internal List<AnimViewState> states = new List<AnimViewState>();
        internal string defaultState;
        AnimationClip m_Clip;
        [NonSerialized] List<AnimationState> m_States;
        readonly List<AnimationState> m_Queue = new List<AnimationState>();
        [NonSerialized] int m_Version;

        List<AnimationState> States => m_States ??= states.Select(s => new AnimationState { name = s.name, clip = s.Clip, wrapMode = s.Clip.wrapMode }).ToList();
        public AnimationClip clip { get => m_Clip ?? (defaultState != null ? GetClip(defaultState) : null); set => m_Clip = value; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool isPlaying => States.Exists(s => s.enabled);

        internal override void EngineEnable() { s_Live.Add(this); if (playAutomatically && clip != null && !isPlaying) Play(); }
        internal override void EngineDisable() => s_Live.Remove(this);

        // A name the view doesn't give gets a 1 s clip.
        AnimationState GetOrAdd(string name, AnimationClip c = null) => States.Find(s => s.name == name && !s.m_Queued) ?? AddState(c ?? new AnimationClip { name = name }, name);
        AnimationState AddState(AnimationClip c, string name)
        {
            var s = new AnimationState { clip = c, name = name, wrapMode = c.wrapMode };
            States.Add(s);
            return s;
        }
        public AnimationClip GetClip(string name) => GetOrAdd(name).clip;
        public bool Play() => clip != null && PlayState(GetOrAdd(clip.name, clip));

        // Stops the others; a state already playing is not rewound (as Unity does).
        bool PlayState(AnimationState st)
        {
            StopExcept(st);
            if (!st.enabled) { st.time = 0; st.enabled = true; }
            return true;
        }
        void StopExcept(AnimationState keep, string name = null)
        {
            m_Queue.RemoveAll(q => name == null || q.name == name);
            foreach (var s in States.ToArray())
                if (s != keep && (name == null || s.name == name)) { s.enabled = false; s.time = 0; if (s.m_Queued) States.Remove(s); }
            m_Version++;
        }
        void Begin(AnimationState q) { States.Add(q); q.enabled = true; m_Version++; }

        public AnimationState PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer)
        {
            var src = GetOrAdd(animation);
            var q = new AnimationState { name = src.name, clip = src.clip, wrapMode = src.wrapMode, m_Queued = true };
            if (queue == QueueMode.PlayNow) StopExcept(null);
            if (queue == QueueMode.PlayNow || !isPlaying && m_Queue.Count == 0) Begin(q); else m_Queue.Add(q);
            return q;
        }
        public void Stop() => StopExcept(null);
        public bool IsPlaying(string name) => States.Exists(s => s.name == name && s.enabled);
        public void Sample() { }
        public IEnumerator GetEnumerator() => States.ToList().GetEnumerator();

        void Tick(float dt)
        {
            foreach (var s in States.ToArray()) if (s.enabled) Advance(s, dt * s.speed);
            if (m_Queue.Count > 0 && !isPlaying) { var q = m_Queue[0]; m_Queue.RemoveAt(0); Begin(q); }
        }

        // As Animator.Tick: events in the passed span, then the wrap mode decides at the clip's end.
        void Advance(AnimationState s, float d)
        {
            int ver = m_Version;
            float from = s.time;
            bool incl = s.m_Fresh; s.m_Fresh = false;
            s.time += Math.Max(0f, d);
            for (int guard = 0; guard < 64; guard++)
            {
                float len = Math.Max(s.length, 1e-4f);
                if (!s.clip.Fire(gameObject, from, Math.Min(s.time, len), incl, () => ver != m_Version || !s.enabled || !isActiveAndEnabled)) return;
                if (s.time < len) return;
                var wm = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
                if (wm == WrapMode.Loop || wm == WrapMode.PingPong) { s.time -= len; from = 0; incl = true; }
                else if (wm == WrapMode.ClampForever) { s.time = len; return; }
                else { s.enabled = false; s.time = 0; if (s.m_Queued) States.Remove(s); return; }
            }
        }
    }

    public class AnimationState
    {
        internal bool m_Queued, m_Fresh;
        bool m_Enabled;
        public string name { get; set; }
        public AnimationClip clip { get; internal set; }
        // Turning a state on plays it from its time (its events at that time included).
        public bool enabled { get => m_Enabled; set { m_Fresh |= value && !m_Enabled; m_Enabled = value; } }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float length => clip != null ? clip.length : 0f;
        public WrapMode wrapMode { get; set; }
    }
}
