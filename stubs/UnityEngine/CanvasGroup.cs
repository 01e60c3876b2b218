// Stand-in for Unity's CanvasGroup: a transparency shared by a UI subtree.
namespace UnityEngine
{
    /// <summary>Alpha for a UI subtree.</summary>
    public sealed class CanvasGroup : Component
    {
        [SerializeField] private float m_Alpha = 1f;

        /// <summary>Transparency, 1 opaque.</summary>
        public float alpha { get { return m_Alpha; } set { m_Alpha = value; } }
    }
}
