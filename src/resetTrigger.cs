/*
 * Calls resetTraffic.resetChild when the player passes this object's z or enters its trigger.
 * isTriggered then blocks repeats until resetBool clears it 2 seconds later.
 */
using UnityEngine;

public class resetTrigger : MonoBehaviour {
	public resetTraffic parentScript;
	public Transform player;
	private bool isTriggered;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update() {
		if (transform.position.z - player.position.z < 0f && !isTriggered) 
		{
			isTriggered = true;
			Invoke("resetBool", 2f);
			parentScript.resetChild();
			Invoke("resetBool", 2f);
	    }
    }
	
	void OnTriggerEnter(Collider col)
	{
		if (col.tag.Equals("Player") && !isTriggered) {
			isTriggered = true;
			parentScript.resetChild();
			Invoke("resetBool", 2f);
		}
	}

	void resetBool()
	{
		isTriggered = false;
	}
}
