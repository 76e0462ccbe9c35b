// Stand-in for the Unity engine: MonoBehaviour, coroutines and the frame loop, scenes, time, input,
// application and player preferences. Engine is the HOST side: it registers scenes, runs frames and
// makes prefab assets. A frame lasts a fixed 1/60 s, so runs are repeatable.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Engine.Find(GetType(), methodName).Invoke(this, null), methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }

        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine, name = methodName };
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
                c.done = true;
                return c;
            }
            Engine.coroutines.Add(c);
            Engine.Step(c);
            return c;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.coroutines.FindAll(c => c.owner == this && c.name == methodName)) c.done = true;
            Engine.coroutines.RemoveAll(c => c.done);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Repeat { owner = this, method = methodName, next = Engine.time + time, rate = repeatRate });
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal object wait;
        internal long frame;
        internal double due;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Engine
    {
        internal class Repeat { internal MonoBehaviour owner; internal string method; internal double next; internal float rate; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Repeat> invokes = new List<Repeat>();
        internal static List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static bool building;
        internal static double time, realtime;
        internal static long frame;
        internal static int activeScene = -1, pendingScene = -1;
        // HOST: how many scene loads there have been.
        public static int loads;
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        // HOST: registers a scene in build order with the code that builds it.
        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        // HOST: the live scene objects, kept ones included.
        public static IEnumerable<GameObject> Objects { get { return objects.Where(g => !g.destroyed).ToArray(); } }

        // HOST: a prefab asset: never updated, never found by tag, kept across loads.
        public static GameObject Prefab(string name)
        {
            GameObject g = new GameObject(name);
            MakeAsset(g);
            return g;
        }

        // HOST: runs the given seconds of frames.
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++) Frame();
        }

        // HOST: one frame, in Unity's order.
        public static void Frame()
        {
            frame++;
            realtime += 1 / 60f;
            time += Time.deltaTime;
            foreach (MonoBehaviour m in Live(false)) { m.started = true; Send(m, "Start"); }
            // FixedUpdate runs once per frame whenever timeScale is above zero, at any scale.
            // Unity instead calls it on a fixed step of scaled time, so a timeScale of 0.5 there
            // gives half as many calls.
            if (Time.timeScale > 0) foreach (MonoBehaviour m in Live(true)) Send(m, "FixedUpdate");
            foreach (MonoBehaviour m in Live(true)) Send(m, "Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.frame < frame && (c.wait is Coroutine k ? k.done : !(c.wait is WaitForSeconds) || time >= c.due)) Step(c);
            foreach (Repeat r in invokes.ToArray())
                while (!r.owner.destroyed && time >= r.next) { r.next += r.rate; Send(r.owner, r.method); }
            invokes.RemoveAll(r => r.owner.destroyed);
            foreach (var d in destroys.FindAll(d => time >= d.Value)) { destroys.Remove(d); DestroyNow(d.Key); }
            Input.down.Clear();
            if (pendingScene >= 0) Load();
        }

        // HOST: destroys everything, kept objects too, for a new game.
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) DestroyNow(g);
            coroutines.Clear(); invokes.Clear(); destroys.Clear();
            Time.timeScale = 1;
            Input.down.Clear();
            Input.acceleration = new Vector3();
            Input.horizontal = 0;
            Application.quit = false;
            activeScene = pendingScene = -1;
        }

        static IEnumerable<MonoBehaviour> Live(bool started)
        {
            foreach (GameObject g in objects.ToArray())
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour m && m.started == started && m.awoken && m.enabled && !m.destroyed && g.activeInHierarchy)
                        yield return m;
        }

        static void Load()
        {
            int index = pendingScene;
            pendingScene = -1;
            foreach (GameObject g in objects.ToArray())
            {
                Transform root = g.transform;
                while (root.parent != null) root = root.parent;
                if (!root.gameObject.kept) DestroyNow(g);
            }
            activeScene = index;
            loads++;
            int from = objects.Count;
            building = true;
            try { scenes[index].Value(); }
            finally { building = false; }
            Console.WriteLine("Loaded scene " + scenes[index].Key);
            foreach (GameObject g in objects.GetRange(from, objects.Count - from))
                if (g.activeInHierarchy) WakeSelf(g);
        }

        internal static void MakeAsset(GameObject g)
        {
            g.asset = true;
            objects.Remove(g);
            foreach (Transform child in g.transform.children) MakeAsset(child.gameObject);
        }

        // Awake (once) and OnEnable for an object that became active, and its active children.
        internal static void Enable(GameObject g)
        {
            if (building || g.asset || !g.activeInHierarchy) return;
            WakeSelf(g);
            foreach (Transform child in g.transform.children.ToArray()) Enable(child.gameObject);
        }

        static void WakeSelf(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour m) Wake(m);
        }

        // Awake once, then OnEnable, for a script on an object that is active.
        internal static void Wake(MonoBehaviour m)
        {
            if (m.destroyed) return;
            if (!m.awoken) { m.awoken = true; Send(m, "Awake"); }
            if (m.enabled && !m.destroyed) Send(m, "OnEnable");
        }

        internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject g = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
            g.tag = original.tag;
            g.active = original.active;
            g.components.Clear();
            foreach (Component c in original.components)
            {
                // Each component is a shallow MemberwiseClone; Renderer also copies its material.
                // A field that points at another object or component inside the original therefore
                // still points at the original's one. Unity instead redirects such references to
                // the matching parts of the clone.
                Component copy = c.Copy();
                if (copy is Transform t) { g.transform = t; t.parentT = null; t.children = new List<Transform>(); }
                g.Bind(copy);
            }
            g.transform.position = position;
            g.transform.rotation = rotation;
            g.transform.parent = parent;
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, child.position, child.rotation, g.transform);
            if (parent == null) Enable(g);
            return g;
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            obj.destroyed = true;
            if (obj is Component c)
            {
                // Destroying a single script drops its repeating invokes, but its running
                // coroutines are not removed and keep stepping. In Unity, a destroyed script's
                // coroutines stop. Neither OnDisable nor OnDestroy is ever sent here, though Unity
                // sends both.
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject g = (GameObject)obj;
            foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (Component comp in g.components) comp.destroyed = true;
            g.transform.parent = null;
            objects.Remove(g);
            coroutines.RemoveAll(k => k.owner.gameObject == g);
        }

        internal static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) c.done = true;
            }
            catch (Exception e)
            {
                LogException(e);
                c.done = true;
            }
            if (c.done) { coroutines.Remove(c); return; }
            c.wait = c.routine.Current;
            c.frame = frame;
            if (c.wait is WaitForSeconds w) c.due = time + w.seconds;
        }

        internal static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            return methods[key] = found;
        }

        // Calls a message on a script if it has it; an exception is logged and the loop goes on.
        internal static void Send(MonoBehaviour m, string name, params object[] args)
        {
            MethodInfo method = Find(m.GetType(), name);
            if (method == null) return;
            try { method.Invoke(m, method.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        static void LogException(Exception e)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get { return timeScale / 60f; } }
        /// <summary>
        /// This advances by 1/60 per frame run, whatever the timeScale. It counts frames, not
        /// wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static Vector3 acceleration;
        // HOST: the keyboard's horizontal axis, -1 to 1.
        public static float horizontal;

        // HOST: the key goes down in the next frame and up after it.
        public static void PressKey(KeyCode key) { down.Add(key); }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// GetKey is true only in the one frame after PressKey, the same as GetKeyDown. In Unity it
        /// stays true for as long as the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// Any axis name other than "Horizontal" quietly gives 0. Unity raises an error for an axis
        /// that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) { return axisName == "Horizontal" ? horizontal : 0f; }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, WP8Player }

    public static class Application
    {
        // HOST: set once the game asks to quit.
        public static bool quit;
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
        /// <summary>
        /// Quit only raises the flag, and frames keep running if the host calls them.
        /// </summary>
        public static void Quit() { quit = true; Console.WriteLine("Quit"); }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> prefs = new Dictionary<string, int>();
        // HOST: where Save keeps the preferences between runs, as a device does; none keeps them in memory only.
        public static string file;

        // HOST: reads the preferences that Save wrote.
        public static void Load(string path)
        {
            file = path;
            prefs.Clear();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('=');
                prefs[parts[0]] = int.Parse(parts[1]);
            }
        }

        public static int GetInt(string key) { return prefs.TryGetValue(key, out int value) ? value : 0; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteAll() { prefs.Clear(); }

        /// <summary>
        /// Nothing is written unless Load gave a file. Unity also saves preferences by itself when
        /// the application quits; this stub does not.
        /// </summary>
        public static void Save()
        {
            if (file != null) File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class Random
    {
        /// <summary>
        /// The fixed seed gives the same sequence on every run, unlike Unity, which does not repeat
        /// between runs. The float Range never returns max, though Unity's float Range can.
        /// </summary>
        static System.Random random = new System.Random(1);
        public static int Range(int min, int max) { return random.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        // HOST: the scene's registered name.
        public string name;
    }

    public static class SceneManager
    {
        // Loads at the end of the frame; names match case-insensitively.
        public static void LoadScene(string sceneName)
        {
            // A name that matches no registered scene gives index -1. That leaves nothing pending
            // and also cancels a load already requested in this frame. Unity logs an error
            // instead.
            LoadScene(Engine.scenes.FindIndex(s => string.Equals(s.Key, sceneName, StringComparison.OrdinalIgnoreCase)));
        }

        public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.activeScene, name = Engine.activeScene < 0 ? null : Engine.scenes[Engine.activeScene].Key };
        }
    }
}
