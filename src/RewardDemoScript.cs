/*
 * Drives a rewarded revive. A cube-shaped ad prefab is spawned and preloaded in the scene, and
 * showing it switches the game's menu and camera layers over to the ad. Handlers subscribed on the
 * clone's AdvrEventSystem then move things along: a load marks the ad ready, a failure replaces
 * the clone, and a finished reward restores the scene, revives the player and preloads the next
 * clone. When no ad is ready, the player is sent to "AdScene" as a game over instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardDemoScript : MonoBehaviour {

    public bool adStarted;

    bool adActive;

    public GameObject rewardAdPrefab;
    public GameObject menu;
    public GameObject gameParent;

    GameObject cloneAd;
    public GameObject rewardedAdObj;

    GameObject VRSetup;

    public revivalScript playerReviveScript;
    GameObject FrontPanel;
    bool adLoaded;

    public Camera mainCam;
    public Camera mainCam2;

    public LayerMask cubeValue;
    public LayerMask panelValue;

	void Start () {

        // Until an ad plays, both cameras render only the panel layers. showAd adds the cube
        // layers, and OnAdFinished narrows them again.
        mainCam.cullingMask = panelValue;
        mainCam2.cullingMask = panelValue;

        adStarted = false;
        adActive = false;
        Time.timeScale = 1f;

        VRSetup = GameObject.Find("VRSetup(Clone)");

        if (VRSetup != null)
			VRSetup.SetActive (false);

        loadAd();
	}
    void OnAdFinished()
    {
        adActive = false;
        rewardedAdObj.SetActive(false);
        menu.SetActive(true);
        gameParent.SetActive(true);             
		if(VRSetup!=null)
			VRSetup.SetActive (true);
        // The reward is a life, which reStartPlayer spends at once on the revive (as a key
        // video's is); only then is adStarted cleared.
        PlayerPrefs.SetInt("Life", PlayerPrefs.GetInt("Life") + 1);
        playerReviveScript.reStartPlayer();
        adStarted = false;
        mainCam.cullingMask = panelValue;
        mainCam2.cullingMask = panelValue;
        loadAd();
        
    }


    /// <summary>
    /// Destroys the failed clone, with its handlers, and loads a new one.
    /// </summary>
    void OnAdFailedToLoad()
    {
        adStarted = false;
        Destroy(cloneAd);
        loadAd();
    }

    public void backBtn(){
        translate.gameMode = "GameOver";
		Application.LoadLevel ("AdScene");
    }

    public void showAd()
    {        
        // adActive stops a second press from starting another ad while one is showing; only
        // OnAdFinished clears it.
        if (!adActive)
        {
            adStarted = true;
            mainCam.cullingMask = panelValue | cubeValue;
            mainCam2.cullingMask = panelValue | cubeValue;
            revivePanelScript.revivePanelInstance.canclInvokeFtn();
            adActive = true;
            menu.SetActive(false);
            // onAdLoaded sets adLoaded and this clears it, so each loaded clone plays at most
            // once.
            if (adLoaded)
            {
                cloneAd.GetComponentInChildren<CubeManager>().StartCubeMode();
                adLoaded = false;
            }
            else
            {
                backBtn();
            }
        }
    }
    public void loadAd()
    {

        // The flag is set on the prefab before Instantiate, so the clone is created with isReward
        // already true.
        rewardAdPrefab.GetComponent<CubeSettings>().isReward = true;
        // Every handler is attached to this clone only, so a replaced clone stops driving this
        // script.
        cloneAd = Instantiate(rewardAdPrefab, new Vector3(0f, 0.6f, 1.627f), Quaternion.identity) as GameObject;
        cloneAd.GetComponentInChildren<AdvrEventSystem>().OnAdFailed += OnAdFailedToLoad;
        cloneAd.GetComponentInChildren<AdvrEventSystem>().OnRewardFinished += OnAdFinished;
        cloneAd.GetComponentInChildren<AdvrEventSystem>().OnAdLoaded += onAdLoaded;
        cloneAd.GetComponentInChildren<AdvrEventSystem>().OnVideoStart += OnVideoStart;
        
    }

    void OnVideoStart()
    {
        print("video start");
        // Hides the cube's front face once the video starts, so the video behind it is visible.
        if (cloneAd.transform.FindChild("CubeAd").FindChild("Front").gameObject != null)
        {
            cloneAd.transform.FindChild("CubeAd").FindChild("Front").gameObject.SetActive(false);
        }
    }

    void onAdLoaded()
    {
        adLoaded = true;
    }
}
