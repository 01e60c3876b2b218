// Stand-in for Unity's TextAsset: the text of a file in Resources.
namespace UnityEngine
{
    /// <summary>A text file asset.</summary>
    public class TextAsset : Object
    {
        private readonly string m_text;

        /// <summary>An asset with that text.</summary>
        public TextAsset(string text) { m_text = text ?? string.Empty; }

        /// <summary>The file's text.</summary>
        public string text { get { return m_text; } }

        public override string ToString() { return m_text; }
    }
}
