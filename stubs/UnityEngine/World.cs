// Stand-in for the Unity engine (not Unity's code): the one shared world of live objects, the
// lifecycle calls, coroutines, the frame loop, overlap-only physics and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Keeps one shared list of live objects and drives them. Load clears the world and runs a
    /// registered scene builder with lifecycle calls held back. It then wakes each root tree. Frame
    /// loads any pending scene and runs queued Starts. It then runs each due fixed step with
    /// overlap physics, then Update, due coroutines, LateUpdate and due destroys. Messages are
    /// looked up by name through reflection and cached per type and name.
    /// </summary>
    internal static class World
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static int suspendLifecycle;
        internal static int buildingAssets;
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string currentScene = "";
        internal static string pendingScene;
        static List<Behaviour> startQueue = new List<Behaviour>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float fixedClock;

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var m))
            {
                for (var t = type; t != null && m == null && t != typeof(Object); t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                }
                methods[(type, name)] = m;
            }
            return m;
        }

        internal static void Call(Object target, string name, object arg = null)
        {
            var m = FindMethod(target.GetType(), name);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                // The exception a message throws is rethrown out of the frame here, which stops
                // the remaining scripts; Unity logs it and carries on with the other calls.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static IEnumerable<Object> FindAll(Type type)
        {
            foreach (var go in objects.ToList())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (var c in go.components.Where(c => type.IsInstanceOfType(c) && c.IsAlive))
                {
                    yield return c;
                }
            }
        }

        internal static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && b.IsAlive && b.gameObject.activeInHierarchy)
            {
                Call(b, "OnEnable");
                QueueStart(b);
            }
        }

        internal static void QueueStart(Behaviour b)
        {
            if (!b.started && !b.startQueued)
            {
                b.startQueued = true;
                startQueue.Add(b);
            }
        }

        internal static void AwakeTree(GameObject go)
        {
            if (!go.IsLive || !go.activeInHierarchy)
            {
                return;
            }
            foreach (var b in go.components.OfType<Behaviour>().ToList())
            {
                if (b.IsAlive && go.activeInHierarchy)
                {
                    Wake(b);
                }
            }
            foreach (var child in go.transform.children.ToList())
            {
                AwakeTree(child.gameObject);
            }
        }

        internal static void DisableTree(GameObject go)
        {
            foreach (var b in go.components.OfType<Behaviour>().ToList())
            {
                if (b.awoken && b.enabled && !b.destroyed)
                {
                    Call(b, "OnDisable");
                }
            }
            foreach (var child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                {
                    DisableTree(child.gameObject);
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay) => destroyQueue.Add((obj, Time.time + delay));

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (go.IsLive && go.activeInHierarchy)
                {
                    DisableTree(go);
                }
                DestroyTree(go);
                go.transform.parentField?.children.Remove(go.transform);
                go.transform.parentField = null;
            }
            else if (obj is Transform)
            {
                // Destroying a Transform here destroys its whole GameObject, whereas Unity refuses
                // to destroy a Transform component and only logs an error.
                DestroyNow(((Transform)obj).gameObject);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.awoken && b.enabled && c.gameObject.activeInHierarchy)
                {
                    Call(b, "OnDisable");
                }
                if (c is Behaviour bd && bd.awoken)
                {
                    Call(bd, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (var child in go.transform.children.ToList())
            {
                DestroyTree(child.gameObject);
            }
            foreach (var b in go.components.OfType<Behaviour>())
            {
                if (b.awoken && !b.destroyed)
                {
                    Call(b, "OnDestroy");
                }
            }
            foreach (var c in go.components)
            {
                c.destroyed = true;
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var co = new Coroutine { owner = owner, routine = routine, methodName = name };
            Step(co);
            if (!co.done)
            {
                coroutines.Add(co);
            }
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (var co in coroutines.Where(c => c.owner == owner && (name == null || c.methodName == name)))
            {
                co.done = true;
            }
        }

        static void Step(Coroutine co)
        {
            if (!co.owner.IsAlive || (co.owner.gameObject != null && !co.owner.gameObject.activeInHierarchy))
            {
                co.done = true;
            }
            if (co.done)
            {
                return;
            }
            if (!co.routine.MoveNext())
            {
                co.done = true;
                return;
            }
            // Only WaitForSeconds delays a coroutine here. Any other yielded value, a nested
            // IEnumerator or Coroutine included, resumes it on the next frame, while Unity waits
            // for a nested routine to finish.
            co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
        }

        static IEnumerable<Behaviour> LiveBehaviours()
        {
            foreach (var go in objects.ToList())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (var b in go.components.OfType<Behaviour>().ToList())
                {
                    if (b.started && b.enabled && b.IsAlive && go.activeInHierarchy)
                    {
                        yield return b;
                    }
                }
            }
        }

        static void RunStarts()
        {
            for (int i = 0; i < startQueue.Count; i++)
            {
                var b = startQueue[i];
                b.startQueued = false;
                if (b.IsAlive && !b.started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            startQueue.Clear();
        }

        internal static void Frame()
        {
            // A scene that SceneManager.LoadScene asked for loads at the start of the next frame,
            // before the old scene runs another physics step.
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                Load(name);
            }
            RunStarts();
            float dt = Time.frameStep * Time.timeScale;
            Time.time += dt;
            fixedClock += dt;
            // Every fixed step the clock has gathered runs in this frame, whereas Unity caps the
            // fixed steps of one frame by Time.maximumDeltaTime.
            while (fixedClock >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedClock -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (var b in LiveBehaviours())
                {
                    Call(b, "FixedUpdate");
                }
                Physics.Step();
                RunStarts();
            }
            Time.deltaTime = dt;
            foreach (var b in LiveBehaviours())
            {
                Call(b, "Update");
            }
            foreach (var co in coroutines.ToList())
            {
                if (!co.done && co.resumeAt <= Time.time + 1e-6f)
                {
                    Step(co);
                }
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var b in LiveBehaviours())
            {
                Call(b, "LateUpdate");
            }
            var due = destroyQueue.Where(d => d.at <= Time.time + 1e-6f).ToList();
            destroyQueue.RemoveAll(d => due.Contains(d));
            foreach (var d in due)
            {
                if (!ReferenceEquals(d.obj, null) && d.obj.IsAlive)
                {
                    DestroyNow(d.obj);
                }
            }
        }

        internal static void Clear()
        {
            foreach (var go in objects.Where(o => o.transform.parent == null).ToList())
            {
                DestroyNow(go);
            }
            objects.Clear();
            startQueue.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            contacts.Clear();
        }

        internal static void Load(string name)
        {
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            Clear();
            currentScene = name;
            suspendLifecycle++;
            try
            {
                build();
            }
            finally
            {
                suspendLifecycle--;
            }
            foreach (var go in objects.Where(o => o.transform.parent == null).ToList())
            {
                AwakeTree(go);
            }
        }

        internal static void Reset()
        {
            Clear();
            foreach (var asset in Resources.cache.Values)
            {
                asset.destroyed = true;
            }
            Resources.cache.Clear();
            scenes.Clear();
            currentScene = "";
            pendingScene = null;
            Time.Reset();
            fixedClock = 0f;
            PlayerPrefs.DeleteAll();
            Random.rnd = new System.Random(1);
            Application.isEditor = false;
            Application.isPlaying = true;
            Application.systemLanguage = SystemLanguage.English;
            Screen.width = 1080;
            Screen.height = 1920;
            Input.Reset();
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.Reset();
            AppodealAds.Unity.Api.Appodeal.Reset();
        }

        /// <summary>
        /// Overlap tests between the axis-aligned bounds of enabled colliders, after each physics
        /// step, sending the trigger and collision messages to both objects.
        /// </summary>
        internal static void PhysicsStep()
        {
            var colliders = objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<Collider>())
                .Where(c => c.enabled && c.IsAlive).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || (ra != null && ra == rb) || !a.bounds.Intersects(b.bounds))
                    {
                        continue;
                    }
                    now.Add((a, b));
                }
            }
            foreach (var (a, b) in now)
            {
                if (!Usable(a) || !Usable(b))
                {
                    continue;
                }
                bool trigger = a.isTrigger || b.isTrigger;
                // Solid contacts get only OnCollisionEnter here; Unity also sends OnCollisionStay
                // while they touch and OnCollisionExit when they part.
                if (!contacts.Contains((a, b)))
                {
                    if (trigger)
                    {
                        Send(a, b, "OnTriggerEnter", b, a);
                    }
                    else
                    {
                        Send(a, b, "OnCollisionEnter", new Collision(b), new Collision(a));
                    }
                }
                else if (trigger)
                {
                    Send(a, b, "OnTriggerStay", b, a);
                }
            }
            foreach (var (a, b) in contacts)
            {
                if (!now.Contains((a, b)) && Usable(a) && Usable(b) && (a.isTrigger || b.isTrigger))
                {
                    Send(a, b, "OnTriggerExit", b, a);
                }
            }
            contacts = now;
        }

        static bool Usable(Collider c) => c.IsAlive && c.enabled && c.gameObject.activeInHierarchy;

        static void Send(Collider a, Collider b, string message, object toA, object toB)
        {
            foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (m.IsAlive && Usable(a))
                {
                    Call(m, message, toA);
                }
            }
            foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (m.IsAlive && Usable(b))
                {
                    Call(m, message, toB);
                }
            }
        }
    }

    /// <summary>
    /// The stand-in's own API for the host program and the tests: scenes, assets, frames and a
    /// full reset of the shared world.
    /// </summary>
    public static class Host
    {
        public static void RegisterScene(string name, Action build) => World.scenes[name] = build;

        /// <summary>
        /// Builds the named scene at once, destroying the current one.
        /// </summary>
        public static void LoadScene(string name) => World.Load(name);

        public static string CurrentScene => World.currentScene;

        /// <summary>
        /// Registers an asset for Resources.Load; objects made inside build are assets.
        /// </summary>
        public static GameObject Asset(string path, Func<GameObject> build)
        {
            var go = MakeAsset(build);
            Resources.cache[path] = go;
            return go;
        }

        /// <summary>
        /// Makes a prefab: its scripts do not run and Find does not see it.
        /// </summary>
        public static GameObject MakeAsset(Func<GameObject> build)
        {
            World.buildingAssets++;
            try
            {
                return build();
            }
            finally
            {
                World.buildingAssets--;
            }
        }

        /// <summary>
        /// Runs one frame of Time.frameStep real seconds.
        /// </summary>
        public static void Frame() => World.Frame();

        /// <summary>
        /// Runs frames for the given real time; with timeScale 1 that is game time too.
        /// </summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Time.frameStep - 1e-4);
            for (int i = 0; i < frames; i++)
            {
                World.Frame();
            }
        }

        public static void Reset() => World.Reset();
    }
}
