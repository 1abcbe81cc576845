// Stand-in for the Unity engine (3.x API): the host's frame loop and the static services around it
// (Time, levels, coroutines, messages, Debug, Screen, PlayerPrefs). Plain, not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's entry: the example and the tests boot it, register levels and run frames.</summary>
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public float until; public int frame; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        public static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int loading, frame, pendingLevel = -1;

        /// <summary>Every object in the scene, active or not; prefabs left out.</summary>
        public static GameObject[] Scene { get { return objects.Where(g => !g.prefab).ToArray(); } }
        internal static GameObject[] Live() { return objects.Where(g => g.activeSelf && !g.prefab).ToArray(); }

        /// <summary>A new launch: the old scene is torn down and the saved PlayerPrefs read again.</summary>
        public static void Boot()
        {
            Clear();
            levels.Clear();
            pendingLevel = -1;
            Time.time = Time.timeSinceLevelLoad = 0;
            Time.timeScale = 1;
            PlayerPrefs.Load();
        }

        static void Clear()
        {
            foreach (GameObject g in objects.ToArray())
                if (ReferenceEquals(g.transform.parent, null)) Kill(g);
            routines.Clear();
            destroys.Clear();
            Physics.touching.Clear();
        }

        public static void LoadLevel(int index)
        {
            Clear();
            Time.timeSinceLevelLoad = 0;
            Build(levels[index]);
        }

        internal static void RequestLevel(int index) { pendingLevel = index; }

        /// <summary>Runs build as a scene loads: Awake and OnEnable wait until every object is in place.</summary>
        public static void Build(Action build)
        {
            int first = objects.Count;
            loading++;
            try { build(); }
            finally { loading--; }
            foreach (GameObject g in objects.Skip(first).ToArray()) g.RefreshComponents();
        }

        /// <summary>Keeps go and its children out of the scene, for Instantiate to copy in.</summary>
        public static void MakePrefab(GameObject go)
        {
            foreach (GameObject g in go.Hierarchy()) g.prefab = true;
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 0.0001f; t += 1 / 60f) Frame();
        }

        public static void Frame()
        {
            frame++;
            // Every frame advances time by a fixed 1/60 s times timeScale, whereas Unity's
            // deltaTime follows the real frame time.
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;

            List<Component> running = Live().SelectMany(g => g.components).Where(c => c is MonoBehaviour && c.live).ToList();
            foreach (Component c in running)
                if (c.live && !c.started) { c.started = true; Send(c, "Start"); }
            foreach (Component c in running)
                if (c.live && c.started) Send(c, "Update");
            foreach (Routine r in routines.ToArray())
                if (routines.Contains(r) && r.frame < frame && Time.time >= r.until) Step(r);
            foreach (Component c in running)
                if (c.live && c.started) Send(c, "LateUpdate");
            // Physics steps once a frame here, after LateUpdate; Unity steps it in fixed steps
            // ahead of Update.
            Physics.Step(Time.deltaTime);

            foreach (KeyValuePair<Object, float> d in destroys.ToArray())
                if (d.Value <= Time.time) { destroys.Remove(d); Kill(d.Key); }
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                pendingLevel = -1;
                LoadLevel(level);
            }
        }

        // Awake once its object is active, then OnEnable / OnDisable as the component starts or stops running.
        internal static void Refresh(Component c)
        {
            GameObject g = c.gameObject;
            if (loading > 0 || g.prefab || c.destroyed) return;
            if (g.activeSelf && !c.awoken) { c.awoken = true; Send(c, "Awake"); }
            bool on = g.activeSelf && !g.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabledSelf);
            if (on == c.live) return;
            c.live = on;
            Send(c, on ? "OnEnable" : "OnDisable");
        }

        internal static GameObject Clone(GameObject original, Action<GameObject> place)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy;
            loading++;
            try
            {
                copy = Copy(original, null, map);
                copy.name = original.name + "(Clone)";
                // References between the copied parts point at the copies.
                foreach (Component c in map.Values.OfType<Component>())
                    for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (!f.IsInitOnly) f.SetValue(c, Remap(f.GetValue(c), map));
                if (place != null) place(copy);
            }
            finally { loading--; }
            foreach (GameObject g in copy.Hierarchy().ToArray()) g.RefreshComponents();
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            map[original] = g;
            map[original.transform] = g.transform;
            g.transform.SetParent(parent);
            g.transform.localPosition = original.transform.localPosition;
            g.transform.localRotation = original.transform.localRotation;
            g.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                Component n = c.Copy();
                n.gameObject = g;
                n.awoken = n.live = n.started = false;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in original.transform.children) Copy(child.gameObject, g.transform, map);
            return g;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out Object n) ? n : value;
            IList list = value as IList;
            if (list == null) return value;
            IList copy = list is Array ? (IList)((Array)list).Clone() : (IList)Activator.CreateInstance(list.GetType(), list);
            for (int i = 0; i < copy.Count; i++) copy[i] = Remap(copy[i], map);
            return copy;
        }

        internal static void Kill(Object o)
        {
            if (o.destroyed) return;
            GameObject g = o as GameObject;
            if (g != null)
            {
                foreach (Transform child in g.transform.children.ToArray()) Kill(child.gameObject);
                g.dying = true;
                foreach (Component c in g.components.ToArray()) Kill(c);
                g.transform.SetParent(null);
                objects.Remove(g);
                g.destroyed = true;
                return;
            }
            Component comp = (Component)o;
            if (comp.live) { comp.live = false; Send(comp, "OnDisable"); }
            if (comp.awoken) Send(comp, "OnDestroy");
            routines.RemoveAll(r => ReferenceEquals(r.owner, comp));
            if (!(comp is Transform)) comp.gameObject.components.Remove(comp);
            comp.destroyed = true;
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
        {
            // As in Unity, a coroutine does not start on an inactive or destroyed object.
            if (!owner || !owner.gameObject.activeSelf) return;
            Routine r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            bool more;
            try { more = r.steps.MoveNext(); }
            catch (Exception e) { Report(r.owner, "coroutine", e); more = false; }
            if (!more) { routines.Remove(r); return; }
            // Any yield other than WaitForSeconds, a nested coroutine included, waits just one
            // frame here; Unity waits for a yielded coroutine to finish.
            WaitForSeconds wait = r.steps.Current as WaitForSeconds;
            r.until = wait == null ? 0 : Time.time + wait.seconds;
            r.frame = frame;
        }

        /// <summary>Calls a MonoBehaviour's method of that name with no or one parameter, private ones too.</summary>
        internal static bool Send(Component c, string name, object value = null)
        {
            if (!(c is MonoBehaviour)) return false;
            string key = c.GetType().FullName + "." + name;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = c.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[key] = m;
            }
            if (m == null) return false;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Report(c, name, e.InnerException); }
            return true;
        }

        // Unity logs a script's exception and goes on with the frame.
        static void Report(Component c, string where, Exception e)
        {
            Console.WriteLine("Exception in " + c.GetType().Name + "." + where + ": " + e);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Application
    {
        /// <summary>
        /// The level loads all at once at the end of the current frame, unlike Unity's
        /// LoadLevelAsync, which loads over later frames in the background.
        /// </summary>
        public static void LoadLevelAsync(int index) { Engine.RequestLevel(index); }
        /// <summary>
        /// Prints the URL instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("open url: " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("warning: " + message); }
        /// <summary>
        /// Draws nothing, unlike Unity, which shows the line in the scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public static class Screen
    {
        /// <summary>
        /// Plain fields that Program sets; in Unity, Screen.width and Screen.height are read-only.
        /// </summary>
        public static int width, height;
    }

    /// <summary>Kept in a small file in the working folder; Save writes it.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs live in a text file of key=value lines and only ints are kept, unlike Unity, which
        /// also stores floats and strings in each platform's own store.
        /// </summary>
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> prefs;

        internal static void Load()
        {
            prefs = File.Exists(file)
                ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                : new Dictionary<string, int>();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            if (prefs == null) Load();
            int value;
            return prefs.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            if (prefs == null) Load();
            prefs[key] = value;
        }

        public static void Save()
        {
            if (prefs == null) Load();
            File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }
}
