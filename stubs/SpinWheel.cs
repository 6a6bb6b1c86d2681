// Stand-in for the spin wheel kit's spin button. It sets the wheel turning while there are tickets,
// else it calls what the menu hands it for "no tickets" (MainMenuScript.openInsufficientTicketFtn).
// No ticket is spent and no prize is given: nothing in the game reads one.
using System;
using UnityEngine;

public class SpinWheel : MonoBehaviour {

	public Rigidbody wheel;
	public Action noTickets;

	public void Spin () {
		if (PlayerPrefs.GetInt ("tickets") > 0) wheel.angularVelocity = new Vector3 (0, 0, 6);
		else noTickets ();
	}
}
