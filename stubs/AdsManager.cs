// Stand-in for the ad mediation service (banners, interstitials, native and rewarded video ads
// from several ad networks). No ad is shown: each call prints what it would show or hide, and a
// rewarded video counts as watched to the end at once.
using UnityEngine;

public class AdsManager : MonoBehaviour {

	static AdsManager instance;

	/// <summary>
	/// Always available: the scene's AdsManager if one carries it, else one made on first use
	/// (again after a scene load has destroyed the last one).
	/// </summary>
	public static AdsManager Instance {
		get {
			if (instance == null) {
				instance = new GameObject ("AdsManager").AddComponent<AdsManager> ();
			}
			return instance;
		}
	}

	void Awake () {
		if (instance == null) {
			instance = this;
		}
	}

	public void showBanner () {
		Debug.Log ("[ads] show banner");
	}

	public void hideBanner () {
		Debug.Log ("[ads] hide banner");
	}

	public void ShowAdmobHeyzap () {
		Debug.Log ("[ads] show interstitial (Admob/Heyzap)");
	}

	public void showHeyzapUnity () {
		Debug.Log ("[ads] show interstitial (Heyzap/Unity)");
	}

	public void showUnityApplovinHeyzap () {
		Debug.Log ("[ads] show interstitial (Unity/Applovin/Heyzap)");
	}

	public void showNativeAds (string size) {
		Debug.Log ("[ads] show native ad: " + size);
	}

	public void hideLargeNativeAd () {
		Debug.Log ("[ads] hide large native ad");
	}

	/// <summary>
	/// Plays no video: reports it watched to the end the way the game expects, through the pref
	/// "GetReward" set to "true" (rewardedVideo grants the item on its next Update).
	/// </summary>
	public void showRewardedUnityApplovin () {
		Debug.Log ("[ads] rewarded video (Unity/Applovin): watched to the end");
		PlayerPrefs.SetString ("GetReward", "true");
	}
}
