// Stand-in for Unity's Rect: an axis-aligned rectangle value.
using System;

namespace UnityEngine
{
    /// <summary>A rectangle given by its corner (x, y) and size.</summary>
    [Serializable]
    public struct Rect
    {
        private float m_x, m_y, m_width, m_height;

        /// <summary>Makes a rectangle from corner and size.</summary>
        public Rect(float x, float y, float width, float height) { m_x = x; m_y = y; m_width = width; m_height = height; }
        /// <summary>Makes a rectangle from a corner position and a size.</summary>
        public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y) { }

        /// <summary>Left edge.</summary>
        public float x { get { return m_x; } set { m_x = value; } }
        /// <summary>Bottom edge.</summary>
        public float y { get { return m_y; } set { m_y = value; } }
        /// <summary>Width.</summary>
        public float width { get { return m_width; } set { m_width = value; } }
        /// <summary>Height.</summary>
        public float height { get { return m_height; } set { m_height = value; } }

        public override string ToString() { return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
    }
}
