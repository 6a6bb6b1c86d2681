using UnityEngine;

public class rotate : MonoBehaviour {
	public float speed;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Rotates by a fixed amount per frame, so spin speed depends on frame rate.
		transform.Rotate (0,0,speed);
	}
}
