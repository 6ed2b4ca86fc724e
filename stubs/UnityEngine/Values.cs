// Stand-in for the game engine's value types and static services (vectors, Mathf, Random, Time,
// Screen, Input, Debug, PlayerPrefs): headless, written from the game's own calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static float Distance(Vector2 a, Vector2 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Clamp01(float f) => Math.Clamp(f, 0f, 1f);
        public static float Sin(float f) => (float)Math.Sin(f);
    }

    public static class Random
    {
        static System.Random random = new System.Random(0);
        public static void InitState(int seed) => random = new System.Random(seed);
        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    /// <summary>Time runs in the host's frames, a fixed step each.</summary>
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime => 1f / 32;
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
    }

    public static class Input
    {
        internal static bool down, up;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>True only in the frame of the press.</summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        /// <summary>True only in the frame of the release.</summary>
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Saved keys, kept in memory.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static void SetInt(string key, int value) => ints[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static void Save() { }
        public static void DeleteAll() => ints.Clear();
    }
}
