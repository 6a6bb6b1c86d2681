using UnityEngine;

/// <summary>
/// Gives the player 22 seconds to choose revive. If no ad has started by then, the game goes to
/// game over.
/// </summary>
public class revivePanelScript : MonoBehaviour {

    public RewardDemoScript rewardedScript;

	/// <summary>
	/// The last enabled panel registers itself here so RewardDemoScript and revivalScript can cancel the timeout.
	/// </summary>
	public static revivePanelScript revivePanelInstance;

	void Start () {
		revivePanelInstance = this;
	}

    /// <summary>
    /// The timer restarts each time the panel is shown.
    /// </summary>
    void OnEnable(){
        CancelInvoke ("gameOver");
        Invoke ("gameOver", 22f);
    }

    void gameOver(){
        print ("adStarted: " + rewardedScript.adStarted);
        if(!rewardedScript.adStarted){
            rewardedScript.backBtn();
        }
    }

    public void canclInvokeFtn(){ 
        CancelInvoke ("gameOver");
    }
}
