// Stands in for Unity's UnityEngine.Physics: every enabled collider of an active scene object is an
// axis-aligned box in world space (see PhysicsComponents.cs). Each fixed step sends OnTriggerEnter/
// Stay/Exit(Collider) to both objects of each overlapping pair where one side is a trigger; a collider
// that is disabled or destroyed forgets its pairs without Exit. Raycast, RaycastAll and OverlapSphere
// test the same boxes with layer masks (triggers included). Also RaycastHit
// and Collision.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5, AllLayers = -1;

        // Tolerance for touching faces (a ray grazing a face, a box resting on another).
        internal const float Skin = 1e-3f;
        internal static readonly List<Collider> s_Colliders = new List<Collider>();
        // Trigger contacts of the last step, keyed by the two colliders' instance ids (lower first).
        static Dictionary<long, (Collider a, Collider b)> s_Pairs = new Dictionary<long, (Collider, Collider)>();

        static Physics()
        {
            Player.FixedStep += Step;
            Player.Reset += () => { s_Colliders.Clear(); s_Pairs.Clear(); };
        }

        internal static void Register(Collider c) { if (!s_Colliders.Contains(c)) s_Colliders.Add(c); }

        internal static void Unregister(Collider c)
        {
            if (!s_Colliders.Remove(c)) return;
            foreach (var k in s_Pairs.Where(p => ReferenceEquals(p.Value.a, c) || ReferenceEquals(p.Value.b, c)).Select(p => p.Key).ToArray()) s_Pairs.Remove(k);
        }

        static long Key(Collider a, Collider b) => a.m_Id < b.m_Id ? (long)a.m_Id << 32 | (uint)b.m_Id : (long)b.m_Id << 32 | (uint)a.m_Id;

        // Whether t is root or one of its descendants (colliders of one body never touch each other).
        internal static bool Within(Transform t, Transform root)
        {
            for (; t is not null; t = t.m_Parent) if (ReferenceEquals(t, root)) return true;
            return false;
        }

        static void Step()
        {
            var cs = s_Colliders.ToArray();
            var boxes = cs.Select(c => c.bounds).ToArray();
            var order = Enumerable.Range(0, cs.Length).OrderBy(i => boxes[i].min.x).ToArray();
            var now = new List<(Collider a, Collider b)>();
            for (int i = 0; i < order.Length; i++)
                for (int j = i + 1; j < order.Length && boxes[order[j]].min.x <= boxes[order[i]].max.x; j++)
                {
                    Collider a = cs[order[i]], b = cs[order[j]];
                    if ((a.isTrigger || b.isTrigger) && boxes[order[i]].Intersects(boxes[order[j]])
                        && !Within(a.transform, b.transform) && !Within(b.transform, a.transform))
                        now.Add(a.m_Id < b.m_Id ? (a, b) : (b, a));
                }
            var old = s_Pairs;
            s_Pairs = new Dictionary<long, (Collider, Collider)>();
            foreach (var p in now) s_Pairs[Key(p.a, p.b)] = p;
            foreach (var p in old) if (!s_Pairs.ContainsKey(p.Key)) Send(p.Value, "OnTriggerExit");
            // A handler may disable a collider: its pairs leave s_Pairs and get no further message.
            foreach (var p in now) if (s_Pairs.ContainsKey(Key(p.a, p.b))) Send(p, old.ContainsKey(Key(p.a, p.b)) ? "OnTriggerStay" : "OnTriggerEnter");
        }

        // Each side gets the other, while both are still enabled (a handler may switch one off).
        static void Send((Collider a, Collider b) p, string message)
        {
            if (Live(p.a) && Live(p.b)) Player.SendMessage(p.a.m_GameObject, message, p.b);
            if (Live(p.a) && Live(p.b)) Player.SendMessage(p.b.m_GameObject, message, p.a);
        }
        static bool Live(Collider c) => c.m_EnableCalled && !c.m_Destroyed;

        static IEnumerable<Collider> Query(int layerMask) => s_Colliders.ToArray().Where(c => (layerMask & 1 << c.m_GameObject.layer) != 0);

        // Slab test of a ray against a box; a box holding the origin is not hit (as in Unity).
        internal static bool Slab(Bounds box, Vector3 o, Vector3 d, out float t)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            t = 0;
            Vector3 lo = box.min, hi = box.max;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo[i] - Skin || o[i] > hi[i] + Skin) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            if (near > far || near < 0) return false;
            t = near;
            return true;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit>();
            Vector3 d = direction.normalized;
            if (d == Vector3.zero) return hits.ToArray();
            foreach (var c in Query(layerMask))
                if (Slab(c.bounds, origin, d, out float t) && t <= maxDistance)
                    hits.Add(new RaycastHit { collider = c, distance = t, point = origin + d * t });
            return hits.OrderBy(h => h.distance).ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = RaycastAll(origin, direction, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : default;
            return hits.Length > 0;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers) =>
            Query(layerMask).Where(c =>
            {
                Bounds b = c.bounds;
                return (Vector3.Max(b.min, Vector3.Min(position, b.max)) - position).sqrMagnitude <= radius * radius;
            }).ToArray();
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform => collider?.transform;
    }

    public class Collision
    {
    }
}
