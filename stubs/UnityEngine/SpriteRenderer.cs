// Stand-in for Unity's SpriteRenderer: draws a sprite in a colour (the host's screen lists it).
namespace UnityEngine
{
    /// <summary>Draws a sprite at its transform.</summary>
    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Color m_Color = Color.white;

        /// <summary>The sprite drawn.</summary>
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        /// <summary>Tint and transparency.</summary>
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }
}
