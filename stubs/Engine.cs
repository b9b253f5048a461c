// Stand-in for the Unity engine, not the engine: the frame loop, messages, trigger overlaps, time,
// keys and randomness. The host (the example or a test) calls RunFrame, Prefab and Input.Hold/Release.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal const float step = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(GameObject target, double due)> destroys = new List<(GameObject, double)>();
        internal static bool running;
        static int frame;
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Game time is the frame count times 0.02, and deltaTime (611) is always 0.02. In Unity,
        /// both follow real frame time.
        /// </summary>
        internal static double now => frame * 0.02;

        /// <summary>
        /// A coroutine (body) or a pending Invoke (method), due at a game time.
        /// </summary>
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string method;
            public double due;
        }

        /// <summary>
        /// One frame of 0.02 s: Start where due, FixedUpdate, physics, Update, due coroutines and
        /// Invokes, then Destroys and a requested scene load.
        /// </summary>
        public static void RunFrame()
        {
            running = true;
            frame++;
            List<MonoBehaviour> waiting;
            while ((waiting = Behaviours().Where(b => !b.started).ToList()).Count > 0)
                foreach (MonoBehaviour behaviour in waiting)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            // FixedUpdate runs exactly once per frame, before Update. Unity can run it zero or
            // several times in one frame.
            foreach (MonoBehaviour behaviour in Behaviours())
                Send(behaviour, "FixedUpdate");
            Physics();
            // Start, FixedUpdate and Update reach every behaviour here, including those with
            // enabled set to false. Unity skips disabled ones.
            foreach (MonoBehaviour behaviour in Behaviours())
                Send(behaviour, "Update");
            foreach (Routine routine in routines.ToList())
                if (routines.Contains(routine) && routine.due <= now + 1e-6)
                {
                    if (routine.body != null)
                        Resume(routine);
                    else
                    {
                        routines.Remove(routine);
                        Send(routine.owner, routine.method);
                    }
                }
            foreach (var destroy in destroys.Where(d => d.due <= now + 1e-6).ToList())
            {
                destroys.Remove(destroy);
                Remove(destroy.target);
            }
            Input.EndFrame();
            running = false;
            SceneManager.LoadPending();
        }

        /// <summary>
        /// Takes a template out of the running scene: its scripts never run, and Instantiate copies it.
        /// </summary>
        public static GameObject Prefab(GameObject root)
        {
            foreach (Transform part in root.transform.GetComponentsInChildren<Transform>())
                objects.Remove(part.gameObject);
            return root;
        }

        internal static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        internal static void Awake(IEnumerable<MonoBehaviour> behaviours)
        {
            foreach (MonoBehaviour behaviour in behaviours)
                Send(behaviour, "Awake");
        }

        internal static void Resume(Routine routine)
        {
            routines.Remove(routine);
            if (routine.body.MoveNext())
            {
                routine.due = now + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
                routines.Add(routine);
            }
        }

        internal static void Remove(GameObject target)
        {
            target.transform.parent?.children.Remove(target.transform);
            foreach (Transform part in target.transform.GetComponentsInChildren<Transform>())
            {
                objects.Remove(part.gameObject);
                part.gameObject.destroyed = true;
                part.gameObject.components.ForEach(c => c.destroyed = true);
            }
            routines.RemoveAll(r => r.owner.destroyed);
        }

        internal static void Clear()
        {
            foreach (GameObject target in objects.ToList())
                Remove(target);
            destroys.Clear();
            touching.Clear();
        }

        /// <summary>
        /// Sends a message by name, to private methods too, as the engine does.
        /// </summary>
        static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            var key = (behaviour.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        /// <summary>
        /// Each Rigidbody2D's velocity moves its transform; then trigger Enter, Stay and Exit between
        /// enabled BoxCollider2Ds, at least one of them a trigger.
        /// </summary>
        static void Physics()
        {
            // Velocity moves the transform directly. Nothing blocks solid colliders, so bodies
            // pass through walls and each other, unlike in Unity.
            foreach (Rigidbody2D body in objects.SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList())
                body.transform.position += (Vector3)(body.velocity * step);
            List<BoxCollider2D> colliders = objects.SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList();
            var touchingNow = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if ((colliders[i].isTrigger || colliders[j].isTrigger) && Overlap(colliders[i], colliders[j]))
                        touchingNow.Add((colliders[i], colliders[j]));
            foreach (var pair in touchingNow)
                Tell(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in touching.Where(p => !touchingNow.Contains(p)).ToList())
                Tell(pair, "OnTriggerExit2D");
            touching = touchingNow;
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector2 centreA = (Vector2)a.transform.position + a.offset, centreB = (Vector2)b.transform.position + b.offset;
            // Boxes that only touch at an edge do not count as overlapping. Rotation and scale
            // play no part.
            return Math.Abs(centreA.x - centreB.x) * 2 < a.size.x + b.size.x && Math.Abs(centreA.y - centreB.y) * 2 < a.size.y + b.size.y;
        }

        static void Tell((BoxCollider2D, BoxCollider2D) pair, string message)
        {
            foreach (var (self, other) in new[] { pair, (pair.Item2, pair.Item1) })
                if (!self.destroyed)
                    foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                        Send(behaviour, message, other);
        }
    }

    public static class Time
    {
        public static float time => (float)Engine.now;

        public static float deltaTime => Engine.step;
    }

    public enum KeyCode
    {
        W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow, J, K, B, P, R, Space,
    }

    /// <summary>
    /// The host holds and releases keys; GetKeyDown is true only in the frame a key went down.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static void Hold(KeyCode key)
        {
            if (held.Add(key))
                down.Add(key);
        }

        public static void Release(KeyCode key) => held.Remove(key);

        internal static void EndFrame() => down.Clear();
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);

        public static void InitState(int seed) => generator = new System.Random(seed);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class HideInInspector : Attribute { }

    public class SerializeField : Attribute { }
}
