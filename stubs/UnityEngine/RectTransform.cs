// Stand-in for Unity's RectTransform: a Transform with a size, for UI objects.
namespace UnityEngine
{
    /// <summary>A UI transform with a size; its rect is centred on the pivot.</summary>
    public class RectTransform : Transform
    {
        internal Vector2 m_sizeDelta = new Vector2(100f, 100f);

        /// <summary>Size of the rectangle.</summary>
        public Vector2 sizeDelta { get { return m_sizeDelta; } set { m_sizeDelta = value; } }

        /// <summary>The rectangle in local space, centred: Rect(-sizeDelta / 2, sizeDelta).</summary>
        public Rect rect { get { return new Rect(-m_sizeDelta / 2f, m_sizeDelta); } }
    }
}
