// Stand-in for the Unity engine's object model (UnityEngine): objects, components, the
// lifecycle (Awake, Start, FixedUpdate, Update, LateUpdate), SendMessage, Instantiate/Destroy,
// coroutines and the Transform hierarchy. Nothing is drawn and no physics is simulated; the
// host surface at the end (Engine) lets a console host or a test build a scene and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o)
        {
            return (object)o != null && !o.destroyed;
        }

        /// <summary>Only prefabs from Resources.Load can be instantiated: their builder makes a fresh copy.</summary>
        public static Object Instantiate(Object original)
        {
            return Engine.Build(((Prefab)original).build);
        }

        /// <summary>Destroyed at the end of the frame, as in the engine.</summary>
        public static void Destroy(Object o)
        {
            Engine.toDestroy.Add(o);
        }
    }

    internal class Prefab : Object
    {
        internal Func<GameObject> build;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        public Transform transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        internal bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && !Engine.loading)
            {
                b.Wake();
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed) return t;
            }
            return default(T);
        }

        /// <summary>Calls the method of that name, private ones included, on every component.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                {
                    MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length <= 1);
                    if (m == null) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    object arg = value;
                    if (ps.Length == 1 && arg == null && ps[0].ParameterType.IsValueType)
                    {
                        arg = Activator.CreateInstance(ps[0].ParameterType);
                    }
                    Engine.Invoke(m, c, ps.Length == 0 ? null : new[] { arg });
                    break;
                }
            }
        }

        public void SetActiveRecursively(bool state)
        {
            activeSelf = state;
            foreach (Transform child in transform.children)
            {
                child.gameObject.SetActiveRecursively(state);
            }
        }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
    }

    public class MonoBehaviour : Component
    {
        bool awoken;
        internal bool started;

        internal void Wake()
        {
            if (awoken || !gameObject.activeInHierarchy) return;
            awoken = true;
            Engine.Call(this, "Awake");
        }

        /// <summary>Runs to the first yield at once, then on in the frames to come.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Routine r = new Engine.Routine { owner = this, steps = routine };
            if (r.Step()) Engine.coroutines.Add(r);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Translation-only hierarchy: world position = parent's world position + local.</summary>
    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation;

        /// <summary>Setting the parent keeps the world position, as in the engine.</summary>
        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 world = position;
                if (_parent != null) _parent.children.Remove(this);
                _parent = value;
                if (value != null) value.children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        float angle
        {
            get { return (localRotation.eulerAngles.z + (_parent == null ? 0 : _parent.angle)) * (float)Math.PI / 180; }
        }

        public Vector3 right { get { return new Vector3((float)Math.Cos(angle), (float)Math.Sin(angle), 0); } }
        public Vector3 up { get { return new Vector3(-(float)Math.Sin(angle), (float)Math.Cos(angle), 0); } }
    }

    /// <summary>
    /// The host surface: reset the world, register prefabs, build a scene, run frames, press keys
    /// and name the PlayerPrefs file. Used by the console host and the tests only.
    /// </summary>
    public static class Engine
    {
        internal class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator steps;
            internal float wait;

            internal bool Step()
            {
                if (!steps.MoveNext()) return false;
                wait = steps.Current is WaitForSeconds w ? w.seconds : 0;
                return true;
            }
        }

        internal const float frameTime = 0.02f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> toDestroy = new List<Object>();
        internal static List<Routine> coroutines = new List<Routine>();
        internal static Dictionary<string, Prefab> prefabs = new Dictionary<string, Prefab>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
        internal static bool loading;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Set by Application.Quit; the host ends its loop.</summary>
        public static bool quit;

        /// <summary>An empty world, time scale 1, empty in-memory PlayerPrefs, no prefabs.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects.ToArray()) Remove(o);
            objects.Clear();
            toDestroy.Clear();
            coroutines.Clear();
            prefabs.Clear();
            keysNext.Clear();
            keysDown.Clear();
            quit = false;
            Time.timeScale = 1;
            Random.rng = new System.Random(1);
            PlayerPrefs.Open(null);
            AudioController.Clear();
        }

        public static void Prefab(string path, Func<GameObject> build)
        {
            prefabs[path] = new Prefab { name = path, build = build };
        }

        /// <summary>Runs a builder like a scene load: Awake comes once the fields are wired.</summary>
        public static GameObject Build(Func<GameObject> build)
        {
            bool was = loading;
            loading = true;
            GameObject root;
            try { root = build(); }
            finally { loading = was; }
            if (!loading)
            {
                foreach (MonoBehaviour b in objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>()))
                {
                    b.Wake();
                }
            }
            return root;
        }

        /// <summary>The PlayerPrefs file that keeps them across starts.</summary>
        public static void PrefsFile(string path)
        {
            PlayerPrefs.Open(path);
        }

        /// <summary>The key is down during the next frame.</summary>
        public static void Press(KeyCode key)
        {
            keysNext.Add(key);
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 0.0001f; t += frameTime)
            {
                Frame();
            }
        }

        /// <summary>One 0.02 s frame: Start for new scripts, FixedUpdate, Update, coroutines, LateUpdate, then destroys.</summary>
        public static void Frame()
        {
            keysDown = keysNext;
            keysNext = new HashSet<KeyCode>();
            MonoBehaviour[] all;
            // Scripts that a Start creates start in the same frame, before any Update.
            do
            {
                all = objects.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
                foreach (MonoBehaviour b in all) b.Wake();
                all = all.Where(b => !b.started).ToArray();
                foreach (MonoBehaviour b in all)
                {
                    b.started = true;
                    if (Live(b)) Call(b, "Start");
                }
            } while (all.Length > 0);
            all = objects.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
            foreach (string step in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour b in all)
                {
                    if (Live(b)) Call(b, step);
                }
            }
            foreach (Routine r in coroutines.ToArray())
            {
                r.wait -= Time.deltaTime;
                if (r.wait > 0 || !Live(r.owner)) continue;
                if (!r.Step()) coroutines.Remove(r);
            }
            foreach (MonoBehaviour b in all)
            {
                if (Live(b)) Call(b, "LateUpdate");
            }
            foreach (Object o in toDestroy.ToArray())
            {
                Remove(o);
            }
            toDestroy.Clear();
        }

        /// <summary>Scripts of an object that is to be destroyed get no more calls.</summary>
        static bool Live(MonoBehaviour b)
        {
            for (Transform t = b.transform; t != null; t = t.parent)
            {
                if (toDestroy.Contains(t.gameObject)) return false;
            }
            return b && b.gameObject.activeInHierarchy;
        }

        static void Remove(Object o)
        {
            o.destroyed = true;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToArray()) Remove(child.gameObject);
                foreach (Component c in g.components) c.destroyed = true;
                g.transform.parent?.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
            }
        }

        /// <summary>Calls a lifecycle message: an instance method with no parameters.</summary>
        internal static void Call(MonoBehaviour b, string message)
        {
            Type type = b.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[(type, message)] = m;
            }
            if (m != null) Invoke(m, b, null);
        }

        internal static void Invoke(MethodInfo m, object target, object[] args)
        {
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // As in the engine, a script's exception is logged and the frame goes on.
                Console.Error.WriteLine(e.InnerException.GetType().Name + " in " + m.DeclaringType.Name + "." + m.Name + ": " + e.InnerException.Message);
            }
        }

        /// <summary>The active objects, oldest first.</summary>
        public static IEnumerable<GameObject> Objects()
        {
            return objects.Where(o => o.activeInHierarchy);
        }

        internal static IEnumerable<T> All<T>()
        {
            return objects.ToArray().SelectMany(o => o.components.OfType<T>());
        }
    }
}
