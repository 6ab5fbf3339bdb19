// Stand-in for the Unity player loop (Unity engine): it sends the MonoBehaviour messages, runs coroutines,
// Invoke, delayed Destroy and scene loads, one frame per call of Frame(). The host program drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Host
{
    public static class Player
    {
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
        static readonly HashSet<Behaviour> s_Awoken = new HashSet<Behaviour>();
        static readonly HashSet<Behaviour> s_Started = new HashSet<Behaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<Invocation> s_Invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        static readonly List<Func<bool>> s_EachFrame = new List<Func<bool>>();
        static readonly object s_Lock = new object();
        static string s_PendingScene;
        static float s_FixedTime;

        class Invocation { public MonoBehaviour target; public string method; public float time, rate; }

        /// <summary>Builds the root objects of a scene (the host knows which scripts each scene holds).</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Name of the active scene.</summary>
        public static string ActiveScene { get; private set; } = "";
        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }
        /// <summary>Real milliseconds to sleep each frame, so that answers from other threads can arrive.</summary>
        public static int SleepPerFrameMs;
        /// <summary>Exceptions that scripts threw (logged, as Unity does, and kept for the host to look at).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return s_Objects.ToArray().Where(go => !go.m_Destroyed && !go.IsAsset);
        }
        public static IEnumerable<GameObject> Roots() { return SceneObjects().Where(go => go.transform.parent == null); }

        internal static void Register(GameObject go) { s_Objects.Add(go); }

        // ---- messages
        internal static object Call(object target, string method, object arg = null)
        {
            MethodInfo m = Find(target.GetType(), method, arg != null);
            if (m == null) return null;
            try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }
        static MethodInfo Find(Type type, string name, bool withArg)
        {
            string key = type.FullName + ":" + name + withArg;
            lock (s_Lock)
            {
                if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
                for (Type t = type; t != null && found == null; t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name && x.GetParameters().Length <= (withArg ? 1 : 0))
                        .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
                return s_Methods[key] = found;
            }
        }
        static void Send(Behaviour b, string message)
        {
            if (!(b is MonoBehaviour mb)) return;
            object result = Call(b, message);
            // Only a Start that returns an enumerator runs as a coroutine here; Unity also runs
            // collision and trigger messages written that way.
            if (result is IEnumerator routine && message == "Start") StartCoroutine(mb, routine);
        }
        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        // ---- life cycle
        internal static void Added(Component c)
        {
            if (c is Behaviour b)
            {
                s_Behaviours.Add(b);
                if (c.gameObject.activeInHierarchy) Wake(b);
            }
        }
        static void Wake(Behaviour b)
        {
            if (b.m_Destroyed) return;
            if (s_Awoken.Add(b))
            {
                if (!s_Behaviours.Contains(b)) s_Behaviours.Add(b);
                Send(b, "Awake");
            }
            if (b.m_Enabled && !b.m_Destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }
        /// <summary>Runs Awake and OnEnable on a new tree (Instantiate, a placeholder, a scene object).</summary>
        public static void Awaken(GameObject root)
        {
            if (!root.activeInHierarchy) return;
            foreach (Behaviour b in root.GetComponentsInChildren<Behaviour>(false)) if (b.gameObject.activeInHierarchy) Wake(b);
        }
        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (Behaviour b in go.GetComponentsInChildren<Behaviour>(true))
            {
                if (nowActive) { if (b.gameObject.activeInHierarchy) Wake(b); }
                else if (ActiveBelow(b.transform, go.transform) && s_Awoken.Contains(b) && b.m_Enabled) Send(b, "OnDisable");
            }
            if (!nowActive) StopCoroutinesUnder(go);
        }
        static bool ActiveBelow(Transform t, Transform top)
        {
            for (; t != top; t = t.parent) if (!t.gameObject.m_ActiveSelf) return false;
            return true;
        }
        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            if (enabled) Wake(b);
            else if (s_Awoken.Contains(b)) Send(b, "OnDisable");
        }

        // ---- destroy
        internal static void Destroy(Object obj, float delay)
        {
            s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }
        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) ActiveChanged(go, false);
                Transform[] tree = go.GetComponentsInChildren<Transform>(true);
                foreach (Transform t in tree)
                    foreach (Component c in t.gameObject.m_Components.ToArray()) Kill(c);
                foreach (Transform t in tree) t.gameObject.m_Destroyed = true;
                go.transform.SetParentRaw(null);
                s_Objects.RemoveAll(o => o.m_Destroyed);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is Behaviour b && b.isActiveAndEnabled && s_Awoken.Contains(b)) Send(b, "OnDisable");
                Kill(c);
                c.gameObject.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }
        static void Kill(Component c)
        {
            if (c is Behaviour b)
            {
                if (s_Awoken.Remove(b)) Send(b, "OnDestroy");
                s_Behaviours.Remove(b);
                s_Started.Remove(b);
                if (b is MonoBehaviour mb) { StopCoroutines(mb, x => true); CancelInvoke(mb, null); }
            }
            c.m_Destroyed = true;
        }

        // ---- coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            var c = new Coroutine { m_Owner = owner, m_Routine = routine, m_Method = routine.GetType().Name.Split('>')[0].TrimStart('<') };
            c.m_Stack.Push(routine);
            s_Coroutines.Add(c);
            Step(c);
            return c;
        }
        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in s_Coroutines.Where(c => c.m_Owner == owner && which(c)).ToArray()) { c.m_Done = true; s_Coroutines.Remove(c); }
        }
        static void StopCoroutinesUnder(GameObject go)
        {
            foreach (Coroutine c in s_Coroutines.Where(c => c.m_Owner.gameObject == null || c.m_Owner.transform.IsChildOf(go.transform)).ToArray())
            { c.m_Done = true; s_Coroutines.Remove(c); }
        }
        static void Step(Coroutine c)
        {
            while (!c.m_Done)
            {
                IEnumerator top = c.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); more = false; c.m_Stack.Clear(); }
                if (!more)
                {
                    if (c.m_Stack.Count > 0) c.m_Stack.Pop();
                    if (c.m_Stack.Count == 0) { c.m_Done = true; s_Coroutines.Remove(c); }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is Coroutine)) { c.m_Stack.Push(nested); continue; }
                c.m_Wait = y;
                c.m_YieldFrame = Time.frameCount;
                if (y is WaitForSeconds w) c.m_WakeTime = Time.time + w.m_Seconds;
                return;
            }
        }
        static bool Ready(Coroutine c, string phase)
        {
            object w = c.m_Wait;
            if (w is WaitForEndOfFrame) return phase == "end";
            if (w is WaitForFixedUpdate) return phase == "fixed";
            if (phase != "update") return false;
            if (w is WaitForSeconds) return Time.time >= c.m_WakeTime;
            if (w is Coroutine other) return other.m_Done;
            if (w is AsyncOperation op) return op.isDone;
            return Time.frameCount > c.m_YieldFrame;
        }
        static void RunCoroutines(string phase)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
                if (!c.m_Done && Ready(c, phase)) Step(c);
        }

        // ---- Invoke
        internal static void Invoke(MonoBehaviour target, string method, float time, float rate)
        {
            s_Invokes.Add(new Invocation { target = target, method = method, time = Time.time + time, rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            s_Invokes.RemoveAll(i => i.target == target && (method == null || i.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return s_Invokes.Any(i => i.target == target && i.method == method);
        }

        // ---- scenes
        /// <summary>Asks for a scene change; it happens at the end of the frame, as in Unity.</summary>
        public static void RequestScene(string name) { s_PendingScene = name; }
        /// <summary>Loads a scene now: ends the objects not kept and builds the scene's (the first scene, at the start).</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject root in Roots().Where(r => !r.m_Kept).ToArray()) DestroyNow(root);
            ActiveScene = name;
            Time.timeSinceLevelLoad = 0f;
            SceneBuilder?.Invoke(name);
        }

        /// <summary>Work of the stand-in that goes on over frames (a scene loading): run at the start of each frame until it returns true.</summary>
        internal static void EachFrame(Func<bool> step) { s_EachFrame.Add(step); }

        // ---- the frame
        public static void Frame()
        {
            if (SleepPerFrameMs > 0) System.Threading.Thread.Sleep(SleepPerFrameMs);
            Time.Advance();
            foreach (Func<bool> step in s_EachFrame.ToArray()) if (step()) s_EachFrame.Remove(step);
            while (s_FixedTime + Time.fixedDeltaTime <= Time.time)
            {
                s_FixedTime += Time.fixedDeltaTime;
                StartNew();     // a script starts before its first FixedUpdate, as before its first Update
                Broadcast("FixedUpdate", false);
                RunCoroutines("fixed");
            }
            StartNew();
            Broadcast("Update", true);
            foreach (Invocation i in s_Invokes.Where(i => i.time <= Time.time).ToArray())
            {
                if (i.rate >= 0f) i.time += Mathf.Max(i.rate, 0.0001f); else s_Invokes.Remove(i);
                // A method that is not found is skipped silently here, whereas Unity logs an error
                // that it could not be invoked.
                if (!i.target.m_Destroyed) Call(i.target, i.method);
            }
            RunCoroutines("update");
            Broadcast("LateUpdate", true);
            RunCoroutines("end");
            foreach (var d in s_Destroys.Where(d => d.Value <= Time.time).ToArray()) { s_Destroys.Remove(d); DestroyNow(d.Key); }
            if (s_PendingScene != null) { string s = s_PendingScene; s_PendingScene = null; LoadScene(s); }
        }
        static void StartNew()
        {
            foreach (Behaviour b in s_Behaviours.ToArray())
                if (!s_Started.Contains(b) && b.isActiveAndEnabled && s_Awoken.Contains(b)) { s_Started.Add(b); Send(b, "Start"); }
        }
        static void Broadcast(string message, bool startedOnly)
        {
            foreach (Behaviour b in s_Behaviours.ToArray())
                if (!b.m_Destroyed && b.isActiveAndEnabled && (!startedOnly || s_Started.Contains(b))) Send(b, message);
        }
        public static void Frames(int n) { for (int i = 0; i < n && !QuitRequested; i++) Frame(); }
        /// <summary>Runs frames until the condition holds; false when it did not within the limit.</summary>
        public static bool FramesUntil(Func<bool> done, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++) { if (done()) return true; Frame(); }
            return done();
        }

        /// <summary>Sends a message (OnApplicationQuit, OnApplicationPause, ...) to every live script.</summary>
        public static void SendToAll(string message, object arg = null)
        {
            foreach (Behaviour b in s_Behaviours.ToArray()) if (!b.m_Destroyed) Call(b, message, arg);
        }

        /// <summary>Ends every object, kept or not (a new start of the player, for tests).</summary>
        public static void Reset()
        {
            for (int pass = 0; pass < 10 && Roots().Any(); pass++)  // and the objects that scripts make while they end
                foreach (GameObject root in Roots().ToArray()) DestroyNow(root);
            s_Objects.Clear(); s_Behaviours.Clear(); s_Awoken.Clear(); s_Started.Clear();
            s_Coroutines.Clear(); s_Invokes.Clear(); s_Destroys.Clear(); s_EachFrame.Clear(); Exceptions.Clear();
            s_PendingScene = null; ActiveScene = ""; QuitRequested = false; s_FixedTime = 0f;
            Time.Reset();
            PlayerPrefs.Reload();
        }
    }
}
