// Stand-in for Unity's services (PlayerPrefs, Input, Screen, Time, Debug, Application,
// RemoteSettings, ScreenCapture, Social): not Unity. Members marked stand-in only are the host's.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string file = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "PlayerPrefs.txt";

        /// <summary>Stand-in only: the saved-data file; setting it drops what is in memory and reads that file.</summary>
        public static string path
        {
            get { return file; }
            set { file = value; values = null; }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(file))
                    foreach (string[] p in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                    {
                        string v = Uri.UnescapeDataString(p[2]);
                        values[Uri.UnescapeDataString(p[0])] = p[1] == "i" ? int.Parse(v) : p[1] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
                    }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }

        /// <summary>
        /// Only this call writes the file in this stub; Unity also saves PlayerPrefs when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            File.WriteAllLines(file, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t"
                + Uri.EscapeDataString(Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture))));
        }
    }

    /// <summary>
    /// A few keys only, numbered from 0 in order; Unity's KeyCode values differ (Space is 32
    /// there), so numbers cast from these do not match.
    /// </summary>
    public enum KeyCode { None, Space, Return, Escape, LeftArrow, RightArrow, UpArrow, DownArrow, A, D, W, S }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static bool pressed, pressedBefore, mouseDown, mouseUp;
        public static Vector3 mousePosition { get; private set; }

        /// <summary>Stand-in only: the host holds a key down or lets it go.</summary>
        public static void SetKey(KeyCode key, bool isDown) { if (isDown) held.Add(key); else held.Remove(key); }
        /// <summary>Stand-in only: the pointer is pressed (or moved while pressed) at a screen pixel, or lifted.</summary>
        public static void SetPointer(bool isDown, Vector3 screenPosition) { pressed = isDown; mousePosition = screenPosition; }

        internal static void NextFrame()
        {
            down.Clear(); down.UnionWith(held.Except(before));
            up.Clear(); up.UnionWith(before.Except(held));
            before.Clear(); before.UnionWith(held);
            mouseDown = pressed && !pressedBefore;
            mouseUp = !pressed && pressedBefore;
            pressedBefore = pressed;
        }

        internal static void Reset() { held.Clear(); pressed = false; NextFrame(); mousePosition = Vector3.zero; }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        /// <summary>
        /// Only button 0 exists here; Unity also reports the right (1) and middle (2) buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && pressedBefore; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed, settable fields; Unity's are read-only properties giving the real window size.
        /// </summary>
        public static int width = 1920, height = 1080;
    }

    public static class Time
    {
        internal static double timeDouble, realtimeDouble;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; private set; }
        public static float time { get { return (float)timeDouble; } }
        public static float realtimeSinceStartup { get { return (float)realtimeDouble; } }

        internal static void Advance(float seconds)
        {
            unscaledDeltaTime = seconds;
            // Not capped: Unity limits deltaTime by Time.maximumDeltaTime, so a long frame here
            // gives a longer step and more fixed steps than Unity would.
            deltaTime = seconds * timeScale;
            timeDouble += deltaTime;
            realtimeDouble += seconds;
            frameCount++;
        }

        internal static void Reset() { timeDouble = realtimeDouble = 0; timeScale = 1f; frameCount = 0; deltaTime = unscaledDeltaTime = 0; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        public static string identifier = "com.platformer.runner";
        /// <summary>
        /// Only logs the URL; Unity opens it in the browser or the app that handles it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("[url] " + url); }
    }

    public static class RemoteSettings
    {
        /// <summary>Stand-in only: the local table; an unset key reads 0, as Unity's do.</summary>
        public static readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out float v) ? (int)v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out float v) ? v : defaultValue; }
    }

    public static class ScreenCapture
    {
        /// <summary>Writes a blank placeholder PNG: there is no renderer here.</summary>
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC"));
        }
    }

    /// <summary>Stand-in for the platform's sign-in and leaderboard: sign-in always succeeds here; a board ranks low scores first, as a time board does.</summary>
    public static class Social
    {
        public sealed class LocalUser
        {
            public bool authenticated { get; internal set; }
            public void Authenticate(Action<bool> callback) { authenticated = true; Debug.Log("[social] signed in"); callback(true); }
        }

        public static readonly LocalUser localUser = new LocalUser();
        /// <summary>Stand-in only: the best score kept per board.</summary>
        public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!localUser.authenticated) { callback(false); return; }
            if (!scores.TryGetValue(board, out long best) || score < best) scores[board] = score;
            Debug.Log("[score] " + board + ": " + score);
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("[leaderboard] " + (scores.Count == 0 ? "no scores" : string.Join(", ", scores.Select(p => p.Key + ": " + p.Value))));
        }
    }
}
