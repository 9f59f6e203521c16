// Stand-in for the Unity engine, the host that loads these scripts: the members that src/ and
// example/ call, and a small player loop that runs them frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static Object[] FindObjectsOfType(Type type)
        {
            return SceneManager.objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectsOfType(typeof(T)).FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public string tag;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            return component;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array here, unlike Unity, which throws.
            return SceneManager.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public System.Numerics.Vector3 position;
        public System.Numerics.Quaternion rotation;
        public Transform parent;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Animator : Behaviour
    {
        public void Play(string stateName)
        {
            Debug.Log("Animator plays " + stateName);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        // Each running coroutine or invoke, with the seconds of scaled time that it still waits.
        readonly Dictionary<IEnumerator, float> routines = new Dictionary<IEnumerator, float>();
        readonly Dictionary<IEnumerator, float> invokes = new Dictionary<IEnumerator, float>();

        // Awake, Start, Update and invoked methods are found by name, private or public.
        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Step(routines, routine);
        }

        public void StopAllCoroutines()
        {
            routines.Clear();
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Step(invokes, Repeat(methodName, time, repeatRate));
        }

        IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Call(methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }

        static void Step(Dictionary<IEnumerator, float> list, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                list[routine] = (routine.Current as WaitForSeconds)?.seconds ?? 0;
            }
            else
            {
                list.Remove(routine);
            }
        }

        internal void Tick(float scaledTime)
        {
            foreach (Dictionary<IEnumerator, float> list in new[] { routines, invokes })
            {
                foreach (IEnumerator routine in list.Keys.ToArray())
                {
                    // A routine stopped by another one in this same tick is skipped.
                    if (list.ContainsKey(routine) && (list[routine] -= scaledTime) <= 0.001f)
                    {
                        Step(list, routine);
                    }
                }
            }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static KeyCode? held;

        public static bool GetKey(KeyCode key)
        {
            return held == key;
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static int loadedLevel { get { return SceneManager.GetActiveScene().buildIndex; } }

        public static void LoadLevel(int index)
        {
            SceneManager.LoadScene(index);
        }

        public static void LoadLevel(string name)
        {
            SceneManager.LoadScene(name);
        }

        public static void OpenURL(string url)
        {
            // Only logs the link, where Unity opens it.
            Debug.Log("OpenURL " + url);
        }

        public static void Quit()
        {
            // Only raises quitting and the process goes on, unlike a Unity player, which closes.
            quitting?.Invoke();
        }
    }

    // Kept in PlayerPrefs.txt, a key=value line each.
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static readonly Dictionary<string, int> values = File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            // Each SetInt rewrites the file at once, where Unity writes prefs to disk on Save or
            // on quit.
            File.WriteAllLines(FileName, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    // What the host calls: a frame of dt seconds. Time advances first, resuming the waits and
    // invokes that it ends, then every Start due, then every Update.
    public static class PlayerLoop
    {
        internal static MonoBehaviour[] Scripts()
        {
            return Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToArray();
        }

        public static void Frame(float dt)
        {
            // Waiting coroutines resume here, before Start and Update, where Unity resumes them
            // after Update.
            foreach (MonoBehaviour script in Scripts())
            {
                script.Tick(dt * Time.timeScale);
            }
            foreach (MonoBehaviour script in Scripts().Where(s => s.enabled && !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            foreach (MonoBehaviour script in Scripts().Where(s => s.enabled))
            {
                script.Call("Update");
            }
            Input.held = null;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public class Scene
    {
        public string name;
        public int buildIndex;
        internal Action build;

        public GameObject[] GetRootGameObjects()
        {
            return SceneManager.objects.Where(o => o.transform.parent == null).ToArray();
        }
    }

    // A load drops the old objects with their coroutines, builds the scene, then runs its Awakes.
    public static class SceneManager
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Scene> scenes = new List<Scene>();
        static Scene active;

        public static void AddScene(string name, Action build)
        {
            scenes.Add(new Scene { name = name, buildIndex = scenes.Count, build = build });
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(string name)
        {
            LoadScene(scenes.FindIndex(s => s.name == name));
        }

        public static void LoadScene(int index)
        {
            // The load happens within this call, unlike Unity, where LoadScene completes in the
            // next frame; old objects are dropped with no OnDestroy.
            active = scenes[index];
            objects.Clear();
            active.build();
            foreach (MonoBehaviour script in PlayerLoop.Scripts())
            {
                // Awake runs only here, at load; Unity also calls it on components added later.
                script.Call("Awake");
            }
        }
    }
}
