// Stand-in for Unity UI's Graphic: the base of drawn UI elements (colour, rect transform).
namespace UnityEngine.UI
{
    /// <summary>A drawn UI element.</summary>
    public class Graphic : Behaviour
    {
        [SerializeField] private Color m_Color = Color.white;

        /// <summary>Tint, white by default.</summary>
        public Color color { get { return m_Color; } set { m_Color = value; } }

        /// <summary>The transform as a RectTransform (null when the object was made without one).</summary>
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }
}
