// Stands in for the Unity player loop: the scene's objects, the lifecycle messages by name
// (Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy...), coroutines,
// Invoke, Destroy at the end of the frame and level loads. The host drives it: Start, RunFrame,
// input, QuitRequested, RootObjects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        public const float FrameTime = 1f / 30f;

        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> s_ToStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Routines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, float due)> s_Destroys = new List<(Object, float)>();
        static string s_PendingLevel;

        /// <summary>Called after the FixedUpdate pass of each fixed step (deltaTime is the fixed step).</summary>
        public static event Action FixedStep;
        /// <summary>Called each frame after LateUpdate (animators).</summary>
        public static event Action LateFrame;
        /// <summary>Called by Start so stand-ins clear their own static state.</summary>
        public static event Action Reset;

        /// <summary>True once Application.Quit was called.</summary>
        public static bool QuitRequested { get; private set; }
        /// <summary>Scene names in load order: a level's index is its place here (names are added as they load).</summary>
        static readonly List<string> s_Scenes = new List<string>();
        /// <summary>Number of WWW requests not finished yet.</summary>
        public static int RequestsInFlight => WWW.s_InFlight;

        /// <summary>Clears the scene, time, input and caches so a run starts clean.</summary>
        public static void Start()
        {
            foreach (var go in s_Objects) { go.m_Destroyed = true; go.m_InScene = false; }
            s_Objects.Clear(); s_Behaviours.Clear(); s_ToStart.Clear(); s_Routines.Clear(); s_Invokes.Clear();
            s_Destroys.Clear(); s_PendingLevel = null;
            QuitRequested = false;
            // Random is seeded with 1 at every Start, so runs repeat the same numbers, unlike
            // Unity, which seeds it randomly when the player starts.
            Time.ResetClock(); Input.Clear(); Random.InitState(1); Resources.ClearCache(); Application.ResetLevel();
            Reset?.Invoke();
        }

        /// <summary>The objects without a parent, in creation order.</summary>
        public static GameObject[] RootObjects => s_Objects.Where(g => !g.m_Destroyed && g.m_Transform.m_Parent is null).ToArray();

        public static void PressKey(KeyCode key) => Input.s_Tap.Add(key);
        public static void HoldKey(KeyCode key, bool held) { if (held) Input.s_Hold.Add(key); else Input.s_Hold.Remove(key); }
        public static void SetMouseButton(int button, bool held) => HoldKey(KeyCode.Mouse0 + button, held);
        public static Vector3 MousePosition { get => Input.s_MousePosition; set => Input.s_MousePosition = value; }

        public static void RunFrame()
        {
            Time.BeginFrame();
            Input.BeginFrame();
            RunStarts();
            while (Time.NextFixedStep())
            {
                Broadcast("FixedUpdate");
                Hook(FixedStep);
                Time.s_InFixed = false;
            }
            RunStarts();
            Broadcast("Update");
            RunRoutines(Coroutine.Wait.Frame);
            RunInvokes();
            Broadcast("LateUpdate");
            Hook(LateFrame);
            RunRoutines(Coroutine.Wait.EndOfFrame);
            RunDestroys();
            if (s_PendingLevel != null) LoadPendingLevel();
            s_Objects.RemoveAll(g => g.m_Destroyed);
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            s_Routines.RemoveAll(c => c.m_Done);
        }

        static void Hook(Action hook)
        {
            try { hook?.Invoke(); } catch (Exception e) { LogException(e); }
        }

        static void RunStarts()
        {
            for (int guard = 0; s_ToStart.Count > 0 && guard < 8; guard++)
            {
                var ready = s_ToStart.Where(b => b.m_Destroyed || b.m_Enabled && b.m_GameObject.m_ActiveCached).ToArray();
                if (ready.Length == 0) return;
                foreach (var b in ready) s_ToStart.Remove(b);
                foreach (var b in ready)
                {
                    if (b.m_Destroyed || b.m_Started) continue;
                    if (!b.m_Enabled || !b.m_GameObject.m_ActiveCached) { s_ToStart.Add(b); continue; }
                    b.m_Started = true;
                    if (Call(b, "Start", null, false, out _) is IEnumerator e) StartCoroutine(b, e, null);
                }
            }
        }

        static void Broadcast(string message)
        {
            foreach (var b in s_Behaviours.ToArray())
                if (b.m_Started && b.m_Enabled && !b.m_Destroyed && b.m_GameObject.m_ActiveCached) Call(b, message, null, false, out _);
        }

        // ---- messages by name, public or not, inherited included
        static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();
        static MethodInfo[] Methods(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out var r)) return r;
            var l = new List<MethodInfo>();
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1 && !l.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition())) l.Add(m);
            return s_Methods[(type, name)] = l.ToArray();
        }

        /// <summary>Calls the method named <paramref name="name"/> on a component, with or without one argument;
        /// an exception it throws is logged.</summary>
        public static object Call(Component c, string name, object arg, bool hasArg, out bool found)
        {
            MethodInfo pick = null;
            foreach (var m in Methods(c.GetType(), name))
            {
                var ps = m.GetParameters();
                if (ps.Length == 1 && hasArg && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) { pick = m; break; }
                if (ps.Length == 0 && pick == null) pick = m;
            }
            found = pick != null;
            if (pick == null) return null;
            try { return pick.Invoke(c, BindingFlags.DoNotWrapExceptions, null, pick.GetParameters().Length == 1 ? new[] { arg } : null, null); }
            catch (Exception e) { LogException(e); return null; }
        }

        /// <summary>Sends a message to every MonoBehaviour of the object, enabled or not (SendMessage,
        /// OnTrigger*/OnCollision* delivery). Returns whether one had the method.</summary>
        public static bool SendMessage(GameObject go, string name, object arg, bool hasArg = true)
        {
            bool any = false;
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour && !c.m_Destroyed) { Call(c, name, arg, hasArg, out bool f); any |= f; }
            return any;
        }

        internal static void LogException(Exception e) => Debug.LogException(e);

        // ---- lifecycle
        internal static void Register(GameObject go) { go.m_InScene = true; s_Objects.Add(go); }

        // Puts a hierarchy built outside the scene (a clone) into it, then wakes what is active.
        internal static void Adopt(GameObject root)
        {
            void Add(GameObject go)
            {
                Register(go);
                foreach (var c in go.m_Components) if (c is MonoBehaviour b) s_Behaviours.Add(b);
                foreach (var ch in go.m_Transform.m_Children) Add(ch.m_GameObject);
            }
            Add(root);
            Refresh(root);
        }

        internal static void Attach(Component c)
        {
            if (c is MonoBehaviour b) s_Behaviours.Add(b);
            if (c.m_GameObject.m_ActiveCached) Activate(c);
        }

        // Brings the object and its children up to date after a change of activity or parent.
        internal static void Refresh(GameObject go)
        {
            bool now = go.m_InScene && !go.m_Destroyed && go.activeInHierarchy;
            if (now == go.m_ActiveCached) return;
            go.m_ActiveCached = now;
            foreach (var c in go.m_Components.ToArray())
            {
                if (now) Activate(c); else Deactivate(c);
                if (go.m_ActiveCached != now) return;
            }
            foreach (var ch in go.m_Transform.m_Children.ToArray()) Refresh(ch.m_GameObject);
        }

        static void Activate(Component c)
        {
            if (c.m_Destroyed) return;
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                if (c is MonoBehaviour b) { s_ToStart.Add(b); Call(b, "Awake", null, false, out _); }
                if (!c.m_GameObject.m_ActiveCached || c.m_Destroyed) return;
            }
            if (c.m_Enabled && !c.m_EnableCalled) Enable(c);
        }

        static void Deactivate(Component c)
        {
            if (c.m_EnableCalled) Disable(c);
            if (c is MonoBehaviour b) StopCoroutines(b, _ => true);
        }

        internal static void Enable(Component c)
        {
            c.m_EnableCalled = true;
            c.EngineEnable();
            if (c is MonoBehaviour) Call(c, "OnEnable", null, false, out _);
        }

        internal static void Disable(Component c)
        {
            c.m_EnableCalled = false;
            if (c is MonoBehaviour) Call(c, "OnDisable", null, false, out _);
            c.EngineDisable();
        }

        // ---- destruction
        internal static void QueueDestroy(Object obj, float delay) => s_Destroys.Add((obj, Time.time + delay));

        static void RunDestroys()
        {
            float now = Time.time;
            var due = s_Destroys.Where(d => d.due <= now + 1e-5f).ToArray();
            s_Destroys.RemoveAll(d => d.due <= now + 1e-5f);
            foreach (var d in due) if (!d.obj.m_Destroyed) DestroyNow(d.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed || obj.m_Dying) return;
            switch (obj)
            {
                case GameObject go:
                    DisableTree(go);
                    DestroyTree(go);
                    go.m_Transform.m_Parent?.m_Children.Remove(go.m_Transform);
                    break;
                case Transform _:
                    Debug.LogError("Destroying a Transform is not permitted: destroy its GameObject instead.");
                    break;
                case Component c:
                    if (c.m_GameObject is not null && c.m_GameObject.m_ActiveCached) Deactivate(c);
                    DestroyComponent(c);
                    c.m_GameObject?.m_Components.Remove(c);
                    break;
                default:
                    obj.m_Destroyed = true;
                    break;
            }
        }

        static void DisableTree(GameObject go)
        {
            if (go.m_ActiveCached) { go.m_ActiveCached = false; foreach (var c in go.m_Components.ToArray()) Deactivate(c); }
            foreach (var ch in go.m_Transform.m_Children.ToArray()) DisableTree(ch.m_GameObject);
        }

        static void DestroyTree(GameObject go)
        {
            if (go.m_Dying) return;
            go.m_Dying = true;
            foreach (var c in go.m_Components.ToArray()) DestroyComponent(c);
            foreach (var ch in go.m_Transform.m_Children.ToArray()) DestroyTree(ch.m_GameObject);
            go.m_Destroyed = true;
            go.m_InScene = false;
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_Dying) return;
            c.m_Dying = true;
            if (c is MonoBehaviour b)
            {
                if (b.m_Awoken) Call(b, "OnDestroy", null, false, out _);
                StopCoroutines(b, _ => true);
                CancelInvokes(b, null);
            }
            c.EngineDestroy();
            c.m_Destroyed = true;
        }

        // ---- level loading
        internal static void LoadLevel(string name) => s_PendingLevel = name;

        static void LoadPendingLevel()
        {
            string name = s_PendingLevel;
            s_PendingLevel = null;
            foreach (var go in RootObjects) if (!go.m_KeepOnLoad) DestroyNow(go);
            if (!s_Scenes.Contains(name)) s_Scenes.Add(name);
            // The index passed to OnLevelWasLoaded is the position at which the name was first
            // loaded in this run, unlike Unity, which passes the scene's index in the build
            // settings.
            int level = s_Scenes.IndexOf(name);
            Application.SetLevel(name);
            foreach (var go in s_Objects.ToArray())
                if (!go.m_Destroyed && go.activeInHierarchy) SendMessage(go, "OnLevelWasLoaded", level);
        }

        internal static void Quit()
        {
            if (QuitRequested) return;
            QuitRequested = true;
            foreach (var go in s_Objects.ToArray())
                if (!go.m_Destroyed && go.activeInHierarchy) SendMessage(go, "OnApplicationQuit", null, false);
        }

        // ---- coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null || owner.m_Destroyed) return null;
            if (owner.m_GameObject is not null && !owner.m_GameObject.m_ActiveCached)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = owner, m_Root = routine, m_Method = method };
            co.m_Stack.Push(routine);
            s_Routines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (var c in s_Routines) if (c.m_Owner == owner && !c.m_Done && match(c)) c.m_Done = true;
        }

        static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                var top = co.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { LogException(e); co.m_Done = true; return; }
                if (co.m_Done) return;
                if (!more)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) co.m_Done = true;
                    continue;
                }
                object y = top.Current;
                co.m_Frame = Time.frameCount;
                co.m_WaitingOn = null;
                co.m_Wait = Coroutine.Wait.Frame;
                switch (y)
                {
                    case WaitForSeconds w: co.m_Wait = Coroutine.Wait.Seconds; co.m_Until = Time.time + w.m_Seconds; return;
                    case WaitForEndOfFrame _: co.m_Wait = Coroutine.Wait.EndOfFrame; return;
                    case Coroutine c: if (c.m_Done) continue; co.m_Wait = Coroutine.Wait.Other; co.m_WaitingOn = c; return;
                    case CustomYieldInstruction cy: if (!cy.keepWaiting) continue; co.m_Wait = Coroutine.Wait.Other; co.m_WaitingOn = cy; return;
                    case IEnumerator e: co.m_Stack.Push(e); continue;
                    // Any other yielded value, such as null or a number, resumes after Update on a
                    // later frame. A WaitForFixedUpdate that reaches this case also waits for a
                    // frame, whereas Unity resumes it after the next FixedUpdate.
                    default: return;
                }
            }
        }

        static bool Ready(Coroutine co, Coroutine.Wait phase)
        {
            switch (co.m_Wait)
            {
                case Coroutine.Wait.Frame: return phase == Coroutine.Wait.Frame && Time.frameCount > co.m_Frame;
                case Coroutine.Wait.Seconds: return phase == Coroutine.Wait.Frame && Time.frameCount > co.m_Frame && Time.time >= co.m_Until - 1e-5f;
                case Coroutine.Wait.Other:
                    return phase == Coroutine.Wait.Frame && (co.m_WaitingOn is Coroutine c ? c.m_Done
                        : !((CustomYieldInstruction)co.m_WaitingOn).keepWaiting);
                default: return phase == co.m_Wait;
            }
        }

        static void RunRoutines(Coroutine.Wait phase)
        {
            foreach (var co in s_Routines.ToArray())
            {
                if (co.m_Done) continue;
                if (co.m_Owner.m_Destroyed) co.m_Done = true;
                else if (Ready(co, phase)) Step(co);
            }
        }

        // ---- Invoke
        internal sealed class InvokeEntry { internal MonoBehaviour owner; internal string method; internal float due, repeat; internal int frame; internal bool dead; }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat) =>
            s_Invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + delay, repeat = repeat, frame = Time.frameCount });

        internal static void CancelInvokes(MonoBehaviour owner, string method) =>
            s_Invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method) && (i.dead = true));

        static void RunInvokes()
        {
            foreach (var inv in s_Invokes.ToArray())
            {
                if (inv.dead) continue;
                if (inv.owner.m_Destroyed) { inv.dead = true; s_Invokes.Remove(inv); continue; }
                if (Time.frameCount <= inv.frame || Time.time < inv.due - 1e-5f) continue;
                if (inv.repeat > 0) inv.due += inv.repeat; else { inv.dead = true; s_Invokes.Remove(inv); }
                Call(inv.owner, inv.method, null, false, out bool found);
                if (!found) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
            }
        }

        // ---- types by name, placeholders
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        static HashSet<Type> s_Bases;
        static int s_BaseAsmCount;

        /// <summary>Finds a type by full or short name over every loaded assembly (the game's first).</summary>
        public static Type FindType(string name)
        {
            if (s_Types.TryGetValue(name, out var t)) return t;
            var asms = AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a.GetName().Name == "Game" ? 0 : a == typeof(Player).Assembly ? 1 : 2).ToArray();
            t = asms.Select(a => a.GetType(name)).FirstOrDefault(x => x != null)
                ?? asms.SelectMany(TypesOf).FirstOrDefault(x => x.Name == name);
            if (t != null) s_Types[name] = t;
            return t;
        }

        static Type[] TypesOf(Assembly a)
        {
            try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); }
        }

        /// <summary>Whether a lenient object adds a missing component of this type: a concrete component
        /// class that no loaded class derives from, and no page (the game's UIBoxBase), which only the
        /// code that shows a page adds.</summary>
        public static bool IsPlaceholderType(Type type)
        {
            if (type.IsAbstract || type.IsInterface || !typeof(Component).IsAssignableFrom(type) || typeof(Transform).IsAssignableFrom(type)) return false;
            for (var b = type; b != null; b = b.BaseType) if (b.Name == "UIBoxBase") return false;
            var asms = AppDomain.CurrentDomain.GetAssemblies();
            if (s_Bases == null || asms.Length != s_BaseAsmCount)
            {
                s_BaseAsmCount = asms.Length;
                s_Bases = new HashSet<Type> { typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };
                var engine = typeof(Player).Assembly;
                foreach (var a in asms)
                    if (a == engine || a.GetReferencedAssemblies().Any(n => n.Name == engine.GetName().Name))
                        foreach (var t in TypesOf(a)) if (t.BaseType != null) s_Bases.Add(t.BaseType.IsGenericType ? t.BaseType.GetGenericTypeDefinition() : t.BaseType);
            }
            return !s_Bases.Contains(type) && !(type.IsGenericType && s_Bases.Contains(type.GetGenericTypeDefinition()));
        }
    }
}
