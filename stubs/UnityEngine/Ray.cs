// Stand-in for Unity's Ray: a half-line from an origin along a direction.
namespace UnityEngine
{
    /// <summary>A ray.</summary>
    public struct Ray
    {
        private Vector3 m_origin, m_direction;

        /// <summary>Makes a ray; the direction is normalized.</summary>
        public Ray(Vector3 origin, Vector3 direction) { m_origin = origin; m_direction = direction.normalized; }

        /// <summary>Start point.</summary>
        public Vector3 origin { get { return m_origin; } set { m_origin = value; } }
        /// <summary>Unit direction.</summary>
        public Vector3 direction { get { return m_direction; } set { m_direction = value.normalized; } }

        /// <summary>The point at that distance along the ray.</summary>
        public Vector3 GetPoint(float distance) { return m_origin + m_direction * distance; }
    }
}
