// Stand-in for the Unity engine (UnityEngine), which can't be had here: plain values, objects and
// components with a frame loop (Host) that runs the scripts. No physics, rendering, audio or assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 Scale(Vector2 a, Vector2 b) => new Vector2(a.x * b.x, a.y * b.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
        public override string ToString() => $"({x}, {y}, {z})";
    }

    /// <summary>Only Euler angles, as far as Transform.Rotate and Instantiate need.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>
        /// Values live only in this dictionary and are lost when the process ends; Unity's
        /// PlayerPrefs keeps them on disk between runs.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Resources
    {
        /// <summary>
        /// This never gives null: it makes a new empty object named after the path. Unity loads the
        /// asset stored there, or returns null when the path holds none.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new() => new T { name = path };
    }

    /// <summary>Both clocks are advanced by Host.Frame, not by the wall clock.</summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    /// <summary>The host's part sets the pointer.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseDown;
        public static bool GetMouseButton(int button) => button == 0 && mouseDown;
    }

    public class SerializeField : Attribute { }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : (object)a == b;
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);
        /// <summary>
        /// The original must be a GameObject; a component passed here throws. Unity clones the
        /// component's whole object and returns the copy of that component.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            Transform t = (original as GameObject).transform;
            return Instantiate(original, t.position, t.rotation, parent);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
            => (T)(Object)Host.Clone(original as GameObject, position, rotation, parent);

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Host.pending.Add(obj);

        public static void DestroyImmediate(Object obj)
        {
            if (obj.destroyed)
                return;
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToArray())
                    DestroyImmediate(child.gameObject);
                g.transform.parent = null;
                Host.scene.Remove(g);
                foreach (Component c in g.components)
                    c.destroyed = true;
            }
            else if (obj is Component component)
                component.gameObject.components.Remove(component);
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object
            => Host.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>A RectTransform among the types becomes the object's transform.</summary>
        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (Type t in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                AddComponent(t);
            Host.scene.Add(this);
        }

        /// <summary>
        /// This only sets the flag; Unity also calls OnEnable or OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        /// <summary>
        /// Awake waits here for the next Host.Frame, whereas Unity calls Awake at once when a
        /// script is added to an active object.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        /// <summary>Calls the named method on every MonoBehaviour, as Unity does for messages and triggers.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray())
                m.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// Inactive children are searched here too; Unity's default call skips inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T c = GetComponent<T>();
            foreach (Transform child in transform.children)
                if (c == null)
                    c = child.GetComponentInChildren<T>();
            return c;
        }

        public T GetComponentInParent<T>()
        {
            T c = GetComponent<T>();
            return c != null || transform.parent == null ? c : transform.parent.GetComponentInParent<T>();
        }

        /// <summary>Invokes a method by name, private or inherited, with the argument where it takes one.</summary>
        internal object Call(string methodName, object value = null)
        {
            for (Type t = GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(methodName, Host.Declared);
                if (m != null)
                    return m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            return null;
        }
    }

    /// <summary>Positions are world positions; a parent does not carry its children.</summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation;
        internal List<Transform> children = new List<Transform>();
        private Transform mParent;
        public Transform parent
        {
            get => mParent;
            set { mParent?.children.Remove(this); mParent = value; value?.children.Add(this); }
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void Rotate(Vector3 axis, float angle) => rotation.eulerAngles += axis * angle;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs the routine at once up to its first yield; the frame loop steps the rest.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this };
            c.stack.Push(routine);
            if (c.Step())
                Host.coroutines.Add(c);
            return c;
        }

        public Coroutine StartCoroutine(string methodName, object value = null) => StartCoroutine((IEnumerator)Call(methodName, value));
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private float until;
        private int frame = -1;

        /// <summary>One step a frame: null waits a frame, WaitForSeconds waits its time, an IEnumerator runs nested. False once done.</summary>
        internal bool Step()
        {
            if (frame == Host.frameCount || Time.realtimeSinceStartup < until)
                return true;
            frame = Host.frameCount;
            while (stack.Count > 0)
            {
                IEnumerator e = stack.Peek();
                if (!e.MoveNext())
                    stack.Pop();
                else if (e.Current is IEnumerator nested)
                    stack.Push(nested);
                else
                {
                    // WaitForEndOfFrame, an AsyncOperation or a Coroutine just waits one frame
                    // here, where Unity waits for the end of the frame, the load or that
                    // coroutine.
                    until = e.Current is WaitForSeconds w ? Time.realtimeSinceStartup + w.seconds : 0;
                    return true;
                }
            }
            return false;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Material : Object { }
    public class RuntimeAnimatorController : Object { }
    public class TextAsset : Object
    {
        public string text;
        public TextAsset(string text) { this.text = text; }
    }

    public class Renderer : Component
    {
        public Material material;
        public string sortingLayerName;
    }

    public class SpriteRenderer : Renderer
    {
        public bool flipX;
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] points = new Vector3[0];
        public int numPositions { get => points.Length; set => Array.Resize(ref points, value); }
        public void SetPosition(int index, Vector3 position) => points[index] = position;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Any active camera qualifies here; Unity returns the first enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectOfType<Camera>();

        /// <summary>A fixed orthographic view: a 1280x720 screen at 100 pixels a unit, centred on the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3((p.x - 640) / 100f, (p.y - 360) / 100f, p.z);
    }

    /// <summary>Keeps what was set readable: integers, the last trigger, the played state.</summary>
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public Dictionary<string, int> integers = new Dictionary<string, int>();
        public string trigger;
        public string state;
        public float normalizedTime;
        public void SetInteger(string name, int value) => integers[name] = value;
        public void SetTrigger(string name) => trigger = name;
        /// <summary>
        /// A call without normalizedTime records 0 here, while Unity's default is negative
        /// infinity, which means no jump in time.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            state = stateName;
            this.normalizedTime = normalizedTime;
        }
        public void Rebind()
        {
            integers.Clear();
            trigger = state = null;
        }
    }

    public class Collider2D : Behaviour { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    /// <summary>The frame loop and the host's helpers: what Unity itself does around the scripts.</summary>
    public static class Host
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<Object> pending = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static int frameCount;
        /// <summary>Every instance member one type declares, private ones included.</summary>
        internal const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static IEnumerable<MonoBehaviour> Live()
            => scene.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>().Where(m => m.enabled && !m.destroyed);

        /// <summary>Runs count frames of dt seconds each.</summary>
        public static void Frame(float dt, int count = 1)
        {
            for (int n = 0; n < count; n++)
            {
                frameCount++;
                Time.deltaTime = dt;
                Time.realtimeSinceStartup += dt;
                // Only enabled scripts get Awake here; Unity calls Awake on a disabled script too,
                // as long as its object is active.
                foreach (MonoBehaviour m in Live().Where(m => !m.awoken))
                {
                    m.awoken = true;
                    m.Call("Awake");
                }
                foreach (MonoBehaviour m in Live().Where(m => !m.started))
                {
                    m.started = true;
                    m.Call("Start");
                }
                // FixedUpdate runs exactly once a frame here, whatever dt is, while Unity runs it
                // on its own fixed step, 0.02 seconds by default, zero or more times a frame.
                foreach (MonoBehaviour m in Live())
                    m.Call("FixedUpdate");
                foreach (MonoBehaviour m in Live())
                    m.Call("Update");
                foreach (AsyncOperation load in loads.ToArray())
                    load.Step();
                loads.RemoveAll(l => l.isDone);
                foreach (Coroutine c in coroutines.ToArray())
                    if (c.owner.destroyed || c.owner.gameObject.activeInHierarchy && !c.Step())
                        coroutines.Remove(c);
                DOTween.Step(dt);
                foreach (Object o in pending.ToArray())
                    Object.DestroyImmediate(o);
                pending.Clear();
            }
        }

        /// <summary>Clears the scene, time, input, PlayerPrefs, tweens and the active scene.</summary>
        public static void Reset()
        {
            foreach (GameObject g in scene.ToArray())
                Object.DestroyImmediate(g);
            pending.Clear();
            coroutines.Clear();
            loads.Clear();
            DOTween.Clear();
            frameCount = 0;
            Time.deltaTime = Time.realtimeSinceStartup = 0;
            Input.mousePosition = Vector3.zero;
            Input.mouseDown = false;
            PlayerPrefs.ints.Clear();
            SceneManagement.SceneManager.active = 0;
            SceneManagement.SceneManager.sceneCountInBuildSettings = 0;
        }

        /// <summary>Takes an object and its children out of the scene: a prefab to instantiate.</summary>
        public static GameObject Prefab(GameObject g)
        {
            scene.Remove(g);
            foreach (Transform child in g.transform.children)
                Prefab(child.gameObject);
            return g;
        }

        /// <summary>Sets a field by name, private or inherited, as a scene file would.</summary>
        public static void Set(object target, string field, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, Host.Declared);
                if (f != null)
                {
                    f.SetValue(target, value);
                    return;
                }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        /// <summary>A scene copy: each component's fields copied, children cloned under it.</summary>
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            // Unlike Unity's Instantiate, the copy keeps the original name with no "(Clone)"
            // suffix. Fields are copied as they stand, so a reference into the original hierarchy
            // still points there instead of to the matching copy.
            var g = new GameObject(original.name, original.transform.GetType());
            g.SetActive(original.activeSelf);
            g.transform.position = position;
            g.transform.rotation = rotation;
            g.transform.localScale = original.transform.localScale;
            g.transform.parent = parent;
            if (original.transform is RectTransform rect)
                ((RectTransform)g.transform).sizeDelta = rect.sizeDelta;
            foreach (Component c in original.components.Skip(1))
            {
                Component copy = g.AddComponent(c.GetType());
                for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(Host.Declared))
                        f.SetValue(copy, f.GetValue(c));
            }
            foreach (Transform child in original.transform.children)
                Clone(child.gameObject, child.position, child.rotation, g.transform);
            return g;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Scrollbar : Behaviour
    {
        private float mValue;
        public float value { get => mValue; set => mValue = Math.Clamp(value, 0f, 1f); }
    }
}
