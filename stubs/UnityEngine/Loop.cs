// Engine stand-in (Unity): the frame loop, lifecycle calls, time, Invoke, coroutines, scenes, resources.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// Runs an imitation of Unity's frame: Engine.Frame advances Time, steps scene loads, calls
    /// Start, FixedUpdate, Update and LateUpdate through reflection, runs due Invoke calls and
    /// coroutine steps, then destroys objects whose delay has passed. Script exceptions are caught
    /// and collected, so they do not stop the loop. Async continuations are queued on the loop's
    /// own synchronization context and run in RunPending. Resources.Load builds text assets from
    /// files and prefabs from registered makers, and caches what it made.
    /// </summary>
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float until;
        internal int frame;
        internal bool done, eof;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public class TextAsset : Object
    {
        public TextAsset() : this("") { }
        public TextAsset(string text) { bytes = System.Text.Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { this.bytes = bytes; }
        public byte[] bytes { get; }
        public string text => new StreamReader(new MemoryStream(bytes), true).ReadToEnd();
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.Load(path, typeof(Object));
        public static Object Load(string path, Type systemTypeInstance) => Engine.Load(path, systemTypeInstance);
        public static T Load<T>(string path) where T : Object => Engine.Load(path, typeof(T)) as T;
    }

    // The host's side of the engine: it builds scenes and prefabs, runs frames and finds objects.
    public static class Engine
    {
        internal sealed class Invocation { public MonoBehaviour owner; public string method; public float due, rate; }

        // Async continuations come back to the loop's thread, as with Unity's own context.
        sealed class LoopContext : SynchronizationContext
        {
            internal readonly ConcurrentQueue<(SendOrPostCallback d, object s)> queue = new ConcurrentQueue<(SendOrPostCallback, object)>();
            public override void Post(SendOrPostCallback d, object state) => queue.Enqueue((d, state));
            public override SynchronizationContext CreateCopy() => this;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float due)> doomed = new List<(Object, float)>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> prefabMakers = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<(string, Type), Object> assets = new Dictionary<(string, Type), Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly LoopContext context = new LoopContext();
        internal static int assetDepth;
        internal static string activeScene = "";
        static float fixedClock;
        static bool inEndOfFrame, quitSent;

        /// <summary>Every live scene object, in creation order.</summary>
        public static IReadOnlyList<GameObject> AllObjects => objects;
        /// <summary>Exceptions thrown by scripts (Unity logs them and carries on).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>Set once the client has called Application.Quit.</summary>
        public static bool QuitRequested => Application.quitRequested;

        static Engine() => SynchronizationContext.SetSynchronizationContext(context);

        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        public static void RegisterPrefab(string path, Func<GameObject> make) => prefabMakers[path] = make;

        /// <summary>A fresh engine; keepPrefs keeps PlayerPrefs, as a restart on the same device does.</summary>
        public static void Reset(bool keepPrefs = false)
        {
            foreach (GameObject g in objects) { g.destroyed = g.transform.destroyed = true; g.comps.ForEach(c => c.destroyed = true); }
            objects.Clear(); invokes.Clear(); coroutines.Clear(); doomed.Clear(); loads.Clear();
            scenes.Clear(); prefabMakers.Clear(); assets.Clear(); Exceptions.Clear();
            while (context.queue.TryDequeue(out _)) { }
            activeScene = "";
            fixedClock = 0;
            quitSent = Application.quitRequested = false;
            Time.time = Time.deltaTime = Time.unscaledDeltaTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            if (!keepPrefs) PlayerPrefs.DeleteAll();
            Input.Clear();
            EventSystems.EventSystem.current = null;
            SynchronizationContext.SetSynchronizationContext(context);
        }

        /// <summary>Runs one frame of the given length (seconds of real time).</summary>
        public static void Frame(float seconds)
        {
            SynchronizationContext.SetSynchronizationContext(context);
            Time.frameCount++;
            Time.unscaledDeltaTime = seconds;
            float dt = Time.deltaTime = seconds * Time.timeScale;
            Time.time += dt;
            Input.BeginFrame();
            StepLoads();
            ForLive(c => !c.started, c => { c.started = true; Call(c, "Start"); });
            // Unity caps the fixed steps of one long frame by its maximum delta time; here every
            // whole fixed step in the frame's scaled time runs.
            for (fixedClock += dt; fixedClock + 1e-6f >= Time.fixedDeltaTime; fixedClock -= Time.fixedDeltaTime)
            {
                // In Unity, Time.time during FixedUpdate gives the fixed time; here it keeps the
                // frame's value.
                Time.deltaTime = Time.fixedDeltaTime;
                ForLive(c => c.started, c => Call(c, "FixedUpdate"));
            }
            Time.deltaTime = dt;
            RunPending();
            ForLive(c => c.started, c => Call(c, "Update"));
            RunInvokes();
            StepCoroutines(false);
            ForLive(c => c.started, c => Call(c, "LateUpdate"));
            StepCoroutines(true);
            foreach (var d in doomed.Where(d => d.due <= Time.time).ToList()) { doomed.Remove(d); DestroyNow(d.obj); }
            if (Application.quitRequested && !quitSent) { quitSent = true; ForLive(c => true, c => Call(c, "OnApplicationQuit")); }
            Input.EndFrame();
        }

        /// <summary>Runs the async continuations queued so far (Frame does this too).</summary>
        public static void RunPending()
        {
            SynchronizationContext.SetSynchronizationContext(context);
            for (int n = context.queue.Count; n > 0 && context.queue.TryDequeue(out var w); n--) Run(() => w.d(w.s));
        }

        // ---- lifecycle ----

        static bool IsEngine(Type t) => t.Assembly == typeof(Object).Assembly;

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[(type, name)] = m;
        }

        internal static void Call(Component c, string name)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m != null) Run(() => { if (m.Invoke(c, null) is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e); });
        }

        static void Run(Action a)
        {
            try { a(); }
            catch (Exception e) { Report(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e); }
        }

        static readonly HashSet<string> reported = new HashSet<string>();

        // Logged as Unity's console does, but each distinct error once, not every frame.
        static void Report(Exception e) { Exceptions.Add(e); if (reported.Add(e.ToString())) Console.WriteLine(e); }

        static void ForLive(Func<Component, bool> when, Action<Component> act)
        {
            foreach (GameObject g in objects.ToArray())
                foreach (Component c in g.comps.ToArray())
                    if (c.awoken && !c.destroyed && c is Behaviour b && b.enabled && g.activeInHierarchy && when(c)) act(c);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == typeof(RectTransform)) return go.Rect();
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GO = go;
            go.comps.Add(c);
            if (!IsEngine(type)) FillIn(c);
            if (go.activeInHierarchy) Wake(c);
            return c;
        }

        static void Wake(Component c)
        {
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (c is Behaviour b && b.enabled && !c.destroyed && c.m_GO.activeInHierarchy) Call(c, "OnEnable");
        }

        internal static void Activated(GameObject go)
        {
            foreach (Component c in go.comps.ToArray()) Wake(c);
            foreach (Transform ch in go.transform.children.ToArray())
                if (ch.gameObject.activeInHierarchy) Activated(ch.gameObject);
        }

        internal static void Deactivating(GameObject go)
        {
            foreach (Component c in go.comps.ToArray())
                if (c.awoken && c is Behaviour b && b.enabled) Call(c, "OnDisable");
            coroutines.ForEach(k => { if (k.owner.m_GO == go) k.done = true; });
            foreach (Transform ch in go.transform.children.ToArray())
                if (ch.gameObject.activeInHierarchy) Deactivating(ch.gameObject);
        }

        // Scenes are not written: serialized fields of engine types that are still empty get
        // new objects named after the field, made as children of the component's object.
        static void FillIn(Component c)
        {
            for (Type t = c.GetType(); !IsEngine(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f) && f.GetValue(c) == null && Blank(c, f.Name, f.FieldType) is object v) f.SetValue(c, v);
        }

        static object Blank(Component owner, string name, Type ft)
        {
            // As Unity's serializer does: arrays and lists are never null, nor [Serializable] classes.
            if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
            if (ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(ft) && !(ft.Namespace ?? "").StartsWith("System") && ft.GetConstructor(Type.EmptyTypes) != null) return Activator.CreateInstance(ft);
            if (!IsEngine(ft) || !typeof(Object).IsAssignableFrom(ft) || ft.IsAbstract) return null;
            // In Unity these references stay null after AddComponent.
            if (ft == typeof(GameObject)) return new GameObject(name, owner.transform);
            if (typeof(Component).IsAssignableFrom(ft)) return new GameObject(name, owner.transform).GetComponent(ft);
            var o = (Object)Activator.CreateInstance(ft, true);
            o.name = name;
            return o;
        }

        static bool Serialized(FieldInfo f) => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) &&
            (f.IsPublic || f.IsDefined(typeof(SerializeField)) || IsEngine(f.DeclaringType));

        internal static void Destroy(Object obj, float t)
        {
            if (obj is object) doomed.Add((obj, Time.time + t));
        }

        /// <summary>
        /// A Transform passed here is left alone with no message, where Unity logs an error and
        /// keeps it.
        /// </summary>
        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                if (g.activeInHierarchy) Deactivating(g);
                Tear(g);
                g.transform.m_Parent?.children.Remove(g.transform);
                g.transform.m_Parent = null;
            }
            else if (o is Component c && !(o is Transform))
            {
                if (c.awoken && c is Behaviour b && b.enabled && c.m_GO.activeInHierarchy) Call(c, "OnDisable");
                if (c.awoken) Call(c, "OnDestroy");
                c.m_GO.comps.Remove(c);
                Forget(c);
            }
            else if (!(o is Transform)) o.destroyed = true;
        }

        static void Tear(GameObject g)
        {
            foreach (Transform ch in g.transform.children.ToArray()) Tear(ch.gameObject);
            foreach (Component c in g.comps.ToArray()) { if (c.awoken) Call(c, "OnDestroy"); Forget(c); }
            g.transform.destroyed = g.destroyed = true;
            objects.Remove(g);
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            invokes.RemoveAll(i => i.owner == (object)c);
            coroutines.ForEach(k => { if (k.owner == (object)c) k.done = true; });
        }

        // ---- Instantiate: clones an object with its children and components ----

        internal static T Instantiate<T>(T original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion rotation) where T : Object
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                Object a = original.CloneAsset();
                a.name = original.name + "(Clone)";
                return (T)a;
            }
            var map = new Dictionary<Object, Object>();
            GameObject go = CloneTree(src, map);
            go.name = src.name + "(Clone)";
            foreach (var kv in map)
                if (kv.Key is Component from && !(from is Transform))
                    CopyFields(from, kv.Value, map, 0);
            Transform tr = go.transform;
            if (parent != null)
            {
                tr.m_Parent = parent;
                parent.children.Add(tr);
                if (worldPositionStays) { tr.position = src.transform.position; tr.rotation = src.transform.rotation; }
            }
            if (position.HasValue) { tr.position = position.Value; tr.rotation = rotation; }
            if (go.activeInHierarchy) Activated(go);
            return original is GameObject ? (T)(Object)go : (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { m_Active = src.m_Active, tag = src.tag };
            if (src.transform is RectTransform sr) g.Rect().sizeDelta = sr.sizeDelta;
            g.transform.lp = src.transform.lp;
            g.transform.lr = src.transform.lr;
            g.transform.ls = src.transform.ls;
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (Component c in src.comps)
            {
                var k = (Component)Activator.CreateInstance(c.GetType(), true);
                k.m_GO = g;
                g.comps.Add(k);
                map[c] = k;
            }
            foreach (Transform ch in src.transform.children)
            {
                Transform t = CloneTree(ch.gameObject, map).transform;
                t.m_Parent = g.transform;
                g.transform.children.Add(t);
            }
            return g;
        }

        // Copies what Unity serializes; references inside the cloned tree point at the clones.
        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f) && Copy(f.GetValue(from), f.FieldType, map, depth, out object v)) f.SetValue(to, v);
        }

        static bool Copy(object v, Type ft, Dictionary<Object, Object> map, int depth, out object r)
        {
            r = v;
            switch (v)
            {
                case null: return typeof(Object).IsAssignableFrom(ft) || ft == typeof(string);
                case Object o: r = map.TryGetValue(o, out Object m) ? m : o; return true;
                case string _: case ValueType _: return true;
                case Array a:
                    Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), na.GetType().GetElementType(), map, depth, out object e) ? e : a.GetValue(i), i);
                    r = na;
                    return true;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object x in l) nl.Add(Copy(x, v.GetType().GetGenericArguments()[0], map, depth, out object e) ? e : x);
                    r = nl;
                    return true;
            }
            Type t = v.GetType();
            if (depth >= 10 || !t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(object).Assembly || typeof(Delegate).IsAssignableFrom(t)
                || t.GetConstructor(Type.EmptyTypes) == null) return false;
            r = Activator.CreateInstance(t);
            CopyFields(v, r, map, depth + 1);
            return true;
        }

        // ---- Invoke and coroutines ----

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.due > Time.time || !invokes.Contains(i)) continue;
                if (i.rate < 0) invokes.Remove(i); else i.due += i.rate;
                MethodInfo m = Method(i.owner.GetType(), i.method);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                else Run(() => m.Invoke(i.owner, null));
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, root = routine };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void StepCoroutines(bool endOfFrame)
        {
            inEndOfFrame = endOfFrame;
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && !c.owner) c.done = true;
                if (!c.done && Ready(c, endOfFrame)) Step(c);
                if (c.done) coroutines.Remove(c);
            }
            inEndOfFrame = false;
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            if (c.wait is WaitForEndOfFrame) return endOfFrame && !(c.frame == Time.frameCount && c.eof);
            if (endOfFrame || c.frame >= Time.frameCount) return false;
            switch (c.wait)
            {
                case WaitForSeconds _: return Time.time >= c.until;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                if (c.stack.Count == 0) { c.done = true; return; }
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); c.done = true; return; }
                if (!more) { c.stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = top.Current;
                c.frame = Time.frameCount;
                c.eof = inEndOfFrame;
                if (c.wait is WaitForSeconds w) c.until = Time.time + w.seconds;
                return;
            }
        }

        // ---- scenes ----

        internal static AsyncOperation LoadScene(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            var op = new AsyncOperation { scene = name };
            loads.Add(op);
            return op;
        }

        // A load reaches 0.9 on the next frame and activates on a later frame once allowed.
        static void StepLoads()
        {
            foreach (AsyncOperation op in loads.ToArray())
            {
                if (op.progress < 0.9f) { op.progress = 0.9f; continue; }
                if (!op.allowSceneActivation) continue;
                loads.Remove(op);
                foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToArray()) DestroyNow(g);
                activeScene = op.scene;
                Run(scenes[op.scene]);
                op.progress = 1f;
                op.isDone = true;
            }
        }

        // ---- resources ----

        internal static Object Load(string path, Type type)
        {
            if (assets.TryGetValue((path, type), out Object a) && a) return a;
            a = Make(path, type);
            if (a) assets[(path, type)] = a;
            return a;
        }

        static Object Make(string path, Type type)
        {
            string leaf = path.Substring(path.LastIndexOf('/') + 1);
            bool wantsObject = type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type);
            if (type == typeof(TextAsset) || type == typeof(Object) && !prefabMakers.ContainsKey(path))
            {
                foreach (string ext in new[] { "txt", "json", "csv", "bytes" })
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + "." + ext);
                    if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = leaf };
                }
                if (type == typeof(TextAsset)) return null;
            }
            if (wantsObject)
            {
                GameObject prefab = assets.TryGetValue((path, typeof(GameObject)), out Object p) && p ? (GameObject)p : null;
                assetDepth++;
                // Unity's Resources.Load returns null when nothing is at the path; here a path
                // with no registered maker gives an empty game object named after its last part.
                try { prefab ??= prefabMakers.TryGetValue(path, out var make) ? make() : new GameObject(leaf); }
                finally { assetDepth--; }
                assets[(path, typeof(GameObject))] = prefab;
                return typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) : prefab;
            }
            // Other concrete Object types are likewise made new here, where Unity would give null.
            if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract) return null;
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = leaf;
            return o;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.LoadScene(sceneName);
        /// <summary>
        /// Unity finishes LoadScene in the next frame; here it goes through the same two-step load
        /// as LoadSceneAsync, so the new scene is built only on the second Frame after the call.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
