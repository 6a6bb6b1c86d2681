/*
 * Keeps the road endless by leapfrogging two track segments: each time the car passes a marker,
 * the next segment in turn moves one segment length further ahead and the marker follows it.
 * Update reacts to the distance from the marker and OnTriggerEnter to a levelTrigger collider;
 * both share the triggered flag and are re-armed two seconds later by setting.
 */
using UnityEngine;

public class desertTrack : MonoBehaviour {
	public Transform player;
	public GameObject TimeFinishLine;
	public GameObject[] totalTracks;
	
	public float endPoint = 159.1f;
	public float other = 159.1f;
	public GameObject[] Track = new GameObject[2];
	
	public GameObject desertExntended;
	public GameObject hillyExtended;
	public GameObject chowkExtended;
	
	bool tunnel;
	float distance;
	bool instantiateOnce;
	bool instantiate;
	bool triggered; 
	GameObject trackfinale;
	Vector3 position = new Vector3(4.53f,0,0);
	
	
	
	void Awake()
	{
		if(PlayerPrefs.GetString("Mode").Equals("Levels"))
		{
			PlayerPrefs.SetInt("tracks",0);
		}
		// Overrides the inspector values; with 190.64 the marker starts at z 140.64 and the first
		// advance moves a segment to z 381.28.
		endPoint=190.64f;
		other=190.64f;
	}

		
	void Start () 
	{
		triggered=false;
		instantiate = true;
		tunnel=true;
		TimeFinishLine.transform.position=new Vector3(2.08f,2.17f,endPoint-50);
		
	}

	void Update () 
	{
		distance = TimeFinishLine.transform.position.z - player.position.z;//distance of our object3-our cars position
		
		// Fires one unit past the marker; triggered blocks repeats until setting runs.
		if(distance<=-1 && !triggered)
		{
			triggered=true;
			
			endPoint = endPoint+other;
			// tunnel alternates between Track[0] and Track[1], so the two segments are moved ahead
			// in turn.
			if (tunnel)
			{
				trackfinale = Track[0];
			}
			else if (!tunnel)
			{
				trackfinale = Track[1];					
			}	
			trackfinale.transform.position = new Vector3(position.x,position.y,endPoint);
			
			tunnel = !tunnel;
			TimeFinishLine.transform.position = new Vector3(2.08f,2.17f,endPoint-50);
			Invoke("setting",2); 	
		}
		
	}
	void OnTriggerEnter(Collider col)
	{
		if(col.name.Contains("levelTrigger"))
		{
			triggered=true;
			
			if(instantiate)
			{
				endPoint = endPoint+other;
				if (tunnel)
				{
					trackfinale = Track[0];
					trackfinale.transform.position = new Vector3(position.x,position.y,endPoint);
					tunnel = !tunnel;
				}
				else if (!tunnel)
				{
					trackfinale = Track[1];
					trackfinale.transform.position = new Vector3(position.x,position.y,endPoint);
					tunnel = !tunnel;
				}
				TimeFinishLine.transform.position = new Vector3(2.08f,2.17f,endPoint-50);
				instantiate = false;
				Invoke("setting",2); 
				
			}
		}
	}
	void gameOver()
	{

	}
	void setting()
	{
		instantiate = true;
		triggered = false;
	}
	void levelclear()
	{

	}
}
