// Stands in for Unity's UnityEngine.Transform and RectTransform: hierarchy (children in order,
// sibling index, Find by path), local and world position, rotation and scale. A RectTransform keeps
// its layout values; anchoredPosition is the local x, y.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition, m_LocalScale = Vector3.one;
        internal Quaternion m_LocalRotation = Quaternion.identity;

        internal Transform() { }

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value.normalized; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }

        public Vector3 position
        {
            get => m_Parent is null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
            set => localPosition = m_Parent is null ? value : m_Parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => m_Parent is null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => localRotation = m_Parent is null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => m_Parent is null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 r = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
            return m_Parent is null ? r : m_Parent.TransformPoint(r);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (m_Parent is not null) p = m_Parent.InverseTransformPoint(p);
            return Div(Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition), m_LocalScale);
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        static Vector3 Div(Vector3 a, Vector3 s) => new Vector3(s.x == 0 ? 0 : a.x / s.x, s.y == 0 ? 0 : a.y / s.y, s.z == 0 ? 0 : a.z / s.z);

        public void Translate(Vector3 t) => Translate(t, Space.Self);
        public void Translate(Vector3 t, Space relativeTo) => position += relativeTo == Space.World ? t : TransformDirection(t);
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Rotate(Vector3 euler) => Rotate(euler, Space.Self);
        public void Rotate(Vector3 euler, Space relativeTo)
        {
            var q = Quaternion.Euler(euler);
            if (relativeTo == Space.Self) localRotation = m_LocalRotation * q; else rotation = q * rotation;
        }
        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var d = worldPosition - position;
            if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d, worldUp);
        }

        // ---- hierarchy
        public Transform parent { get => m_Parent; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.m_Parent is not null) t = t.m_Parent; return t; } }
        public int childCount => m_Children.Count;
        public Transform GetChild(int index) => m_Children[index];
        public IEnumerator GetEnumerator() => new List<Transform>(m_Children).GetEnumerator();
        public void SetSiblingIndex(int index)
        {
            // A root Transform is left as it is here; in Unity a root's sibling index orders it
            // among the scene's root objects.
            if (m_Parent is null) return;
            var l = m_Parent.m_Children;
            l.Remove(this);
            l.Insert(Math.Clamp(index, 0, l.Count), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public bool IsChildOf(Transform p) { for (var t = this; t is not null; t = t.m_Parent) if (t == p) return true; return false; }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_Parent) return;
            if (p != null && p.IsChildOf(this)) { Debug.LogError("SetParent would make a loop: " + name); return; }
            Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
            m_Parent?.m_Children.Remove(this);
            m_Parent = p;
            p?.m_Children.Add(this);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                localScale = p == null ? scale : Div(scale, p.lossyScale);
            }
            if (m_GameObject.m_InScene) Player.Refresh(m_GameObject);
        }

        // Finds a child by a path of names ("A/B"); on a lenient object, a missing part is made.
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = t.m_Children.Find(c => c.m_GameObject.m_Name == part);
                if (next is null)
                {
                    if (!t.m_GameObject.m_Lenient || t.m_Destroyed) return null;
                    next = new GameObject(part, t.m_GameObject.m_InScene, true).m_Transform;
                    next.m_Parent = t; t.m_Children.Add(next);
                    if (next.m_GameObject.m_InScene) Player.Refresh(next.m_GameObject);
                }
                t = next;
            }
            return t;
        }
        public Transform FindChild(string path) => Find(path);

        // Turns a GameObject's Transform into a RectTransform, as adding one does in Unity.
        internal static void MakeRect(GameObject go)
        {
            Transform old = go.m_Transform, r = new RectTransform();
            r.m_GameObject = go; r.m_LocalPosition = old.m_LocalPosition; r.m_LocalRotation = old.m_LocalRotation; r.m_LocalScale = old.m_LocalScale;
            r.m_Parent = old.m_Parent;
            if (r.m_Parent is not null) r.m_Parent.m_Children[r.m_Parent.m_Children.IndexOf(old)] = r;
            foreach (var c in old.m_Children) { c.m_Parent = r; r.m_Children.Add(c); }
            go.m_Components[go.m_Components.IndexOf(old)] = r;
            go.m_Transform = r;
            old.m_Destroyed = true;
        }
    }

    public sealed class RectTransform : Transform
    {
        internal RectTransform() { }
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 anchoredPosition
        {
            // Unity measures anchoredPosition from the anchor reference point, so it matches the
            // local x, y only when the anchors sit at the parent's pivot.
            get => new Vector2(m_LocalPosition.x, m_LocalPosition.y);
            set => localPosition = new Vector3(value.x, value.y, m_LocalPosition.z);
        }
        // The size: sizeDelta plus the stretched part of the parent's size between the anchors.
        public Rect rect
        {
            get
            {
                Vector2 s = sizeDelta, a = anchorMax - anchorMin;
                if (a != Vector2.zero)
                {
                    Vector2 ps = m_Parent is RectTransform pr ? pr.rect.size : new Vector2(Screen.width, Screen.height);
                    s += Vector2.Scale(ps, a);
                }
                return new Rect(-pivot.x * s.x, -pivot.y * s.y, s.x, s.y);
            }
        }
    }
}
