// Plain stand-in for the Unity engine, not Unity: its values and static services, with only the members that the game and the example call.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2})");
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        // turns around z, then x, then y, as Unity does
        public static Quaternion Euler(float x, float y, float z)
        {
            float half = MathF.PI / 360;
            float cx = MathF.Cos(x * half), sx = MathF.Sin(x * half);
            float cy = MathF.Cos(y * half), sy = MathF.Sin(y * half);
            float cz = MathF.Cos(z * half), sz = MathF.Sin(z * half);
            return new Quaternion(cy * sx * cz + sy * cx * sz, sy * cx * cz - cy * sx * sz,
                cy * cx * sz - sy * sx * cz, cy * cx * cz + sy * sx * sz);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color black => new Color(0, 0, 0);
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        public static implicit operator Color32(Color c) => new Color32(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a));
        private static byte Byte(float f) => (byte)MathF.Round(Mathf.Clamp01(f) * 255);
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Abs(float f) => Math.Abs(f);
        public static float Floor(float f) => MathF.Floor(f);
        public static float Pow(float f, float p) => MathF.Pow(f, p);
        public static float Clamp01(float f) => Math.Clamp(f, 0, 1);
        public static float Sqrt(float f) => MathF.Sqrt(f);
        public static int RoundToInt(float f) => (int)MathF.Round(f);
    }

    public static class Random
    {
        private static readonly System.Random random = new();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
        /// <summary>
        /// NextDouble stays below 1, so max is never returned here, though Unity's float Range can
        /// return it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Every frame lasts exactly 1/16 s here, unlike Unity, which measures each frame's real
        /// duration.
        /// </summary>
        public static float deltaTime => 1f / 16;
    }

    public static class Input
    {
        internal static bool mouseDown;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 can report a press here, while Unity reports buttons 1 and 2 too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        // there is no player to close: the example stops when it sees this
        public static bool isQuitting { get; internal set; }
        /// <summary>
        /// Only sets a flag, unlike Unity, where Quit closes the player.
        /// </summary>
        public static void Quit() => isQuitting = true;
    }
}
