// Stand-in for the in-app store (billing). There is no store here: every purchase request is
// answered "not paid", printed, and nothing is granted.
using UnityEngine;

public class InAppMenu : MonoBehaviour {

	/// <summary>
	/// Asks the store to buy the product (the tapped button's name); the store answers unpaid.
	/// </summary>
	public void InappFtn (string product) {
		Debug.Log ("[store] purchase " + product + ": not paid, nothing granted");
	}
}
