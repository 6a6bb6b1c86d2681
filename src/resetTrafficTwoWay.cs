/*
 * Moves a group of two-way traffic cars forward while translate.gameMode is "Play" and the player
 * is alive. When a trigger calls resetChild, or the player collides with the group, the group is
 * recycled 260 units ahead in z. The resetOnce flag is cleared there and restored by changeBool
 * after 3 seconds, which limits how often the group jumps.
 */
using UnityEngine;
using System.Collections.Generic;


public class resetTrafficTwoWay : MonoBehaviour {
	public translate playerCarScript;
	private bool resetOnce;
	public float speed;
	public List<Transform> collidedChild = new List<Transform>();
	private int totalChilds;
	public Transform[] ramps;
	public int noOfRamps;


	void Start () {
		resetOnce = true;
		// Only children 0 to totalChilds−1 are treated as cars in resetChild, so the ramp children
		// must come last. For example, 12 children with 2 ramps gives 10 cars.
		totalChilds = transform.childCount - noOfRamps;
	}

	public void resetChild()
	{
		if (resetOnce)
		{
			resetOnce = false;
			// Calls made within the next 3 seconds skip the move and the per-car reset, but they
			// still reach the updateScore loop below.
			Invoke("changeBool",3f); 
			transform.position += new Vector3(0, 0, 260);
			// reset  all those cars which collided.
			for(int i = 0; i < collidedChild.Count; i++)
			{
				collidedChild[i].GetComponent<TrafficControlTwoWay>().reset();
			}

			collidedChild.Clear();

			if (ramps.Length != 0) {
				for (int i = 0; i < ramps.Length; i++) {
					// Re-enables both named colliders on every ramp, so the ramps work again after
					// the group is moved.
					ramps[i].FindChild ("target").GetComponent<BoxCollider> ().enabled = true;
					ramps[i].FindChild ("target2").GetComponent<BoxCollider> ().enabled = true;
	}
			}
		}

		// Runs on every call, whatever resetOnce is. It re-arms each car so scoreScript can score
		// it again.
		for (int i = 0; i < totalChilds; i++) {
			transform.GetChild (i).GetComponent<TrafficControlTwoWay> ().updateScore = true;
		}
	}

	void Update () 
	{
		if (translate.gameMode.Equals ("Play") && playerCarScript.isDead == false) 
		{
			transform.Translate (transform.forward * speed * Time.deltaTime);
		}
	}

	void OnCollisionEnter(Collision col)
	{
		if(col.transform.tag.Equals("Player") && resetOnce)
		{
			resetChild();
			resetOnce = false;
			Invoke ("changeBool", 3f); 
		}
	}

	private void changeBool(){
		resetOnce = true;
	}
}
