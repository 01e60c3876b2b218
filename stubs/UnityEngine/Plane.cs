// Stand-in for Unity's Plane: an infinite plane that rays can hit.
namespace UnityEngine
{
    /// <summary>A plane given by its unit normal and distance from the origin.</summary>
    public struct Plane
    {
        private Vector3 m_normal;
        private float m_distance;

        /// <summary>The plane through <paramref name="point"/> with that normal.</summary>
        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            m_normal = Vector3.Normalize(inNormal);
            m_distance = -Vector3.Dot(m_normal, inPoint);
        }

        /// <summary>Unit normal.</summary>
        public Vector3 normal { get { return m_normal; } }

        /// <summary>
        /// Distance along the ray to the plane in <paramref name="enter"/>; false when the ray is parallel
        /// (enter 0) or the plane lies behind the ray (enter negative), as Unity does.
        /// </summary>
        public bool Raycast(Ray ray, out float enter)
        {
            float vdot = Vector3.Dot(ray.direction, m_normal);
            float ndot = -Vector3.Dot(ray.origin, m_normal) - m_distance;
            if (Mathf.Approximately(vdot, 0f))
            {
                enter = 0f;
                return false;
            }
            enter = ndot / vdot;
            return enter > 0f;
        }
    }
}
