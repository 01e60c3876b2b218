using UnityEngine;

namespace UISystem {
	/// <summary>
	/// Holds the UI panels: every controller lives somewhere under its GameObject, shown or not.
	/// </summary>
	public class UIManager : SingletonMonoBehaviour<UIManager> {
		#region [功能接口]
		/// <summary>
		/// The controller of type T anywhere under this object, hidden ones included; null when
		/// there is none.
		/// </summary>
		public T GetController<T>() where T : UIViewController {
			T[] controllers = GetComponentsInChildren<T>(true);
			return controllers.Length > 0 ? controllers[0] : null;
		}

		/// <summary>
		/// Shows the controller's panel: activates its GameObject, so its OnEnable runs.
		/// </summary>
		public void Show(UIViewController a_controller) {
			a_controller.gameObject.SetActive(true);
		}
		#endregion
	}
}
