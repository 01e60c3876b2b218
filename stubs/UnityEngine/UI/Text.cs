// Stand-in for Unity UI's Text: a UI label (the host's screen lists it).
namespace UnityEngine.UI
{
    /// <summary>A UI label.</summary>
    public class Text : Graphic
    {
        [SerializeField] private string m_Text = string.Empty;
        [SerializeField] private int m_FontSize = 14;
        [SerializeField] private int m_MaxSize = 40;

        /// <summary>The text shown.</summary>
        public string text { get { return m_Text; } set { m_Text = value; } }
        /// <summary>Font size.</summary>
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
        /// <summary>Largest size for best fit.</summary>
        public int resizeTextMaxSize { get { return m_MaxSize; } set { m_MaxSize = value; } }
    }
}
