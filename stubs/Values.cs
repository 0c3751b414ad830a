// Stand-in for the Unity engine's value types and static services (UnityEngine): vectors,
// rotations, colours, Random, Mathf, Time, Input, Application, Debug, PlayerPrefs (in memory,
// optionally kept in a key=value file), Resources (prefabs the host registered) and the Android
// activity, whose calls are printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && v == this; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    /// <summary>Kept as Euler angles: a 2D game only turns about z.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1) { }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with the fixed value 1, so every run draws the same numbers; Unity seeds its
        /// generator differently on each start.
        /// </summary>
        internal static System.Random rng = new System.Random(1);
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        /// <summary>Max is excluded, as in the engine.</summary>
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get { return Engine.frameTime * timeScale; } }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool multiTouchEnabled;
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
    }

    public static class Application
    {
        /// <summary>
        /// Only sets a flag for the host to read; Unity closes the player here.
        /// </summary>
        public static void Quit() { Engine.quit = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            Engine.prefabs.TryGetValue(path, out Prefab p);
            return p;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        internal static void Open(string path)
        {
            file = path;
            values = path != null && File.Exists(path)
                ? File.ReadAllLines(path).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1))
                : new Dictionary<string, string>();
        }

        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }

        static void Set(string key, string value)
        {
            values[key] = value;
            // Every Set rewrites the whole file; Unity writes PlayerPrefs to disk only on Save or
            // at quit.
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args)
        {
            // Prints the call instead of invoking a Java method as Unity does.
            Console.WriteLine("Android: " + string.Join(" ", new object[] { methodName }.Concat(args)));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        /// <summary>
        /// The class and field names are ignored and a fresh T is returned; Unity reads that static
        /// field of that Java class.
        /// </summary>
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() { return new T(); }
    }
}
