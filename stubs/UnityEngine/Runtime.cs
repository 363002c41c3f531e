// Stand-in for the Unity engine: Time, Input, PlayerPrefs, Application, Screen, Debug, Random, Resources, JsonUtility, SceneManager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadEnter = 271,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightControl = 305, LeftControl = 306,
    }

    // Fed by the host (Engine.PressKey/ReleaseKey); the down and up edges last for one frame.
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        internal static void Press(KeyCode k) { if (held.Add(k)) down.Add(k); }
        internal static void Release(KeyCode k) { if (held.Remove(k)) up.Add(k); }
        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Clear() { held.Clear(); EndFrame(); }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, string> prefs = new Dictionary<string, string>();
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => prefs.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
    }

    public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, Android = 11, LinuxPlayer = 13 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static void Quit() { if (!Engine.QuitRequested) Engine.Quit(); }
        public static NetworkReachability internetReachability => Engine.Reachability;
        public static string streamingAssetsPath => Engine.StreamingAssetsPath;
        /// <summary>
        /// This stub always reports LinuxPlayer, whatever the host, while Unity gives the platform
        /// the player is really running on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1, SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.LogSink?.Invoke(message?.ToString() ?? "Null");
        /// <summary>
        /// In this stub an error goes to the same sink as Log, with nothing marking it as an error,
        /// unlike Unity, which logs it with the error type.
        /// </summary>
        public static void LogError(object message) => Log(message);
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : rng.Next(minInclusive, maxExclusive);
        /// <summary>
        /// NextDouble stays below 1, so this stub never returns maxInclusive itself unless both
        /// bounds are equal, while Unity's float Range can return the maximum.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)rng.NextDouble() * (maxInclusive - minInclusive);
    }

    // No art is shipped: a load gives a blank placeholder named after its path.
    public static class Resources
    {
        /// <summary>
        /// A load here never gives null, because any path yields a fresh instance of T, while
        /// Unity's Resources.Load returns null when nothing is found at the path.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            var o = (T)Activator.CreateInstance(typeof(T), true);
            o.name = path;
            return o;
        }
    }

    // Writes the public fields of a [Serializable] object the way Unity does: null strings as "", floats with a decimal point.
    public static class JsonUtility
    {
        public static string ToJson(object obj) => obj == null ? "" : Write(new StringBuilder(), obj.GetType(), obj).ToString();

        static StringBuilder Write(StringBuilder sb, Type t, object v)
        {
            if (t == typeof(string)) return Quote(sb, (string)v ?? "");
            if (t == typeof(bool)) return sb.Append((bool)v ? "true" : "false");
            if (t == typeof(float) || t == typeof(double))
            {
                var s = Convert.ToDouble(v).ToString("R", CultureInfo.InvariantCulture);
                return sb.Append(s).Append(s.IndexOfAny(new[] { '.', 'E', 'N', 'I' }) < 0 ? ".0" : "");
            }
            if (t.IsEnum) return sb.Append(Convert.ToInt64(v));
            if (t.IsPrimitive || t == typeof(decimal)) return sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture));
            if (typeof(IList).IsAssignableFrom(t))
            {
                var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                sb.Append('[');
                int i = 0;
                if (v != null) foreach (var e in (IList)v) Write(i++ > 0 ? sb.Append(',') : sb, et, e);
                return sb.Append(']');
            }
            v ??= Activator.CreateInstance(t, true);
            sb.Append('{');
            int n = 0;
            foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.IsNotSerialized) continue;
                Quote(n++ > 0 ? sb.Append(',') : sb, f.Name).Append(':');
                Write(sb, f.FieldType, f.GetValue(v));
            }
            return sb.Append('}');
        }

        static StringBuilder Quote(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default: if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4")); else sb.Append(c); break;
                }
            return sb.Append('"');
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Unity loads the scene at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestScene(sceneBuildIndex);
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    // Only imported by a script, never used.
    internal static class Unused { }
}
