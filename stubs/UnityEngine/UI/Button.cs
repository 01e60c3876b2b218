// Stand-in for Unity UI's Button: a clickable element with an onClick event.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>A clickable UI element.</summary>
    public class Button : Behaviour
    {
        /// <summary>The event type of <see cref="onClick"/>.</summary>
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        /// <summary>Called when the button is clicked.</summary>
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
    }
}
