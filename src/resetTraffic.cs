/*
 * Moves a group of traffic cars along its forward axis at 2.5 units per second during Play. When
 * the player touches the group, it jumps 260 units ahead in z. Collided cars added by
 * policeCarControl are reset, and the ramp target colliders are turned back on.
 */
using UnityEngine;
using System.Collections.Generic;

public class resetTraffic : MonoBehaviour {
	
	bool resetOnce;
	public List<Transform> collidedChild = new List<Transform>();
    public Transform[] ramps;
	int totalChilds; 
    public int noOfRamps;
	// Use this for initialization
	void Start () {
        resetOnce = true;
        // The last noOfRamps children are ramps. For example, 12 children with 2 ramps leave 10
        // cars whose updateScore is set on every resetChild call.
        totalChilds = this.transform.childCount-noOfRamps;
	}
	
	public void  resetChild() {
		// resetOnce, together with the 3-second changeBool call, allows only one jump per burst of
		// contacts.
		if (resetOnce){
			resetOnce = false;
			Invoke("changeBool",3);
            this.transform.position += new Vector3(0, 0, 260);
			for(int i=0;i<collidedChild.Count;i++){
                collidedChild[i].GetComponent<TrafficControl>().reset();
			}
            collidedChild.Clear();
            for (int i = 0; i < ramps.Length; i++)
            {
                ramps[i].FindChild("target").GetComponent<BoxCollider>().enabled = true;
                ramps[i].FindChild("target2").GetComponent<BoxCollider>().enabled = true;
            }
		}     
        for(int i=0;i<totalChilds;i++){
            this.transform.GetChild(i).GetComponent<TrafficControl>().updateScore = true;
        }
	}

	// Update is called once per frame
	void Update () {
        if (translate.gameMode.Equals("Play")){
		    this.transform.Translate(transform.forward*2.5f * Time.deltaTime);

        }
	}
	
	void OnCollisionEnter(Collision col)
	{
		if (col.transform.tag.Equals("Player") && resetOnce)
		{
			resetChild();
			resetOnce = false;
			Invoke("changeBool",3);	
		}
	}
	
	void changeBool() {
		resetOnce = true;
	}
}
