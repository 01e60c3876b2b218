// Stand-in for Unity's UnityEvent: a list of callbacks invoked together.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>Callbacks added at run time and invoked in order.</summary>
    public class UnityEvent
    {
        private readonly List<UnityAction> m_listeners = new List<UnityAction>();

        /// <summary>Adds a callback.</summary>
        public void AddListener(UnityAction call) { m_listeners.Add(call); }
        /// <summary>Removes every callback.</summary>
        public void RemoveAllListeners() { m_listeners.Clear(); }

        /// <summary>Calls every callback, in the order added.</summary>
        public void Invoke()
        {
            foreach (UnityAction call in m_listeners.ToArray()) call();
        }
    }
}
