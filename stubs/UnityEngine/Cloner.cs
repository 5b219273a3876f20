// Stands in for Unity's Instantiate: clones a GameObject hierarchy with its components. Fields are
// copied as Unity serializes them (the game's public or [SerializeField] fields of serializable
// types; every field of the stand-in's own components except [NonSerialized] ones); arrays, lists
// and [Serializable] classes are copied, and references to objects inside the cloned hierarchy
// point to the clone's counterparts. Other fields keep the values the constructor gave.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Assembly s_Engine = typeof(Cloner).Assembly;
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original, Transform parent, bool worldStays, (Vector3 pos, Quaternion rot)? pose, bool hasParent)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                // A memberwise copy shares any list, array or class held in a field with the
                // original; Unity's Instantiate copies an asset's serialized data instead.
                var copy = original is Material m ? new Material(m) : (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.m_Id = Object.NextId();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            GameObject root = CopyTree(src, map, pairs);
            root.m_Name = src.m_Name + "(Clone)";
            foreach (var (s, d) in pairs) CopyFields(s, d, map, 0);

            Transform st = src.m_Transform, rt = root.m_Transform;
            if (hasParent && parent != null)
            {
                rt.m_Parent = parent; parent.m_Children.Add(rt);
                if (pose != null) { rt.position = pose.Value.pos; rt.rotation = pose.Value.rot; }
                else if (worldStays) { rt.position = st.position; rt.rotation = st.rotation; rt.localScale = Vector3.Scale(st.lossyScale, Inv(parent.lossyScale)); }
            }
            else
            {
                rt.m_LocalPosition = pose?.pos ?? st.position;
                rt.m_LocalRotation = pose?.rot ?? st.rotation;
            }
            Player.Adopt(root);
            return original is GameObject ? root : map[original];
        }

        static Vector3 Inv(Vector3 s) => new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z);

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.m_Name, false, src.m_Lenient);
            if (src.m_Transform is RectTransform && !(go.m_Transform is RectTransform)) Transform.MakeRect(go);
            go.tag = src.tag; go.layer = src.layer; go.hideFlags = src.hideFlags; go.m_ActiveSelf = src.m_ActiveSelf;
            Transform st = src.m_Transform, t = go.m_Transform;
            t.m_LocalPosition = st.m_LocalPosition; t.m_LocalRotation = st.m_LocalRotation; t.m_LocalScale = st.m_LocalScale;
            map[src] = go; map[st] = t;
            if (st is RectTransform) pairs.Add((st, t));
            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var n = (Component)Create(c.GetType());
                n.m_GameObject = go; n.m_Enabled = c.m_Enabled;
                go.m_Components.Add(n);
                map[c] = n; pairs.Add((c, n));
            }
            foreach (var ch in st.m_Children)
            {
                var cg = CopyTree(ch.m_GameObject, map, pairs);
                cg.m_Transform.m_Parent = t; t.m_Children.Add(cg.m_Transform);
            }
            return go;
        }

        static object Create(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        static FieldInfo[] SerializedFields(Type type)
        {
            if (s_Fields.TryGetValue(type, out var r)) return r;
            var l = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour)
                 && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (t.Assembly == s_Engine || (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType)) l.Add(f);
                }
            return s_Fields[type] = l.ToArray();
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.Assembly == s_Engine) return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (var f in SerializedFields(src.GetType())) f.SetValue(dst, Copy(f.GetValue(src), map, depth));
        }

        static object Copy(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                // A null field stays null in the clone; Unity's serializer gives a null array,
                // list or [Serializable] class field an empty or new instance instead.
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a when a.Rank == 1:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map, depth), i);
                    return na;
            }
            Type t = v.GetType();
            if (t.IsValueType) return v;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v) nl.Add(Copy(x, map, depth));
                return nl;
            }
            // Nested classes are copied down to eight levels, and deeper ones are shared with the
            // original; Unity's serializer stops at ten levels.
            if (depth < 8 && Serializable(t) && !(v is Delegate))
            {
                var n = Create(t);
                CopyFields(v, n, map, depth + 1);
                return n;
            }
            return v;
        }
    }
}
