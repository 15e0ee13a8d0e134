// Stand-in for the Unity engine, not Unity itself: only the members that src/ calls, plus the
// player loop that the start drives them with, written from how src/ uses them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void DontDestroyOnLoad(Object target)
        {
            if (target is GameObject gameObject)
            {
                gameObject.kept = true;
            }
        }
    }

    public class GameObject : Object
    {
        // The objects of the loaded scenes, and those that DontDestroyOnLoad keeps.
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public bool activeSelf = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            live.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            PlayerLoop.Call(component, "Awake");
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public class Transform : Component
    {
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public static class Mathf
    {
        public static float InverseLerp(float a, float b, float value)
        {
            return a == b ? 0f : Math.Clamp((value - a) / (b - a), 0f, 1f);
        }
    }

    public class Animator : Component
    {
        public void SetTrigger(string name)
        {
            Debug.Log(gameObject.name + " trigger " + name);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log(clip == null ? gameObject.name + " has no clip to play" : gameObject.name + " plays " + clip.name);
        }
    }

    public static class Resources
    {
        // A clip for the file under Resources beside the program whose path, less its extension, is path.
        public static Object Load(string path)
        {
            string root = Path.Combine(AppContext.BaseDirectory, "Resources");
            foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
            {
                if (Path.ChangeExtension(Path.GetRelativePath(root, file), null).Replace('\\', '/') == path)
                {
                    return new AudioClip { name = Path.GetFileName(path) };
                }
            }
            return null;
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
    }

    public enum KeyCode
    {
        W,
        UpArrow,
        Space
    }

    public static class Input
    {
        internal static KeyCode? keyDown;

        public static bool GetKeyDown(KeyCode key)
        {
            return keyDown == key;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    // What the engine does between scripts: frames, and calling a script's methods by name.
    public static class PlayerLoop
    {
        public static IEnumerable<T> Live<T>()
        {
            return GameObject.live.SelectMany(gameObject => gameObject.components).OfType<T>();
        }

        // One frame, with key pressed in it: Start once before a script's first Update, then Update,
        // for the scripts of active objects.
        public static void Frame(KeyCode? key)
        {
            Input.keyDown = key;
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().ToList())
            {
                if (behaviour.gameObject.activeSelf)
                {
                    if (!behaviour.started)
                    {
                        behaviour.started = true;
                        Call(behaviour, "Start");
                    }
                    Call(behaviour, "Update");
                }
            }
            Input.keyDown = null;
        }

        // Calls the method, public or private, that takes these string arguments; false where there is none.
        public static bool Call(Component component, string method, params string[] args)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            MethodInfo info = component.GetType().GetMethod(method, flags, args.Select(arg => typeof(string)).ToArray());
            info?.Invoke(component, args);
            return info != null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The build settings: each scene that the start registers, with what creates its objects.
        internal static readonly Dictionary<string, Action> buildSettings = new Dictionary<string, Action>();

        public static void LoadScene(string sceneName)
        {
            if (sceneName == null || !buildSettings.TryGetValue(sceneName, out Action create))
            {
                Debug.Log("Error: scene '" + sceneName + "' is not in the build settings");
                return;
            }
            GameObject.live.RemoveAll(gameObject => !gameObject.kept);
            create();
        }
    }
}
