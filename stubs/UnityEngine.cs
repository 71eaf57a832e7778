// Stand-in for the Unity engine: only the members that the game's scripts and the example host call.
// It keeps the scene's objects in memory and runs their scripts' Awake, Start and Update as Unity does;
// it draws nothing. The members marked "not Unity's" are the host's handles on it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static void Destroy(Object obj)
        {
            // Unity's Destroy also takes a component and removes the object only after the current
            // frame's Updates. This stub removes a GameObject at once and casts the argument, so
            // passing a component throws.
            GameObject.live.Remove((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
            gameObject.kept = true;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject gameObject in GameObject.live)
            {
                if (gameObject.activeSelf)
                {
                    found.AddRange(gameObject.components.FindAll(type.IsInstanceOfType));
                }
            }
            return found.ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            Object[] found = FindObjectsOfType(typeof(T));
            return found.Length > 0 ? (T)found[0] : null;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> live = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool kept;
        public string name;
        public bool activeSelf { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            live.Add(this);
        }

        public static GameObject Find(string name)
        {
            return live.Find(gameObject => gameObject.activeSelf && gameObject.name == name);
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.Find(component => component is T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            Engine.Call(component, "Awake");
            return component;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    // Not Unity's: the engine's loop, which Unity runs by itself.
    public static class Engine
    {
        // One frame: Start for each script on a live, active object that has not started yet, then Update for each.
        public static void Frame()
        {
            Object[] scripts = Object.FindObjectsOfType(typeof(MonoBehaviour));
            foreach (MonoBehaviour script in scripts)
            {
                if (!script.started && Running(script))
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (Running(script))
                {
                    Call(script, "Update");
                }
            }
        }

        private static bool Running(MonoBehaviour script)
        {
            return GameObject.live.Contains(script.gameObject) && script.gameObject.activeSelf;
        }

        // Unity calls these methods by name, private ones too.
        internal static void Call(Component component, string methodName)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1;
        }

        public static Color blue { get { return new Color(0, 0, 1); } }
        /// <summary>
        /// Unity's Color.yellow is (1, 0.92, 0.016), not (1, 1, 0) as here.
        /// </summary>
        public static Color yellow { get { return new Color(1, 1, 0); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color cyan { get { return new Color(0, 1, 1); } }
        public static Color magenta { get { return new Color(1, 0, 1); } }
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
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        // The upper bound is left out, as in Unity.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// This height is fixed, whereas Unity's Screen.height is the current screen's.
        /// </summary>
        public static int height = 1920;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are kept in memory only and are lost when the process ends. Unity's PlayerPrefs
        /// keep them on the device.
        /// </summary>
        private static Dictionary<string, int> saved = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            int value;
            saved.TryGetValue(key, out value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            saved[key] = value;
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

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier = Guid.NewGuid().ToString("N");
    }

    public enum KeyCode
    {
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow,
        Escape
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended
    }

    public struct Touch
    {
        public Vector3 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        // Not Unity's: the keys held and the touches of the current frame, set by the host.
        public static List<KeyCode> keys = new List<KeyCode>();
        public static List<Touch> touches = new List<Touch>();

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static int touchCount
        {
            get { return touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color;
    }

    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Not Unity's: the scenes asked for, in order, for the host to read. The scenes themselves are not here.
        public static List<string> asked = new List<string>();

        public static void LoadScene(string sceneName)
        {
            // Unity finishes a LoadScene in the next frame and loads the scene's objects. Here
            // every object not marked kept is dropped at once.
            GameObject.live.RemoveAll(gameObject => !gameObject.kept);
            asked.Add(sceneName);
        }
    }
}
