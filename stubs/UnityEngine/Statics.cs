// Stand-in for Unity's static services (not Unity): time, touch input, screen, application, log,
// saved settings (kept in memory for the run) and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        //scaled by timeScale; in FixedUpdate deltaTime is fixedDeltaTime
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    //the touches are set by the host (Engine.SetTouches)
    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string version = "1.0";

        public static string temporaryCachePath
        {
            get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "com.example.platformer")).FullName; }
        }

        //there is no browser: the address is printed
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static bool HasKey(string key) { return ints.ContainsKey(key); }
        public static void DeleteAll() { ints.Clear(); }
    }

    public class HideInInspector : Attribute { }

    public class SerializeField : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }
}
