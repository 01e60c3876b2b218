// Stand-in for Unity's Transform: position, rotation and scale in a parent/child hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Local position, rotation and scale relative to the parent; world values go through the parent chain
    /// (world = parent position + parent rotation * (parent scale ⊙ local)).
    /// </summary>
    public class Transform : Component
    {
        internal Vector3 m_localPosition = Vector3.zero;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();

        #region Local values
        /// <summary>Position relative to the parent.</summary>
        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        /// <summary>Rotation relative to the parent.</summary>
        public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
        /// <summary>Scale relative to the parent.</summary>
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
        #endregion

        #region World values
        /// <summary>World position; setting it converts to the local position.</summary>
        public Vector3 position
        {
            get { return ReferenceEquals(m_parent, null) ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = ReferenceEquals(m_parent, null) ? value : m_parent.InverseTransformPoint(value); }
        }

        /// <summary>World rotation.</summary>
        public Quaternion rotation
        {
            get { return ReferenceEquals(m_parent, null) ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = ReferenceEquals(m_parent, null) ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        /// <summary>Approximate world scale: the product of the local scales up the chain.</summary>
        public Vector3 lossyScale
        {
            get { return ReferenceEquals(m_parent, null) ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }

        /// <summary>A local point of this transform in world space.</summary>
        public Vector3 TransformPoint(Vector3 local)
        {
            Vector3 p = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, local);
            return ReferenceEquals(m_parent, null) ? p : m_parent.TransformPoint(p);
        }

        /// <summary>A world point in this transform's local space (a zero scale component gives 0).</summary>
        public Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 p = ReferenceEquals(m_parent, null) ? world : m_parent.InverseTransformPoint(world);
            Vector3 r = Quaternion.Inverse(m_localRotation) * (p - m_localPosition);
            return new Vector3(Divide(r.x, m_localScale.x), Divide(r.y, m_localScale.y), Divide(r.z, m_localScale.z));
        }

        private static float Divide(float a, float b) { return b == 0f ? 0f : a / b; }

        /// <summary>This transform's right (x) axis in world space.</summary>
        public Vector3 right { get { return rotation * Vector3.right; } }
        /// <summary>This transform's up (y) axis in world space.</summary>
        public Vector3 up { get { return rotation * Vector3.up; } }
        /// <summary>This transform's forward (z) axis in world space.</summary>
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        /// <summary>Turns by Euler angles about the local axes.</summary>
        public void Rotate(Vector3 eulers) { m_localRotation = m_localRotation * Quaternion.Euler(eulers); }
        #endregion

        #region Hierarchy
        /// <summary>The parent; setting it keeps the world position (as SetParent(p)).</summary>
        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        /// <summary>The topmost parent (this when it has none).</summary>
        public Transform root { get { return ReferenceEquals(m_parent, null) ? this : m_parent.root; } }

        /// <summary>Reparents keeping the world position, rotation and scale.</summary>
        public void SetParent(Transform p) { SetParent(p, true); }

        /// <summary>Reparents; with <paramref name="worldPositionStays"/> the world values are kept, else the local ones.</summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_parent)) return;
            for (Transform t = p; !ReferenceEquals(t, null); t = t.m_parent)
            {
                if (ReferenceEquals(t, this)) return; // cannot go under its own child
            }
            Vector3 worldPosition = position, worldScale = lossyScale;
            Quaternion worldRotation = rotation;
            if (!ReferenceEquals(m_parent, null)) World.RemoveRef(m_parent.m_children, this);
            m_parent = p;
            if (!ReferenceEquals(p, null)) p.m_children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 ps = ReferenceEquals(p, null) ? Vector3.one : p.lossyScale;
                m_localScale = new Vector3(ps.x == 0f ? m_localScale.x : worldScale.x / ps.x,
                    ps.y == 0f ? m_localScale.y : worldScale.y / ps.y, ps.z == 0f ? m_localScale.z : worldScale.z / ps.z);
            }
            World.RefreshTree(gameObject);
        }
        #endregion
    }
}
