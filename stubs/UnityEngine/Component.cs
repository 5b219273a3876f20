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
        internal override string GetName() => m_GameObject is not null ? m_GameObject.name : m_Name;
        internal override void SetName(string v) { if (m_GameObject is not null) m_GameObject.name = v; else m_Name = v; }
        public bool CompareTag(string t) => m_GameObject.CompareTag(t);

        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public void GetComponentsInChildren<T>(List<T> result) => m_GameObject.GetComponentsInChildren(false, result);
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();

        // Engine-side hooks for the stand-in's own components (colliders, animators...): called with
        // OnEnable, OnDisable and OnDestroy, whatever the component's type.
        internal virtual void EngineEnable() { }
        internal virtual void EngineDisable() { }
        internal virtual void EngineDestroy() { }

        // The enabled flag of Behaviour and Collider: OnEnable/OnDisable follow it while the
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
