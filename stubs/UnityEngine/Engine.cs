// Stand-in for the Unity engine's host side: the player loop, scene loading and Time.
// The example (example/Scenes.cs) builds the scenes in code and registers them in Engine.scenes.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        public static float frameTime = 0.02f;
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        internal static double time;
        internal static int frame;
        static string sceneToLoad;
        static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal class Invocation { public MonoBehaviour owner; public string method; public double due; public int frame; }

        // Steps frames of frameTime real seconds until the given time has passed.
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / frameTime); n > 0; n--) Frame();
        }

        // Destroys every object and clears time, timeScale, PlayerPrefs, held keys and scenes.
        public static void Reset()
        {
            DestroyAll();
            scenes.Clear();
            sceneToLoad = null;
            time = 0;
            frame = 0;
            Time.timeScale = 1;
            PlayerPrefs.values.Clear();
            Input.held.Clear();
        }

        internal static void LoadScene(string name) { sceneToLoad = name; }

        static void Frame()
        {
            frame++;
            // deltaTime is always frameTime times timeScale here; in Unity it follows the real
            // frame length.
            Time.deltaTime = frameTime * Time.timeScale;
            time += Time.deltaTime;
            foreach (MonoBehaviour b in Running())
                if (!b.started && Alive(b)) { b.started = true; Send(b, "Start"); }
            foreach (MonoBehaviour b in Running()) if (b.started && Alive(b)) Send(b, "Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (c.Ready) { if (c.owner && c.owner.gameObject.activeInHierarchy) c.Step(); else c.done = true; }
            coroutines.RemoveAll(c => c.done);
            foreach (Invocation i in invokes.ToArray())
                if (i.frame < frame && i.due <= time + 1e-6) { invokes.Remove(i); if (i.owner) Send(i.owner, i.method); }
            foreach (MonoBehaviour b in Running()) if (b.started && Alive(b)) Send(b, "LateUpdate");
            // Triggers fire after LateUpdate and need no Rigidbody here, and only OnTriggerEnter
            // is sent; Unity runs them in the physics step before Update, needs a Rigidbody on one
            // of the two colliders, and also sends OnTriggerStay and OnTriggerExit.
            Triggers();
            foreach (KeyValuePair<Object, double> d in destroys.ToArray())
                if (d.Value <= time + 1e-6) { destroys.Remove(d); DestroyNow(d.Key); }
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                DestroyAll();
                // A name missing from scenes throws here, after everything has already been
                // destroyed; Unity logs an error and keeps the current scene.
                scenes[name]();
            }
        }

        static bool Alive(Behaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

        static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject o in objects.ToArray())
                if (o.activeInHierarchy)
                    foreach (Component c in o.components) if (c is MonoBehaviour && Alive((MonoBehaviour)c)) list.Add((MonoBehaviour)c);
            return list;
        }

        static void Triggers()
        {
            List<Collider> all = new List<Collider>();
            foreach (GameObject o in objects)
                if (o.activeInHierarchy) foreach (Component c in o.components) if (c is Collider) all.Add((Collider)c);
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (!(a.isTrigger || b.isTrigger) || !a.Overlaps(b)) continue;
                    Tuple<Collider, Collider> pair = Tuple.Create(a, b);
                    now.Add(pair);
                    if (touching.Contains(pair)) continue;
                    foreach (Component c in a.gameObject.components.ToArray()) Send(c, "OnTriggerEnter", b);
                    foreach (Component c in b.gameObject.components.ToArray()) Send(c, "OnTriggerEnter", a);
                }
            touching = now;
        }

        static void DestroyAll()
        {
            foreach (GameObject o in objects.ToArray()) if (o.transform.parent == null) DestroyNow(o);
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            touching.Clear();
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (!obj || go == null) return;
            bool active = go.activeInHierarchy;
            go.self = false;
            if (active) Activate(go, false);
            go.transform.SetParent(null);
            Bury(go);
        }

        static void Bury(GameObject go)
        {
            foreach (Component c in go.components)
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
            }
            go.destroyed = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children.ToArray()) Bury(child.gameObject);
        }

        // Messages for an object whose activeInHierarchy changed, and for its children that follow it.
        internal static void Activate(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null) continue;
                if (active) Wake(b);
                else if (b.awoken)
                {
                    if (b.enabled) Send(b, "OnDisable");
                    foreach (Coroutine r in coroutines) if (r.owner == b) r.done = true;
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.self) Activate(child.gameObject, active);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (b == null) return;
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static MethodInfo Find(Type type, string name, int args)
        {
            string key = type.FullName + "." + name + args;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (candidate.Name == name && candidate.GetParameters().Length == args) m = candidate;
            return methods[key] = m;
        }

        // Calls a message by name, private ones too, as Unity does; exceptions reach the caller.
        internal static void Send(Component target, string name, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), name, args.Length);
            if (m == null) return;
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)Engine.time; } }
    }
}
