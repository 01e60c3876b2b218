// Stand-in for Unity's Vector3: a 3D vector value (positions, scales, euler angles).
using System;

namespace UnityEngine
{
    /// <summary>A 3D vector.</summary>
    [Serializable]
    public struct Vector3
    {
        /// <summary>X component.</summary>
        public float x;
        /// <summary>Y component.</summary>
        public float y;
        /// <summary>Z component.</summary>
        public float z;

        /// <summary>Makes a vector with z = 0.</summary>
        public Vector3(float x, float y) { this.x = x; this.y = y; z = 0f; }
        /// <summary>Makes a vector from its components.</summary>
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        #region Constants
        /// <summary>(0, 0, 0).</summary>
        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        /// <summary>(1, 1, 1).</summary>
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
        /// <summary>(0, 0, 1).</summary>
        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
        /// <summary>(0, 1, 0).</summary>
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
        /// <summary>(1, 0, 0).</summary>
        public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
        #endregion

        /// <summary>Length of the vector.</summary>
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        /// <summary>Squared length.</summary>
        public float sqrMagnitude { get { return x * x + y * y + z * z; } }
        /// <summary>This vector with length 1 (zero when too short).</summary>
        public Vector3 normalized { get { return Normalize(this); } }

        #region Static helpers
        /// <summary>Distance between two points.</summary>
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        /// <summary>The vector with length 1, or zero when its length is below 1e-5 (as Unity).</summary>
        public static Vector3 Normalize(Vector3 v) { float m = v.magnitude; return m > 1E-05f ? v / m : zero; }
        /// <summary>Linear interpolation with t clamped to [0, 1].</summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
        /// <summary>Component-wise product.</summary>
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        /// <summary>Cross product.</summary>
        public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
        /// <summary>Dot product.</summary>
        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        #endregion

        #region Operators
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        /// <summary>Unity's approximate equality: the squared distance is below 1e-10.</summary>
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        #endregion

        public override bool Equals(object other) { return other is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z); }
        public override int GetHashCode() { return HashCode.Combine(x, y, z); }
        public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }
}
