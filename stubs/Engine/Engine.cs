// Stand-in for the Unity engine's player loop and scene loading, driven by the host and the tests (the Engine class is the stand-in's own).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances by exactly this much scaled time, whatever the wall clock does,
        /// whereas Unity's deltaTime follows the real length of each frame.
        /// </summary>
        public const float FrameTime = 1f / 30f;
        public static bool QuitRequested;

        internal class Pending
        {
            public MonoBehaviour target;
            public string method;
            public double at;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static int frameCount;
        internal static double time;
        internal static Action pendingLoad;
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly Dictionary<int, KeyValuePair<string, Action>> _scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        static bool _building;

        public static void RegisterScene(int buildIndex, string name, Action build)
        {
            _scenes[buildIndex] = new KeyValuePair<string, Action>(name, build);
        }

        public static void LoadScene(int buildIndex)
        {
            if (_scenes.ContainsKey(buildIndex)) Load(buildIndex);
            else Debug.LogError("Scene " + buildIndex + " couldn't be loaded: it is not in the build list");
        }

        public static void LoadScene(string name)
        {
            foreach (var scene in _scenes)
                if (scene.Value.Key == name) { Load(scene.Key); return; }
            Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not in the build list");
        }

        // The old scene goes (objects kept by DontDestroyOnLoad stay), the new one is built, then every new object awakes.
        static void Load(int index)
        {
            foreach (GameObject g in Roots()) if (!g.keep) g.DestroyNow();
            Application.loadedLevel = index;
            Application.loadedLevelName = _scenes[index].Key;
            Time.timeSinceLevelLoad = 0;
            _building = true;
            try { _scenes[index].Value(); }
            finally { _building = false; }
            foreach (GameObject g in Roots()) Awaken(g);
        }

        static GameObject[] Roots() { return objects.Where(g => g.transform.parent == null).ToArray(); }

        internal static void Awaken(GameObject g)
        {
            if (_building || g.prefab || g.destroyed || !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray())
            {
                var b = c as MonoBehaviour;
                if (b != null && !b.awoken && !b.destroyed)
                {
                    b.awoken = true;
                    // Only Awake is sent here; this stub never sends OnEnable, whereas Unity sends
                    // it to an enabled behaviour right after Awake.
                    b.Call("Awake");
                }
            }
            foreach (Transform child in g.transform.children.ToArray()) Awaken(child.gameObject);
        }

        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime;
            // Real time advances by the fixed frame time, ignoring the wall clock, unlike Unity,
            // which reads the actual time elapsed since startup.
            Time.realtimeSinceStartup += FrameTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            Input.Apply();
            Physics.Step();
            GameObject[] scene = objects.ToArray();
            foreach (MonoBehaviour b in Behaviours(scene))
                if (!b.started) { b.started = true; b.Call("Start"); }
            foreach (MonoBehaviour b in Behaviours(scene)) if (b.started) b.Call("Update");
            foreach (GameObject g in scene)
                if (!g.destroyed && g.activeInHierarchy)
                    foreach (Component c in g.components.ToArray()) if (!c.destroyed) c.OnEngineFrame();
            RunCoroutines();
            foreach (Pending p in invokes.ToArray())
            {
                if (time < p.at - 1e-5) continue;
                invokes.Remove(p);
                if (p.target) p.target.Call(p.method);
            }
            foreach (MonoBehaviour b in Behaviours(scene)) if (b.started) b.Call("LateUpdate");
            Action load = pendingLoad;
            pendingLoad = null;
            if (load != null) load();
        }

        // Enabled behaviours of active objects, checked as each is reached.
        static IEnumerable<MonoBehaviour> Behaviours(GameObject[] scene)
        {
            foreach (GameObject g in scene)
                foreach (Component c in g.components.ToArray())
                {
                    var b = c as MonoBehaviour;
                    if (b != null && b.awoken && b.enabled && !b.destroyed && g.activeInHierarchy) yield return b;
                }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            _coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in _coroutines) if (c.owner == owner) c.done = true;
        }

        // Runs a coroutine to its next yield; one that ends resumes those waiting on it at once.
        static void Step(Coroutine c)
        {
            c.frame = frameCount;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (c.done) return;
            if (!more)
            {
                c.done = true;
                foreach (Coroutine waiting in _coroutines.ToArray()) if (waiting.wait == c && !waiting.done && waiting.owner) Step(waiting);
                return;
            }
            c.wait = c.routine.Current;
            var seconds = c.wait as WaitForSeconds;
            if (seconds != null) c.until = time + seconds.seconds;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in _coroutines.ToArray())
            {
                if (c.done || c.frame == frameCount) continue;
                if (!c.owner) c.done = true;
                else if (c.wait is WaitForSeconds ? time >= c.until - 1e-5 : !(c.wait is Coroutine) || ((Coroutine)c.wait).done) Step(c);
            }
            _coroutines.RemoveAll(c => c.done);
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 0.001);
            for (int i = 0; i < frames; i++) Frame();
        }

        // Sends OnApplicationQuit to every live behaviour, once, before the run stops.
        public static void Quit()
        {
            if (QuitRequested) return;
            QuitRequested = true;
            foreach (MonoBehaviour b in Behaviours(objects.ToArray())) b.Call("OnApplicationQuit");
        }

        public static void Tap() { Input.nextFire = true; }

        public static void Touch(float x, float y)
        {
            Input.nextFire = Input.nextMouse = true;
            Input.mousePosition = new Vector3(x, Screen.height - y, 0);
        }

        public static void Key(KeyCode key) { Input.nextKey = key; }

        public static void Reset()
        {
            foreach (GameObject g in Roots()) g.DestroyNow();
            objects.Clear();
            _coroutines.Clear();
            invokes.Clear();
            pendingLoad = null;
            frameCount = 0;
            time = 0;
            Time.deltaTime = Time.realtimeSinceStartup = Time.timeSinceLevelLoad = 0;
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
            Input.nextFire = Input.nextMouse = false;
            Input.nextKey = KeyCode.None;
            Input.Apply();
            Application.loadedLevel = 0;
            Application.loadedLevelName = null;
            QuitRequested = false;
            Physics.Reset();
            Random.Reset();
        }

        // Takes the object and its children out of the scene until Object.Instantiate copies them in.
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
            return go;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)Engine.time; } }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public static class Input
    {
        internal static bool nextFire, nextMouse;
        internal static KeyCode nextKey;
        static bool _fire, _mouse;
        static KeyCode _key;

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Only the name Fire1 can ever read true here, and any other button name gives false,
        /// unlike Unity, which reads whatever buttons the input settings define.
        /// </summary>
        public static bool GetButtonDown(string buttonName) { return _fire && buttonName == "Fire1"; }
        public static bool GetMouseButtonDown(int button) { return _mouse && button == 0; }
        /// <summary>
        /// At most one key can be down in a frame, and only one set through Engine.Key, unlike
        /// Unity, which reads the real keyboard.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == _key; }

        internal static void Apply()
        {
            _fire = nextFire;
            _mouse = nextMouse;
            _key = nextKey;
            nextFire = nextMouse = false;
            nextKey = KeyCode.None;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is always reported as 960 by 640 in this stub, while Unity reports the real
        /// window or display size.
        /// </summary>
        public static int width { get { return 960; } }
        public static int height { get { return 640; } }
    }

    public static class Application
    {
        static string _dataPath;

        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }

        public static string persistentDataPath
        {
            get { return _dataPath ?? (persistentDataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ArcadeGame")); }
            // Unlike Unity, where persistentDataPath is read-only, this stub lets it be set, and
            // setting it also creates the folder.
            set { _dataPath = value; System.IO.Directory.CreateDirectory(value); }
        }

        // The load happens at the end of the frame.
        public static void LoadLevel(int index) { Engine.pendingLoad = () => Engine.LoadScene(index); }
        public static void LoadLevel(string name) { Engine.pendingLoad = () => Engine.LoadScene(name); }
        public static void Quit() { Engine.Quit(); }
    }

    public static class Debug
    {
        /// <summary>
        /// Both log levels write a line to standard output, with errors prefixed by Error:, rather
        /// than to Unity's console.
        /// </summary>
        public static void Log(object message) { Console.Out.WriteLine(message); }
        public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
    }

    public static class Random
    {
        static System.Random _random = new System.Random();

        internal static void Reset() { _random = new System.Random(1); }

        public static int Range(int min, int max) { return max > min ? _random.Next(min, max) : min; }
        /// <summary>
        /// NextDouble stays below 1, so max itself is never returned here, while Unity's float
        /// Range and value can both return the upper bound.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)_random.NextDouble() * (max - min); }
        public static float value { get { return (float)_random.NextDouble(); } }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}
