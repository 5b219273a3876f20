// Stands in for Unity's physics components (Collider, BoxCollider, CharacterController,
// Rigidbody). Every collider is an axis-aligned box in world space (its shape's box under the
// transform's position, rotation and scale), registered with Physics while enabled on an active
// scene object. A Rigidbody keeps its values and is not simulated.
using System;
using System.Linq;

namespace UnityEngine
{
    [Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class Collider : Component
    {
        public bool enabled { get => m_Enabled; set => SetEnabled(value); }
        public bool isTrigger { get; set; }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        internal override void EngineEnable() => Physics.Register(this);
        internal override void EngineDisable() => Physics.Unregister(this);
        internal override void EngineDestroy() => Physics.Unregister(this);

        static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));

        // The world-space box holding a local box (center, size) under the transform's position,
        // rotation and scale.
        internal Bounds WorldBox(Vector3 center, Vector3 size)
        {
            Transform t = transform;
            Vector3 e = Abs(Vector3.Scale(t.lossyScale, size));
            Quaternion r = t.rotation;
            return new Bounds(t.TransformPoint(center), Abs(r * Vector3.right) * e.x + Abs(r * Vector3.up) * e.y + Abs(r * Vector3.forward) * e.z);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds => WorldBox(center, size);
    }

    // Moves by boxes: each Move goes along y, then x, then z, and stops at the face of any
    // non-trigger collider outside its own hierarchy (a collider it already overlaps doesn't hold it).
    // Sideways, a ledge no higher than stepOffset above its feet is climbed while it stands.
    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float stepOffset { get; set; } = 0.3f;
        public bool detectCollisions { get; set; } = true;
        public bool isGrounded { get; protected set; }
        public Vector3 velocity { get; protected set; }
        public override Bounds bounds => WorldBox(center, new Vector3(2 * radius, Math.Max(height, 2 * radius), 2 * radius));

        static bool Across(Bounds a, Bounds b, int axis) => a.min[axis] < b.max[axis] - Physics.Skin && a.max[axis] > b.min[axis] + Physics.Skin;

        public virtual CollisionFlags Move(Vector3 motion)
        {
            Transform t = transform;
            Vector3 start = t.position, pos = start;
            Bounds box = bounds;
            var solid = m_Enabled && m_GameObject.m_ActiveCached
                ? Physics.s_Colliders.Where(c => !c.isTrigger && !Physics.Within(c.transform, t) && !(c is CharacterController cc && !cc.detectCollisions)).Select(c => c.bounds).ToArray()
                : new Bounds[0];
            var flags = CollisionFlags.None;
            float lift = 0;
            foreach (int axis in new[] { 1, 0, 2 })
            {
                float d = motion[axis];
                if (d == 0) continue;
                bool hit = false;
                foreach (var s in solid)
                {
                    if (!Across(box, s, (axis + 1) % 3) || !Across(box, s, (axis + 2) % 3)) continue;
                    bool blocks = motion[axis] > 0 ? box.max[axis] <= s.min[axis] + Physics.Skin && box.max[axis] + d > s.min[axis]
                        : box.min[axis] >= s.max[axis] - Physics.Skin && box.min[axis] + d < s.max[axis];
                    if (!blocks) continue;
                    if (axis != 1 && (flags & CollisionFlags.Below) != 0 && s.max.y - box.min.y <= stepOffset) { lift = Math.Max(lift, s.max.y - box.min.y); continue; }
                    d = motion[axis] > 0 ? s.min[axis] - box.max[axis] : s.max[axis] - box.min[axis];
                    hit = true;
                }
                box.center[axis] += d;
                pos[axis] += d;
                if (hit) flags |= axis != 1 ? CollisionFlags.Sides : motion.y < 0 ? CollisionFlags.Below : CollisionFlags.Above;
            }
            pos.y += lift;
            t.position = pos;
            isGrounded = (flags & CollisionFlags.Below) != 0;
            velocity = Time.deltaTime > 0 ? (pos - start) / Time.deltaTime : Vector3.zero;
            return flags;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
    }
}
