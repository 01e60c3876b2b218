using UnityEngine;

namespace UISystem {
	/// <summary>
	/// Base of the panel controllers. The controller sits on the panel's GameObject beside its view;
	/// the panel is shown by activating that GameObject and hidden by deactivating it.
	/// </summary>
	public class UIViewController : MonoBehaviour {
		#region [功能接口]
		/// <summary>
		/// The view of type T on this controller's own GameObject.
		/// </summary>
		public T View<T>() where T : UIView {
			return GetComponent<T>();
		}

		/// <summary>
		/// Hides the panel (deactivates its GameObject, so OnDisable runs).
		/// </summary>
		public void HideView() {
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Goes back from this panel: hides it.
		/// </summary>
		public virtual void Back() {
			HideView();
		}
		#endregion
	}
}
