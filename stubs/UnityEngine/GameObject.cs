// Stand-in for UnityEngine.GameObject: active state, tag, layer, components (Unity isn't available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] Transform tr;
        [NonSerialized] bool selfActive = true;
        [NonSerialized] internal bool activeCached;   // activeInHierarchy as last announced to the components
        [NonSerialized] internal bool keepOnLoad;
        [NonSerialized] internal bool registered;
        [NonSerialized] string tagValue = "Untagged";
        [NonSerialized] int layerValue;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, typeof(Transform), true) { }
        public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform), true)
        {
            foreach (var t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }
        internal GameObject(string name, Type transformType, bool register)
        {
            this.name = name;
            tr = (Transform)Activator.CreateInstance(transformType, true);
            Attach(tr);
            if (register) EngineHost.RegisterTree(this);
        }

        internal void Attach(Component c) { c.go = this; components.Add(c); }
        internal void CopyStateFrom(GameObject src) { selfActive = src.selfActive; tagValue = src.tagValue; layerValue = src.layerValue; }

        public Transform transform => tr;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag here and null becomes Untagged, while Unity throws for a
        /// tag that the project does not define.
        /// </summary>
        public string tag { get => tagValue; set => tagValue = value ?? "Untagged"; }
        /// <summary>
        /// Any int is stored, unlike Unity, which rejects a layer outside 0 to 31 with an error.
        /// </summary>
        public int layer { get => layerValue; set => layerValue = value; }
        public bool activeSelf => selfActive;
        public bool activeInHierarchy => selfActive && !destroyed && (tr.parent == null || tr.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (selfActive == value || destroyed) return;
            selfActive = value;
            if (registered) EngineHost.RefreshActive(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t)
        {
            if (destroyed) throw new InvalidOperationException("AddComponent on a destroyed GameObject");
            if (t == typeof(RectTransform))
            {
                if (tr is RectTransform) return null;
                var rt = new RectTransform();
                rt.TakeOver(tr);
                components[components.IndexOf(tr)] = rt;
                rt.go = this;
                tr.destroyed = true;
                if (registered) { EngineHost.Components.Remove(tr); EngineHost.Components.Add(rt); }
                tr = rt;
                return rt;
            }
            var c = (Component)Activator.CreateInstance(t, true);
            Attach(c);
            EngineHost.AddedComponent(c);
            return c;
        }

        public T GetComponent<T>() { foreach (var c in components) if (c is T t && !c.destroyed) return t; return default; }
        public T[] GetComponents<T>() { var l = new List<T>(); foreach (var c in components) if (c is T t && !c.destroyed) l.Add(t); return l.ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return default;
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var ch in tr.children) { var r = ch.gameObject.GetComponentInChildren<T>(includeInactive); if (r != null) return r; }
            return default;
        }
        public T GetComponentInParent<T>()
        {
            for (var t = tr; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy) { var r = t.gameObject.GetComponent<T>(); if (r != null) return r; }
            return default;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An undefined tag simply finds nothing here, whereas Unity throws for it.
            foreach (var g in EngineHost.AllObjects()) if (g.tagValue == tag && g.activeInHierarchy) return g;
            return null;
        }
    }
}
