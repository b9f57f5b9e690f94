// Stand-in for Unity's Mathf, Time, Random, Debug, Application, Input, Screen and the script attributes.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI, Deg2Rad = PI / 180f, Rad2Deg = 180f / PI;
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int i) { return Math.Abs(i); }
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Asin(float f) { return (float)Math.Asin(f); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float Ceil(float f) { return (float)Math.Ceiling(f); }
        public static float Round(float f) { return (float)Math.Round(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
        public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
        public static float Clamp01(float v) { return Clamp(v, 0, 1); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        public static bool Approximately(float a, float b) { return Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), 1.1e-44f); }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
    }

    public static class Random
    {
        /// <summary>
        /// This is seeded with 0, so every run draws the same numbers until seed is set; Unity
        /// seeds its generator from a varying value at startup.
        /// </summary>
        static System.Random rng = new System.Random(0);
        static int seedValue;
        public static int seed { get { return seedValue; } set { seedValue = value; rng = new System.Random(value); } }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }

    public enum LogType { Error, Warning = 2, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) { Application.Log(message, LogType.Log); }
        public static void LogWarning(object message) { Application.Log(message, LogType.Warning); }
        public static void LogError(object message) { Application.Log(message, LogType.Error); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        static LogCallback logCallback;
        static bool inCallback;

        public static RuntimePlatform platform { get { return Player.Platform; } }
        public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor; } }
        public static string persistentDataPath { get { return Player.PersistentDataPath; } }
        public static string streamingAssetsPath { get { return Player.StreamingAssetsPath; } }
        public static string unityVersion { get { return "4.6.9f1"; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        /// <summary>
        /// This is always 0 here, even after LoadLevel with another index; Unity gives the index of
        /// the level last loaded.
        /// </summary>
        public static int loadedLevel { get { return 0; } }

        public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }
        public static void Quit() { Player.QuitRequested = true; }

        // The scene is not written: loading it again destroys all but the objects kept by DontDestroyOnLoad.
        public static void LoadLevel(int index)
        {
            foreach (GameObject g in Player.objects.ToArray())
                if (g.transform.parent == null && !g.dontDestroy && !g.IsAsset) Object.Destroy(g);
        }

        internal static void Log(object message, LogType type, string stackTrace = null)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine((type == LogType.Log ? text : type + ": " + text) + (type == LogType.Exception ? "\n" + stackTrace : ""));
            if (type == LogType.Exception) Player.Exceptions.Add(text + "\n" + stackTrace);
            if (logCallback == null || inCallback) return;
            inCallback = true;
            try { logCallback(text, stackTrace ?? Environment.StackTrace, type); }
            finally { inCallback = false; }
        }
        internal static void Reset() { logCallback = null; }
    }

    public enum KeyCode { Escape = 27 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    // Nothing is ever pressed or touched.
    public static class Input
    {
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { throw new IndexOutOfRangeException("Index out of bounds."); }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static bool GetKeyDown(KeyCode key) { return StandIn.Player.KeysDown.Contains(key); }
        public static float GetAxis(string axisName) { return 0; }
    }

    public static class Screen
    {
        /// <summary>
        /// These can be set here and default to 1136 by 640. Unity's Screen.width and height are
        /// read-only, report the real window and change through Screen.SetResolution.
        /// </summary>
        public static int width { get; set; } = 1136;
        public static int height { get; set; } = 640;
    }

    public sealed class HideInInspector : Attribute { }
    public sealed class ExecuteInEditMode : Attribute { }
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        /// <summary>
        /// Only the one-type constructor exists here; Unity's attribute also takes two or three
        /// types, kept in m_Type1 and m_Type2.
        /// </summary>
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
