// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement), which can't be had here:
// objects and their components, the frame loop, coroutines, input, time and scene loading, with only
// the members that the game calls. Engine is the host's side: it loads scenes and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static T[] FindObjectsOfType<T>() => Engine.objects.SelectMany(o => o.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string name;
        public bool activeSelf = true;
        public bool activeInHierarchy => activeSelf; // objects here have no parents
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent(new Transform());
            Engine.objects.Add(this);
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// Takes a component already built, so that its constructor and field initialisers have run.
        /// </summary>
        public T AddComponent<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 eulerAngles => rotation.eulerAngles;

        /// <summary>
        /// Turns about y only, to face the target.
        /// </summary>
        public void LookAt(Vector3 target) =>
            rotation = Quaternion.Euler(0, (float)(Math.Atan2(target.x - position.x, target.z - position.z) * 180 / Math.PI), 0);
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, started;

        /// <summary>
        /// Runs the routine to its first yield at once; the frames go on with it.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { routine = routine };
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        internal void Call(string message) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal bool done;
        int steppedFrame;
        float resumeTime;
        Coroutine waitFor;

        internal bool Ready => !done && Time.frameCount > steppedFrame && Time.time >= resumeTime && (waitFor == null || waitFor.done);

        internal void Step()
        {
            steppedFrame = Time.frameCount;
            done = !routine.MoveNext();
            waitFor = routine.Current as Coroutine;
            resumeTime = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class SerializeField : Attribute { }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    public static class Time
    {
        public const float deltaTime = 0.05f;
        public static int frameCount;
        public static float time => frameCount * deltaTime;
    }

    public enum KeyCode { Tab, U, I, Equals, Minus, G, H, J, K, L, Semicolon }

    public static class Input
    {
        /// <summary>
        /// What the host presses for one frame: a KeyCode, a button's name or a mouse button's number.
        /// </summary>
        public static readonly HashSet<object> down = new HashSet<object>();
        /// <summary>
        /// Axes the host holds until it sets them again.
        /// </summary>
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetButtonDown(string name) => down.Contains(name);
        public static bool GetMouseButtonDown(int button) => down.Contains(button);
        public static float GetAxisRaw(string name) => axes.TryGetValue(name, out float value) ? value : 0;
    }

    public static class Engine
    {
        /// <summary>
        /// The host's builder for each scene's name.
        /// </summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string sceneName;
        internal static string sceneToLoad;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>
        /// Drops the scene's objects and coroutines, builds the named scene and wakes its components.
        /// </summary>
        public static void Load(string name)
        {
            objects.Clear();
            coroutines.Clear();
            sceneName = name;
            scenes[name]();
            Wake();
        }

        /// <summary>
        /// One frame: Awake for components not yet awake, then Start for those not yet started,
        /// Update, coroutines, LateUpdate, and last a scene load asked for in it.
        /// </summary>
        public static void Frame()
        {
            Time.frameCount++;
            Wake();
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                behaviour.Call("Update");
            }
            foreach (Coroutine coroutine in coroutines.Where(c => c.Ready).ToList())
            {
                coroutine.Step();
            }
            coroutines.RemoveAll(c => c.done);
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                behaviour.Call("LateUpdate");
            }
            Input.down.Clear();
            if (sceneToLoad != null)
            {
                Load(sceneToLoad);
                sceneToLoad = null;
            }
        }

        /// <summary>
        /// Runs frames for that many seconds.
        /// </summary>
        public static void Run(float seconds)
        {
            for (float time = 0; time < seconds; time += Time.deltaTime)
            {
                Frame();
            }
        }

        static void Wake()
        {
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.awake))
            {
                behaviour.awake = true;
                behaviour.Call("Awake");
            }
        }

        static List<MonoBehaviour> Behaviours() => Object.FindObjectsOfType<MonoBehaviour>().ToList();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene is swapped at the end of this frame.
        /// </summary>
        public static void LoadScene(string name) => Engine.sceneToLoad = name;
    }
}
