/*
 * Keeps either the one-way or the two-way traffic set and destroys the other, based on the stored
 * Way preference; Levels mode always forces one-way.
 */
using UnityEngine;

public class laneManager : MonoBehaviour {
	
	//provided in editor
	public GameObject[] oneWayTraffic;
	public GameObject[] twoWayTraffic;
	
	
	void Start () 
	{
		if(PlayerPrefs.GetString("Mode").Equals("Levels"))
		{
			PlayerPrefs.SetString("Way","oneWay");
		}
		if(PlayerPrefs.GetString("Way").Equals("oneWay"))
		{
			for(int i=0;i<twoWayTraffic.Length;i++)
			{
				Destroy(twoWayTraffic[i]);
			}
		}
		else
		{
			for(int i=0;i<oneWayTraffic.Length;i++)
			{
				Destroy(oneWayTraffic[i]);
			}
		}
	}
}
