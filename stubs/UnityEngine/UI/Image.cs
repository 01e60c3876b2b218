// Stand-in for Unity UI's Image: a UI picture with a sprite and fill amount.
namespace UnityEngine.UI
{
    /// <summary>A UI picture.</summary>
    public class Image : Graphic
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private float m_FillAmount = 1f;
        private Sprite m_OverrideSprite;

        /// <summary>The sprite.</summary>
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        /// <summary>A sprite shown instead of <see cref="sprite"/> when set.</summary>
        public Sprite overrideSprite { get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; } set { m_OverrideSprite = value; } }
        /// <summary>Filled part, 0 to 1.</summary>
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }
}
