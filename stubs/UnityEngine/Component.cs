// Stands in for Unity's UnityEngine.Component and Behaviour: the link to the GameObject, the
// GetComponent family and the enabled flag that drives OnEnable/OnDisable.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Enabled = true, m_Awoken, m_EnableCalled, m_Started;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.m_Transform;
        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
        internal override string GetName() => m_GameObject is not null ? m_GameObject.name : m_Name;
        internal override void SetName(string v) { if (m_GameObject is not null) m_GameObject.name = v; else m_Name = v; }
        public bool CompareTag(string t) => m_GameObject.CompareTag(t);

        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public Component GetComponent(string type) => m_GameObject.GetComponent(type);
        public Component[] GetComponents(Type type) => m_GameObject.GetComponents(type);
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public void GetComponents<T>(List<T> result) => m_GameObject.GetComponents(result);
        public Component GetComponentInChildren(Type t) => m_GameObject.GetComponentInChildren(t);
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) => m_GameObject.GetComponentsInChildren(t, includeInactive);
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) => m_GameObject.GetComponentsInChildren(includeInactive, result);
        public void GetComponentsInChildren<T>(List<T> result) => m_GameObject.GetComponentsInChildren(false, result);
        public Component GetComponentInParent(Type t) => m_GameObject.GetComponentInParent(t);
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => m_GameObject.GetComponentsInParent<T>(includeInactive);

        public void SendMessage(string methodName) => m_GameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => m_GameObject.SendMessage(methodName, value);
        public void SendMessage(string methodName, SendMessageOptions options) => m_GameObject.SendMessage(methodName, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => m_GameObject.SendMessage(methodName, value, options);
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => m_GameObject.BroadcastMessage(methodName, value, options);
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => m_GameObject.SendMessageUpwards(methodName, value, options);

        // Engine-side hooks for the stand-in's own components (colliders, animators...): called with
        // OnEnable, OnDisable and OnDestroy, whatever the component's type.
        internal virtual void EngineEnable() { }
        internal virtual void EngineDisable() { }
        internal virtual void EngineDestroy() { }

        // The enabled flag of Behaviour, Collider and Renderer: OnEnable/OnDisable follow it while the
        // object is active.
        internal void SetEnabled(bool value)
        {
            if (m_Enabled == value) return;
            m_Enabled = value;
            if (m_GameObject is not null && m_GameObject.m_ActiveCached && m_Awoken && !m_Destroyed)
            {
                if (value) Player.Enable(this); else Player.Disable(this);
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get => m_Enabled; set => SetEnabled(value); }
        public bool isActiveAndEnabled => m_Enabled && m_GameObject is not null && m_GameObject.activeInHierarchy;
    }
}
