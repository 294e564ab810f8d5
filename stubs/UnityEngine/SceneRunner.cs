// Stand-in for Unity's player loop, written for this project (not Unity's code). SceneRunner is the one class
// here that is not Unity API: the host and the tests use it to run frames of the stand-in's single scene. It also
// holds the engine's internals: object life (Awake, OnEnable, OnDisable, OnDestroy), messages by reflection,
// coroutines and deferred destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the scene frame by frame. Each frame: waiting for the replies to the WWW requests made before it,
    /// Start for components that have not started (also those that come alive during it), FixedUpdate, Update,
    /// coroutines, animations, LateUpdate, the destructions that are due, then game time moves on by 0.02 s.
    /// </summary>
    public static class SceneRunner
    {
        internal const float Step = 0.02f;
        const int Seed = 12345;

        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<WWW> s_PendingWww = new List<WWW>();
        static readonly List<KeyValuePair<Object, double>> s_Destroys = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();
        internal static System.Random s_Random = new System.Random(Seed);
        internal static int s_FrameCount;
        static int s_FramesDone;

        /// <summary>
        /// Exceptions thrown by messages, coroutines and SendMessage targets (each is also logged as an error).
        /// </summary>
        public static List<Exception> Exceptions { get; } = new List<Exception>();

        /// <summary>
        /// Where Debug.Log, LogWarning and LogError write; null keeps them silent.
        /// </summary>
        public static TextWriter Log { get; set; }

        /// <summary>
        /// The folder Resources.Load reads.
        /// </summary>
        public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        // Game time at the start of the current frame.
        internal static double Now => s_FramesDone * 0.02;

        /// <summary>
        /// Destroys every scene object at once (with OnDisable and OnDestroy), drops coroutines, pending
        /// destructions and requests, the Resources cache and Exceptions, sets time and frame count to 0 and
        /// re-seeds Random.
        /// </summary>
        public static void Reset()
        {
            for (int pass = 0; pass < 10 && s_Roots.Count > 0; pass++)
            {
                Array.ForEach(s_Roots.ToArray(), DestroyNow);
            }
            s_Roots.Clear();
            s_Coroutines.Clear();
            s_PendingWww.Clear();
            s_Destroys.Clear();
            Resources.Clear();
            Exceptions.Clear();
            s_FrameCount = 0;
            s_FramesDone = 0;
            s_Random = new System.Random(Seed);
            AudioListener.volume = 1f;
        }

        public static void RunFrame()
        {
            s_FrameCount++;
            // Every request made before this frame is answered by now, so one request takes one frame and runs
            // repeat whatever the network's speed.
            List<WWW> requests = new List<WWW>(s_PendingWww);
            requests.ForEach(w => w.Wait());
            // Start again for what came alive in a Start, until none is left.
            List<MonoBehaviour> starting;
            for (int pass = 0; pass < 100 && (starting = Collect<MonoBehaviour>().FindAll(b => !b.m_Started && b.IsLive)).Count > 0; pass++)
            {
                foreach (MonoBehaviour b in starting)
                {
                    if (!b.m_Started && b.IsLive)
                    {
                        b.m_Started = true;
                        Send(b, "Start", null, false);
                    }
                }
            }
            CallStarted("FixedUpdate");
            CallStarted("Update");
            Array.ForEach(s_Coroutines.ToArray(), co => { if (!co.m_Done && co.Ready()) co.Step(); });
            s_Coroutines.RemoveAll(co => co.m_Done);
            Collect<Animation>().FindAll(a => a.IsLive).ForEach(a => a.Advance(Step));
            CallStarted("LateUpdate");
            List<KeyValuePair<Object, double>> due = s_Destroys.FindAll(d => d.Value <= Now + 1e-6);
            s_Destroys.RemoveAll(d => d.Value <= Now + 1e-6);
            due.ForEach(d => DestroyNow(d.Key));
            s_PendingWww.RemoveAll(requests.Contains);
            s_FramesDone++;
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++)
                RunFrame();
        }

        /// <summary>
        /// Runs frames until at least s seconds of game time have passed.
        /// </summary>
        public static void RunSeconds(float s)
        {
            RunFrames((int)Math.Ceiling(s / Step - 1e-4));
        }

        /// <summary>
        /// Runs frames until cond holds (checked before each frame); false if it still fails after maxFrames.
        /// </summary>
        public static bool RunUntil(Func<bool> cond, int maxFrames = 10000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (cond())
                {
                    return true;
                }
                RunFrame();
            }
            return cond();
        }

        /// <summary>
        /// Runs one frame, then frames until no WWW request is pending (each request is answered by the start of
        /// the frame after the one that made it, and counts as pending to the end of that frame) and no coroutine
        /// still waits on one. False if that takes more than maxFrames.
        /// </summary>
        public static bool RunUntilIdle(int maxFrames = 10000)
        {
            RunFrame();
            return RunUntil(() => s_PendingWww.Count == 0 && !s_Coroutines.Exists(co => co.WaitsForWww), maxFrames - 1);
        }

        // Components of type T on the active objects of the scene, parents first, taken before a phase runs.
        static List<T> Collect<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject root in s_Roots.ToArray())
            {
                Collect(root, found);
            }
            return found;
        }

        static void Collect<T>(GameObject go, List<T> found) where T : Component
        {
            if (go.m_ActiveSelf)
            {
                found.AddRange(go.m_Components.OfType<T>());
                go.transform.m_Children.ForEach(child => Collect(child.gameObject, found));
            }
        }

        // An Update-like message for every live behaviour that has had Start, as the scene was when it began.
        static void CallStarted(string message)
        {
            Collect<MonoBehaviour>().ForEach(b => { if (b.m_Started && b.IsLive) Send(b, message, null, false); });
        }

        internal static void SetScene(GameObject go, bool inScene)
        {
            go.m_InScene = inScene;
            go.transform.m_Children.ForEach(child => SetScene(child.gameObject, inScene));
        }

        // After a change that may have brought go (and the active objects under it) to life or out of it.
        internal static void AliveChanged(GameObject go, bool wasAlive)
        {
            if (go.IsAlive && !wasAlive)
                Activate(go);
            else if (wasAlive && !go.IsAlive)
                Deactivate(go);
        }

        // go has come alive: Awake and OnEnable for its components, then for its active children.
        internal static void Activate(GameObject go)
        {
            // Each step checks again, as a message may have deactivated or moved objects.
            foreach (Component c in go.m_Components.ToArray())
            {
                if (go.IsAlive)
                    WakeUp(c);
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                if (go.IsAlive && child.gameObject.m_ActiveSelf && ReferenceEquals(child.m_Parent, go.transform))
                    Activate(child.gameObject);
            }
        }

        // A component on a live object: Awake once, then OnEnable if it is enabled and has not had it.
        internal static void WakeUp(Component c)
        {
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                Send(c, "Awake");
            }
            if (!c.m_EnableSent && c.IsLive)
            {
                c.m_EnableSent = true;
                Send(c, "OnEnable");
            }
        }

        // go is no longer alive: OnDisable for it and its active children; their coroutines stop.
        static void Deactivate(GameObject go)
        {
            Array.ForEach(go.m_Components.ToArray(), Disable);
            StopCoroutines(co => ReferenceEquals(co.m_Owner.m_GameObject, go));
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                if (child.gameObject.m_ActiveSelf)
                    Deactivate(child.gameObject);
            }
        }

        internal static void Disable(Component c)
        {
            if (c.m_EnableSent)
            {
                c.m_EnableSent = false;
                Send(c, "OnDisable");
            }
        }

        // An engine message to a component; only MonoBehaviours have them.
        static void Send(Component c, string message)
        {
            if (c is MonoBehaviour b)
                Send(b, message, null, false);
        }

        internal static void QueueDestroy(Object obj, float delay) => s_Destroys.Add(new KeyValuePair<Object, double>(obj, Now + delay));

        // Destroys at once: OnDisable where it was enabled, OnDestroy where it had Awake, then the object is gone
        // (== null) and out of the hierarchy.
        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_Destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (go.IsAlive)
                    Deactivate(go);
                Kill(go);
                Transform parent = go.transform.m_Parent;
                go.transform.m_Parent = null;
                if ((object)parent != null)
                    parent.m_Children.Remove(go.transform);
                else
                    s_Roots.Remove(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. Destroy the game object instead.");
            }
            else if (obj is Component c)
            {
                Disable(c);
                Kill(c);
                c.m_GameObject.m_Components.Remove(c);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        static void Kill(GameObject go)
        {
            Array.ForEach(go.m_Components.ToArray(), Kill);
            go.m_Destroyed = true;
            Array.ForEach(go.transform.m_Children.ToArray(), child => Kill(child.gameObject));
        }

        static void Kill(Component c)
        {
            if (c.m_Destroyed)
                return;
            if (c.m_Awoken)
                Send(c, "OnDestroy");
            c.m_Destroyed = true;
            StopCoroutines(co => ReferenceEquals(co.m_Owner, c));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                throw new ArgumentNullException(nameof(routine));
            }
            if (!owner.m_GameObject.IsAlive)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine);
            s_Coroutines.Add(co);
            co.Step();
            return co;
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            s_Coroutines.FindAll(match).ForEach(co => co.m_Done = true);
        }

        /// <summary>
        /// Calls the message method of that name on target, as Unity does: private ones and those of base classes
        /// included, the most derived first; with a value, a one-parameter method that takes it is preferred, else
        /// a parameterless one. A method returning IEnumerator is started as a coroutine. An exception it throws is
        /// reported. False if target has no such method.
        /// </summary>
        internal static bool Send(MonoBehaviour target, string name, object value, bool hasValue)
        {
            MethodInfo m = (hasValue ? FindMethod(target.GetType(), name, 1, value) : null) ?? FindMethod(target.GetType(), name, 0);
            if (m == null)
                return false;
            try
            {
                if (m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value }) is IEnumerator routine)
                    target.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
            }
            return true;
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameterCount, object value = null)
        {
            foreach (MethodInfo m in Methods(type, name))
            {
                ParameterInfo[] parameters = m.GetParameters();
                Type p = parameterCount == 1 && parameters.Length == 1 ? parameters[0].ParameterType : null;
                if (parameters.Length == parameterCount && (p == null || (value == null ? !p.IsValueType : p.IsInstanceOfType(value))))
                    return m;
            }
            return null;
        }

        static MethodInfo[] Methods(Type type, string name)
        {
            if (!s_Methods.TryGetValue((type, name), out MethodInfo[] found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && !m.IsGenericMethodDefinition));
                }
                found = s_Methods[(type, name)] = list.ToArray();
            }
            return found;
        }

        // An exception from game code that the engine called: logged and kept, and the frame goes on.
        internal static void Report(Exception e)
        {
            Debug.LogError(e);
            Exceptions.Add(e);
        }
    }
}
