/*
 * Forwards Unity's LateUpdate to the OnLateUpdate delegate each frame; nothing happens while it is
 * unset.
 */
using UnityEngine;

namespace SRDebugger.Profiler
{
    using System;

    public class ProfilerLateUpdateListener : MonoBehaviour
    {
        public Action OnLateUpdate;

        private void LateUpdate()
        {
            if (OnLateUpdate != null)
            {
                OnLateUpdate();
            }
        }
    }
}
