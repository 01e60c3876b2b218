// Stand-in for Unity's Sprite: a named part of a texture.
namespace UnityEngine
{
    /// <summary>A named image cut from a texture.</summary>
    public sealed class Sprite : Object
    {
        private Texture2D m_texture;
        private Rect m_rect;

        private Sprite() { }

        /// <summary>A sprite showing that rectangle of the texture.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { m_texture = texture, m_rect = rect };
        }

        /// <summary>The texture it is cut from.</summary>
        public Texture2D texture { get { return m_texture; } }
        /// <summary>The rectangle of the texture it shows.</summary>
        public Rect rect { get { return m_rect; } }
    }
}
