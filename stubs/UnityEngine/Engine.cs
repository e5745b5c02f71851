// Stand-in for the Unity engine: the frame loop (lifecycle messages, coroutines, invokes, destroys), scenes, prefabs and resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        class Invocation
        {
            public MonoBehaviour behaviour;
            public string method;
            public float due;
        }

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Action<GameObject>> prefabs = new Dictionary<string, Action<GameObject>>();
        static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> loads = new List<(string, LoadSceneMode, AsyncOperation)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // building > 0 while a scene or prefab builder runs: Awake/OnEnable wait until it returns.
        static int building;
        // tick grows at the start of each frame and again before its end-of-frame phase; frameTick is the frame's first.
        static int tick, frameTick;

        public static bool QuitRequested { get; private set; }
        internal static void RequestQuit() { QuitRequested = true; }

        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void RegisterPrefab(string path, Action<GameObject> build) { prefabs[path] = build; }
        public static void RegisterResource(string path, Object asset) { resources[path] = asset; }

        public static void Step(float deltaTime)
        {
            frameTick = ++tick;
            Time.deltaTime = Time.smoothDeltaTime = deltaTime;
            Time.time += deltaTime;
            // Unity advances fixedTime in fixedDeltaTime steps and may run FixedUpdate several
            // times or not at all in a frame. This stub adds the frame's deltaTime and runs
            // FixedUpdate and Physics2D.Step exactly once per Step.
            Time.fixedTime += deltaTime;

            LoadScenes();
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.started && mb.awake && mb.awakeTick < frameTick && Runs(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            Each("FixedUpdate");
            Physics2D.Step();
            Each("Update");
            RunCoroutines(false, 0);
            foreach (Invocation inv in invokes.ToArray())
                if (inv.due <= Time.time && invokes.Remove(inv) && !inv.behaviour.destroyed)
                {
                    if (Method(inv.behaviour.GetType(), inv.method) == null)
                        Console.Error.WriteLine("Trying to Invoke method: " + inv.behaviour.GetType().Name + "." + inv.method + " couldn't be called.");
                    Call(inv.behaviour, inv.method);
                }
            Each("LateUpdate");
            RunCoroutines(true, ++tick);
            while (toDestroy.Count > 0)
            {
                Object[] batch = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            Input.EndFrame();
        }

        public static void Reset()
        {
            foreach (GameObject root in objects.Where(go => go.transform.parent is null).ToArray()) DestroyObject(root);
            objects.Clear();
            behaviours.Clear();
            pending.Clear();
            coroutines.Clear();
            invokes.Clear();
            toDestroy.Clear();
            loads.Clear();
            building = tick = frameTick = 0;
            Time.deltaTime = Time.smoothDeltaTime = Time.time = Time.fixedTime = 0;
            Physics2D.Reset();
            Input.Reset();
            QuitRequested = false;
        }

        // Sends OnApplicationPause(paused) to the MonoBehaviours of active objects.
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.awake && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnApplicationPause", paused);
        }

        static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        static void Each(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && Runs(mb)) Call(mb, message);
        }

        // --- lifecycle messages, called by name whatever their access; the most derived declaration wins ---

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        internal static void Call(MonoBehaviour mb, string message, object arg = null)
        {
            MethodInfo m = Method(mb.GetType(), message);
            if (m == null) return;
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                // Any message that returns an IEnumerator starts a coroutine here, including
                // Awake, Update and invoked methods. Unity runs only Start and a few event
                // messages as coroutines and does not do this for Awake or Update.
                if (result is IEnumerator routine) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            catch (Exception e) { LogException(e); }
        }

        internal static void LogException(Exception e) { Console.Error.WriteLine("Exception: " + e); }

        internal static void SendMessage(GameObject go, string message, object arg)
        {
            // A message that no component handles is silently ignored in this stub, unlike Unity's
            // default SendMessage, which logs an error when there is no receiver.
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                if (!mb.destroyed) Call(mb, message, arg);
        }

        internal static void AddObject(GameObject go) { objects.Add(go); }

        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            if (c.gameObject.activeInHierarchy) Ready(mb);
        }

        static void Ready(MonoBehaviour mb)
        {
            if (building == 0) Wake(mb);
            else if (!pending.Contains(mb)) pending.Add(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awake)
            {
                mb.awake = true;
                mb.awakeTick = tick;
                Call(mb, "Awake");
            }
            if (Runs(mb)) Call(mb, "OnEnable");
        }

        // Runs a change that may (de)activate go's hierarchy, then sends Awake/OnEnable or OnDisable where it did.
        internal static void ChangeActivity(GameObject go, Action change)
        {
            GameObject[] tree = go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToArray();
            bool[] before = tree.Select(o => o.activeInHierarchy).ToArray();
            change();
            for (int i = 0; i < tree.Length; i++)
            {
                if (tree[i].activeInHierarchy == before[i]) continue;
                foreach (MonoBehaviour mb in tree[i].components.OfType<MonoBehaviour>().ToArray())
                {
                    if (before[i])
                    {
                        if (mb.awake && mb.enabled) Call(mb, "OnDisable");
                        StopCoroutines(mb);
                    }
                    else Ready(mb);
                }
            }
        }

        static void Build(Action build)
        {
            building++;
            try { build(); }
            finally
            {
                if (--building == 0)
                    while (pending.Count > 0)
                    {
                        MonoBehaviour[] batch = pending.ToArray();
                        pending.Clear();
                        foreach (MonoBehaviour mb in batch)
                            if (!mb.destroyed && mb.gameObject.activeInHierarchy) Wake(mb);
                    }
            }
        }

        // --- scenes, prefabs, resources ---

        internal static AsyncOperation LoadScene(string name, LoadSceneMode mode)
        {
            if (!scenes.ContainsKey(name))
            {
                Console.Error.WriteLine("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            var op = new AsyncOperation();
            loads.Add((name, mode, op));
            return op;
        }

        static void LoadScenes()
        {
            var batch = loads.ToArray();
            loads.Clear();
            foreach (var load in batch)
            {
                if (load.mode == LoadSceneMode.Single)
                    foreach (GameObject root in objects.Where(go => go.transform.parent is null && !go.dontDestroy).ToArray())
                        DestroyObject(root);
                Build(scenes[load.name]);
                // Unity reports intermediate progress while a scene loads. Here progress goes
                // straight from 0 to 1, and the whole scene is built in one go.
                load.op.progress = 1;
                load.op.isDone = true;
            }
        }

        internal static Object Load(string path, Type type)
        {
            if (prefabs.ContainsKey(path) && type.IsAssignableFrom(typeof(GameObject)))
            {
                if (!templates.TryGetValue(path, out GameObject template))
                {
                    // The loaded prefab is an empty, inactive GameObject named after the path's
                    // last segment. It carries none of the components its builder adds, unlike a
                    // Unity prefab asset, so reading components or fields from the loaded prefab
                    // finds nothing; only Instantiate runs the builder.
                    template = templates[path] = new GameObject(path.Substring(path.LastIndexOf('/') + 1), false) { prefabPath = path };
                    template.active = false;
                }
                return template;
            }
            return resources.TryGetValue(path, out Object asset) && type.IsInstanceOfType(asset) ? asset : null;
        }

        // A registered prefab is built anew by its builder; any other object is copied with its children and serialized fields.
        internal static GameObject Instantiate(GameObject original)
        {
            GameObject copy = null;
            Build(() => {
                if (original.prefabPath != null && prefabs.TryGetValue(original.prefabPath, out Action<GameObject> build))
                {
                    copy = new GameObject(original.name + "(Clone)");
                    build(copy);
                    return;
                }
                var map = new Dictionary<Object, Object>();
                var pairs = new List<(Component from, Component to)>();
                copy = CloneTree(original, null, map, pairs);
                copy.name = original.name + "(Clone)";
                foreach (var pair in pairs) CopyFields(pair.from, pair.to, map);
            });
            return copy;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var dst = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            if (src.transform is RectTransform srt)
            {
                RectTransform rt = dst.AddComponent<RectTransform>();
                rt.SetParentRaw(parent, -1);
                rt.anchorMin = srt.anchorMin;
                rt.anchorMax = srt.anchorMax;
                rt.pivot = srt.pivot;
                rt.sizeDelta = srt.sizeDelta;
            }
            Transform tf = dst.transform;
            tf.SetParentRaw(parent, -1);
            tf.localPosition = src.transform.localPosition;
            tf.localRotation = src.transform.localRotation;
            tf.localScale = src.transform.localScale;
            map[src] = dst;
            map[src.transform] = tf;
            foreach (Component c in src.components.ToArray())
            {
                if (c is Transform) continue;
                Component d = dst.GetComponents<Component>().FirstOrDefault(x => x.GetType() == c.GetType() && !map.ContainsValue(x))
                    ?? dst.AddComponent(c.GetType());
                if (c is Behaviour b) ((Behaviour)d).enabled = b.enabled;
                map[c] = d;
                pairs.Add((c, d));
            }
            foreach (Transform child in src.transform.children.ToArray()) CloneTree(child.gameObject, tf, map, pairs);
            dst.active = src.activeSelf;
            return dst;
        }

        // Unity's serialized fields: public or [SerializeField] ones of plain values, strings, objects (mapped into the copy) and arrays of them.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            Func<Type, bool> plain = t => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t);
            Func<object, object> remap = v => v is Object o && map.TryGetValue(o, out Object m) ? m : v;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unity also serializes List<T> fields and fields of [Serializable] classes.
                    // This copy skips them, so such fields keep their defaults in a clone, while
                    // struct fields of any type are copied.
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(plain(f.FieldType) || f.FieldType.IsArray && plain(f.FieldType.GetElementType()))) continue;
                    if (!f.IsPublic && !f.GetCustomAttributes(true).Any(a => a.GetType().Name == "SerializeField")) continue;
                    object value = f.GetValue(from);
                    if (value is Array array)
                    {
                        var copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++) copy.SetValue(remap(copy.GetValue(i)), i);
                        value = copy;
                    }
                    f.SetValue(to, remap(value));
                }
        }

        // --- destroying ---

        internal static void Destroy(Object obj)
        {
            if (obj is null || obj.destroyed || toDestroy.Contains(obj)) return;
            toDestroy.Add(obj);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go) DestroyObject(go);
            else if (o is Transform) Console.Error.WriteLine("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (o is Component c)
            {
                Retire(new[] { c }, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        // Children first; OnDisable then OnDestroy on the components that were awake.
        static void DestroyObject(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) DestroyObject(child.gameObject);
            Retire(go.components.ToArray(), go.activeInHierarchy);
            go.destroyed = true;
            go.transform.SetParentRaw(null, -1);
            objects.Remove(go);
        }

        static void Retire(Component[] components, bool active)
        {
            MonoBehaviour[] mbs = components.OfType<MonoBehaviour>().Where(mb => !mb.destroyed).ToArray();
            foreach (MonoBehaviour mb in mbs) if (active && mb.awake && mb.enabled) Call(mb, "OnDisable");
            foreach (MonoBehaviour mb in mbs) if (mb.awake) Call(mb, "OnDestroy");
            foreach (Component c in components) c.destroyed = true;
            foreach (MonoBehaviour mb in mbs)
            {
                StopCoroutines(mb);
                CancelInvoke(mb);
                behaviours.Remove(mb);
                pending.Remove(mb);
            }
        }

        // --- coroutines and invokes ---

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) throw new ArgumentNullException(nameof(routine));
            if (!mb.gameObject.activeInHierarchy)
            {
                Console.Error.WriteLine("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = mb, routine = routine };
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        // Runs the routine up to its next yield; a yielded IEnumerator runs as a nested coroutine that this one waits for.
        static void Resume(Coroutine c)
        {
            while (true)
            {
                bool more;
                try { more = c.routine.MoveNext(); }
                catch (Exception e) { LogException(e); more = false; }
                if (c.done) return;
                if (!more)
                {
                    c.done = true;
                    coroutines.Remove(c);
                    foreach (Coroutine waiting in coroutines.ToArray())
                        if (waiting.wait == c && !waiting.done) Resume(waiting);
                    return;
                }
                object y = c.routine.Current;
                if (y is IEnumerator nested) y = StartCoroutine(c.owner, nested);
                c.wait = y;
                c.tick = tick;
                if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
                if (!(y is Coroutine child && child.done)) return;
            }
        }

        static void RunCoroutines(bool endOfFrame, int endTick)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { Stop(c); continue; }
                bool ready;
                if (endOfFrame) ready = c.wait is WaitForEndOfFrame && c.tick < endTick;
                else if (c.wait is WaitForEndOfFrame) ready = false;
                else if (c.wait is Coroutine child) ready = child.done;
                else if (c.wait is AsyncOperation op) ready = op.isDone && c.tick < frameTick;
                else if (c.wait is WaitForSeconds) ready = Time.time >= c.until && c.tick < frameTick;
                else ready = c.tick < frameTick;
                if (ready) Resume(c);
            }
        }

        static void Stop(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine c in coroutines.Where(c => ReferenceEquals(c.owner, mb)).ToArray()) Stop(c);
        }

        internal static void Invoke(MonoBehaviour mb, string method, float delay)
        {
            invokes.Add(new Invocation { behaviour = mb, method = method, due = Time.time + delay });
        }

        internal static void CancelInvoke(MonoBehaviour mb) { invokes.RemoveAll(i => ReferenceEquals(i.behaviour, mb)); }
    }

    public static class Time
    {
        /// <summary>
        /// The clock starts when the Time class is first used, not at application start as in
        /// Unity, and Engine.Reset does not restart it.
        /// </summary>
        static readonly Stopwatch clock = Stopwatch.StartNew();

        /// <summary>
        /// deltaTime is whatever the caller passes to Engine.Step rather than measured time, and
        /// smoothDeltaTime is set to the same value instead of being smoothed.
        /// </summary>
        public static float deltaTime { get; internal set; }
        public static float smoothDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
    }

    public class YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int tick;
        internal float until;
        internal bool done;
    }

    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.Load(path, typeof(Object)); }
        public static Object Load(string path, Type systemTypeInstance) { return Engine.Load(path, systemTypeInstance); }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        // The scene is built by its registered builder at the start of the next frame.
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            return Engine.LoadScene(sceneName, mode);
        }
    }
}
