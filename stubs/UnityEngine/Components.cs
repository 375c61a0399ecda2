// Stand-in for the Unity engine: renderers, text, camera, plain 2D physics, animator, sound,
// application, resources, input and PlayerPrefs. Sprites are blank 1x1 placeholders.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        Material ownMaterial;

        public Material material { get { return ownMaterial ?? (ownMaterial = new Material()); } set { ownMaterial = value; } }

        /// <summary>A 1x1 placeholder sprite times the scale.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), 0));
            }
        }

        internal override Component Copy()
        {
            Renderer r = (Renderer)base.Copy();
            r.ownMaterial = new Material { color = material.color };
            return r;
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public sealed class Mesh
    {
        public Bounds bounds;
    }

    public sealed class MeshFilter : Component
    {
        public Mesh mesh = new Mesh();
    }

    public sealed class ParticleSystem : Component
    {
        public float startSize = 1f;
        public float startRotation;
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// Returns the first active object with a Camera, enabled or not and whatever its tag,
        /// unlike Unity, which needs an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && go.activeInHierarchy) return c;
                }
                return null;
            }
        }

        float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

        /// <summary>
        /// Ignores the camera's rotation and assumes an orthographic view, unlike Unity, which uses
        /// the camera's full transform and projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * HalfWidth, c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / HalfWidth + 1f) / 2f * Screen.width, ((p.y - c.y) / orthographicSize + 1f) / 2f * Screen.height, p.z - c.z);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        /// <summary>The box: a 1x1 shape times the scale.</summary>
        public Bounds bounds
        {
            // Rotation, offset and the collider's own size and shape are ignored, unlike Unity,
            // whose collider bounds follow the shape.
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), 0));
            }
        }
    }

    public sealed class BoxCollider2D : Collider2D { }

    public sealed class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        Vector2 force;

        public void AddForce(Vector2 f) { force += f; }

        /// <summary>
        /// No gravity or drag is applied and overlapping bodies are not pushed apart, unlike Unity,
        /// where a dynamic body falls under gravity by default.
        /// </summary>
        internal void Move()
        {
            // a force acts for one physics step of 0.02 s on a mass of 1
            velocity += force * 0.02f;
            force = Vector2.zero;
            transform.position += (Vector3)(velocity * Time.deltaTime);
        }
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>The collider under the point with the lowest z.</summary>
        public static Collider2D OverlapPoint(Vector2 point)
        {
            Collider2D best = null;
            foreach (Collider2D c in Engine.Active<Collider2D>())
                if (c.bounds.Contains(point) && (best == null || c.transform.position.z < best.transform.position.z)) best = c;
            return best;
        }

        internal static void Step()
        {
            foreach (Rigidbody2D rb in Engine.Active<Rigidbody2D>()) rb.Move();

            List<Collider2D> all = Engine.Active<Collider2D>();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || !a.bounds.Intersects(b.bounds)) continue;
                    var pair = (a, b);
                    now.Add(pair);
                    bool trigger = a.isTrigger || b.isTrigger;
                    // Any two overlapping colliders get messages, even with no Rigidbody2D on
                    // either, and collisions get no Stay or Exit, unlike Unity, which needs a
                    // Rigidbody2D and sends both.
                    if (!contacts.Contains(pair)) Notify(a, b, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger);
                    else if (trigger) Notify(a, b, "OnTriggerStay2D", true);
                }
            }
            foreach (var pair in contacts)
                if (!now.Contains(pair) && pair.Item1 && pair.Item2 && (pair.Item1.isTrigger || pair.Item2.isTrigger))
                    Notify(pair.Item1, pair.Item2, "OnTriggerExit2D", true);
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Notify(Collider2D a, Collider2D b, string message, bool trigger)
        {
            if (a && b) Engine.SendToObject(a.gameObject, message, trigger ? (object)b : new Collision2D { collider = b });
            if (a && b) Engine.SendToObject(b.gameObject, message, trigger ? (object)a : new Collision2D { collider = a });
        }
    }

    /// <summary>States are started by Play or by a bool of the same name; the host may give a state
    /// a list of methods that fire on the object, one every tenth of a second, as a clip's events do.</summary>
    public sealed class Animator : Behaviour
    {
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();

        public float speed = 1f;
        public Dictionary<string, string[]> events = new Dictionary<string, string[]>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        string state = "";
        string requested;
        float stateTime;
        int fired;

        public static int StringToHash(string name)
        {
            int hash = name.GetHashCode();
            names[hash] = name;
            return hash;
        }

        public void SetBool(int id, bool value) { bools[names[id]] = value; }
        public void Play(int id) { requested = names[id]; }
        public void Play(string name) { requested = name; }

        internal override Component Copy()
        {
            Animator a = (Animator)base.Copy();
            a.bools = new Dictionary<string, bool>();
            return a;
        }

        internal void Evaluate()
        {
            if (requested != null && requested != state) Begin(requested);
            requested = null;
            bool held;
            if (bools.TryGetValue(state, out held) && !held)
            {
                string next = "";
                foreach (var b in bools)
                    if (b.Value) { next = b.Key; break; }
                Begin(next);
            }
            else if (state == "")
            {
                foreach (var b in bools)
                    if (b.Value) { Begin(b.Key); break; }
            }
            stateTime += Time.deltaTime * speed;
            string[] list;
            if (!events.TryGetValue(state, out list)) return;
            string current = state;
            while (fired < list.Length && stateTime >= fired * 0.1f && state == current && this)
                Engine.SendToObject(gameObject, list[fired++], null);
        }

        void Begin(string name)
        {
            state = name;
            stateTime = 0f;
            fired = 0;
        }
    }

    public sealed class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public sealed class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }

        /// <summary>
        /// Only prints the clip name; position and volume are ignored and nothing plays, unlike
        /// Unity, which plays the clip through a temporary source.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            if (clip) Engine.Print("sound " + clip.name);
        }
    }

    public sealed class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        public static void LoadLevel(string name) { Engine.RequestScene(name, null); }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.RequestScene(name, op);
            return op;
        }

        /// <summary>
        /// Prints and keeps running, unlike a Unity player build, which closes.
        /// </summary>
        public static void Quit() { Engine.Print("quit"); }
        public static void OpenURL(string url) { Engine.Print("url " + url); }
    }

    public sealed class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>
        /// Without a type this looks only among registered prefabs, unlike Unity, which returns an
        /// asset of any type at the path.
        /// </summary>
        public static Object Load(string path) { return Load(path, typeof(GameObject)); }

        public static Object Load(string path, Type type)
        {
            if (type == typeof(TextAsset))
            {
                string file = Path.Combine(Engine.ResourcesFolder, path);
                if (!File.Exists(file)) file += ".txt";
                return File.Exists(file) ? new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } : null;
            }
            GameObject prefab;
            return Engine.prefabs.TryGetValue(path, out prefab) ? prefab : null;
        }
    }

    /// <summary>Kept in a file in the current folder, written on every change.</summary>
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int i = line.IndexOf('=');
                        if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1);
                    }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            List<string> lines = new List<string>();
            foreach (var v in Values) lines.Add(v.Key + "=" + v.Value);
            File.WriteAllLines(path, lines);
        }

        public static int GetInt(string key, int defaultValue) { string v; return Values.TryGetValue(key, out v) ? int.Parse(v) : defaultValue; }
        public static float GetFloat(string key, float defaultValue) { string v; return Values.TryGetValue(key, out v) ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }

        public static void DeleteAll()
        {
            values = new Dictionary<string, string>();
            File.Delete(path);
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public enum KeyCode { None, Escape = 27 }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Touches and keys are set by the host for the next frame.</summary>
    public static class Input
    {
        static readonly List<Touch> next = new List<Touch>();
        static readonly List<KeyCode> nextKeys = new List<KeyCode>();
        static Touch[] current = new Touch[0];
        static List<KeyCode> keysUp = new List<KeyCode>();

        public static Touch[] touches { get { return (Touch[])current.Clone(); } }
        public static int touchCount { get { return current.Length; } }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

        /// <summary>
        /// A touch lasts only for the next frame, so a held finger must be set again each frame,
        /// unlike Unity, where it stays until it ends.
        /// </summary>
        public static void SetTouch(Vector2 screenPosition, TouchPhase phase)
        {
            next.Add(new Touch { position = screenPosition, phase = phase });
        }

        public static void SetKeyUp(KeyCode key) { nextKeys.Add(key); }

        internal static void NextFrame()
        {
            current = next.ToArray();
            next.Clear();
            keysUp = new List<KeyCode>(nextKeys);
            nextKeys.Clear();
        }
    }
}
