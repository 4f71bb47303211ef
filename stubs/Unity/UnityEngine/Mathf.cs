// Stand-in for UnityEngine's Mathf, Random and Time (Time is driven by Player.Frame).
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static int Abs(int value) { return Math.Abs(value); }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
    }

    public static class Random
    {
        static readonly System.Random sRandom = new System.Random();
        public static int Range(int min, int max) { return max <= min ? min : sRandom.Next(min, max); }
        /// <summary>
        /// NextDouble stays below 1, so max never comes back, unlike Unity's float Range, which can
        /// return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)sRandom.NextDouble() * (max - min); }
    }

    public static class Time
    {
        /// <summary>
        /// This is a fixed value here, not Unity's measured frame time.
        /// </summary>
        public static float deltaTime { get; internal set; } = 1f / 30f;
        public static float time { get; internal set; }
    }
}
