/*
 * Plays the scrape effects when the car hits a side barrier: dashboard shake, sound, sparks on the
 * nearer side, smoke and a camera shake, all cleared half a second later by disableFriction.
 */
using UnityEngine;

public class frictionEffect : MonoBehaviour 
{
	public AudioClip frictionSound;
	public GameObject smokeEffect;
	public cameraShake cameraShakeScript;
	public GameObject Rightfriction;
	public GameObject leftfriction;
	public translate carControlScript;
	public float amount;
	public float duration;
	public GameObject dashBoardView;
	public GameObject leftdashBoardView;
	public AnimationClip dashboardShake;
	public AnimationClip leftdashboardShake;
	
	
	/// <summary>
	/// These defaults replace any inspector values for amount and duration.
	/// </summary>
	void Start()
	{
		cameraShakeScript.enabled = false;
		amount=0.03f;
		duration=1;
	}
	
	
	void OnCollisionEnter(Collision col)
	{
		if(col.transform.tag.Equals("sideCollider"))
		{
			dashBoardView.GetComponent<Animation>().Play(dashboardShake.name, PlayMode.StopAll);
			leftdashBoardView.GetComponent<Animation>().Play(leftdashboardShake.name, PlayMode.StopAll);
			
			// Slows the car by 3 only above 8, so 20 becomes 17; speeds of 8 or less are left
			// alone.
			if( carControlScript.speed_now>8)
				carControlScript.speed_now-=3;
			GetComponent<AudioSource>().PlayOneShot(frictionSound);
			// Cancelling first means a new hit restarts the half-second timer instead of an
			// earlier one clearing this hit's effects.
			CancelInvoke("disableFriction");
			if(transform.position.x>1)
			{
				Rightfriction.SetActive(true);
			}
			else
			{
				leftfriction.SetActive(true);
			}
			smokeEffect.SetActive(true);
			amount=0.04f;
			duration=1;
			shakeCameraEffect();
		}
		
		
	}
	public void shakeCameraEffect()
	{
		
		cameraShakeScript.shakeAmount=amount;
		cameraShakeScript.shakeDuration=duration;
		cameraShakeScript.enabled=true;
		Invoke("disableFriction",0.5f);
	}
	void disableFriction()
	{
		dashBoardView.GetComponent<Animation>().Stop();
		leftdashBoardView.GetComponent<Animation>().Stop();
		
		Rightfriction.SetActive(false);
		leftfriction.SetActive(false);
		smokeEffect.SetActive(false);
	}
}
