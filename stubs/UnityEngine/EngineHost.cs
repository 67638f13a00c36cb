// Stand-in for the Unity engine (UnityEngine): EngineHost (the frame loop the player drives, lifecycle, Destroy queue) plus Time, Application, Screen, Debug
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    // Not Unity API: the host side of the stand-in, used by the Player and the tests.
    public static class EngineHost
    {
        public static string AssetsFolder = "assets";
        public static string PrefsFolder;       // null: PlayerPrefs only in memory
        public static Action SceneBuilder;
        public static Action<string> Log = s => Console.WriteLine(s);
        public static bool Quitting;
        public static List<Func<bool>> BusyChecks = new List<Func<bool>>();

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static int pendingWWW;
        internal static bool levelPending;

        internal class Invocation
        {
            public MonoBehaviour mb;
            public string method;
            public float due, repeat;
        }

        // Root objects of the scene (active or not); loaded prefabs are not part of the scene.
        public static IEnumerable<GameObject> Roots => roots.Where(r => !r.destroyed).ToArray();

        // True while a WWW download is pending or any of BusyChecks says so.
        public static bool Busy => Volatile.Read(ref pendingWWW) > 0 || BusyChecks.ToArray().Any(f => f());

        internal static void WWWStarted() => Interlocked.Increment(ref pendingWWW);
        internal static void WWWDone() => Interlocked.Decrement(ref pendingWWW);

        // Runs one frame: advances Time by dt, then Start, Update, coroutines, Invoke, LateUpdate, end-of-frame Destroy, LoadLevel.
        public static void Frame(float dt)
        {
            // What the host did between frames (the player's input) ends with that frame: its destroys land first.
            FlushDestroys();
            Time.Advance(dt);
            var all = new List<MonoBehaviour>();
            foreach (GameObject r in Roots) CollectLive(r, all);
            foreach (MonoBehaviour mb in all)
            {
                if (!mb.started && Live(mb))
                {
                    mb.started = true;
                    Lifecycle(mb, Methods(mb).Start);
                }
            }
            foreach (MonoBehaviour mb in all) if (mb.started && Live(mb)) Lifecycle(mb, Methods(mb).Update);
            foreach (Coroutine c in coroutines.ToArray()) if (!c.done && c.lastFrame < Time.frameCount) c.Step();
            coroutines.RemoveAll(c => c.done);
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.mb.destroyed) { invokes.Remove(inv); continue; }
                if (Time.time < inv.due) continue;
                if (inv.repeat < 0) invokes.Remove(inv);
                else inv.due += Math.Max(inv.repeat, 0.001f);
                MethodInfo m = FindMethod(inv.mb.GetType(), inv.method, null);
                if (m != null) Call(inv.mb, m, null);
            }
            foreach (MonoBehaviour mb in all) if (mb.started && Live(mb)) Lifecycle(mb, Methods(mb).LateUpdate);
            FlushDestroys();
            if (levelPending)
            {
                levelPending = false;
                foreach (GameObject r in Roots) if (!r.dontDestroy) DestroyNow(r);
                SceneBuilder?.Invoke();
            }
        }

        static void FlushDestroys()
        {
            while (true)
            {
                var due = destroys.Where(d => d.Value <= Time.time).ToList();
                if (due.Count == 0) break;
                destroys.RemoveAll(d => d.Value <= Time.time);
                foreach (var d in due) DestroyNow(d.Key);
            }
        }

        static bool Live(MonoBehaviour mb) => !mb.destroyed && mb.isActiveAndEnabled;

        static void CollectLive(GameObject g, List<MonoBehaviour> list)
        {
            if (!g.activeSelf) return;
            foreach (Component c in g.components)
            {
                if (c is MonoBehaviour mb && mb.enabled && Methods(mb).Frame) list.Add(mb);
            }
            foreach (Transform t in g.transform.children) CollectLive(t.gameObject, list);
        }

        // Brings the behaviours of an object (and its subtree) in line with its state: Awake, OnEnable, OnDisable.
        internal static void Refresh(GameObject g, bool recurse = true)
        {
            if (g.destroyed) return;
            foreach (Component c in g.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                if (!mb.awoken && g.activeInHierarchy)
                {
                    mb.awoken = true;
                    Lifecycle(mb, Methods(mb).Awake);
                }
                bool want = !mb.destroyed && mb.enabled && g.activeInHierarchy;
                if (want != mb.onEnabled)
                {
                    mb.onEnabled = want;
                    Lifecycle(mb, want ? Methods(mb).OnEnable : Methods(mb).OnDisable);
                }
                if (mb.awoken && !g.activeInHierarchy) mb.StopAllCoroutines();
            }
            if (recurse) foreach (Transform t in g.transform.children.ToArray()) Refresh(t.gameObject);
        }

        internal static void QueueDestroy(Object obj, float due) => destroys.Add(new KeyValuePair<Object, float>(obj, due));

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                Teardown(g);
                Transform t = g.transform;
                if (t.mParent != null) t.mParent.children.Remove(t);
                else roots.Remove(g);
            }
            else if (obj is Transform)
            {
                Log?.Invoke("Destroying the Transform component is not allowed: " + obj);
            }
            else if (obj is Component c)
            {
                TeardownComponent(c);
                c.go?.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Teardown(GameObject g)
        {
            foreach (Component c in g.components.ToArray()) TeardownComponent(c);
            foreach (Transform t in g.transform.children.ToArray()) Teardown(t.gameObject);
            g.destroyed = true;
        }

        static void TeardownComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (mb.onEnabled)
                {
                    mb.onEnabled = false;
                    Lifecycle(mb, Methods(mb).OnDisable);
                }
                if (mb.awoken) Lifecycle(mb, Methods(mb).OnDestroy);
                mb.StopAllCoroutines();
                mb.CancelInvoke();
            }
            c.destroyed = true;
        }

        // ---- reflection helpers: lifecycle and SendMessage find methods by name (any access, inherited too) ----

        internal sealed class LifeMethods
        {
            public MethodInfo Awake, OnEnable, OnDisable, Start, Update, LateUpdate, OnDestroy;
            public bool Frame;
        }

        static readonly Dictionary<Type, LifeMethods> lifeCache = new Dictionary<Type, LifeMethods>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

        static LifeMethods Methods(MonoBehaviour mb)
        {
            Type t = mb.GetType();
            if (!lifeCache.TryGetValue(t, out LifeMethods m))
            {
                MethodInfo F(string n) => FindMethod(t, n, null);
                m = new LifeMethods
                {
                    Awake = F("Awake"), OnEnable = F("OnEnable"), OnDisable = F("OnDisable"), Start = F("Start"),
                    Update = F("Update"), LateUpdate = F("LateUpdate"), OnDestroy = F("OnDestroy"),
                };
                m.Frame = m.Start != null || m.Update != null || m.LateUpdate != null;
                lifeCache[t] = m;
            }
            return m;
        }

        static void Lifecycle(MonoBehaviour mb, MethodInfo m)
        {
            if (m == null) return;
            // Any lifecycle method that returns an IEnumerator is run as a coroutine here. Unity
            // does this for Start, but not for Awake, Update or LateUpdate.
            if (Call(mb, m, null) is IEnumerator e) mb.StartCoroutine(e);
        }

        // The most derived method of that name taking no parameter, or one parameter that accepts arg.
        internal static MethodInfo FindMethod(Type type, string name, object arg)
        {
            if (!methodCache.TryGetValue((type, name), out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                {
                    list.AddRange(t.GetMethods(flags).Where(mi => mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition));
                }
                methodCache[(type, name)] = found = list.ToArray();
            }
            if (arg != null)
            {
                foreach (MethodInfo mi in found)
                {
                    ParameterInfo[] ps = mi.GetParameters();
                    if (ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(arg)) return mi;
                }
            }
            return found.FirstOrDefault(mi => mi.GetParameters().Length == 0);
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e, m.DeclaringType.Name + "." + m.Name);
            }
            catch (Exception e)
            {
                LogException(e, m.DeclaringType.Name + "." + m.Name);
            }
            return null;
        }

        internal static void LogException(Exception e, string where) => Log?.Invoke("Exception in " + where + ": " + e);

        // Clears the scene, scheduler, clock, caches and settings' state (for tests that run several games in one process).
        public static void Reset()
        {
            roots.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            BusyChecks.Clear();
            levelPending = false;
            Quitting = false;
            Time.Reset();
            View.ClearCache();
            PlayerPrefs.Unload();
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float unscaledTime => realtimeSinceStartup;
        // Game clock too (not the wall clock), so a run can skip ahead.
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            realtimeSinceStartup += dt;
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public static class Application
    {
        /// <summary>
        /// This is always true in this stub. Unity gives false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying => true;
        /// <summary>
        /// This is only a stored field here and starts at 60. In Unity the default is -1, and the
        /// value paces the frame rate.
        /// </summary>
        public static int targetFrameRate = 60;
        public static string loadedLevelName { get; private set; } = "Main";
        /// <summary>
        /// This stub only logs the URL, whereas Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) => EngineHost.Log?.Invoke("OpenURL: " + url);
        /// <summary>
        /// This stub only sets EngineHost.Quitting, whereas Unity shuts the player down.
        /// </summary>
        public static void Quit() => EngineHost.Quitting = true;

        // At the end of the frame: destroys every root not kept by DontDestroyOnLoad, then runs EngineHost.SceneBuilder.
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            EngineHost.levelPending = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1280 by 720 here. Unity reports the real screen or window
        /// size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
        public static Resolution currentResolution => new Resolution { width = width, height = height };
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Debug
    {
        public static void Log(object message) => EngineHost.Log?.Invoke(message?.ToString() ?? "Null");
        /// <summary>
        /// The warning and error levels here are only text prefixes on one log line. Unity logs
        /// them as separate log types.
        /// </summary>
        public static void LogWarning(object message) => Log("Warning: " + message);
        public static void LogError(object message) => Log("Error: " + message);
        public static void LogException(Exception e) => Log("Exception: " + e);
    }
}
