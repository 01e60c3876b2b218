// Stand-in for Unity's TextMesh: text in the world (the host's screen lists it).
namespace UnityEngine
{
    /// <summary>Text drawn in the world.</summary>
    public sealed class TextMesh : Component
    {
        [SerializeField] private string m_Text = string.Empty;

        /// <summary>The text shown.</summary>
        public string text { get { return m_Text; } set { m_Text = value; } }
    }
}
