using UnityEngine;
using UnityEngine.UI;

public class GameOverScript : MonoBehaviour
{
    public GameObject gameOverPanel, levelCompletePanel;


    /// <summary>
    /// The end scene reads the stored flag: 1 shows game over, 0 shows level complete, and any
    /// other value leaves both panels as they were set in the scene.
    /// </summary>
    void Start()
    {
        if (PlayerPrefs.GetInt ("isGameOver") == 1)
        {
			gameOverPanel.SetActive(true);
			levelCompletePanel.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("isGameOver") == 0)
        {
            levelCompletePanel.SetActive (true);
            gameOverPanel.SetActive (false);
        }
    }

    void Update()
    {
    }

	/// <summary>
	/// Each button banks the run's score into cash, as the in-game panel does, then plays the level
	/// again, goes home or moves on to the next career level.
	/// </summary>
	public void OnActionUp(string btnName){
		Time.timeScale = 1f;
		PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + scoreScript.score);
		PlayerPrefs.Save();
		switch(btnName){
			case "Replay":
				Application.LoadLevel(levelScene());
				break;

			case "Home":
				Application.LoadLevel("MainMenu 4");
				break;

			case "Next":
				if (PlayerPrefs.GetString("Mode").Equals("Levels") && PlayerPrefs.GetInt("levels") < 8)
					PlayerPrefs.SetInt("levels", PlayerPrefs.GetInt("levels") + 1);
				Application.LoadLevel(levelScene());
				break;
		}
	}

	// Career levels 7 and 8 are played in "scene 1", everything else in "scene".
	string levelScene(){
		if (PlayerPrefs.GetString("Mode").Equals("Levels") && PlayerPrefs.GetInt("levels") >= 7)
			return "scene 1";
		return "scene";
	}

}
