// Stand-in for Unity's Renderer: a component that draws, switchable with enabled.
namespace UnityEngine
{
    /// <summary>Base of drawing components.</summary>
    public class Renderer : Component
    {
        [SerializeField] private bool m_Enabled = true;

        /// <summary>Drawn when enabled.</summary>
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }
}
