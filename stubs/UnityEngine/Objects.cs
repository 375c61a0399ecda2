// Stand-in for the Unity engine: Object, GameObject, Component, MonoBehaviour and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name; }

        public static Object Instantiate(Object original)
        {
            GameObject go = original as GameObject;
            // Components and other objects are refused, unlike Unity, which also clones a
            // component's whole object and returns the matching copy.
            if (go == null) throw new ArgumentException("Instantiate takes a GameObject here");
            return go.Clone(null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject go = original as GameObject;
            if (go == null) throw new ArgumentException("Instantiate takes a GameObject here");
            return go.Clone(new Pose { position = position, rotation = rotation });
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (obj) Engine.destroyQueue.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            // No OnDisable or OnDestroy message is sent here or by Kill, unlike Unity, which sends
            // them to the scripts before they go.
            if (!obj) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                go.Kill();
                return;
            }
            Component c = (Component)obj;
            c.destroyed = true;
            if (c.gameObject != null) c.gameObject.components.Remove(c);
        }
    }

    internal struct Pose
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool isAsset;
        bool active = true;

        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            isAsset = Engine.BuildingPrefabs;
            transform = new Transform();
            Attach(transform);
            Engine.Register(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        /// <summary>
        /// Only flips the flag: no OnEnable or OnDisable is sent, unlike Unity, which sends them to
        /// the object's scripts and to its children's.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Create(type);
            Attach(c);
            Engine.Added(c);
            return c;
        }

        static object Create(Type type)
        {
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (c is T && c) return c as T;
            return null;
        }

        public T[] GetComponents<T>() where T : class
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (c is T && c) list.Add(c as T);
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            List<T> list = new List<T>();
            Collect(list);
            return list.ToArray();
        }

        void Collect<T>(List<T> list) where T : class
        {
            if (!activeInHierarchy && !isAsset) return;
            list.AddRange(GetComponents<T>());
            foreach (Transform child in transform.children) child.gameObject.Collect(list);
        }

        public T GetComponentInChildren<T>() where T : class
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>
        /// Matches the exact name only; a name containing a slash is not read as a path, unlike
        /// Unity, which walks the hierarchy for it.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects)
                if (go && go.activeInHierarchy && go.name == name) return go;
            return null;
        }

        internal void Kill()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Kill();
            destroyed = true;
            foreach (Component c in components) c.destroyed = true;
            if (transform.parent != null) transform.parent.children.Remove(transform);
            Engine.objects.Remove(this);
        }

        /// <summary>Instantiate: clones this hierarchy, points references inside it at the clone, then wakes the clone.</summary>
        internal GameObject Clone(Pose? pose)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(map, null);
            copy.name = name + "(Clone)";
            if (pose.HasValue)
            {
                copy.transform.localPosition = pose.Value.position;
                copy.transform.localRotation = pose.Value.rotation;
            }
            foreach (var pair in map)
            {
                Component source = pair.Key as Component;
                if (!(source is MonoBehaviour)) continue;
                CopyFields(source, (Component)pair.Value, map);
            }
            List<Component> added = new List<Component>();
            foreach (Object o in map.Values)
                if (o is Component && !(o is Transform)) added.Add((Component)o);
            foreach (Component c in added) Engine.Added(c);
            return copy;
        }

        GameObject CloneTree(Dictionary<Object, Object> map, Transform parent)
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.layer = layer;
            copy.active = active;
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            if (parent != null)
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
            }
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                Component cc = c is MonoBehaviour ? (Component)Create(c.GetType()) : c.Copy();
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in transform.children) child.gameObject.CloneTree(map, copy.transform);
            return copy;
        }

        static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            // Copies every public instance field and no private one, sharing references to
            // non-Unity objects such as dictionaries, unlike Unity, which copies serialized
            // fields, private SerializeField ones included, and skips types it cannot serialize.
            foreach (FieldInfo f in source.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                f.SetValue(target, Remap(f.GetValue(source), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (o != null)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
        public Camera camera { get { return gameObject.camera; } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
        public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }

        /// <summary>Copy of an engine component for Instantiate.</summary>
        internal virtual Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        bool disabled;

        public bool enabled { get { return !disabled; } set { disabled = !value; } }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        List<Invocation> invokes;
        List<Routine> routines;

        class Invocation
        {
            public string method;
            public float time;
            public float repeat;
        }

        class Routine
        {
            public IEnumerator body;
            public float wakeTime;
        }

        List<Invocation> Invokes { get { return invokes ?? (invokes = new List<Invocation>()); } }
        List<Routine> Routines { get { return routines ?? (routines = new List<Routine>()); } }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Invokes.Add(new Invocation { method = methodName, time = Time.time + time, repeat = repeatRate });
        }

        public void CancelInvoke() { Invokes.Clear(); }
        public void CancelInvoke(string methodName) { Invokes.RemoveAll(i => i.method == methodName); }
        public bool IsInvoking(string methodName) { return Invokes.Exists(i => i.method == methodName); }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Engine.Send(this, methodName));
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Routine r = new Routine { body = routine };
            if (Step(r)) Routines.Add(r);
            return new Coroutine();
        }

        static bool Step(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            // Only a yielded WaitForSeconds delays the routine; a yielded Coroutine or IEnumerator
            // is neither run nor waited for, unlike Unity, which runs an IEnumerator as a nested
            // coroutine and waits for either to finish.
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.wakeTime = wait != null ? Time.time + wait.seconds : Time.time;
            return true;
        }

        /// <summary>
        /// Engine.Frame calls this only for enabled scripts on active objects, so disabling a
        /// script pauses its coroutines and deactivating the object pauses them until it is active
        /// again, unlike Unity, where disabling leaves coroutines running and deactivating stops
        /// them.
        /// </summary>
        internal void RunTimers()
        {
            foreach (Invocation i in Invokes.ToArray())
            {
                if (!this) return;
                if (i.time > Time.time || !Invokes.Contains(i)) continue;
                if (i.repeat > 0f) i.time += i.repeat; else Invokes.Remove(i);
                Engine.Send(this, i.method);
            }
            foreach (Routine r in Routines.ToArray())
            {
                if (!this) return;
                if (r.wakeTime > Time.time && r.body.Current != null) continue;
                try
                {
                    if (!Step(r)) Routines.Remove(r);
                }
                catch (Exception e)
                {
                    Routines.Remove(r);
                    Engine.Fail(this, "coroutine", e);
                }
            }
        }
    }

    public sealed class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 pos = position;
                Quaternion rot = rotation;
                Vector3 scale = lossyScale;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = pos;
                rotation = rot;
                Vector3 ps = value != null ? value.lossyScale : Vector3.one;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parentTransform == null ? p : parentTransform.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
            p = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(Div(p.x, localScale.x), Div(p.y, localScale.y), Div(p.z, localScale.z));
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Transform FindChild(string name)
        {
            foreach (Transform child in children)
                if (child.name == name) return child;
            return null;
        }

        public void Translate(Vector3 translation) { position += rotation * translation; }
        public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }
}
