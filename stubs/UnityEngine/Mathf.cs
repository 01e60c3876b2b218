// Stand-in for Unity's Mathf: float maths helpers.
using System;

namespace UnityEngine
{
    /// <summary>Float maths helpers.</summary>
    public static class Mathf
    {
        /// <summary>Unity's clamp: below min gives min, else above max gives max.</summary>
        public static float Clamp(float value, float min, float max)
        {
            if (value < min) value = min;
            else if (value > max) value = max;
            return value;
        }
        /// <summary>Unity's clamp: below min gives min, else above max gives max.</summary>
        public static int Clamp(int value, int min, int max)
        {
            if (value < min) value = min;
            else if (value > max) value = max;
            return value;
        }
        /// <summary>Clamps to [0, 1].</summary>
        public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
        /// <summary>Smallest integer not below f.</summary>
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        /// <summary>Nearest integer (halves to even, as Unity).</summary>
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        /// <summary>Square root.</summary>
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        /// <summary>f to the power p.</summary>
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        /// <summary>Absolute value.</summary>
        public static float Abs(float f) { return Math.Abs(f); }
        /// <summary>Absolute value.</summary>
        public static int Abs(int value) { return Math.Abs(value); }
        /// <summary>Smaller value.</summary>
        public static float Min(float a, float b) { return a < b ? a : b; }
        /// <summary>Smaller value.</summary>
        public static int Min(int a, int b) { return a < b ? a : b; }
        /// <summary>Larger value.</summary>
        public static float Max(float a, float b) { return a > b ? a : b; }
        /// <summary>Larger value.</summary>
        public static int Max(int a, int b) { return a > b ? a : b; }
        /// <summary>Unity's approximate float comparison.</summary>
        public static bool Approximately(float a, float b)
        {
            return Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8f);
        }
    }
}
