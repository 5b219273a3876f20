// Stands in for Unity's legacy Animation component and AnimationState. Shell: clips are kept by
// name and Play/PlayQueued hand back states; the animation helper gives them timing.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum AnimationBlendMode { Blend, Additive }

    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> m_States = new List<AnimationState>();
        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool isPlaying => m_States.Exists(s => s.enabled);

        public AnimationState this[string name] => m_States.Find(s => s.name == name) ?? AddState(new AnimationClip { name = name }, name);
        AnimationState AddState(AnimationClip c, string name)
        {
            var s = new AnimationState { clip = c, name = name };
            m_States.Add(s);
            return s;
        }
        public void AddClip(AnimationClip c, string newName) => AddState(c, newName);
        public void RemoveClip(string name) => m_States.RemoveAll(s => s.name == name);
        public AnimationClip GetClip(string name) => this[name].clip;
        public int GetClipCount() => m_States.Count;
        public bool Play() => clip != null && Play(clip.name);
        public bool Play(PlayMode mode) => Play();
        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            foreach (var s in m_States) s.enabled = false;
            var st = this[animation]; st.enabled = true; st.time = 0;
            return true;
        }
        public AnimationState PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer)
        {
            var st = AddState(this[animation].clip, animation);
            st.enabled = true;
            return st;
        }
        public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) => Play(animation, mode);
        public void Stop() { foreach (var s in m_States) s.enabled = false; }
        public void Stop(string name) { foreach (var s in m_States) if (s.name == name) s.enabled = false; }
        public bool IsPlaying(string name) => m_States.Exists(s => s.name == name && s.enabled);
        public void Sample() { }
        public void Rewind() { foreach (var s in m_States) s.time = 0; }
        public IEnumerator GetEnumerator() => new List<AnimationState>(m_States).GetEnumerator();
    }

    public class AnimationState
    {
        public string name { get; set; }
        public AnimationClip clip { get; internal set; }
        public bool enabled { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float weight { get; set; } = 1f;
        public float length => clip != null ? clip.length : 0f;
        public float normalizedTime { get => length > 0 ? time / length : 0f; set => time = value * length; }
        public WrapMode wrapMode { get; set; }
        public int layer { get; set; }
        public AnimationBlendMode blendMode { get; set; }
    }
}
