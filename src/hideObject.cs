using UnityEngine;
public class hideObject : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Find sees only active objects and throws if none is named "Cardboard".
		GameObject.Find ("Cardboard").SetActive (false);
	}
}
