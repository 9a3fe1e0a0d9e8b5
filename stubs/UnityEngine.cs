// Stand-in for the Unity engine (UnityEngine): only the members that the module calls, plus
// PlayerLoop, the frame step that the host's frame loop calls in place of Unity's player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        static string Setting(string name, string fallback)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Setting("PERSISTENT_DATA_PATH", "persistent")).FullName; }
        }

        public static string streamingAssetsPath
        {
            get { return Setting("STREAMING_ASSETS_PATH", Path.Combine(AppContext.BaseDirectory, "StreamingAssets")); }
        }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

        public static void Quit() { PlayerLoop.QuitRequested = true; }
    }

    /// <summary>Runs the coroutines one step a frame; the host calls Step once a frame.</summary>
    public static class PlayerLoop
    {
        static readonly List<IEnumerator> s_routines = new List<IEnumerator>();

        public static bool QuitRequested { get; internal set; }

        /// <summary>Coroutines not yet finished (each web request runs in one).</summary>
        public static int Running { get { return s_routines.Count; } }

        internal static void Add(IEnumerator routine) { s_routines.Add(routine); }

        public static void Step()
        {
            foreach (IEnumerator routine in s_routines.ToArray())
            {
                AsyncOperation wait = routine.Current as AsyncOperation;
                if (wait != null && !wait.isDone) continue;
                try
                {
                    if (routine.MoveNext()) continue;
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
                s_routines.Remove(routine);
            }
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and vanish when the process ends, unlike Unity, which saves
        /// PlayerPrefs to disk between runs.
        /// </summary>
        static readonly Dictionary<string, string> s_values = new Dictionary<string, string>();

        public static string GetString(string key)
        {
            string value;
            return s_values.TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value) { s_values[key] = value; }
    }

    public static class Random
    {
        static readonly System.Random s_random = new System.Random();

        public static int Range(int min, int max) { return s_random.Next(min, max); }
    }

    public class Object
    {
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class AsyncOperation
    {
        public virtual bool isDone { get { return true; } }
    }

    public class MonoBehaviour : Object
    {
        /// <summary>
        /// The routine is only queued and first runs at the next PlayerLoop.Step, whereas Unity
        /// runs it up to its first yield inside StartCoroutine and returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { PlayerLoop.Add(routine); }
    }

    public class GameObject : Object
    {
        static readonly List<GameObject> s_objects = new List<GameObject>();
        readonly List<MonoBehaviour> m_components = new List<MonoBehaviour>();

        public string name { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            s_objects.Add(this);
        }

        public static GameObject Find(string name) { return s_objects.FirstOrDefault(o => o.name == name); }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            m_components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : MonoBehaviour { return m_components.OfType<T>().FirstOrDefault(); }

        /// <summary>Calls the method of that name on each component, as a message from native code does.</summary>
        public void SendMessage(string methodName, object value)
        {
            // Only public methods are found, and a name that no component has is passed over
            // silently. Unity also reaches non-public methods and by default logs an error when
            // nothing receives the message.
            foreach (MonoBehaviour component in m_components)
            {
                var method = component.GetType().GetMethod(methodName);
                if (method != null) method.Invoke(component, new[] { value });
            }
        }
    }

    public class TextAsset : Object
    {
        public string text { get; set; }
    }

    /// <summary>No asset bundles exist outside Unity: nothing is loaded from one.</summary>
    public class AssetBundle : Object
    {
        public T LoadAsset<T>(string name) where T : Object { return null; }

        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    /// <summary>The Java side of an Android player: each call is printed with its arguments.</summary>
    public class AndroidJavaObject : IDisposable
    {
        readonly string m_name;

        public AndroidJavaObject(string className) { m_name = className; }

        void Print(string member, object[] args)
        {
            Console.WriteLine("AndroidJavaObject {0}.{1}({2})", m_name, member, string.Join(", ", args));
        }

        public void Call(string methodName, params object[] args) { Print(methodName, args); }

        /// <summary>
        /// Returns default(T) after printing, so a boolean query such as isSupportAccountCenter
        /// reads false, unlike a real Java call.
        /// </summary>
        public T Call<T>(string methodName, params object[] args)
        {
            Print(methodName, args);
            return default(T);
        }

        public T GetStatic<T>(string fieldName)
        {
            Print("GetStatic", new object[] { fieldName });
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(m_name + "." + fieldName) : default(T);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
