using UnityEngine;

namespace UISystem {
	/// <summary>
	/// A MonoBehaviour of which the scene holds one: <see cref="Instance"/> is the last one awoken.
	/// </summary>
	public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T> {
		/// <summary>
		/// The one instance, set in Awake.
		/// </summary>
		public static T Instance;

		/// <summary>
		/// Sets <see cref="Instance"/>. Overrides must call the base.
		/// </summary>
		protected virtual void Awake() {
			Instance = (T)this;
		}
	}
}
