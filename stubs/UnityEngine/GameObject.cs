// Stands in for Unity's UnityEngine.GameObject: name, tag, layer, activity, components, Find and
// messages. Objects loaded from Resources are lenient (see Resources.cs): a missing concrete
// component asked of them is added as the missing art would have held it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true, m_InScene, m_Lenient, m_ActiveCached, m_KeepOnLoad;
        string m_Tag = "Untagged";

        public GameObject(string name) : this(name, true, false) { }
        internal GameObject(string name, bool inScene, bool lenient)
        {
            m_Name = name ?? ""; m_Lenient = lenient;
            m_Transform = lenient ? new RectTransform() : new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (inScene) { Player.Register(this); Player.Refresh(this); }
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag here, and null or empty becomes Untagged, unlike Unity,
        /// which throws for a tag that is not defined.
        /// </summary>
        public string tag { get => m_Tag; set => m_Tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        /// <summary>
        /// Unity logs an error when comparing against a tag that is not defined; this stub only
        /// compares the strings.
        /// </summary>
        public bool CompareTag(string t) => m_Tag == t;
        /// <summary>
        /// Any int is kept as the layer here, unlike Unity, which rejects a layer outside 0 to 31
        /// with an error.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf => m_ActiveSelf;
        public bool active { get => activeInHierarchy; set => SetActive(value); }
        public bool activeInHierarchy
        {
            get { for (var t = m_Transform; t is not null; t = t.m_Parent) if (!t.m_GameObject.m_ActiveSelf) return false; return true; }
        }
        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Player.Refresh(this);
        }

        // ---- components
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return m_Transform;
            if (type == typeof(RectTransform)) { if (!(m_Transform is RectTransform)) Transform.MakeRect(this); return m_Transform; }
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type)) throw new ArgumentException("Cannot add component of type " + type);
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (FindComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (m_InScene) Player.Attach(c);
            return c;
        }

        internal Component FindComponent(Type type)
        {
            foreach (var c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(Type type)
        {
            var c = FindComponent(type);
            if (c is null && m_Lenient && !m_Destroyed && Player.IsPlaceholderType(type)) c = AddComponent(type);
            return c;
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component[] GetComponents(Type type) => m_Components.FindAll(c => !c.m_Destroyed && type.IsInstanceOfType(c)).ToArray();
        public T[] GetComponents<T>() => Cast<T>(GetComponents(typeof(T)));

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return null;
            var c = FindComponent(type);
            if (c is not null) return c;
            foreach (var ch in m_Transform.m_Children)
                if ((c = ch.m_GameObject.GetComponentInChildren(type, includeInactive)) is not null) return c;
            return null;
        }
        public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T), false);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var r = new List<Component>();
            CollectChildren(type, includeInactive, r);
            return r.ToArray();
        }
        void CollectChildren(Type type, bool includeInactive, List<Component> r)
        {
            if (!includeInactive && !m_ActiveSelf) return;
            foreach (var c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) r.Add(c);
            foreach (var ch in m_Transform.m_Children) ch.m_GameObject.CollectChildren(type, includeInactive, r);
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return new T[0];
            return Cast<T>(GetComponentsInChildren(typeof(T), includeInactive));
        }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { result.Clear(); result.AddRange(GetComponentsInChildren<T>(includeInactive)); }
        public Component GetComponentInParent(Type type)
        {
            for (var t = m_Transform; t is not null; t = t.m_Parent)
            {
                if (!t.m_GameObject.activeInHierarchy) continue;
                var c = t.m_GameObject.FindComponent(type);
                if (c is not null) return c;
            }
            return null;
        }
        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));
        static T[] Cast<T>(Component[] a) { var r = new T[a.Length]; for (int i = 0; i < a.Length; i++) r[i] = (T)(object)a[i]; return r; }

        // ---- messages
        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver, false);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver, true);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options, false);
        void SendMessage(string methodName, object value, SendMessageOptions options, bool hasArg)
        {
            if (!activeInHierarchy) return;
            if (!Player.SendMessage(this, methodName, value, hasArg) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        // ---- finding
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (var go in Player.s_Objects)
            {
                if (go.m_Destroyed || go.m_Name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
                var t = go.m_Transform;
                int i = parts.Length - 2;
                for (; i >= 0; i--) { t = t.m_Parent; if (t is null || t.m_GameObject.m_Name != parts[i]) break; }
                if (i < 0 && (!rooted || t.m_Parent is null)) return go;
            }
            return null;
        }
        /// <summary>
        /// A tag that is not defined just finds nothing in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in Player.s_Objects) if (!go.m_Destroyed && go.m_Tag == tag && go.activeInHierarchy) return go;
            return null;
        }
    }
}
