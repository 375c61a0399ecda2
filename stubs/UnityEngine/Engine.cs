// Stand-in for the Unity engine: the frame loop, scenes, prefabs and messages that Unity runs,
// with the few hooks the host needs (register scenes and prefabs, load a scene, run a frame, print).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;
        public static TextWriter Out = Console.Out;
        public static readonly List<Exception> Errors = new List<Exception>();
        public static bool BuildingPrefabs;

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> awakeQueue = new List<Component>();
        static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        static bool loading;
        static string nextScene;
        static AsyncOperation nextOperation;

        public static string Scene { get; private set; }
        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

        public static void Print(string line) { Out.WriteLine(line); }
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void RegisterPrefab(string path, GameObject prefab) { prefabs[path] = prefab; }
        public static bool HasScene(string name) { return scenes.ContainsKey(name); }

        internal static void RequestScene(string name, AsyncOperation op)
        {
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
            nextScene = name;
            nextOperation = op;
        }

        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.ToArray()) go.Kill();
            objects.Clear();
            destroyQueue.Clear();
            startQueue.Clear();
            nextScene = null;
            Physics2D.contacts.Clear();
            // Resets timeScale on every scene load, unlike Unity, where it keeps its value across
            // scenes.
            Time.timeScale = 1f;
            Scene = name;
            Print("scene " + name);
            loading = true;
            scenes[name]();
            loading = false;
            Component[] queued = awakeQueue.ToArray();
            awakeQueue.Clear();
            foreach (Component c in queued) Awake(c);
        }

        internal static void Register(GameObject go)
        {
            if (!go.isAsset) objects.Add(go);
        }

        internal static void Added(Component c)
        {
            if (c.gameObject.isAsset) return;
            if (c is MonoBehaviour) startQueue.Add((MonoBehaviour)c);
            if (loading) awakeQueue.Add(c); else Awake(c);
        }

        internal static void Awake(Component c)
        {
            // Sends Awake even to scripts on inactive objects, unlike Unity, which waits until the
            // object is first active.
            if (c is MonoBehaviour && c) Send(c, "Awake");
        }

        /// <summary>
        /// Runs one 1/30 s step per call, with physics once per frame and no FixedUpdate or
        /// LateUpdate messages, unlike Unity's separate fixed physics step and later update pass.
        /// </summary>
        public static void Frame()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.NextFrame();
            // Start before the first Update, in the order the scripts were made
            foreach (MonoBehaviour b in startQueue.ToArray())
            {
                if (b && !(b.enabled && b.gameObject.activeInHierarchy)) continue;
                startQueue.Remove(b);
                if (!b) continue;
                b.started = true;
                Send(b, "Start");
            }
            Physics2D.Step();
            foreach (MonoBehaviour b in Active<MonoBehaviour>())
                if (b.started && b) Send(b, "Update");
            foreach (MonoBehaviour b in Active<MonoBehaviour>())
                if (b) b.RunTimers();
            foreach (Animator a in Active<Animator>()) a.Evaluate();
            foreach (var d in destroyQueue.ToArray())
            {
                if (d.time <= Time.time)
                {
                    destroyQueue.Remove(d);
                    Object.DestroyNow(d.obj);
                }
            }
            if (nextScene != null)
            {
                AsyncOperation op = nextOperation;
                // The new scene is built at once at the end of this frame and isDone turns true
                // afterwards, unlike Unity, which loads an async scene over several frames.
                LoadScene(nextScene);
                if (op != null) op.isDone = true;
            }
        }

        /// <summary>The components of type T, enabled where they can be, on the live, active objects.</summary>
        internal static List<T> Active<T>() where T : Component
        {
            List<T> list = new List<T>();
            foreach (GameObject go in objects.ToArray())
                if (go && go.activeInHierarchy)
                    foreach (T c in go.GetComponents<T>())
                        if (!(c is Behaviour) || (c as Behaviour).enabled) list.Add(c);
            return list;
        }

        internal static MethodInfo Method(Type type, string name, int args)
        {
            var key = (type, name, args);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == args)
                    {
                        found = m;
                        break;
                    }
                }
            }
            methods[key] = found;
            return found;
        }

        /// <summary>Calls a message method by name, as Unity does; returns what it returned.</summary>
        internal static object Send(Component c, string name, object arg = null)
        {
            MethodInfo m = arg != null ? Method(c.GetType(), name, 1) : null;
            if (m != null) return Call(m, c, new object[] { arg });
            m = Method(c.GetType(), name, 0);
            return m == null ? null : Call(m, c, new object[0]);
        }

        static object Call(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // as Unity does, an exception in a script is logged and the frame goes on
                Fail(target, m.Name, e.InnerException);
                return null;
            }
        }

        internal static void Fail(object target, string where, Exception e)
        {
            Errors.Add(e);
            Print("exception in " + target.GetType().Name + "." + where + ": " + e);
        }

        internal static void SendToObject(GameObject go, string name, object arg)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && c) Send(c, name, arg);
        }

        internal static string ResourcesFolder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }
    }
}
