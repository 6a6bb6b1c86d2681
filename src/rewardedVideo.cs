/*
 * Grants rewards for watched rewarded ads. rewardedVideoFtn and mediationrewardedVideoFtn store
 * the item name under "currentlyPurchasedItem" and ask AdsManager to show an ad. Update polls the
 * "GetReward" preference every frame. When it reads "true", Update clears it and applies each
 * reward whose keyword appears in the stored name: lives, tickets, tracks, car colours or levels 2
 * to 8. Each grant is saved at once. When the matching scene is loaded, the revivalScript or
 * carSelectionScript on the "GUI" object's root is then refreshed.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;

public class rewardedVideo : MonoBehaviour {


	private string currentItemName;
	private int noOfItemPurchased;
	private bool watched;

	// Use this for initialization
	void Start () {


	}

	// Update is called once per frame
	void Update () {
		// GetString returns an empty string for a missing key, so nothing happens until the value
		// is exactly "true".
		if (PlayerPrefs.GetString("GetReward").Equals("true")) {
			// Cleared and saved first so the next frame does not grant the same reward again.
			PlayerPrefs.SetString ("GetReward", "false");
			PlayerPrefs.Save ();
			noOfItemPurchased = 1;
			// Every keyword test below is a separate substring check, not an else chain, so a name
			// containing several keywords gets every matching reward.
			if (PlayerPrefs.GetString ("currentlyPurchasedItem").Contains ("key")) {

				print ("before helmets purchased: " + PlayerPrefs.GetInt ("Life"));
				PlayerPrefs.SetInt ("Life", PlayerPrefs.GetInt ("Life") + noOfItemPurchased);
				PlayerPrefs.Save ();

				print ("before helmets purchased: " + PlayerPrefs.GetInt ("Life"));

				// In the play scene the player is revived at once, which spends the life just
				// added. For example, Life goes 0 → 1 here and then back to 0 in reStartPlayer.
				if (Application.loadedLevelName.Equals ("scene")) {
					GameObject.Find ("GUI").transform.root.GetComponent<revivalScript> ().reStartPlayer ();

				}
			}


			// Adds one ticket and saves it at once so the count survives an app exit.
			if (PlayerPrefs.GetString ("currentlyPurchasedItem").Contains ("ticket")) {

				print ("before tickets: " + PlayerPrefs.GetInt ("tickets"));
				PlayerPrefs.SetInt ("tickets", PlayerPrefs.GetInt ("tickets") + noOfItemPurchased);
				PlayerPrefs.Save ();


				print ("After tickets: " + PlayerPrefs.GetInt ("tickets"));

			}
		
		// Track unlocks store a flag; the selection scene then redraws that track via
		// resetTrackAfterVideo.
		if (PlayerPrefs.GetString ("currentlyPurchasedItem").Contains ("desert")) {


			PlayerPrefs.SetString ("desertPurchased", "true");
			PlayerPrefs.Save ();

				if (Application.loadedLevelName.Equals ("SelectionScene 2")) {
					GameObject.Find ("GUI").transform.root.GetComponent<carSelectionScript>().resetTrackAfterVideo("desert");
				}

		}

		if (PlayerPrefs.GetString ("currentlyPurchasedItem").Contains ("hill")) {

			
			PlayerPrefs.SetString ("hillPurchased", "true");
			PlayerPrefs.Save ();

				if (Application.loadedLevelName.Equals ("SelectionScene 2")) {
					GameObject.Find ("GUI").transform.root.GetComponent<carSelectionScript>().resetTrackAfterVideo("hill");
				}

		}

	
		// Car colour unlocks store a per-colour flag; checkCarPrice then refreshes the selection
		// screen's price display.
		if (PlayerPrefs.GetString ("currentlyPurchasedItem").Contains ("orange")) {

			PlayerPrefs.SetString ("orangeCarPurchased", "true");
			PlayerPrefs.Save ();

				if (Application.loadedLevelName.Equals ("SelectionScene 2")) {
					GameObject.Find ("GUI").transform.root.GetComponent<carSelectionScript>().checkCarPrice();
				}

		}

		if (PlayerPrefs.GetString ("currentlyPurchasedItem").Contains ("blue")) {

			PlayerPrefs.SetString ("blueCarPurchased", "true");
			PlayerPrefs.Save ();

				if (Application.loadedLevelName.Equals ("SelectionScene 2")) {
					GameObject.Find ("GUI").transform.root.GetComponent<carSelectionScript>().checkCarPrice();
				}

		}

		if (PlayerPrefs.GetString ("currentlyPurchasedItem").Contains ("white")) {

			PlayerPrefs.SetString ("whiteCarPurchased", "true");
			PlayerPrefs.Save ();

				if (Application.loadedLevelName.Equals ("SelectionScene 2")) {
					GameObject.Find ("GUI").transform.root.GetComponent<carSelectionScript>().checkCarPrice();
				}

		}

		if (PlayerPrefs.GetString ("currentlyPurchasedItem").Contains ("red")) {
	
			PlayerPrefs.SetString ("redCarPurchased", "true");
			PlayerPrefs.Save ();

				if (Application.loadedLevelName.Equals ("SelectionScene 2")) {
					GameObject.Find ("GUI").transform.root.GetComponent<carSelectionScript>().checkCarPrice();
				}

		}

		if (PlayerPrefs.GetString ("currentlyPurchasedItem").Contains ("yellow")) {

			PlayerPrefs.SetString ("yellowCarPurchased", "true");
			PlayerPrefs.Save ();

				if (Application.loadedLevelName.Equals ("SelectionScene 2")) {
					GameObject.Find ("GUI").transform.root.GetComponent<carSelectionScript>().checkCarPrice();
				}

		} 

		// Level unlocks store a per-level flag. The selection scene then re-checks level status
		// before resetLevelAfterVideo.
		if (PlayerPrefs.GetString ("currentlyPurchasedItem").Contains ("level2")) {

			PlayerPrefs.SetString ("level2Unlocked", "true");
			PlayerPrefs.Save ();

				if (Application.loadedLevelName.Equals ("SelectionScene 2")) {
					GameObject.Find ("GUI").transform.root.GetComponent<carSelectionScript> ().checkLevelStatus ();
					GameObject.Find ("GUI").transform.root.GetComponent<carSelectionScript>().resetLevelAfterVideo();
				}

		} 

		if (PlayerPrefs.GetString ("currentlyPurchasedItem").Contains ("level3")) {

			PlayerPrefs.SetString ("level3Unlocked", "true");
			PlayerPrefs.Save ();

				if (Application.loadedLevelName.Equals ("SelectionScene 2")) {
					GameObject.Find ("GUI").transform.root.GetComponent<carSelectionScript> ().checkLevelStatus ();
					GameObject.Find ("GUI").transform.root.GetComponent<carSelectionScript>().resetLevelAfterVideo();
				}

		} 

		if (PlayerPrefs.GetString ("currentlyPurchasedItem").Contains ("level4")) {

			PlayerPrefs.SetString ("level4Unlocked", "true");
			PlayerPrefs.Save ();

				if (Application.loadedLevelName.Equals ("SelectionScene 2")) {
					GameObject.Find ("GUI").transform.root.GetComponent<carSelectionScript> ().checkLevelStatus ();
					GameObject.Find ("GUI").transform.root.GetComponent<carSelectionScript>().resetLevelAfterVideo();
				}

		} 

		if (PlayerPrefs.GetString ("currentlyPurchasedItem").Contains ("level5")) {

			PlayerPrefs.SetString ("level5Unlocked", "true");
			PlayerPrefs.Save ();

				if (Application.loadedLevelName.Equals ("SelectionScene 2")) {
					GameObject.Find ("GUI").transform.root.GetComponent<carSelectionScript> ().checkLevelStatus ();
					GameObject.Find ("GUI").transform.root.GetComponent<carSelectionScript>().resetLevelAfterVideo();
				}

		}

		if (PlayerPrefs.GetString ("currentlyPurchasedItem").Contains ("level6")) {

			PlayerPrefs.SetString ("level6Unlocked", "true");
			PlayerPrefs.Save ();

				if (Application.loadedLevelName.Equals ("SelectionScene 2")) {
					GameObject.Find ("GUI").transform.root.GetComponent<carSelectionScript> ().checkLevelStatus ();
					GameObject.Find ("GUI").transform.root.GetComponent<carSelectionScript>().resetLevelAfterVideo();
				}

		} 

		if (PlayerPrefs.GetString ("currentlyPurchasedItem").Contains ("level7")) {

			PlayerPrefs.SetString ("level7Unlocked", "true");
			PlayerPrefs.Save ();

				if (Application.loadedLevelName.Equals ("SelectionScene 2")) {
					GameObject.Find ("GUI").transform.root.GetComponent<carSelectionScript> ().checkLevelStatus ();
					GameObject.Find ("GUI").transform.root.GetComponent<carSelectionScript>().resetLevelAfterVideo();
				}

		}

		if (PlayerPrefs.GetString ("currentlyPurchasedItem").Contains ("level8")) {

			PlayerPrefs.SetString ("level8Unlocked", "true");
			PlayerPrefs.Save ();

				if (Application.loadedLevelName.Equals ("SelectionScene 2")) {
					GameObject.Find ("GUI").transform.root.GetComponent<carSelectionScript> ().checkLevelStatus ();
					GameObject.Find ("GUI").transform.root.GetComponent<carSelectionScript>().resetLevelAfterVideo();
				}
		}
		}
}

	public void rewardedVideoFtn(string itemName)
	{
			currentItemName = itemName;
			print(currentItemName);
			// The name goes into PlayerPrefs, not just the field, so Update can read it once the
			// reward flag arrives.
			PlayerPrefs.SetString ("currentlyPurchasedItem", currentItemName);
		AdsManager.Instance.showRewardedUnityApplovin();
	}

	/// <summary>
	/// Performs the same steps as rewardedVideoFtn and shows the same ad.
	/// </summary>
	public void mediationrewardedVideoFtn(string itemName)
	{
		currentItemName = itemName;
		print(currentItemName);
		PlayerPrefs.SetString ("currentlyPurchasedItem", currentItemName);
		AdsManager.Instance.showRewardedUnityApplovin();
	}
}
