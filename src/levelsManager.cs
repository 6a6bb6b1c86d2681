/*
 * Drives career levels. Start reads the level number from PlayerPrefs, places a checkpoint that
 * many units ahead and picks the goal and timer; Update then moves the progress bar, runs the
 * countdown and watches for the checkpoint. Reaching the checkpoint or the levelclearTrigger
 * collider calls levelTriggerFtn, which clears or fails the level, and timed near-miss levels can
 * also clear early from Update. Every HUD element has a left-hand twin updated in step. Outside
 * Levels mode the component disables itself, so none of this runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class levelsManager : MonoBehaviour 
{
	/////////////////////////////////////
	//this script manages all the levels
	/////////////////////////////////////

	//provided in editor
	public AudioSource	timerSound;
	public GameObject	overTakePanel;
	public GameObject	timeLeftPanel;
	public GameObject	level4Panel;
	public Transform	timerImage;
	public Transform	timerImagelevel4;
	public Text			timerText;
	public Text			level4Timer;
	public GameObject	timeOverText;
	public GameObject	careerMapPanel;

	//provided in editor
	public GameObject	leftoverTakePanel;
	public GameObject	lefttimeLeftPanel;
	public GameObject	leftlevel4Panel;
	public Transform	lefttimerImage;
	public Transform	lefttimerImagelevel4;
	public Text			lefttimerText;
	public Text			leftlevel4Timer;
	public GameObject	lefttimeOverText;
	public GameObject	leftcareerMapPanel;



	public Transform	checkPointGameObject;
	public GUIControl	GUIScript;

	float				distance; //distance of checkpoint and the car
	bool				triggered; //for disable and enabling
	public Image		CareerFG,carImage;
	public Image		leftCareerFG,leftcarImage;
	float				carUpdatedPosition;
	float				totalDistance;
	float				playerPosition;
	float				imageTotalDistance;
	float 				timer;

	public translate	playerCarScript;

	/// <summary>
	/// Flags for which rules apply; levels 1, 4, 5 and 6 count down a timer, and levels 7 and 8
	/// both set level7.
	/// </summary>
	bool				level4,level5,level1,level6,level7;
	public Color		red;
	public Color		white;
	string timeLeft;
	int mins;
	int secs;
	bool timeOverOnce;
	/// <summary>
	/// One-shot guard so a level is rewarded or failed only once, whichever path gets there first.
	/// </summary>
	bool istriggered;

	void Start () 
	{
		triggered=false;
		timeOverOnce=true;
		istriggered=true;
		if(PlayerPrefs.GetString("Mode").Equals("Levels"))
		{
			checkPointGameObject.gameObject.SetActive(true);
			careerMapPanel.SetActive(true);
			leftcareerMapPanel.SetActive(true);
			// Width in UI units the car icon travels across the map panel, from -280 at no
			// progress to 260 at the checkpoint.
			imageTotalDistance=540;

			level4=level5=level1=level6=level7=false;
			// Default of 80 seconds; levels without a timed flag keep it but never count it down.
			timer=80;
			if(PlayerPrefs.GetInt("levels")==1)
			{
				level1=true;
				timer=80;
				timeLeftPanel.SetActive(true);
				lefttimeLeftPanel.SetActive(true);
				totalDistance=1000;
				// The checkpoint sits totalDistance units ahead of this object's starting z.
				checkPointGameObject.position=new Vector3(checkPointGameObject.position.x,checkPointGameObject.position.y,transform.position.z+1000);
			}
			else if(PlayerPrefs.GetInt("levels")==2)
			{
				overTakePanel.SetActive(true);
				leftoverTakePanel.SetActive(true);
				totalDistance=2000;
				checkPointGameObject.position=new Vector3(checkPointGameObject.position.x,checkPointGameObject.position.y,transform.position.z+2000);
			}
			else if(PlayerPrefs.GetInt("levels")==3)
			{
				totalDistance=2000; 
				checkPointGameObject.position=new Vector3(checkPointGameObject.position.x,checkPointGameObject.position.y,transform.position.z+2000);
			}
			else if(PlayerPrefs.GetInt("levels")==4)
			{
				totalDistance=2500;
				level4=true;
				level4Panel.SetActive(true);
				leftlevel4Panel.SetActive(true);
				timer=85;
				checkPointGameObject.position=new Vector3(checkPointGameObject.position.x,checkPointGameObject.position.y,transform.position.z+2500);
			}
			else if(PlayerPrefs.GetInt("levels")==5)
			{
				level5=true;
				totalDistance=3000;
				level4Panel.SetActive(true);
				leftlevel4Panel.SetActive(true);
				timer=120;
				checkPointGameObject.position=new Vector3(checkPointGameObject.position.x,checkPointGameObject.position.y,transform.position.z+3000);
			}
			else if(PlayerPrefs.GetInt("levels")==6)
			{
				level6=true;
				totalDistance=3000;
				timeLeftPanel.SetActive(true);
				lefttimeLeftPanel.SetActive(true);
				timer=120;
				checkPointGameObject.position=new Vector3(checkPointGameObject.position.x,checkPointGameObject.position.y,transform.position.z+3000);
			}
			else if(PlayerPrefs.GetInt("levels")==7)
			{
				level7=true;
				totalDistance=5000;
				checkPointGameObject.position=new Vector3(checkPointGameObject.position.x,checkPointGameObject.position.y,transform.position.z+5000);
			}
			else if(PlayerPrefs.GetInt("levels")==8)
			{
				level7=true;
				totalDistance=6000;
				checkPointGameObject.position=new Vector3(checkPointGameObject.position.x,checkPointGameObject.position.y,transform.position.z+6000);
			}
			
		}
		else
		{
			checkPointGameObject.gameObject.SetActive(false);
			careerMapPanel.SetActive(false);
			leftcareerMapPanel.SetActive(false);
			// Disabling the component stops Update, so the timer and map are never driven in other
			// modes.
			enabled = false;
		}
	}
	
	public void revive()
	{
		// Adds 15 seconds, hides the time-over text and re-arms timeOverOnce so time can run out
		// again; levels without a timer are left unchanged.
		if (level4 || level5 || level1 || level6)
		{
			timer+=15;
			timeOverText.SetActive(false);
			lefttimeOverText.SetActive(false);
			playerCarScript.isCaught=false;
			timeOverOnce=true;
		}
	}
	
	void Update () 
	{
		if(translate.startGame)
		{
			distance = checkPointGameObject.transform.position.z - transform.position.z;
			// Progress uses z plus 101.81, so a car at z 398.19 on level 1 has covered 500 of
			// 1000: the bar fills to 0.5 and the icon sits at 500 × 540 / 1000 − 280 = −10.
			playerPosition=101.81f+transform.position.z;
			carUpdatedPosition=playerPosition*imageTotalDistance/totalDistance;
			
			CareerFG.fillAmount = (playerPosition)/totalDistance;
			leftCareerFG.fillAmount = (playerPosition)/totalDistance;
			if(translate.gameMode.Equals("Play"))
			{
				if(level4 || level5 || level1 || level6)
				{
					// The countdown stops once it reaches zero, so it can end a fraction of a
					// frame below zero.
					if(timer>0)
					{
						timer-=Time.deltaTime;
						// The cast applies before % and /, so 75.6 seconds gives 1 minute 15
						// seconds, shown as 01 : 15.
						secs = (int)timer%60;
						mins = (int)timer/60;
						timeLeft = string.Format("{0:00} : {1:00}",mins,secs);	
						timerText.text = timeLeft;
						level4Timer.text=timeLeft;
						lefttimerText.text = timeLeft;
						leftlevel4Timer.text=timeLeft;	
					}
					
					//////for time related levels
					if(timer<8)
					{
						timerSound.gameObject.SetActive(true);
						if(!timerImage.GetComponent<Animation>().IsPlaying("timerImageAnimation"))
						{
							timerImage.GetComponent<Animation>().Play("timerImageAnimation",PlayMode.StopAll);
							lefttimerImage.GetComponent<Animation>().Play("timerImageAnimation",PlayMode.StopAll);
						}
						if(!timerImagelevel4.GetComponent<Animation>().IsPlaying("timerImageAnimation"))
						{
							timerImagelevel4.GetComponent<Animation>().Play("timerImageAnimation",PlayMode.StopAll);
							lefttimerImagelevel4.GetComponent<Animation>().Play("timerImageAnimation",PlayMode.StopAll);
						}
						timerText.color=red;
						level4Timer.color=red;
						lefttimerText.color=red;
						leftlevel4Timer.color=red;
					}
					else{
						timerSound.gameObject.SetActive(false);
						timerText.color=white;
						level4Timer.color=white;
						lefttimerText.color=white;
						leftlevel4Timer.color=white;
						timerImage.GetComponent<Animation>().Stop();
						timerImage.transform.localScale = new Vector3(1,1,1);
						lefttimerImage.GetComponent<Animation>().Stop();
						lefttimerImage.transform.localScale = new Vector3(1,1,1);
						timerImagelevel4.GetComponent<Animation>().Stop();
						timerImagelevel4.transform.localScale = new Vector3(1,1,1);
						lefttimerImagelevel4.GetComponent<Animation>().Stop();
						lefttimerImagelevel4.transform.localScale = new Vector3(1,1,1);
					}
						
					// Only the first matching branch runs. Levels 1 and 6 fail once time goes
					// below zero; levels 4 and 5 fail at zero only if the near-miss goal of 10 or
					// 20 is unmet; the level6 branch also catches exactly zero. timeOverOnce stops
					// a second failure until revive re-arms it.
					if(timer<0 && (level1 || level6) && timeOverOnce)
					{
							timeOverText.SetActive(true);
							lefttimeOverText.SetActive(true);
							timeOverOnce=false;
							playerCarScript.timerOver=true;
							playerCarScript.crashFtn();
					}
					else if(level4 && timer<=0 && scoreScript.numberOfNearMiss<10 && timeOverOnce)
					{
						timeOverOnce=false;
						timeOverText.SetActive(true);
						lefttimeOverText.SetActive(true);
						playerCarScript.timerOver=true;
						playerCarScript.crashFtn();
					}
					else if(level5 && timer<=0 && scoreScript.numberOfNearMiss<20 && timeOverOnce)
					{
						timeOverText.SetActive(true);
						lefttimeOverText.SetActive(true);
						timeOverOnce=false;
						playerCarScript.timerOver=true;
						playerCarScript.crashFtn();

					}
						else if(level6 && timer<=0 && timeOverOnce)
					{
						timeOverText.SetActive(true);
						lefttimeOverText.SetActive(true);
						timeOverOnce=false;
						playerCarScript.timerOver=true;
						playerCarScript.crashFtn();
					}
				}
					/////for near miss
					if(level4 && timer>0)
					{
						if(scoreScript.numberOfNearMiss>=10 && istriggered)
						{
							istriggered=false;
							scoreScript.reward=6000;
							scoreScript.score+=6000;
							GUIScript.levelClearFtn();
						}
					}
					else if(level5 && timer>0)
					{
						if(scoreScript.numberOfNearMiss>=20 && istriggered)
						{
							istriggered=false;
							scoreScript.reward=7000;
							scoreScript.score+=7000;
							GUIScript.levelClearFtn();
						}
					}
					
				}
			
			carImage.transform.localPosition=new Vector3(carUpdatedPosition-280f,carImage.transform.localPosition.y,carImage.transform.localPosition.z);
			leftcarImage.transform.localPosition=new Vector3(carUpdatedPosition-280f,leftcarImage.transform.localPosition.y,leftcarImage.transform.localPosition.z);
			
			// Passing the checkpoint by one unit ends the level; levelTriggerFtn clears it only when
			// the goal is met.
			if(distance<=-1 && !triggered)
			{
				triggered=true;
				levelTriggerFtn();
			}
		}
	}
	void levelTriggerFtn()
	{	
		// Clearing adds the level's reward to both reward and score and shows the clear screen;
		// failing marks the car caught, brakes it and shows game over 1.25 seconds later. A level
		// number outside 1 to 8 uses up istriggered with no result.
		if(istriggered)
		{	
			istriggered=false;
			// Goals are read from the stored level number: 1 needs time left, 2 at least 10 near
			// misses, 3 a full health bar, 4 and 5 need 10 or 20 near misses with time left, 6
			// full health with time left, and 7 and 8 clear just by arriving.
			if(PlayerPrefs.GetInt("levels")==1)
			{
				if(timer>0)
				{
					scoreScript.reward=1000;
					scoreScript.score+=1000;
					GUIScript.levelClearFtn();
				}
				else
				{
					playerCarScript.isCaught=true;
					playerCarScript.brakeEffectFtn();
					Invoke("gameOver",1.25f);
				}
				
			}
			else if(PlayerPrefs.GetInt("levels")==2)
			{
				if(scoreScript.numberOfNearMiss>=10)
				{
					scoreScript.reward=3000;
					scoreScript.score+=3000;
					GUIScript.levelClearFtn();
				}
				else
				{
					playerCarScript.isCaught=true;
					playerCarScript.brakeEffectFtn();
					Invoke("gameOver",1.25f);
				}
			}
			else if(PlayerPrefs.GetInt("levels")==3)
			{
				print ("healthbar " + playerCarScript.healthbar.fillAmount);
				if(playerCarScript.healthbar.fillAmount>=1)
				{
					print ("give reward");
					scoreScript.reward=5000;
					scoreScript.score+=5000;
					GUIScript.levelClearFtn();
				}
				else
				{
					playerCarScript.isCaught=true;
					playerCarScript.brakeEffectFtn();
					Invoke("gameOver",1.25f);
				}
			}
			else if(PlayerPrefs.GetInt("levels")==4)
			{
				if(scoreScript.numberOfNearMiss>=10 && timer>0)
				{
					scoreScript.reward=6000;
					scoreScript.score+=6000;
					GUIScript.levelClearFtn();
				}
				else
				{
					playerCarScript.isCaught=true;
					playerCarScript.brakeEffectFtn();
					Invoke("gameOver",1.25f);
				}
			}
			else if(PlayerPrefs.GetInt("levels")==5)
			{
				if(scoreScript.numberOfNearMiss>=20 && timer>0)
				{
					scoreScript.reward=7000;
					scoreScript.score+=7000;
					GUIScript.levelClearFtn();
				}
				else
				{
					playerCarScript.isCaught=true;
					playerCarScript.brakeEffectFtn();
					Invoke("gameOver",1.25f);
				}
			}
			else if(PlayerPrefs.GetInt("levels")==6)
			{
				if(playerCarScript.healthbar.fillAmount>=1 && timer>0)
				{
					scoreScript.reward=7500;
					scoreScript.score+=7500;
					GUIScript.levelClearFtn();
				}
				else
				{
					playerCarScript.isCaught=true;
					playerCarScript.brakeEffectFtn();
					Invoke("gameOver",1.25f);
				}
			}
			else if(PlayerPrefs.GetInt("levels")==7)
			{
				scoreScript.reward=8000;
				scoreScript.score+=8000;
				GUIScript.levelClearFtn();
			}
			else if(PlayerPrefs.GetInt("levels")==8)
			{
				scoreScript.reward=9000;
				scoreScript.score+=9000;
				GUIScript.levelClearFtn();
			}
		}
	}
	void gameOver()
	{
		// Setting the shared gameMode away from Play stops the countdown and near-miss checks in
		// Update.
		GUIScript.gameOverFtn();
		translate.gameMode="GameOver";
	}
	void OnTriggerEnter(Collider col)
	{
		if(col.name.Equals("levelclearTrigger"))
		{
			// Setting triggered also keeps the distance check in Update from calling
			// levelTriggerFtn a second time.
			triggered=true;
			levelTriggerFtn();
		}	
	}

}
