// Stand-in for Unity's Color: an RGBA colour value with components in [0, 1].
using System;

namespace UnityEngine
{
    /// <summary>An RGBA colour.</summary>
    [Serializable]
    public struct Color
    {
        /// <summary>Components.</summary>
        public float r, g, b, a;

        /// <summary>An opaque colour.</summary>
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1f; }
        /// <summary>A colour with alpha.</summary>
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        /// <summary>(1, 1, 1, 1).</summary>
        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        /// <summary>(0, 0, 0, 0).</summary>
        public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }
        /// <summary>(1, 0, 0, 1).</summary>
        public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }

        /// <summary>Linear interpolation with t clamped to [0, 1].</summary>
        public static Color Lerp(Color x, Color y, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        }

        public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public override bool Equals(object other) { return other is Color c && this == c; }
        public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }
        public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }
}
