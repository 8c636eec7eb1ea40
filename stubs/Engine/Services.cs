// Stand-in for Unity's player services: Time (game time that the loop advances), Input (fed by
// the host), PlayerPrefs (kept in a file in the folder PLAYERPREFS_DIR names), Debug,
// Application, Screen and Handheld.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using StandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 0.02f;
        /// <summary>
        /// The step is fixed at 0.02 s and cannot be set, unlike Unity's settable fixedDeltaTime,
        /// and deltaTime always equals it.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
    }

    public enum KeyCode { None, Escape, Space }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static readonly List<Touch> touches = new List<Touch>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKey(string name) => held.Contains(KeyByName(name));
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];

        /// <summary>Host: a key name as Unity writes it ("space", "escape").</summary>
        public static KeyCode KeyByName(string name) => (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
        public static void Press(KeyCode key) { if (held.Add(key)) down.Add(key); }
        public static void Release(KeyCode key) => held.Remove(key);
        /// <summary>Host: one finger moved by delta pixels, for the next frame.</summary>
        public static void Drag(Vector2 delta) => touches.Add(new Touch { phase = TouchPhase.Moved, deltaPosition = delta });

        internal static void EndFrame() { down.Clear(); touches.Clear(); }
        internal static void Reset() { held.Clear(); EndFrame(); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath => Path.Combine(Environment.GetEnvironmentVariable("PLAYERPREFS_DIR") ??
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "StandInPlayerPrefs"), "playerprefs.json");

        static Dictionary<string, string> Values => values ??= File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();

        internal static void Reload() => values = null;

        static string Get(string key, string kind) => Values.TryGetValue(key, out var v) && v.StartsWith(kind) ? v.Substring(2) : null;

        static void Set(string key, string kind, string value)
        {
            Values[key] = kind + value;
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            // Every Set writes the file at once, whereas Unity holds changes in memory until
            // PlayerPrefs.Save or a clean quit.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        public static int GetInt(string key, int defaultValue = 0) => Get(key, "i:") is string v ? int.Parse(v) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, "f:") is string v ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, "s:") ?? defaultValue;
        public static void SetInt(string key, int value) => Set(key, "i:", value.ToString());
        public static void SetFloat(string key, float value) => Set(key, "f:", value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, "s:", value);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Nothing is drawn, unlike Unity, which draws the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        public static void Quit() => Engine.Quit();
        public static string temporaryCachePath
        {
            get
            {
                string path = Path.Combine(Path.GetTempPath(), "StandInCache");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public static class Handheld
    {
        /// <summary>
        /// The device does not vibrate; the call only writes a log line.
        /// </summary>
        public static void Vibrate() => Debug.Log("[device] vibrate");
    }
}
