// Engine stand-in (Unity is not rebuilt): the frame loop, the life cycle of scripts, coroutines, start-up, scenes and taps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>What the host (the start) calls to run the engine.</summary>
    public static class Engine
    {
        internal static List<GameObject> Roots = new List<GameObject>();
        internal static int Defer;
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Seconds of one frame: frames are simulated, so runs repeat.</summary>
        public static float FrameTime = 1f / 30;
        public static List<Exception> Errors = new List<Exception>();

        public static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform)
                foreach (var g in Tree(child.gameObject))
                    yield return g;
        }

        /// <summary>Every object of the running game, kept or of the scene, active or not.</summary>
        public static List<GameObject> Live() { return Roots.ToList().SelectMany(Tree).ToList(); }

        public static void Run(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                e = e is TargetInvocationException t ? t.InnerException : e;
                Errors.Add(e);
                Debug.LogError(e.ToString());
            }
        }

        private static void Send(Component c, string message)
        {
            var m = c.GetType().GetMethod(message, All, null, Type.EmptyTypes, null);
            // The return value is dropped, so a Start written as an iterator never runs its body;
            // Unity runs an IEnumerator Start as a coroutine.
            if (m != null) Run(() => m.Invoke(c, null));
        }

        internal static void Refresh(GameObject go)
        {
            if (Defer > 0 || go == null) return;
            foreach (var g in Tree(go).ToList())
                foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    var live = g.activeInHierarchy;
                    if (live && !b.awoken) { b.awoken = true; Send(b, "Awake"); }
                    var on = live && b.enabled;
                    if (on == b.on) continue;
                    b.on = on;
                    if (!g.activeInHierarchy) b.coroutines.Clear();
                    Send(b, on ? "OnEnable" : "OnDisable");
                }
        }

        internal static void DestroyTree(GameObject go)
        {
            if (go.destroyed) return;
            var tree = Tree(go).ToList();
            go.transform.Detach();
            go.destroyed = true;
            Refresh(go);
            foreach (var b in tree.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToList())
                Send(b, "OnDestroy");
            foreach (var g in tree)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
        }

        /// <summary>Builds objects as a scene or prefab is built: scripts wake once all is in place.</summary>
        public static void Build(Action builder)
        {
            Defer++;
            try { builder(); }
            finally { Defer--; }
            Roots.ToList().ForEach(r => Refresh(r));
        }

        internal static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(All | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && (f.IsPublic || !typeof(Transform).IsAssignableFrom(t)))
                        f.SetValue(to, Copy(f.GetValue(from), map));
        }

        private static object Copy(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (map.TryGetValue(v, out var mapped) || v is Object) return mapped ?? v;
            if (v is Delegate d)
                return Delegate.Combine(d.GetInvocationList().Select(x => x.Target != null && map.TryGetValue(x.Target, out var target)
                    ? Delegate.CreateDelegate(x.GetType(), target, x.Method) : x).ToArray());
            var type = v.GetType();
            if (v is Array a)
            {
                var array = Array.CreateInstance(type.GetElementType(), a.Length);
                for (var i = 0; i < a.Length; i++) array.SetValue(Copy(a.GetValue(i), map), i);
                return array;
            }
            if (v is IList list)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var x in list) copy.Add(Copy(x, map));
                return copy;
            }
            if (v is IDictionary dictionary) return Activator.CreateInstance(type, dictionary);
            if (!type.IsDefined(typeof(SerializableAttribute), false)) return v;
            var o = Activator.CreateInstance(type, true);
            CopyFields(v, o, map);
            return o;
        }

        /// <summary>Start-up: BeforeSceneLoad methods, the first scene, AfterSceneLoad methods; Start comes with the first frame.</summary>
        public static void Start(Assembly game, string firstScene)
        {
            var methods = game.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Select(m => (m, a: m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>())).Where(x => x.a != null).ToList();
            foreach (var x in methods.Where(x => x.a.loadType == RuntimeInitializeLoadType.BeforeSceneLoad)) Run(() => x.m.Invoke(null, null));
            SceneManager.LoadScene(firstScene);
            SceneManager.LoadPending();
            foreach (var x in methods.Where(x => x.a.loadType == RuntimeInitializeLoadType.AfterSceneLoad)) Run(() => x.m.Invoke(null, null));
        }

        /// <summary>One frame: Start, Update, coroutines, sound, then a scene load that was asked for.</summary>
        public static void Step()
        {
            Time.unscaledDeltaTime = FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            // Real time also advances by the frame length, so realtimeSinceStartup and
            // WaitForSecondsRealtime follow simulated frames rather than the wall clock, as they
            // would in Unity.
            Time.realtimeSinceStartup += FrameTime;
            Time.frameCount++;
            var objects = Live();
            var behaviours = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours.Where(b => b.on && !b.started).ToList()) { b.started = true; Send(b, "Start"); }
            // Only Start and Update are sent each frame; LateUpdate and FixedUpdate, which Unity
            // also calls, never run.
            foreach (var b in behaviours) if (b.on && b.started) Send(b, "Update");
            foreach (var b in behaviours)
                foreach (var c in b.coroutines.ToList())
                    if (b.coroutines.Contains(c) && c.Ready) c.Advance();
            foreach (var s in objects.SelectMany(g => g.components.OfType<AudioSource>())) s.Tick();
            SceneManager.LoadPending();
        }

        /// <summary>Runs frames for the given seconds of unscaled time.</summary>
        public static void Wait(float seconds)
        {
            for (var end = Time.realtimeSinceStartup + seconds - FrameTime / 2; Time.realtimeSinceStartup < end;) Step();
        }

        /// <summary>A player's tap on the n-th active object of that name: the click goes to the first handler up its hierarchy.</summary>
        public static bool Tap(string name, int n = 1)
        {
            var go = Live().Where(g => g.name == name && g.activeInHierarchy).Skip(n - 1).FirstOrDefault();
            if (go == null) return false;
            // No raycast is made, so nothing lying over the object blocks the tap, unlike Unity's
            // event system, which sends the click to the topmost target under the point.
            if (go.GetComponents<ICanvasRaycastFilter>().Any(f => !f.IsRaycastLocationValid(go.transform.position, null))) return true;
            for (var t = go.transform; t != null; t = t.parent)
            {
                var handlers = t.gameObject.components.Where(c => c is IPointerClickHandler && (!(c is Behaviour b) || b.isActiveAndEnabled)).ToList();
                handlers.ForEach(h => Run(() => ((IPointerClickHandler)h).OnPointerClick(new PointerEventData())));
                if (handlers.Count > 0) break;
            }
            return true;
        }
    }

    public class YieldInstruction { }
    /// <summary>
    /// It has none of Unity's isDone, progress or allowSceneActivation; a coroutine that yields it
    /// simply resumes on the next frame.
    /// </summary>
    public class AsyncOperation : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForSecondsRealtime : YieldInstruction { internal readonly float seconds; public WaitForSecondsRealtime(float time) { seconds = time; } }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object _wait;
        private int _frame;
        private float _until;
        private bool _done;

        internal bool Ready
        {
            get
            {
                if (Time.frameCount <= _frame) return false;
                switch (_wait)
                {
                    case WaitForSeconds _: return Time.time >= _until;
                    case WaitForSecondsRealtime _: return Time.realtimeSinceStartup >= _until;
                    case CustomYieldInstruction y: return !y.keepWaiting;
                    case Coroutine c: return c._done;
                    default: return true;
                }
            }
        }

        internal void Advance()
        {
            while (stack.Count > 0)
            {
                var moved = false;
                Engine.Run(() => moved = stack.Peek().MoveNext());
                if (!moved) { stack.Pop(); continue; }
                var y = stack.Peek().Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { stack.Push(nested); continue; }
                _wait = y;
                _frame = Time.frameCount;
                if (y is WaitForSeconds w) _until = Time.time + w.seconds;
                if (y is WaitForSecondsRealtime r) _until = Time.realtimeSinceStartup + r.seconds;
                return;
            }
            _done = true;
            owner.coroutines.Remove(this);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The builder of each scene, registered by the host: scene files are not read.</summary>
        public static Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        private static string _pending;
        public static string ActiveScene { get; private set; }

        public static void LoadScene(string sceneName) { _pending = sceneName; }
        public static AsyncOperation LoadSceneAsync(string sceneName) { _pending = sceneName; return new AsyncOperation(); }

        internal static void LoadPending()
        {
            if (_pending == null) return;
            ActiveScene = _pending;
            _pending = null;
            foreach (var root in Engine.Roots.Where(r => !r.keep).ToList()) Engine.DestroyTree(root);
            // A scene with no registered builder throws here, after ActiveScene is set and the old
            // roots are destroyed; Unity logs an error for a scene it cannot load.
            Engine.Build(Builders[ActiveScene]);
        }
    }
}
