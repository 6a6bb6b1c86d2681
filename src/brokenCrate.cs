/*
 * Puts a crate piece back at its starting local position each time it is enabled, then throws it
 * with random velocity and force.
 */
using UnityEngine;

public class brokenCrate : MonoBehaviour {

	Vector3 position;
	// Use this for initialization
	void Awake() {
		position = transform.localPosition;
	}
	
	void explode () {
		// Integer Random.Range excludes the maximum, so each axis gets 2, 3 or 4.
		transform.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(2,5),Random.Range(2,5),Random.Range(2,5));
		transform.GetComponent<Rigidbody>().AddForce (new Vector3(Random.Range(2,5),Random.Range(2,5),Random.Range(2,5)), ForceMode.Force);
	}

	void OnEnable(){
		transform.localPosition = position;
		explode ();
	}
}
