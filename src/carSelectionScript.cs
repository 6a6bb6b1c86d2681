/*
 * Runs a car-selection menu screen that walks the player through choosing a car, a game mode, a
 * one-way or two-way setting, and then a career level or a track, before loading a gameplay scene
 * asynchronously behind a progress bar. The static counter indexes the car carousel. The
 * carSelected, modeSelected and helpSelected flags form a stage machine: playBtnFtn moves it
 * forward and backBtnFtn moves it back. Choices, ownership and cash live in PlayerPrefs keys
 * ("Mode", "Way", "levels", "tracks", "cash", "<name>Purchased"), which setTextures reads back on
 * start. Invoke calls timed to animation clip lengths swap panels only after their exit animations
 * finish.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Stages run from nothing selected, to carSelected, to carSelected plus modeSelected, and, in
/// career mode with the gamepad option, to helpSelected. Each press of play or back moves one
/// stage, so the flags must change together with the panels they imply.
/// </summary>
public class carSelectionScript : MonoBehaviour {
	
	
	/// <summary>
	/// Only one entry is active at a time, chosen by counter. carImages and carSpecs are parallel
	/// arrays read at the same index, so all three must stay in the same order.
	/// </summary>
	public GameObject[] cars;
	private bool playClicked;
	private bool carSelected;
	private bool modeSelected;
	
	/// <summary>
	/// A static field, so the chosen car index keeps its value when this menu scene is loaded
	/// again. Only the visibility of the previous and next buttons keeps it within 0..4.
	/// </summary>
	public static int counter;
	
	public GameObject previousBtn;
	public GameObject nextBtn;
	public GameObject envSelectionPanel;
	public GameObject loadingBarPanel;
	public GameObject loadingBarCareerPanel;

	public GameObject insufficientCashPanel;
	private bool insufficientCashActive;
	private bool helpSelected;
	/// <summary>
	/// Click handlers read currentSelectedGameObject.name from this EventSystem and branch on
	/// button names. Renaming a button in the scene silently stops its branch from running.
	/// </summary>
	private EventSystem currentBtn; 
	public GameObject buyBtn;
	public GameObject playBtn;
	public GameObject lockBtn;
	public GameObject gameModePanel;
	public GameObject oneWayPanel;
	public GameObject levelSelectionPanel;
	public GameObject VRGlassesPanel;
	public GameObject carVideoBtn;
	public GameObject helpPanel;
	public GameObject modeAnimPanel;
	public GameObject bundlePanel;
	public GameObject helpAnimPanel;

	public AnimationClip changeCarSpecs;
	public AnimationClip changeCarImages;

	public AnimationClip startCarSpecs;
	public AnimationClip startCarImages;

	public UnityEngine.UI.Image carImage;
	public UnityEngine.UI.Image specs;

	public AnimationClip levelNamesAnim;
	
	public AnimationClip envEnd;

	public Transform bgCareer;
	public Transform envTracks;

	public Sprite[] carImages;
	public Sprite[] carSpecs;

	public Sprite[] levelNames;
	public Sprite[] levelDescription;

	public UnityEngine.UI.Image levelName;
	public UnityEngine.UI.Image levelDescrip;

	public AnimationClip wayEndAnimation;
	public AnimationClip wayAnimationStart;

	public AnimationClip modeStartAnim;
	public AnimationClip modeEndAnim;

	private string priceString=""; 

    public Text cashText;
    public Text priceText;
    /// <summary>
    /// The cash value that subtractCash counts down to after a purchase; buyFtn sets it to
    /// displayed cash minus price.
    /// </summary>
    private int updatedCash;
	private string selectedObjectName;

	public Image LoadingBar;
	public Image loadingBarCareer;

	public GameObject percentBG;
	public GameObject careerpercentBG;

	/// <summary>
	/// The starting local x of the percent indicators, captured in Awake; Update adds a
	/// progress-scaled offset to these values.
	/// </summary>
	private float xPosition;
	private float xPositionCareer;

	public static bool loadingbar = false;

	public GameObject carShopPanel;

	private AdsManager manager;
	
	public GameObject gamePadhelpImage;

	private string levelname;
	
	bool isBundleActive;

	private string cashString;
	private bool startCounter;

	public Sprite gamePadSelected;
	public Sprite gamePadNotSelected;

	public Sprite VRSelected;
	public Sprite VRnotSelected;

	public Image gamePadImage;
	public Image VRImage;

	/// <summary>
	/// playWayStart means the way panel should animate in for the current mode. playWayEnd means it
	/// is showing and needs its end animation. playAnimBool limits the start animation in
	/// playWayAnimation to once until career mode sets it again.
	/// </summary>
	private bool playWayStart;
	private bool playWayEnd;
	private bool playAnimBool;

	public GameObject levelVideoBtn;

	/// <summary>
	/// Whether the currently chosen track is owned; outside career mode playBtnFtn will not load a
	/// scene unless this is true.
	/// </summary>
	private bool envPurchased;
	/// <summary>
	/// glowBarCareer is indexed by level minus one and glowBarEnv by track number 0..2. The active
	/// glow bar is the selection state that checkTrackPrice reads back.
	/// </summary>
	public GameObject[] glowBarCareer;
	public GameObject[] glowBarEnv;

	public GameObject watchVideoBtn;

	void Awake()
	{
		helpSelected = false;
		// Cached ads manager, used only to hide the banner when a scene starts loading.
		manager = AdsManager.Instance;
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Sets time scale and volume to 1 on entry, so the menu runs at normal speed and volume
		// whatever values were left set before.
		Time.timeScale = 1;
		AudioListener.volume =1;

		playWayStart = false;
		playAnimBool = true;

		// Defaults are written only when a key is missing, so earlier choices survive relaunches.
		if(!PlayerPrefs.HasKey("Mode"))
		{
			PlayerPrefs.SetString("Mode", "Levels");
		}

		if(!PlayerPrefs.HasKey("Way"))
		{
			PlayerPrefs.SetString("Way", "oneWay");
		}

		if(!PlayerPrefs.HasKey("levels"))
		{
			PlayerPrefs.SetInt("levels",1);
		}
		if(!PlayerPrefs.HasKey("tracks"))
		{
			PlayerPrefs.SetInt("tracks",0);
		}
		// checkCarPrice looks up the selected car's GameObject name plus "Purchased", so this
		// marks a car owned only if one is named orangeCar. The first track is marked owned on
		// every start.
		PlayerPrefs.SetString("orangeCarPurchased", "true");

		PlayerPrefs.SetString("chowkPurchased", "true");

		priceText.text="Free";
		playClicked = false;
		currentBtn = EventSystem.current;
		loadingbar = false;

		// Captured before Update moves the indicators, so the offsets are measured from the layout
		// position.
		xPosition = percentBG.transform.localPosition.x;
		xPositionCareer = careerpercentBG.transform.localPosition.x;

		// Rebuilds the highlights and sprites from the saved preferences, then the gamepad or VR
		// toggle images.
		setTextures();
		resetGamePadImages();

	}

	void setTextures()
	{
		nextBtn.SetActive(true);
		previousBtn.SetActive(true);
		// Same bounds rule as changeCarFtn: previous is hidden at index 0 and next at index 4.
		if (counter < 1) 
		{ 
			previousBtn.SetActive (false);
		}
		if (counter >= 4) 
		{ 
			nextBtn.SetActive (false);
		}
		
		selectedCarFtn();

		// Under oneWayPanel, child 0 is one way and child 1 is two way, and the first grandchild
		// of each is its glow.
		if(PlayerPrefs.GetString("Way").Equals("oneWay"))
		{
			oneWayPanel.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
			oneWayPanel.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
		}
		else
		{
			oneWayPanel.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
			oneWayPanel.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
		}

		// Career mode keeps playWayStart false, so the way panel does not animate in for it.
		// Endless and any other saved mode turn it on.
		if(PlayerPrefs.GetString("Mode").Equals("Levels"))
		{
			playWayStart = false;
			modeAnimPanel.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
			modeAnimPanel.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
			modeAnimPanel.transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
		}
		else if (PlayerPrefs.GetString("Mode").Equals("endless"))
		{
			playWayStart = true;
			modeAnimPanel.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
			modeAnimPanel.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
			modeAnimPanel.transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
		}
		else
		{
			playWayStart = true;
			modeAnimPanel.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
			modeAnimPanel.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
			modeAnimPanel.transform.GetChild(2).GetChild(0).gameObject.SetActive(true);
		}

		// Maps a saved level of 1..8 to array index level minus one, for example levels=3 gives
		// levelNames[2]. Any other value leaves the sprites and glow bars unchanged.
		if(PlayerPrefs.GetInt("levels")==1)
		{
			levelName.sprite = levelNames[0];
			levelDescrip.sprite = levelDescription[0];
			glowBarCareer[0].SetActive(true);
		}
		else if(PlayerPrefs.GetInt("levels")==2)
		{
			levelName.sprite = levelNames[1];
			levelDescrip.sprite = levelDescription[1];
			glowBarCareer[1].SetActive(true);
		}
		else if(PlayerPrefs.GetInt("levels")==3)
		{
			levelName.sprite = levelNames[2];
			levelDescrip.sprite = levelDescription[2];
			glowBarCareer[2].SetActive(true);
		}
		else if(PlayerPrefs.GetInt("levels")==4)
		{
			levelName.sprite = levelNames[3];
			levelDescrip.sprite = levelDescription[3];
			glowBarCareer[3].SetActive(true);
		}
		else if(PlayerPrefs.GetInt("levels")==5)
		{
			levelName.sprite = levelNames[4];
			levelDescrip.sprite = levelDescription[4];
			glowBarCareer[4].SetActive(true);
		}
		else if(PlayerPrefs.GetInt("levels")==6)
		{
			levelName.sprite = levelNames[5];
			levelDescrip.sprite = levelDescription[5];
			glowBarCareer[5].SetActive(true);
		}
		else if(PlayerPrefs.GetInt("levels")==7)
		{
			levelName.sprite = levelNames[6];
			levelDescrip.sprite = levelDescription[6];
			glowBarCareer[6].SetActive(true);
		}
		else if(PlayerPrefs.GetInt("levels")==8)
		{
			levelName.sprite = levelNames[7];
			levelDescrip.sprite = levelDescription[7];
			glowBarCareer[7].SetActive(true);
		}

		// Track 0 only ever sets envPurchased to true. Tracks 1 and 2 copy their saved purchase
		// flag, and a missing flag reads as an empty string, which counts as not owned.
		if(PlayerPrefs.GetInt("tracks")==0)
		{
			if(PlayerPrefs.GetString("chowkPurchased").Equals("true"))
			{
				envPurchased = true;
			}
			manageGlowBarEnv(0);
		}
		else if (PlayerPrefs.GetInt("tracks")==1)
		{
			if(PlayerPrefs.GetString("desertPurchased").Equals("true"))
			{
				envPurchased = true;
			}
			else
			{
				envPurchased = false;
			}
			manageGlowBarEnv(1);
		}
		else if (PlayerPrefs.GetInt("tracks")==2)
		{
			if(PlayerPrefs.GetString("hillPurchased").Equals("true"))
			{
				envPurchased = true;
			}
			else
			{
				envPurchased = false;
			}
			manageGlowBarEnv(2);
		}

	}

	void LoadScene()
	{

		// Career mode shows the career loading bar and other modes show the general one; Update
		// drives both from the same async operation.
		if(PlayerPrefs.GetString("Mode").Equals("Levels"))
		{
			loadingBarCareerPanel.SetActive(true);
		}
		else
		{
			loadingBarPanel.SetActive(true);
		}
		
		VRGlassesPanel.SetActive(true);

		// The gamepad help image appears only on the first load with gamepad chosen, because the
		// "first" key is written straight after.
		if(PlayerPrefs.GetInt("Gamepad")==1 && !PlayerPrefs.HasKey("first"))
		{
			gamePadhelpImage.SetActive(true);
            PlayerPrefs.SetString("first", "true");  
		}

		if(PlayerPrefs.GetString("Mode").Equals("Levels"))
		{
			// Levels 7 and 8 load "scene 1" and every other level loads "scene". Setting async
			// here is what starts Update's progress bar.
			if(PlayerPrefs.GetInt("levels")==7 || PlayerPrefs.GetInt("levels")==8)
			{
				async=Application.LoadLevelAsync("scene 1");
				levelname = "scene 1";
				loadingbar=true;
			}
			else
			{
				levelname = "scene";
				async=Application.LoadLevelAsync("scene");
				loadingbar=true;
			}
		}
		else
		{
			async=Application.LoadLevelAsync("scene");
			loadingbar=true;
			levelname = "scene";
		}
	}

	/// <summary>
	/// Stays null until LoadScene runs, which keeps Update from touching the loading bars earlier.
	/// </summary>
	private AsyncOperation async;

	private IEnumerator LoadALevel(string levelName)
	{
		async=Application.LoadLevelAsync(levelName);
		yield return async;
	}

	public void homeFtn() 
	{
		Application.LoadLevel("MainMenu 4");
	}

	/// <summary>
	/// Closes the insufficient-cash popup as well, because backBtnFtn checks that popup before the
	/// bundle panel and would otherwise close it first.
	/// </summary>
	public void bundleOpenFtn ()
	{
		isBundleActive = true;
		bundlePanel.SetActive (true);
		insufficientCashActive = false;
		insufficientCashPanel.SetActive (false);
	}

	public void bundleCloseFtn()
	{
		isBundleActive = false;
		bundlePanel.SetActive (false);
	}

	/// <summary>
	/// Invoked by name after a back animation ends; it returns to the car shop view, refreshes the
	/// price buttons and replays the car entry animations.
	/// </summary>
	void test()
	{
		gameModePanel.SetActive(false);
		checkCarPrice();
		specs.GetComponent<Animation>().Play(startCarSpecs.name, PlayMode.StopAll);
		carImage.GetComponent<Animation>().Play(startCarImages.name, PlayMode.StopAll);
	}

	void Update() 
	{
		// Refreshes the cash label every frame with group separators, for example 12500 shows as
		// "$12,500". buyFtn parses this label, and this line overwrites the plain number that
		// subtractCash writes.
		cashText.text = "$"+PlayerPrefs.GetInt("cash").ToString("n0");

		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			// Once play is pressed, Escape is ignored so the back logic cannot switch panels while
			// the scene loads.
			if(!playClicked)
				backBtnFtn();
		}
		
		if(async !=null)
		{
			// Unity reports load progress up to about 0.9 until activation, so at 0.89 or more the
			// bar snaps full and the indicator moves the full 570 units. Below that it moves
			// proportionally; for example, progress 0.5 places it at xPosition + 285.
			LoadingBar.fillAmount = async.progress;
			
			if(async.progress>=0.89f)
			{
				LoadingBar.fillAmount= 1;
				percentBG.transform.localPosition = new Vector3(xPosition+ 570,percentBG.transform.localPosition.y,percentBG.transform.localPosition.z);
			}
			else
			{
				percentBG.transform.localPosition = new Vector3(xPosition +async.progress * 570,percentBG.transform.localPosition.y, percentBG.transform.localPosition.z);
			}
			
			// The career bar follows the same rule with a 170-unit track; progress 0.5 moves its
			// indicator to xPositionCareer + 85.
			loadingBarCareer.fillAmount = async.progress;
			
			if(async.progress>=0.89f)
			{
				loadingBarCareer.fillAmount= 1;
				careerpercentBG.transform.localPosition = new Vector3(xPositionCareer+ 170,careerpercentBG.transform.localPosition.y,careerpercentBG.transform.localPosition.z);
			}
			else
			{
				careerpercentBG.transform.localPosition = new Vector3(xPositionCareer +async.progress * 170,careerpercentBG.transform.localPosition.y, careerpercentBG.transform.localPosition.z);
			}
		}

		if(loadingbar)
		{
			LoadALevel(levelname);
		}
	}

	void selectedCarFtn()
	{
		// Deactivates every car and then activates cars[counter], so counter must be a valid index
		// into cars, carSpecs and carImages.
		for(int i=0;i<cars.Length;i++)
		{
			cars[i].SetActive(false);
		}
		cars[counter].SetActive(true);

		specs.GetComponent<Animation>().Play(changeCarSpecs.name, PlayMode.StopAll);
		carImage.GetComponent<Animation>().Play(changeCarImages.name, PlayMode.StopAll);

		specs.sprite = carSpecs[counter];
		carImage.sprite = carImages[counter];

		// This name becomes the purchase key prefix in checkCarPrice and buyFtn.
		selectedObjectName = cars[counter].name;

		checkCarPrice();
		
	}

	public void changeCarFtn() 
	{
		print ("current : " + currentBtn.currentSelectedGameObject.name);
		// Any clicked button not named "previous" counts as next.
		if (currentBtn.currentSelectedGameObject.name.Equals ("previous")) 
		{
			counter--;
		}
		else 
		{
			counter++;
		}
		// Reapplies the 0..4 bounds by hiding whichever arrow would step out of range.
		nextBtn.SetActive(true);
		previousBtn.SetActive(true);
		if (counter < 1) 
		{ 
			previousBtn.SetActive (false);
		}
		if (counter >= 4) 
		{ 
			nextBtn.SetActive (false);
		}
		selectedCarFtn();
	}

	public void checkCarPrice()
	{
		// A car is owned when "<GameObject name>Purchased" holds "true"; a missing key reads as an
		// empty string, which shows the buy and video buttons.
		if(PlayerPrefs.GetString(selectedObjectName+"Purchased").Equals("true"))
		{
			buyBtn.SetActive(false);
			playBtn.SetActive(true);
            carVideoBtn.SetActive(false);
		
		}
		else
		{
			buyBtn.SetActive(true);
            carVideoBtn.SetActive(true);
            playBtn.SetActive(false);
		
		}
		
		priceText.gameObject.SetActive(true);

		// The label text is the price source: buyFtn strips "$" and "," from it, so "$10,000" is
		// charged as 10000. An index outside 0..4 leaves the previous text.
		if (counter==0)
		{
			priceText.text="Free";
		}
		else if(counter == 1) 
		{
			priceText.text="$5000";
		}
		else if(counter == 2) 
		{
			priceText.text="$10,000";
		}
		else if(counter == 3) 
		{
			priceText.text="$20,000";
		}
		else if(counter == 4)
		{
			priceText.text="$50,000";
		}
	}

	void playWayAnimation()
	{
		playWayEnd = true;
		// Cancelling a hideOneWay still queued from an earlier end animation keeps it from hiding
		// the panel that is animating in now.
		CancelInvoke("hideOneWay");
		if(playWayStart && playAnimBool)
		{
			playAnimBool = false;
			oneWayPanel.GetComponent<Animation>().Play(wayAnimationStart.name, PlayMode.StopAll);
		}
	}

	void playWayEndAnimation()
	{
		// Plays the exit only when the panel is marked as showing, then hides it once the clip's
		// length has passed.
		if(playWayEnd)
		{
			playWayEnd = false;
			oneWayPanel.GetComponent<Animation>().Play(wayEndAnimation.name, PlayMode.StopAll);
			Invoke("hideOneWay",wayEndAnimation.length);
		}
	}

	public void backBtnFtn()
	{	
		// Priority order: the insufficient-cash popup, then the bundle panel, then stepping the
		// stage machine back by one.
		if(insufficientCashActive)
		{
			closeInsufficientCashFtn();
		}
		else if(isBundleActive)
		{
			bundleCloseFtn();
		}
		else if(PlayerPrefs.GetInt("Gamepad")==0)
		{
			// From mode choice back to the car shop. If the way panel is showing, test waits for
			// its end clip, otherwise for the mode end clip. playWayStart is set so the panel
			// animates in again when the player returns.
			if(carSelected&&!modeSelected)
			{
				print("1st back");
				modeAnimPanel.GetComponent<Animation>().Play(modeEndAnim.name, PlayMode.StopAll);
				if(playWayEnd)
				{
					playWayEnd = false;
					playWayStart = true;
					oneWayPanel.GetComponent<Animation>().Play(wayEndAnimation.name, PlayMode.StopAll);
					Invoke("test",wayEndAnimation.length);
				}
				else
				{
					Invoke("test",modeEndAnim.length);
				}
				carShopPanel.SetActive(true);
				selectedObjectName = cars[counter].name; 
				lockBtn.SetActive(false);
				carSelected = false;
			}
			else if(carSelected&&modeSelected)
			{
				print("2nd back");
				levelVideoBtn.SetActive(false);
				buyBtn.SetActive(false);
				watchVideoBtn.SetActive(false);
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				priceText.text = string.Empty;
				gameModePanel.SetActive(true);
				modeSelected = false;
				envTracks.GetComponent<Animation>().Play(envEnd.name, PlayMode.StopAll);
				Invoke("hideEnvPanel",envEnd.length);
				bgCareer.GetComponent<Animation>().Play(levelNamesAnim.name, PlayMode.StopAll);
				oneWayPanel.SetActive(true);
				
				// Stops a pending hide so the way panel, made active just above, stays visible.
				CancelInvoke("hideOneWay");

				if(playWayStart)
				{
					oneWayPanel.GetComponent<Animation>().Play(wayAnimationStart.name, PlayMode.StopAll);
					playWayEnd = true;
				}
				
			}
			else
			{
				// With nothing selected, back leaves for the main menu scene.
				print("3rd back");
				Application.LoadLevel("MainMenu 4");
			}
		}
		else 
		{
			// In the gamepad path the help stage sits between mode choice and level selection, so
			// it is unwound first and the help panel shown again.
			if(helpSelected)
			{
				print("help back");
				levelVideoBtn.SetActive(false);
				buyBtn.SetActive(false);
				watchVideoBtn.SetActive(false);
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				priceText.text = string.Empty;
				helpPanel.SetActive(true);
				helpSelected = false;

				if(playWayStart)
				{
					oneWayPanel.GetComponent<Animation>().Play(wayAnimationStart.name, PlayMode.StopAll);
					playWayEnd = true;
				}
			}
			else if(carSelected && !modeSelected)
			{
				print("1st back");
				modeAnimPanel.GetComponent<Animation>().Play(modeEndAnim.name, PlayMode.StopAll);
				if(playWayEnd)
				{
					playWayEnd = false;
					playWayStart = true;
					oneWayPanel.GetComponent<Animation>().Play(wayEndAnimation.name, PlayMode.StopAll);
					Invoke("test",wayEndAnimation.length);
				}
				else
				{
					Invoke("test",modeEndAnim.length);
				}

				carShopPanel.SetActive(true);
				selectedObjectName = cars[counter].name; 
				lockBtn.SetActive(false);
				carSelected = false;
			}
			else if(carSelected&&modeSelected)
			{
				print("2nd back");
				levelVideoBtn.SetActive(false);
				buyBtn.SetActive(false);
				watchVideoBtn.SetActive(false);
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				priceText.text = string.Empty;
				gameModePanel.SetActive(true);
				modeSelected = false;
				
				// The help panel's exit clip is played by its literal name "modeEnd", and the hide
				// is timed with envEnd's length.
				helpAnimPanel.GetComponent<Animation>().Play("modeEnd", PlayMode.StopAll);
				Invoke("hidehelpPanel",envEnd.length);
				envTracks.GetComponent<Animation>().Play(envEnd.name, PlayMode.StopAll);
				Invoke("hideEnvPanel",envEnd.length);
				bgCareer.GetComponent<Animation>().Play(levelNamesAnim.name, PlayMode.StopAll);
				oneWayPanel.SetActive(true);
				
				CancelInvoke("hideOneWay");

				if(playWayStart)
				{
					oneWayPanel.GetComponent<Animation>().Play(wayAnimationStart.name, PlayMode.StopAll);
					playWayEnd = true;
				}
			}
			else
			{
				print("3rd back");
				Application.LoadLevel("MainMenu 4");
			}
		}
	}

	void hideEnvPanel()
	{
		envSelectionPanel.SetActive(false);
		levelSelectionPanel.SetActive(false);
	}

	void hidehelpPanel()
	{
		helpPanel.SetActive(false);
	}

	void FixedUpdate()
	{
		// buyFtn starts this countdown, and subtractCash stops it once cash reaches updatedCash.
		// Three steps per fixed update make the counter run faster.
		if(startCounter)
		{
			subtractCash();
			subtractCash();
			subtractCash();
		}
	}

	void subtractCash()
	{
		// The step shrinks as the gap closes. With cash 20000 and a target of 10000, the gap is
		// over 5000, so 500 is taken (19500) and then, as it is still over 2500, 100 more (19400).
		// A gap of 30 takes 10, and a gap of 5 takes 1.
		if(PlayerPrefs.GetInt("cash")>updatedCash)
		{
			if(PlayerPrefs.GetInt("cash")>updatedCash+5000)
			{
				PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash")-500);
				cashText.text = PlayerPrefs.GetInt("cash")+"";
			}
			if(PlayerPrefs.GetInt("cash")>updatedCash+2500)
			{
				PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash")-100);
				cashText.text = PlayerPrefs.GetInt("cash")+"";
			}
			
			else if(PlayerPrefs.GetInt("cash")>updatedCash+50)
			{
				PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash")-50);
				cashText.text = PlayerPrefs.GetInt("cash")+"";
			}
			else if(PlayerPrefs.GetInt("cash")>updatedCash+10)
			{
				PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash")-10);
				cashText.text = PlayerPrefs.GetInt("cash")+"";
			}
			else
			{
				PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash")-1);
				cashText.text = PlayerPrefs.GetInt("cash")+"";
			}
		}
		else
		{
			startCounter = false;
		}
	}
		
	public void buyFtn()
	{
		// Both labels are reduced to digits for int.Parse; for example, "$25,000" and "$10,000"
		// give updatedCash 15000.
		priceString = priceText.text;
		priceString = priceString.Replace("$",string.Empty);
		priceString = priceString.Replace(",",string.Empty);
		priceString = priceString.Trim();

		cashString = cashText.text;
		cashString = cashString.Replace("$",string.Empty);
		cashString = cashString.Replace(",",string.Empty);
		cashString = cashString.Trim();
		
		// The check uses stored cash, while the countdown target comes from the cash label; Update
		// sets both to the same value each frame.
		if (int.Parse(priceString) <= PlayerPrefs.GetInt("cash")) 
		{
			updatedCash = int.Parse(cashString) - int.Parse(priceString);
			startCounter = true;
			// Ownership is saved at once while cash counts down over the following fixed updates.
			PlayerPrefs.SetString(selectedObjectName+"Purchased","true");
			PlayerPrefs.Save();

			// selectedObjectName is a track name only when envSelection or checkTrackPrice set it,
			// which sends track purchases to resetTrackTexture.
			if(selectedObjectName.Contains("hill")|| selectedObjectName.Contains("desert"))
			{
				resetTrackTexture();
			}

			buyBtn.SetActive(false);
			playBtn.SetActive(true);
			carVideoBtn.SetActive(false);
			watchVideoBtn.SetActive(false);
		}
		else
		{
			openInsufficientCashFtn();
		}
	}

	private void openInsufficientCashFtn()
	{
		// The flag mirrors the panel so backBtnFtn can close it first.
		insufficientCashPanel.SetActive(true);
		insufficientCashActive = true;
	}

	public void closeInsufficientCashFtn()
	{
		insufficientCashPanel.SetActive(false);
		insufficientCashActive = false;
	}
	
	void resetTrackTexture()
	{
		envPurchased = true;
		// Any name without "desert" here is treated as the hill track (2).
		if(selectedObjectName.Contains("desert"))
		{
			PlayerPrefs.SetInt("tracks", 1);
		}
		else
		{
			PlayerPrefs.SetInt("tracks",2);
		}
		// Both paid tracks' trackPreference components are refreshed after a purchase.
		glowBarEnv[1].transform.parent.GetComponent<trackPreference>().checkTexture();
		glowBarEnv[2].transform.parent.GetComponent<trackPreference>().checkTexture();
	}

	public void ModeSelectedFtn()
	{
		// The button names "career", "endless" and "time trail" are saved as "Levels", "endless"
		// and "timeTrail", the strings setTextures and the other handlers compare against.
		if(currentBtn.currentSelectedGameObject.name.Equals("career"))
		{
			PlayerPrefs.SetString("Mode", "Levels");
			playWayStart = false;
			// Career mode hides the way panel and re-arms playAnimBool so the next non-career pick
			// animates it in again.
			playAnimBool = true;
			playWayEndAnimation();
		}
		if(currentBtn.currentSelectedGameObject.name.Equals("endless"))
		{
			PlayerPrefs.SetString("Mode", "endless");
			playWayStart = true;
			oneWayPanel.SetActive(true);
			playWayAnimation();
		}
		if(currentBtn.currentSelectedGameObject.name.Equals("time trail"))
		{
			PlayerPrefs.SetString("Mode", "timeTrail");
			oneWayPanel.SetActive(true);
			playWayStart = true;
			playWayAnimation();
		}
		checkGlowofModeFtn();
	}

	void hideOneWay()
	{
		oneWayPanel.SetActive(false);
	}

	public void checkGlowofModeFtn()
	{
		// The clicked button's siblings are ordered career, endless, time trail, and the first
		// child of each is its glow; only the clicked one stays lit.
		if(currentBtn.currentSelectedGameObject.name.Equals("career"))
		{
			currentBtn.currentSelectedGameObject.transform.parent.GetChild(0).GetChild(0).gameObject.SetActive(true);
			currentBtn.currentSelectedGameObject.transform.parent.GetChild(1).GetChild(0).gameObject.SetActive(false);
			currentBtn.currentSelectedGameObject.transform.parent.GetChild(2).GetChild(0).gameObject.SetActive(false);
		}
		if(currentBtn.currentSelectedGameObject.name.Equals("endless"))
		{
			currentBtn.currentSelectedGameObject.transform.parent.GetChild(0).GetChild(0).gameObject.SetActive(false);
			currentBtn.currentSelectedGameObject.transform.parent.GetChild(1).GetChild(0).gameObject.SetActive(true);
			currentBtn.currentSelectedGameObject.transform.parent.GetChild(2).GetChild(0).gameObject.SetActive(false);
		}
		if(currentBtn.currentSelectedGameObject.name.Equals("time trail"))
		{
			currentBtn.currentSelectedGameObject.transform.parent.GetChild(0).GetChild(0).gameObject.SetActive(false);
			currentBtn.currentSelectedGameObject.transform.parent.GetChild(1).GetChild(0).gameObject.SetActive(false);
			currentBtn.currentSelectedGameObject.transform.parent.GetChild(2).GetChild(0).gameObject.SetActive(true);
		}
	}

	public void waySelectedFtn()
	{
		if(currentBtn.currentSelectedGameObject.name.Equals("One Way"))
		{
			PlayerPrefs.SetString("Way", "oneWay");
		}
		if(currentBtn.currentSelectedGameObject.name.Equals("two Way"))
		{
			PlayerPrefs.SetString("Way", "twoWay");
		}
		checkGlowofWayFtn();
	}

	public void checkGlowofWayFtn()
	{
		// Same sibling rule for the two way buttons: child 0 is one way and child 1 is two way.
		if(currentBtn.currentSelectedGameObject.name.Equals("One Way"))
		{
			currentBtn.currentSelectedGameObject.transform.parent.GetChild(0).GetChild(0).gameObject.SetActive(true);
			currentBtn.currentSelectedGameObject.transform.parent.GetChild(1).GetChild(0).gameObject.SetActive(false);
		}
		if(currentBtn.currentSelectedGameObject.name.Equals("two Way"))
		{
			currentBtn.currentSelectedGameObject.transform.parent.GetChild(0).GetChild(0).gameObject.SetActive(false);
			currentBtn.currentSelectedGameObject.transform.parent.GetChild(1).GetChild(0).gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Invoked halfway through the car exit clip, so the mode panel appears while the car animation
	/// is still running.
	/// </summary>
	void hideCarShop()
	{
		carShopPanel.SetActive(false);
		gameModePanel.SetActive(true);
		
		oneWayPanel.SetActive(true);
		if(playWayStart)
		{
			oneWayPanel.GetComponent<Animation>().Play(wayAnimationStart.name, PlayMode.StopAll);
			playWayEnd = true;
		}
	}

	public void playBtnFtn()
	{
		// Stage 0: the car index is saved as a colour name (0 orange, 1 red, 2 white, 3 yellow, 4
		// blue), and the car shop is replaced by the mode panel.
		if(!carSelected && !modeSelected)
		{
			print("inside 1st else");
			priceText.text= string.Empty;
			
			if (counter==0)
			{
				PlayerPrefs.SetString("selectedCar","orange");
			}
			else if(counter == 4)
			{
				PlayerPrefs.SetString("selectedCar","blue");
			}
			else if(counter == 3)
			{
				PlayerPrefs.SetString("selectedCar","yellow");
			}
			else if(counter == 2)
			{
				PlayerPrefs.SetString("selectedCar","white");
			}
			else if(counter == 1)
			{
				PlayerPrefs.SetString("selectedCar","red");
			}
			CancelInvoke("hideOneWay");
			
			carSelected = true;
			specs.GetComponent<Animation>().Play(changeCarSpecs.name, PlayMode.StopAll);
			carImage.GetComponent<Animation>().Play(changeCarImages.name, PlayMode.StopAll);
			Invoke("hideCarShop",changeCarImages.length/2);
			carVideoBtn.SetActive(false);
		}
		else if(carSelected && !modeSelected)
		{
			print("inside 2nd else");
			modeSelected = true;
			modeAnimPanel.GetComponent<Animation>().Play(modeEndAnim.name, PlayMode.StopAll);
			if(playWayEnd)
			{
				playWayEnd = false;
				playWayStart = true;
				oneWayPanel.GetComponent<Animation>().Play(wayEndAnimation.name, PlayMode.StopAll);
				Invoke("turnOffAfterAnim",wayEndAnimation.length);
			}
			else
			{
				Invoke("turnOffAfterAnim",modeEndAnim.length);
			}
		}
		else if(carSelected && modeSelected && !helpSelected && PlayerPrefs.GetString("Mode").Equals("Levels"))
		{
			helpSelected = true;
			helpAnimPanel.GetComponent<Animation>().Play(modeEndAnim.name, PlayMode.StopAll);
			if(playWayEnd)
			{
				playWayEnd = false;
				playWayStart = true;
				oneWayPanel.GetComponent<Animation>().Play(wayEndAnimation.name, PlayMode.StopAll);
				Invoke("turnOffAfterAnim",wayEndAnimation.length);
			}
			else
			{
				Invoke("turnOffAfterAnim",modeEndAnim.length);
			}
		}
		else
		{
			// Final stage, which sets translate.reviveCounter to 0 before starting a load.
			translate.reviveCounter = 0;
			if(PlayerPrefs.GetString("Mode").Equals("Levels"))
			{
				// The current level needs "level<N>Unlocked" set to "true", for example levels=3
				// checks "level3Unlocked". playClicked blocks a second load.
				if(PlayerPrefs.GetString("level"+PlayerPrefs.GetInt("levels")+"Unlocked").Equals("true") && !playClicked)
				{
					playClicked = true;
					
					LoadScene();
				}
			}
			else
			{
				if(envPurchased && !playClicked)
				{
					playClicked = true;
					LoadScene();
				}
			}
			// The banner is hidden unless "bundlePurchase" holds "true".
			if(!PlayerPrefs.GetString("bundlePurchase").Equals("true"))
			{
				manager.hideBanner();
			}
		}
	}

	public void resetTrackAfterVideo(string envName)
	{
		lockBtn.SetActive(false);
		// Re-reads the saved purchase flag for the named track and switches to the play button
		// only if it now reads "true".
		if(envName.Equals("hill"))
		{
			if(PlayerPrefs.GetString("hillPurchased").Equals("true"))
			{
				envPurchased = true;
				buyBtn.SetActive(false);
				playBtn.SetActive(true);
				watchVideoBtn.SetActive(false);
			}
		}
		else if(envName.Equals("desert"))
		{
			if(PlayerPrefs.GetString("desertPurchased").Equals("true"))
			{
				envPurchased = true;
				buyBtn.SetActive(false);
				playBtn.SetActive(true);
				watchVideoBtn.SetActive(false);
			}
		}
		glowBarEnv[1].transform.parent.GetComponent<trackPreference>().checkTexture();
		glowBarEnv[2].transform.parent.GetComponent<trackPreference>().checkTexture();
	}

	public void gamePadSelectedFtn()
	{
		// Both input choices force career mode. Gamepad clears helpSelected so the help panel
		// appears before levels; VR sets it so that step is skipped.
		PlayerPrefs.SetString("Mode", "Levels");
		PlayerPrefs.SetInt("Gamepad",1);
		gamePadImage.sprite = gamePadSelected;
		VRImage.sprite = VRnotSelected;
		helpSelected = false;
	}

	public void VRSelectedFtn()
	{
		PlayerPrefs.SetString("Mode", "Levels");
		PlayerPrefs.SetInt("Gamepad",0);
		gamePadImage.sprite = gamePadNotSelected;
		VRImage.sprite = VRSelected;
		helpSelected = true;
	}

	void resetGamePadImages()
	{
		print("key existed: "+PlayerPrefs.HasKey("Gamepad"));
		// GetInt returns 0 for a missing key, so VR is the highlighted choice until gamepad is
		// picked.
		if(PlayerPrefs.GetInt("Gamepad")==1)
		{
			VRImage.sprite = VRnotSelected;
			gamePadImage.sprite = gamePadSelected;
		}
		else
		{
			gamePadImage.sprite = gamePadNotSelected;
			VRImage.sprite = VRSelected;
		}
	}

	public void resetLevelAfterVideo()
	{
		foreach(GameObject g in glowBarCareer)
		{
			// Each career glow bar's parent holds, at child 1's first child, the levelPreferences
			// whose setTextures is called.
			g.transform.parent.GetChild(1).GetChild(0).GetComponent<levelPreferences>().setTextures();
		}
	}

	/// <summary>
	/// The active glow bar determines which track is chosen: 0 is free, 1 is desert and 2 is hill.
	/// For a track not yet owned its name becomes the purchase key prefix.
	/// </summary>
	void checkTrackPrice()
	{
		lockBtn.SetActive(false);
		if(glowBarEnv[0].activeSelf)
		{
			priceText.text="Free";
			priceText.gameObject.SetActive(false);
			envPurchased = true;
			buyBtn.SetActive(false);
			playBtn.SetActive(true);
			// Track 0's flag is written "true" in Awake, so this normally resets "tracks" to 0.
			if(PlayerPrefs.GetString("chowkPurchased").Equals("true"))
			{
				PlayerPrefs.SetInt("tracks",0);
			}
		}
		else if(glowBarEnv[1].activeSelf)
		{
			// The price text is set but hidden; it stays in the label for buyFtn to parse.
			priceText.text="$10,000";
			PlayerPrefs.SetInt("tracks",1);
			priceText.gameObject.SetActive(false);
			if(PlayerPrefs.GetString("desertPurchased").Equals("true"))
			{
				envPurchased = true;
			}
			else
			{
				// Setting the name to "desert" makes buyFtn save "desertPurchased" and route the
				// purchase to resetTrackTexture.
				selectedObjectName = "desert";
				watchVideoBtn.SetActive(true);
				envPurchased = false;
				buyBtn.SetActive(true);
				playBtn.SetActive(false);
			}
		}
		else if(glowBarEnv[2].activeSelf)
		{
			priceText.text="$15,000";
			PlayerPrefs.SetInt("tracks",2);
			priceText.gameObject.SetActive(false);
			if(PlayerPrefs.GetString("hillPurchased").Equals("true"))
			{
				envPurchased = true;
			}
			else
			{
				selectedObjectName = "hill";
				envPurchased = false;
				buyBtn.SetActive(true);
				playBtn.SetActive(false);
				watchVideoBtn.SetActive(true);
			}
		}

	}

	void turnOffAfterAnim()
	{
		// In career mode with the gamepad option, the first call shows help and a later call,
		// after helpSelected is set, shows level selection. With VR, level selection opens
		// directly and helpSelected is set so playBtnFtn skips the help stage. Other modes check
		// the active track's price and open track selection.
		if(PlayerPrefs.GetString("Mode").Equals("Levels"))
		{
			if(PlayerPrefs.GetInt("Gamepad") == 1)
			{
				if(!helpSelected)
				{
					helpPanel.SetActive(true);
				}
				else
				{
					levelSelectionPanel.SetActive(true);
					checkLevelStatus();
					helpPanel.SetActive(false);
				}
				
			}
			else
			{
				helpSelected = true;
				levelSelectionPanel.SetActive(true);
				checkLevelStatus();
			}
		}
		else
		{
			checkTrackPrice();
			envSelectionPanel.SetActive(true);
		}
		gameModePanel.SetActive(false);
	}

	/// <summary>
	/// Opens the level or track panel for the saved mode straight away and marks the mode stage as
	/// done, without the exit animations.
	/// </summary>
	public void playAfterModeFtn()
	{
		if(PlayerPrefs.GetString("Mode").Equals("Levels"))
		{
			levelSelectionPanel.SetActive(true);
		}
		else
		{
			envSelectionPanel.SetActive(true);
		}
		modeSelected = true;
		oneWayPanel.SetActive(false);
		gameModePanel.SetActive(false);
	}	

	public void checkLevelStatus()
	{
		// Level 1 is shown as playable without checking an unlock flag. Levels 2 to 8 show the
		// lock and video buttons until "level<N>Unlocked" is "true".
		if(PlayerPrefs.GetInt("levels")==1)
		{
			playBtn.SetActive(true);
			lockBtn.SetActive(false);
			buyBtn.SetActive(false);
			manageGlowBarCareer(0);
			levelVideoBtn.SetActive(false);
		}
		else if(PlayerPrefs.GetInt("levels")==2)
		{

			if(PlayerPrefs.GetString("level2Unlocked").Equals("true"))
			{
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				buyBtn.SetActive(false);
				levelVideoBtn.SetActive(false);
			}
			else
			{
				playBtn.SetActive(false);
				lockBtn.SetActive(true);
				buyBtn.SetActive(false);
				levelVideoBtn.SetActive(true);
			}
			manageGlowBarCareer(1);
		}
		else if(PlayerPrefs.GetInt("levels")==3)
		{
			if(PlayerPrefs.GetString("level3Unlocked").Equals("true"))
			{
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				buyBtn.SetActive(false);
				levelVideoBtn.SetActive(false);
			}
			else
			{
				playBtn.SetActive(false);
				lockBtn.SetActive(true);
				buyBtn.SetActive(false);
				levelVideoBtn.SetActive(true);
			}
			manageGlowBarCareer(2);
		}
		else if(PlayerPrefs.GetInt("levels")==4)
		{
			if(PlayerPrefs.GetString("level4Unlocked").Equals("true"))
			{
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				buyBtn.SetActive(false);
				levelVideoBtn.SetActive(false);
			}
			else
			{
				playBtn.SetActive(false);
				lockBtn.SetActive(true);
				buyBtn.SetActive(false);
				levelVideoBtn.SetActive(true);
			}
			manageGlowBarCareer(3);
		}
		else if(PlayerPrefs.GetInt("levels")==5)
		{
			if(PlayerPrefs.GetString("level5Unlocked").Equals("true"))
			{
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				buyBtn.SetActive(false);
				levelVideoBtn.SetActive(false);
			}
			else
			{
				playBtn.SetActive(false);
				lockBtn.SetActive(true);
				buyBtn.SetActive(false);
				levelVideoBtn.SetActive(true);
			}
			manageGlowBarCareer(4);
		}
		else if(PlayerPrefs.GetInt("levels")==6)
		{
			if(PlayerPrefs.GetString("level6Unlocked").Equals("true"))
			{
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				buyBtn.SetActive(false);
				levelVideoBtn.SetActive(false);
			}
			else
			{
				playBtn.SetActive(false);
				lockBtn.SetActive(true);
				buyBtn.SetActive(false);
				levelVideoBtn.SetActive(true);
			}
			manageGlowBarCareer(5);
		}

		// Levels 7 and 8 are checked with separate if statements, but the values are exclusive, so
		// at most one branch runs.
		if(PlayerPrefs.GetInt("levels")==7)
		{
			if(PlayerPrefs.GetString("level7Unlocked").Equals("true"))
			{
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				buyBtn.SetActive(false);
				levelVideoBtn.SetActive(false);
			}
			else
			{
				playBtn.SetActive(false);
				lockBtn.SetActive(true);
				buyBtn.SetActive(false);
				levelVideoBtn.SetActive(true);
			}
			manageGlowBarCareer(6);
		}
		if(PlayerPrefs.GetInt("levels")==8)
		{
			if(PlayerPrefs.GetString("level8Unlocked").Equals("true"))
			{
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				buyBtn.SetActive(false);
				levelVideoBtn.SetActive(false);
			}
			else
			{
				playBtn.SetActive(false);
				lockBtn.SetActive(true);
				buyBtn.SetActive(false);
				levelVideoBtn.SetActive(true);
			}
			manageGlowBarCareer(7);
		}
	}

	public void levelSelection()
	{
		// The sprite swap is delayed 0.3 s into the names animation. Cancelling first means rapid
		// clicks produce one swap, read from the last saved level.
		bgCareer.GetComponent<Animation>().Play(levelNamesAnim.name, PlayMode.StopAll);
		CancelInvoke("resetCareerImages");
		Invoke("resetCareerImages",0.3f);
		
		// The button name "levelN" sets "levels" to N and lights glow index N-1, for example
		// "level4" gives levels=4 and glowBarCareer[3].
		if(currentBtn.currentSelectedGameObject.name.Equals("level1"))
		{
			PlayerPrefs.SetInt("levels",1);
			playBtn.SetActive(true);
			lockBtn.SetActive(false);
			buyBtn.SetActive(false);
			manageGlowBarCareer(0);
			levelVideoBtn.SetActive(false);
		}
		if(currentBtn.currentSelectedGameObject.name.Equals("level2"))
		{
			PlayerPrefs.SetInt("levels",2);
			if(PlayerPrefs.GetString("level2Unlocked").Equals("true"))
			{
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				buyBtn.SetActive(false);
				levelVideoBtn.SetActive(false);
			}
			else
			{
				playBtn.SetActive(false);
				lockBtn.SetActive(true);
				buyBtn.SetActive(false);
				levelVideoBtn.SetActive(true);
			}
			manageGlowBarCareer(1);
		}
		if(currentBtn.currentSelectedGameObject.name.Equals("level3"))
		{
			PlayerPrefs.SetInt("levels",3);
			if(PlayerPrefs.GetString("level3Unlocked").Equals("true"))
			{
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				buyBtn.SetActive(false);
				levelVideoBtn.SetActive(false);
			}
			else
			{
				playBtn.SetActive(false);
				lockBtn.SetActive(true);
				buyBtn.SetActive(false);
				levelVideoBtn.SetActive(true);
			}
			manageGlowBarCareer(2);
		}
		if(currentBtn.currentSelectedGameObject.name.Equals("level4"))
		{
			PlayerPrefs.SetInt("levels",4);
			if(PlayerPrefs.GetString("level4Unlocked").Equals("true"))
			{
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				levelVideoBtn.SetActive(false);
				buyBtn.SetActive(false);
			}
			else
			{
				playBtn.SetActive(false);
				lockBtn.SetActive(true);
				buyBtn.SetActive(false);
				levelVideoBtn.SetActive(true);
			}
			manageGlowBarCareer(3);
		}
		if(currentBtn.currentSelectedGameObject.name.Equals("level5"))
		{
			PlayerPrefs.SetInt("levels",5);
			if(PlayerPrefs.GetString("level5Unlocked").Equals("true"))
			{
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				buyBtn.SetActive(false);
				levelVideoBtn.SetActive(false);
			}
			else
			{
				playBtn.SetActive(false);
				lockBtn.SetActive(true);
				buyBtn.SetActive(false);
				levelVideoBtn.SetActive(true);
			}
			manageGlowBarCareer(4);
		}
		if(currentBtn.currentSelectedGameObject.name.Equals("level6"))
		{
			PlayerPrefs.SetInt("levels",6);
			if(PlayerPrefs.GetString("level6Unlocked").Equals("true"))
			{
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				buyBtn.SetActive(false);
				levelVideoBtn.SetActive(false);
			}
			else
			{
				playBtn.SetActive(false);
				lockBtn.SetActive(true);
				buyBtn.SetActive(false);
				levelVideoBtn.SetActive(true);
			}
			manageGlowBarCareer(5);
		}

		if(currentBtn.currentSelectedGameObject.name.Equals("level7"))
		{
			PlayerPrefs.SetInt("levels",7);
			if(PlayerPrefs.GetString("level7Unlocked").Equals("true"))
			{
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				buyBtn.SetActive(false);
				levelVideoBtn.SetActive(false);
			}
			else
			{
				playBtn.SetActive(false);
				lockBtn.SetActive(true);
				buyBtn.SetActive(false);
				levelVideoBtn.SetActive(true);
			}
			manageGlowBarCareer(6);
		}
		if(currentBtn.currentSelectedGameObject.name.Equals("level8"))
		{
			PlayerPrefs.SetInt("levels",8);
			if(PlayerPrefs.GetString("level8Unlocked").Equals("true"))
			{
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				buyBtn.SetActive(false);
				levelVideoBtn.SetActive(false);
			}
			else
			{
				playBtn.SetActive(false);
				lockBtn.SetActive(true);
				buyBtn.SetActive(false);
				levelVideoBtn.SetActive(true);
			}
			manageGlowBarCareer(7);
		}
	}

	void manageGlowBarCareer(int levelNO)
	{
		// Exactly one career glow stays lit, so levelNO must be a valid index.
		for(int i=0;i<glowBarCareer.Length;i++)
		{
			glowBarCareer[i].SetActive(false);
		}
		glowBarCareer[levelNO].SetActive(true);
	}

	void resetCareerImages()
	{
		// Mirrors the level mapping in setTextures: level N uses sprite index N-1, and values
		// outside 1..8 change nothing.
		if(PlayerPrefs.GetInt("levels")==1)
		{
			levelDescrip.sprite = levelDescription[0];
			levelName.sprite = levelNames[0];
		}
		else if(PlayerPrefs.GetInt("levels")==2)
		{
			levelDescrip.sprite = levelDescription[1];
			levelName.sprite = levelNames[1];
		}
		else if(PlayerPrefs.GetInt("levels")==3)
		{
			levelDescrip.sprite = levelDescription[2];
			levelName.sprite = levelNames[2];
		}
		else if(PlayerPrefs.GetInt("levels")==4)
		{
			levelDescrip.sprite = levelDescription[3];
			levelName.sprite = levelNames[3];
		}
		else if(PlayerPrefs.GetInt("levels")==5)
		{
			levelDescrip.sprite = levelDescription[4];
			levelName.sprite = levelNames[4];
		}
		else if(PlayerPrefs.GetInt("levels")==6)
		{
			levelDescrip.sprite = levelDescription[5];
			levelName.sprite = levelNames[5];
		}
		else if(PlayerPrefs.GetInt("levels")==7)
		{
			levelDescrip.sprite = levelDescription[6];
			levelName.sprite = levelNames[6];
		}
		else if(PlayerPrefs.GetInt("levels")==8)
		{
			levelDescrip.sprite = levelDescription[7];
			levelName.sprite = levelNames[7];
		}
	}


	
	public void envSelection()
	{
		// The button names "chowk", "desert" and "hill" map to tracks 0, 1 and 2. The label keeps
		// the price hidden for buyFtn.
		if(currentBtn.currentSelectedGameObject.name.Equals("chowk"))
		{
			priceText.text="Free";
			priceText.gameObject.SetActive(false);
			envPurchased = true;
			buyBtn.SetActive(false);
			playBtn.SetActive(true);
			watchVideoBtn.SetActive(false);
			if(PlayerPrefs.GetString("chowkPurchased").Equals("true"))
			{
				PlayerPrefs.SetInt("tracks",0);
			}
			manageGlowBarEnv(0);
		}
		
		if(currentBtn.currentSelectedGameObject.name.Equals("desert"))
		{
			priceText.text="$10,000";
			PlayerPrefs.SetInt("tracks",1);
			priceText.gameObject.SetActive(false);
			if(PlayerPrefs.GetString("desertPurchased").Equals("true"))
			{
				buyBtn.SetActive(false);
				playBtn.SetActive(true);
				watchVideoBtn.SetActive(false);
				envPurchased = true;
			}
			else
			{
				// The button name becomes the purchase key prefix, so buying saves
				// "desertPurchased", and buyFtn's name check sends it to resetTrackTexture.
				selectedObjectName = currentBtn.currentSelectedGameObject.name;
				envPurchased = false;
				buyBtn.SetActive(true);
				watchVideoBtn.SetActive(true);
				playBtn.SetActive(false);
			}
			manageGlowBarEnv(1);
		}
		
		if(currentBtn.currentSelectedGameObject.name.Equals("hill"))
		{
			priceText.text="$15,000";
			PlayerPrefs.SetInt("tracks",2);
			priceText.gameObject.SetActive(false);
			if(PlayerPrefs.GetString("hillPurchased").Equals("true"))
			{
				buyBtn.SetActive(false);
				playBtn.SetActive(true);
				watchVideoBtn.SetActive(false);
				envPurchased = true;
			}
			else
			{
				selectedObjectName = currentBtn.currentSelectedGameObject.name;
				envPurchased = false;
				buyBtn.SetActive(true);
				playBtn.SetActive(false);
				watchVideoBtn.SetActive(true);
			}
			manageGlowBarEnv(2);
		}
	}

	void manageGlowBarEnv(int levelNO)
	{
		// Keeps exactly one track glow lit; checkTrackPrice later reads which one is active to
		// decide the chosen track.
		for(int i=0;i<glowBarEnv.Length;i++)
		{
			glowBarEnv[i].SetActive(false);
		}
		glowBarEnv[levelNO].SetActive(true);
	}
}
