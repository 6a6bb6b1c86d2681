/*
 * Runs the revive countdown after the player dies. While translate.gameMode is "Revive", fillBar
 * fills a bar from real time, blinks red and blue images, and ends the game when the bar is full.
 * reviveFtn spends a stored "Life" through reStartPlayer. With no life left, it opens the bundle
 * panel, mutes audio and freezes the countdown. Every panel, image and bar has a "left" twin that
 * is always switched together with it.
 */
using UnityEngine;
using UnityEngine.UI;


public class revivalScript : MonoBehaviour {

	public GameObject blueImage;
	public GameObject redImage;
	public GameObject leftblueImage;
	public GameObject leftredImage;

	/// <summary>
	/// While true, fillBar still tracks frame time but stops filling, so the countdown freezes
	/// while the bundle panel is open.
	/// </summary>
	public static bool stopTimer;
	public GameObject revivePanel;
	public GameObject bundlePanel;
	public GameObject gameplayPanel;
	public GameObject leftrevivePanel;
	public GameObject leftbundlePanel;
	public GameObject leftgameplayPanel;
	public translate playerCarScript;
	public policeCarControl policeCarScript;
	public policeCarChase chaseScript;
	public timerManager timerScript;
	public levelsManager levelManagerScript;

	private float adder ;
	private bool reset;
	public static float deltaTime;
	private static float _lastframetime ;

	public Image fillBarFG;//This is used to get the image you want to fill  
	public Image leftfillBarFG;//This is used to get the image you want to fill 

	private bool isBundleOpened;

	public policeAttackScript policeCarAttackScript;
	public policeAttackScript policeCarAttackScript1;
	public heliControlScript heliScript;
	private float imageTimer;
	private bool resetImage;
	// Use this for initialization
	void Start () {
		stopTimer = false;
		_lastframetime = Time.realtimeSinceStartup;
	}

	public void closeBundleFtn()
	{
		AudioListener.volume = 1;
		bundlePanel.SetActive (false);
		leftbundlePanel.SetActive (false);
		revivePanel.SetActive (false);
		leftrevivePanel.SetActive (false);
		translate.gameMode = "GameOver";
		playerCarScript.gameoverFtn ();
		isBundleOpened = false;
	}

	public void reviveFtn()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so a player who has never stored "Life"
		// goes to the bundle panel.
		if (PlayerPrefs.GetInt ("Life") > 0) {
			reStartPlayer ();
			}
		else
		{
			stopTimer = true;
			AudioListener.volume = 0;
			revivePanel.SetActive (false);
			leftrevivePanel.SetActive (false);

			bundlePanel.SetActive (true);
			leftbundlePanel.SetActive (true);
			isBundleOpened = true;
		}
	}

	public void reStartPlayer()
	{
		AudioListener.volume = 1;
		// The life is spent before anything is revived. This is the life that rewardedVideo adds
		// just before it calls this method.
		PlayerPrefs.SetInt ("Life", PlayerPrefs.GetInt("Life") - 1);
		revivePanelScript.revivePanelInstance.canclInvokeFtn();
		revivePanel.SetActive (false);
		leftrevivePanel.SetActive (false);
		bundlePanel.SetActive (false);
		leftbundlePanel.SetActive (false);
		gameplayPanel.SetActive (true);
		leftgameplayPanel.SetActive (true);
		playerCarScript.healthbar.fillAmount = 1f;
		levelManagerScript.revive ();
		timerScript.revive ();
		playerCarScript.Revive ();
		// Which enemies are revived depends on the scene: "scene" gets the police car and chase;
		// "scene 1" gets both attack cars, plus the helicopter on level 8.
		if(Application.loadedLevelName.Equals("scene"))
		{
			policeCarScript.revive ();
			chaseScript.revive ();
		}

		if(Application.loadedLevelName.Equals("scene 1"))
		{
			if (PlayerPrefs.GetInt ("levels") == 8)
			{
				heliScript.revive ();
			}
			policeCarAttackScript.revive ();
			policeCarAttackScript1.revive ();
		}
		translate.gameMode = "Play";
		fillBarFG.fillAmount = 0F;
		leftfillBarFG.fillAmount = 0F;
		// Sets reset so the next death's countdown starts again from an empty bar and a fresh time
		// base.
		revivalStart ();
		AudioListener.volume = 1;
		// Restores normal speed and a 0.02 s physics step in case they were changed on death.
		Time.timeScale = 1; 
		Time.fixedDeltaTime = 0.02f;
		GUIControl.instance.bgMusicPlay();
		stopTimer = false;
		// Disabling the component stops Update, so neither fillBar nor the Escape check runs until
		// it is enabled again.
		this.enabled = false;
	}


	// Update is called once per frame
	void Update () {
		fillBar ();
		if (Input.GetKeyDown (KeyCode.Escape) && isBundleOpened) {
			closeBundleFtn ();
		}
		}

	void revivalStart()
	{
		reset = true;
	}

	void fillBar ()
	{
		if (translate.gameMode.Equals ("Revive")) {
			if (reset) {
				_lastframetime = Time.realtimeSinceStartup;
				fillBarFG.fillAmount = 0F;
				leftfillBarFG.fillAmount = 0F;
				adder = 0F;
				reset = false;
			}
			// Real time is used so the countdown advances even if Time.timeScale is 0. Dividing by
			// 10 fills the bar in about 10 seconds; for example, a 0.5 s frame adds 0.05.
			deltaTime = (Time.realtimeSinceStartup - _lastframetime) / 10f;
			_lastframetime = Time.realtimeSinceStartup;
			if (!stopTimer) {
				if (adder <= 1) {
					adder += deltaTime;
					imageTimer += deltaTime;
						if (adder > 1) {
							adder = 1;
					}
						refill (); 
					// imageTimer grows by the same scaled step, so the images swap about every 0.5
					// s of real time.
					if(imageTimer > 0.05f)
					{
						resetImages();
						imageTimer = 0f;
					}
				} 
				// Setting gameMode away from "Revive" stops later fillBar calls, so game over
				// fires once.
				if (adder >= 1) {
					translate.gameMode = "GameOver";
					playerCarScript.gameoverFtn();
				}
			}
		}
	}

	void resetImages()
	{
		if(resetImage)
		{
			redImage.SetActive (true);
			blueImage.SetActive (false);
			leftredImage.SetActive (true);
			leftblueImage.SetActive (false);
		}
		else
		{
			redImage.SetActive (false);
			blueImage.SetActive (true);
			leftredImage.SetActive (false);
			leftblueImage.SetActive (true);
		}
		resetImage = !resetImage;
	}


	void refill ()
	{
		if (translate.gameMode.Equals ("Revive")) {
		fillBarFG.fillAmount = adder;
		leftfillBarFG.fillAmount = adder;
		}
	}
}
