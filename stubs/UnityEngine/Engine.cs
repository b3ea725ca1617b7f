// Stand-in for the Unity player loop: the host registers scenes and drives frames on a
// simulated clock. Life cycle in Unity's order, coroutines, Invoke, SendMessage, Instantiate,
// Destroy and scene loading. Script errors are printed and the frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        public static int Errors;
        public static bool Quit;
        public static string Scene;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static double time;
        internal static string pending;
        internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        static int loading;
        static long frame;
        static GameObject dragged;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        class Routine { public MonoBehaviour owner; public IEnumerator it; public double wake; public long frame; public bool done; }

        // ---- what the host calls ----
        public static void AddScene(string name, Action build) => scenes[name] = build;

        public static GameObject Prefab(GameObject template)
        {
            template.prefab = true;
            return template;
        }

        public static IEnumerable<GameObject> SceneObjects => objects.Where(Live);

        public static GameObject Find(string name) => objects.FirstOrDefault(g => g.name == name && Live(g));

        public static void Reset()
        {
            foreach (var c in objects.SelectMany(g => g.components.Append<Object>(g))) c.destroyed = true;
            objects.Clear(); routines.Clear(); invokes.Clear(); operations.Clear();
            PlayerPrefs.values.Clear(); Resources.prefabs.Clear(); Input.keys.Clear();
            time = 0; frame = 0; pending = null; dragged = null; Quit = false; Errors = 0;
        }

        public static void LoadScene(string name)
        {
            var build = scenes[name];
            pending = null;
            operations.Clear();
            foreach (var g in objects.ToArray())
                if (g.transform.parent == null && !g.kept) Destroy(g);
            objects.RemoveAll(g => g.destroyed);
            int first = objects.Count;
            loading++;
            try { build(); } finally { loading--; }
            Scene = name;
            foreach (var g in objects.Skip(first).Where(g => g.transform.parent == null).ToArray())
                if (Live(g)) Activate(g, true);
        }

        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !Quit; i--) Frame();
        }

        public static void Press(KeyCode key)
        {
            Input.keys.Add(key);
            Frame();
        }

        // Moves the pointer onto the object, holds it down on the collider there and moves it by
        // dx, dy screen pixels over ten frames.
        public static void Drag(GameObject target, float dx, float dy)
        {
            var cam = Camera.main;
            var start = cam.WorldToScreenPoint(target.transform.position);
            Input.mousePosition = start;
            Frame();
            var at = (Vector2)cam.ScreenToWorldPoint(start);
            // Only BoxCollider2D is hit-tested and only OnMouseDrag is sent; Unity tests any
            // collider and also sends OnMouseDown, OnMouseUp and the other mouse messages.
            dragged = objects.Where(Live).SelectMany(g => g.components.OfType<BoxCollider2D>())
                .FirstOrDefault(c => c.enabled && c.Contains(at))?.gameObject;
            for (int i = 1; i <= 10; i++)
            {
                Input.mousePosition = start + new Vector3(dx * i / 10f, dy * i / 10f, 0f);
                Frame();
            }
            dragged = null;
        }

        public static void Frame()
        {
            frame++;
            time += FrameTime;
            var op = operations.FirstOrDefault(o => o.allowSceneActivation);
            if (op != null) LoadScene(op.scene);
            else if (pending != null) LoadScene(pending);
            for (int i = 0; i < objects.Count; i++)
                foreach (var b in Scripts(objects[i]))
                    if (Live(b.gameObject) && b.enabled && !b.started) { b.started = true; Call(b, "Start"); }
            Each("Update");
            if (dragged && Live(dragged)) dragged.SendMessage("OnMouseDrag");
            foreach (var r in routines.ToArray())
                if (!r.done && r.frame < frame && time + 1e-6 >= r.wake) Step(r);
            routines.RemoveAll(r => r.done);
            foreach (var i in invokes.Where(i => time + 1e-6 >= i.at).ToArray())
            {
                invokes.Remove(i);
                if (i.owner) Call(i.owner, i.method);
            }
            foreach (var a in Parts<Animator>()) if (a.enabled) a.Advance(FrameTime);
            // Bodies are stepped once per frame, after Update and coroutines; Unity steps physics
            // in fixed steps before Update and calls FixedUpdate, which this loop never calls.
            foreach (var body in Parts<Rigidbody2D>()) body.Step(FrameTime);
            Each("LateUpdate");
            var cam = Camera.main;
            if (cam)
                foreach (var r in Parts<SpriteRenderer>())
                {
                    // Visibility is judged from the transform's position alone, not from the
                    // renderer's bounds, and only OnBecameInvisible is sent; Unity also sends
                    // OnBecameVisible.
                    bool seen = cam.Sees(r.transform.position);
                    if (r.visible && !seen) r.SendMessage("OnBecameInvisible");
                    r.visible = seen;
                }
            Input.keys.Clear();
            objects.RemoveAll(g => g.destroyed);
        }

        // ---- what the stand-in itself uses ----
        internal static bool Live(GameObject g) => loading == 0 && g.activeInHierarchy && !g.IsPrefab;

        static IEnumerable<MonoBehaviour> Scripts(GameObject g) => g.components.OfType<MonoBehaviour>().ToArray();

        static IEnumerable<T> Parts<T>() where T : Component
            => objects.Where(Live).SelectMany(g => g.components.OfType<T>()).ToArray();

        static void Each(string method)
        {
            foreach (var g in objects.ToArray())
                foreach (var b in Scripts(g))
                    if (Live(g) && b.enabled && b.started) Call(b, method);
        }

        // The object and its descendants, pre-order; with activeOnly, inactive descendants and
        // their branches are left out.
        internal static IEnumerable<GameObject> Tree(GameObject g, bool activeOnly)
        {
            yield return g;
            foreach (var t in g.transform.children.ToArray())
                if (!activeOnly || t.gameObject.activeSelf)
                    foreach (var n in Tree(t.gameObject, activeOnly)) yield return n;
        }

        internal static void Activate(GameObject g, bool on)
        {
            if (loading > 0 || g.IsPrefab) return;
            foreach (var n in Tree(g, true).ToArray())
                foreach (var c in n.components.ToArray())
                {
                    if (on) { Wake(c); continue; }
                    if (c is Behaviour b && b.awoken && b.enabled) Call(b, "OnDisable");
                    if (c is MonoBehaviour m) StopCoroutines(m);
                }
        }

        internal static void Wake(Component c)
        {
            c.Enabled();
            if (!(c is MonoBehaviour b)) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && Live(b.gameObject)) Call(b, "OnEnable");
        }

        internal static bool Call(Behaviour b, string name, object arg = null)
        {
            var type = b.GetType();
            if (!methods.TryGetValue((type, name), out var m))
            {
                for (var t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[(type, name)] = m;
            }
            if (m == null) return false;
            Safe(() => m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }));
            return true;
        }

        // Runs script code; an exception is printed and counted, and the caller goes on.
        internal static void Safe(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Errors++;
                Console.WriteLine($"{e.GetType().Name}: {e.Message} {e.StackTrace?.Split('\n').FirstOrDefault()?.Trim()}");
            }
        }

        internal static GameObject Instantiate(GameObject original, Vector3 position)
        {
            var map = new Dictionary<Object, Object>();
            loading++;
            GameObject copy;
            try { copy = CopyTree(original, null, map); } finally { loading--; }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            foreach (var c in map.Values.OfType<Component>()) Remap(c, map);
            if (Live(copy)) Activate(copy, true);
            return copy;
        }

        static GameObject CopyTree(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var n = new GameObject(g.name) { tag = g.tag, layer = g.layer, active = g.active };
            map[g] = n;
            map[g.transform] = n.transform;
            n.transform.SetParent(parent, false);
            n.transform.position = g.transform.position - (g.transform.parent?.position ?? Vector3.zero) + (parent?.position ?? Vector3.zero);
            n.transform.localScale = g.transform.localScale;
            foreach (var c in g.components.Where(c => !(c is Transform)))
            {
                var k = (Component)c.Copy();
                k.gameObject = n;
                if (k is Behaviour b) b.awoken = b.started = false;
                n.components.Add(k);
                map[c] = k;
            }
            foreach (var t in g.transform.children.ToArray()) CopyTree(t.gameObject, n.transform, map);
            return n;
        }

        // Points references into the copied tree at the copies, as Unity does for prefabs.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(c);
                    // Only fields holding an Object or an Object array are repointed, so
                    // references inside lists stay aimed at the original, whereas Unity's cloning
                    // also remaps serialized lists.
                    if (v is Object o && map.TryGetValue(o, out var copy)) f.SetValue(c, copy);
                    else if (v is Object[] array)
                    {
                        var a = (Object[])array.Clone();
                        for (int i = 0; i < a.Length; i++)
                            if (a[i] is Object e && map.TryGetValue(e, out var ec)) a[i] = ec;
                        f.SetValue(c, a);
                    }
                }
        }

        /// <summary>
        /// Only GameObjects are accepted: a component passed in throws InvalidCastException, where
        /// Unity would remove just that component. The tree is also marked destroyed at once,
        /// whereas Unity destroys it after the current Update loop.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (!obj) return;
            var g = (GameObject)obj;
            if (Live(g)) Activate(g, false);
            foreach (var n in Tree(g, false).ToArray())
            {
                n.destroyed = true;
                foreach (var k in n.components) k.destroyed = true;
            }
            g.transform.SetParent(null, true);
            routines.RemoveAll(r => r.owner.destroyed);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator it)
        {
            var r = new Routine { owner = owner, it = it };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            bool more = false;
            Safe(() => more = r.it.MoveNext());
            if (!more) { r.done = true; return; }
            r.frame = frame;
            r.wake = time + (r.it.Current is WaitForSeconds w ? w.seconds : 0f);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var r in routines) if (r.owner == (object)owner) r.done = true;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, time + delay));
    }

    public static class Time
    {
        public static float time => (float)Engine.time;
        /// <summary>
        /// Always 0.02 s, whereas Unity's deltaTime is the measured length of the last frame.
        /// </summary>
        public static float deltaTime => Engine.FrameTime;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum KeyCode { B, C, T, Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        /// <summary>
        /// Writes nothing, so values live only in memory until Engine.Reset clears them; Unity's
        /// Save writes them to disk.
        /// </summary>
        public static void Save() { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("log: " + message);
    }

    public static class Application
    {
        /// <summary>
        /// Prints the address instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open URL: " + url);

        /// <summary>
        /// Sets Engine.Quit, which ends Program's input loop, where Unity would close the player.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("application quit");
            Engine.Quit = true;
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        public static void Add(string path, Object asset) => prefabs[path] = asset;
        /// <summary>
        /// Returns whatever Add registered under the path and ignores the type argument; Unity
        /// loads from Resources folders and gives null when the asset is not of that type.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance) => prefabs.TryGetValue(path, out var o) ? o : null;
    }

    public class AsyncOperation
    {
        internal string scene;
        public bool allowSceneActivation = true;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenu : Attribute
    {
        public string menuName;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;

        /// <summary>
        /// The operation has no progress or isDone, and the whole scene is built at the start of
        /// the next frame once allowSceneActivation is true; an Engine.LoadScene call drops any
        /// queued operation.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { scene = sceneName };
            Engine.operations.Add(op);
            return op;
        }
    }
}
