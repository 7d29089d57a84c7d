// Stand-in for the Unity engine (not rebuilt): the objects, components and services that the
// game's scripts and the host call, and a frame loop (Engine) that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public class GameObject
    {
        private static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string name;
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            // Every object gets a RectTransform here, so a cast of transform to RectTransform
            // always succeeds; in Unity only UI objects carry one and others get a plain
            // Transform.
            transform = AddComponent<RectTransform>();
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity also stops the object's coroutines when it is
            // deactivated, which this stub never does.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.unstarted.Add(behaviour);
            }
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>An active object by its path from a root object.</summary>
        public static GameObject Find(string path)
        {
            string[] names = path.Split('/', 2);
            foreach (GameObject root in all.Where(go => go.transform.parent == null && go.name == names[0]).ToArray())
            {
                Transform found = names.Length == 1 ? root.transform : root.transform.Find(names[1]);
                if (found != null && found.gameObject.activeInHierarchy)
                {
                    return found.gameObject;
                }
            }
            return null;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
        {
            if (!includeInactive && !gameObject.activeSelf)
            {
                return new T[0];
            }
            return gameObject.components.OfType<T>()
                .Concat(transform.children.SelectMany(child => child.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        /// <summary>A child by its slash path, inactive ones too.</summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string name in path.Split('/'))
            {
                found = found?.children.FirstOrDefault(child => child.gameObject.name == name);
            }
            return found;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    /// <summary>A blank placeholder image with a name.</summary>
    public class Sprite
    {
        public string name;
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime : WaitForSeconds
    {
        public WaitForSecondsRealtime(float time) : base(time)
        {
        }
    }

    /// <summary>The frame loop: Start before a behaviour's first frame, Update every frame, then the coroutines that are due.</summary>
    public static class Engine
    {
        private class Routine
        {
            public object owner;
            public IEnumerator body;
            public double resumeAt;
        }

        private static readonly Stopwatch clock = Stopwatch.StartNew();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<Action> updates = new List<Action>();
        internal static readonly List<MonoBehaviour> unstarted = new List<MonoBehaviour>();

        internal static double Now
        {
            get { return clock.Elapsed.TotalSeconds; }
        }

        /// <summary>Runs frames on the real clock for that long; one frame at least.</summary>
        public static void Run(double seconds)
        {
            double end = Now + seconds;
            do
            {
                Frame();
                Thread.Sleep(10);
            }
            while (Now < end);
        }

        private static void Frame()
        {
            MonoBehaviour[] starting = unstarted.ToArray();
            unstarted.Clear();
            foreach (MonoBehaviour behaviour in starting)
            {
                // Start and Update run for every behaviour added, whether its object is active or
                // not; Unity calls them only on active objects with enabled behaviours.
                Method(behaviour, "Start")?.Invoke();
                Action update = Method(behaviour, "Update");
                if (update != null)
                {
                    updates.Add(update);
                }
            }
            foreach (Action update in updates.ToArray())
            {
                update();
            }
            Input.keyDown = null;
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.resumeAt <= Now && routines.Contains(routine))
                {
                    Step(routine);
                }
            }
        }

        private static Action Method(MonoBehaviour behaviour, string name)
        {
            MethodInfo method = behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            return method == null ? null : (Action)method.CreateDelegate(typeof(Action), behaviour);
        }

        internal static void StartCoroutine(object owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        internal static void StopCoroutines(object owner)
        {
            routines.RemoveAll(routine => routine.owner == owner);
        }

        private static void Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            // WaitForSeconds and WaitForSecondsRealtime both count real clock seconds here; in
            // Unity WaitForSeconds follows scaled game time.
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.resumeAt = Now + (wait != null ? wait.seconds : 0);
        }
    }

    public static class Application
    {
        /// <summary>True: this stand-in is the editor's play mode.</summary>
        public static bool isEditor
        {
            get { return true; }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    /// <summary>Saved data on the device, kept in memory.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            // A value saved with SetString reads back through GetInt whenever it parses as a whole
            // number, so the host's pref command can set counts and levels; Unity keeps ints and
            // strings apart and returns the default.
            return values.TryGetValue(key, out string value) && int.TryParse(value, out int number) ? number : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value.ToString();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        /// <summary>The key that went down this frame: the host sets it, the frame loop clears it.</summary>
        public static KeyCode? keyDown;

        public static bool GetKeyDown(KeyCode key)
        {
            return keyDown == key;
        }
    }

    /// <summary>The Android device: it logs each call.</summary>
    public class AndroidJavaObject
    {
        private readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log("Android " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();

        /// <summary>The host registers how to build the object tree under a path.</summary>
        public static void Register(string path, Func<GameObject> prefab)
        {
            prefabs[path] = prefab;
        }

        /// <summary>A new copy of the object tree registered under the path.</summary>
        public static T Load<T>(string path) where T : class
        {
            // Each call builds a fresh tree that is already in the scene and active; Unity's
            // Resources.Load returns the prefab asset, which needs Instantiate to appear in the
            // scene.
            return prefabs.TryGetValue(path, out Func<GameObject> prefab) ? prefab() as T : null;
        }
    }
}
