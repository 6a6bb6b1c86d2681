using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Drives the in-game panels in both the normal and the left landscape layouts, so nearly every
/// panel and text change is made twice, once per layout.
/// </summary>
public class GUIControl : MonoBehaviour {

	public GameObject nextLevelPanel; // the panel which appears when user wins and starts another level
	public GameObject leftnextLevelPanel;
	AsyncOperation async;
	bool loadingbar = false;
	public  Image loadingBarFG;
	public  Image carLoadingBar;
	public Transform bgMusic;
	public Transform rewardGameObject;
	public Transform leftrewardGameObject;
	public revivalScript reviveScript;
	public GameObject gameOverPanel; // Panel which appears on game over
	public GameObject warningText; // "Don't crash your car"
	public GameObject gamePlayPanel; 
	public GameObject PausePanel; // When game is paused 
	public GameObject revivePanel; // its a panel which appears when car collides with the enemy vehicle, so the user can start the game from current state
	public GameObject levelClearPanel; // when user clears the session, this panel appears
	public GameObject statsPanel; // this panel show various stats of the player -- cash,collision , near miss, distance
	public GameObject pauseStatPanel; // to show the user's stats when user pauses
	//Left Landscape Panels
	public GameObject leftgamePlayPanel;
	public GameObject leftlevelClearPanel;
	public GameObject leftstatsPanel;
	public GameObject leftgameOverPanel;
	public GameObject leftrevivePanel;
	public Text reviveKeys; // to show the number of keys aviliable with the user 
	public Text cash; // To show the number of cash user have scored in the session
	public Text distanceCovered; // distance covered in the session
	public Text nearMiss; // number of near miss
	public Text collisions; // number of collisions
	public Text reward; // reward gained -- since bonus is introduced
	//Left Landscape UI Text
	public Text leftreviveKeys; // to show the number of keys aviliable with the user 
	public Text leftcash; // To show the number of cash user have scored in the session
	public Text leftdistanceCovered; // distance covered in the session
	public Text leftnearMiss; // number of near miss
	public Text leftcollisions; // number of collisions
	public Text leftreward; // reward gained -- since bonus is introduced
	//Pause UI texts
	public Text pausecash;
	public Text pausedistanceCovered;
	public Text pausenearMiss;
	public Text pausecollisions;
	float xPosition;
	public cameraViews camScript;
	AdsManager manager;
	//Level dialog boxes
	public Image leftNameBG;
	public Image leftDescriptionBG;
	public static GUIControl instance;
	public bool rewardAnim;

	public GameObject level3LevelCLear;
	public GameObject level1LevelCLear;

	public Image levelNameBG;
	public Image levelDescriptionBG;
	public Sprite[] levelDescription;
	public Sprite[] levelName;

	string level;

	/// <summary>
	/// Publishes this object through the static instance and captures the car icon's resting x
	/// position, which is the baseline the loading bar offsets from.
	/// </summary>
	void Start () {
		instance = this;

		xPosition = carLoadingBar.rectTransform.anchoredPosition.x;
		nextLevelPanel.SetActive (false); // Initalization of "Next level" panel
		loadingbar = false;
		rewardAnim = false;
		Time.timeScale = 1.0F; // Time.timeScale is the scale at which the time is passing. This can be used for slow motion effects.
		AudioListener.volume = 1.0f;
		// PlayerPrefs.GetFloat returns 0 when "musicValue" was never saved, so the music starts
		// silent until a volume is stored.
		bgMusic.GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("musicValue");
		bgMusic.GetComponent<AudioSource> ().Play ();

		manager = AdsManager.Instance;

		showLevelDetails ();
	}

	public void bgMusicPlay(){

		bgMusic.GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("musicValue");
		bgMusic.GetComponent<AudioSource> ().Play ();
	}

	/// <summary>
	/// Level n (1 to 8) picks sprite index n - 1, so both sprite arrays need at least 8 entries.
	/// Any other saved value leaves the previous sprites in place.
	/// </summary>
	public void showLevelDetails () {
		if (PlayerPrefs.GetInt("levels") == 1) {
			levelNameBG.sprite = levelName [0];
			levelDescriptionBG.sprite = levelDescription [0];

			leftNameBG.sprite = levelName [0];
			leftDescriptionBG.sprite = levelDescription [0];
		}
		else if (PlayerPrefs.GetInt("levels") ==2) {
			levelNameBG.sprite = levelName [1];
			levelDescriptionBG.sprite = levelDescription [1];

			leftNameBG.sprite = levelName [1];
			leftDescriptionBG.sprite = levelDescription [1];
		} else if (PlayerPrefs.GetInt("levels") ==3) {
			levelNameBG.sprite = levelName [2];
			levelDescriptionBG.sprite = levelDescription [2];

			leftNameBG.sprite = levelName [2];
			leftDescriptionBG.sprite = levelDescription [2];
		} else if (PlayerPrefs.GetInt("levels") ==4) {
			levelNameBG.sprite = levelName [3];
			levelDescriptionBG.sprite = levelDescription [3];

			leftNameBG.sprite = levelName [3];
			leftDescriptionBG.sprite = levelDescription [3];
		} else if (PlayerPrefs.GetInt("levels") ==5) {
			levelNameBG.sprite = levelName [4];
			levelDescriptionBG.sprite = levelDescription [4];

			leftNameBG.sprite = levelName [4];
			leftDescriptionBG.sprite = levelDescription [4];
		} else if (PlayerPrefs.GetInt("levels") ==6) {
			levelNameBG.sprite = levelName [5];
			levelDescriptionBG.sprite = levelDescription [5];

			leftNameBG.sprite = levelName [5];
			leftDescriptionBG.sprite = levelDescription [5];
		} else if (PlayerPrefs.GetInt("levels") ==7) {
			levelNameBG.sprite = levelName [6];
			levelDescriptionBG.sprite = levelDescription [6];

			leftNameBG.sprite = levelName [6];
			leftDescriptionBG.sprite = levelDescription [6];
		} else if (PlayerPrefs.GetInt("levels") ==8) {
			levelNameBG.sprite = levelName [7];
			levelDescriptionBG.sprite = levelDescription [7];

			leftNameBG.sprite = levelName [7];
			leftDescriptionBG.sprite = levelDescription [7];
		}

	}

	public void OpenstatPanel ()
	{
		
		statsPanel.SetActive (true); // show the stats panel when game is over
		leftstatsPanel.SetActive (true); // show the stats panel when game is over
		// Distance is converted for display by dividing by 1000, e.g. 2500 becomes "2.5 Km".
		cash.text = "$" + scoreScript.score; // store the value of current score while the game was player in cash object's text mesh component, to be shown while leveling game
		leftcash.text = "$" + scoreScript.score; // store the value of current score while the game was player in cash object's text mesh component, to be shown while leveling game
		nearMiss.text = scoreScript.numberOfNearMiss.ToString (); // number of near miss while the session  was playing
		leftnearMiss.text = scoreScript.numberOfNearMiss.ToString (); // number of near miss while the session  was playing
		collisions.text = scoreScript.noOfCollisions.ToString (); // number of collission that occured while the session was being played
		leftcollisions.text = scoreScript.noOfCollisions.ToString (); // number of collission that occured while the session was being played
		distanceCovered.text = scoreScript.distanceCovered / 1000f + " Km"; // distane covered in the session being played
		leftdistanceCovered.text = scoreScript.distanceCovered / 1000f + " Km"; // distane covered in the session being played
		reward.text = scoreScript.reward.ToString(); // reward gained in the session
		leftreward.text = scoreScript.reward.ToString(); // reward gained in the session
	}

	void Update () {
		// Escape only pauses or resumes once the run has started.
		if(Input.GetKeyDown(KeyCode.Escape) && translate.startGame){
			Paused ();
		}
		// While the next scene loads, the bar fills with progress (0 to 1) and the car icon moves
		// up to 600 units right of its baseline, e.g. progress 0.5 puts it 300 units along.
		if (loadingbar) {
			LoadALevel (level);

			loadingBarFG.fillAmount = async.progress;
			carLoadingBar.rectTransform.anchoredPosition = new Vector3 (xPosition + (async.progress * 600f),carLoadingBar.rectTransform.anchoredPosition.y,0);
		}
	}
	IEnumerator LoadALevel (string levelName) {
		async = Application.LoadLevelAsync (levelName);
		yield return async;
	}

	public void reviveFtn () { // if the car collided the user can start a level from current state of gameplay
		reviveScript.enabled = true;
		reviveKeys.text = PlayerPrefs.GetInt ("Life") + "x"; // number of keys aviliable with the user
		leftreviveKeys.text = PlayerPrefs.GetInt ("Life") + "x"; // number of keys aviliable with the user
		// A time scale of 0 freezes gameplay while the player decides whether to revive.
		Time.timeScale = 0.0F; // Time.timeScale is the scale at which the time is passing. This can be used for slow motion effects.
		AudioListener.volume = 0.0f;
		revivePanel.SetActive (true);
		leftrevivePanel.SetActive (true);
		warningText.SetActive (false);
		gamePlayPanel.SetActive (false);
		leftgamePlayPanel.SetActive (false);
	}

	public void gameOverFtn () { // if user gives up to revive 
		print ("gameover");

		reviveScript.enabled = false;
		revivePanel.SetActive (false); // remove the panel which appears in game play that indicates the availablity of revival
		leftrevivePanel.SetActive (false); // remove the panel which appears in game play that indicates the availablity of revival
		AudioListener.volume = 0.0f;
		gameOverPanel.SetActive (true); // to show the game over panel
		leftgameOverPanel.SetActive (true); // to show the game over panel
		warningText.SetActive (false);
		gamePlayPanel.SetActive (false);
		leftgamePlayPanel.SetActive (false);
		OpenstatPanel ();
		// The revive offer stopped time, and the end scene is invoked in scaled time.
		Time.timeScale = 1.0F;
		Invoke("LoadVSAds",2.0f);

	}
	/// <summary>
	/// Unlock flags are stored as the string "true" and are only written in "Levels" mode. Clearing
	/// level n unlocks level n + 1, and level 8 unlocks nothing.
	/// </summary>
	public void levelClearFtn () {
		
		if (PlayerPrefs.GetString ("Mode").Equals ("Levels")) {
			if (PlayerPrefs.GetInt ("levels") == 1) {
				PlayerPrefs.SetString ("level2Unlocked", "true");
			}
			else if (PlayerPrefs.GetInt ("levels") == 2) {
				PlayerPrefs.SetString ("level3Unlocked", "true");
			}
			else if(PlayerPrefs.GetInt ("levels") == 3) {
				PlayerPrefs.SetString ("level4Unlocked", "true");
			}
			else if (PlayerPrefs.GetInt ("levels") == 4) {
				PlayerPrefs.SetString ("level5Unlocked", "true");
			}
			else if (PlayerPrefs.GetInt ("levels") == 5) {
				PlayerPrefs.SetString ("level6Unlocked", "true");
			}
			else if (PlayerPrefs.GetInt ("levels") == 6) {
				PlayerPrefs.SetString ("level7Unlocked", "true");
			}
			else if (PlayerPrefs.GetInt ("levels") == 7) {
				PlayerPrefs.SetString ("level8Unlocked", "true");
			}

		}

		translate.levelClear = true;
		camScript.levelClearCamFtn(); // camera moves to slanted position
		// The level-clear panel is delayed 2 seconds so the camera move starts first.
		Invoke ("timeSet", 2.0f);
	}
	void timeSet () {
		print ("level clear");
		translate.gameMode = "LevelClear";
		gamePlayPanel.SetActive (false);
		leftgamePlayPanel.SetActive (false);
		levelClearPanel.SetActive (true); // shows the level cleared panel
		leftlevelClearPanel.SetActive (true); // shows the level cleared panel
		OpenstatPanel (); // shows the stats 
		// level is cleared
		if (scoreScript.reward >= 1000) {
			rewardGameObject.gameObject.SetActive(true);
			leftrewardGameObject.gameObject.SetActive(true);
		}
		AudioListener.volume = 0.0f;

		// After another 2 seconds the game leaves for "AdScene".
		Invoke("LoadVSAds",2.0f);
	}
	void LoadVSAds () {
		Application.LoadLevel ("AdScene");
	}
	void timeScaleSet () {
		Time.timeScale = 0.0F; // Time.timeScale is the scale at which the time is passing. This can be used for slow motion effects.
	}

	public void nextFtn () { //move on to next level
		levelClearPanel.SetActive (false); // to deactivate the levelClearPanel
		leftlevelClearPanel.SetActive (false); // to deactivate the levelClearPanel
		nextLevelPanel.SetActive (true); // to activate the Next level Panel and load the Next level


		// The next level's art (level n + 1 is sprite n), chosen before the level value is advanced
		// below; only levels 1 to 7 have a next level.
		if (PlayerPrefs.GetInt("levels") == 1) {
			levelNameBG.sprite = levelName [1];
			levelDescriptionBG.sprite = levelDescription [1];
		}
		else if (PlayerPrefs.GetInt("levels") ==2) {
			levelNameBG.sprite = levelName [2];
			levelDescriptionBG.sprite = levelDescription [2];
		} else if (PlayerPrefs.GetInt("levels") ==3) {
			levelNameBG.sprite = levelName [3];
			levelDescriptionBG.sprite = levelDescription [3];
		} else if (PlayerPrefs.GetInt("levels") ==4) {
			levelNameBG.sprite = levelName [4];
			levelDescriptionBG.sprite = levelDescription [4];
		} else if (PlayerPrefs.GetInt("levels") ==5) {
			levelNameBG.sprite = levelName [5];
			levelDescriptionBG.sprite = levelDescription [5];
		} else if (PlayerPrefs.GetInt("levels") ==6) {
			levelNameBG.sprite = levelName [6];
			levelDescriptionBG.sprite = levelDescription [6];
		} else if (PlayerPrefs.GetInt("levels") ==7) {
			levelNameBG.sprite = levelName [7];
			levelDescriptionBG.sprite = levelDescription [7];
		}

		// Advances the saved level by one. A saved level of 8 or any other value stays as it is.
		if (PlayerPrefs.GetInt ("levels") == 1) {
			PlayerPrefs.SetInt ("levels", 2);
		} else if (PlayerPrefs.GetInt ("levels") == 2) {
			PlayerPrefs.SetInt ("levels", 3);
		} else if (PlayerPrefs.GetInt ("levels") == 3) {
			PlayerPrefs.SetInt ("levels", 4);
		} else if (PlayerPrefs.GetInt ("levels") == 4) {
			PlayerPrefs.SetInt ("levels", 5);
		}else if (PlayerPrefs.GetInt ("levels") == 5) {
			PlayerPrefs.SetInt ("levels", 6);
		}else if (PlayerPrefs.GetInt ("levels") == 6) {
			PlayerPrefs.SetInt ("levels", 7);
		}

		else if (PlayerPrefs.GetInt ("levels") == 7) {
			PlayerPrefs.SetInt ("levels", 8);
		}


		// Adds the session score to the saved cash total and saves before the scene changes.
		PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + scoreScript.score);
		PlayerPrefs.Save();

		// Ad calls are skipped when "bundlePurchase" is saved as the string "true".
		if(!PlayerPrefs.GetString("bundlePurchase").Equals("true")) {
			manager.hideBanner();
		}

		// This reads the already advanced level, so 7 and 8 load "scene 1" and lower levels load
		// "scene". For example, clearing level 6 moves to 7 and loads "scene 1".
		if (PlayerPrefs.GetInt ("levels") < 7) {
			level = "scene";
		} else {
			level = "scene 1";
		}
		async = Application.LoadLevelAsync (level);
		loadingbar = true;
	}

	/// <summary>
	/// Banks the session score into the saved cash total before reloading the current scene.
	/// </summary>
	public void restartFtn () { 
		PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + scoreScript.score);
		PlayerPrefs.Save();
		Application.LoadLevel(Application.loadedLevel); // To restart the level

		if(!PlayerPrefs.GetString("bundlePurchase").Equals("true")) {
			manager.hideBanner();
			AdsManager.Instance.hideLargeNativeAd();
		}
	}

	public void menuFtn () { // To load the main menu of the game
		PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + scoreScript.score);
		PlayerPrefs.Save();
		Application.LoadLevel ("SelectionScene 2");
		if(!PlayerPrefs.GetString("bundlePurchase").Equals("true")) {
			manager.hideBanner();
			AdsManager.Instance.hideLargeNativeAd();
		}
	}

	/// <summary>
	/// Restores the play panels, normal time and full volume, and hides the pause ads. It is also
	/// reached by pausing a second time.
	/// </summary>
	public void resumeFtn () {
		gamePlayPanel.SetActive (true);
		leftgamePlayPanel.SetActive (true);
		PausePanel.SetActive (false);
		statsPanel.SetActive (false);
		leftstatsPanel.SetActive (false);
		pauseStatPanel.SetActive (false);
		translate.gameMode = "Play";
		Time.timeScale = 1.0F; // Time.timeScale is the scale at which the time is passing. This can be used for slow motion effects.
		AudioListener.volume = 1.0f;

		if(!PlayerPrefs.GetString("bundlePurchase").Equals("true")) {
			manager.hideBanner();

			AdsManager.Instance.hideLargeNativeAd();
		}
	}

	/// <summary>
	/// Toggles between pause and resume based on translate.gameMode. Modes other than "Play" and
	/// "Pause", such as "LevelClear", are ignored.
	/// </summary>
	public void Paused () { // When game is paused user clicks on II symbol
		if (translate.gameMode == "Play") {
			
			translate.gameMode = "Pause";
			pauseStatPanel.SetActive(true);
			PausePanel.SetActive (true);
			gamePlayPanel.SetActive (false);
			leftgamePlayPanel.SetActive (false);
			pausecash.text = "$" + scoreScript.score; // store the value of current score while the game was player in cash object's text mesh component, to be shown while leveling game
			pausenearMiss.text = scoreScript.numberOfNearMiss.ToString (); // number of near miss while the session  was playing
			pausecollisions.text = scoreScript.noOfCollisions.ToString (); // number of collission that occured while the session was being played
			pausedistanceCovered.text=scoreScript.distanceCovered/1000f + " Km";
			// Pausing sets the time scale to 0.01 rather than 0, so gameplay nearly stops.
			// resumeFtn puts it back to 1.
			Time.timeScale = 0.01F; // Time.timeScale is the scale at which the time is passing. This can be used for slow motion effects.
			AudioListener.volume = 0.0f;

			if(!PlayerPrefs.GetString("bundlePurchase").Equals("true")) {

				manager.showBanner();

				manager.showHeyzapUnity();

				AdsManager.Instance.showNativeAds("large");

			}

		} else if (translate.gameMode.Equals ("Pause")) {
			resumeFtn ();
		}
	}
}
