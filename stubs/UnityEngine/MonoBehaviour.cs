// Stand-in for Unity's MonoBehaviour: a script that gets messages (Awake, Start, Update...), coroutines and invokes.
using System.Collections;

namespace UnityEngine
{
    /// <summary>Base of the game's scripts. Messages are found by name on any access level.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        /// <summary>OnEnable ran and OnDisable has not since.</summary>
        internal bool m_live;
        internal bool m_started;

        #region Coroutines
        /// <summary>Starts a coroutine; it runs to its first yield at once.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return CanStart() ? Scheduler.Start(this, routine, null) : null;
        }

        /// <summary>Starts the coroutine method of that name (any access level).</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            if (!CanStart()) return null;
            var method = Messages.Find(GetType(), methodName);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = Messages.Call(this, method) as IEnumerator;
            return routine == null ? null : Scheduler.Start(this, routine, methodName);
        }

        private bool CanStart()
        {
            if (m_gameObject != null && m_gameObject.activeInHierarchy) return true;
            Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
            return false;
        }

        /// <summary>Stops the coroutines of this behaviour started by that method name.</summary>
        public void StopCoroutine(string methodName) { Scheduler.Stop(this, methodName); }
        /// <summary>Stops every coroutine of this behaviour.</summary>
        public void StopAllCoroutines() { Scheduler.StopAll(this); }
        #endregion

        #region Invokes
        /// <summary>Calls the method of that name (any access level) after <paramref name="time"/> seconds.</summary>
        public void Invoke(string methodName, float time) { Scheduler.AddInvoke(this, methodName, time, -1f); }
        /// <summary>Calls the method after <paramref name="time"/> seconds, then every <paramref name="repeatRate"/> seconds.</summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Scheduler.AddInvoke(this, methodName, time, repeatRate); }
        /// <summary>Cancels the pending invokes of that method.</summary>
        public void CancelInvoke(string methodName) { Scheduler.CancelInvokes(this, methodName); }
        /// <summary>Cancels every pending invoke of this behaviour.</summary>
        public void CancelInvoke() { Scheduler.CancelInvokes(this, null); }
        #endregion
    }
}
