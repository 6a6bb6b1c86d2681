/*
 * Moves this object onto the bike in LateUpdate, after movement. The "coin collect Effect" object
 * keeps its own x.
 */
using UnityEngine;

public class shieldPosition : MonoBehaviour {
	public Transform bike;
	bool isCoins;

	void Start()
	{
		isCoins = false;
	   if(transform.name.Equals("coin collect Effect"))
	   {
		  isCoins = true;
	    }
    }

	void LateUpdate () 
	{
		if (isCoins) {
			transform.position = new Vector3(transform.position.x, bike.position.y, bike.position.z); }
		else {
			transform.position = bike.position;
        }
	}
}
