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
	/// None of these buttons does anything.
	/// </summary>
	public void OnActionUp(string btnName){
		switch(btnName){
			case "Replay":
				break;

			case "Home":
				break;

			case "Next":
				break;
		}
	}

}
