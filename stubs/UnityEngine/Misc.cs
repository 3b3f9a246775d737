// Stand-in for the Unity engine: Time, Debug, Application, Screen, PlayerPrefs, Input/KeyCode, the phone's parts that are not
// here (Handheld, AndroidJavaObject, AudioSource: they print one line each), and the asset types (AudioClip, Sprite, Texture2D,
// TextAsset), ParticleSystem and Camera.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        static double scaledTime;
        static float scale = 1f;

        public static float deltaTime { get; private set; }
        public static double timeAsDouble => scaledTime;
        public static int frameCount { get; private set; }
        public static float timeScale { get => scale; set => scale = Math.Max(0f, value); }

        internal static void Advance(double seconds)
        {
            frameCount++;
            deltaTime = (float)(seconds * scale);
            scaledTime += seconds * scale;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Messages go to standard error, with a "Warning: " or "Error: " prefix for the other two
        /// methods, instead of to Unity's console and log.
        /// </summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                // Taken from an environment variable or, failing that, a folder under the system
                // temp path, and created if missing; Unity's path is fixed by the platform.
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "Sudoku", "persistentData");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string productName => "Sudoku";
        public static string unityVersion => "2019.4.40f1";
        /// <summary>
        /// Only sets a flag here; Unity's Quit shuts the player down.
        /// </summary>
        public static void Quit() => EnginePlayer.Quitting = true;
        public static void OpenURL(string url) => Console.WriteLine("[OpenURL] " + url);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed portrait size in this stub; Unity reports the real screen or window.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    // Kept as JSON in PlayerPrefs.json under persistentDataPath: read on first use, written on every change.
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;
        static string storePath;

        static Store S
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (store != null && path == storePath) return store;
                storePath = path;
                try { store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : null; }
                catch (Exception e) { Debug.LogWarning("PlayerPrefs: " + e.Message); store = null; }
                return store ??= new Store();
            }
        }

        static void Put<T>(Dictionary<string, T> into, string key, T value)
        {
            var s = S;
            s.ints.Remove(key); s.floats.Remove(key); s.strings.Remove(key);
            into[key] = value;
            Save();
        }

        public static void SetString(string key, string value) => Put(S.strings, key, value ?? "");
        public static bool HasKey(string key) => S.ints.ContainsKey(key) || S.floats.ContainsKey(key) || S.strings.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            var s = S;
            if (s.ints.Remove(key) | s.floats.Remove(key) | s.strings.Remove(key)) Save();
        }

        public static void Save() => File.WriteAllText(storePath ?? Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"),
            JsonSerializer.Serialize(S, new JsonSerializerOptions { WriteIndented = true }));
    }

    public enum KeyCode
    {
        Escape = 27
    }

    // Keys come from EnginePlayer.Key: down during the next frame only.
    public static class Input
    {
        static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        internal static void Press(KeyCode key) => pending.Add(key);

        internal static void BeginFrame()
        {
            down.UnionWith(pending);
            pending.Clear();
        }

        internal static void EndFrame() => down.Clear();
    }

    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("[Vibrate]");
    }

    public class AndroidJavaObject : IDisposable
    {
        readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Console.WriteLine("[Android] new " + className + Args(args));
        }

        static string Args(object[] args) => "(" + string.Join(", ", (args ?? new object[0]).Select(a => a is string s ? "\"" + s + "\"" : a?.ToString() ?? "null")) + ")";

        public void Call(string methodName, params object[] args) => Console.WriteLine("[Android] " + className + "." + methodName + Args(args));
        /// <summary>
        /// Only prints the call and returns default(T), where Unity would return the Java method's
        /// result.
        /// </summary>
        public T Call<T>(string methodName, params object[] args) { Call(methodName, args); return default; }
        public void Dispose() { }
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;

        public AudioClip clip { get => this.Live().m_Clip; set => this.Live().m_Clip = value; }
        public float volume { get => this.Live().m_Volume; set => this.Live().m_Volume = Mathf.Clamp01(value); }

        public void Play()
        {
            // Prints the clip name instead of playing sound; Stop below does nothing but check the
            // object is alive.
            if (this.Live().m_Clip != null) Console.WriteLine("[Audio] " + m_Clip.name);
        }

        public void Stop() => this.Live();
    }

    public sealed class AudioClip : Object { }

    public sealed class Sprite : Object { }

    // A downloaded image: the game only hands it on, so its pixels are not kept.
    public sealed class Texture2D : Object { }

    public sealed class TextAsset : Object
    {
        internal TextAsset(string text) { this.text = text; }

        public string text { get; }
    }

    public sealed class ParticleSystem : Component
    {
        /// <summary>
        /// Does nothing but check the object is alive; no particles are emitted.
        /// </summary>
        public void Play() => this.Live();
    }

    public sealed class Camera : Behaviour
    {
        /// <summary>
        /// Returns the first Camera on any active object with no tag check, whereas Unity looks for
        /// an enabled camera tagged "MainCamera".
        /// </summary>
        public static Camera main => Object.FindObjectOfType<Camera>();
    }
}
