// Stand-in for the Unity engine (not Unity's code): time, logging, application and device state
// set by the host, PlayerPrefs kept in memory, Resources and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime = 0.02f;
        public static float time;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;

        /// <summary>
        /// Real seconds of one frame of the stand-in's loop.
        /// </summary>
        public static float frameStep = 0.02f;

        internal static void Reset()
        {
            deltaTime = 0.02f;
            time = 0f;
            timeScale = 1f;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Where the log goes; the host may point it elsewhere.
        /// </summary>
        public static TextWriter Output = Console.Out;

        public static void Log(object message) => Output.WriteLine(message);
        public static void LogWarning(object message) => Output.WriteLine("Warning: " + message);
        public static void LogError(object message) => Output.WriteLine("Error: " + message);
        /// <summary>
        /// Draws nothing here, while Unity shows the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public enum SystemLanguage
    {
        English = 10,
        French = 14,
        German = 15,
        Russian = 30,
        Spanish = 34,
        Unknown = 42
    }

    public static class Application
    {
        public static bool isEditor;
        public static bool isPlaying = true;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>
    /// Device input as the host sets it.
    /// </summary>
    public static class Input
    {
        public static List<Touch> touches = new List<Touch>();
        public static bool mouseButton;
        public static Vector3 mousePosition;
        public static Vector3 acceleration;

        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        /// <summary>
        /// Only the left button (0) can read as pressed here. Unity also reports the right (1) and
        /// middle (2) buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseButton;

        internal static void Reset()
        {
            touches.Clear();
            mouseButton = false;
            mousePosition = Vector3.zero;
            acceleration = Vector3.zero;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this process's memory here, while Unity keeps PlayerPrefs on disk
        /// across runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path) => Load(path, typeof(Object));

        /// <summary>
        /// A registered asset, else a ScriptableObject read from Resources/PATH.json beside the
        /// build, else a blank placeholder of the asked type named after the file.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            if (cache.TryGetValue(path, out var asset) && asset.IsAlive)
            {
                if (type.IsInstanceOfType(asset))
                {
                    return asset;
                }
                if (asset is GameObject go && typeof(Component).IsAssignableFrom(type))
                {
                    return go.GetComponent(type);
                }
            }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            string fileName = Path.GetFileName(path);
            if (typeof(ScriptableObject).IsAssignableFrom(type) && File.Exists(file))
            {
                var so = (ScriptableObject)Activator.CreateInstance(type, true);
                JsonUtility.FromJsonOverwrite(File.ReadAllText(file), so);
                so.name = fileName;
                World.Call(so, "OnEnable");
                return cache[path] = so;
            }
            // A path with no asset gives a new blank object here, while Unity's Resources.Load
            // returns null when nothing is found.
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var go = Host.MakeAsset(() => new GameObject(fileName));
                cache[path] = go;
                return typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : go;
            }
            if (type.IsAbstract || typeof(ScriptableObject).IsAssignableFrom(type))
            {
                return null;
            }
            var placeholder = (Object)Activator.CreateInstance(type, true);
            placeholder.name = fileName;
            return cache[path] = placeholder;
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// The bounds are dropped here, while Unity keeps them in the public min and max fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class MultilineAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute
    {
        public readonly string menuItem;
        public ContextMenu(string itemName) { menuItem = itemName; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}
