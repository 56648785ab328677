// Stand-in for the Unity engine's player loop and its static services (Time, Input, Debug,
// PlayerPrefs, Application, Screen, SceneManager). It is not Unity: Host is the small surface that
// the example program drives, registering a builder per scene in build order, stepping frames,
// holding keys and delivering triggers and collisions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// One frame is 0.02 s of unscaled time, so FixedUpdate and Update run once a frame.
        /// </summary>
        public const float FrameTime = 0.02f;

        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due, repeat;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly SortedDictionary<string, object> prefs = new SortedDictionary<string, object>(StringComparer.Ordinal);
        static AsyncOperation loading;
        static int pendingLoad = -1;
        static bool building;

        public static int SceneIndex { get; private set; } = -1;

        public static string SceneName
        {
            get { return SceneIndex < 0 ? "" : scenes[SceneIndex].Key; }
        }

        /// <summary>
        /// Every PlayerPrefs key with its value, whose type tells int, float and string apart.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, object>> Prefs
        {
            get { return prefs; }
        }

        /// <summary>
        /// Adds a scene to the build list; the order of the calls gives the build indexes.
        /// </summary>
        public static void Register(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        /// <summary>
        /// Empties PlayerPrefs, held keys and the clock, as a fresh start of the game does.
        /// </summary>
        public static void Reset()
        {
            prefs.Clear();
            keys.Clear();
            Time.time = 0;
            Time.timeScale = 1f;
        }

        public static void Load(string name)
        {
            int index = IndexOf(name);
            if (index >= 0)
                Load(index);
        }

        /// <summary>
        /// Drops the scene's objects, builds the new scene and wakes its active objects.
        /// </summary>
        public static void Load(int index)
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                    c.destroyed = true;
            }
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            doomed.RemoveAll(d => d.Key is GameObject || d.Key is Component);
            pendingLoad = -1;
            loading = null;
            SceneIndex = index;
            Console.WriteLine("Scene loaded: " + scenes[index].Key);
            building = true;
            try
            {
                scenes[index].Value();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.Where(g => ReferenceEquals(g.transform.parent, null)).ToList())
                Wake(go);
        }

        internal static int IndexOf(string name)
        {
            int index = scenes.FindIndex(s => s.Key == name);
            if (index < 0)
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            return index;
        }

        /// <summary>
        /// A load asked for by a script takes effect at the end of the frame.
        /// </summary>
        internal static void RequestLoad(int index)
        {
            if (index >= 0)
                pendingLoad = index;
        }

        internal static AsyncOperation LoadAsync(int index)
        {
            loading = new AsyncOperation { scene = index };
            return loading;
        }

        public static void Run(float seconds)
        {
            for (int frames = (int)Math.Round(seconds / FrameTime); frames > 0; frames--)
                Step();
        }

        public static void Hold(KeyCode key, bool down)
        {
            if (down)
                keys.Add(key);
            else
                keys.Remove(key);
        }

        /// <summary>
        /// One frame: Start where due, FixedUpdate while time runs, Update, invokes, coroutines,
        /// then destroys and loads.
        /// </summary>
        public static void Step()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour script in Live())
                Tick(script, null);
            if (Time.timeScale > 0)
                foreach (MonoBehaviour script in Live())
                    Tick(script, "FixedUpdate");
            foreach (MonoBehaviour script in Live())
                Tick(script, "Update");
            foreach (Invocation invocation in invokes.ToList())
            {
                if (!invokes.Contains(invocation) || invocation.due > Time.time)
                    continue;
                if (invocation.repeat < 0)
                    invokes.Remove(invocation);
                else
                    invocation.due += invocation.repeat;
                if (!invocation.target.destroyed && !Call(invocation.target, invocation.method, new object[0], true))
                    Debug.LogError("Trying to Invoke method: " + invocation.target.GetType().Name + "." + invocation.method + " couldn't be called.");
            }
            foreach (KeyValuePair<MonoBehaviour, IEnumerator> c in coroutines.ToList())
                if (!coroutines.Contains(c) || c.Key.destroyed || !c.Key.gameObject.activeInHierarchy || !Guard(c.Value.MoveNext))
                    coroutines.Remove(c);
            foreach (KeyValuePair<Object, float> d in doomed.Where(d => d.Value <= Time.time).ToList())
            {
                doomed.Remove(d);
                Kill(d.Key);
            }
            if (loading != null)
            {
                if (loading.progress >= 0.9f)
                {
                    loading.progress = 1f;
                    loading.isDone = true;
                    pendingLoad = loading.scene;
                }
                else
                    loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
            }
            if (pendingLoad >= 0)
                Load(pendingLoad);
        }

        static List<MonoBehaviour> Live()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Tick(MonoBehaviour script, string message)
        {
            if (script.destroyed || !script.enabled || !script.gameObject.activeInHierarchy)
                return;
            if (!script.started)
            {
                script.started = true;
                Call(script, "Start", new object[0]);
            }
            if (message != null)
                Call(script, message, new object[0]);
        }

        internal static void Wake(GameObject go)
        {
            if (building || !go.activeInHierarchy)
                return;
            foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().Where(s => !s.awoken).ToList())
            {
                script.awoken = true;
                Call(script, "Awake", new object[0]);
            }
            foreach (Transform child in go.transform)
                Wake(child.gameObject);
        }

        /// <summary>
        /// An active object, or any object, by name or by the tail of its path ("Parent/Child").
        /// </summary>
        public static GameObject Find(string path, bool activeOnly = false)
        {
            string[] parts = path.Split('/');
            foreach (GameObject go in objects)
            {
                if (activeOnly && !go.activeInHierarchy)
                    continue;
                Transform t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && !ReferenceEquals(t, null) && t.name == parts[i])
                {
                    t = t.parent;
                    i--;
                }
                if (i < 0)
                    return go;
            }
            return null;
        }

        /// <summary>
        /// Other's collider enters the object's trigger: OnTriggerEnter, then OnTriggerStay.
        /// </summary>
        public static void Trigger(GameObject go, GameObject other)
        {
            if (!go.activeInHierarchy || !other.activeInHierarchy)
                return;
            Collider collider = other.GetComponent<Collider>();
            Deliver(go, "OnTriggerEnter", collider);
            Deliver(go, "OnTriggerStay", collider);
        }

        /// <summary>
        /// The object collides with other: OnCollisionEnter, then OnCollisionExit.
        /// </summary>
        public static void Collide(GameObject go, GameObject other)
        {
            if (!go.activeInHierarchy || !other.activeInHierarchy)
                return;
            Collision collision = new Collision(other);
            Deliver(go, "OnCollisionEnter", collision);
            Deliver(go, "OnCollisionExit", collision);
        }

        static void Deliver(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToList())
                Call(script, message, new[] { arg });
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { target = target, method = method, due = Time.time + time, repeat = repeat });
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (Guard(routine.MoveNext))
                coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine));
        }

        internal static void Destroy(Object obj, float t)
        {
            if (!ReferenceEquals(obj, null))
                doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void Kill(Object obj)
        {
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            obj.destroyed = true;
            if (go != null)
            {
                foreach (Transform child in go.transform)
                    Kill(child.gameObject);
                foreach (Component c in go.components)
                    c.destroyed = true;
                go.transform.parent = null;
                objects.Remove(go);
            }
            else if (component != null)
                component.gameObject.components.Remove(component);
        }

        /// <summary>
        /// Calls a script's method by name, whatever its access, with the arguments converted to
        /// its parameters; an Invoke takes only a method without parameters. An exception is
        /// printed and play goes on, as in the engine.
        /// </summary>
        internal static bool Call(MonoBehaviour script, string name, object[] args, bool noParameters = false)
        {
            Type type = script.GetType();
            string key = type.FullName + "." + name;
            if (!methods.TryGetValue(key, out MethodInfo[] found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name));
                methods[key] = found = list.ToArray();
            }
            foreach (MethodInfo method in found)
            {
                ParameterInfo[] ps = method.GetParameters();
                if (noParameters && ps.Length > 0)
                    continue;
                if (ps.Length > 0 && (args.Length > ps.Length || ps.Skip(args.Length).Any(p => !p.IsOptional)))
                    continue;
                object[] values = ps.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
                Guard(() => method.Invoke(script, values));
                return true;
            }
            return false;
        }

        static object Convert(object arg, Type type)
        {
            if (arg == null || type.IsInstanceOfType(arg) || !(arg is IConvertible))
                return arg;
            return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        }

        static bool Guard(Func<bool> step)
        {
            bool result = false;
            Guard(() => { result = step(); return null; });
            return result;
        }

        static void Guard(Func<object> action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Console.WriteLine(inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace);
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// In this stub, deltaTime is always 0.02 seconds times timeScale per Step, unlike Unity,
        /// where it follows the real duration of each frame.
        /// </summary>
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum KeyCode
    {
        /// <summary>
        /// This stub holds only two keys, unlike Unity's KeyCode, which names every key.
        /// </summary>
        UpArrow = 273,
        DownArrow = 274
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key)
        {
            return Host.keys.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    /// <summary>
    /// Kept in memory for the run. Int, float and string values are kept apart: a read of another
    /// type gives the default.
    /// </summary>
    public static class PlayerPrefs
    {
        static T Get<T>(string key, T defaultValue)
        {
            return Host.prefs.TryGetValue(key, out object value) && value is T typed ? typed : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Get(key, defaultValue);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Get(key, defaultValue);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            // In this stub, values live only in memory for the run, unlike Unity's PlayerPrefs,
            // which keep them between runs of the game.
            Host.prefs[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Host.prefs[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Host.prefs[key] = value;
        }

        public static bool HasKey(string key)
        {
            return Host.prefs.ContainsKey(key);
        }
    }

    public static class Application
    {
        public static bool isEditor
        {
            // Always false in this stub, unlike Unity, which gives true when the game runs inside
            // the editor.
            get { return false; }
        }

        public static int loadedLevel
        {
            get { return Host.SceneIndex; }
        }

        public static string loadedLevelName
        {
            get { return Host.SceneName; }
        }

        public static void LoadLevel(string name)
        {
            Host.RequestLoad(Host.IndexOf(name));
        }

        public static void LoadLevel(int index)
        {
            Host.RequestLoad(index);
        }

        public static void OpenURL(string url)
        {
            // This stub only prints the address, unlike Unity, which asks the system to open it.
            Console.WriteLine("URL opened: " + url);
        }
    }

    public static class Screen
    {
        public static int width
        {
            // The screen size is fixed at 1280 by 720 in this stub, unlike Unity, which reports
            // the real screen or window size.
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }
    }

    public class AsyncOperation
    {
        internal int scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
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
        public static Scene GetActiveScene()
        {
            return new Scene { name = Host.SceneName };
        }

        public static void LoadScene(string sceneName)
        {
            Host.RequestLoad(Host.IndexOf(sceneName));
        }

        /// <summary>
        /// Progress climbs over a few frames to 0.9, then the scene loads and isDone turns true.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            // In this stub, progress is fixed rather than following a real load: it reads 0.3, 0.6
            // and 0.9 after the first three Steps, and the fourth Step loads the scene and sets
            // isDone.
            return Host.LoadAsync(sceneBuildIndex);
        }
    }
}
