// Stand-in for Unity's WaitForSeconds: a coroutine waits that much game time.
namespace UnityEngine
{
    /// <summary>Yielded from a coroutine: resumes after that many seconds of game time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        /// <summary>Waits <paramref name="seconds"/> of game time.</summary>
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
}
