using UnityEngine;

namespace UISystem {
	/// <summary>
	/// Base of the views: the widgets of one panel, driven by the panel's controller on the same
	/// GameObject.
	/// </summary>
	public class UIView : MonoBehaviour {
	}
}
