/*
 * Keeps this object's z five units ahead of the player, leaving x and y unchanged.
 */
using UnityEngine;

public class targetPosition : MonoBehaviour {
	public Transform player;
	void Start () {
	
	}
	
	void LateUpdate () {
		transform.position=new Vector3(transform.position.x,transform.position.y,player.position.z+5);
	}
}
