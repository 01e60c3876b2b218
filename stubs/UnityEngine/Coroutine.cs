// Stand-in for Unity's Coroutine: a running coroutine, which another coroutine can yield to wait for it.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A coroutine started by MonoBehaviour.StartCoroutine.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Seconds, EndOfFrame, Routine }

        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        /// <summary>Method name when started by name, else null.</summary>
        internal string m_methodName;
        internal Wait m_wait;
        internal int m_frame;
        internal double m_until;
        internal bool m_done;
        /// <summary>Coroutines that yielded this one and wait for it to end.</summary>
        internal readonly List<Coroutine> m_waiters = new List<Coroutine>();

        internal Coroutine() { }
    }
}
