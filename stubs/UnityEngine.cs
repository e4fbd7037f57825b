// Stand-in for the Unity engine (UnityEngine): a plain replacement, not the engine. It holds only what
// the scripts in src/ call, and a frame loop that the host (example/) drives: Engine.BuildScene makes
// a scene's objects by name, Engine.Step runs one frame (Start calls, tweens, coroutines, Invokes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        // As in Unity, a destroyed object converts to false and compares equal to null.
        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object b && this == b; }
        public override int GetHashCode() { return base.GetHashCode(); }

        internal Object Clone() { return (Object)MemberwiseClone(); }
        /// <summary>
        /// Only a GameObject can be copied here; a component argument makes the cast null and
        /// throws, while Unity copies the component's whole object. The copy also never gets Awake
        /// or OnEnable, because its scripts keep the original's awake flag, whereas Unity runs them
        /// on an active clone.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object { return (T)(Object)(original as GameObject).Copy(null); }
        /// <summary>
        /// This destroys at once and accepts only a GameObject, so a component argument throws.
        /// Unity destroys at the end of the frame and can remove a single component.
        /// </summary>
        public static void Destroy(Object obj) { (obj as GameObject).DestroyNow(); }
        public static Object FindObjectOfType(Type type)
        {
            return Engine.roots.SelectMany(g => g.Tree()).Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.roots.Add(this);
        }

        /// <summary>
        /// Unity runs Awake and OnEnable as soon as a script is added to an active object. Here
        /// they run only when Engine.Enable reaches the object, at a scene load or on
        /// SetActive(true).
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>
        /// Turning an object off calls no OnDisable here, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy && !Engine.building)
            {
                Engine.Enable(this);
            }
        }

        // A path from a root, as "UI Root/Shop/Panel".
        public static GameObject Find(string path)
        {
            // Unity's Find returns only active objects and matches a plain name anywhere in the
            // scene. This walks the path from a root by exact child names and ignores whether
            // objects are active, so "Panel" alone finds only a root named Panel.
            string[] names = path.Split('/');
            Transform t = Engine.roots.FirstOrDefault(g => g.name == names[0])?.transform;
            foreach (string n in names.Skip(1))
            {
                t = t?.FindChild(n);
            }
            return t?.gameObject;
        }

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name + "(Clone)") { active = active };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components.Where(c => !(c is Transform)))
            {
                Component k = (Component)c.Clone();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }

        internal void DestroyNow()
        {
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.DestroyNow();
            }
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().Where(m => m.awake))
            {
                Engine.Call(m, "OnDestroy");
            }
            transform.parent = null;
            Engine.roots.Remove(this);
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent) _parent.children.Remove(this); else Engine.roots.Remove(gameObject);
                _parent = value;
                if (value) value.children.Add(this); else Engine.roots.Add(gameObject);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }
    }

    public class MonoBehaviour : Component
    {
        internal bool awake;

        public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }

        public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Engine.time + time)); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public class SerializeField : Attribute { }

    public static class Application
    {
        /// <summary>
        /// This is a fixed value here, whereas Unity gives the identifier of the build.
        /// </summary>
        public static string identifier = "com.example.pettown";
        public static void OpenURL(string url) { Console.WriteLine("open URL: " + url); }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) ? (int)v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) ? (float)v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) ? (string)v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public class AsyncOperation
    {
        internal string scene;
        readonly int started = Engine.frame;
        public bool allowSceneActivation;
        // The scene loads on a tenth a frame, so only while frames pass, and holds at 0.9 until
        // activation is allowed.
        public float progress { get { return Math.Min(0.9f, (Engine.frame - started) * 0.1f); } }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public void Play() { PlayOneShot(clip); }
        public void PlayOneShot(AudioClip sound) { Console.WriteLine("sound: " + sound.name + " at volume " + volume); }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { parameters[name] = value; }
        /// <summary>
        /// A trigger stays set here until it is changed, whereas Unity resets it when a transition
        /// uses it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out bool v) && v; }
    }

    // The host's side of the engine: scenes are built by name, frames run when the host asks.
    public static class Engine
    {
        public const float deltaTime = 0.02f;
        public static float time;
        public static string activeScene;
        public static Action<string> BuildScene;
        public static IReadOnlyList<GameObject> Roots { get { return roots; } }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static bool building;
        internal static string pendingScene;
        internal static AsyncOperation pendingLoad;
        internal static int frame;
        static readonly List<MonoBehaviour> starts = new List<MonoBehaviour>();
        static readonly List<(MonoBehaviour owner, IEnumerator body, float until)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        static readonly List<Func<bool>> tweens = new List<Func<bool>>();

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / deltaTime); i > 0; i--) Step();
        }

        public static void Step()
        {
            if (pendingLoad != null && pendingLoad.allowSceneActivation)
            {
                pendingScene = pendingLoad.scene;
                pendingLoad = null;
            }
            if (pendingScene != null) Load();
            time = ++frame * deltaTime;
            foreach (MonoBehaviour m in starts.ToList())
            {
                starts.Remove(m);
                if (m) Call(m, "Start");
            }
            tweens.RemoveAll(t => !t());
            foreach (var r in routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (time + 0.001f >= r.until)
                {
                    routines.Remove(r);
                    Resume(r.owner, r.body);
                }
            }
            foreach (var i in invokes.ToList().Where(i => time + 0.001f >= i.at))
            {
                invokes.Remove(i);
                if (i.owner) Call(i.owner, i.method);
            }
        }

        static void Load()
        {
            string scene = pendingScene;
            pendingScene = null;
            roots.ToList().ForEach(g => g.DestroyNow());
            starts.Clear();
            routines.Clear();
            invokes.Clear();
            tweens.Clear();
            activeScene = scene;
            building = true;
            BuildScene(scene);
            building = false;
            roots.ToList().ForEach(Enable);
            Console.WriteLine("scene loaded: " + scene);
        }

        // Awake and OnEnable for what has just become active, and Start before the next frame.
        internal static void Enable(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (!m.awake)
                {
                    m.awake = true;
                    Call(m, "Awake");
                    starts.Add(m);
                }
                Call(m, "OnEnable");
            }
            g.transform.children.ToList().ForEach(c => Enable(c.gameObject));
        }

        internal static void Call(MonoBehaviour m, string method)
        {
            m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(m, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        // Runs a coroutine up to its next yield, as StartCoroutine does.
        internal static void Resume(MonoBehaviour owner, IEnumerator body)
        {
            if (body.MoveNext())
            {
                routines.Add((owner, body, body.Current is WaitForSeconds w ? time + w.seconds : time));
            }
        }

        // Moves a tween on each frame: apply gets the part of its time that has passed, up to 1.
        internal static void Animate(Object target, float seconds, Action<float> apply)
        {
            float passed = 0;
            tweens.Add(() =>
            {
                if (!target) return false;
                passed += deltaTime;
                apply(Math.Min(1, passed / seconds));
                return passed < seconds;
            });
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            // allowSceneActivation starts false here, so the load waits until the caller sets it
            // to true. In Unity it starts true.
            return Engine.pendingLoad = new AsyncOperation { scene = sceneName };
        }

        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
    }
}
