// Stand-in for the Unity engine, not the engine: the components the scripts use. Nothing is drawn
// or played: a clip has a name and a length, and the host prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    /// <summary>
    /// Parameters by name; there is no state machine behind them.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        readonly SortedSet<string> triggers = new SortedSet<string>();

        public void SetFloat(string name, float value) => floats[name] = value;

        public void SetInteger(string name, int value) => integers[name] = value;

        public int GetInteger(string name) => integers.TryGetValue(name, out int value) ? value : 0;

        /// <summary>
        /// No script sets a bool, so each holds its default, false.
        /// </summary>
        public bool GetBool(string name) => false;

        public void SetTrigger(string name) => triggers.Add(name);

        /// <summary>
        /// Returns every parameter to its default.
        /// </summary>
        public void Rebind()
        {
            floats.Clear();
            integers.Clear();
            triggers.Clear();
        }

        /// <summary>
        /// For the host: the integer parameters that are not zero, and the triggers set since the
        /// last call, which it takes (the animation plays them once).
        /// </summary>
        public string TakeParameters()
        {
            string shown = string.Join(" ", integers.Where(p => p.Value != 0).Select(p => p.Key + "=" + p.Value).Concat(triggers));
            triggers.Clear();
            return shown;
        }
    }

    /// <summary>
    /// No sound is played: clip is what the host shows as playing.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() { }

        public void Stop() { }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Slider : Behaviour
    {
        public float maxValue = 1;
        float current;

        public float value { get => current; set => current = Math.Clamp(value, 0, maxValue); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    /// <summary>
    /// The host registers each scene by name with the code that builds it (the build settings).
    /// </summary>
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string active, pending;

        public static void AddScene(string name, Action build) => scenes[name] = build;

        public static Scene GetActiveScene() => new Scene { name = active };

        /// <summary>
        /// Ends the current scene's objects and builds the named one, at the end of the frame when
        /// a frame is running; Awake then runs on all of its objects.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
            if (!Engine.running)
                LoadPending();
        }

        internal static void LoadPending()
        {
            if (pending == null)
                return;
            Action build = scenes[pending];
            active = pending;
            pending = null;
            Engine.Clear();
            build();
            Engine.Awake(Engine.Behaviours());
        }
    }
}
