/*
 * Routes UI button presses to the InAppMenu and rewardedVideo components on the object named
 * "InApp", which Awake finds once. The overloads without parameters use the name of the currently
 * selected UI object as the item name. The car, level and track variants turn
 * carSelectionScript.counter, or the "levels" and "tracks" preferences, into the keywords that
 * rewardedVideo's Update matches.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class searchInAPP : MonoBehaviour {
	
	GameObject inappObject;
	InAppMenu inappScript;
	EventSystem currentBtn;
	string envName;
	rewardedVideo rewardedVideoScript;

	
	private bool watched;

	void Awake()
	{
		currentBtn = EventSystem.current;
		inappObject = GameObject.Find ("InApp");
		inappScript = inappObject.GetComponent<InAppMenu> ();
		rewardedVideoScript = inappObject.GetComponent<rewardedVideo> ();
	}

	
	public void inAppftn ()
	{
		inappScript.InappFtn (currentBtn.currentSelectedGameObject.name);
	}

	public void inAppftn (string currentName)
	{
		inappScript.InappFtn (currentName);
	}

	public void carMediationVideoFtn()
	{
		string itemName = null;
		// Counter 0 is orange, 1 red, 2 white, 3 yellow and 4 blue. Any other value passes null.
		if (carSelectionScript.counter == 0) {
			itemName = "orange";
		}else if(carSelectionScript.counter == 4) {
			itemName = "blue";
		}else if(carSelectionScript.counter == 3) {
			itemName = "yellow";
		}else if(carSelectionScript.counter == 2) {
			itemName = "white";
		}else if(carSelectionScript.counter == 1) {
			itemName = "red";
		}
		rewardedVideoScript.rewardedVideoFtn (itemName);
	}

	public void levelMediationVideoFtn()
	{
		string itemName = null;
		// Levels 2 to 8 map to "level2" to "level8"; other values pass null.
		if (PlayerPrefs.GetInt ("levels") == 2) {
			itemName = "level2";

		} else if (PlayerPrefs.GetInt ("levels") == 3) {
			itemName = "level3";

		} else if (PlayerPrefs.GetInt ("levels") == 4) {
			itemName = "level4";

		} else if (PlayerPrefs.GetInt ("levels") == 5) {
			itemName = "level5";

		} else if (PlayerPrefs.GetInt ("levels") == 6) {
			itemName = "level6";

		} else if (PlayerPrefs.GetInt ("levels") == 7) {
			itemName = "level7";

		} else if (PlayerPrefs.GetInt ("levels") == 8) {
			itemName = "level8";
		}
		rewardedVideoScript.mediationrewardedVideoFtn (itemName);
	}

	public void mediationVideoFtn()
	{
		rewardedVideoScript.rewardedVideoFtn (currentBtn.currentSelectedGameObject.name);
	}

	public void mediationVideoFtn (string currentName)
	{
		rewardedVideoScript.rewardedVideoFtn (currentName);
	}

	public void trackVideoFtn()
		{
		// Track 1 is desert and track 2 is hill. For any other value, envName keeps whatever it
		// held before, which starts as null.
		if (PlayerPrefs.GetInt ("tracks") == 1) {
			envName = "desert";
		} else if (PlayerPrefs.GetInt ("tracks") == 2) {
			envName = "hill";
		}
		print (envName);
		rewardedVideoScript.rewardedVideoFtn (envName);
		}
	
}
