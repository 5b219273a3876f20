// Stand-in for DOTween (DG.Tweening): the tweens the game starts on transforms (move, local move,
// scale, path, shake) with ease, delay, loops, update type, id, callbacks and kill. A hidden
// DontDestroyOnLoad object steps them: normal ones in Update (scaled or unscaled time), fixed ones in FixedUpdate.
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only two eases exist here: Evaluate returns t for Linear and t*(2-t) for any other value.
    /// DOTween offers many more curves, and its default, OutQuad, gives the same result as here.
    /// </summary>
    public enum Ease { Linear, OutQuad }
    /// <summary>
    /// DOTween's third loop type, Incremental, is not available here.
    /// </summary>
    public enum LoopType { Restart, Yoyo }
    /// <summary>
    /// Only Normal and Fixed exist here, while DOTween also has Late and Manual updates.
    /// </summary>
    public enum UpdateType { Normal, Fixed }
    public enum PathType { Linear, CatmullRom }
    /// <summary>
    /// DOTween's TopDown2D and Sidescroller2D modes are not available here, and Full3D here always
    /// turns the target with Vector3.up as its up direction.
    /// </summary>
    public enum PathMode { Ignore, Full3D }

    /// <summary>
    /// One sealed class stands in for DOTween's Tween and Tweener types, so each setter returns
    /// Tweener rather than the caller's own tween type.
    /// </summary>
    public sealed class Tweener
    {
        const float Eps = 1e-4f;
        internal readonly Object target;
        internal object id;
        internal UpdateType updateType;
        internal bool unscaled, killed;
        internal float lookAhead = -1f;
        internal Vector3? lookForward;
        readonly float duration;
        readonly System.Action setup;
        readonly System.Action<float> apply;
        float delay, delayed, elapsed;
        int loops = 1, loopsDone;
        LoopType loopType;
        Ease ease = Ease.OutQuad;
        bool playing = true, started, completed;
        TweenCallback onComplete, onPlay;

        internal Tweener(Object target, float duration, System.Action setup, System.Action<float> apply)
        {
            this.target = target; this.duration = duration; this.setup = setup; this.apply = apply;
        }

        public Tweener SetEase(Ease e) { ease = e; return this; }
        public Tweener SetDelay(float d) { delay = d; return this; }
        public Tweener SetLoops(int count, LoopType type = LoopType.Restart) { loops = count; loopType = type; return this; }
        public Tweener SetUpdate(bool isIndependentUpdate) { unscaled = isIndependentUpdate; return this; }
        public Tweener SetUpdate(UpdateType type, bool isIndependentUpdate = false) { updateType = type; unscaled = isIndependentUpdate; return this; }
        public Tweener SetId(object tweenId) { id = tweenId; return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
        public Tweener OnPlay(TweenCallback action) { onPlay = action; return this; }

        /// <summary>Path tweens only: turns the target toward the point lookAhead (a share of the path) ahead.</summary>
        public Tweener SetLookAt(float lookAhead, Vector3? forwardDirection = null)
        {
            this.lookAhead = Mathf.Max(lookAhead, Eps); lookForward = forwardDirection;
            return this;
        }

        public void Play() { if (!killed && !completed) playing = true; }

        public void Restart(bool includeDelay = true)
        {
            if (killed) return;
            if (includeDelay) delayed = 0;
            elapsed = 0; loopsDone = 0; completed = false; playing = true;
            if (started) Apply(0);
        }

        public void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete && !completed)
            {
                if (!started) { started = true; setup?.Invoke(); }
                if (loops > 0) loopsDone = loops - 1;
                Complete();
            }
            killed = true;
        }

        internal void Step(float dt)
        {
            if (killed) return;
            if (target == null) { killed = true; return; }
            if (!playing) return;
            if (delayed < delay)
            {
                delayed += dt;
                if (delayed < delay) return;
                dt = delayed - delay;
            }
            if (!started)
            {
                started = true;
                setup?.Invoke();
                onPlay?.Invoke();
                if (killed) return;
            }
            elapsed += dt;
            while (duration > 0 && elapsed >= duration - Eps && (loops < 0 || loopsDone + 1 < loops)) { elapsed = Mathf.Max(0, elapsed - duration); loopsDone++; }
            if (loops >= 0 && elapsed >= duration - Eps) Complete(); else Apply(elapsed);
        }

        void Complete()
        {
            Apply(duration);
            completed = true; playing = false;
            onComplete?.Invoke();
            killed = true;
        }

        void Apply(float time)
        {
            float f = duration > 0 ? Mathf.Clamp01(time / duration) : 1f;
            if (loopType == LoopType.Yoyo && loopsDone % 2 == 1) f = 1f - f;
            apply(Evaluate(ease, f));
        }

        static float Evaluate(Ease e, float t)
        {
            switch (e)
            {
                case Ease.Linear: return t;
                default: return t * (2f - t);
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tweener> tweens = new List<Tweener>();
        static TweenUpdater updater;

        static DOTween() { Player.Reset += () => { tweens.Clear(); updater = null; }; }

        /// <summary>Kills the tweens whose id or target is targetOrId; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (Tweener t in tweens.ToArray())
            {
                if (t.killed || targetOrId == null || !(Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId))) continue;
                t.Kill(complete);
                n++;
            }
            return n;
        }

        internal static Tweener Add(Tweener t)
        {
            if (updater == null)
            {
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                updater = go.AddComponent<TweenUpdater>();
            }
            tweens.Add(t);
            return t;
        }

        internal static void Step(UpdateType type)
        {
            ExceptionDispatchInfo error = null;
            foreach (Tweener t in tweens.ToArray())
            {
                if (t.updateType != type) continue;
                try { t.Step(type == UpdateType.Fixed ? Time.fixedDeltaTime : t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime); }
                catch (System.Exception e) { error ??= ExceptionDispatchInfo.Capture(e); }
            }
            tweens.RemoveAll(t => t.killed);
            error?.Throw();
        }
    }

    internal sealed class TweenUpdater : MonoBehaviour
    {
        void Update() => DOTween.Step(UpdateType.Normal);
        void FixedUpdate() => DOTween.Step(UpdateType.Fixed);
    }

    public static class ShortcutExtensions
    {
        static Tweener To(Transform t, float d, System.Action setup, System.Action<float> apply) => DOTween.Add(new Tweener(t, d, setup, apply));

        static float Snap(float v, bool snapping) => snapping ? Mathf.Round(v) : v;

        static Tweener Axis(Transform t, int axis, bool local, float end, float d, bool snapping)
        {
            float from = 0;
            System.Func<Vector3> get = () => local ? t.localPosition : t.position;
            return To(t, d, () => from = axis == 0 ? get().x : axis == 1 ? get().y : get().z, f =>
            {
                Vector3 p = get();
                float v = Snap(from + (end - from) * f, snapping);
                if (axis == 0) p.x = v; else if (axis == 1) p.y = v; else p.z = v;
                if (local) t.localPosition = p; else t.position = p;
            });
        }

        public static Tweener DOMove(this Transform t, Vector3 end, float duration, bool snapping = false)
        {
            Vector3 from = default;
            return To(t, duration, () => from = t.position, f =>
            {
                Vector3 p = Vector3.LerpUnclamped(from, end, f);
                t.position = new Vector3(Snap(p.x, snapping), Snap(p.y, snapping), Snap(p.z, snapping));
            });
        }

        public static Tweener DOMoveX(this Transform t, float end, float duration, bool snapping = false) => Axis(t, 0, false, end, duration, snapping);
        public static Tweener DOMoveY(this Transform t, float end, float duration, bool snapping = false) => Axis(t, 1, false, end, duration, snapping);
        public static Tweener DOLocalMoveX(this Transform t, float end, float duration, bool snapping = false) => Axis(t, 0, true, end, duration, snapping);
        public static Tweener DOLocalMoveY(this Transform t, float end, float duration, bool snapping = false) => Axis(t, 1, true, end, duration, snapping);
        public static Tweener DOLocalMoveZ(this Transform t, float end, float duration, bool snapping = false) => Axis(t, 2, true, end, duration, snapping);

        public static Tweener DOScale(this Transform t, Vector3 end, float duration)
        {
            Vector3 from = default;
            return To(t, duration, () => from = t.localScale, f => t.localScale = Vector3.LerpUnclamped(from, end, f));
        }

        public static Tweener DOScale(this Transform t, float end, float duration) => DOScale(t, new Vector3(end, end, end), duration);

        /// <summary>Shakes the position around where it is, fading out, vibrato shakes a second, and ends where it began.
        /// It moves by differences, so a tween moving the same target at once still takes effect.</summary>
        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1f, int vibrato = 10)
        {
            // DOTween's randomness, snapping and fadeOut arguments do not exist here. Each offset
            // points in a wholly random direction, its length shrinks linearly from strength
            // toward zero, and the ease is always forced to Linear.
            Vector3[] offsets = null;
            Vector3 last = Vector3.zero;
            return To(t, duration, () =>
            {
                int n = Mathf.Max(1, Mathf.RoundToInt(vibrato * duration));
                offsets = new Vector3[n + 1];
                for (int i = 1; i < n; i++) offsets[i] = Random.insideUnitSphere.normalized * strength * (1f - (float)i / n);
            }, f =>
            {
                int n = offsets.Length - 1;
                float s = f * n;
                int i = Mathf.Min((int)s, n - 1);
                Vector3 cur = Vector3.LerpUnclamped(offsets[i], offsets[i + 1], s - i);
                t.position += cur - last;
                last = cur;
            }).SetEase(Ease.Linear);
        }

        /// <summary>Moves along the waypoints from where the target is, at an even speed along the
        /// path (Catmull-Rom curves are sampled resolution times a segment).</summary>
        public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution, Color gizmoColor)
        {
            // gizmoColor is never read here, whereas DOTween uses it to draw the path as a gizmo
            // in the editor's scene view.
            List<Vector3> pts = null;
            float[] lengths = null;
            Tweener tw = null;
            System.Func<float, Vector3> at = f =>
            {
                float d = f * lengths[lengths.Length - 1];
                int i = 1;
                while (i < pts.Count - 1 && lengths[i] < d) i++;
                if (pts.Count == 1) return pts[0];
                float seg = lengths[i] - lengths[i - 1];
                return Vector3.LerpUnclamped(pts[i - 1], pts[i], seg > 0 ? (d - lengths[i - 1]) / seg : 1f);
            };
            tw = To(t, duration, () =>
            {
                List<Vector3> way = new List<Vector3> { t.position };
                foreach (Vector3 p in path) if ((p - way[way.Count - 1]).sqrMagnitude > 1e-8f) way.Add(p);
                pts = Sample(way, pathType == PathType.CatmullRom ? Mathf.Max(1, resolution) : 1);
                lengths = new float[pts.Count];
                for (int i = 1; i < pts.Count; i++) lengths[i] = lengths[i - 1] + (pts[i] - pts[i - 1]).magnitude;
            }, f =>
            {
                Vector3 pos = at(f);
                t.position = pos;
                if (tw.lookAhead < 0 || pathMode == PathMode.Ignore) return;
                Vector3 dir = at(Mathf.Min(f + tw.lookAhead, 1f)) - pos;
                if (dir.sqrMagnitude < 1e-10f) dir = pos - at(Mathf.Max(f - tw.lookAhead, 0f));
                if (dir.sqrMagnitude < 1e-10f) return;
                Quaternion rot = Quaternion.LookRotation(dir, Vector3.up);
                if (tw.lookForward.HasValue && tw.lookForward.Value.sqrMagnitude > 1e-10f)
                    rot = rot * Quaternion.Inverse(Quaternion.LookRotation(tw.lookForward.Value, Vector3.up));
                t.rotation = rot;
            });
            return tw;
        }

        static List<Vector3> Sample(List<Vector3> w, int res)
        {
            List<Vector3> o = new List<Vector3>();
            int n = w.Count;
            for (int i = 0; i < n - 1; i++)
            {
                Vector3 p0 = w[Mathf.Max(i - 1, 0)], p1 = w[i], p2 = w[i + 1], p3 = w[Mathf.Min(i + 2, n - 1)];
                for (int k = 0; k < res; k++)
                {
                    float u = (float)k / res, u2 = u * u, u3 = u2 * u;
                    o.Add(0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * u2 + (3f * p1 - p0 - 3f * p2 + p3) * u3));
                }
            }
            o.Add(w[n - 1]);
            return o;
        }
    }
}
