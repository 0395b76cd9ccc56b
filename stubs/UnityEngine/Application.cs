// Stand-in for the Unity engine (not Unity's code): Application, Time, Input, Screen, PlayerPrefs, Resources, Debug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>The scene switches at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.pendingLoad = name; }

        /// <summary>The progress rises over a few frames, then the scene switches.</summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            Engine.pendingAsync = new AsyncOperation { scene = name };
            return Engine.pendingAsync;
        }

        public static void Quit() { Engine.quit = true; }
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 0.02f;
        public static float timeScale = 1;
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed fields of 1474 by 830 here, where Unity's read-only properties report the real
        /// screen or window size.
        /// </summary>
        public static int width = 1474, height = 830;
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only these keys exist here, numbered from 0. Unity's KeyCode has many more and gives
        /// letters their character codes, so A is 97 there.
        /// </summary>
        None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, LeftArrow, RightArrow, Escape
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public struct AccelerationEvent
    {
        public Vector3 acceleration;
    }

    /// <summary>Fed by the host and the tests: keys, axes, touches and the tilt.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Touch[] touches = new Touch[0];
        public static Vector3 acceleration;
        public static AccelerationEvent[] accelerationEvents = new AccelerationEvent[0];

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed) held.Remove(key);
        }

        public static void SetAxis(string name, float value) { axes[name] = value; }

        internal static void EndFrame() { down.Clear(); }

        internal static void Clear()
        {
            held.Clear(); down.Clear(); axes.Clear();
            touches = new Touch[0]; accelerationEvents = new AccelerationEvent[0]; acceleration = Vector3.zero;
        }

        /// <summary>A key name as the scripts write it: "w", "up", "escape".</summary>
        public static KeyCode ToKeyCode(string name)
        {
            switch (name.ToLowerInvariant())
            {
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
            }
            return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKey(string name) { return GetKey(ToKeyCode(name)); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// An axis that was never set reads 0 here, whereas Unity throws ArgumentException for an
        /// axis that is not configured.
        /// </summary>
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static int accelerationEventCount { get { return accelerationEvents.Length; } }
    }

    /// <summary>Kept in a file, so that a second start sees the first one's choices.</summary>
    public static class PlayerPrefs
    {
        static string file = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");
        static Dictionary<string, string> values;

        public static string path
        {
            get { return file; }
            set { file = value; values = null; }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                return values;
            }
        }

        /// <summary>
        /// Every set rewrites the whole file at once, whereas Unity keeps changes in memory until
        /// Save or a normal quit.
        /// </summary>
        static void Set(string key, string value) { Values[key] = value; Save(); }

        public static int GetInt(string key) { return Values.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : 0; }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static float GetFloat(string key) { return Values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : 0; }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save() { File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value)); }
    }

    /// <summary>Serves what the host registered; a Sprite or Material that nobody registered is a blank placeholder named after its path.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();

        /// <summary>Not Unity API: the host registers a prefab (it leaves the scene) or an asset under its path.</summary>
        public static void Register(string path, Object asset)
        {
            if (asset is GameObject go) Engine.Unregister(go);
            registry[path] = asset;
        }

        public static Object Load(string path) { return registry.TryGetValue(path, out Object o) ? o : null; }

        public static Object Load(string path, Type type)
        {
            Object o = Load(path);
            if (type.IsInstanceOfType(o)) return o;
            if (type == typeof(Sprite) || type == typeof(Material))
            {
                var blank = (Object)Activator.CreateInstance(type);
                blank.name = path;
                return blank;
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object[] LoadAll(string folder)
        {
            return registry.Where(p => p.Key.StartsWith(folder + "/")).Select(p => p.Value).ToArray();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }
}
