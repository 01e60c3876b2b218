// Stand-in for Unity's Behaviour: a component that can be enabled and disabled.
namespace UnityEngine
{
    /// <summary>A component with an enabled flag.</summary>
    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;

        /// <summary>Enabled flag; changing it runs OnEnable / OnDisable on a live script (coroutines go on).</summary>
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                World.RefreshComponent(this);
            }
        }

        /// <summary>Enabled, not destroyed, and its GameObject active in the hierarchy.</summary>
        public bool isActiveAndEnabled
        {
            get { return m_Enabled && !m_destroyed && m_gameObject != null && m_gameObject.activeInHierarchy; }
        }
    }
}
