// Stand-in for the Unity engine, a host program that is not rebuilt here: only the members the
// game's scripts call, behaving as Unity documents, and the host's scene list and frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static readonly List<Object> doomed = new List<Object>();
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o)
        {
            return o != null && !o.destroyed;
        }

        /// <summary>
        /// Destroys the object at the end of the frame; a GameObject takes its components along.
        /// </summary>
        public static void Destroy(Object obj)
        {
            doomed.Add(obj);
        }

        internal static void Flush()
        {
            foreach (Object o in doomed)
            {
                o.destroyed = true;
                (o as GameObject)?.components.ForEach(c => c.destroyed = true);
            }
            doomed.Clear();
        }

        /// <summary>
        /// Unity also accepts a component here and keeps its GameObject; this cast throws for
        /// anything but a GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Host.Live().SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public string tag;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Host.Objects.Add(this);
            AddComponent<Transform>();
        }

        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// Only the flag changes; Unity would at once run OnEnable, and Awake on first activation,
        /// while here Awake waits for the next frame.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unlike Unity, adding a script does not call its Awake; the host wakes it at the next
            // Load or frame.
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject FindWithTag(string tag)
        {
            // An undefined tag gives null here, unlike Unity, which throws.
            return Host.Live().FirstOrDefault(o => o.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component
    {
    }

    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
    }

    public class AudioListener : Behaviour
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;

        public void PlayOneShot(AudioClip clip)
        {
            // Prints the clip name instead of playing it, and ignores volume.
            Console.WriteLine("Sound: " + clip.name);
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

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal float wait;

        /// <summary>
        /// Runs the routine to its next yield; false when it has ended.
        /// </summary>
        internal bool Resume()
        {
            if (!body.MoveNext())
            {
                return false;
            }
            wait = (body.Current as WaitForSeconds)?.seconds ?? 0;
            return true;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, body = routine };
            if (coroutine.Resume())
            {
                Host.Routines.Add(coroutine);
            }
            return coroutine;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Host.Routines.RemoveAll(c => c.body == routine);
        }
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Held in memory only: nothing is written to disk, so prefs last as long as the process.
        /// </summary>
        internal static readonly SortedDictionary<string, int> All = new SortedDictionary<string, int>();

        public static bool HasKey(string key)
        {
            return All.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return All.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            All[key] = value;
        }

        public static void DeleteAll()
        {
            All.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
        }

        /// <summary>
        /// Prints instead of quitting; the process goes on.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("Quit");
        }
    }

    /// <summary>
    /// The host's side: the scenes in build order and the frame loop.
    /// </summary>
    public static class Host
    {
        public const float Step = 0.02f;
        public static (string name, Action build)[] Scenes;
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Coroutine> Routines = new List<Coroutine>();
        internal static int Scene;
        internal static string Pending;

        internal static IEnumerable<GameObject> Live()
        {
            return Objects.Where(o => o && o.activeSelf).ToList();
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Live().SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
        }

        static void Call(MonoBehaviour behaviour, string method)
        {
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
        }

        static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
        }

        /// <summary>
        /// Drops every object not kept (all of them when fresh) and builds the named scene.
        /// </summary>
        public static void Load(string name, bool fresh = false)
        {
            Objects.Where(o => fresh || !o.kept).ToList().ForEach(Object.Destroy);
            Object.Flush();
            Objects.RemoveAll(o => !o);
            if (fresh)
            {
                Time.timeScale = 1;
            }
            Scene = Array.FindIndex(Scenes, s => s.name == name);
            Scenes[Scene].build();
            Behaviours().ForEach(Wake);
            Object.Flush();
        }

        /// <summary>
        /// Runs one frame; input, such as a pressed button, comes after the Start calls, as Unity's
        /// event system does.
        /// </summary>
        public static void Frame(float seconds, Action input = null)
        {
            Time.deltaTime = seconds * Time.timeScale;
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
            {
                Wake(behaviour);
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            input?.Invoke();
            Behaviours().ForEach(b => Call(b, "Update"));
            foreach (Coroutine coroutine in Routines.ToList())
            {
                bool running = coroutine.owner && coroutine.owner.gameObject.activeSelf;
                if (!running || ((coroutine.wait -= Time.deltaTime) <= 0 && !coroutine.Resume()))
                {
                    Routines.Remove(coroutine);
                }
            }
            Object.Flush();
            if (Pending != null)
            {
                string name = Pending;
                Pending = null;
                Load(name);
            }
        }

        /// <summary>
        /// Runs the game for a span of time in fixed frames.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Step); i > 0; i--)
            {
                Frame(Step);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { name = Host.Scenes[Host.Scene].name, buildIndex = Host.Scene };
        }

        public static void LoadScene(string sceneName)
        {
            Host.Pending = sceneName;
        }

        /// <summary>
        /// Returns nothing, unlike Unity's AsyncOperation, and loads just as LoadScene does.
        /// </summary>
        public static void LoadSceneAsync(string sceneName)
        {
            Host.Pending = sceneName;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
