// Stand-in for the game engine's player loop: the scene's objects, the script life cycle
// (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDestroy), coroutines, Invoke,
// messages by name, scene changes, Time, Application and Debug. EngineHost is the stand-in-only
// part: the host (the example or a test) plays the engine's part through RunFrame and is told
// which scene the game asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<Behaviour> s_behaviours = new List<Behaviour>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
        static string s_dataPath;
        static AsyncOperation s_pendingLoad;
        static string s_pendingLevel;

        /// <summary>True while RunFrame runs the scripts.</summary>
        public static bool InFrame { get; private set; }
        /// <summary>The scene the game asked for last (LoadLevel or LoadLevelAsync).</summary>
        public static string RequestedScene { get; private set; }
        /// <summary>Raised once the old scene is gone, with the new scene's name: the host creates its objects.</summary>
        public static event Action<string> SceneLoaded;
        /// <summary>Every line written through Debug, in order.</summary>
        public static readonly List<string> Log = new List<string>();

        /// <summary>Folder of PlayerPrefs and Application.persistentDataPath (setting ENGINE_DATA_PATH, else ./persistent).</summary>
        public static string DataPath
        {
            get
            {
                if (s_dataPath == null)
                    DataPath = Environment.GetEnvironmentVariable("ENGINE_DATA_PATH") ?? Path.Combine(Directory.GetCurrentDirectory(), "persistent");
                return s_dataPath;
            }
            set { s_dataPath = Path.GetFullPath(value); Directory.CreateDirectory(s_dataPath); PlayerPrefs.Reload(); }
        }

        internal static IEnumerable<GameObject> Objects { get { return s_objects.ToArray(); } }

        /// <summary>Runs one frame of deltaTime seconds.</summary>
        public static void RunFrame(float deltaTime)
        {
            Time.Advance(deltaTime);
            InFrame = true;
            try
            {
                foreach (Behaviour mb in Live())
                    if (!mb.m_started) { mb.m_started = true; Message(mb, "Start"); }
                // FixedUpdate runs exactly once per RunFrame, with the frame's own Time.deltaTime,
                // whatever Time.fixedDeltaTime is. Unity instead runs it zero or more times per
                // frame in fixed steps of fixedDeltaTime and reports fixedDeltaTime as deltaTime
                // inside it.
                foreach (Behaviour mb in Live()) Message(mb, "FixedUpdate");
                foreach (Behaviour mb in Live()) if (mb.m_started) Message(mb, "Update");
                RunInvokes();
                foreach (Coroutine c in s_coroutines.ToArray()) c.Step();
                s_coroutines.RemoveAll(c => c.done);
                foreach (Behaviour mb in Live()) if (mb.m_started) Message(mb, "LateUpdate");
                // OnGUI gets one call per frame here. Unity calls it several times per frame, once
                // for each GUI event such as layout and repaint.
                foreach (Behaviour mb in Live()) if (mb.m_started) Message(mb, "OnGUI");
            }
            finally { InFrame = false; }
            FlushDestroyed();
            // An async load finishes at the second end-of-frame check after the request.
            // framesLeft starts at 1, so the first check tests 1 and leaves 0, and the next tests
            // 0 and switches the scene. progress jumps from 0 straight to 1, unlike Unity, which
            // reports progress while the load goes on.
            if (s_pendingLoad != null && s_pendingLoad.framesLeft-- <= 0) { AsyncOperation op = s_pendingLoad; s_pendingLoad = null; SwitchScene(s_pendingLevel); op.isDone = true; op.progress = 1f; }
            else if (s_pendingLoad == null && s_pendingLevel != null) SwitchScene(s_pendingLevel);
        }
        /// <summary>Runs frames of deltaTime seconds until seconds have passed.</summary>
        public static void RunFor(float seconds, float deltaTime = 0.1f)
        {
            for (float t = 0f; t < seconds - 1e-4f; t += deltaTime) RunFrame(deltaTime);
        }

        /// <summary>Destroys every object, stops all scripts and resets Time and the scene: a fresh start for a test.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_objects.ToArray()) go.DestroyNow();
            s_objects.Clear(); s_behaviours.Clear(); s_coroutines.Clear(); s_invokes.Clear(); s_destroyQueue.Clear();
            s_pendingLoad = null; s_pendingLevel = null; RequestedScene = null; SceneLoaded = null;
            Application.loadedLevelName = ""; Application.openedUrls.Clear();
            Log.Clear(); Time.Reset();
        }

        static IEnumerable<Behaviour> Live()
        {
            foreach (Behaviour mb in s_behaviours.ToArray())
                if (!Object.IsNull(mb) && mb.enabled && mb.m_awake && mb.gameObject.active) yield return mb;
        }

        internal static void Register(GameObject go) { s_objects.Add(go); }
        internal static void Unregister(GameObject go) { s_objects.Remove(go); s_behaviours.RemoveAll(b => b.gameObject == null || ReferenceEquals(b.m_gameObject, go)); }
        internal static void Track(Behaviour b) { s_behaviours.Add(b); }

        internal static void AwakeIfNeeded(Behaviour b)
        {
            if (b.m_awake) return;
            b.m_awake = true;
            Message(b, "Awake");
        }

        internal static void QueueDestroy(Object obj, float delay) { s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }
        static void FlushDestroyed()
        {
            foreach (var e in s_destroyQueue.ToArray())
                if (e.Value <= Time.time + 1e-5f) { s_destroyQueue.Remove(e); Object.DestroyImmediate(e.Key); }
        }

        internal static void RequestLevel(string name, AsyncOperation op)
        {
            RequestedScene = name;
            Debug.Log("[engine] scene requested: " + name);
            s_pendingLevel = name;
            s_pendingLoad = op;
            if (op == null && !InFrame) SwitchScene(name);
        }
        static void SwitchScene(string name)
        {
            s_pendingLevel = null;
            GameObject[] going = s_objects.Where(go => !Object.IsNull(go) && go.transform.parent == null && !go.m_keepOnLoad).ToArray();
            foreach (GameObject go in going) go.DisableTree();
            foreach (GameObject go in going) go.DestroyNow(true);
            Application.loadedLevelName = name;
            // loadedLevel counts scene switches since the last Reset, unlike Unity, where it is
            // the loaded scene's build index.
            Application.loadedLevel++;
            SceneLoaded?.Invoke(name);
        }

        // ---- messages and magic methods ----
        static readonly Dictionary<(Type, string), MethodInfo[]> s_methods = new Dictionary<(Type, string), MethodInfo[]>();
        static MethodInfo[] MethodsNamed(Type type, string name)
        {
            if (!s_methods.TryGetValue((type, name), out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && !m.IsGenericMethodDefinition && !list.Any(x => x.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
                s_methods[(type, name)] = found = list.ToArray();
            }
            return found;
        }

        /// <summary>Calls a method by name, private ones too, with no argument or one; a coroutine it returns is started.</summary>
        internal static bool Message(Behaviour target, string name, object value = null, bool hasValue = false)
        {
            object r = Invoke(target, name, value, hasValue, out bool found);
            if (r is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e);
            return found;
        }
        internal static object Invoke(Behaviour target, string name, object value, bool hasValue, out bool found)
        {
            found = false;
            MethodInfo[] methods = MethodsNamed(target.GetType(), name);
            if (methods.Length == 0) return null;
            MethodInfo pick = null;
            if (hasValue && value != null)
                pick = methods.FirstOrDefault(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(value));
            if (pick == null) pick = methods.FirstOrDefault(m => m.GetParameters().Length == 0);
            if (pick == null && hasValue && value == null)
                pick = methods.FirstOrDefault(m => m.GetParameters().Length == 1 && !m.GetParameters()[0].ParameterType.IsValueType);
            if (pick == null)
            {
                Debug.LogError("Failed to call function " + name + " of class " + target.GetType().Name + ": the argument does not fit.");
                return null;
            }
            found = true;
            try { return pick.Invoke(target, pick.GetParameters().Length == 1 ? new[] { value } : null); }
            catch (TargetInvocationException ex) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); throw; }
        }

        internal static Type FindType(string name)
        {
            if (s_types.TryGetValue(name, out Type t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                try { t = a.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x)); } catch (ReflectionTypeLoadException) { }
                if (t != null) break;
            }
            if (t != null) s_types[name] = t;
            return t;
        }

        internal static object ShallowCopy(object o) { return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null); }
        internal static void Remap(Component c, Dictionary<Object, Object> map)
        {
            c.NewId();
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(c) is Object o && map.TryGetValue(o, out Object n))
                        f.SetValue(c, n);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine(owner, routine);
            s_coroutines.Add(c);
            c.Step();
            return c;
        }


        // ---- Invoke ----
        class InvokeEntry { public MonoBehaviour target; public string method; public float due; }
        internal static void AddInvoke(MonoBehaviour target, string method, float delay)
        {
            s_invokes.Add(new InvokeEntry { target = target, method = method, due = Time.time + delay });
        }
        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_invokes.ToArray())
            {
                if (Object.IsNull(e.target)) { s_invokes.Remove(e); continue; }
                if (e.due > Time.time + 1e-5f || !e.target.gameObject.active) continue;
                s_invokes.Remove(e);
                if (!Message(e.target, e.method)) Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called.");
            }
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

    public class AsyncOperation : YieldInstruction
    {
        internal int framesLeft = 1;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal bool done;
        float m_resumeAt;
        object m_waitOn;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; m_stack.Push(routine); m_resumeAt = -1f; }

        bool Waiting()
        {
            if (m_resumeAt >= 0f && Time.time + 1e-5f < m_resumeAt) return true;
            switch (m_waitOn)
            {
                case Coroutine c: return !c.done;
                case AsyncOperation op: return !op.isDone;
                case WWW w: return !w.isDone;
            }
            return false;
        }

        internal void Step()
        {
            if (done) return;
            if (Object.IsNull(owner) || !owner.gameObject.active) { done = true; return; }
            if (Waiting()) return;
            m_resumeAt = -1f; m_waitOn = null;
            while (m_stack.Count > 0)
            {
                IEnumerator top = m_stack.Peek();
                if (!top.MoveNext()) { m_stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { m_stack.Push(nested); continue; }
                if (y is WaitForSeconds ws) m_resumeAt = Time.time + ws.seconds;
                else m_waitOn = y;
                if (done) return;
                return;
            }
            done = true;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// realtimeSinceStartup grows only by the unscaled deltas the host passes in, unlike Unity,
        /// which reads the real clock.
        /// </summary>
        internal static void Advance(float dt) { deltaTime = dt * timeScale; time += deltaTime; realtimeSinceStartup += dt; }
        internal static void Reset() { deltaTime = 0f; time = 0f; realtimeSinceStartup = 0f; timeScale = 1f; fixedDeltaTime = 0.02f; }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get; internal set; }
        /// <summary>
        /// The folder is EngineHost.DataPath, not the per-platform application folder that Unity
        /// gives.
        /// </summary>
        public static string persistentDataPath { get { return EngineHost.DataPath; } }
        /// <summary>The URLs the game asked to open, in order.</summary>
        public static readonly List<string> openedUrls = new List<string>();

        public static void LoadLevel(string name) { EngineHost.RequestLevel(name, null); }
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            var op = new AsyncOperation();
            EngineHost.RequestLevel(levelName, op);
            return op;
        }
        /// <summary>
        /// Nothing is opened: the URL is only recorded in openedUrls and logged, unlike Unity,
        /// which hands it to the operating system.
        /// </summary>
        public static void OpenURL(string url) { openedUrls.Add(url); Debug.Log("[engine] open URL: " + url); }
    }

    public static class Debug
    {
        static void Write(string level, object message)
        {
            string line = level + (message == null ? "Null" : message.ToString());
            EngineHost.Log.Add(line);
            Console.Out.WriteLine(line);
        }
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
    }
}
