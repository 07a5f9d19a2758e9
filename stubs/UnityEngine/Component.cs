// Stand-in for UnityEngine.Component and Behaviour (Unity isn't available here).
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        [NonSerialized] internal bool awoken, enableSent, started;

        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }
        public string tag { get => go.tag; set => go.tag = value; }

        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();

        // Whether the component should be live: object active in the hierarchy and (for a Behaviour) enabled.
        internal virtual bool IsLive => go != null && !destroyed && go.activeInHierarchy;
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set { if (m_Enabled == value) return; m_Enabled = value; if (go != null && !destroyed) EngineHost.RefreshComponent(this); }
        }
        public bool isActiveAndEnabled => IsLive;
        internal override bool IsLive => m_Enabled && base.IsLive;
    }
}
