/*
 * Runs the countdown for the "timeTrail" mode and disables itself in any other mode. While
 * translate.startGame is set and translate.gameMode is not "Revive", Update drains timerValue and
 * shows it as mm : ss on two labels and a fill bar. When it reaches zero, Update ends the run
 * through the player car script. Passing the checkpoint adds time and moves the checkpoint farther
 * ahead. A coroutine makes each later checkpoint farther away and worth less time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class timerManager : MonoBehaviour {
	public GameObject timOverText;
	public AnimationClip timerAnim;
	public Text timerUI;
	public Image timerFG;
	public GameObject timerObject;
	public GameObject timerImage;
	public Text lefttimerUI;
	public Image lefttimerFG;
	public GameObject lefttimerObject;
	public GameObject lefttimerImage;
	public Color green;
	public Color red;
	private string timeLeft;
	private float timerValue;
	private float addedTime;
	private float distanceAdded;
	int secs,mins;
	public AudioSource timerSound;
	private bool timeOverOnce;
	public GameObject checkPointGameObject;
	public translate playerCarScript;
	
	void Start () {
		timeOverOnce=false;
		if(PlayerPrefs.GetString("Mode").Equals("timeTrail")){
			enabled=true;
			timerObject.SetActive(true);
			lefttimerObject.SetActive(true);
			timerUI.gameObject.SetActive(true);
			lefttimerUI.gameObject.SetActive(true);
			checkPointGameObject.SetActive(true);
		}
		else{
			enabled=false;
			timerObject.SetActive(false);
			lefttimerObject.SetActive(false);
			timerUI.gameObject.SetActive(false);
			lefttimerUI.gameObject.SetActive(false);
			checkPointGameObject.SetActive(false);}
		startedValue=timerValue=30;
		updatedValue=0;
		addedTime=30;
		distanceAdded=300;
		StartCoroutine("reduceTimer",10f);
	}

	IEnumerator reduceTimer()
	{
		while(true)
		{
			// The first pass runs immediately, so the values start at 350 and 28. After that,
			// every 10 seconds the gap grows by 50 and the bonus shrinks by 2 until it stops at
			// 20.
			distanceAdded+=50;
			if(addedTime>20)
			{
				addedTime-=2;
			}
			yield return new WaitForSeconds(10);
		}
	}

	public void revive()
	{
		timeOverOnce=false;
		timerValue+=15;
		startedValue=timerValue;
		timerFG.fillAmount=1;
		lefttimerFG.fillAmount=1;
		timOverText.SetActive(false);
		
	}

	void checkTimerAnimation()
	{
		if(timerValue<7)
		{
			timerUI.color=red;
			lefttimerUI.color=red;
			if(!timerImage.GetComponent<Animation>().IsPlaying(timerAnim.name))
				{
					timerImage.GetComponent<Animation>().Play(timerAnim.name,PlayMode.StopAll);
					lefttimerImage.GetComponent<Animation>().Play(timerAnim.name,PlayMode.StopAll);
				}
		}
		else
		{
			timerImage.GetComponent<Animation>().Stop();
			timerImage.transform.localScale=new Vector3(1,1,1);
			lefttimerImage.GetComponent<Animation>().Stop();
			lefttimerImage.transform.localScale=new Vector3(1,1,1);
			
			timerUI.color=green;
			lefttimerUI.color=green;
		}
	}

	void Update () {
		if(translate.startGame && translate.gameMode!="Revive"){
			if(timerValue<10)
			{
				timerSound.gameObject.SetActive(true);
			}
			else
			{
				timerSound.gameObject.SetActive(false);
			}
			if(timerValue>0)
			{
				timerValue-=Time.deltaTime;
				// This is the fraction left since the last refill: with startedValue 30 and
				// timerValue 15, the bar is half full.
				updatedValue=1/startedValue*timerValue;
				lefttimerFG.fillAmount=updatedValue;
				checkTimerAnimation();
			}
			else if(timerValue<=0 && !timeOverOnce)
			{
				// timeOverOnce makes the crash and message happen once per time-out; revive clears
				// it and adds 15 seconds.
				timeOverOnce=true;
				timerValue=0;
				playerCarScript.timerOver=true;
				playerCarScript.crashFtn();
				timOverText.SetActive(true);
			}
			
			// Casting truncates, so 75.9 seconds shows as 01 : 15.
			secs = (int)timerValue % 60;
			mins = (int)timerValue / 60;
			timeLeft=(string.Format ("{0:00} : {1:00}", mins, secs));
			timerUI.text=timeLeft;
			lefttimerUI.text=timeLeft;

			// The distance check runs only while triggered is clear; either award path sets it,
			// and resetBool clears it 2 seconds later.
			distance=checkPointGameObject.transform.position.z - transform.position.z;
			if(distance <= -1 && !triggered)
			{
				triggered=true;
				// Time is added only if the timer has not run out, and the checkpoint then moves
				// ahead by distanceAdded, for example 350 units early on.
				if(timerValue>0)
				{
				timerValue+=addedTime;
				startedValue=timerValue;
				lefttimerFG.fillAmount=1;
				checkPointGameObject.transform.position+=new Vector3(0,0,distanceAdded);
				}
				Invoke("resetBool",2);
			}
		
		}
	}
	float updatedValue;
	float startedValue;
	float distance;
	bool triggered;
	void OnTriggerEnter(Collider col)
	{
		if(col.tag.Equals("CheckPoint"))
		{
			triggered=true;
			if(timerValue>0)
			{
			timerValue+=addedTime;
			startedValue=timerValue;
			lefttimerFG.fillAmount=1;
			checkPointGameObject.transform.position+=new Vector3(0,0,distanceAdded);
			}
			Invoke("resetBool",2);
		}
	}

	void resetBool()
	{
		triggered=false;
	}
	}
