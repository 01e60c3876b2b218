// Stand-in for the billing SDK's payment calls: there is no store, so nothing is restored.
using UnityEngine;

/// <summary>
/// The billing SDK's payment calls.
/// </summary>
public static class Yodo1U3dPayment
{
	/// <summary>
	/// Restores earlier purchases. There are none: it prints so.
	/// </summary>
	public static void RestorePurchases()
	{
		Host.Print("restore purchases: nothing to restore");
	}
}
