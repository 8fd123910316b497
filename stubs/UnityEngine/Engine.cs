// Stand-in for the Unity engine (not the real one): the player loop a host drives frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The frame loop: Awake when an object is first active, Start before its first update, then each
    /// frame FixedUpdate (with 2D triggers), Update, coroutines and LateUpdate; a scene load at the
    /// end of the frame. Each frame is one fixed step of FixedStep times Time.timeScale.
    /// </summary>
    public static class Engine
    {
        public const float FixedStep = 0.02f;

        /// <summary>Where the stand-in prints what a device would show: opened addresses, ads, scene loads.</summary>
        public static Action<string> Log = Console.WriteLine;

        /// <summary>Exceptions thrown by scripts (Unity logs them and goes on; so does this loop).</summary>
        public static readonly List<string> Errors = new List<string>();

        public static string ActiveScene { get; private set; } = string.Empty;
        public static int Frame { get; private set; }

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), Action<MonoBehaviour>> calls = new Dictionary<(Type, string), Action<MonoBehaviour>>();
        private static string pendingScene;
        private static int building;
        private static int nextOrder;
        internal static double now;

        internal static IEnumerable<GameObject> SceneObjects => objects.Where(o => !o.destroyed);

        /// <summary>Every object of the running scenes (not the prefab assets), in creation order.</summary>
        public static IReadOnlyList<GameObject> Objects => objects.Where(o => !o.destroyed).ToList();

        public static void RegisterScene(string sceneName, Action build) => scenes[sceneName] = build;

        /// <summary>Runs a builder as Unity loads a scene or prefab: every Awake waits until it has finished.</summary>
        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building == 0) AwakePending();
        }

        /// <summary>Unloads the scene's objects (not those kept by DontDestroyOnLoad) and builds the named one.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!scenes.TryGetValue(sceneName, out Action build)) throw new ArgumentException("no scene registered as " + sceneName);
            foreach (GameObject go in objects.ToList())
                if (!go.destroyed && !go.transform.root.gameObject.keptOnLoad) Destroy(go);
            ActiveScene = sceneName;
            Log("[scene] " + sceneName);
            Build(build);
        }

        internal static void RequestScene(string sceneName) => pendingScene = sceneName;

        /// <summary>Destroys everything, kept objects and registered scenes and assets included, and resets time.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) Destroy(go);
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            scenes.Clear();
            Resources.Clear();
            Physics2D.Clear();
            Errors.Clear();
            pendingScene = null;
            ActiveScene = string.Empty;
            Frame = 0;
            now = 0;
            Time.timeScale = 1;
            AudioListener.pause = false;
        }

        /// <summary>Runs the given span of frames' worth of game time (frames keep coming at timeScale 0).</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FixedStep);
            for (int i = 0; i < frames; i++) Step();
        }

        public static void Step()
        {
            Frame++;
            now += Time.deltaTime;
            foreach (MonoBehaviour mb in Live())
            {
                if (mb.awoken && !mb.started && mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            if (Time.deltaTime > 0)
            {
                // FixedUpdate runs exactly once per frame here, as a frame lasts one fixed step;
                // Unity can run it zero or several times in a rendered frame.
                Each("FixedUpdate");
                Physics2D.Step(SceneObjects);
            }
            Each("Update");
            StepRoutines();
            Each("LateUpdate");
            if (pendingScene != null)
            {
                string next = pendingScene;
                pendingScene = null;
                LoadScene(next);
            }
        }

        private static List<MonoBehaviour> Live() => behaviours.Where(b => !b.destroyed).ToList();

        private static void Each(string method)
        {
            foreach (MonoBehaviour mb in Live())
                if (!mb.destroyed && mb.started && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, method);
        }

        internal static void Register(GameObject go)
        {
            go.order = nextOrder++;
            objects.Add(go);
        }

        internal static void MakeAsset(GameObject root)
        {
            foreach (Transform t in root.transform.SelfAndDescendants())
            {
                t.gameObject.isAsset = true;
                objects.Remove(t.gameObject);
                foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>()) behaviours.Remove(mb);
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour mb) || c.gameObject.isAsset) return;
            behaviours.Add(mb);
            if (building == 0 && c.gameObject.activeInHierarchy) Awake(mb);
        }

        internal static void Cloned(GameObject copy)
        {
            behaviours.AddRange(copy.GetComponentsInChildren<MonoBehaviour>(true));
            if (building == 0) Activated(copy);
        }

        internal static void Activated(GameObject go)
        {
            if (building > 0) return;
            foreach (Transform t in go.transform.SelfAndDescendants())
                foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                    if (!mb.awoken && t.gameObject.activeInHierarchy) Awake(mb);
        }

        internal static void Deactivated(GameObject go)
        {
            var gone = new HashSet<GameObject>(go.transform.SelfAndDescendants().Select(t => t.gameObject));
            routines.RemoveAll(r => gone.Contains(r.owner.gameObject));
        }

        /// <summary>Wakes every active object built so far, as a scene's load does at its end.</summary>
        public static void AwakeObjects() => AwakePending();

        private static void AwakePending()
        {
            foreach (MonoBehaviour mb in Live())
                if (!mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy) Awake(mb);
        }

        private static void Awake(MonoBehaviour mb)
        {
            mb.awoken = true;
            Call(mb, "Awake");
        }

        private static void Destroy(GameObject go)
        {
            foreach (Transform t in go.transform.SelfAndDescendants().ToList())
            {
                t.gameObject.destroyed = true;
                foreach (Component c in t.gameObject.components) c.destroyed = true;
                objects.Remove(t.gameObject);
            }
            go.transform.parentTransform?.children.Remove(go.transform);
            behaviours.RemoveAll(b => b.destroyed);
            routines.RemoveAll(r => r.owner.destroyed);
        }

        /// <summary>Calls a script's own message method (Awake, Start, Update...) if it has one.</summary>
        public static void Call(MonoBehaviour mb, string method)
        {
            Action<MonoBehaviour> call = Lookup(mb.GetType(), method);
            if (call == null) return;
            try { call(mb); }
            catch (Exception e) { Error(mb.GetType().Name + "." + method + ": " + e); }
        }

        internal static MethodInfo Find(Type type, string method, params Type[] args)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
                if (m != null) return m;
            }
            return null;
        }

        private static Action<MonoBehaviour> Lookup(Type type, string method)
        {
            if (calls.TryGetValue((type, method), out Action<MonoBehaviour> call)) return call;
            MethodInfo m = Find(type, method);
            // Only void methods are ever sent, so a Start declared as IEnumerator, which Unity
            // runs as a coroutine, is never called here.
            if (m != null && m.ReturnType == typeof(void))
            {
                ParameterExpression p = Expression.Parameter(typeof(MonoBehaviour));
                call = Expression.Lambda<Action<MonoBehaviour>>(Expression.Call(Expression.Convert(p, m.DeclaringType), m), p).Compile();
            }
            return calls[(type, method)] = call;
        }

        public static void Error(string message)
        {
            Errors.Add(message);
            Log("[error] " + message);
        }

        // Coroutines ------------------------------------------------------------------------------------

        private sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object wait;
            public double until;
            public int steppedFrame;
            public Coroutine handle;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Error("Coroutine couldn't be started because the game object '" + owner.gameObject.name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner, body = body, steppedFrame = Frame, handle = new Coroutine() };
            routines.Add(r);
            MoveOn(r);
            return r.handle;
        }

        internal static void StopCoroutines(MonoBehaviour owner) => routines.RemoveAll(r => r.owner == owner);

        private static void MoveOn(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e)
            {
                Error(r.owner.GetType().Name + " coroutine: " + e);
                more = false;
            }
            if (!more)
            {
                r.handle.done = true;
                routines.Remove(r);
                return;
            }
            r.wait = r.body.Current;
            if (r.wait is WaitForSeconds w) r.until = now + w.seconds;
        }

        private static bool Ready(Routine r)
        {
            switch (r.wait)
            {
                case WaitForSeconds _: return now >= r.until - 1e-6;
                // A WWW yield calls Wait and resumes the routine in the first frame it is checked;
                // Unity keeps the routine suspended over frames until the download is done.
                case WWW www: www.Wait(); return true;
                case Coroutine c: return c.done;
                default: return true;
            }
        }

        private static void StepRoutines()
        {
            foreach (Routine r in routines.ToList())
            {
                if (!routines.Contains(r) || r.steppedFrame == Frame) continue;
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                    continue;
                }
                if (!Ready(r)) continue;
                r.steppedFrame = Frame;
                MoveOn(r);
            }
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// deltaTime is always the fixed step times timeScale, 0.02 at scale 1 and 0 at scale 0,
        /// with no real clock; Unity measures each frame's real length.
        /// </summary>
        public static float deltaTime => Engine.FixedStep * timeScale;
        /// <summary>
        /// fixedDeltaTime is read-only here; Unity lets it be set.
        /// </summary>
        public static float fixedDeltaTime => Engine.FixedStep;
        public static float time => (float)Engine.now;
    }
}
