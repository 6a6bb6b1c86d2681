using UnityEngine;

/// <summary>
/// A traffic car, tagged "cars". Child 0 is its normal model and child 1 its crashed one.
/// </summary>
public class TrafficControl : MonoBehaviour {

	public bool updateScore = true;	// scoreScript clears it when it scores this car, the group sets it again
	public bool isCrashed;			// crashed cars never score

	void OnCollisionEnter(Collision col) {
		if (col.transform.tag.Equals("Player") || col.transform.tag.Equals("PoliceCar")) {
			isCrashed = true;
		}
	}

	// Called by the group when it jumps ahead: the car is whole again.
	public void reset() {
		isCrashed = false;
		transform.GetChild(0).gameObject.SetActive(true);
		transform.GetChild(1).gameObject.SetActive(false);
	}
}
