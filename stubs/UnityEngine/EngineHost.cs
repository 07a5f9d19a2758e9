// Stand-in for Unity's player loop: the host steps frames and builds scenes; this runs the MonoBehaviour messages (Unity isn't available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        // Called by SceneManager.LoadScene(name): the host builds the named scene's GameObjects here.
        public static Action<string> SceneBuilder;
        // Per-frame callbacks for SDK stand-ins (tweens, skeletal animation), given the scaled deltaTime.
        public static event Action<float> Tickers;
        // Raised by Reset() after every object is gone, so stand-ins can drop their own state.
        public static event Action Resetting;
        // Exceptions thrown by scripts during messages, invokes and coroutines (logged and skipped, as Unity does).
        public static readonly List<Exception> Exceptions = new List<Exception>();

        sealed class InvokeEntry { public MonoBehaviour mb; public string method; public float due, rate; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> comps = new List<Component>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static string pendingScene;
        static bool loading;
        internal static bool InFrame { get; private set; }

        public static void Step(float deltaTime = 0.02f)
        {
            if (InFrame) throw new InvalidOperationException("EngineHost.Step called inside a frame");
            InFrame = true;
            try
            {
                Time.Advance(deltaTime);
                RunStarts();
                if (Time.deltaTime > 0)
                {
                    // FixedUpdate and the physics step run once per Step with the frame's
                    // deltaTime; Unity runs them zero or more times a frame at its fixed timestep.
                    Broadcast("FixedUpdate");
                    Physics2D.Simulate(Time.deltaTime);
                }
                Broadcast("Update");
                RunInvokes();
                RunCoroutines();
                if (Tickers != null)
                    foreach (Action<float> t in Tickers.GetInvocationList()) Guard(() => t(Time.deltaTime));
                Broadcast("LateUpdate");
                RunDestroys();
                if (pendingScene != null) LoadScenes(pendingScene);
            }
            finally { InFrame = false; }
        }

        // SceneManager.LoadScene: at the end of the frame inside one (or after the scene being loaded), else at once.
        internal static void RequestScene(string name)
        {
            if (InFrame || loading) pendingScene = name;
            else LoadScenes(name);
        }

        static void LoadScenes(string name)
        {
            loading = true;
            try
            {
                // At most ten chained loads run; a request still pending after the tenth is
                // cleared in finally, where Unity sets no such cap.
                for (int guard = 0; name != null && guard < 10; guard++)
                {
                    pendingScene = null;
                    SceneManager.Load(name);
                    RunDestroys();
                    name = pendingScene;
                }
            }
            finally { loading = false; pendingScene = null; }
        }

        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            int n = (int)Math.Ceiling(seconds / deltaTime - 1e-4);
            for (int i = 0; i < n; i++) Step(deltaTime);
        }

        public static bool RunUntil(Func<bool> done, float maxSeconds, float deltaTime = 0.02f)
        {
            for (float t = 0; !done(); t += deltaTime)
            {
                if (t >= maxSeconds - 1e-6f) return done();
                Step(deltaTime);
            }
            return true;
        }

        // A prefab: an object outside the scene (no messages, kept through scene loads) to Instantiate from.
        // Objects parented under it leave the scene too; Instantiate's copies join the scene.
        public static GameObject CreatePrefab(string name) => new GameObject(name, typeof(Transform), false);

        public static void Reset()
        {
            foreach (var g in objects.ToArray()) if (g.transform.parent == null) DestroyNow(g);
            objects.Clear(); comps.Clear(); invokes.Clear(); coroutines.Clear(); destroys.Clear();
            pendingScene = null; loading = false;
            Physics2D.Clear();
            SceneManager.SetActive("");
            Time.Reset();
            Resetting?.Invoke();
            Exceptions.Clear();
        }

        // ---- registry and lifecycle ----
        internal static IEnumerable<GameObject> AllObjects()
        {
            foreach (var g in objects.ToArray()) if (!g.destroyed) yield return g;
        }
        internal static List<Component> Components => comps;

        internal static void RegisterTree(GameObject root)
        {
            Register(root);
            RefreshActive(root);
        }
        static void Register(GameObject g)
        {
            g.registered = true; objects.Add(g);
            foreach (var c in g.components) comps.Add(c);
            foreach (var ch in g.transform.children) Register(ch.gameObject);
        }

        internal static void Unregister(GameObject g)
        {
            if (g.activeCached) { g.activeCached = false; foreach (var c in g.components.ToArray()) Deactivate(c, true); }
            g.registered = false; objects.Remove(g);
            foreach (var c in g.components) comps.Remove(c);
            foreach (var ch in g.transform.children) Unregister(ch.gameObject);
        }

        internal static void AddedComponent(Component c)
        {
            if (!c.go.registered) return;
            comps.Add(c);
            if (c.go.activeCached) Activate(c);
        }

        // Sends Awake/OnEnable or OnDisable to the components whose object changed its activeInHierarchy.
        internal static void RefreshActive(GameObject g)
        {
            if (g.destroyed) return;
            bool now = g.activeInHierarchy;
            if (now != g.activeCached)
            {
                g.activeCached = now;
                foreach (var c in g.components.ToArray())
                {
                    if (g.activeCached != now) break;
                    if (now) Activate(c); else Deactivate(c, true);
                }
            }
            foreach (var ch in g.transform.children.ToArray()) RefreshActive(ch.gameObject);
        }

        internal static void RefreshComponent(Behaviour b)
        {
            if (!b.go.registered || !b.go.activeCached) return;
            if (b.IsLive) Activate(b); else Deactivate(b, false);
        }

        static void Activate(Component c)
        {
            if (c.destroyed || !c.go.activeInHierarchy) return;
            if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
            if (!c.enableSent && c.IsLive) { c.enableSent = true; Send(c, "OnEnable"); }
        }

        static void Deactivate(Component c, bool objectInactive)
        {
            if (c.enableSent) { c.enableSent = false; Send(c, "OnDisable"); }
            if (objectInactive && c is MonoBehaviour mb) StopCoroutines(mb, co => true);
        }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type t, string name, int args)
        {
            var key = (t, name, args);
            if (methods.TryGetValue(key, out var m)) return m;
            for (var ty = t; m == null && ty != null && ty != typeof(MonoBehaviour) && ty != typeof(Behaviour) && ty != typeof(Component); ty = ty.BaseType)
                foreach (var mi in ty.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length == args && !mi.IsGenericMethodDefinition) { m = mi; break; }
            return methods[key] = m;
        }

        internal static void Send(Component c, string name, object arg = null)
        {
            var t = c.GetType();
            var m = arg != null ? FindMethod(t, name, 1) ?? FindMethod(t, name, 0) : FindMethod(t, name, 0);
            if (m == null) return;
            object r = null;
            Guard(() => r = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null));
            if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Exceptions.Add(e);
                Console.Error.WriteLine("[engine] " + e);
            }
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (var c in comps.ToArray())
                {
                    if (c.started || c.destroyed || !c.enableSent || !c.IsLive) continue;
                    c.started = true; any = true;
                    Send(c, "Start");
                }
                if (!any) break;
            }
        }

        static void Broadcast(string message)
        {
            foreach (var c in comps.ToArray())
                if (c.started && !c.destroyed && c.IsLive && FindMethod(c.GetType(), message, 0) != null) Send(c, message);
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
        {
            if (FindMethod(mb.GetType(), method, 0) == null) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called."); return; }
            invokes.Add(new InvokeEntry { mb = mb, method = method, due = Time.time + Math.Max(0, time), rate = rate });
        }
        internal static void CancelInvokes(MonoBehaviour mb, string method) => invokes.RemoveAll(e => e.mb == (object)mb && (method == null || e.method == method));

        // Invokes keep running while the behaviour is disabled or its object inactive, as in Unity; destroying cancels them.
        static void RunInvokes()
        {
            for (int guard = 0; guard < 10000; guard++)
            {
                InvokeEntry next = null;
                foreach (var e in invokes) if (Time.Reached(e.due) && (next == null || e.due < next.due)) next = e;
                if (next == null) return;
                if (next.rate > 0) next.due += next.rate; else invokes.Remove(next);
                if (next.mb.destroyed) { invokes.Remove(next); continue; }
                var mb = next.mb; var m = FindMethod(mb.GetType(), next.method, 0);
                object r = null;
                Guard(() => r = m.Invoke(mb, null));
                if (r is IEnumerator en) StartCoroutine(mb, en);
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (mb.destroyed || !mb.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            bool more = false;
            Guard(() => more = co.routine.MoveNext());
            if (!more || co.done) { co.done = true; return; }
            object y = co.routine.Current;
            co.lastFrame = Time.frameCount;
            co.waitFor = y;
            if (y is IEnumerator inner) co.waitFor = StartCoroutine(co.owner, inner);
            else if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waitFor)
            {
                case WaitForSeconds _: return Time.Reached(co.resumeAt);
                case YieldInstruction yi: return !yi.KeepWaiting;
                default: return Time.frameCount > co.lastFrame;
            }
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
                if (Ready(co)) Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> match)
        {
            foreach (var co in coroutines) if (co.owner == (object)mb && !co.done && match(co)) co.done = true;
        }

        // ---- destruction ----
        internal static void ScheduleDestroy(Object obj, float delay) => destroys.Add((obj, Time.time + Math.Max(0, delay)));

        static void RunDestroys()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                var due = destroys.FindAll(d => Time.Reached(d.due));
                if (due.Count == 0) return;
                destroys.RemoveAll(d => Time.Reached(d.due));
                foreach (var d in due) DestroyNow(d.obj);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            // An object that is neither a GameObject nor a Component is only flagged destroyed
            // here; Unity also sends OnDisable and OnDestroy to a ScriptableObject.
            if (o is GameObject g)
            {
                var all = new List<GameObject>();
                Subtree(g, all);
                foreach (var x in all)
                    if (x.activeCached) { x.activeCached = false; foreach (var c in x.components.ToArray()) Deactivate(c, true); }
                foreach (var x in all) foreach (var c in x.components.ToArray()) if (c.awoken && !c.destroyed) Send(c, "OnDestroy");
                foreach (var x in all)
                {
                    foreach (var c in x.components) Kill(c);
                    x.destroyed = true; objects.Remove(x);
                }
                g.transform.SetParentRaw(null);
            }
            else if (o is Component c)
            {
                if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
                Deactivate(c, true);
                if (c.awoken) Send(c, "OnDestroy");
                Kill(c);
                c.go.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void Subtree(GameObject g, List<GameObject> all)
        {
            all.Add(g);
            foreach (var ch in g.transform.children) Subtree(ch.gameObject, all);
        }

        static void Kill(Component c)
        {
            c.destroyed = true;
            comps.Remove(c);
            if (c is MonoBehaviour mb) { StopCoroutines(mb, co => true); CancelInvokes(mb, null); }
        }

        // Scene change: everything not kept with DontDestroyOnLoad goes.
        internal static void DestroySceneObjects()
        {
            foreach (var g in objects.ToArray())
                if (!g.destroyed && g.transform.parent == null && !g.keepOnLoad) DestroyNow(g);
        }
    }
}
