// Stand-in for the Unity player loop: frames, script lifecycle, coroutines, Instantiate and
// Destroy, scene loading (SceneManager), Resources and Time. `Engine` is the stand-in's own entry
// point, through which the player registers scenes and prefabs and steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static int assetMode, buildMode;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly List<KeyValuePair<string, AsyncOperation>> loads = new List<KeyValuePair<string, AsyncOperation>>();
        internal static string activeScene = "";

        /// <summary>The sounds played and the host messages, in order; the player prints and clears them.</summary>
        public static readonly List<string> Events = new List<string>();
        /// <summary>Raised once a frame after Update and the coroutines (DOTween's manager listens).</summary>
        public static event Action Ticked;

        public static void Report(string line) { Events.Add(line); }
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void RegisterPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; assets.Remove(path); }

        /// <summary>The scene's root objects, in the order they were made.</summary>
        public static List<GameObject> Roots()
        {
            return all.FindAll(g => g.transform.parent == null);
        }

        /// <summary>Destroys every object and forgets time, scenes loaded and events (for tests).</summary>
        public static void Reset()
        {
            foreach (GameObject g in Roots()) DestroyNow(g);
            all.Clear(); routines.Clear(); doomed.Clear(); loads.Clear(); Events.Clear(); assets.Clear();
            activeScene = "";
            Time.Reset();
        }

        /// <summary>One frame: pending Starts, Update, coroutines, tweens, then end-of-frame work.</summary>
        public static void Step(float dt = 1f / 30)
        {
            Time.Advance(dt);
            Input.BeginFrame();
            var scripts = new List<MonoBehaviour>();
            foreach (GameObject g in all.ToArray())
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour mb) scripts.Add(mb);
            foreach (MonoBehaviour mb in scripts)
                if (!mb.started && Live(mb))
                {
                    mb.started = true;
                    if (Call(mb, "Start") is IEnumerator e) StartCoroutine(mb, e);
                }
            // Only Start and Update run each frame; Unity also calls FixedUpdate and LateUpdate,
            // which this stub never invokes.
            foreach (MonoBehaviour mb in scripts) if (mb.started && Live(mb)) Call(mb, "Update");
            RunRoutines();
            if (Ticked != null) Ticked();
            Flush();
            Input.EndFrame();
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.isActiveAndEnabled; }

        /// <summary>End-of-frame work: due destroys, then a requested scene load.</summary>
        public static void Flush()
        {
            foreach (var d in doomed.ToArray())
                if (d.Value <= Time.time) { doomed.Remove(d); DestroyNow(d.Key); }
            while (loads.Count > 0)
            {
                var load = loads[0];
                loads.RemoveAt(0);
                LoadNow(load.Key);
                load.Value.Finish();
            }
        }

        // ---- scenes, prefabs and resources ----

        internal static AsyncOperation RequestLoad(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            var op = new AsyncOperation();
            loads.Add(new KeyValuePair<string, AsyncOperation>(name, op));
            return op;
        }

        static void LoadNow(string name)
        {
            foreach (GameObject g in Roots()) if (!g.dontDestroy) DestroyNow(g);
            activeScene = name;
            int before = all.Count;
            buildMode++;
            try { scenes[name](); } finally { buildMode--; }
            foreach (GameObject g in all.GetRange(before, all.Count - before).ToArray())
                if (g.transform.parent == null && g.activeInHierarchy) Activate(g);
        }

        internal static Object LoadResource(string path, Type type)
        {
            Object found;
            if (assets.TryGetValue(path, out found)) return found;
            Func<GameObject> build;
            if (prefabBuilders.TryGetValue(path, out build))
            {
                assetMode++;
                try { found = build(); } finally { assetMode--; }
            }
            else if (type == typeof(AudioClip)) found = new AudioClip(path, 1f);
            else return null;
            // A path with nothing registered, asked for as an AudioClip, gets a new one-second
            // clip, cached under that path; Unity's Resources.Load returns null for a path that
            // holds no asset.
            assets[path] = found;
            return found;
        }

        // ---- lifecycle ----

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform t in root.transform.children.ToArray())
                foreach (GameObject g in Tree(t.gameObject)) yield return g;
        }

        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        /// <summary>A method of that name on the type or a base type, public or not. args: 0 or 1
        /// parameters wanted (1 falls back to none), -1 either.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            string key = type.FullName + "." + name + "/" + args;
            MethodInfo found, fallback = null;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(object) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    int n = m.GetParameters().Length;
                    if (n == args || (args == -1 && n <= 1)) { found = m; break; }
                    if (args == 1 && n == 0 && fallback == null) fallback = m;
                }
            return methods[key] = found ?? fallback;
        }

        internal static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 0);
            if (m == null) return null;
            // An exception thrown by a script leaves Step at once with its original stack trace,
            // skipping the rest of the frame; Unity logs such an exception and goes on with the
            // other scripts.
            try { return m.Invoke(mb, null); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        internal static void Awaken(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null || buildMode > 0) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        /// <summary>Awake (once) and OnEnable for every script of an object tree that is now active.</summary>
        static void Activate(GameObject g)
        {
            foreach (Component c in g.components.ToArray()) if (g.activeInHierarchy) Awaken(c);
            foreach (Transform t in g.transform.children.ToArray()) if (t.gameObject.active) Activate(t.gameObject);
        }

        /// <summary>OnDisable for every script of a tree that was active, and its coroutines stop.</summary>
        static void Deactivate(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken && mb.enabled) Call(mb, "OnDisable");
            routines.RemoveAll(r => r.owner.go == g);
            foreach (Transform t in g.transform.children.ToArray()) if (t.gameObject.active) Deactivate(t.gameObject);
        }

        internal static void HierarchyChanged(GameObject g, bool wasActive)
        {
            if (buildMode > 0 || g.isAsset) return;
            bool now = g.activeInHierarchy;
            if (now && !wasActive) Activate(g);
            else if (!now && wasActive) Deactivate(g);
        }

        // ---- destroy ----

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            // A Transform falls through to the last branch and is only marked destroyed; Unity
            // refuses to destroy a Transform and logs an error instead.
            if (obj == null) return;
            if (obj is GameObject g)
            {
                if (g.activeInHierarchy) Deactivate(g);
                foreach (GameObject d in Tree(g))
                {
                    foreach (Component c in d.components)
                    {
                        if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
                        c.destroyed = true;
                    }
                    d.destroyed = true;
                    all.Remove(d);
                }
                if (g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    if (mb.isActiveAndEnabled) Call(mb, "OnDisable");
                    Call(mb, "OnDestroy");
                }
                if (c.go != null) c.go.components.Remove(c);
                c.destroyed = true;
                routines.RemoveAll(r => r.owner == c);
            }
            else obj.destroyed = true;
        }

        // ---- instantiate ----

        internal static Object Instantiate(Object original, Transform parent, Vector3? position)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            GameObject copy;
            int wasAsset = assetMode;
            assetMode = 0;
            buildMode++;
            try
            {
                copy = CopyTree(source, map);
                foreach (var pair in new List<KeyValuePair<Object, Object>>(map))
                    if (!(pair.Key is Transform) && pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
                copy.name = source.name + "(Clone)";
                if (parent != null) copy.transform.SetParent(parent, false);
                if (position.HasValue) copy.transform.position = position.Value;
            }
            finally { buildMode--; assetMode = wasAsset; }
            if (copy.activeInHierarchy) Activate(copy);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.active = source.active;
            Transform from = source.transform, to = copy.transform;
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.localEulerAngles = from.localEulerAngles;
            ((RectTransform)to).sizeDelta = ((RectTransform)from).sizeDelta;
            map[source] = copy;
            map[from] = to;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var made = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(made);
                map[c] = made;
            }
            foreach (Transform child in from.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.parentT = to;
                to.children.Add(childCopy.transform);
            }
            return copy;
        }

        /// <summary>Copies what Unity serializes: public or [SerializeField] fields, not delegates, dictionaries or [NonSerialized].</summary>
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                    if (!Serializable(f.FieldType)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
        }

        static bool Serializable(Type type)
        {
            if (typeof(Delegate).IsAssignableFrom(type)) return false;
            if (type.IsGenericType && type.GetGenericTypeDefinition() != typeof(List<>)) return false;
            return true;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object o)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (value.GetType().IsSerializable)
            {
                object copy = Activator.CreateInstance(value.GetType(), true);
                CopyFields(value, copy, map);
                return copy;
            }
            // A field holding a class not marked [Serializable] ends up with the same object in
            // the copy; Unity does not serialize such a field, so its clone keeps the value its
            // own initializer gives.
            return value;
        }

        // ---- coroutines ----

        class Routine
        {
            public MonoBehaviour owner;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public object wait;
            public float resumeAt;
            public int frame;
            public Coroutine handle;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (owner.go == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner, handle = new Coroutine() };
            r.stack.Push(routine);
            routines.Add(r);
            Advance(r);
            return r.handle;
        }

        internal static void StopCoroutines(MonoBehaviour owner) { routines.RemoveAll(r => r.owner == owner); }

        static void Advance(Routine r)
        {
            r.frame = Time.frameCount;
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                if (!top.MoveNext()) { r.stack.Pop(); continue; }
                object current = top.Current;
                if (current is IEnumerator nested) { r.stack.Push(nested); continue; }
                r.wait = current;
                if (current is WaitForSeconds w) r.resumeAt = Time.time + w.seconds;
                return;
            }
            r.handle.done = true;
            routines.Remove(r);
        }

        static void RunRoutines()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (!routines.Contains(r) || r.frame == Time.frameCount) continue;
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
                object w = r.wait;
                bool ready = w == null
                    || (w is WaitForSeconds && Time.time >= r.resumeAt)
                    || (w is Coroutine c && c.done)
                    || (w is AsyncOperation op && op.isDone)
                    || (w is CustomYieldInstruction y && !y.keepWaiting)
                    || !(w is WaitForSeconds || w is Coroutine || w is AsyncOperation || w is CustomYieldInstruction);
                if (ready) Advance(r);
            }
        }
    }

    public sealed class Coroutine { internal bool done; }
    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class AsyncOperation
    {
        Action<AsyncOperation> done;
        public bool isDone { get; private set; }
        /// <summary>A handler added after the operation finished is called at once, as in Unity.</summary>
        public event Action<AsyncOperation> completed
        {
            add { if (isDone) value(this); else done += value; }
            remove { done -= value; }
        }
        internal void Finish()
        {
            isDone = true;
            if (done != null) done(this);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1;
        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            // Unity caps deltaTime at Time.maximumDeltaTime; here a long step passes through
            // whole, times timeScale.
            deltaTime = dt * timeScale;
            time += deltaTime;
            unscaledTime += dt;
        }
        internal static void Reset() { deltaTime = unscaledDeltaTime = time = unscaledTime = 0; frameCount = 0; timeScale = 1; }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.LoadResource(path, typeof(GameObject)); }
        public static T Load<T>(string path) where T : Object { return Engine.LoadResource(path, typeof(T)) as T; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>The scene is built at the end of this frame; an unknown name logs an error and loads nothing.</summary>
        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.RequestLoad(sceneName); }
        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
    }
}
