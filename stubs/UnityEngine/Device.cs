// Stand-in for Unity's engine (UnityEngine): Time, Input (as set by the host), Screen, SystemInfo,
// QualitySettings, Application, PlayerPrefs (a text file), Debug and Handheld.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>A fixed frame of 1/60 s; deltaTime scales with timeScale.</summary>
    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 1/60 s in this stub, unlike Unity, where deltaTime and
        /// unscaledDeltaTime measure the real time between frames; at timeScale 0.5, deltaTime here
        /// is 1/120 s.
        /// </summary>
        public const float FrameSeconds = 1f / 60f;
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime => FrameSeconds * timeScale;
        /// <summary>
        /// smoothDeltaTime is just deltaTime here, unlike Unity, which smooths it over recent
        /// frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float unscaledDeltaTime => FrameSeconds;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        internal static void Advance() { time += deltaTime; unscaledTime += FrameSeconds; }
        internal static void Reset() { timeScale = 1f; time = 0f; unscaledTime = 0f; }
    }

    public enum KeyCode
    {
        None = 0, Return = 13, Escape = 27, Space = 32,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        JoystickButton0 = 330,
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public class Gyroscope
    {
        public bool enabled { get; set; }
        public Quaternion attitude { get; set; } = Quaternion.identity;
        public Vector3 rotationRateUnbiased { get; set; }
    }

    /// <summary>Holds what the host sets. A press or release set between frames shows as
    /// GetKeyDown/GetKeyUp during the next frame; a key pressed and released before it still reads as held then.</summary>
    public static class Input
    {
        static HashSet<int> held = new HashSet<int>(), down = new HashSet<int>(), up = new HashSet<int>(),
            nextDown = new HashSet<int>(), nextUp = new HashSet<int>();
        static Touch[] touchList = new Touch[0];
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        const int MouseBase = 100000;

        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }
        public static Gyroscope gyro { get; private set; } = new Gyroscope();

        public static void SetKey(KeyCode key, bool pressed) => Set((int)key, pressed);
        public static void SetMouseButton(int button, bool pressed) => Set(MouseBase + button, pressed);
        public static void SetTouches(params Touch[] touches) => touchList = (Touch[])(touches ?? new Touch[0]).Clone();
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        static void Set(int k, bool pressed)
        {
            if (pressed && held.Add(k)) nextDown.Add(k);
            else if (!pressed && held.Remove(k)) nextUp.Add(k);
        }

        public static bool GetKey(KeyCode key) => held.Contains((int)key) || down.Contains((int)key);
        public static bool GetKeyDown(KeyCode key) => down.Contains((int)key);
        public static bool GetKeyUp(KeyCode key) => up.Contains((int)key);
        public static bool GetMouseButton(int button) => held.Contains(MouseBase + button) || down.Contains(MouseBase + button);
        public static bool GetMouseButtonDown(int button) => down.Contains(MouseBase + button);
        public static bool GetMouseButtonUp(int button) => up.Contains(MouseBase + button);
        /// <summary>
        /// An axis name that was never set gives 0 here, unlike Unity, which throws an
        /// ArgumentException for an axis not defined in its Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
        public static Touch[] touches => (Touch[])touchList.Clone();
        public static int touchCount => touchList.Length;

        internal static void BeginFrame() { down = nextDown; up = nextUp; nextDown = new HashSet<int>(); nextUp = new HashSet<int>(); }
        internal static void Reset()
        {
            held.Clear(); down.Clear(); up.Clear(); nextDown.Clear(); nextUp.Clear(); axes.Clear();
            touchList = new Touch[0]; mousePosition = default; acceleration = default; gyro = new Gyroscope();
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    /// <summary>Device capabilities, set by the host (defaults: accelerometer and vibration, no gyroscope).</summary>
    public static class SystemInfo
    {
        public static bool supportsGyroscope { get; set; }
        public static bool supportsAccelerometer { get; set; } = true;
        public static bool supportsVibration { get; set; } = true;
        public static int systemMemorySize { get; set; } = 2048;
        internal static void Reset() { supportsGyroscope = false; supportsAccelerometer = true; supportsVibration = true; systemMemorySize = 2048; }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
        public static int antiAliasing { get; set; }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static string loadedLevelName => Engine.SceneName;
        /// <summary>Sets Engine.QuitRequested; the host ends the run.</summary>
        public static void Quit() => Engine.quit = true;
        /// <summary>
        /// Only writes a line to Engine.Output, unlike Unity, which opens the URL in the browser.
        /// </summary>
        public static void OpenURL(string url) => Engine.Output?.Invoke("OpenURL: " + url);
        /// <summary>Rebuilds the named scene at the end of the current frame.</summary>
        public static void LoadLevel(string name) => Engine.RequestLoad(name);
    }

    public static class Handheld
    {
        /// <summary>
        /// Only writes a line to Engine.Output; no device vibrates, unlike Unity on a handheld.
        /// </summary>
        public static void Vibrate() => Engine.Output?.Invoke("Vibrate");
    }

    public static class Debug
    {
        static string Text(object m) => m == null ? "Null" : m.ToString();
        public static void Log(object message) => Engine.Output?.Invoke(Text(message));
        public static void LogWarning(object message) => Engine.Output?.Invoke("Warning: " + Text(message));
        public static void LogError(object message) => Engine.Output?.Invoke("Error: " + Text(message));
    }

    /// <summary>Saved in a text file (Path, read on first use after it is set, rewritten on every change):
    /// one line per key, "key TAB type TAB value", with backslash escapes.</summary>
    public static class PlayerPrefs
    {
        static string path = "playerprefs.txt";
        static Dictionary<string, (char type, string value)> data;
        public static string Path { get => path; set { path = value; data = null; } }

        static Dictionary<string, (char type, string value)> Data
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, (char type, string value)>();
                if (File.Exists(path))
                    foreach (var line in File.ReadAllLines(path))
                    {
                        var p = line.Split('\t');
                        if (p.Length == 3 && p[1].Length == 1) data[Unescape(p[0])] = (p[1][0], Unescape(p[2]));
                    }
                return data;
            }
        }
        internal static void ClearCache() => data = null;

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\t", "\\t");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c == 't' ? '\t' : c);
            }
            return sb.ToString();
        }

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in Data) sb.Append(Escape(kv.Key)).Append('\t').Append(kv.Value.type).Append('\t').Append(Escape(kv.Value.value)).Append('\n');
            File.WriteAllText(path, sb.ToString());
        }
        /// <summary>
        /// Each set rewrites the whole file at once, unlike Unity, which writes PlayerPrefs to disk
        /// on Save or when the application quits.
        /// </summary>
        static void Put(string key, char type, string value) { Data[key] = (type, value); Save(); }
        static bool TryGet(string key, char type, out string value)
        {
            value = null;
            if (!Data.TryGetValue(key, out var v) || v.type != type) return false;
            value = v.value; return true;
        }

        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static void DeleteAll() { Data.Clear(); Save(); }
        public static void SetInt(string key, int value) => Put(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Put(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Put(key, 's', value ?? "");
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => TryGet(key, 'i', out var v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => TryGet(key, 'f', out var v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => TryGet(key, 's', out var v) ? v : defaultValue;
    }
}
