// Stand-in for the engine's player loop: object life (Awake, OnEnable, Start, Update, OnDisable,
// OnDestroy, found by name through reflection), coroutines, async continuations on the main
// thread, scaled time, trigger overlaps and rigidbody motion, tweens and scene loads. The host
// program (Player) builds scenes through BuildScene and drives frames through Frame and Run.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float FrameTime = 1f / 30f;
        internal static readonly List<GameObject> Live = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Queue<(string name, Action done)> sceneLoads = new Queue<(string, Action)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly LoopContext context = new LoopContext();

        /// <summary>Builds the objects of a scene by name; set by the host.</summary>
        public static Action<string> SceneBuilder;

        public static void Init() => SynchronizationContext.SetSynchronizationContext(context);

        /// <summary>Objects made inside build come alive together once it returns.</summary>
        public static void BuildScene(Action build) => Activate(Build(build));

        /// <summary>Objects made while building are assets: they take no part until activated.</summary>
        internal static List<GameObject> Build(Action build)
        {
            var previous = made;
            made = new List<GameObject>();
            try { build(); return made; }
            finally { made = previous; }
        }

        static List<GameObject> made;
        internal static bool Building => made != null;

        internal static void Register(GameObject go)
        {
            if (made != null) made.Add(go);
            else Live.Add(go);
        }

        internal static void Activate(List<GameObject> objects)
        {
            foreach (var g in objects.Where(g => g.isAsset && !g.destroyed))
            {
                g.isAsset = false;
                Live.Add(g);
            }
            foreach (var g in objects.Where(g => g.activeInHierarchy))
                foreach (var c in g.components.ToList()) Wake(c);
        }

        internal static void ComponentAdded(Component c)
        {
            if (!c.gameObject.isAsset && c.gameObject.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                behaviours.Add(mb);
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.enableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        static void Sleep(Component c)
        {
            if (!(c is MonoBehaviour mb) || !mb.enableCalled) return;
            mb.enableCalled = false;
            coroutines.Where(co => co.owner == mb).ToList().ForEach(co => co.done = true);
            Call(mb, "OnDisable");
        }

        internal static void ChangeHierarchy(GameObject root, Action change)
        {
            var subtree = Component.Subtree(root.transform).ToList();
            var before = subtree.Select(g => g.activeInHierarchy).ToList();
            change();
            for (int i = 0; i < subtree.Count; i++)
            {
                var g = subtree[i];
                if (g.isAsset || g.destroyed || before[i] == g.activeInHierarchy) continue;
                foreach (var c in g.components.ToList())
                {
                    if (g.activeInHierarchy) Wake(c); else Sleep(c);
                }
            }
        }

        /// <summary>
        /// Destroy takes effect at once here: the object reads as null, and OnDisable and OnDestroy
        /// run before the call returns. Unity delays destruction until after the current Update
        /// loop.
        /// </summary>
        internal static void Destroy(Object o)
        {
            if (o is GameObject g)
            {
                if (g.destroyed) return;
                foreach (var sub in Component.Subtree(g.transform).ToList())
                {
                    foreach (var c in sub.components.ToList()) DestroyComponent(c);
                    sub.destroyed = true;
                    Live.Remove(sub);
                }
                g.transform.parentValue?.children.Remove(g.transform);
                g.transform.parentValue = null;
            }
            else if (o is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else if (!ReferenceEquals(o, null)) o.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            Sleep(c);
            if (c.awoken) Call((MonoBehaviour)c, "OnDestroy");
            c.destroyed = true;
        }

        internal static void Call(MonoBehaviour mb, string name, params object[] args)
        {
            var key = (mb.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = mb.GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            Step(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                co.wait = null;
                co.endOfFrame = false;
                switch (top.Current)
                {
                    case IEnumerator nested: co.stack.Push(nested); continue;
                    case WaitForSeconds w: float at = Time.time + w.seconds; co.wait = () => Time.time >= at; return;
                    case WaitForEndOfFrame _: co.endOfFrame = true; return;
                    case Coroutine other: co.wait = () => other.done; return;
                    case AsyncOperation op: co.wait = () => op.isDone; return;
                    default: int frame = Time.frameCount; co.wait = () => Time.frameCount > frame; return;
                }
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.done || co.owner == null || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (endOfFrame ? co.endOfFrame : !co.endOfFrame && co.wait != null && co.wait()) Step(co);
            }
            coroutines.RemoveAll(co => co.done);
        }

        public static void Frame()
        {
            SynchronizationContext.SetSynchronizationContext(context);
            Time.frameCount++;
            // Each frame adds the fixed 1/30 s times timeScale, so at timeScale 1, Run(1) gives 30
            // frames of about 0.0333 s each. Unity's deltaTime follows the real time each frame
            // took.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            context.Drain();
            while (sceneLoads.Count > 0)
            {
                var (name, done) = sceneLoads.Dequeue();
                SceneBuilder?.Invoke(name);
                done();
            }
            Physics.Step(Time.deltaTime);
            foreach (var mb in behaviours.ToList())
                if (!mb.destroyed && mb.enableCalled && !mb.started)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            foreach (var mb in behaviours.ToList())
                if (!mb.destroyed && mb.enableCalled && mb.started && mb.enabled) Call(mb, "Update");
            behaviours.RemoveAll(mb => mb.destroyed);
            context.Drain();
            RunCoroutines(false);
            DG.Tweening.DOTween.Step(Time.deltaTime);
            RunCoroutines(true);
            context.Drain();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Ceiling(seconds / FrameTime - 1e-4); i++) Frame();
        }

        internal static void LoadScene(string name, Action done) => sceneLoads.Enqueue((name, done));

        public static void Broadcast(string method, params object[] args)
        {
            foreach (var mb in behaviours.ToList())
                if (!mb.destroyed && mb.awoken) Call(mb, method, args);
        }

        /// <summary>Quits as the engine does: OnApplicationQuit reaches every live script.</summary>
        public static void Quit() => Broadcast("OnApplicationQuit");

        internal static void SendTrigger(Collider self, Collider other)
        {
            var targets = new List<GameObject> { self.gameObject };
            var body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
            foreach (var g in targets)
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                    if (mb.enableCalled) Call(mb, "OnTriggerEnter", other);
        }

        sealed class LoopContext : SynchronizationContext
        {
            readonly ConcurrentQueue<(SendOrPostCallback, object)> queue = new ConcurrentQueue<(SendOrPostCallback, object)>();
            public override void Post(SendOrPostCallback d, object state) => queue.Enqueue((d, state));
            public override void Send(SendOrPostCallback d, object state) => d(state);
            public override SynchronizationContext CreateCopy() => this;

            public void Drain()
            {
                while (queue.TryDequeue(out var item))
                {
                    try { item.Item1(item.Item2); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            }
        }
    }

    public class YieldInstruction { }
    public class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal bool done, endOfFrame;
        internal Func<bool> wait;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
        /// <summary>
        /// This value is fixed at 0.02 with no setter, whereas Unity's fixedDeltaTime can be set.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) => rng = new System.Random(seed);
        /// <summary>The max is excluded.</summary>
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        /// <summary>The max is included.</summary>
        public static float Range(float min, float max) => min + (float)(rng.Next(int.MaxValue) / (double)(int.MaxValue - 1) * (max - min));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("[log] " + message);
        public static void LogWarning(object message) => Console.WriteLine("[warning] " + message);
        public static void LogError(object message) => Console.Error.WriteLine("[error] " + message);
        public static void LogException(Exception e) => Console.Error.WriteLine("[exception] " + e);
    }

    public static class Application
    {
        /// <summary>
        /// This is always true here; in Unity it is false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying => true;
        /// <summary>The folder comes from the PERSISTENT_DATA_PATH environment variable when it is set.</summary>
        public static string persistentDataPath =>
            Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") is string p && p.Length > 0 ? p
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WordRunner");
    }
}
