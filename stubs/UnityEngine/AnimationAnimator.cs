// Stands in for Unity's Animator and its assets (AnimatorStateInfo, RuntimeAnimatorController,
// AnimationClip, AnimationEvent). The states come from the view ("states": name, length (1 s by
// default), next, trigger; "defaultState"), each with its own clip; time runs in Player.LateFrame,
// a finished state goes on to its next state or loops, and the events added to a clip are sent to
// the object as they are passed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{

    // A state (Animator) or clip (Animation) as a view gives it.
    [Serializable]
    internal class AnimViewState
    {
        public string name, next, trigger;
        public float length = 1f;
        [NonSerialized] AnimationClip m_Clip;
        internal AnimationClip Clip => m_Clip ??= new AnimationClip { name = name, length = length };
    }

    public class Animator : Behaviour
    {
        static readonly List<Animator> s_Live = new List<Animator>();
        static Animator()
        {
            Player.LateFrame += () => { foreach (var a in s_Live.ToArray()) if (a.isActiveAndEnabled && !a.m_Destroyed) a.Tick(Time.deltaTime * a.speed); };
            Player.Reset += s_Live.Clear;
        }

        internal List<AnimViewState> states = new List<AnimViewState>();
        internal string defaultState;
        RuntimeAnimatorController m_Controller;
        [NonSerialized] RuntimeAnimatorController m_Built;
        [NonSerialized] List<AnimViewState> m_Extra;
        [NonSerialized] AnimViewState m_Cur;
        [NonSerialized] float m_Time;
        [NonSerialized] int m_Loops, m_Plays;
        [NonSerialized] bool m_Fresh;

        public static int StringToHash(string name) => name == null ? 0 : (int)Fnv(name);
        static uint Fnv(string s) { uint h = 2166136261; foreach (char c in s) h = (h ^ c) * 16777619; return h; }

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => m_Controller ?? (m_Built ??= new RuntimeAnimatorController { name = this.name, animationClips = states.Select(s => s.Clip).ToArray() });
            set => m_Controller = value;
        }
        public float speed { get; set; } = 1f;

        internal override void EngineEnable() { s_Live.Add(this); Rebind(); }
        internal override void EngineDisable() => s_Live.Remove(this);

        AnimViewState Find(int hash) => states.Concat(m_Extra ?? Enumerable.Empty<AnimViewState>()).FirstOrDefault(s => StringToHash(s.name) == hash || StringToHash("Base Layer." + s.name) == hash);
        AnimViewState FindOrAdd(string name)
        {
            var st = Find(StringToHash(name));
            if (st != null) return st;
            if (states.Count > 0) Debug.LogWarning("Animator on " + this.name + ": no state " + name + " in the view; it plays 1 s long.");
            (m_Extra ??= new List<AnimViewState>()).Add(st = new AnimViewState { name = name });
            return st;
        }

        // Starts a state; with no normalized time a state already playing goes on (as Unity does).
        void Begin(AnimViewState st, float normalizedTime, bool restart)
        {
            if (float.IsNegativeInfinity(normalizedTime)) { if (st == m_Cur && !restart) return; normalizedTime = 0; }
            m_Cur = st; m_Loops = (int)Math.Floor(normalizedTime);
            m_Time = (normalizedTime - m_Loops) * st.length;
            m_Fresh = true; m_Plays++;
        }

        // Advances the current state; events in the passed span are sent (those at its start time
        // only on the state's first step), a finished state sends its end events, then goes on.
        internal void Tick(float dt)
        {
            if (m_Cur == null) return;
            int plays = m_Plays;
            float from = m_Time;
            bool incl = m_Fresh; m_Fresh = false;
            m_Time += Math.Max(0f, dt);
            for (int guard = 0; guard < 64; guard++)
            {
                float len = Math.Max(m_Cur.length, 1e-4f);
                if (!m_Cur.Clip.Fire(gameObject, from, Math.Min(m_Time, len), incl, () => plays != m_Plays || !isActiveAndEnabled)) return;
                if (m_Time < len) return;
                m_Time -= len; from = 0; incl = true;
                if (m_Cur.next != null) { m_Cur = FindOrAdd(m_Cur.next); m_Loops = 0; } else m_Loops++;
            }
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => Begin(FindOrAdd(stateName), normalizedTime, false);
        public void SetTrigger(string name) => SetTrigger(StringToHash(name));
        // A trigger starts the state the view maps it to (or the state of that name).
        public void SetTrigger(int id)
        {
            var st = states.FirstOrDefault(s => s.trigger != null && StringToHash(s.trigger) == id) ?? Find(id);
            if (st != null) Begin(st, 0f, true);
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => m_Cur == null ? default : new AnimatorStateInfo
        {
            shortNameHash = StringToHash(m_Cur.name), fullPathHash = StringToHash("Base Layer." + m_Cur.name),
            normalizedTime = m_Loops + (m_Cur.length > 0 ? m_Time / m_Cur.length : 0f)
        };
        // Back to the default state (the view's defaultState, else its first state).
        public void Rebind()
        {
            m_Cur = null;
            var st = defaultState != null ? FindOrAdd(defaultState) : states.FirstOrDefault();
            if (st != null) Begin(st, 0f, true);
        }
    }

    public struct AnimatorStateInfo
    {
        public int shortNameHash { get; internal set; }
        public int fullPathHash { get; internal set; }
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) => Animator.StringToHash(name) == shortNameHash || Animator.StringToHash(name) == fullPathHash;
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public class AnimationClip : Object
    {
        readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();
        public float length { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
        public void AddEvent(AnimationEvent evt) => m_Events.Add(new AnimationEvent
        {
            functionName = evt.functionName, time = evt.time, stringParameter = evt.stringParameter, intParameter = evt.intParameter,
            floatParameter = evt.floatParameter, objectReferenceParameter = evt.objectReferenceParameter, messageOptions = evt.messageOptions
        });

        // Sends the events with from < time <= to (from <= time when inclusive) to go, in time order;
        // false if stopped() turns true after one (the handler played something else).
        internal bool Fire(GameObject go, float from, float to, bool inclusive, Func<bool> stopped)
        {
            foreach (var e in m_Events.Where(e => (inclusive ? e.time >= from : e.time > from) && e.time <= to).OrderBy(e => e.time).ToArray())
            {
                Send(go, e);
                if (stopped()) return false;
            }
            return true;
        }

        // As Unity does: each MonoBehaviour with the method gets the parameter its argument type asks for.
        static void Send(GameObject go, AnimationEvent e)
        {
            bool any = false;
            foreach (var c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
                MethodInfo m = null;
                for (var t = c.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(x => x.Name == e.functionName && x.GetParameters().Length <= 1);
                if (m == null) continue;
                any = true;
                var p = m.GetParameters().FirstOrDefault()?.ParameterType;
                object arg = p == typeof(string) ? e.stringParameter : p == typeof(int) ? e.intParameter : p == typeof(float) ? e.floatParameter
                    : p == typeof(AnimationEvent) ? e : (object)e.objectReferenceParameter;
                Player.Call(c, e.functionName, arg, p != null, out _);
            }
            if (!any && e.messageOptions == SendMessageOptions.RequireReceiver) Debug.LogError("AnimationEvent '" + e.functionName + "' has no receiver on " + go.name);
        }
    }

    public sealed class AnimationEvent
    {
        public string functionName { get; set; } = "";
        public float time { get; set; }
        public string stringParameter { get; set; } = "";
        public int intParameter { get; set; }
        public float floatParameter { get; set; }
        public Object objectReferenceParameter { get; set; }
        public SendMessageOptions messageOptions { get; set; }
    }
}
