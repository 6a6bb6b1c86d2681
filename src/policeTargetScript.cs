/*
 * Keeps this object 3 units ahead of the player in z and at childPlayer's x, clamped to the range
 * -0.8 to 3.4, while leaving its own y unchanged. It runs in LateUpdate, after the Update calls of
 * that frame.
 */
using UnityEngine;

public class policeTargetScript : MonoBehaviour {

    public Transform player;
    public Transform childPlayer;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void LateUpdate () {
        transform.position = new Vector3(childPlayer.position.x,transform.position.y, player.position.z + 3f);
        if (transform.position.x < -0.8f){
            transform.position = new Vector3(-0.8f, transform.position.y, player.position.z + 3f);
        }
        if (transform.position.x >= 3.4f){
            transform.position = new Vector3(3.4f, transform.position.y, player.position.z + 3f);
        }
    }
}
